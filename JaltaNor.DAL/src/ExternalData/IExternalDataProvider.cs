using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Entities.Base;
using System.Text.Json;

namespace JaltaNor.DAL.ExternalData;

/// <summary>
/// Интерфейс провайдера получения/сохранения внешних данных
/// </summary>
/// <remarks>
/// Import needs T to derive from Entity and have a parameterless constructor. Export places no
/// constraint on T.
/// </remarks>
public interface IExternalDataProvider
{
    /// <summary>
    /// чтение сущности со стартовыми данными из внешнего JSON-файла (контроллеры видимо не используются) (читает и базовую папку и папку пользователя)
    /// </summary>
    /// <remarks>если указанный файл отсутствует или нарушена его структура - файл будет пропущен с возбуждением исключения</remarks>
    Task<IList<T>?> ImportExternalDataAsync<T>(T entityObject, string? baseFolder = null, JsonSerializerOptions? options = null) where T : Entity, new();

    /// <summary>
    /// чтение сущности со стартовыми данными из внешнего JSON-файла (контроллеры видимо не используются)
    /// </summary>
    /// <remarks>если указанный файл отсутствует или нарушена его структура - файл будет пропущен с возбуждением исключения</remarks>
    Task<IList<T>?> ImportExternalDataFromFileAsync<T>(T entityObject, string fileFullPath, JsonSerializerOptions? options = null) where T : Entity, new();

    /// <summary>
    /// выгрузка стартовых данных в пользовательскую папку
    /// </summary>
    Task ExportExternalDataAsync<T>(T entityObject, IList<T> data, string? baseFolder = null, JsonSerializerOptions? options = null);

    /// <summary>
    /// выгрузка стартовых данных в указанный файл
    /// </summary>
    /// <remarks>Unlike import, the file path here is optional.</remarks>
    Task ExportExternalDataToFileAsync<T>(T entityObject, IList<T> data, string? fileFullPath = null, JsonSerializerOptions? options = null);
}
