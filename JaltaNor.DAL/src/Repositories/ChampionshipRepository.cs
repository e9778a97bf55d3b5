/*
 * Repository for Championship entities that keeps the base database behaviour and overrides only
 * external data export and import. Both overrides hand the work to the external data provider with
 * a JSON options object holding team, track, game and car converters, so the same four converters
 * are used in each direction.
 */
using JaltaNor.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Text.Json;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories;

internal class ChampionshipRepository : DbRepository<Championship>
{
    public ChampionshipRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }

    public override async Task ExportExternalDataAsync(IList<Championship> data, string? baseFolder = null)
    {
        // This converter set must stay in step with the one in ImportExternalDataAsync, or
        // exported data may not read back the same way.
        await _externalDataProvider.ExportExternalDataAsync(new Championship(), data, baseFolder, new JsonSerializerOptions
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
    /// <summary>
    /// Returns the provider's task directly instead of awaiting it, as the export does.
    /// </summary>
    public override Task<IList<Championship>> ImportExternalDataAsync(string? baseFolder = null)
    {
        return _externalDataProvider.ImportExternalDataAsync(new Championship(), baseFolder, new JsonSerializerOptions()
        {
            Converters =
            {
                new TeamJsonConverter(),
                new TrackJsonConverter(),
                new GameJsonConverter(),
                new CarJsonConverter()
            }
        });
    }
}
