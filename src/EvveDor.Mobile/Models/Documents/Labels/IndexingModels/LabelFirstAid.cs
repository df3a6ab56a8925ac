/*
 * Adds no members: first-aid entries reuse every field of LabelIndexingModel.
 */
using EvveDor.Mobile.Interfaces.Documents.Labels.IndexingModels;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models.Documents.Labels.IndexingModels
{
    [JsonObject]
    public class LabelFirstAid : LabelIndexingModel, ILabelFirstAid
    {
    }
}
