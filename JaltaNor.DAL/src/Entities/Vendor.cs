/*
 * A car maker with names and a required nation; JSON shows the Country object and hides the
 * NationId key.
 */
using System.Text.Json.Serialization;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities
{
    public class Vendor : Entity
    {
        public string UniqueName { get; set; }
        public string Name { get; set; }

        [JsonIgnore]
        public int NationId { get; set; }

        [JsonConverter(typeof(NationJsonConverter))]
        public Nation Country { get; set; }
    }
}
