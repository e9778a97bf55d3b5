/*
 * Repository for Car entities that adds no behaviour and passes its dependencies straight to
 * DbRepository.
 */
using System.Text.Json;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

namespace JaltaNor.DAL.Repositories;

internal class CarRepository : DbRepository<Car>
{
    public CarRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
