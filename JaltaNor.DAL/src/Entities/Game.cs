/*
 * Describes a game title. Its release date goes through a date-only JSON converter, and its
 * platforms are held as one raw string.
 */
using System;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class Game : Base.Entity
{
    public string UniqueName { get; set; }
    public string Name { get; set; }
    public string Developer { get; set; }
    public string Publisher { get; set; }
    
    /// <summary>
    /// The property is a DateTime, but DateOnlyJsonConverter controls how JSON writes it.
    /// </summary>
    [JsonConverter(typeof(DateOnlyJsonConverter))]
    public DateTime ReleaseDate { get; set; }
    public string PlatformsRaw { get; set; }
    public string BuyLink { get; set; }
    public string OfficialLink { get; set; }
}
