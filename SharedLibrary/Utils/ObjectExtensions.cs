using System.Text.Json;

namespace JaltaNor.SharedLibrary.Utils;

public static class ObjectExtensions
{
    private static readonly JsonSerializerOptions CopyOptions = new() { IgnoreReadOnlyProperties = true };

    /// <summary>
    /// A deep copy made by a JSON round trip of the object's settable, serialized properties, so
    /// the copy shares no object with the original. Properties marked JsonIgnore are not copied.
    /// </summary>
    public static T Copy<T>(this T source) where T : class
    {
        var type = source.GetType();
        var json = JsonSerializer.Serialize(source, type, CopyOptions);
        return (T)JsonSerializer.Deserialize(json, type, CopyOptions)!;
    }

    /// <summary>
    /// Cuts a text longer than maxLength at the last word boundary within it and adds "...".
    /// Example: "Grand Prix of Monaco" at 12 gives "Grand Prix...".
    /// </summary>
    public static string TruncateLongStringAtWord(this string value, int maxLength)
    {
        if (value.Length <= maxLength || maxLength <= 0)
            return value;

        var cut = value.LastIndexOf(' ', maxLength);
        return value.Substring(0, cut > 0 ? cut : maxLength).TrimEnd() + "...";
    }
}
