/*
 * Generic data-access contract for entities that have an Id and a parameterless constructor. It
 * offers an IQueryable view for reads, single and batch add, update, upsert and remove calls that
 * each take a DatabaseChangeDetails, and import and export of lists to external storage by folder
 * or by file path. Only the single-item calls accept a cancellation token.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JaltaNor.Interfaces
{
    public interface IRepository<T> where T : class, IEntity, new()
    {
        IQueryable<T> Items { get; }

        Task<T> AddAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default);
        Task AddItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails);

        Task AddOrUpdateAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default);

        Task UpdateAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default);
        Task UpdateItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails);


        Task<bool> RemoveAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default);
        Task RemoveItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails);

        /// <summary>
        /// baseFolder defaults to null, which leaves the storage location to the implementation.
        /// </summary>
        Task<IList<T>> ImportExternalDataAsync(string baseFolder = null);
        Task ExportExternalDataAsync(IList<T> data, string baseFolder = null);

        Task<IList<T>> ImportExternalDataFromFileAsync(string fileFullPath);
        Task ExportExternalDataToFileAsync(IList<T> data, string fileFullPath);
    }
}
