namespace EvveDor.Mobile.Resources
{
    /// <summary>
    /// A row of the navigation drawer: its title and the drawables (by name) for its two states.
    /// </summary>
    public class NavDrawerMenu
    {
        /// <summary>The drawer's pages; NavigationDrawerActivity.LoadFragment switches on these titles.</summary>
        public static readonly string[] Titles = { "eBinder", "EvveDor Search", "Containers", "Settings", "Help", "Feedback" };

        public string Title { get; set; }

        public string SelectedTitleImage { get; set; }

        public string UnSelectedTitleImage { get; set; }
    }
}
