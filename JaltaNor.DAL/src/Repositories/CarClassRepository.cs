/*
 * Repository for CarClass entities that adds no behaviour and passes its dependencies straight to
 * DbRepository.
 */
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL.Repositories;

internal class CarClassRepository : DbRepository<CarClass>
{
    public CarClassRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
