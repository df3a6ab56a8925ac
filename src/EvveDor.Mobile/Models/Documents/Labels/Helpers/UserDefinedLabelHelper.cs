/*
 * Builds the settings rows shown for one user-defined label. It also assembles the parameter
 * objects sent to generate OSHA, WHMIS and GHS label PDFs, and marks labels in a list as hidden.
 * One constructor takes a platform and a single label, which GetUserDefinedData and the three
 * parameter builders read; the other takes a list of labels, which only FilterUserDefinedLabels
 * walks. Each parameter builder fetches documents through ApplicationStart factory managers, then
 * calls GetDataField, which turns every selected data field id into a DataField by calling a
 * permission-gated fetcher for that field type, with custom fields read through SettingsService.
 * FontSize and StartIndex are public properties that callers set before building parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvveDor.Mobile.Helpers;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs;
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using EvveDor.Mobile.Models.Documents.Labels.Osha;
using EvveDor.Mobile.Models.Documents.Labels.UserLabel;
using EvveDor.Mobile.Models.Documents.Labels.Whmis;
using EvveDor.Mobile.Permissions.Indexing;
using EvveDor.Mobile.WebServices;

namespace EvveDor.Mobile.Models.Documents.Labels.Helpers
{
    /// <summary>
    /// Members split by constructor: those reading UserLabel and AppPlatform need the two-argument
    /// constructor, while FilterUserDefinedLabels needs UserLabels from the one-argument
    /// constructor. Each constructor leaves the other state unset.
    /// </summary>
    public class UserDefinedLabelHelper
    {
        /// <summary>
        /// Titles of the four rows that GetUserDefinedData builds. HazardSymbolTitle ends with a
        /// space as written, so any comparison against it must include that space.
        /// </summary>
        public const string LabelSizeTitle = "Label Size";
        public const string HazardSymbolTitle = "Hazard Symbol ";
        public const string DataFieldsTitle = "Data Fields";
        public const string PrintOptionsTitle = "Print Options";

        /// <summary>
        /// Row positions for the settings table. LabelSizePosition and HazardSymbolPosition are
        /// assigned as row Ids in GetUserDefinedData; the data field and print option rows take the
        /// literal Ids 2 and 3 instead of these constants.
        /// </summary>
        public const int LabelSizePosition = 0;
        public const int HazardSymbolPosition = 1;
        public const int NoGhsPictogramsPosition = 2;
        public const int DataFieldsPosition = 3;
        public const int PrintOptionsPosition = 4;

        /// <summary>
        /// Icon names used as the hazard symbol row subtitle when the platform is not Android,
        /// written as paths under a LabelIcons folder.
        /// </summary>
        public const string iOSGhsIcon = "LabelIcons/GHS";
        public const string iOSNfpaIcon = "LabelIcons/NFPA";
        public const string iOSWhmisIcon = "LabelIcons/WhmisClassB";
        public const string iOSHmisIcon = "LabelIcons/HMIS";

        /// <summary>
        /// Android counterparts of the icon names above, given as bare resource names with no
        /// folder.
        /// </summary>
        public const string AndroidGhsIcon = "ghs_image";
        public const string AndroidNfpaIcon = "nfpa";
        public const string AndroidWhmisIcon = "whmis";
        public const string AndroidHmisIcon = "hmis";

        /// <summary>
        /// Values start at 1, so a helper built with the list-only constructor keeps AppPlatform at
        /// 0, which matches neither member. Every platform check here compares against Android, so
        /// that case falls through to the iOS names.
        /// </summary>
        public enum Platform : int
        {
            iOS = 1,
            Android = 2
        }

        /// <summary>
        /// Chooses between the iOS and Android icon names. Only the two-argument constructor sets
        /// it.
        /// </summary>
        Platform AppPlatform { get; set; }

        /// <summary>
        /// Font size sent with every parameter object. The builders fall back to "8pt" when it is
        /// null or empty, so clearing it has the same effect as leaving the default.
        /// </summary>
        public string FontSize { get; set; } = "8pt";
        /// <summary>
        /// Copied as start_index into every parameter object. Callers set it before building
        /// parameters.
        /// </summary>
        public int StartIndex { get; set; }
        /// <summary>
        /// Replaced with a new list on every GetUserDefinedData call, so rows from an earlier call
        /// are discarded rather than added to.
        /// </summary>
        public IList<SelectedLabelItem> TableRowItems { get; set; }
        /// <summary>
        /// The single label whose rows and PDF parameters are built. It must be set before
        /// GetUserDefinedData or any parameter builder runs, because they read its size and id
        /// without a null check.
        /// </summary>
        UserLabel.UserLabel UserLabel { get; set; }
        /// <summary>
        /// Labels walked by FilterUserDefinedLabels. Only the one-argument constructor sets it.
        /// </summary>
        public IList<UserLabel.UserLabel> UserLabels { get; set; }

        /// <summary>
        /// For filtering a list of labels. UserLabel stays null and AppPlatform stays at 0.
        /// </summary>
        public UserDefinedLabelHelper(IList<UserLabel.UserLabel> userLabels)
        {
            UserLabels = userLabels;
        }

        /// <summary>
        /// For building rows and PDF parameters for one label on the given platform.
        /// </summary>
        public UserDefinedLabelHelper(Platform appPlatform, UserLabel.UserLabel userLabel)
        {
            AppPlatform = appPlatform;
            UserLabel = userLabel;
        }

        /// <summary>
        /// Returns four rows in fixed order: size, hazard symbol, data fields and print options.
        /// Every row carries the UserLabel cell type and a reference to the current label. The same
        /// list is also stored in TableRowItems. The labelSize argument is shown as given and is
        /// not compared with the label's own size.
        /// </summary>
        public IList<SelectedLabelItem> GetUserDefinedData(string labelSize)
        {
            var labelSizeCell = new SelectedLabelItem();
            TableRowItems = new List<SelectedLabelItem>();

            labelSizeCell.CellLabelType = LabelEnums.CellLabelType.UserLabel;
            labelSizeCell.SubTitle = labelSize;
            labelSizeCell.Title = LabelSizeTitle;
            labelSizeCell.UserLabel = UserLabel;
            labelSizeCell.Id = LabelSizePosition;

            // Label Size
            TableRowItems.Add(labelSizeCell);

            var hazardSymbolCell = new SelectedLabelItem();
            hazardSymbolCell.CellLabelType = LabelEnums.CellLabelType.UserLabel;
            hazardSymbolCell.Title = HazardSymbolTitle;
            hazardSymbolCell.UserLabel = UserLabel;
            // Gives an icon name for GHS, WHMIS and OSHA labels, and an empty string for other
            // types, so this row's subtitle can be blank.
            hazardSymbolCell.SubTitle = GetHazardSymbolName();
            hazardSymbolCell.Id = HazardSymbolPosition;

            // Hazard Symbol
            TableRowItems.Add(hazardSymbolCell);

            var dataFieldNameCell = new SelectedLabelItem();
            dataFieldNameCell.CellLabelType = LabelEnums.CellLabelType.UserLabel;
            dataFieldNameCell.Title = DataFieldsTitle;
            // Lists the selected fields by display name, for example "PPE, UN / NA #"; empty when
            // the label selects none.
            dataFieldNameCell.SubTitle = GetDataFieldName();
            dataFieldNameCell.UserLabel = UserLabel;
            dataFieldNameCell.Id = 2;

            // Data Field Name
            TableRowItems.Add(dataFieldNameCell);

            // The print options subtitle always starts with "One Label" and uses the default font
            // size that PrintOptionsHelper gives for the label's size, with spaces removed. A
            // default of "10 pt" would read "One Label, 10pt". The FontSize property is not
            // consulted for this row.
            var printOptionsCell = new SelectedLabelItem();
            var printOptions = new PrintOptionsHelper();
            // Reads UserLabel.size without a null check, so this is where a helper built with the
            // list constructor fails.
            var defaultFontSize = printOptions.GetDefaultFontSize(UserLabel.size);
            printOptionsCell.CellLabelType = LabelEnums.CellLabelType.UserLabel;
            printOptionsCell.Title = PrintOptionsTitle;
            printOptionsCell.SubTitle = $"One Label, {defaultFontSize.Replace(" ", string.Empty)}";
            printOptionsCell.UserLabel = UserLabel;
            printOptionsCell.Id = 3;

            // Print Options

            TableRowItems.Add(printOptionsCell);

            return TableRowItems;
        }

        /// <summary>
        /// Maps the label type to an icon name for the current platform. GHS and WHMIS each have a
        /// fixed icon. OSHA depends on the label's hazard symbol ids. Any other type, or a null
        /// label, gives an empty string.
        /// </summary>
        string GetHazardSymbolName()
        {
            if (UserLabel != null)
            {
                switch (UserLabel.type)
                {
                    case LabelType.Ghs:
                        if (AppPlatform == Platform.Android)
                            return AndroidGhsIcon;
                        return iOSGhsIcon;
                    case LabelType.Osha:
                        return GetOshaHazardSymbolName();
                    case LabelType.Whmis:
                        if (AppPlatform == Platform.Android)
                            return AndroidWhmisIcon;
                        return iOSWhmisIcon;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Looks only for NFPA and HMIS among the hazard symbol ids. NFPA is checked first, so a
        /// label listing both shows the NFPA icon. A null list, or a list with neither id, gives an
        /// empty string. This method is reached only after GetHazardSymbolName has checked that
        /// UserLabel is not null.
        /// </summary>
        string GetOshaHazardSymbolName()
        {
            // GHS => "LabelIcons/GHS"
            // NFPA => "LabelIcons/NFPA"
            // WHMIS => "LabelIcons/WhmisClassB"
            // HMIS => "LabelIcons/HMIS"

            // OSHA - use both hazard_symbol_ids
            if (UserLabel.hazard_symbol_ids != null)
            {
                if (UserLabel.hazard_symbol_ids.Any(x =>x == HazardSymbolID.NFPA))
                {
                    if (AppPlatform == Platform.Android)
                        return AndroidNfpaIcon;
                    return iOSNfpaIcon;
                }
                else if (UserLabel.hazard_symbol_ids.Any(x =>x == HazardSymbolID.HMIS))
                {
                    if (AppPlatform == Platform.Android)
                        return AndroidHmisIcon;
                    return iOSHmisIcon;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a comma-separated list of display names in the order the ids appear on the label.
        /// Ids with no case here are skipped, and a duplicated id appears twice. For ids Ppe then
        /// Unna the result is "PPE, UN / NA #". A null label or null id list gives an empty string,
        /// and so does an empty list.
        /// </summary>
        string GetDataFieldName()
        {
            if (UserLabel != null && UserLabel.data_field_ids != null)
            {
                var dataFieldList = new List<string>();

                foreach (var dataField in UserLabel.data_field_ids)
                {
                    switch (dataField)
                    {
                        case DataFieldType.Custom1:
                            dataFieldList.Add("Custom 1");
                            break;
                        case DataFieldType.Custom2:
                            dataFieldList.Add("Custom 2");
                            break;
                        case DataFieldType.CustomTextArea1:
                            dataFieldList.Add("Text Area 1");
                            break;
                        case DataFieldType.CustomTextArea2:
                            dataFieldList.Add("Text Area 2");
                            break;
                        case DataFieldType.CustomTextArea3:
                            dataFieldList.Add("Text Area 3");
                            break;
                        case DataFieldType.CustomTextField1:
                            dataFieldList.Add("Text Field 1");
                            break;
                        case DataFieldType.CustomTextField2:
                            dataFieldList.Add("Text Field 2");
                            break;
                        case DataFieldType.CustomTextField3:
                            dataFieldList.Add("Text Field 3");
                            break;
                        case DataFieldType.CustomTextField4:
                            dataFieldList.Add("Text Field 4");
                            break;
                        case DataFieldType.CustomTextField5:
                            dataFieldList.Add("Text Field 5");
                            break;
                        case DataFieldType.CustomTextField6:
                            dataFieldList.Add("Text Field 6");
                            break;
                        case DataFieldType.DocumentID:
                            dataFieldList.Add("Document ID");
                            break;
                        case DataFieldType.FirstAid:
                            dataFieldList.Add("First Aid");
                            break;
                        case DataFieldType.HealthHazards:
                            dataFieldList.Add("Health Hazards");
                            break;
                        case DataFieldType.ManufacturerEmergencyPhone:
                            dataFieldList.Add("Manufacturer Emergency Phone");
                            break;
                        case DataFieldType.PhysicalHazards:
                            dataFieldList.Add("Physical Hazards");
                            break;
                        case DataFieldType.Ppe:
                            dataFieldList.Add("PPE");
                            break;
                        case DataFieldType.PrecautionaryStatements:
                            dataFieldList.Add("Precautionary Statements");
                            break;
                        case DataFieldType.ProductCode:
                            dataFieldList.Add("Product Code");
                            break;
                        // The ProductGroups field is shown simply as "Groups".
                        case DataFieldType.ProductGroups:
                            dataFieldList.Add("Groups");
                            break;
                        case DataFieldType.RiskPhrases:
                            dataFieldList.Add("Risk Phrases");
                            break;
                        case DataFieldType.SafetyPhrases:
                            dataFieldList.Add("Safety Phrases");
                            break;
                        case DataFieldType.SpecialPrecautions:
                            dataFieldList.Add("Special Precautions");
                            break;
                        case DataFieldType.Synonyms:
                            dataFieldList.Add("Synonyms");
                            break;
                        case DataFieldType.TargetOrgans:
                            dataFieldList.Add("Target Organs");
                            break;
                        case DataFieldType.Unna:
                            dataFieldList.Add("UN / NA #");
                            break;
                        case DataFieldType.UpcCode:
                            dataFieldList.Add("UPC Code");
                            break;

                    }
                }

                // A single id joins with no separator, for example "First Aid".
                return string.Join(", ", dataFieldList);
            }

            return string.Empty;
        }
        
        
        #region Label Params

        // Usage - documentId is the eBinderDocumentId
        public async Task<OshaLabelPdfParameters> GetOshaLabelParams(int documentId, IEnumerable<int> permissions, string apiId, string apiKey)
        {
            // Fetches documents, data fields, GHS pictograms and hazard ratings one after another,
            // awaiting each call before starting the next. It then copies size, font size, id,
            // start index and hazard symbol types from the label. UserLabel must be set, because
            // its fields are read without a null check.
            var param = new OshaLabelPdfParameters();

            param.ebinder_documents = await ApplicationStart.LabelsFactoryManager.GetLabelDocuments(documentId);
            // Data fields take their content from the label's data field ids, filtered by the
            // permissions; apiId and apiKey are used only for custom fields.
            param.data_fields = await GetDataField(documentId, permissions, apiId, apiKey);

            // OSHA labels reuse the GHS pictograms as their indexing data, capped at four.
            param.indexing_data = await GetGhsPictogram(documentId);

            param.size = UserLabel.size;
            param.font_size = string.IsNullOrEmpty(FontSize) ? "8pt" : FontSize;
            param.ebinder_label_id = UserLabel.id; // Please mind that each label passed should be distinct according to its name so as to prevent label conflict in the backend. That's why, it's better to use the label's id than name because of possibility of the same name. 
            param.start_index = StartIndex;
            // Of the three parameter types, only OSHA carries the label's hazard symbol ids and
            // the hazard ratings.
            param.hazard_symbol_types = UserLabel.hazard_symbol_ids;

             //hazard ratings
             param.hazard_ratings = await ApplicationStart.LabelsFactoryManager.GetLabelHazardRatings(documentId);

            return param;
        }

        // Usage - documentId is the eBinderDocumentId
        public async Task<WhmisLabelPdfParameters> GetWhmisLabelParams(int documentId, IEnumerable<int> permissions, string apiId, string apiKey)
        {
            // Follows the same flow as the OSHA builder, but uses WHMIS entries as indexing data
            // and sends no hazard symbol types or hazard ratings.
            var param = new WhmisLabelPdfParameters();

            param.ebinder_documents = await ApplicationStart.LabelsFactoryManager.GetLabelDocuments(documentId);
            param.data_fields = await GetDataField(documentId, permissions, apiId, apiKey);

            //data
            param.indexing_data = await GetWhmis(documentId);

            //label properties
            param.size = UserLabel.size;
            param.font_size = string.IsNullOrEmpty(FontSize) ? "8pt" : FontSize;
            param.ebinder_label_id = UserLabel.id; // Please mind that each label passed should be distinct according to its name so as to prevent label conflict in the backend. That's why, it's better to use the label's id than name because of possibility of the same name. 
            param.start_index = StartIndex;

            return param;
        }

        // Usage - documentId is the eBinderDocumentId
        public async Task<GhsContainerLabelPdfParameters> GetGhsLabelParams(int documentId, IEnumerable<int> permissions, string apiId, string apiKey)
        {
            // Follows the same flow as the OSHA builder, with GHS pictograms as indexing data. It
            // also sets quantity to an empty string and sends no hazard symbol types or ratings.
            var param = new GhsContainerLabelPdfParameters();

            param.ebinder_documents = await ApplicationStart.LabelsFactoryManager.GetLabelDocuments(documentId);
            param.data_fields = await GetDataField(documentId, permissions, apiId, apiKey);

            // Any data field whose index list is empty is sent with null instead of an empty list.
            if (param.data_fields != null)
            {
                foreach (var df in param.data_fields)
                {
                    if (df.document_index_fields != null && df.document_index_fields.Count == 0)
                    {
                        df.document_index_fields = null;
                    }
                }
            }

            param.indexing_data = await GetGhsPictogram(documentId);

            //label properties
            param.size = UserLabel.size;
            param.font_size = string.IsNullOrEmpty(FontSize) ? "8pt" : FontSize;
            param.quantity = string.Empty; //hardcoded
            param.ebinder_label_id = UserLabel.id; // Please mind that each label passed should be distinct according to its name so as to prevent label conflict in the backend. That's why, it's better to use the label's id than name because of possibility of the same name. 
            param.start_index = StartIndex;

            return param;
        }

        /// <summary>
        /// Returns at most four pictograms, in the order the factory manager supplied them; with
        /// six available, only the first four are sent. A null result, null indexing data or an
        /// empty list each give a new empty list, so callers never receive null.
        /// </summary>
        async Task<IList<LabelGhs>> GetGhsPictogram(int documentId)
        {
            var curLabel = await ApplicationStart.GhsContainerFactoryManager.GetGhsPictograms(documentId);

            if (curLabel != null && curLabel.indexing_data != null && curLabel.indexing_data.Count > 0)
            {
                //Gather only 4 ghs pictogram
                if (curLabel.indexing_data.Count > 4)
                    return curLabel.indexing_data.Take(4).ToList();
                else
                    return curLabel.indexing_data;
            }

            return new List<LabelGhs>();
        }

        /// <summary>
        /// Passes the factory's WHMIS list through unchanged and replaces null with an empty list,
        /// so the parameters never carry a null list.
        /// </summary>
        async Task<IList<LabelWhmis>> GetWhmis(int documentId)
        {
            var whmis = await ApplicationStart.LabelsFactoryManager.GetLabelWhmis(documentId);

            if (whmis != null)
                return whmis;

            return new List<LabelWhmis>();
        }

        /// <summary>
        /// Returns an empty list when the permissions deny access to precautionary statements;
        /// GetDataField then sends that field with null. Otherwise each fetched statement is copied
        /// into a LabelIndexingModel with its description, document id, icon class and id, in
        /// fetched order.
        /// </summary>
        async Task<List<LabelIndexingModel>> GetPrecautionaryStatements(int documentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var precautionStateMents = new PrecautionaryStatements(permissions);

            // The permission is checked before any fetch, so a denied field costs no call to the
            // factory manager.
            if(precautionStateMents.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelPrecautionaryStatements(documentId);

                if(curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.icon_class = item.icon_class;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Uses the same permission gate and copying as precautionary statements, for product
        /// groups; icon class is kept.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelProductGroups(int documentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var productGroups = new ProductGroups(permissions);

            if (productGroups.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelProductGroups(documentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.icon_class = item.icon_class;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Uses the same permission gate and copying for PPE entries; icon class is kept, along
        /// with description, document id and id.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelPpes(int documentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var ppe = new Ppe(permissions);

            if (ppe.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelPpes(documentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.icon_class = item.icon_class;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Uses the same gate and copying for health hazards, except that icon_class is not set on
        /// the resulting models.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelHealthHazard(int documentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var healthHazard = new HealthHazards(permissions);

            if (healthHazard.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelHealthHazard(documentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Physical hazards follow the health hazard pattern: description, document id and id are
        /// copied, and icon class is not set.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelPhysicalHazard(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();

            var physicalHazard = new PhysicalHazards(permissions);

            if (physicalHazard.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelPhysicalHazard(eBinderDocumentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Risk phrases follow the same gate and copying, without icon class.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelRiskPhrase(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var riskPhrases = new RiskPhrases(permissions);

            if (riskPhrases.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelRiskPhrase(eBinderDocumentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Safety phrases follow the same gate and copying, without icon class.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelSafetyPhrase(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var safetyPhrases = new SafetyPhrases(permissions);

            if (safetyPhrases.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelSafetyPhrase(eBinderDocumentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Target organs follow the same gate and copying, without icon class.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelTargetOrgan(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var targetOrgan = new TargetOrgans(permissions);

            if (targetOrgan.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelTargetOrgan(eBinderDocumentId);
                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = item.description;
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// First aid is the only built-in field whose description is passed through
        /// Miscellaneous.ReplaceHtmlTags. A null or empty description becomes an empty string and
        /// is not passed to that helper.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetLabelFirstAid(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var firstAid = new FirstAid(permissions);

            if (firstAid.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelFirstAid(eBinderDocumentId);

                if (curLabel != null)
                {
                    foreach (var item in curLabel)
                    {
                        var labelIndexingModel = new LabelIndexingModel();
                        labelIndexingModel.description = string.IsNullOrEmpty(item.description) ? string.Empty : Miscellaneous.ReplaceHtmlTags(item.description);
                        labelIndexingModel.ebinder_document_id = item.ebinder_document_id;
                        labelIndexingModel.id = item.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Produces one DataField per id on the label, in the same order, with type set to that id.
        /// Types that have a fetcher get their index fields from it. Any other type, such as
        /// DocumentID or Unna, keeps the empty list set at creation, which is then turned into
        /// null. For example, ids Ppe and DocumentID with PPE access denied give two entries, both
        /// with null index fields. Each fetch is awaited in turn.
        /// </summary>
        public async Task<IList<DataField>> GetDataField(int documentId, IEnumerable<int> permissions, string apiId, string apiKey)
        {
            IList<DataField> selectedDataFields = new List<DataField>();

            // A missing label or id list returns an empty list, not null.
            if (UserLabel != null && UserLabel.data_field_ids != null)
            {
                foreach (var dataField in UserLabel.data_field_ids)
                {
                    var df = new DataField();
                    // Starts every field with an empty list, so types without a case below end up
                    // as null through the check after the switch.
                    df.document_index_fields = new List<LabelIndexingModel>();

                    df.type = dataField;

                    switch (dataField)
                    {
                        case DataFieldType.Ppe:
                            //PPEs
                            df.document_index_fields = await GetLabelPpes(documentId, permissions);
                            break;
                        case DataFieldType.ProductGroups:
                            //Label Product Groups
                            df.document_index_fields = await GetLabelProductGroups(documentId, permissions);
                            break;
                        case DataFieldType.PrecautionaryStatements:
                            //Label Required Precautionary Statements
                            df.document_index_fields = await GetPrecautionaryStatements(documentId, permissions);
                            break;
                        case DataFieldType.HealthHazards:
                            //Label Health Hazards
                            df.document_index_fields = await GetLabelHealthHazard(documentId, permissions);
                            break;
                        case DataFieldType.PhysicalHazards:
                            //Label Physical Hazards
                            df.document_index_fields = await GetLabelPhysicalHazard(documentId, permissions);
                            break;
                        case DataFieldType.RiskPhrases:
                            //Label Risk Phrases
                            df.document_index_fields = await GetLabelRiskPhrase(documentId, permissions);
                            break;
                        case DataFieldType.SafetyPhrases:
                            //Label Safety Phrases
                            df.document_index_fields = await GetLabelSafetyPhrase(documentId, permissions);
                            break;
                        case DataFieldType.TargetOrgans:
                            //Label Target Organs
                            df.document_index_fields = await GetLabelTargetOrgan(documentId, permissions);
                            break;
                        case DataFieldType.FirstAid:
                            //Label First Aid
                            df.document_index_fields = await GetLabelFirstAid(documentId, permissions);
                            break;
                        case DataFieldType.SpecialPrecautions:
                            df.document_index_fields = await GetSpecialPrecautions(documentId, permissions);
                            break;
                        // The nine custom text field and text area types share one fetch, which
                        // tells them apart by the type passed in.
                        case DataFieldType.CustomTextField1:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField2:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField3:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField4:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField5:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextField6:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea1:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea2:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                        case DataFieldType.CustomTextArea3:
                            df.document_index_fields = await GetCustomModule(documentId, df.type, permissions, apiId, apiKey);
                            break;
                    }

                    // Empty index lists are sent as null, so a denied field, a field with no data
                    // and a field with no fetcher all look the same in the parameters.
                    if (df.document_index_fields != null && df.document_index_fields.Count == 0)
                    {
                        df.document_index_fields = null;
                    }

                    selectedDataFields.Add(df);
                }
            }

            return selectedDataFields;
        }

        /// <summary>
        /// Uses the HazardRatings permission rather than one specific to special precautions. It
        /// reads special_precautions from the first hazard rating only, and further ratings are
        /// ignored. A null or empty result gives an empty list.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetSpecialPrecautions(int eBinderDocumentId, IEnumerable<int> permissions)
        {
            var indexingModules = new List<LabelIndexingModel>();
            var specialPrecautions = new HazardRatings(permissions);

            if (specialPrecautions.Access)
            {
                var curLabel = await ApplicationStart.LabelsFactoryManager.GetLabelHazardRatings(eBinderDocumentId);
                if (curLabel != null)
                {
                    var labelIndexingModel = new LabelIndexingModel();
                    // ElementAtOrDefault gives null for an empty list instead of throwing, which
                    // the next check relies on.
                    var cur = curLabel.ElementAtOrDefault(0);
                    if (cur != null)
                    {
                        labelIndexingModel.description = cur.special_precautions;
                        labelIndexingModel.ebinder_document_id = cur.ebinder_document_id;
                        labelIndexingModel.id = cur.id;

                        indexingModules.Add(labelIndexingModel);
                    }
                }
            }

            return indexingModules;
        }

        /// <summary>
        /// Asks SettingsService for the document's custom repository with the given api id and key.
        /// It then picks the single entry whose velsafen_customization_item_id equals the fixed
        /// number for the requested type. The numbers run in steps of eight, from 978 for the first
        /// text field to 1042 for the third text area. The entry's value, with HTML handled by
        /// ReplaceHtmlTags, becomes the description, and its id becomes the model id.
        /// </summary>
        async Task<IList<LabelIndexingModel>> GetCustomModule(int eBinderDocumentId, DataFieldType type, IEnumerable<int> permissions, string apiId, string apiKey)
        {
            var indexingModules = new List<LabelIndexingModel>();

            // Any exception from the service call or from matching an entry is caught and dropped.
            // Because the model is added only after the switch, the method then returns an empty
            // list.
            try
            {
                var jdc = new SettingsService();
                var curLabel = await jdc.GetCustomRepository(eBinderDocumentId, apiId, apiKey);

                if (curLabel != null)
                {
                    var labelIndexingModel = new LabelIndexingModel();
                    // The document id comes from the argument, not from the matched entry.
                    labelIndexingModel.ebinder_document_id = eBinderDocumentId;

                    // A type outside the nine custom cases would still add one model that carries
                    // only the document id.
                    switch (type)
                    {
                        case DataFieldType.CustomTextField1:
                            // SingleOrDefault throws when several entries share the number and
                            // returns null when none does; reading value on null also throws, so
                            // both cases end in the catch and produce an empty list.
                            var tf1 = curLabel.Where(x => x.velsafen_customization_item_id == 978).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf1.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf1.value);
                            labelIndexingModel.id = tf1.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField2:
                            var tf2 = curLabel.Where(x => x.velsafen_customization_item_id == 986).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf2.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf2.value);
                            labelIndexingModel.id = tf2.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField3:
                            var tf3 = curLabel.Where(x => x.velsafen_customization_item_id == 994).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf3.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf3.value);
                            labelIndexingModel.id = tf3.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField4:
                            var tf4 = curLabel.Where(x => x.velsafen_customization_item_id == 1002).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf4.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf4.value);
                            labelIndexingModel.id = tf4.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField5:
                            var tf5 = curLabel.Where(x => x.velsafen_customization_item_id == 1010).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf5.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf5.value);
                            labelIndexingModel.id = tf5.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextField6:
                            var tf6 = curLabel.Where(x => x.velsafen_customization_item_id == 1018).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(tf6.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(tf6.value);
                            labelIndexingModel.id = tf6.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea1:
                            var ta1 = curLabel.Where(x => x.velsafen_customization_item_id == 1026).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(ta1.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(ta1.value);
                            labelIndexingModel.id = ta1.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea2:
                            var ta2 = curLabel.Where(x => x.velsafen_customization_item_id == 1034).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(ta2.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(ta2.value);
                            labelIndexingModel.id = ta2.velsafen_customization_item_id;
                            break;
                        case DataFieldType.CustomTextArea3:
                            var ta3 = curLabel.Where(x => x.velsafen_customization_item_id == 1042).SingleOrDefault();
                            labelIndexingModel.description = string.IsNullOrEmpty(ta3.value) ? string.Empty : Miscellaneous.ReplaceHtmlTags(ta3.value);
                            labelIndexingModel.id = ta3.velsafen_customization_item_id;
                            break;
                    }

                    // Exactly one model is added per successful call, so each custom field carries
                    // at most one index entry.
                    indexingModules.Add(labelIndexingModel);
                }
            }
            catch (Exception)
            {
            }

            return indexingModules;
        }

        #endregion

        /// <summary>
        /// Marks the label hidden when it selects any of nine data field types that the permissions
        /// deny. Special precautions and custom fields are not among the types checked. A null id
        /// list leaves the label unchanged. Several failing checks simply set hidden to true again.
        /// </summary>
        void CheckDataFieldAccess(UserLabel.UserLabel label, IEnumerable<int> permissions)
        {
            // Each permission object is built once from the same permissions and then checked
            // against the label's ids below.
            var productGroup = new ProductGroups(permissions);
            var ppe = new Ppe(permissions);
            var targetOrgan = new TargetOrgans(permissions);
            var healthHazard = new HealthHazards(permissions);
            var physicalHazard = new PhysicalHazards(permissions);
            var precautionStateMents = new PrecautionaryStatements(permissions);
            var safetyPhrases = new SafetyPhrases(permissions);
            var riskPhrases = new RiskPhrases(permissions);
            var firstAid = new FirstAid(permissions);

            if (label.data_field_ids != null)
            {
                if (label.data_field_ids.Any(y => y == DataFieldType.ProductGroups) && !productGroup.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.Ppe) && !ppe.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.TargetOrgans) && !targetOrgan.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.HealthHazards) && !healthHazard.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.PhysicalHazards) && !physicalHazard.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.PrecautionaryStatements) && !precautionStateMents.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.SafetyPhrases) && !safetyPhrases.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.RiskPhrases) && !riskPhrases.Access)
                    MarkHidden(label);

                if (label.data_field_ids.Any(y => y == DataFieldType.FirstAid) && !firstAid.Access)
                    MarkHidden(label);
            }
        }

        /// <summary>
        /// Only ever sets hidden to true; nothing in this class sets it back to false.
        /// </summary>
        void MarkHidden(UserLabel.UserLabel userLabel)
        {
            userLabel.hidden = true;
        }

        /// <summary>
        /// Brady and DuraLabel labels are hidden whatever the permissions are.
        /// </summary>
        void RemoveBradyandDuraLabels(UserLabel.UserLabel userLabel)
        {
            if (userLabel.type == LabelType.Brady || userLabel.type == LabelType.DuraLabel)
            {
                MarkHidden(userLabel);
            }
        }

        /// <summary>
        /// Needs UserLabels from the one-argument constructor. Labels are changed in place and stay
        /// in the list; only their hidden flag changes.
        /// </summary>
        public void FilterUserDefinedLabels(IEnumerable<int> permissions)
        {
            foreach (var label in UserLabels)
            {
                // Both checks run on every label. The order does not matter, because each can only
                // set hidden to true.
                CheckDataFieldAccess(label, permissions);
                RemoveBradyandDuraLabels(label);
            }
        }
    }
}
