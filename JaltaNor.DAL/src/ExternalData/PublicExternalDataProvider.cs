using JaltaNor.DAL.Entities;
using System.Text.Json;

namespace JaltaNor.DAL.ExternalData;

/// <summary>
/// класс-обёртка для внешнего доступа к провайдеру внешних данных
/// </summary>
/// <remarks>
/// основная задача класса - скрыть доступ к функционалу в обход БД
/// </remarks>
public static class PublicExternalDataProvider
{
    /// <summary>
    /// получение данных о чемпионатах
    /// </summary>
    /// <param name="baseFolder">(устаревший параметр) указание папки копирования данных для инициализации (используется для тестирования)</param>
    public static async Task<IList<Championship>?> GetExternalChampionships(string? baseFolder = null)
    {
        // Only the references a championship holds are mapped to name strings; other referenced
        // types fall back to default object serialization.
        var edp = new ExternalDataProvider();
        return await edp.ImportExternalDataAsync(new Championship(), baseFolder, new JsonSerializerOptions()
        {
            Converters = 
            {
                new TeamJsonConverter(),
                new TrackJsonConverter(),
                new GameJsonConverter(),
                new CarJsonConverter(),
            }
        });
    }    
}
