/*
 * Reads and writes lists of entities as JSON files, choosing the file name from the runtime type
 * of a sample instance. Import requires a base file and also reads a user file of the same name if
 * one exists. It then merges the two lists so that user records replace base records sharing the
 * per-type key from IsEqualByUniqueName. Export writes a list to the user folder or to a given
 * path, replacing any existing content. Each call builds fresh serializer settings and takes only
 * the Converters from the caller's options.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.SharedLibrary.ObjectManager;
using Serilog;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace JaltaNor.DAL.ExternalData;

/// <summary>
/// класс-конвертер для записи и чтения сущностей с приведением данных (в свойствах) к строковым и числовым значениям в соответствии с внешними потребностями
/// </summary>
internal class ExternalDataProvider : IExternalDataProvider
{
    /// <summary>
    /// Static initializers run once, on first use of the class, so later changes in PathManager are
    /// not seen here.
    /// </summary>
    private static string StartupFolder = PathManager.StartupDataPath;
    private static string StartupFolderUser = PathManager.StartupDataUserPath;

    #region Import external data

    /// <summary>
    /// чтение сущности со стартовыми данными из внешнего JSON-файла (контроллеры видимо не используются) (читает и базовую папку и папку пользователя)
    /// </summary>
    /// <remarks>если указанный файл отсутствует или нарушена его структура - файл будет пропущен с возбуждением исключения</remarks>
    public async Task<IList<T>?> ImportExternalDataAsync<T>(T entityObject, string? baseFolder = null, JsonSerializerOptions? options = null) where T : Entity, new()
    {
        // entityObject only selects the file by its runtime type and names it in logs; its
        // property values are never read.
        var fileName = GetFileName(entityObject);
        if (string.IsNullOrEmpty(fileName))
        {
            Log.Error("startup data import : unsupported data type " + entityObject.GetType().Name);
            return null;
        }

        var userFolder = StartupFolderUser;
        var baseFolderName = StartupFolder;

        // указанная базовая папка переопределяет основную и пользовательскую (для задач разработки)
        if (!string.IsNullOrEmpty(baseFolder))
        {
            // A non-empty baseFolder points both paths at one file, so it is read twice and the
            // merge returns that file's list unchanged, since each base item finds itself among
            // the user items.
            userFolder = baseFolder;
            baseFolderName = baseFolder;
        }

        var fileFullPathUser = Path.Combine(userFolder, fileName);
        var fileFullPathOriginal = Path.Combine(baseFolderName, fileName);

        // если нет основного файла
        if (!File.Exists(fileFullPathOriginal))
        {
            // Without the base file nothing is imported, even when a user file exists.
            Log.Error("startup data import : no find base startup data file for " + entityObject.GetType().Name);
            return null;
        }

        // A malformed or unreadable file throws InvalidDataException, which is not caught here, so
        // a failure in either file aborts the whole import. A file holding JSON null yields null
        // and falls into the branches below.
        var baseItems = await ImportExternalDataFromFileAsync(entityObject, fileFullPathOriginal, options);
        IList<T>? userItems = null;
        if (File.Exists(fileFullPathUser))
        {
            userItems = await ImportExternalDataFromFileAsync(entityObject, fileFullPathUser, options);
        }

        // если есть только базовые данные
        if (baseItems != null && userItems == null) 
            return baseItems;

        // если есть только пользовательские
        if (baseItems == null && userItems != null) 
            return userItems;

        // если нет ни тех ни других вообще
        if (userItems == null && baseItems == null) 
            return null;

        // если есть и и те и другие - пользовательские записи перекрывают базовые
        foreach (var baseItem in baseItems!)
        {
            // User items keep their place and order, and each base item without a key match is
            // appended. Example: base [A, B] and user [B', C], where B' has B's key, gives [B', C,
            // A]. Appended items join the searched list, so a later base item repeating an earlier
            // key is dropped.
            var sameItem = userItems!.FirstOrDefault(i => IsEqualByUniqueName(i, baseItem));
            if (sameItem == null)
            {
                userItems!.Add(baseItem);
            }
        }

        return userItems;
    }

    /// <summary>
    /// чтение сущности со стартовыми данными из внешнего JSON-файла (контроллеры видимо не используются)
    /// </summary>
    /// <remarks>если указанный файл отсутствует или нарушена его структура - файл будет пропущен с возбуждением исключения</remarks>
    public async Task<IList<T>?> ImportExternalDataFromFileAsync<T>(T entityObject, string fileFullPath, JsonSerializerOptions? options = null) where T : Entity, new()
    {
        // Comments and trailing commas are tolerated on read. Of the caller's options only the
        // converters are copied, so its naming or case settings have no effect.
        var jsonOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        if (options != null)
        {
            foreach (var opt in options.Converters)
                jsonOptions.Converters.Add(opt);
        }

        try
        {
            // A missing path throws here and is rethrown below as InvalidDataException.
            await using FileStream fileStream = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read);
            return await JsonSerializer.DeserializeAsync<IList<T>>(fileStream, jsonOptions).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "startup data importing for {0}", entityObject.GetType().Name);
            // Only the message passes into the new exception; the original exception and its stack
            // survive only in the log entry.
            throw new InvalidDataException(ex.Message);
        }
    }

    #endregion

    #region Export external data

    /// <summary>
    /// выгрузка стартовых данных в пользовательскую папку
    /// </summary>
    public async Task ExportExternalDataAsync<T>(T entityObject, IList<T> data, string? baseFolder = null, JsonSerializerOptions? options = null)
    {
        // Null or empty data returns before any file is touched, so an existing file keeps its
        // content.
        if (data == null || data.Count == 0) 
            return;

        var fileName = GetFileName(entityObject);
        if (string.IsNullOrEmpty(fileName))
        {
            Log.Error("startup data export : unsupported data type " + entityObject.GetType().Name);
            throw new InvalidOperationException("unsupported data for export");
        }

        // Only null falls back to the user folder; an empty string stays, and Path.Combine then
        // gives the bare file name, resolved against the current directory.
        var folder = baseFolder ?? StartupFolderUser;
        var path = Path.Combine(folder, fileName);
        await ExportExternalDataToFileAsync(entityObject, data, path, options);
    }

    /// <summary>
    /// выгрузка стартовых данных в указанный файл
    /// </summary>
    public async Task ExportExternalDataToFileAsync<T>(T entityObject, IList<T> data, string? fileFullPath = null, JsonSerializerOptions? options = null)
    {
        // WhenWritingNull omits null properties such as an unset Vendor instead of writing null.
        var jsonOptions = new JsonSerializerOptions()
        {
            WriteIndented = true,
            DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
            AllowTrailingCommas = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        if (options != null)
        {
            foreach (var opt in options.Converters)
                jsonOptions.Converters.Add(opt);
        }

        try
        {
            // FileMode.Create replaces existing content. A null path reaches FileStream, and its
            // ArgumentNullException is rethrown as InvalidOperationException.
            await using FileStream fileStream = new FileStream(fileFullPath!, FileMode.Create);
            await JsonSerializer.SerializeAsync(fileStream, data, jsonOptions).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "startup data exporting for {0}", entityObject.GetType().Name);
            throw new InvalidOperationException(ex.Message);
        }
    }

    #endregion

    #region util

    /// <summary>
    /// Any type not listed, Season or LeagueCategory for instance, gives null: import then logs and
    /// returns null, while export throws.
    /// </summary>
    private string? GetFileName<T>(T entityObject)
    {
        if (entityObject is Nation) return "nations.json";
        if (entityObject is CarClass) return "car_classes.json";
        if (entityObject is Car) return "cars.json";
        if (entityObject is Championship) return "championships.json";
        if (entityObject is Driver) return "drivers.json";
        if (entityObject is Game) return "games.json";
        if (entityObject is Vendor) return "vendors.json";
        if (entityObject is PointAction) return "point_actions.json";
        if (entityObject is Team) return "teams.json";
        if (entityObject is Track) return "circuits.json";
        if (entityObject is LineUp) return "lineups.json";
        return null;
    }

    /// <summary>
    /// проверка равенства сущностей защищёнными полями
    /// </summary>
    private bool IsEqualByUniqueName<T>(T entity1, T entity2) where T : Entity
    {
        // Nation and Driver compare Name, PointAction and LineUp compare several fields, and the
        // rest compare UniqueName, with == being ordinal and case-sensitive, so "GT3" and "gt3"
        // differ. Mismatched or unlisted types count as different.
        switch (entity1)
        {
            case Nation n1 when entity2 is Nation n2: return n1.Name == n2.Name;
            case CarClass c1 when entity2 is CarClass c2: return c1.UniqueName == c2.UniqueName;
            case Car c1 when entity2 is Car c2: return c1.UniqueName == c2.UniqueName;
            case Championship c1 when entity2 is Championship c2: return c1.UniqueName == c2.UniqueName;
            case Driver c1 when entity2 is Driver c2: return c1.Name == c2.Name;
            case Game c1 when entity2 is Game c2: return c1.UniqueName == c2.UniqueName;
            case Vendor c1 when entity2 is Vendor c2: return c1.UniqueName == c2.UniqueName;
            case PointAction c1 when entity2 is PointAction c2: 
                // RaceType counts only for Race sessions and QualificationType only for
                // Qualification. So two Race actions differing only in RaceType differ, while two
                // actions of another session type that differ only in RaceType match. Two null
                // championships are equal.
                return c1.ActionType == c2.ActionType && 
                       c1.SessionType == c2.SessionType && 
                       c1.Championship?.UniqueName == c2.Championship?.UniqueName &&
                       (c1.SessionType != SessionType.Race || c1.RaceType == c2.RaceType) && 
                       (c1.SessionType != SessionType.Qualification || c1.QualificationType == c2.QualificationType);
            case Team c1 when entity2 is Team c2: return c1.UniqueName == c2.UniqueName;
            case Track c1 when entity2 is Track c2: return c1.UniqueName == c2.UniqueName;
            // The same seat in another championship is a different record.
            case LineUp c1 when entity2 is LineUp c2: return c1.SeatPosition == c2.SeatPosition && c1.ChampionshipStringId == c2.ChampionshipStringId;
            default: return false;
        }
    }

    #endregion
}
