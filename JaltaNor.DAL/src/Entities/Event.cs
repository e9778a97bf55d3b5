/*
 * A scheduled event of one season at one track, with a date, completion and event status, and two
 * colors. The colors are stored as ints and go through ColorIntJsonConverter in JSON.
 */
using JaltaNor.DAL.Entities.Base;
using System;
using System.Text.Json.Serialization;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Entities;

public class Event : Entity
{
    public string Name { get; set; }
    public string FullName { get; set; }
    public string ShortName { get; set; }
    public int TrackId { get; set; }
    public Track Track { get; set; }
    public DateTime Date { get; set; }
    public CompletedStatus CompletedStatus { get; set; }
    public EventStatus EventStatus { get; set; }
    public int SeasonId { get; set; }
    public string Description { get; set; }

    /// <summary>
    /// The int is stored in the database as is, and JSON names it "Color" and converts it with
    /// ColorIntJsonConverter.
    /// </summary>
    [JsonPropertyName("Color")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int ColorRaw { get; set; }

    [JsonPropertyName("SecondaryColor")]
    [JsonConverter(typeof(ColorIntJsonConverter))]
    public int SecondaryColorRaw { get; set; }
}
