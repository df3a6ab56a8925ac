/*
 * JSON-bound id and name pair implementing IBaseServiceObject, serialized under its lowercase
 * property names.
 */
using EvveDor.Mobile.Interfaces;
using Newtonsoft.Json;

namespace EvveDor.Mobile.Models
{
    public class BaseServiceObject : IBaseServiceObject
    {
        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string name { get; set; }
    }
}
