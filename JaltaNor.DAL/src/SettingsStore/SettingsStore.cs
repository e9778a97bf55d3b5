using Microsoft.EntityFrameworkCore;
using JaltaNor.Interfaces;
using JaltaNor.DAL.Entities;
using Serilog;

#nullable enable annotations

namespace JaltaNor.DAL.SettingsStore;

/// <summary>
/// communicating through CACHE and DB
/// </summary>
public partial class SettingsStore<TSettingEntity> : ISettingsStore<TSettingEntity> where TSettingEntity : class, ISettingEntity, IEntity, new()
{
    /// <summary>
    /// intermediate cache - needs to developer don't care about history of the changes
    /// </summary>
    private readonly System.Collections.Hashtable _cache = new System.Collections.Hashtable();

    /// <summary>
    /// used for blocking access to the cache
    /// </summary>
    private readonly object _syncRoot = new object();

    private readonly IRepository<TSettingEntity> _settingEntityRepository;
    private readonly Repositories.DbConcentrator _dbConcentrator;

    public SettingsStore(IRepository<TSettingEntity> settingEntityRepository, Repositories.DbConcentrator dbConcentrator)
    {
        _settingEntityRepository = settingEntityRepository;
        _dbConcentrator = dbConcentrator;
    }

    /// <summary>
    /// The default is returned, and cached, when no row exists; later calls return the cached
    /// default even if another default is passed.
    /// </summary>
    public T GetSetting<T>(string nameSetting, T defaultValue)
    {
        bool containsCache;
        lock (_syncRoot)
        {
            containsCache = _cache.Contains(nameSetting);
        }

        // the cache doesn't contain value, we need to get it from database and then save it to the cache
        if (!containsCache)
        {
            // Read outside the lock, so two threads may both query on a miss; a value cached
            // meanwhile, by a save or by the other reader, is as new or newer and is kept.
            var data = GetSettingFromDb(nameSetting, defaultValue);
            lock (_syncRoot)
            {
                if (_cache.Contains(nameSetting))
                    return (T)_cache[nameSetting]!;
                _cache[nameSetting] = data;
            }

            return data;
        }
        else
        {
            lock (_syncRoot)
            {
                // The cast throws if a name is read with a different type than the one stored or
                // cached under it.
                return (T)_cache[nameSetting]!;
            }
        }
    }

    public void SaveSetting<T>(string nameSetting, T value)
    {
        // always updating the cache
        lock (_syncRoot)
        {
            // The cache is updated first, so readers see the new value before the database write
            // finishes.
            _cache[nameSetting] = value;
        }

        SaveSettingToDb(nameSetting, value);
    }

    private T GetSettingFromDb<T>(string nameSetting, T defaultValue)
    {
        TSettingEntity? dbItem = default;
        try
        {
            _dbConcentrator.Semaphore.Wait();
            // SingleOrDefault throws if duplicate names exist; the upsert in the settings
            // repository keeps names unique.
            dbItem = _settingEntityRepository.Items.SingleOrDefault(item => item.Name == nameSetting);
        }
        finally
        {
            _dbConcentrator.Semaphore.Release();
        }
        
        return dbItem == null ? defaultValue : Deserialize<T>(dbItem.Type, dbItem.Value);
    }

    /// <summary>
    /// Fire-and-forget: the caller never awaits the write. A failed write is logged here and its
    /// value leaves the cache, so the next read goes to the database.
    /// </summary>
    private async void SaveSettingToDb<T>(string nameSetting, T value)
    {
        try
        {
            var serializeValue = Serialize(value);
            // Images are logged by a fixed label instead of their contents, keeping the change log
            // short.
            var change = value is not byte[]
                ? $"change league settings '{nameSetting}' to '{value}'"
                : "change league setting (image)";
            var changeDetails = new DatabaseChangeDetails(WEB.Shared.Models.DatabaseChangeMethod.Update)
            {
                DatabaseCategory = DatabaseCategory.LeagueSettings,
                IsLocalChange = false,
                Change = change
            };
            await _settingEntityRepository.AddOrUpdateAsync(new TSettingEntity()
            {
                Name = nameSetting,
                Type = serializeValue.Item1,
                Value = serializeValue.Item2,
            }, changeDetails);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "saving league setting {0}", nameSetting);
            lock (_syncRoot)
            {
                // A later save may have cached another value meanwhile; that one stays.
                if (Equals(_cache[nameSetting], value))
                    _cache.Remove(nameSetting);
            }
        }
    }

    private T Deserialize<T>(string type, string value)
    {
        // Only string, int, bool and byte array are supported; any other stored type name throws
        // NotSupportedException.
        object result = type switch
        {
            "String" => value,
            "Int32" => Convert.ToInt32(value),
            "Boolean" => Convert.ToBoolean(value),
            "Byte[]" => Convert.FromBase64String(value),
            _ => throw new NotSupportedException()
        };

        return (T)result;
    }
}
