using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    /// <summary>
    /// A common model to display the ViewHolder's CardView item in the Generate Labels activity
    /// </summary>
    public class SelectedLabelItem
    {
        public LabelEnums.CellLabelType CellLabelType { get; set; }

        public int Id { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        public IndexingResult<LabelGhs> GhsPictograms { get; set; } // User selection

        /// <summary>
        /// Qualified as UserLabel.UserLabel because, inside this namespace, the bare name resolves
        /// to the UserLabel namespace.
        /// </summary>
        public UserLabel.UserLabel UserLabel { get; set; } // User selection
    }
}
