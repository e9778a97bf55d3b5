/*
 * Repository for PointAction entities that adds no behaviour of its own and passes its
 * dependencies straight to DbRepository.
 */
using JaltaNor.Interfaces;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL;

internal class PointActionsRepository : DbRepository<PointAction>
{
    public PointActionsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, Repositories.DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
