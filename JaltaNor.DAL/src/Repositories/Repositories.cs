/*
 * Declares nine internal repositories, one per entity type, each deriving from DbRepository<T> and
 * forwarding its three constructor dependencies to the base unchanged. None adds members, so all
 * behavior comes from the generic base class. Being internal, they are visible only inside this
 * assembly or to assemblies it grants access to.
 */
using EFCore.BulkExtensions;
using Microsoft.EntityFrameworkCore;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;
namespace JaltaNor.DAL.Repositories;

/// <summary>
/// The type argument is the only thing that sets this class apart from its siblings, since every
/// constructor in this file is identical.
/// </summary>
internal class LeagueRolesRepository : DbRepository<LeagueRole>
{
    /// <summary>
    /// Parameter order must match the base constructor. If the base gains or loses a dependency,
    /// every constructor here has to change with it.
    /// </summary>
    public LeagueRolesRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

internal class PenaltyActionsRepository : DbRepository<PenaltyAction>
{
    public PenaltyActionsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

internal class PenaltyItemsRepository : DbRepository<PenaltyItem>
{
    public PenaltyItemsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

internal class PenaltyOffensesRepository : DbRepository<PenaltyOffense>
{
    public PenaltyOffensesRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
internal class PenaltyPointsThresholdsRepository : DbRepository<PenaltyPointsThreshold>
{
    public PenaltyPointsThresholdsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
internal class PenaltySystemsRepository : DbRepository<PenaltySystem>
{
    public PenaltySystemsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

internal class LeagueCategoriesRepository : DbRepository<LeagueCategory>
{
    public LeagueCategoriesRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

/// <summary>
/// This name is singular, unlike its siblings, so code that refers to it must use the spelling
/// UserRepository.
/// </summary>
internal class UserRepository : DbRepository<User>
{
    public UserRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}

/// <summary>
/// A new entity repository follows the same pattern: an empty body and a pass-through constructor.
/// </summary>
internal class VendorsRepository : DbRepository<Vendor>
{
    public VendorsRepository(LeagueDb db, IExternalDataProvider externalDataProvider, DbConcentrator dbConcentrator) : base(db, externalDataProvider, dbConcentrator)
    {
    }
}
