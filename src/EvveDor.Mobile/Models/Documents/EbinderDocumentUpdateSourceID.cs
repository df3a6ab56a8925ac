namespace EvveDor.Mobile.Models.Documents
{
    /// <summary>
    /// Who changed an eBinder document.
    /// </summary>
    public enum EbinderDocumentUpdateSourceID
    {
        EbinderApp = 3
    }
}
