/*
 * Shared base for the label screens. Static properties hold the choices made across the wizard
 * screens, each with an Updated flag, so one screen can write a choice and another can read it
 * later. ResetLabelSelections puts both the values and the flags back to their defaults.
 * HasGhsContainerAccess combines a user permission check with a company setting fetched from the
 * server. Each caption getter requests one custom field's translations and picks a caption through
 * GetCaption.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Models;
using EvveDor.Mobile.Models.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels
{
    /// <summary>
    /// Base of the label screens. Holds the choices made in the GHS container wizard
    /// (GhsContainerActivity and its fragments) until SelectedLabelActivity reads them.
    /// </summary>
    public class BaseLabelActivity : BaseActivity
    {
        #region Wizard selections

        /// <summary>
        /// These are static, so the values outlive each activity instance and are shared by every
        /// label screen in the process until ResetLabelSelections runs.
        /// </summary>
        public static LabelSizeItem SelectedSize { get; set; } = new LabelSizeItem();

        public static IList<LabelGhs> SelectedGhsPictograms { get; set; } = new List<LabelGhs>();

        public static List<DataField> SelectedDataField { get; set; } = new List<DataField>();

        public static string SelectedQuantity { get; set; } = string.Empty;

        public static PrintOptionsDiagramItem SelectedPrintOptions { get; set; } = new PrintOptionsDiagramItem();

        /// <summary>
        /// Each flag marks that its matching selection changed since the last refresh. The reader
        /// copies the values and then clears the flags.
        /// </summary>
        public static bool sizeUpdated;
        public static bool pictogramsUpdated;
        public static bool dataFieldUpdated;
        public static bool quantityUpdated;
        public static bool printOptionsUpdated;

        /// <summary>
        /// Puts the wizard selections back to the defaults the label helpers use.
        /// </summary>
        protected static void ResetLabelSelections()
        {
            // New instances replace the old ones rather than clearing them. A list reference that
            // a helper still holds keeps its earlier contents after a reset.
            SelectedSize = new LabelSizeItem();
            SelectedGhsPictograms = new List<LabelGhs>();
            SelectedDataField = new List<DataField>();
            SelectedQuantity = string.Empty;
            SelectedPrintOptions = new PrintOptionsDiagramItem();

            sizeUpdated = false;
            pictogramsUpdated = false;
            dataFieldUpdated = false;
            quantityUpdated = false;
            printOptionsUpdated = false;
        }

        #endregion

        #region Access

        /// <summary>
        /// GHS container labels need the GHS indexing permission and the company's GHS container label setting.
        /// </summary>
        public async Task<bool> HasGhsContainerAccess()
        {
            // A user with no role counts as having no access. The settings request is made only
            // when the permission check passes, so a user without the permission causes no network
            // call.
            if (CurrentUser?.UserRole == null || !new Ghs(CurrentUser.UserRole.permissions).Access())
                return false;

            var settings = await new SettingsService().GetLabelCustomSettings(APIID, APIKEY);
            // A null settings response counts as inactive.
            return settings != null && settings.is_ghs_container_active;
        }

        #endregion

        #region Custom field captions

        /// <summary>
        /// Each getter builds a new TranslationsService with the API id and key and passes its
        /// pending request to GetCaption, which awaits it.
        /// </summary>
        public Task<string> GetTextFieldOne() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldOne(APIID, APIKEY));
        public Task<string> GetTextFieldTwo() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldTwo(APIID, APIKEY));
        public Task<string> GetTextFieldThree() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldThree(APIID, APIKEY));
        public Task<string> GetTextFieldFour() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldFour(APIID, APIKEY));
        public Task<string> GetTextFieldFive() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldFive(APIID, APIKEY));
        public Task<string> GetTextFieldSix() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextFieldSix(APIID, APIKEY));
        public Task<string> GetTextAreaOne() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextAreaOne(APIID, APIKEY));
        public Task<string> GetTextAreaTwo() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextAreaTwo(APIID, APIKEY));
        public Task<string> GetTextAreaThree() => GetCaption(new TranslationsService(APIID, APIKEY).GetTextAreaThree(APIID, APIKEY));

        /// <summary>
        /// The translations come keyed by language id ("1394") or name ("English").
        /// </summary>
        static async Task<string> GetCaption(Task<Dictionary<string, Translations<int, string>>> request)
        {
            // Captions are picked in order: the "1394" key, then "English", then the first value
            // in the dictionary's enumeration order. A null or empty result gives an empty string.
            // For example, {"French": a, "English": b} yields b's v.
            var result = await request;
            if (result == null || result.Count == 0)
                return string.Empty;

            if (result.ContainsKey("1394"))
                return result["1394"].v;
            if (result.ContainsKey("English"))
                return result["English"].v;

            return result.Values.First().v;
        }

        #endregion
    }
}
