using System.Globalization;
using Android.Widget;

namespace EvveDor.Mobile.SydneyAndroid.Helpers
{
    public static class EditTextHelper
    {
        /// <summary>
        /// The number typed in the field; zero when the field is empty or holds no number.
        /// </summary>
        public static decimal GetEditTextDecimal(EditText editText)
        {
            string text = editText?.Text?.Trim();

            if (string.IsNullOrEmpty(text))
            {
                return decimal.Zero;
            }

            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal value)
                || decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }

            return decimal.Zero;
        }
    }
}
