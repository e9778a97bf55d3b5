/*
 * Saves and loads objects as JSON files with System.Text.Json, using ColorJsonConverter so that
 * colors are stored as #AARRGGBB strings in both directions.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Services;

internal static class Serializer
{
    /// <summary>
    /// Null and read-only properties are left out; a MaxDepth of 0 keeps the serializer's default
    /// depth.
    /// </summary>
    public static void Serialize<T>(T sObject, string filePath) where T : class, new()
    {
        // FileMode.Create replaces any existing file at the path.
        using var stream = new FileStream(filePath, FileMode.Create);
        JsonSerializer.Serialize(stream, sObject,
            new JsonSerializerOptions
            {
                WriteIndented = true,
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                IgnoreReadOnlyProperties = true,
                MaxDepth = 0,
                Converters = { new ColorJsonConverter() }
            });
    }

    public static T? Deserialize<T>(string filePath) where T : class, new()
    {
        // A missing file gives null rather than an error, and a file whose JSON is the literal
        // null also gives null.
        if(!File.Exists(filePath))
            return null;

        // FileShare.ReadWrite lets other handles keep the file open for writing while it is read,
        // and any open or parse failure is rethrown as InvalidDataException carrying the path and
        // the inner exception.
        try
        {
            using FileStream stream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // Comments and trailing commas in the file are accepted when reading.
            return JsonSerializer.Deserialize<T>(stream,
                new JsonSerializerOptions { Converters = { new ColorJsonConverter() }, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        } catch(Exception e)
        {
            throw new InvalidDataException($"Parsing json file ({filePath})\nError: {e.Message}", e);
        }
    }
}
