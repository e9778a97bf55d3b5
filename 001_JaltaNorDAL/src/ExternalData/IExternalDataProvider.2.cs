using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Entities.Base;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace JaltaNor.DAL.ExternalData
{
    /// <summary>
    /// Import needs T to derive from Entity and have a parameterless constructor. Export places no
    /// constraint on T.
    /// </summary>
    internal interface IExternalDataProvider
    {
        Task<IList<T>> ImportExternalDataAsync<T>(T entityObject, string baseFolder = null, JsonSerializerOptions options = null) where T : Entity, new();
        Task ExportExternalDataAsync<T>(T entityObject, IList<T> data, string baseFolder = null, JsonSerializerOptions options = null);
        Task<IList<T>> ImportExternalDataFromFileAsync<T>(T entityObject, string fileFullPath, JsonSerializerOptions options = null) where T : Entity, new();
        /// <summary>
        /// Unlike import, the file path here is optional.
        /// </summary>
        Task ExportExternalDataToFileAsync<T>(T entityObject, IList<T> data, string fileFullPath = null, JsonSerializerOptions options = null);
    }
}
