#nullable enable annotations

namespace JaltaNor.DAL.SettingsStore;

public partial class SettingsStore<TSettingEntity>
{
    /// <summary>
    /// The inverse of Deserialize: the type name and text that a setting row stores. A null value
    /// keeps its type and is stored as null.
    /// </summary>
    private (string, string?) Serialize<T>(T value)
    {
        var type = typeof(T);
        string? text = value switch
        {
            null => null,
            string s => s,
            int i => Convert.ToString(i),
            bool b => Convert.ToString(b),
            byte[] bytes => Convert.ToBase64String(bytes),
            _ => throw new NotSupportedException()
        };

        return (type.Name, text);
    }
}
