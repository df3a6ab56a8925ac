/*
 * Enumerates the kinds of data a label can carry and declares a field shape that pairs one kind
 * with its document index fields.
 */
using EvveDor.Mobile.Models.Documents.Labels.IndexingModels;
using System.Collections.Generic;

namespace EvveDor.Mobile.Interfaces.Documents.Labels
{
    /// <summary>
    /// Members after Blank count up implicitly, so Synonyms is 1, Custom1 is 12 and UpcCode is 29.
    /// Inserting a member anywhere above UpcCode would shift every later implicit value and push
    /// UpcCode onto the pinned value 30.
    /// </summary>
    public enum DataFieldType
    {
        Blank = 0,
        Synonyms,
        ProductCode,
        ProductGroups,
        Ppe,
        TargetOrgans,
        HealthHazards,
        PhysicalHazards,
        SafetyPhrases,
        RiskPhrases,
        SpecialPrecautions,
        Unna,
        Custom1,
        Custom2,
        CustomTextField1,
        CustomTextField2,
        CustomTextField3,
        CustomTextField4,
        CustomTextField5,
        CustomTextField6,
        CustomTextArea1,
        CustomTextArea2,
        CustomTextArea3,
        ManufacturerEmergencyPhone,
        DocumentID,
        PrecautionaryStatements,
        Nfpa,
        Hmis,
        FirstAid,
        UpcCode,
        /// <summary>
        /// The two pinned values equal the next implicit numbers after UpcCode, so today they
        /// continue the sequence without a gap.
        /// </summary>
        ProductState = 30,
        Custom = 31
    }

    /// <summary>
    /// A field's type selects the data kind, and its index field list holds the entries for that
    /// kind.
    /// </summary>
    public interface IDataField
    {
        DataFieldType type { get; set; }

        IList<LabelIndexingModel> document_index_fields { get; set; }
    }
}
