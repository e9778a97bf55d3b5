/*
 * Car entity whose JSON form names its class and vendor by their unique-name strings, with the
 * numeric foreign keys left out.
 */
using JaltaNor.DAL.Entities.Base;
using System.Text.Json.Serialization;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// эталонная модель: Автомобиль
/// </summary>
public class Car : Entity
{
    public string UniqueName { get; set; }
    public string Name { get; set; }

    [JsonIgnore]
    public int CarClassId { get; set; }
    /// <summary>
    /// Read from JSON as a stub holding only UniqueName, while the ignored CarClassId stays 0 after
    /// import.
    /// </summary>
    [JsonConverter(typeof(ExternalData.CarClassJsonConverter))]
    public CarClass? CarClass { get; set; }

    [JsonIgnore]
    public int? VendorId { get; set; }
    [JsonConverter(typeof(ExternalData.VendorJsonConverter))]
    public Vendor? Vendor { get; set; }

    /// <summary>
    /// год выпуска
    /// </summary>
    public int Year { get; set; }
    
    /// <summary>
    /// мощность
    /// </summary>
    public int Power { get; set; }
    
    public string? AliasesRaw { get; set; }
}
