namespace EvveDor.Mobile.Settings.Settings
{
    /// <summary>
    /// The page the drawer opens first (settings/default_home_page).
    /// </summary>
    public enum Tab
    {
        Ebinder = 0,
        SelteVelSearch = 1
    }

    /// <summary>
    /// How a user without the add permission may add documents (settings/add_document_option).
    /// </summary>
    public enum AddDocumentsOptions
    {
        None = 0,
        SubmitDocuments = 1
    }

    /// <summary>
    /// Where added documents go (settings/document_destination).
    /// </summary>
    public enum AddDocumentDestination
    {
        Ebinder = 0,
        Queue = 1
    }

    /// <summary>
    /// The approval type of the company (settings/approval_type).
    /// </summary>
    public enum ApprovalTypeID
    {
        OrganizationWide = 1,
        SiteSpecific = 2
    }
}
