/*
 * Common base for stored entities: a numeric key plus creation and update timestamps and user ids,
 * all left out of JSON.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using JaltaNor.Interfaces;

namespace JaltaNor.DAL.Entities.Base
{
    public abstract class Entity : IEntity
    {
        [JsonIgnore]
        public int Id { get; set; }

        [JsonIgnore]
        public long CreatedAt { get; set; }

        [JsonIgnore]
        public long UpdatedAt { get; set; }

        [JsonIgnore]
        public int UserCreated { get; set; }

        [JsonIgnore]
        public int UserUpdated { get; set; }
    }
}
