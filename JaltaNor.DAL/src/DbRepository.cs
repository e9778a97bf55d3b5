/*
 * Runs writes for one entity set of LeagueDb through a semaphore held by DbConcentrator, so that
 * writes from repositories sharing that concentrator run one at a time. Each write stamps creation
 * or update metadata on the entities and applies their state change or bulk operation. It then
 * queues a DatabaseChange log row unless told not to, possibly trims old log rows, and saves. The
 * import and export methods only forward to the external data provider.
 */
using System.Linq.Expressions;
using EFCore.BulkExtensions;
using Microsoft.EntityFrameworkCore;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.DAL.ExternalData;
using JaltaNor.DAL.Repositories;
using JaltaNor.Interfaces;
using JaltaNor.SharedLibrary;
using JaltaNor.WEB.Shared;
using Serilog;

namespace JaltaNor.DAL;

internal class DbRepository<T> : IRepository<T> where T : Entity, new()
{
    private readonly LeagueDb _db;

    protected readonly IExternalDataProvider _externalDataProvider;

    /// <summary>
    /// Shared across writes: it supplies the semaphore, the running count of logged changes that
    /// drives trimming, and the AltVersion stamped on each log row.
    /// </summary>
    protected readonly DbConcentrator _dbConcentrator;

    private DbSet<T> _set;

    /// <summary>
    /// Trimming starts once the table holds at least 500 rows and keeps the newest 300 by Id; for
    /// example, 520 rows means the 220 lowest Ids are deleted.
    /// </summary>
    private const int DatabaseChangeItemsMaximum            = 300;
    private const int DatabaseChangeItemsClearTriggerWhen   = 500;

