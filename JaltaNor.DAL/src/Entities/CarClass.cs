using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// эталонная модель: Класс автомобиля
/// </summary>
public class CarClass : Entity
{
    /// <summary>
    /// This is the key used to match user and built-in entries and the text written for references.
    /// </summary>
    public string UniqueName { get; set; }
    public string Name { get; set; }
}
