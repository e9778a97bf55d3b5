using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// Sets block properties when its condition holds, e.g.
/// { "Condition": "{Item.IsWinner}", "Setters": [ { "Property": "Background", "Value": "#FFD700" } ] }.
/// </summary>
internal class TriggerItem
{
    [JsonPropertyName("Condition")]
    public object? ConditionUser { get; set; }

    [JsonPropertyName("ConditionAnd")]
    public object? ConditionAndUser { get; set; }

    [JsonPropertyName("ConditionOr")]
    public object? ConditionOrUser { get; set; }

    public List<TriggerSetter>? Setters { get; set; }

    public List<TriggerSetter> GetSetters() => Setters ?? new List<TriggerSetter>();
}

internal class TriggerSetter
{
    /// <summary>
    /// The block property's JSON name.
    /// </summary>
    [JsonPropertyName("Property")]
    public object? PropertyUser { get; set; }

    [JsonPropertyName("Value")]
    public object? ValueUser { get; set; }
}