    public DbRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator)
    {
        _db                     = db;
        _externalDataProvider   = externalDataProvider;
        _dbConcentrator         = dbConcentrator;
        _set                    = db.Set<T>();
    }

    public virtual IQueryable<T> Items => _set;

    public virtual async Task<T> AddAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default)
    {
        if (item is null)
            throw new ArgumentNullException(nameof(item));

        // WaitAsync sits outside the try, so a wait that is cancelled throws without calling
        // Release on a semaphore it never acquired.
        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);

            try
            {
                UpdateMetadata(item);

                // This state affects only this entry; it is written by the SaveChanges below,
                // together with the queued log row.
                _db.Entry(item).State = EntityState.Added;

                await PrepareSaveDatabaseChange(changeDetails);

                await ClearDatabaseChangesRepository();

                await _db.SaveChangesAsync(cancellationToken);
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        }, cancellationToken);

        return item;
    }

    public virtual async Task AddItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails)
    {
        if (items is null)
            throw new ArgumentNullException(nameof(items));

        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                UpdateMetadata(items);

                // The bulk insert writes the rows at once, outside SaveChanges, and
                // SetOutputIdentity copies the generated Ids back into the items; the later
                // SaveChanges persists the queued log row.
                await _db.BulkInsertAsync(items, config => config.SetOutputIdentity = true);

                await PrepareSaveDatabaseChange(changeDetails);

                await ClearDatabaseChangesRepository();

                await _db.SaveChangesAsync();
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        });
    }

    public virtual async Task UpdateAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default)
    {
        if (item is null)
            throw new ArgumentNullException(nameof(item));

        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);

            try
            {
                // Passing false stamps UpdatedAt and UserUpdated, leaving the creation fields as
                // they are.
                UpdateMetadata(item, false);

                // Modified marks every property as changed, so the save writes all columns of the
                // row, not just the edited ones.
                _db.Entry(item).State = EntityState.Modified;

                await PrepareSaveDatabaseChange(changeDetails);

                await ClearDatabaseChangesRepository();

                await _db.SaveChangesAsync(cancellationToken);
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        }, cancellationToken);
    }

    public virtual async Task UpdateItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails)
    {
        if (items is null)
            throw new ArgumentNullException(nameof(items));

        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                UpdateMetadata(items, false);

                await PrepareSaveDatabaseChange(changeDetails);

                await ClearDatabaseChangesRepository();

                await _db.SaveChangesAsync();

                // The bulk update runs after the log row is saved and does not depend on the items
                // being tracked by the context.
                await _db.BulkUpdateAsync(items);
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        });
    }

    public virtual Task AddOrUpdateAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default)
    {
        // Unsupported here; the method is virtual so a derived repository can supply it.
        throw new NotSupportedException();
    }

    public virtual async Task<bool> RemoveAsync(T item, DatabaseChangeDetails changeDetails, CancellationToken cancellationToken = default)
    {
        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);

            try
            {
                // The caller's instance is detached and the delete goes through a new stub
                // carrying only the Id, so the delete needs only the key and the caller's object
                // is not left in the Deleted state.
                _db.Entry(item).State = EntityState.Detached;
                var stub = new T { Id = item.Id };

                try
                {
                    _db.Remove(stub);

                    await PrepareSaveDatabaseChange(changeDetails);

                    await ClearDatabaseChangesRepository();

                    await _db.SaveChangesAsync(cancellationToken);
                }
                catch (Exception)
                {
                    // On failure the stub and the change-log row of the delete leave the context,
                    // so no later save runs or logs them, and the caller's instance is tracked
                    // again as Unchanged, so the context keeps seeing it.
                    _db.Entry(stub).State = EntityState.Detached;
                    foreach (var change in _db.ChangeTracker.Entries<DatabaseChange>().Where(e => e.State == EntityState.Added).ToList())
                        change.State = EntityState.Detached;
                    _db.Entry(item).State = EntityState.Unchanged;
                    throw;
                }
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        }, cancellationToken);

        // True is returned whenever no exception escaped; failures surface as exceptions, not as
        // false.
        return true;
    }

    public virtual async Task RemoveItemsAsync(IList<T> items, DatabaseChangeDetails changeDetails)
    {
        if (items is null)
            throw new ArgumentNullException(nameof(items));

        await Task.Run(async () =>
        {
            await _dbConcentrator.Semaphore.WaitAsync().ConfigureAwait(false);

            try
            {
                // RemoveRange marks each item Deleted, attaching any that the context was not
                // tracking.
                _db.RemoveRange(items);

                await PrepareSaveDatabaseChange(changeDetails);

                await ClearDatabaseChangesRepository();

                await _db.SaveChangesAsync();
            }
            finally
            {
                _dbConcentrator.Semaphore.Release();
            }
        });
    }

    private async Task PrepareSaveDatabaseChange(DatabaseChangeDetails details)
    {
        // Untracked changes add no log row and do not advance the session counter, so they never
        // trigger trimming.
        if (details.IsNotTrackThisChange)
            return;

        var altVersion = await _dbConcentrator.GetAltVersion();

        var dbChange = new DatabaseChange
        {
            Change              = details.Change,
            IsLocalChange       = details.IsLocalChange,
            DatabaseCategory    = details.DatabaseCategory,
            LeagueCategoriesRaw = details.LeagueCategories,
            Method              = details.ChangeMethod,
            UserName            = ObjectManager.UserName,
            DriverId            = details.DriverId,
            SeasonId            = details.SeasonId,
            SessionResultId     = details.SessionResultId,
            UniqueId            = WebHelpers.GenerateUniqueString(6),
            AltVersion          = altVersion,
        };

        UpdateMetadata(dbChange);

        _db.DatabaseChanges.Add(dbChange);

        // Only logged changes are counted here; the trimming check below reads this counter.
        _dbConcentrator.TotalChangesCountInSession++;
    }

    private async Task ClearDatabaseChangesRepository()
    {
        // The count query runs only on every fifth logged change: a counter of 10 checks the
        // table, 11 skips the check, and 0 always skips it.
        if (_dbConcentrator.TotalChangesCountInSession is 0 || _dbConcentrator.TotalChangesCountInSession % 5 != 0)
            return;

        // The count comes from the database, so a log row queued but not yet saved is not
        // included.
        var count = await _db.DatabaseChanges.CountAsync();

        if (count < DatabaseChangeItemsClearTriggerWhen)
            return;

        // Only Ids are selected, giving untracked stubs that are enough for the bulk delete to
        // find the oldest rows.
        var itemsToRemove = await _db.DatabaseChanges
            .AsNoTracking()
            .OrderBy(d => d.Id)
            .Take(count - DatabaseChangeItemsMaximum)
            .Select(d => new DatabaseChange { Id = d.Id })
            .ToListAsync();

        // The delete runs at once, before the caller's SaveChanges.
        await _db.BulkDeleteAsync(itemsToRemove);
    }

    /// <summary>
    /// isAdd chooses between the creation fields and the update fields; a given dateStamp overrides
    /// the current time, so a batch can share one value.
    /// </summary>
    private void UpdateMetadata(Entity item, bool isAdd = true, long? dateStamp = null)
    {
        if (isAdd)
        {
            if (dateStamp.HasValue)
                item.CreatedAt = dateStamp.Value;
            else
                item.CreatedAt = ObjectManager.TimeService.CurrentDateTimeUtcUnix;

            item.UserCreated = ObjectManager.UserId;
        }
        else
        {
            if (dateStamp.HasValue)
                item.UpdatedAt = dateStamp.Value;
            else
                item.UpdatedAt = ObjectManager.TimeService.CurrentDateTimeUtcUnix;

            item.UserUpdated = ObjectManager.UserId;
        }
    }

    private void UpdateMetadata(IEnumerable<Entity> items, bool isAdd = true)
    {
        // One timestamp is read for the whole batch, so every item in a single call gets the same
        // CreatedAt or UpdatedAt.
        var dateStamp = ObjectManager.TimeService.CurrentDateTimeUtcUnix;
        
        foreach (var item in items)
            UpdateMetadata(item, isAdd, dateStamp);
    }

    public virtual async Task<IList<T>?> ImportExternalDataAsync(string? baseFolder = null)
    {
        // A new T instance is passed with each call; in the shown code it is created only to be
        // handed to the provider.
        return await _externalDataProvider.ImportExternalDataAsync(new T(), baseFolder);
    }

    public virtual async Task ExportExternalDataAsync(IList<T> data, string? baseFolder = null)
    {
        await _externalDataProvider.ExportExternalDataAsync(new T(), data, baseFolder);
    }

    public virtual async Task<IList<T>?> ImportExternalDataFromFileAsync(string fileFullPath)
    {
        return await _externalDataProvider.ImportExternalDataFromFileAsync(new T(), fileFullPath);
    }

    public virtual async Task ExportExternalDataToFileAsync(IList<T> data, string fileFullPath)
    {
        await _externalDataProvider.ExportExternalDataToFileAsync(new T(), data, fileFullPath);
    }
}
