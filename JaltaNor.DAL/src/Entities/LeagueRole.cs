/*
 * A league role with a name, two colors, a priority, an optional built-in role kind and allowed
 * database categories kept as one int.
 */
using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class LeagueRole : Entity
{
    public string Name { get; set; }

    [JsonPropertyName("Color")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int ColorRaw { get; set; }

    [JsonPropertyName("SecondaryColor")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int SecondaryColorRaw { get; set; }

    /// <summary>
    /// Null when the role is not one of the built-in kinds.
    /// </summary>
    public LeagueRoleBuiltIn? LeagueRoleBuiltIn { get; set; }
    public int Priority { get; set; }

    /// <summary>
    /// The allowed database categories are held as a plain int.
    /// </summary>
    public int DatabaseCategoriesAllowedRaw { get; set; }
}
