/*
 * Builds the flat list of data-field entries a label can show, filtered by the caller's permission
 * codes. DataFieldsList turns the permissions sequence into a set of permission objects once. It
 * then walks a fixed run of fields numbered 1 to 27, adding a header item for each field the user
 * may view and marking the header whose type matches the requested type as selected. Groups, PPE
 * and precautionary statements are each followed, in the same list, by copies of caller-supplied
 * child items, which stay hidden unless their parent field is the requested type. The custom field
 * and text titles are instance fields, so a caller can rename or blank them on the helper before
 * calling DataFieldsList.
 */
using System.Collections.Generic;
using EvveDor.Mobile.Models.Documents.Labels.Ghs;
using EvveDor.Mobile.Interfaces.Documents.Labels;
using EvveDor.Mobile.Permissions.Indexing;
using Indexing = EvveDor.Mobile.Permissions.Indexing;

namespace EvveDor.Mobile.Models.Documents.Labels.Helpers.Ghs
{
    /// <summary>
    /// Holds the display titles for each field and produces the field list; the constant titles are
    /// shared by all instances, while the custom titles further down belong to each instance.
    /// </summary>
    public class DataFieldsHelper
    {
        /// <summary>
        /// Fixed titles copied into the ItemTitle of the header items that DataFieldsList builds.
        /// </summary>
        public const string Synonyms = "Synonyms";
        public const string ProductCode = "Product Code";
        public const string Groups = "Groups";
        public const string Ppe = "PPE";
        public const string TargetOrgans = "Target Organs";
        public const string HealthHazards = "Health Hazards";
        public const string PhysicalHazards = "Physical Hazards";
        public const string PrecautionaryStatements = "Precautionary Statements";
        public const string SafetyPhrases = "Safety Phrases";
        public const string RiskPhrases = "Risk Phrases";
        public const string SpecialPrecautions = "Special Precautions";
        public const string UNNA = "UN / NA #";
        public const string UPCCode = "UPC Code";
        public const string ManufacturerEmergencyPhone = "Manufacturer Emergency Phone";
        public const string DocumentId = "Document ID";
        public const string FirstAid = "First Aid";
        /// <summary>
        /// Unlike the titles above, these are writable instance fields, so each helper can carry
        /// its own names for the two custom fields; they are copied into ItemTitle as they stand,
        /// with no emptiness check.
        /// </summary>
        public string Custom1 = "Custom 1";
        public string Custom2 = "Custom 2";
        /// <summary>
        /// Titles for the custom-module text fields and text areas. DataFieldsList lists one only
        /// when custom-module access is granted and its title is neither null nor empty, so
        /// assigning null or "" here removes that field from the result without touching
        /// permissions. The defaults end in a space, which is copied into ItemTitle unchanged.
        /// </summary>
        public string TextField1 = "Text Field 1 ";
        public string TextField2 = "Text Field 2 ";
        public string TextField3 = "Text Field 3 ";
        public string TextField4 = "Text Field 4 ";
        public string TextField5 = "Text Field 5 ";
        public string TextField6 = "Text Field 6 ";
        public string TextArea1 = "Text Area 1 ";
        public string TextArea2 = "Text Area 2 ";
        public string TextArea3 = "Text Area 3 ";

