/*
 * Reads the change log newest first, by descending Id, and can bump the alternate version stored
 * on the latest entry. After a bump the shared DbConcentrator reloads its cached value, so the two
 * stay in step.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories;

public class DatabaseChangesRepository
{
    private readonly LeagueDb _db;
    private readonly DbConcentrator _dbConcentrator;

    public DatabaseChangesRepository(LeagueDb db, DbConcentrator dbConcentrator)
    {
        _db = db;
        _dbConcentrator = dbConcentrator;
    }

    public async Task<ICollection<DatabaseChange>> GetItemsAsync()
    {
        return await _db.DatabaseChanges.OrderByDescending(i => i.Id).ToListAsync();
    }

    public async Task<DatabaseChange?> GetLastChangeAsync()
    {
        return await _db.DatabaseChanges.OrderByDescending(d => d.Id).FirstOrDefaultAsync();
    }

    /// <summary>
    /// A count of zero gives an empty list, and a count above the row count returns every row.
    /// </summary>
    public async Task<ICollection<DatabaseChange>> GetLastChangesAsync(int count)
    {
        return await _db.DatabaseChanges.OrderByDescending(d => d.Id).Take(count).ToListAsync();
    }

    public async Task IncreaseAltVersion()
    {
        var lastChange = await GetLastChangeAsync();
        // With an empty change log nothing changes, including the cached version.
        if (lastChange != null)
        {
            lastChange.AltVersion += 1;
            _db.DatabaseChanges.Update(lastChange);
            await _db.SaveChangesAsync();
            await _dbConcentrator.UpdateAltVersion();
        }
    }
}
