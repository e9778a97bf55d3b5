/*
 * A league team with names, abbreviation, car, nation, colours, ranking fields and a link to a
 * previous team, shaped for JSON through custom converters.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities
{
    public class Team : Entity
    {
        /// <summary>
        /// The {0} placeholder is filled with the member name, giving "Name is required".
        /// </summary>
        [Required(ErrorMessage = "{0} is required")]
        public string Name { get; set; }

        public string FullName { get; set; }
        public string UniqueName { get; set; }

        public string Abbreviation { get; set; }

        /// <summary>
        /// The foreign key is hidden from JSON and the Car object is written through
        /// CarJsonConverter; Nationality and PrevTeam use the same pairing.
        /// </summary>
        [JsonIgnore]
        public int? CarId { get; set; }

        [JsonConverter(typeof(CarJsonConverter))]
        public Car Car { get; set; }

        [JsonIgnore]
        public int? NationId { get; set; }

        [JsonConverter(typeof(NationJsonConverter))]
        public Nation Nationality { get; set; }

        public int? Position { get; set; }

        [JsonPropertyName("Color")]
        [JsonConverter(typeof(ColorIntJsonConverter))]
        public int ColorRaw { get; set; }

        [JsonPropertyName("SecondaryColor")]
        [JsonConverter(typeof(ColorIntJsonConverter))]
        public int SecondaryColorRaw { get; set; }

        public string Badge { get; set; }
        public int Prestige { get; set; }

        public int Year { get; set; }
        public int Seats { get; set; }

        [JsonIgnore]
        public int? PrevTeamId { get; set; }

        /// <summary>
        /// A self-reference: under the Restrict delete rule, a team cannot be deleted while another
        /// team names it as PrevTeam.
        /// </summary>
        [JsonConverter(typeof(TeamJsonConverter))]
        public Team PrevTeam { get; set; }

        public string AliasesRaw { get; set; }

    }
}
