/*
 * Bit flags for areas that can be opened to public access; each member is a distinct power of two,
 * so areas combine with bitwise OR.
 */
using System;

namespace JaltaNor.DAL.Entities
{
    /// <summary>
    /// No member is zero, so an empty combination has no name; Database | Seasons is 1 + 128 = 129.
    /// </summary>
    [Flags]
    public enum PublicAccessCategory 
    { 
        Database = 1 << 0,
        LiveTiming = 1 << 1,
        Penalties = 1 << 2,
        PenaltySystem = 1 << 3,
        LeagueSettings = 1 << 4,
        Drivers = 1 << 5,
        Lineups = 1 << 6,
        Seasons = 1 << 7,
        Calendar = 1 << 8,
        SessionResults = 1 << 9,
        Rendering = 1 << 10,
        LeagueCategories = 1 << 11,
        LeagueRoles = 1 << 12,
        Standings = 1 << 13,
    }
}
