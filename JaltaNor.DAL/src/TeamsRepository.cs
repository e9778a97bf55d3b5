/*
 * Repository for Team entities that adds no behaviour of its own and passes its dependencies
 * straight to DbRepository.
 */
using JaltaNor.Interfaces;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;

#nullable enable annotations

namespace JaltaNor.DAL;

internal class TeamsRepository : DbRepository<Team>
{
    public TeamsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, Repositories.DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
