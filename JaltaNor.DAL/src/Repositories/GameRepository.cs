using System.Text.Json;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories;

/// <summary>
/// Repository for games; relies entirely on the generic base behaviour.
/// </summary>
internal class GameRepository : DbRepository<Game>
{
    public GameRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
