/*
 * Gives the app's fixed colours as Android colours. Each property builds a new colour on every
 * read, from a 32-bit literal in ARGB order: alpha in the top byte, then red, green and blue.
 */
namespace EvveDor.Mobile.Resources
{
    /// <summary>
    /// The app's colours.
    /// </summary>
    public static class Color
    {
        /// <summary>
        /// ToolbarColor, DarkPurple and NavBarSelectedText share one value, as do LightPurple and
        /// SwipeActionColor2. Editing one of them leaves the others unchanged.
        /// </summary>
        public static Android.Graphics.Color ToolbarColor => FromArgb(0xFF4A2C6E);
        public static Android.Graphics.Color DarkPurple => FromArgb(0xFF4A2C6E);
        public static Android.Graphics.Color LightPurple => FromArgb(0xFF8E6BB5);
        public static Android.Graphics.Color NavBarSelectedText => FromArgb(0xFF4A2C6E);
        public static Android.Graphics.Color NavBarUnSelectedText => FromArgb(0xFF5F5F5F);
        public static Android.Graphics.Color SearchHintColor => FromArgb(0xFF9E9E9E);
        public static Android.Graphics.Color TextHeaderColor => FromArgb(0xFF333333);
        public static Android.Graphics.Color NextPreviousToolbarColor => FromArgb(0xFFEDE7F3);
        public static Android.Graphics.Color Reddish => FromArgb(0xFFD9534F);
        public static Android.Graphics.Color Red => FromArgb(0xFFFF0000);
        public static Android.Graphics.Color ConnectedGreen => FromArgb(0xFF5CB85C);
        public static Android.Graphics.Color NearBlack => FromArgb(0xFF212121);
        public static Android.Graphics.Color BackgroundColor => FromArgb(0xFFF5F5F5);
        public static Android.Graphics.Color LightGray => FromArgb(0xFFD3D3D3);
        public static Android.Graphics.Color fadedLink => FromArgb(0xFF7FA7D9);
        public static Android.Graphics.Color SwipeActionColor2 => FromArgb(0xFF8E6BB5);

        /// <summary>
        /// The unchecked cast keeps the bits of any value above int.MaxValue, such as one whose
        /// alpha byte is 0xFF, as a negative int, which is how Android holds an ARGB colour. A
        /// checked cast would throw OverflowException.
        /// </summary>
        static Android.Graphics.Color FromArgb(uint argb) => new Android.Graphics.Color(unchecked((int)argb));
    }
}
