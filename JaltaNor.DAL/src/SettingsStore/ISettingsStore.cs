/*
 * Non-generic settings store with a typed read that takes a default and a typed save.
 */
namespace JaltaNor.DAL.SettingsStore
{
    public interface ISettingsStore
    {
        T GetSetting<T>(string nameSetting, T defaultValue);
        void SaveSetting<T>(string nameSetting, T value);
    }
}
