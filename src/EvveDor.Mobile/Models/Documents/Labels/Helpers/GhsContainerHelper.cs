/*
 * Loads a document's GHS pictograms, builds the rows of the GHS container label settings screen,
 * and later turns the user's choices into the parameter object sent for PDF generation. GetGhsData
 * runs first. It fetches pictograms through GetGhsPictogram, then SetGhsPictogram writes the
 * pictogram row's subtitle and marks which pictograms are selected, and
 * SetDefaultSelectedDataField seeds SelectedDataFields with precautionary statements.
 * GetGhsContainerParams runs afterwards and reads that shared state (SelectedDataFields,
 * SelectedIndexingData, Size, Quantity, FontSize, StartIndex and the no-assignment flag), filling
 * each chosen data field with entries fetched for its type. Each per-type fetcher checks its
 * permission against the supplied permission ids and returns an empty list when access is missing
 * or the service returns null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.SydneyAndroid.Activities.Ebinder.Summary.Labels;
using EvveDor.Mobile.WebServices;
#pragma warning disable 618
#pragma warning disable 4014

namespace EvveDor.Mobile.Models.Documents.Labels.Helpers
{
    /// <summary>
    /// State is kept per label screen: the activity passed to the constructor gates pictogram
    /// loading, and the public properties are read back by GetGhsContainerParams, so a caller may
    /// change them between GetGhsData and that call.
    /// </summary>
    public class GhsContainerHelper
    {
        /// <summary>
        /// Subtitle placed on the label-size row (Id 0) by GetGhsData; it names the same stock as
        /// the Size default of Avery5163.
        /// </summary>
        public const string DefaultGhsLabelSizeText = "Avery Standards 5163, 2 x 4";

        /// <summary>
        /// Subtitle of the data-field row (Id 2), used only when the precautionary-statements
        /// permission is granted; otherwise that row's subtitle is an empty string.
        /// </summary>
        public const string DefaultGhsDataFieldText = "Precautionary Statements ";

        /// <summary>
        /// Subtitle of the print-options row (Id 4); its 8pt figure matches the FontSize default
        /// and the fallback in GetGhsContainerParams.
        /// </summary>
        public const string DefaultGhsPrintOptiontext = "One Label, 8pt";

        /// <summary>
        /// Written to the pictogram row when the service result reports no_assignment_status; the
        /// same branch sets NoGhsAssignmentStatus, which is sent with the PDF parameters.
        /// </summary>
        public const string NoGhsClassificationText = "No GHS Classifications apply to this product.";

        /// <summary>
        /// Written to the pictogram row when no pictogram result was loaded at all, or when its
        /// indexing_data is null or empty.
        /// </summary>
        public const string NoIndexedGhsText = "There are no pictograms to select due to indexed data.";

        /// <summary>
        /// The limit of 4 in this text is the same cap SetGhsPictogram applies when it pre-selects
        /// pictograms.
        /// </summary>
        public const string PictogramDefaultCoachText = "You can select up to 4 pictograms.";

        public const string PictogramEditCoachText = "Edit the order of your GHS pictograms.";

        public const string Reorder = "REORDER";

        public const string EditSelection = "EDIT SELECTION";

        public const string LabelSizeTItle = "Select Label Size";

        public const string SelectGhsPictogramsTitle = "Select GHS Pictograms";

        public const string OtherLabelInfoTitle = "Other Label Information";

        public const string DataFieldsTitle = "Select Data Field";

        public const string PrintOptionsTitle = "Print Options";

        /// <summary>
        /// Title positions 0 to 5 for the screen's sections; GetGhsData numbers its own rows with
        /// Ids 0 to 4 and does not read these constants.
        /// </summary>
        public const int LabelSizeTitlePosition = 0;

        public const int LabelGhsPictogramsTitlePosition = 1;

        public const int NoGhsPictogramsTitlePosition = 2;

        public const int DataFieldsTitlePosition = 3;

        public const int OtherLabelInfoPosition = 4;

        public const int PrintOptionsTitlePosition = 5;

        //ghs android icons

        public const string android_ghsImage = "ghs_image";

        /// <summary>
        /// Android drawable resource names, one per GHS pictogram.
        /// </summary>
        public const string android_ghsAcid = "ghs_acid";

        public const string android_ghsExclamation = "ghs_exclamation";

        public const string android_ghsExplosive = "ghs_explosive";

        public const string android_ghsFlame = "ghs_flame";

        public const string android_ghsGas = "ghs_gas";

        public const string android_ghsOxidize = "ghs_oxidize";

        public const string android_ghspollution = "ghs_pollution";

        public const string android_ghsSilhouette = "ghs_silhouette";

        public const string android_ghsSkull = "ghs_skull";

        //ghs ios icons 

        public const string iOSghsImage = "LabelIcons/GHS";

        /// <summary>
        /// iOS asset paths for the same GHS pictograms, all under the LabelIcons folder.
        /// </summary>
        public const string iOSghsAcid = "LabelIcons/GhsAcid";

        public const string iOSghsExclamation = "LabelIcons/GhsExclamation";

        public const string iOSghsExplosive = "LabelIcons/GhsExplosive";

        public const string iOSghsFlame = "LabelIcons/GhsFlame";

        public const string iOSghsGas = "LabelIcons/GhsGas";

        public const string iOSghsOxidize = "LabelIcons/GhsOxidize";

        public const string iOSghspollution = "LabelIcons/GhsPollution";

        public const string iOSghsSilhouette = "LabelIcons/GhsSilhouette";

        public const string iOSghsSkull = "LabelIcons/GhsSkull";

        /// <summary>
        /// Icon class names for GHS and PPE icons; the GHS ones equal the last part of the matching
        /// iOS asset path, e.g. GhsAcid and LabelIcons/GhsAcid.
        /// </summary>
        public const string IconClassAcid = "GhsAcid";
        public const string IconClasExplosive = "GhsExplosive";
        public const string IconClassFlame = "GhsFlame";
        public const string IconClassOxidize = "GhsOxidize";
        public const string IconClassGas = "GhsGas";
        public const string IconClassSkull = "GhsSkull";
        public const string IconClassExclamation = "GhsExclamation";
        public const string IconClassSilhouette = "GhsSilhouette";
        public const string IconClassPollution = "GhsPollution";
        public const string IconClassPpeApron = "PpeApron";
        public const string IconClassPpeBoots = "PpeBoots";
        public const string IconClassPpeDuskMask = "PpeDustMask";
        public const string IconClassPpeFaceShield = "PpeFaceShield";
        public const string IconClassPpeFullSuit = "PpeFullSuit";
        public const string IconClassPpeGloves = "PpeGloves";
        public const string IconClassPpeRespirator = "PpeRespirator";
        public const string IconClassPpeSafetyGlasses = "PpeSafetyGlasses";
        public const string IconClassPpeScrRespirator = "PpeScrRespirator";

        /// <summary>
        /// iOS asset paths for the PPE icons.
        /// </summary>
        public const string iOSppeApron = "LabelIcons/PPEApron";
        public const string iOSppeBoots = "LabelIcons/PPEBoots";
        public const string iOSppeEDuskMask = "LabelIcons/PPEDuskMask";
        public const string iOSppeFaceShield = "LabelIcons/PPEFaceShield";
        public const string iOSppeFullSuit = "LabelIcons/PPEFullSuit";
        public const string iOSppeGloves = "LabelIcons/PPEGloves";
        public const string iOSppeRespirator = "LabelIcons/PPERespirator";
        public const string iOSppeSafetyGlasses = "LabelIcons/PPESafetyGlasses";
        public const string iOSppeSelfContainedRespirator = "LabelIcons/PPESelfContainedRespirator";

        /// <summary>
        /// Android resource names for the PPE icons.
        /// </summary>
        public const string android_ppeApron = "ppe_apron";
        public const string android_ppeBoots = "ppe_boots";
        public const string android_ppeDuskMask = "ppe_duskmask";
        public const string android_ppeFaceShield = "ppe_faceshield";
        public const string android_ppeFullSuit = "ppe_fullsuit";
        public const string android_ppeGloves = "ppe_gloves";
        public const string android_ppeRespirator = "ppe_respirator";
        public const string android_ppeSafetyGlasses = "ppe_safetyglasses";
        public const string android_ppeSelfContainedRespirator = "ppe_selfcontainedrespirator";

        // ReSharper disable once MemberCanBePrivate.Global
        // ReSharper disable once UnusedMember.Global
        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Local
        private bool NoGhsAssignmentStatus { get; set; }

        // ReSharper disable once MemberCanBePrivate.Global
        public int StartIndex { get; set; }

        /// <summary>
        /// Starts empty rather than null, so the quantity row (Id 3) gets an empty subtitle until a
        /// value is set; it is copied unchanged into the PDF parameters.
        /// </summary>
        public string Quantity { get; set; } = string.Empty;

        /// <summary>
        /// Sent as font_size; GetGhsContainerParams falls back to 8pt if a caller sets this to null
        /// or empty.
        /// </summary>
        public string FontSize { get; set; } = "8pt";

        public string SelectedSizeText { get; set; }
        public string SelectedDatFieldText { get; set; }
        public string SelectedPrintOptionText { get; set; }

        /// <summary>
        /// Starts as an empty result, but GetGhsData replaces it with whatever GetGhsPictogram
        /// returns, which is null when access is missing; SetGhsPictogram handles that null.
        /// </summary>
        public IndexingResult<LabelGhs> GhsPictograms { get; set; } =
            new IndexingResult<LabelGhs>();

        /// <summary>
        /// Data fields to print. SetDefaultSelectedDataField replaces the list, and
        /// GetGhsContainerParams fills its items in place, so they keep the fetched entries after
        /// that call.
        /// </summary>
        public IList<DataField> SelectedDataFields { get; set; } = new List<DataField>();

        /// <summary>
        /// After SetGhsPictogram this is the same list object as GhsPictograms.indexing_data, so
        /// toggling selected on its items changes the pictogram result as well.
        /// </summary>
        public IList<LabelGhs> SelectedIndexingData { get; set; } = new List<LabelGhs>();
        /// <summary>
        /// Null until GetGhsData builds it; SetGhsPictogram called with a null row looks up the row
        /// with Id 1 here.
        /// </summary>
        public IList<SelectedLabelItem> TableRowItems { get; set; }

        /// <summary>
        /// Sent as size in the PDF parameters.
        /// </summary>
        public LabelSize Size { get; set; } = LabelSize.Avery5163;

        /// <summary>
        /// May be null; GetGhsPictogram then returns null and no pictograms are loaded.
        /// </summary>
        private SelectedLabelActivity SelectedLabelActivity { get; set; }

        /// <summary>
        /// Only stores the activity; nothing is fetched until GetGhsData is called.
        /// </summary>
        public GhsContainerHelper(SelectedLabelActivity selectedLabelActivity)
        {
            SelectedLabelActivity = selectedLabelActivity;
        }

        /// <summary>
        /// Rebuilds TableRowItems from scratch in a fixed order with Ids 0 to 4: label size,
        /// pictograms, data field, quantity and print options. Every row holds the same
        /// GhsPictograms reference. The pictograms are fetched before the pictogram row is built
        /// because SetGhsPictogram reads them, and the default data field is set last.
        /// </summary>
        public async Task GetGhsData(int documentId, IEnumerable<int> permissions)
        {
            var labelSizeRow = new SelectedLabelItem();

            TableRowItems = new List<SelectedLabelItem>();

            // Awaited before any row is made, so each row gets the loaded result, or null.
            GhsPictograms = await GetGhsPictogram();
            labelSizeRow.CellLabelType = LabelEnums.CellLabelType.GHSContainer;
            labelSizeRow.SubTitle = DefaultGhsLabelSizeText;
            labelSizeRow.GhsPictograms = GhsPictograms;
            labelSizeRow.Id = 0;
            TableRowItems.Add(labelSizeRow);

            var labelPictogramsRow = new SelectedLabelItem();
            labelPictogramsRow.CellLabelType = LabelEnums.CellLabelType.GHSContainer;

            // The row is passed in because it is not yet in TableRowItems, so SetGhsPictogram must
            // write its subtitle directly rather than look it up by Id.
            SetGhsPictogram(labelPictogramsRow);

            labelPictogramsRow.GhsPictograms = GhsPictograms;
            labelPictogramsRow.Id = 1;
            TableRowItems.Add(labelPictogramsRow);

            // SetDefaultSelectedDataField repeats this permission check, so the row subtitle and
            // the default data field agree.
            var precautionaryStatement = new PrecautionaryStatements(permissions).Access;
            var dataFieldRow = new SelectedLabelItem();
            dataFieldRow.CellLabelType = LabelEnums.CellLabelType.GHSContainer;
            dataFieldRow.SubTitle = precautionaryStatement ? DefaultGhsDataFieldText : "";
            dataFieldRow.GhsPictograms = GhsPictograms;
            dataFieldRow.Id = 2;
            TableRowItems.Add(dataFieldRow);

            var quantityRow = new SelectedLabelItem();
            quantityRow.CellLabelType = LabelEnums.CellLabelType.GHSContainer;
            // Quantity defaults to empty, but a caller may set it to null; this turns that into an
            // empty subtitle.
            quantityRow.SubTitle = string.IsNullOrEmpty(Quantity) ? string.Empty : Quantity;
            quantityRow.GhsPictograms = GhsPictograms;
            quantityRow.Id = 3;
            TableRowItems.Add(quantityRow);

            var printOptionRow = new SelectedLabelItem();
            printOptionRow.CellLabelType = LabelEnums.CellLabelType.GHSContainer;
            printOptionRow.SubTitle = DefaultGhsPrintOptiontext;
            printOptionRow.GhsPictograms = GhsPictograms;
            printOptionRow.Id = 4;
            TableRowItems.Add(printOptionRow);

            // Replaces SelectedDataFields, so any field chosen before this call is dropped.
            await SetDefaultSelectedDataField(documentId, permissions);
        }

        /// <summary>
        /// Returns pictograms only when an activity exists, it reports GHS container access and its
        /// hasLabelAccess flag is set. The fetch uses the activity's DocumentId, not the documentId
        /// passed to GetGhsData.
        /// </summary>
        private async Task<IndexingResult<LabelGhs>>
            GetGhsPictogram()
        {
            // The && order means HasGhsContainerAccess is awaited only for a non-null activity,
            // and hasLabelAccess is read only after that returns true.
            if (SelectedLabelActivity != null && (await SelectedLabelActivity.HasGhsContainerAccess() &&
                                                  SelectedLabelActivity.hasLabelAccess))
                return await ApplicationStart.GhsContainerFactoryManager.GetGhsPictograms(SelectedLabelActivity
                    .DocumentId);

            return null;
        }

        /// <summary>
        /// Always starts SelectedDataFields as a new empty list. When the precautionary permission
        /// is present it adds one PrecautionaryStatements field holding every fetched statement,
        /// including each icon class; without it the list stays empty.
        /// </summary>
        public async Task SetDefaultSelectedDataField(int documentId, IEnumerable<int> permissions)
        {
            SelectedDataFields = new List<DataField>();
            var precautionary = new PrecautionaryStatements(permissions).Access;

            if (precautionary)
            {
                var precautionaryStatements =
                    await ApplicationStart.LabelsFactoryManager.GetLabelPrecautionaryStatements(documentId);

                var selectedDataField = new DataField();
                selectedDataField.document_index_fields = new List<LabelIndexingModel>();
                selectedDataField.type = DataFieldType.PrecautionaryStatements;
                // A null service result still adds the field, with an empty document_index_fields
                // list.
                if (precautionaryStatements != null)
                    foreach (var item in precautionaryStatements)
                        selectedDataField.document_index_fields.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            icon_class = item.icon_class,
                            id = item.id
                        });
                SelectedDataFields.Add(selectedDataField);
            }
        }

        /// <summary>
        /// Builds the request object for the container label PDF. It fetches the label documents,
        /// then walks SelectedDataFields and replaces each field's entries with ones freshly
        /// fetched for its type. PrecautionaryStatements has no case, so it keeps the entries set
        /// by SetDefaultSelectedDataField. Pictograms, size, font, quantity, label id and start
        /// index come from this object's state and the arguments.
        /// </summary>
        public async Task<GhsContainerLabelPdfParameters> GetGhsContainerParams(int documentId, int labelId,
            IEnumerable<int> permissions, string apiId, string apiKey)
        {
            var param = new GhsContainerLabelPdfParameters();

            param.ebinder_documents = await ApplicationStart.LabelsFactoryManager.GetLabelDocuments(documentId);
            // The same list object is assigned, so the loop below changes the items of
            // SelectedDataFields itself.
            param.data_fields = SelectedDataFields;

            // Null only if a caller set SelectedDataFields to null; data_fields is then sent as
            // null.
            if (param.data_fields != null)
                foreach (var df in param.data_fields)
                {
                    switch (df.type)
                    {
                        case DataFieldType.HealthHazards:
                            df.document_index_fields = await GetLabelHealthHazard(documentId, permissions);
                            break;
                        case DataFieldType.PhysicalHazards:
                            df.document_index_fields = await GetLabelPhysicalHazard(documentId, permissions);
                            break;
                        case DataFieldType.RiskPhrases:
                            df.document_index_fields = await GetLabelRiskPhrase(documentId, permissions);
                            break;
                        case DataFieldType.SafetyPhrases:
                            df.document_index_fields = await GetLabelSafetyPhrase(documentId, permissions);
                            break;
                        case DataFieldType.TargetOrgans:
                            df.document_index_fields = await GetLabelTargetOrgan(documentId, permissions);
                            break;
                        case DataFieldType.FirstAid:
                            df.document_index_fields = await GetLabelFirstAid(documentId, permissions);
                            break;
                        case DataFieldType.SpecialPrecautions:
                            df.document_index_fields = await GetSpecialPrecautions(documentId, permissions);
                            break;
                        // All nine custom text field and text area types go through
                        // GetCustomModule, which picks the stored entry by the type passed in.
                        case DataFieldType.CustomTextField1:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField2:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField3:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField4:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField5:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField6:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea1:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea2:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea3:
                            df.document_index_fields =
                                await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                    }

                    // Empty lists are sent as null. For example, a health-hazard field without
                    // permission gets an empty list from GetLabelHealthHazard and ends up null; a
                    // list that is already null stays null.
                    if (df.document_index_fields != null && df.document_index_fields.Count == 0)
                        df.document_index_fields = null;
                }

            // When there are pictograms, only those marked selected are sent; an empty list is
            // sent as it is.
            param.indexing_data = SelectedIndexingData.Count > 0
                ? SelectedIndexingData.Where(x => x.selected).ToList()
                : SelectedIndexingData;
            param.size = Size;
            param.no_assignment_status = NoGhsAssignmentStatus;
            // Repeats the 8pt default in case FontSize was cleared.
            param.font_size = string.IsNullOrEmpty(FontSize) ? "8pt" : FontSize;
            param.quantity = Quantity;
            param.ebinder_label_id = labelId;
            param.start_index = StartIndex;

            return param;
        }

        /// <summary>
        /// Shows the pattern the per-type fetchers below share: a new list is filled only when the
        /// permission built from the ids grants access and the service returns data. Each entry
        /// copies description, document id and id; the icon class is not carried over.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelHealthHazard(int documentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var healthHazardsPermission = new HealthHazards(permissions);
            if (healthHazardsPermission.Access)
            {
                var labelHealthHazards =
                    await ApplicationStart.LabelsFactoryManager.GetLabelHealthHazard(documentId);
                if (labelHealthHazards != null)
                    foreach (var item in labelHealthHazards)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Same pattern as GetLabelHealthHazard, gated by the PhysicalHazards permission.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelPhysicalHazard(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var physicalHazard = new PhysicalHazards(permissions);
            if (physicalHazard.Access)
            {
                var labelPhysicalHazards =
                    await ApplicationStart.LabelsFactoryManager.GetLabelPhysicalHazard(eBinderDocumentId);
                if (labelPhysicalHazards != null)
                    foreach (var item in labelPhysicalHazards)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Same pattern, gated by the RiskPhrases permission.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelRiskPhrase(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var riskPhrases = new RiskPhrases(permissions);
            if (riskPhrases.Access)
            {
                var labelRiskPhrases = await ApplicationStart.LabelsFactoryManager.GetLabelRiskPhrase(eBinderDocumentId);
                if (labelRiskPhrases != null)
                    foreach (var item in labelRiskPhrases)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Same pattern, gated by the SafetyPhrases permission.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelSafetyPhrase(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();

            var safetyPhrases = new SafetyPhrases(permissions);

            if (safetyPhrases.Access)
            {
                var labelSafetyPhrases =
                    await ApplicationStart.LabelsFactoryManager.GetLabelSafetyPhrase(eBinderDocumentId);
                if (labelSafetyPhrases != null)
                    foreach (var item in labelSafetyPhrases)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Same pattern, gated by the TargetOrgans permission.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelTargetOrgan(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();

            var targetOrgans = new TargetOrgans(permissions);

            if (targetOrgans.Access)
            {
                var labelTargetOrgans = await ApplicationStart.LabelsFactoryManager.GetLabelTargetOrgan(eBinderDocumentId);
                if (labelTargetOrgans != null)
                    foreach (var item in labelTargetOrgans)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = item.description,
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Returns at most one entry: the custom repository value for the given type, with HTML
        /// tags replaced, fetched with the API id and key. The whole fetch sits inside a try, so
        /// any exception leaves the returned list empty.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetCustomModule(int eBinderDocumentId, DataFieldType type,
            IEnumerable<int> permissions, string apiId, string apiKey)
        {
            var indexingModules = new List<LabelIndexingModel>();

            try
            {
                var jdc = new SettingsService();

                // A null repository adds nothing; otherwise one item is added after the switch,
                // even when the type matches no case, and then only its document id is set.
                var custom = await jdc.GetCustomRepository(eBinderDocumentId, apiId, apiKey);
                if (custom != null)
                {
                    var item = new LabelIndexingModel();

                    item.ebinder_document_id = eBinderDocumentId;
                    switch (type)
                    {
                        case DataFieldType.CustomTextField1:
                            // Each case selects the single entry whose customization item id
                            // equals a fixed number for that type. SingleOrDefault throws if two
                            // entries share that id, and a missing entry gives null, so reading
                            // its value throws; both go to the catch and return an empty list.
                            var cust1 = custom.Where(x => x.velsafen_customization_item_id == 978)
                                .SingleOrDefault();
                            // A null or empty value becomes an empty description; any other value
                            // passes through ReplaceHtmlTags.
                            item.description = string.IsNullOrEmpty(cust1.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust1.value);
                            item.id = cust1.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField2:
                            var cust2 = custom.Where(x => x.velsafen_customization_item_id == 986)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust2.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust2.value);
                            item.id = cust2.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField3:
                            var cust3 = custom.Where(x => x.velsafen_customization_item_id == 994)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust3.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust3.value);
                            item.id = cust3.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField4:
                            var cust4 = custom.Where(x => x.velsafen_customization_item_id == 1002)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust4.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust4.value);
                            item.id = cust4.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField5:
                            var cust5 = custom.Where(x => x.velsafen_customization_item_id == 1010)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust5.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust5.value);
                            item.id = cust5.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField6:
                            var cust6 = custom.Where(x => x.velsafen_customization_item_id == 1018)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust6.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust6.value);
                            item.id = cust6.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea1:
                            var cust7 = custom.Where(x => x.velsafen_customization_item_id == 1026)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust7.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust7.value);
                            item.id = cust7.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea2:
                            var cust8 = custom.Where(x => x.velsafen_customization_item_id == 1034)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust8.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust8.value);
                            item.id = cust8.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea3:
                            var cust9 = custom.Where(x => x.velsafen_customization_item_id == 1042)
                                .SingleOrDefault();
                            item.description = string.IsNullOrEmpty(cust9.value)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(cust9.value);
                            item.id = cust9.velsafen_customization_item_id;
                            break;
                    }
                    // Reached only when no exception occurred, so a non-empty result always holds
                    // exactly this one item.
                    indexingModules.Add(item);
                }
            }
            catch (System.Exception)
            {
            }
            return indexingModules;
        }

        /// <summary>
        /// Reads the special_precautions text from the hazard-ratings records, gated by the
        /// HazardRatings permission, and returns at most one entry.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetSpecialPrecautions(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();

            var hazardRating = new HazardRatings(permissions);

            if (hazardRating.Access)
            {
                var labelHazardRatings = await ApplicationStart.LabelsFactoryManager.GetLabelHazardRatings(eBinderDocumentId);
                if (labelHazardRatings != null)
                {
                    var item = new LabelIndexingModel();
                    // Only the first record is used; an empty result gives null here and nothing
                    // is added.
                    var itemHazard = labelHazardRatings.FirstOrDefault();
                    if (itemHazard != null)
                    {
                        item.description = itemHazard.special_precautions;
                        item.ebinder_document_id = itemHazard.ebinder_document_id;
                        item.id = itemHazard.id;
                        indexingModules.Add(item);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Same pattern as the other fetchers, gated by the FirstAid permission; descriptions pass
        /// through ReplaceHtmlTags, and null or empty ones become an empty string.
        /// </summary>
        private async Task<IList<LabelIndexingModel>> GetLabelFirstAid(int eBinderDocumentId,
            IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();

            var firstAid = new FirstAid(permissions);

            if (firstAid.Access)
            {
                var labelFirstAids = await ApplicationStart.LabelsFactoryManager.GetLabelFirstAid(eBinderDocumentId);
                if (labelFirstAids != null)
                    foreach (var item in labelFirstAids)
                        indexingModules.Add(new LabelIndexingModel
                        {
                            description = string.IsNullOrEmpty(item.description)
                                ? string.Empty
                                : Miscellaneous.ReplaceHtmlTags(item.description),
                            ebinder_document_id = item.ebinder_document_id,
                            id = item.id
                        });
            }

            return indexingModules;
        }

        /// <summary>
        /// Sets the pictogram row's subtitle for the cases where no pictograms can be chosen, then
        /// pre-selects pictograms. Given a row, it writes to that row; given null, it writes to the
        /// row with Id 1 in TableRowItems, which must then already be built. A result with
        /// assigned, non-empty pictograms leaves the subtitle unchanged.
        /// </summary>
        public void SetGhsPictogram(SelectedLabelItem labelPictogramsRow)
        {
            if (GhsPictograms != null)
            {
                //this is status of no default field and no extended fields.
                if (GhsPictograms.no_assignment_status)
                {
                    // Only the null-row path depends on TableRowItems: SingleOrDefault there needs
                    // exactly one row with Id 1.
                    if (!(labelPictogramsRow is null))
                        labelPictogramsRow.SubTitle = NoGhsClassificationText;
                    else
                        TableRowItems.Where(x => x.Id == 1).SingleOrDefault().SubTitle = NoGhsClassificationText;
                    // This flag is only ever set to true here, and is sent as no_assignment_status
                    // in the PDF parameters.
                    NoGhsAssignmentStatus = true;
                }
                //this is status of no indexed fields.
                else if (GhsPictograms.indexing_data == null || GhsPictograms.indexing_data.Count == 0)
                {
                    if (!(labelPictogramsRow is null))
                        labelPictogramsRow.SubTitle = NoIndexedGhsText;
                    else
                        TableRowItems.Where(x => x.Id == 1).SingleOrDefault().SubTitle = NoIndexedGhsText;
                }
            }
            else
            {
                // A null result, as GetGhsPictogram returns when access is missing, is shown the
                // same way as a result with no indexed pictograms.
                if (!(labelPictogramsRow is null))
                    labelPictogramsRow.SubTitle = NoIndexedGhsText;
                else
                    TableRowItems.Where(x => x.Id == 1).SingleOrDefault().SubTitle = NoIndexedGhsText;
            }

            // Runs after the subtitle checks and apart from them, so pictograms are still marked
            // when no_assignment_status is set.
            if (GhsPictograms?.indexing_data != null)
            {
                //limit result of ghs per print label to 4 only
                if (GhsPictograms.indexing_data.Count > 4)
                {
                    // The i < 4 test limits the writes to indexes 0 to 3. With 6 pictograms,
                    // indexes 0 to 3 become selected, while 4 and 5 keep the selected value they
                    // arrived with.
                    for (var i = 0; i <= GhsPictograms.indexing_data.Count; i++)
                        if (i < 4)
                            GhsPictograms.indexing_data[i].selected = true;
                }
                else
                {
                    // Four or fewer pictograms are all selected; for example, 3 pictograms give 3
                    // selected.
                    foreach (var item in GhsPictograms.indexing_data)
                        item.selected = true;
                }

                // The list is shared rather than copied, so selection changes made through either
                // property are what GetGhsContainerParams filters on.
                SelectedIndexingData = GhsPictograms.indexing_data;
            }
        }
    }
}
