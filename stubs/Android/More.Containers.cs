// Stand-in for the Android platform: members used by container management.
namespace Google.Android.Material.TextField
{
    public partial class TextInputLayout
    {
        /// <summary>The floating label of the field.</summary>
        public string Hint { get; set; }
    }
}
