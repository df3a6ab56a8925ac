namespace EvveDor.Mobile.SydneyAndroid.Fragments.Labels.GhsContainer
{
    /// <summary>
    /// The pages of the GHS container wizard, as GhsContainerActivity.LoadFragment numbers them.
    /// </summary>
    public static class GhsContainerFragmentEnums
    {
        public const int SelectLabelSize = 0;
        public const int SelectDataFields = 3;
        public const int OtherLabelInformation = 4;
        public const int PrintOptions = 5;
    }
}
