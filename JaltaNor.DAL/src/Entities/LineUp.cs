using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Connected with specific Season
/// </summary>
public class LineUp : Entity
{
    /// <summary>
    /// Here must be same as is for Season, and no more parent LineUpsBased!
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    [JsonIgnore]
    public LineupsBasedType LineupsBasedType { get; set; }

    /// <summary>
    /// Valid values from Entities/Base/DriverStatus.cs
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public DriverStatus SeatType { get; set; }

    /// <summary>
    /// LineUp serializes its Team, Car and Driver through custom converters and never their Id
    /// keys. Import code must resolve the Ids from the converted objects.
    /// </summary>
    [JsonIgnore]
    public int? TeamId { get; set; }
    [JsonConverter(typeof(TeamJsonConverter))]
    public Team Team { get; set; }

    /// <summary>
    /// Not Important for now
    /// </summary>
    [JsonIgnore]
    public int? CarId { get; set; }
    /// <summary>
    /// Not Important for now
    /// </summary>
    [JsonConverter(typeof(CarJsonConverter))]
    public Car Car { get; set; }

    [JsonIgnore]
    public int? DriverId { get; set; }
    [JsonConverter(typeof(DriverJsonConverter))]
    public Driver Driver { get; set; }

    /// <summary>
    /// SeatPosition and ReservePosition are separate ints. Which one applies depends on SeatType.
    /// </summary>
    public int SeatPosition { get; set; }

    public int ReservePosition { get; set; }
    public string Badge { get; set; }

    [JsonIgnore]
    public Season Season { get; set; }

    /// <summary>
    /// This ID must connect with current season
    /// Season is a serverside only property
    /// it is never serialize
    /// </summary>
    [JsonIgnore]
    public int SeasonId { get; set; }

    /// <summary>
    /// ChampionshipStringId is not mapped to a column. It exists only in JSON, under the name
    /// "Championship".
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    [JsonPropertyName("Championship")]
    public string ChampionshipStringId { get; set; }
}
