/*
 * Holds permission ID enums for viewer document summaries; Indexing.DocumentSummary reads
 * ProductSummary.Access90 (366) from here. The class itself has only an empty constructor and
 * performs no checks.
 */
using static EvveDor.Mobile.Permissions.Viewer.DocumentSummary;

namespace EvveDor.Mobile.Permissions.Viewer
{
    public class DocumentSummary
    {
        public enum DocumentSummaryModules
        {
            Inventory90 = 210,
        }

        public enum ProductSummaryModules
        {
            PhysicalProperties90 = 223,
        }

        public enum ProductSummary
        {
            Access90 = 366,
        }

        public enum Document
        {
            FilterByGroup = 124,
            FilterByProductStatus = 130
        }

        public DocumentSummary()
        {

        }
    }
}
