/*
 * Stores a driver's names, platform handles, nationality, race number and archive state. Numeric
 * keys and raw role and category data stay in the database, while JSON shows the nation through a
 * converter.
 */
using System.ComponentModel.DataAnnotations;
using JaltaNor.DAL.Entities.Base;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class Driver : Entity
{
    /// <summary>
    /// DataAnnotations fills "{0}" with the member's display name when this check fails on a null
    /// or empty value.
    /// </summary>
    [Required(ErrorMessage = "{0} is required")]
    public string Name { get; set; }
    public string RealName { get; set; }
    public string InGameName { get; set; }
    public string DiscordName { get; set; }
    public string DiscordLink { get; set; }
    public string SteamName { get; set; }
    public string SteamLink { get; set; }
    public string BadgeName { get; set; }

    [JsonIgnore]
    public string BadgeIcons { get; set; }

    [JsonIgnore]
    public int? NationId { get; set; }

    /// <summary>
    /// NationJsonConverter decides how the nation is written. NationId is not serialized.
    /// </summary>
    [JsonConverter(typeof(NationJsonConverter))]
    public Nation Nationality { get; set; }

    /// <summary>
    /// The property is stored in column "RaceNumber" and named "RaceNumber" in JSON. It is null
    /// when no number is set.
    /// </summary>
    [Column("RaceNumber")]
    [JsonPropertyName("RaceNumber")]
    public int? RaceNumberRaw { get; set; }

    [JsonIgnore]
    public int? NationIngameId { get; set; }

    [JsonIgnore]
    public byte[] LeagueCategoriesRaw { get; set; }

    [JsonIgnore]
    public bool IsArchive { get; set; }

    /// <summary>
    /// Valid values from Entities/Base/GamePlatform.cs
    /// </summary>
    public GamePlatform GamePlatform { get; set; }

    public string Description { get; set; }
    public byte[] LeagueRolesRaw { get; set; }
}
