/*
 * Converters that let JSON files carry related entities and some scalar values as plain strings.
 * Each entity converter writes one key, Name for Nation, Driver, Season and LeagueCategory and
 * UniqueName for the rest, and reads it back into a new stub with only that key set. Ids and all
 * other fields of such a stub stay at their defaults. The scalar converters store an int as four
 * comma-separated bytes, a DateTime as day-month-year text and a float with at most one decimal
 * place.
 */
using JaltaNor.DAL.Entities;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace JaltaNor.DAL.ExternalData;

#region Entity converters

/// <summary>
/// Read expects a string token. GetString returns null for JSON null and throws
/// InvalidOperationException for a number or object, which import turns into InvalidDataException.
/// </summary>
internal class NationJsonConverter : JsonConverter<Nation>
{
    public override Nation? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        // A JSON null and an empty string both leave the property null.
        if (string.IsNullOrEmpty(name)) return null;
        return new Nation() { Name = name };
    }

    /// <summary>
    /// A null nation is written as an empty string, which Read turns back into null.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, Nation nation, JsonSerializerOptions options)
        => writer.WriteStringValue(nation?.Name ?? string.Empty);
}

internal class VendorJsonConverter : JsonConverter<Vendor>
{
    public override Vendor? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Vendor() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Vendor vendor, JsonSerializerOptions options)
        => writer.WriteStringValue(vendor?.UniqueName ?? string.Empty);
}

/// <summary>
/// Keyed by Name, the same field IsEqualByUniqueName compares for drivers.
/// </summary>
internal class DriverJsonConverter : JsonConverter<Driver>
{
    public override Driver? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Driver() { Name = name };
    }

    public override void Write(Utf8JsonWriter writer, Driver driver, JsonSerializerOptions options)
        => writer.WriteStringValue(driver?.Name ?? string.Empty);
}

/// <summary>
/// A value "x" reads back as a Car with UniqueName "x", Name null and Year 0.
/// </summary>
internal class CarJsonConverter : JsonConverter<Car>
{
    public override Car? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Car() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Car car, JsonSerializerOptions options)
        => writer.WriteStringValue(car?.UniqueName ?? string.Empty);
}

internal class CarClassJsonConverter : JsonConverter<CarClass>
{
    public override CarClass? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new CarClass() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, CarClass carClass, JsonSerializerOptions options)
        => writer.WriteStringValue(carClass?.UniqueName ?? string.Empty);
}

internal class GameJsonConverter : JsonConverter<Game>
{
    public override Game? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Game() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Game game, JsonSerializerOptions options)
        => writer.WriteStringValue(game?.UniqueName ?? string.Empty);
}

internal class TeamJsonConverter : JsonConverter<Team>
{
    public override Team? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Team() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Team team, JsonSerializerOptions options)
        => writer.WriteStringValue(team?.UniqueName ?? string.Empty);
}

internal class TrackJsonConverter : JsonConverter<Track>
{
    public override Track? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Track() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Track track, JsonSerializerOptions options)
        => writer.WriteStringValue(track?.UniqueName ?? string.Empty);
}

internal class ChampionshipJsonConverter : JsonConverter<Championship>
{
    public override Championship? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Championship() { UniqueName = name };
    }

    public override void Write(Utf8JsonWriter writer, Championship championship, JsonSerializerOptions options)
        => writer.WriteStringValue(championship?.UniqueName ?? string.Empty);
}

/// <summary>
/// Season and LeagueCategory are keyed by Name, and GetFileName has no entry for either type.
/// </summary>
internal class SeasonJsonConverter : JsonConverter<Season>
{
    public override Season? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new Season() { Name = name };
    }

    public override void Write(Utf8JsonWriter writer, Season season, JsonSerializerOptions options)
        => writer.WriteStringValue(season?.Name ?? string.Empty);
}

internal class LeagueCategoryJsonConverter : JsonConverter<LeagueCategory>
{
    public override LeagueCategory? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var name = reader.GetString();
        if (string.IsNullOrEmpty(name)) return null;
        return new LeagueCategory() { Name = name };
    }

    public override void Write(Utf8JsonWriter writer, LeagueCategory leagueCategory, JsonSerializerOptions options)
        => writer.WriteStringValue(leagueCategory?.Name ?? string.Empty);
}

#endregion

#region Simple type converters

/// <summary>
/// Stores an int as its four bytes in BitConverter order, which is little-endian on common
/// hardware: 258 becomes "2,1,0,0" and -1 becomes "255,255,255,255". Read uses the same order, so a
/// value round-trips on one machine.
/// </summary>
internal class ColorIntJsonConverter : JsonConverter<int>
{
    public override int Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var str = reader.GetString();
        if (string.IsNullOrEmpty(str)) return 0;

        // Fewer than four parts throw IndexOutOfRangeException, and parts after the fourth are
        // ignored. A part that is not a number from 0 to 255 makes Convert.ToByte throw.
        var arr = str.Split(',');
        return BitConverter.ToInt32(
            new byte[] { Convert.ToByte(arr[0]), Convert.ToByte(arr[1]), Convert.ToByte(arr[2]), Convert.ToByte(arr[3]) }, 0);
    }

    public override void Write(Utf8JsonWriter writer, int colorRaw, JsonSerializerOptions options)
    {
        var bytes = BitConverter.GetBytes(colorRaw);
        writer.WriteStringValue($"{bytes[0]},{bytes[1]},{bytes[2]},{bytes[3]}");
    }
}

internal class DateOnlyJsonConverter : JsonConverter<DateTime>
{
    public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var str = reader.GetString();
        // Null or empty text gives the current local date and time, so repeated imports of the
        // same file give different values.
        if (string.IsNullOrEmpty(str)) return DateTime.Now;

        // The text needs a two-digit day and month and a four-digit year, and parses to midnight.
        // A day or month without its leading zero throws FormatException.
        return DateTime.ParseExact(str, "dd.MM.yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Any time of day is dropped, so a value written at 14:30 reads back at midnight of that day.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, DateTime date, JsonSerializerOptions options)
        => writer.WriteStringValue(date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture));
}

internal class SimpleFloatJsonConverter : JsonConverter<float>
{
    public override float Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        var str = reader.GetString();
        // Sign, decimal point and exponent are accepted in invariant form, as in "-1.5e2". A comma
        // decimal like "1,5", null or any unparseable text gives 0 rather than an error.
        if (float.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out float val)) return val;
        return 0f;
    }

    /// <summary>
    /// "0.#" keeps at most one decimal: 3.14 is written as "3.1", 2 as "2" and 0.04 as "0", so
    /// finer values do not survive a round trip.
    /// </summary>
    public override void Write(Utf8JsonWriter writer, float value, JsonSerializerOptions options)
        => writer.WriteStringValue(value.ToString("0.#", CultureInfo.InvariantCulture));
}

#endregion
