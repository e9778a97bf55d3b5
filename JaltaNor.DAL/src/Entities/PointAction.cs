using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Represent One point Rule for specific Championship
/// </summary>
public class PointAction : Entity
{
    /// <summary>
    /// This is one points rule. ActionType, SessionType and the optional race or qualification type
    /// select which results it covers.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public PointActionType ActionType { get; set; }

    /// <summary>
    /// The points are stored as ints. JSON names them "DriverPoints" and "TeamPoints", without the
    /// Raw suffix.
    /// </summary>
    [JsonPropertyName("DriverPoints")]
    public int DriverPointsRaw { get; set; }

    [JsonPropertyName("TeamPoints")]
    public int TeamPointsRaw { get; set; }

    /// <summary>
    /// ChampionshipId is nullable, so a rule may exist without a championship. In JSON the
    /// championship is written through ChampionshipJsonConverter.
    /// </summary>
    public int? ChampionshipId { get; set; }
    [JsonConverter(typeof(ChampionshipJsonConverter))]
    public Championship Championship { get; set; }

    /// <summary>
    /// Stands for Type Of Session For Points Extraction
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public SessionType SessionType { get; set; }

    /// <summary>
    /// When SessionType is Race or Qualification,
    /// then same Type of Race will get same points.
    /// So Position will be deprected
    /// </summary>
    public int? SessionPosition { get; set; }

    /// <summary>
    /// Race or NULL
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public RaceType? RaceType { get; set; }

    /// <summary>
    /// Qualification or NULL
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public QualificationType? QualificationType { get; set; }
}
