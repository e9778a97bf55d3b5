using JaltaNor.Interfaces;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories;

/// <summary>
/// Repository for stored images; relies entirely on the generic base behaviour.
/// </summary>
internal class ImagesRepository : DbRepository<ImageData>
{
    public ImagesRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
