/*
 * Weather conditions ordered from clear through rain to storm, Clear being 0.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum WeatherType
    {
        Clear = 0,
        LightCloud,
        Overcast,
        LightRain,
        HeavyRain,
        Storm,
    }
}
