/*
 * Persisted championship settings: session counts, race and qualification types, grid and seat
 * sizes, and an optional penalty system link. The games, cars, teams and tracks appear twice, as
 * byte arrays stored in the database and as object lists that only JSON sees. Enum values are
 * written to JSON as their names rather than numbers.
 */
using JaltaNor.DAL.Entities.Base;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace JaltaNor.DAL.Entities;

public class Championship : Entity
{
    public string UniqueName { get; set; }
    public string Name { get; set; }

    public string BaseChampionshipString { get; set; }

    /// <summary>
    /// Only the database keeps the byte array; JSON leaves it out and carries the Games list
    /// instead. The class itself does no conversion between the two forms.
    /// </summary>
    [JsonIgnore]
    public byte[] GamesRaw { get; set; }

    [JsonIgnore]
    public byte[] CarsRaw { get; set; }

    [JsonIgnore]
    public byte[] TeamsRaw { get; set; }

    [JsonIgnore]
    public byte[] TracksRaw { get; set; }

    /// <summary>
    /// The numeric key stays internal, and JSON carries the car as a string id under the name
    /// "DefaultCar".
    /// </summary>
    [JsonIgnore]
    public int? DefaultCarId { get; set; }

    [JsonPropertyName("DefaultCar")]
    public string DefaultCarStringId { get; set; }

    public int RacesCount { get; set; }
    public int QualsCount { get; set; }
    public int PracticesCount { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public RaceType RaceType1 { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public RaceType RaceType2 { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public RaceType RaceType3 { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public QualificationType QualType1 { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public QualificationType QualType2 { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public QualificationType QualType3 { get; set; }

    public int GridSize { get; set; }

    public int SeatsPerTeam { get; set; }
    public int SeatsReserve { get; set; }

    public int FastestLapPointsPositionEdge { get; set; }
    public int IgnoreWorstEventsEachDriver { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public LineupsBasedType LineupsBasedType { get; set; }
    public bool IsMinorRacesEqualsMajor { get; set; }

    /// <summary>
    /// Both the penalty system key and its navigation stay out of JSON, and a null key means the
    /// championship has no penalty system.
    /// </summary>
    [JsonIgnore]
    public int? PenaltySystemId { get; set; }
    [JsonIgnore]
    public PenaltySystem PenaltySystem { get; set; }

    /// <summary>
    /// NotMapped keeps the database from storing this list, so it is filled only through JSON or
    /// code. It starts empty, not null.
    /// </summary>
    [NotMapped]
    [JsonPropertyName("Games")]
    public IList<Game> GamesJson { get; set; } = new List<Game>();

    [NotMapped]
    [JsonPropertyName("Cars")]
    public IList<Car> CarsJson { get; set; } = new List<Car>();

    [NotMapped]
    [JsonPropertyName("Teams")]
    public IList<Team> TeamsJson { get; set; } = new List<Team>();

    [NotMapped]
    [JsonPropertyName("Tracks")]
    public IList<Track> TracksJson { get; set; } = new List<Track>();
}
