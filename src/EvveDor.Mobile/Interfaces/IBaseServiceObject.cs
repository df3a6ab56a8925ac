/*
 * Base shape with an id and a name, each marked JsonProperty so that Newtonsoft.Json includes it
 * when serializing or deserializing.
 */
using Newtonsoft.Json;

namespace EvveDor.Mobile.Interfaces
{
    public interface IBaseServiceObject
    {
        [JsonProperty]
        public int id { get; set; }

        [JsonProperty]
        public string name { get; set; }
    }
}
