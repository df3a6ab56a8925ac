using EvveDor.Mobile.Models.Documents.Labels.CustomLabel;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;

namespace EvveDor.Mobile.Models.Documents.Labels
{
    /// <summary>
    /// A common model to display the list of items in the Generate Labels activity
    /// </summary>
    public class GenerateLabelsItem
    {
        /// <summary>
        /// No JSON attributes. CellLabelType, CustomLabelInformation and UserLabel are set
        /// independently, so callers decide which combination is filled.
        /// </summary>
        public LabelEnums.CellLabelType CellLabelType { get; set; }
        public CustomLabelInformation CustomLabelInformation { get; set; }
        public string LabelDescription { get; set; }
        public int LabelId { get; set; }
        public string LabelName { get; set; }
        public string LabelSize { get; set; }
        /// <summary>
        /// Written as UserLabel.UserLabel because, inside this namespace, the bare name resolves to
        /// the UserLabel namespace instead of the class.
        /// </summary>
        public UserLabel.UserLabel UserLabel { get; set; }
    }
}
