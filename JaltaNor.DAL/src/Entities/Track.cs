/*
 * A circuit with names, layout and type, nation, length, turn count and lap record.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class Track : Entity
{
    [Required(ErrorMessage = "{0} is required")]
    public string UniqueName { get; set; }

    public string CircuitName { get; set; }
    public string CircuitFullName { get; set; }
    public string LocationName { get; set; }

    public string Years { get; set; }

    /// <summary>
    /// The enum is written as its member name in JSON instead of a number.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TrackLayout TrackLayout { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public TrackType TrackType { get; set; }

    /// <summary>
    /// Non-nullable, so every track must reference a nation row, unlike Team's optional NationId.
    /// </summary>
    [JsonIgnore]
    public int NationId { get; set; }

    [JsonConverter(typeof(NationJsonConverter))]
    public Nation Nation { get; set; }

    public int Length { get; set; }
    public int NumberTurns { get; set; }

    /// <summary>
    /// The JSON name is RaceLapRecordTimeMs while the property keeps the Int suffix.
    /// </summary>
    [JsonPropertyName("RaceLapRecordTimeMs")]
    public int RaceLapRecordTimeInt { get; set; }

    public string RaceLapRecordDriverName { get; set; }
    public int RaceLapRecordYear { get; set; }

    public string AliasesRaw { get; set; }
}
