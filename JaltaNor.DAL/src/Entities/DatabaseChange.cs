/*
 * Logs one change with its method, database category and optional season, session result and
 * driver links. Version reads the entity Id, so a change's version follows its key.
 * DatabaseChangeDetails carries the same data outside the database, plus a flag to skip tracking.
 */
using JaltaNor.DAL.Entities.Base;
using JaltaNor.WEB.Shared.Models;

namespace JaltaNor.DAL.Entities;

public class DatabaseChange : Entity
{
    public string Change { get; set; }
    public DatabaseChangeMethod Method { get; set; }
    public bool IsLocalChange { get; set; }
    public DatabaseCategory DatabaseCategory { get; set; }
    /// <summary>
    /// The categories are kept as a raw byte array, and DatabaseChangeDetails names the same data
    /// LeagueCategories.
    /// </summary>
    public byte[] LeagueCategoriesRaw { get; set; }

    public int? SeasonId { get; set; }
    public int? SessionResultId { get; set; }
    public int? DriverId { get; set; }

    public string UserName { get; set; }
    public string UniqueId { get; set; }

    /// <summary>
    /// The version of the AltVersion
    /// </summary>
    public int AltVersion { get; set; }
    /// <summary>
    /// The version of a Database change based  on its index
    /// </summary>
    public int Version => Id;
}

/// <summary>
/// Not an Entity, so it has no Id and no Version.
/// </summary>
public class DatabaseChangeDetails
{
    /// <summary>
    /// This is the only constructor, so every instance is given its change method when it is
    /// created.
    /// </summary>
    public DatabaseChangeDetails(DatabaseChangeMethod changeMethod)
    {
        ChangeMethod = changeMethod;
    }

    public string Change { get; set; }
    public DatabaseChangeMethod ChangeMethod { get; set; }
    public bool IsLocalChange { get; set; }
    public DatabaseCategory DatabaseCategory { get; set; }
    public byte[] LeagueCategories { get; set; }

    public int? SeasonId { get; set; }
    public int? SessionResultId { get; set; }
    public int? DriverId { get; set; }

    /// <summary>
    /// False by default, so a change is tracked unless a caller sets this.
    /// </summary>
    public bool IsNotTrackThisChange { get; set; } = false;
}
