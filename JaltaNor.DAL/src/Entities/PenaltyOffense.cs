using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Represent one of the offenses from defined penalty rules
/// </summary>
public class PenaltyOffense : Entity
{
    /// <summary>
    /// Position orders the offenses within a penalty system.
    /// </summary>
    public int Position { get; set; }

    /// <summary>
    /// Search from defined rules
    /// </summary>
    public string Paragraph { get; set; }
    /// <summary>
    /// Search from defined rules
    /// </summary>
    public string Offense { get; set; }
    public string Description { get; set; }

    public int PenaltyPoints { get; set; }
    public int PenaltySeconds { get; set; }
    public int PenaltyPositions { get; set; }
    public int PenaltyWarnings { get; set; }
    public bool IsDisqualification { get; set; }

    /// <summary>
    /// An offense's action type is optional. When it is present, JSON writes it as the enum name.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public PenaltyActionType? PenaltyActionType { get; set; }
    public int? PenaltyActionValue { get; set; }

    /// <summary>
    /// The owning system link is not serialized. Offenses imported from JSON must be attached to a
    /// system by the caller.
    /// </summary>
    [JsonIgnore]
    public int? PenaltySystemId { get; set; }
    [JsonIgnore]
    public PenaltySystem PenaltySystem { get; set; }
}
