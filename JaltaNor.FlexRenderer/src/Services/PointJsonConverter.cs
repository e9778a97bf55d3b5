#nullable enable
using SixLabors.ImageSharp;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Immutable;
using System.Text.RegularExpressions;

namespace JaltaNor.FlexRenderer.Services;

/// <summary>
/// Reads points written as two numbers in one string, such as "10; 20".
/// </summary>
public class PointJsonConverter : JsonConverter<Point>
{
    public override Point Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var valuesString = reader.GetString();
        if(valuesString is null) return Point.Empty;

        // Runs of digits with their minus signs are taken, so "-5; 3" is read as -5, 3.
        var values = Regex.Matches(valuesString, @"-?\d+", RegexOptions.Compiled)
          .Cast<Match>()
          .Select(m => m.Value)
          .ToImmutableList();

        // Anything other than exactly two numbers gives Point.Empty instead of throwing.
        if(values.Count != 2) return Point.Empty;
        var x = Convert.ToInt32(values[0]);
        var y = Convert.ToInt32(values[1]);

        return new Point(x, y);
    }

    public override void Write(Utf8JsonWriter writer, Point value, JsonSerializerOptions options)
    {
        // An empty point is written as null, which Read takes back as Point.Empty.
        if(value.IsEmpty) { writer.WriteNullValue(); return; }
        writer.WriteStringValue(value.X +"; "+ value.Y);
    }
}
