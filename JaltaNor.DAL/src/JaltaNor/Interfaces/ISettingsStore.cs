/*
 * Setting records stored as name, type and value strings, plus a typed store that reads them with
 * a fallback default or saves them.
 */
namespace JaltaNor.Interfaces
{
    public interface ISettingEntity
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }

    public interface ISettingsStore<TSettingEntity> where TSettingEntity : class, ISettingEntity, IEntity, new()
    {
        T GetSetting<T>(string nameSetting, T defaultValue);
        void SaveSetting<T>(string nameSetting, T value);
    }
}
