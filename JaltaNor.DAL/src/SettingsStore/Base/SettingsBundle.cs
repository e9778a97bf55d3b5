/*
 * Base for typed setting wrappers, holding the settings store that derived properties read and
 * write.
 */
using JaltaNor.Interfaces;

namespace JaltaNor.DAL.SettingsStore.Base;

public abstract class SettingsBundle<T> where T : class, ISettingEntity, IEntity, new()
{
    protected readonly ISettingsStore<T> _settingStore;

    protected SettingsBundle(ISettingsStore<T> settingStore)
    {
        _settingStore = settingStore;
    }
}
