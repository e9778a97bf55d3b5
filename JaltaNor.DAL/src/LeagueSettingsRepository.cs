using Microsoft.EntityFrameworkCore;
using JaltaNor.Interfaces;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL;

/// <summary>
/// Settings are keyed by name, so saving upserts by name instead of inserting a second row with the
/// same name.
/// </summary>
internal class LeagueSettingsRepository : DbRepository<LeagueSetting>
{
    public LeagueSettingsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, Repositories.DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }

    /// <summary>
    /// Held from the look-up by name to the end of the insert or update, so a second write of the
    /// same name waits and then updates the row the first one inserted.
    /// </summary>
    private static readonly SemaphoreSlim _upsertLock = new SemaphoreSlim(1);

    public override async Task AddOrUpdateAsync(LeagueSetting item, DatabaseChangeDetails? changeDetails, CancellationToken cancellationToken = default)
    {
        await _upsertLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await UpsertAsync(item, changeDetails, cancellationToken);
        }
        finally
        {
            _upsertLock.Release();
        }
    }

    private async Task UpsertAsync(LeagueSetting item, DatabaseChangeDetails? changeDetails, CancellationToken cancellationToken)
    {
        // Rejected before taking the shared semaphore, so a null item never holds the lock.
        if (item == null) throw new ArgumentNullException(nameof(item));

        LeagueSetting? existItem;
        // The lookup shares one semaphore with the other database users because a single context
        // cannot run overlapping queries. It is taken before the try, so a wait that is cancelled
        // releases nothing.
        await _dbConcentrator.Semaphore.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            existItem = await Items.FirstOrDefaultAsync(t => t.Name.Equals(item.Name), cancellationToken);
        }
        finally
        {
            // Released before AddAsync or UpdateAsync, since those may take the same non-reentrant
            // semaphore and would otherwise deadlock.
            _dbConcentrator.Semaphore.Release();
        }

        if (existItem == null)
        {
            await AddAsync(item, changeDetails, cancellationToken);
        }
        else
        {
            // Only the value is copied onto the tracked row; its identity and name stay as stored.
            existItem.Value = item.Value;
            await UpdateAsync(existItem, changeDetails, cancellationToken);
        }
    }
}
