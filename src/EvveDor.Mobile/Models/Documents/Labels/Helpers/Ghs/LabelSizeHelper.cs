/*
 * Supplies a fixed set of five label sheet sizes and a short text for each size.
 * BuildLabelSizeList creates a new list on every call. Each item pairs a LabelSize value with its
 * sheet name, dimensions and labels-per-sheet text, plus the shared data-field and pictogram
 * texts. GetSizeText builds a one-line description from the same constants, so the two methods
 * agree as long as those constants are shared.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Interfaces.Documents.Labels;

namespace EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs
{
    public class LabelSizeHelper
    {
        #region Layout Text Static Constants
        /// <summary>
        /// Dimension texts and sheet names combined by both methods below; nothing here parses the
        /// dimension strings, so they are display text only.
        /// </summary>
        public const string Size125x2375 = "1.25 x 2.375";
        public const string Size2x4 = "2 x 4";
        public const string Size35x5 = "3.5 x 5";
        public const string Size5x8125 = "5 x 8.125";
        public const string Size85x11 = "8.5 x 11";
        public const string AveryStandard6871 = "Avery Standards 6871";
        public const string AveryStandard5163 = "Avery Standards 5163";
        public const string AveryStandard5168 = "Avery Standards 5168";
        public const string AveryStandard6579 = "Avery Standards 6579";
        public const string AveryStandard5165 = "Avery Standards 5165";
        public const string DataFieldText = "1 Data Field";
        public const string GhsPictogramText = "1-4 GHS Pictograms";
        public const string Labels18PerSheet = "18 Labels per sheet";
        public const string Labels10PerSheet = "10 Labels per sheet";
        public const string Labels4PerSheet = "4 Labels per sheet";
        public const string Labels2PerSheet = "2 Labels per sheet";
        public const string Labels1PerSheet = "1 Label per sheet";
        #endregion

        /// <summary>
        /// The list order is 4, 11, 1, 2, 3 by Id, so Id does not follow position. Every item gets
        /// the same DataFieldText and GhsPictogramText.
        /// </summary>
        public IList<LabelSizeItem> BuildLabelSizeList()
        {
            List<LabelSizeItem> labelSizes = new List<LabelSizeItem>();

            // Size 4
            LabelSizeItem LabelSize = new LabelSizeItem();
            LabelSize.AveryStandardText = AveryStandard6871;
            LabelSize.DataFieldText = DataFieldText;
            LabelSize.GhsPictogramText = GhsPictogramText;
            // The enum is named in full because the local variable LabelSize hides the LabelSize
            // type name in this method; a bare LabelSize.Avery6871 would be looked up as a member
            // of the LabelSizeItem variable.
            LabelSize.Size = EvveDor.Mobile.Interfaces.Documents.Labels.LabelSize.Avery6871;
            LabelSize.SizePerSheetText = Labels18PerSheet;
            LabelSize.SizeText = Size125x2375;
            LabelSize.Id = 4;
            labelSizes.Add(LabelSize);

            // Size 11
            LabelSize = new LabelSizeItem();
            LabelSize.AveryStandardText = AveryStandard5163;
            LabelSize.DataFieldText = DataFieldText;
            LabelSize.GhsPictogramText = GhsPictogramText;
            LabelSize.Size = EvveDor.Mobile.Interfaces.Documents.Labels.LabelSize.Avery5163;
            LabelSize.SizePerSheetText = Labels10PerSheet;
            LabelSize.SizeText = Size2x4;
            LabelSize.Id = 11;
            labelSizes.Add(LabelSize);

            // Size 1
            LabelSize = new LabelSizeItem();
            LabelSize.AveryStandardText = AveryStandard5168;
            LabelSize.DataFieldText = DataFieldText;
            LabelSize.GhsPictogramText = GhsPictogramText;
            LabelSize.Size = EvveDor.Mobile.Interfaces.Documents.Labels.LabelSize.Avery5168;
            LabelSize.SizePerSheetText = Labels4PerSheet;
            LabelSize.SizeText = Size35x5;
            LabelSize.Id = 1;
            labelSizes.Add(LabelSize);

            // Size 2
            LabelSize = new LabelSizeItem();
            LabelSize.AveryStandardText = AveryStandard6579;
            LabelSize.DataFieldText = DataFieldText;
            LabelSize.GhsPictogramText = GhsPictogramText;
            LabelSize.Size = EvveDor.Mobile.Interfaces.Documents.Labels.LabelSize.Avery6579;
            LabelSize.SizePerSheetText = Labels2PerSheet;
            LabelSize.SizeText = Size5x8125;
            LabelSize.Id = 2;
            labelSizes.Add(LabelSize);

            // Size 3
            LabelSize = new LabelSizeItem();
            LabelSize.AveryStandardText = AveryStandard5165;
            LabelSize.DataFieldText = DataFieldText;
            LabelSize.GhsPictogramText = GhsPictogramText;
            LabelSize.Size = EvveDor.Mobile.Interfaces.Documents.Labels.LabelSize.Avery5165;
            LabelSize.SizePerSheetText = Labels1PerSheet;
            LabelSize.SizeText = Size85x11;
            LabelSize.Id = 3;
            labelSizes.Add(LabelSize);

            return labelSizes;
        }

        /// <summary>
        /// Returns the sheet-name constant, a comma and space, then the dimension text; for
        /// LabelSize.Avery5163 that is AveryStandard5163 followed by ", 2 x 4". Any value not
        /// listed, including an undefined value cast to LabelSize, yields an empty string rather
        /// than an exception.
        /// </summary>
        public string GetSizeText(LabelSize size)
        {
            switch (size)
            {
                case LabelSize.Avery6871:
                    return AveryStandard6871 + ", " + Size125x2375;
                case LabelSize.Avery5163:
                    return AveryStandard5163 + ", " + Size2x4;
                case LabelSize.Avery5168:
                    return AveryStandard5168 + ", " + Size35x5;
                case LabelSize.Avery6579:
                    return AveryStandard6579 + ", " + Size5x8125;
                case LabelSize.Avery5165:
                    return AveryStandard5165 + ", " + Size85x11;
                default:
                    return string.Empty;
            }
        }
    }
}