        /// <summary>
        /// Returns a new list whose order follows the fixed Ids 1 to 27, with any children placed
        /// right after their parent header. type only picks which header gets Selected and which
        /// child group is visible; it filters nothing, so a type whose field is not permitted
        /// leaves no header selected. The three child lists may be null, in which case their header
        /// is still added when permitted but nothing follows it. Example: with only ViewProductCode
        /// and ViewDocumentID allowed and no custom-module access, the result holds two items with
        /// Ids 2 and 26, so Id is not a list position.
        /// </summary>
        public IList<DataFieldItem> DataFieldsList(IList<DataFieldItem> precautionaryStatements, IList<DataFieldItem> groups, IList<DataFieldItem> ppes, DataFieldType type, IEnumerable<int> permissions)
        {
            IList<DataFieldItem> dataFieldItems = new List<DataFieldItem>();
            DataFieldItem dataField = new DataFieldItem();

            // Each permission object is built from the same permissions sequence. Most fields
            // below need both a DocumentSummary flag and the matching module's Access. Synonyms,
            // product code, UN/NA, UPC, document ID and the two custom fields rely on
            // DocumentSummary alone, and the custom text fields and areas on custom-module access
            // alone.
            DocumentSummary documentSummaryPermissions = new DocumentSummary(permissions);
            CustomModule customModulePermissions = new CustomModule(permissions);
            // Each module's Access is read once into a bool here, so every check below is made
            // against the same values for the whole build.
            bool firstAidPermissions = new Indexing.FirstAid(permissions).Access;
            bool healthHazardsPermissions = new Indexing.HealthHazards(permissions).Access;
            bool physicalHazardsPermissions = new Indexing.PhysicalHazards(permissions).Access;
            // Hazard-ratings access gates the Special Precautions field rather than a field of its
            // own name.
            bool hazardRatingsPermissions = new HazardRatings(permissions).Access;
            bool manufacturerContactInformationPermissions = new ManufacturerContactInformation(permissions).Access;
            bool ppePermissions = new Indexing.Ppe(permissions).Access;
            bool precautionaryStatementsPermissions = new Indexing.PrecautionaryStatements(permissions).Access;
            bool productGroupsPermissions = new ProductGroups(permissions).Access;
            bool riskPhrasesPermissions = new Indexing.RiskPhrases(permissions).Access;
            bool safetyPhrasesPermissions = new Indexing.SafetyPhrases(permissions).Access;
            bool targetOrgansPermissions = new Indexing.TargetOrgans(permissions).Access;


            #region Standard fields

            // Only show if user permissions allow this field. Synonyms
            if (documentSummaryPermissions.ViewSynonyms)
            {
                // A fresh item per field keeps entries distinct; reusing one instance would leave
                // several list slots pointing at the same object.
                dataField = new DataFieldItem();
                dataField.Id = 1;
                dataField.ItemTitle = DataFieldsHelper.Synonyms;
                dataField.Type = DataFieldType.Synonyms;
                // Selected is true only when the caller's type is this field's type; every other
                // header is assigned false.
                dataField.Selected = type == DataFieldType.Synonyms;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. ProductCode
            if (documentSummaryPermissions.ViewProductCode)
            {
                dataField = new DataFieldItem();
                dataField.Id = 2;
                dataField.ItemTitle = DataFieldsHelper.ProductCode;
                dataField.Type = DataFieldType.ProductCode;
                dataField.Selected = type == DataFieldType.ProductCode;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. Groups
            if (documentSummaryPermissions.ViewGroups && productGroupsPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 3;
                dataField.ItemTitle = DataFieldsHelper.Groups;
                dataField.Type = DataFieldType.ProductGroups;
                dataField.Selected = type == DataFieldType.ProductGroups;
                // HasChildren is set from the field kind alone, not from the number of groups, so
                // it is true even when no children follow.
                dataField.HasChildren = true;
                dataFieldItems.Add(dataField);

                // A null groups list adds no children; an empty one has the same effect.
                if (groups != null)
                {
                    foreach (DataFieldItem item in groups)
                    {
                        // Children are new items rather than the caller's objects, so flags set
                        // here do not alter the input list. Only the title, icon class, Id and
                        // DocumentId are copied, and the child keeps the source Id, which is
                        // independent of the fixed 1 to 27 numbering of the headers.
                        DataFieldItem childDataField = new DataFieldItem();
                        childDataField.ItemTitle = item.ItemTitle;
                        childDataField.IsChild = true;
                        // Children stay hidden unless their parent's type is the requested one.
                        // Example: with type = Ppe and two groups, the Groups header is
                        // unselected, both group children are Hidden, the PPE header is Selected
                        // and the PPE children are visible.
                        childDataField.Hidden = type != DataFieldType.ProductGroups;
                        // SubType ties the child back to its parent field; no Type is assigned to
                        // children here.
                        childDataField.SubType = DataFieldType.ProductGroups;
                        childDataField.IconClass = item.IconClass;
                        childDataField.Id = item.Id;
                        childDataField.DocumentId = item.DocumentId;
                        dataFieldItems.Add(childDataField);
                    }
                }
            }

            // Only show if user permissions allow this field. PPE
            if (documentSummaryPermissions.ViewPPE && ppePermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 4;
                dataField.ItemTitle = DataFieldsHelper.Ppe;
                dataField.Type = DataFieldType.Ppe;
                dataField.Selected = type == DataFieldType.Ppe;
                dataField.HasChildren = true;
                dataFieldItems.Add(dataField);

                // As with groups, a null PPE list leaves the header alone in the list.
                if (ppes != null)
                {
                    foreach (DataFieldItem item in ppes)
                    {
                        // PPE children mirror group children: the same four copied values and the
                        // same hidden rule, keyed to Ppe.
                        DataFieldItem childDataField = new DataFieldItem();
                        childDataField.ItemTitle = item.ItemTitle;
                        childDataField.IsChild = true;
                        childDataField.Hidden = type != DataFieldType.Ppe;
                        childDataField.SubType = DataFieldType.Ppe;
                        childDataField.IconClass = item.IconClass;
                        childDataField.Id = item.Id;
                        childDataField.DocumentId = item.DocumentId;
                        dataFieldItems.Add(childDataField);
                    }
                }
            }

            // Only show if user permissions allow this field. TargetOrgans
            if (documentSummaryPermissions.ViewTargetOrgans && targetOrgansPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 5;
                dataField.ItemTitle = DataFieldsHelper.TargetOrgans;
                dataField.Type = DataFieldType.TargetOrgans;
                dataField.Selected = type == DataFieldType.TargetOrgans;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. HealthHazards
            if (documentSummaryPermissions.ViewHealthHazards && healthHazardsPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 6;
                dataField.ItemTitle = DataFieldsHelper.HealthHazards;
                dataField.Type = DataFieldType.HealthHazards;
                dataField.Selected = type == DataFieldType.HealthHazards;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. PhysicalHazards
            if (documentSummaryPermissions.ViewPhysicalHazards && physicalHazardsPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 7;
                dataField.ItemTitle = DataFieldsHelper.PhysicalHazards;
                dataField.Type = DataFieldType.PhysicalHazards;
                dataField.Selected = type == DataFieldType.PhysicalHazards;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. PrecautionaryStatements
            if (documentSummaryPermissions.ViewPrecautionaryStatement && precautionaryStatementsPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 8;
                dataField.ItemTitle = DataFieldsHelper.PrecautionaryStatements;
                dataField.Type = DataFieldType.PrecautionaryStatements;
                dataField.HasChildren = true;
                dataField.Selected = type == DataFieldType.PrecautionaryStatements;
                dataFieldItems.Add(dataField);

                // Same parent and child pattern as groups and PPE, with children drawn from the
                // precautionaryStatements argument.
                if (precautionaryStatements != null)
                {
                    foreach (DataFieldItem item in precautionaryStatements)
                    {
                        // Precautionary statement children are copied the same way as group
                        // children, with the same hidden-unless-selected rule.
                        DataFieldItem childDataField = new DataFieldItem();
                        childDataField.ItemTitle = item.ItemTitle;
                        childDataField.IsChild = true;
                        childDataField.SubType = DataFieldType.PrecautionaryStatements;
                        childDataField.Hidden = type != DataFieldType.PrecautionaryStatements;
                        childDataField.IconClass = item.IconClass;
                        childDataField.Id = item.Id;
                        childDataField.DocumentId = item.DocumentId;
                        dataFieldItems.Add(childDataField);
                    }
                }
            }

            // Only show if user permissions allow this field. SafetyPhrases
            if (documentSummaryPermissions.ViewSafetyPhrases && safetyPhrasesPermissions)
            {
                // Safety and risk phrases follow the same two-flag rule and have no child items.
                dataField = new DataFieldItem();
                dataField.Id = 9;
                dataField.ItemTitle = DataFieldsHelper.SafetyPhrases;
                dataField.Type = DataFieldType.SafetyPhrases;
                dataField.Selected = type == DataFieldType.SafetyPhrases;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. RiskPhrases
            if (documentSummaryPermissions.ViewRiskPhrases && riskPhrasesPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 10;
                dataField.ItemTitle = DataFieldsHelper.RiskPhrases;
                dataField.Type = DataFieldType.RiskPhrases;
                dataField.Selected = type == DataFieldType.RiskPhrases;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. SpecialPrecautions
            if (documentSummaryPermissions.ViewNfpaHmisPrecautions && hazardRatingsPermissions)
            {
                // Shown under the NFPA/HMIS precaution flag combined with hazard-ratings access.
                dataField = new DataFieldItem();
                dataField.Id = 11;
                dataField.ItemTitle = DataFieldsHelper.SpecialPrecautions;
                dataField.Type = DataFieldType.SpecialPrecautions;
                dataField.Selected = type == DataFieldType.SpecialPrecautions;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. UNNA
            if (documentSummaryPermissions.ViewUNNA)
            {
                dataField = new DataFieldItem();
                dataField.Id = 12;
                dataField.ItemTitle = DataFieldsHelper.UNNA;
                dataField.Type = DataFieldType.Unna;
                dataField.Selected = type == DataFieldType.Unna;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. Custom1
            if (documentSummaryPermissions.ViewCustom1)
            {
                // Custom1 reads the instance field, so a renamed title shows up here; unlike the
                // custom text fields, this entry is not dropped for an empty title.
                dataField = new DataFieldItem();
                dataField.Id = 13;
                dataField.ItemTitle = Custom1;
                dataField.Type = DataFieldType.Custom1;
                dataField.Selected = type == DataFieldType.Custom1;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. Custom2
            if (documentSummaryPermissions.ViewCustom2)
            {
                dataField = new DataFieldItem();
                dataField.Id = 14;
                dataField.ItemTitle = Custom2;
                dataField.Type = DataFieldType.Custom2;
                dataField.Selected = type == DataFieldType.Custom2;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. UPCCode
            if (documentSummaryPermissions.ViewUPCCode)
            {
                // UPC code, Id 15, closes the standard region; the custom region continues the
                // numbering at 16.
                dataField = new DataFieldItem();
                dataField.Id = 15;
                dataField.ItemTitle = DataFieldsHelper.UPCCode;
                dataField.Type = DataFieldType.UpcCode;
                dataField.Selected = type == DataFieldType.UpcCode;
                dataFieldItems.Add(dataField);
            }
            #endregion

            #region Custom fields

            // Only show if user permissions allow this field. CustomTextField1
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField1))
            {
                // Both custom-module access and a non-empty title are required. IsNullOrEmpty does
                // not treat whitespace as empty, so a title made only of spaces is still listed.
                dataField = new DataFieldItem();
                dataField.Id = 16;
                dataField.ItemTitle = TextField1;
                dataField.Type = DataFieldType.CustomTextField1;
                dataField.Selected = type == DataFieldType.CustomTextField1;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextField2
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField2))
            {
                dataField = new DataFieldItem();
                dataField.Id = 17;
                dataField.ItemTitle = TextField2;
                dataField.Type = DataFieldType.CustomTextField2;
                dataField.Selected = type == DataFieldType.CustomTextField2;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextField3
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField3))
            {
                dataField = new DataFieldItem();
                dataField.Id = 18;
                dataField.ItemTitle = TextField3;
                dataField.Type = DataFieldType.CustomTextField3;
                dataField.Selected = type == DataFieldType.CustomTextField3;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextField4
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField4))
            {
                dataField = new DataFieldItem();
                dataField.Id = 19;
                dataField.ItemTitle = TextField4;
                dataField.Type = DataFieldType.CustomTextField4;
                dataField.Selected = type == DataFieldType.CustomTextField4;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextField5
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField5))
            {
                dataField = new DataFieldItem();
                dataField.Id = 20;
                dataField.ItemTitle = TextField5;
                dataField.Type = DataFieldType.CustomTextField5;
                dataField.Selected = type == DataFieldType.CustomTextField5;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextField6
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextField6))
            {
                dataField = new DataFieldItem();
                dataField.Id = 21;
                dataField.ItemTitle = TextField6;
                dataField.Type = DataFieldType.CustomTextField6;
                dataField.Selected = type == DataFieldType.CustomTextField6;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextArea1
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextArea1))
            {
                // Text areas follow the same rule as the text fields and continue the numbering at
                // 22 to 24.
                dataField = new DataFieldItem();
                dataField.Id = 22;
                dataField.ItemTitle = TextArea1;
                dataField.Type = DataFieldType.CustomTextArea1;
                dataField.Selected = type == DataFieldType.CustomTextArea1;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextArea2
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextArea2))
            {
                dataField = new DataFieldItem();
                dataField.Id = 23;
                dataField.ItemTitle = TextArea2;
                dataField.Type = DataFieldType.CustomTextArea2;
                dataField.Selected = type == DataFieldType.CustomTextArea2;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. CustomTextArea3
            if (customModulePermissions.Access && !string.IsNullOrEmpty(TextArea3))
            {
                dataField = new DataFieldItem();
                dataField.Id = 24;
                dataField.ItemTitle = TextArea3;
                dataField.Type = DataFieldType.CustomTextArea3;
                dataField.Selected = type == DataFieldType.CustomTextArea3;
                dataFieldItems.Add(dataField);
            }

            #endregion

            // Only show if user permissions allow this field. ManufacturerEmergencyPhone
            if (documentSummaryPermissions.ViewManufacturerContactInfo && manufacturerContactInformationPermissions)
            {
                // Placed after the custom region so that list order keeps following Id order, from
                // 16 to 24 on into 25.
                dataField = new DataFieldItem();
                dataField.Id = 25;
                dataField.ItemTitle = DataFieldsHelper.ManufacturerEmergencyPhone;
                dataField.Type = DataFieldType.ManufacturerEmergencyPhone;
                dataField.Selected = type == DataFieldType.ManufacturerEmergencyPhone;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. DocumentId
            if (documentSummaryPermissions.ViewDocumentID)
            {
                // Needs only ViewDocumentID; the DocumentId carried by child items is a separate
                // value copied from the source items.
                dataField = new DataFieldItem();
                dataField.Id = 26;
                dataField.ItemTitle = DataFieldsHelper.DocumentId;
                dataField.Type = DataFieldType.DocumentID;
                dataField.Selected = type == DataFieldType.DocumentID;
                dataFieldItems.Add(dataField);
            }

            // Only show if user permissions allow this field. FirstAid
            if (documentSummaryPermissions.ViewFirstAid && firstAidPermissions)
            {
                dataField = new DataFieldItem();
                dataField.Id = 27;
                dataField.ItemTitle = DataFieldsHelper.FirstAid;
                dataField.Type = DataFieldType.FirstAid;
                dataField.Selected = type == DataFieldType.FirstAid;
                dataFieldItems.Add(dataField);
            }

            // The list is returned even when empty, for example when the user may view none of the
            // fields; the caller gets an empty list, never null.
            return dataFieldItems;
        }
    }
}
