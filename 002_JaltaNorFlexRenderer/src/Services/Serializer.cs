using System.Text.Json;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Services;

internal static class Serializer
{
    /// <summary>
    /// The options ignore every property and cap depth at zero, so callers should not expect this
    /// to write the object's values.
    /// </summary>
    public static void Serialize<T>(T sObject, string filePath) where T : class, new()
    {
        using var stream = new FileStream(filePath, FileMode.Create);
        JsonSerializer.Serialize(stream, sObject,
            new JsonSerializerOptions
            {
                WriteIndented = true,
                DefaultIgnoreCondition = JsonIgnoreCondition.Always,
                IgnoreReadOnlyProperties = true,
                MaxDepth = 0,
                Converters = { new ColorJsonConverter() }
            });
    }

    /// <summary>
    /// A missing file yields null, while an unreadable or malformed file throws, so callers can
    /// tell "absent" from "broken".
    /// </summary>
    public static T? Deserialize<T>(string filePath) where T : class, new()
    {
        if(!File.Exists(filePath))
            return null;

        try
        {
            using FileStream stream = new(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            var returnObject = JsonSerializer.Deserialize<T>(stream,
                new JsonSerializerOptions { Converters = { new ColorJsonConverter() }, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            return returnObject;
        } catch(Exception e)
        {
            // The file path is added to the message; the original exception is kept as the inner
            // exception.
            throw new InvalidDataException($"Parsing json file ({filePath})\nError: {e.Message}", e);
        }
    }
}
