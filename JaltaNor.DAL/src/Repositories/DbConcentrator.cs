/*
 * Singleton holder of one semaphore that repositories share to serialise database access, plus a
 * cached alternate version taken from the newest change record.
 */
using Microsoft.EntityFrameworkCore;
using JaltaNor.DAL.Context;
using System.Threading.Tasks;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories
{
    public class DbConcentrator
    {
        private readonly LeagueDb _db;
        public SemaphoreSlim Semaphore = new SemaphoreSlim(1);
        public int TotalChangesCountInSession = 0;

        public DbConcentrator(LeagueDb db)
        {
            _db = db;
        }

        /// <summary>
        /// Null until the first GetAltVersion call fills it. UpdateAltVersion refreshes it and
        /// falls back to 0 when the change table is empty.
        /// </summary>
        private int? _altVersion = null;

        public async Task<int> GetAltVersion()
        {
            if (_altVersion == null)
            {
                await UpdateAltVersion();
            }

            return _altVersion!.Value;
        }

        public async Task UpdateAltVersion()
        {
            var lastChange = await _db.DatabaseChanges.OrderByDescending(c => c.Id).FirstOrDefaultAsync();
            if (lastChange != null)
            {
                _altVersion = lastChange.AltVersion;
            }
            else
            {
                _altVersion = 0;
            }
        }
    }
}
