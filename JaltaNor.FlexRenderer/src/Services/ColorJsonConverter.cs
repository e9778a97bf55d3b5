/*
 * Converts nullable ImageSharp colors to and from JSON strings written as #AARRGGBB, or read as
 * #RRGGBB with full opacity.
 */
#nullable enable
using SixLabors.ImageSharp;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Services;

public class ColorJsonConverter : JsonConverter<Color?>
{
    public override Color? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var input = reader.GetString()!.TrimStart('#');
        string alpha, color;
        // Eight digits carry alpha in the first two; six digits get an opaque FF alpha; any other
        // length is rejected.
        if(input.Length == 8)
        {
            alpha = new string(input.Take(2).ToArray());
            color = new string(input.Skip(2).ToArray());
        } else if(input.Length == 6)
        {
            alpha = "FF";
            color = input;
        } else
        {
            throw new InvalidDataException("Incorrect color string " + input);
        }
        // ParseHex takes RRGGBBAA, so alpha is moved to the end: #80FF0000 becomes FF000080.
        return Color.ParseHex(color + alpha);
    }

    /// <summary>
    /// Writes #AARRGGBB, the form Read takes; ToHex gives RRGGBBAA.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, Color? value, JsonSerializerOptions options)
    {
        var hex = value!.Value.ToHex();
        // The last two characters move to the front, e.g. FF000080 becomes #80FF0000.
        writer.WriteStringValue("#" + hex.Substring(6) + hex.Substring(0, 6));
    }
}
