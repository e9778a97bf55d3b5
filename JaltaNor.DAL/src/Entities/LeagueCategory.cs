/*
 * A league category with a name, short name, priority and two colors. The colors are ints that
 * JSON names "Color" and "SecondaryColor".
 */
using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class LeagueCategory : Entity
{
    public string Name { get; set; }
    public string ShortName { get; set; }
    public int Priority { get; set; }

    /// <summary>
    /// The value stays an int in the database, and ColorIntJsonConverter handles it in JSON.
    /// </summary>
    [JsonPropertyName("Color")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int ColorRaw { get; set; }

    [JsonPropertyName("SecondaryColor")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int SecondaryColorRaw { get; set; }
}
