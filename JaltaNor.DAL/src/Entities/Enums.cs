/*
 * Enumerations shared by the entities; several carry Description attributes that give display
 * text, which can differ from the member name.
 */
using System;
using System.ComponentModel;

namespace JaltaNor.DAL.Entities
{
    public enum CarClassType
    {
        Custom,
        F1,
        F2,
        F3,
        F4,
        FormulaE,
        Gt1,
        Gt2,
        Gt3,
        Gt4,
        HyperCar,
        IndyCar,
        LmGte,
        Lmp1,
        Lmp2,
        SuperCar
    }

    public enum ChampionshipClassType
    {
        Custom,
        F1,
        F2,
    }

    public enum ChampionshipType
    {
        Custom,
        /// <summary>
        /// Members are numbered in declaration order, so F12023 (8) and F22023 (9) come after Acc
        /// (7) rather than beside the earlier seasons; adding new members at the end leaves
        /// existing numbers unchanged.
        /// </summary>
        F12020,
        F12021,
        F12022,
        F22020,
        F22021,
        F22022,
        Acc,
        F12023,
        F22023
    }

    public enum CleanSessionDefinition
    {
        [Description("Steward's penalty only")]
        StewardsOnly,
        [Description("In-game's penalty only")]
        IngameOnly,
        [Description("Stewards' or in-game penalties")]
        StewardsOrIngame
    }

    /// <summary>
    /// Each member is a separate bit, so categories combine with bitwise OR: Driver | Lineup is 16
    /// | 32 = 48, and membership is tested with HasFlag or a mask.
    /// </summary>
    [Flags]
    public enum DatabaseCategory
    {
        [Description("ADMIN")] Admin = 1,
        [Description("LEAGUE SETTINGS")] LeagueSettings = 1 << 1,
        [Description("LEAGUE ROLES")] LeagueRole = 1 << 2,
        [Description("LEAGUE CATEGORIES")] LeagueCategory = 1 << 3,
        [Description("DRIVERS")] Driver = 1 << 4,
        [Description("LINEUPS")] Lineup = 1 << 5,
        [Description("SEASONS")] Season = 1 << 6,
        [Description("EVENT/CALENDAR")] Event = 1 << 7,
        [Description("SESSION RESULTS")] SessionResults = 1 << 8,
        [Description("PENALTIES")] Penalty = 1 << 9,
        [Description("PENALTY SYSTEM")] PenaltySystem = 1 << 10,
        [Description("POINT SYSTEM")] Points = 1 << 11,
        [Description("CHAMPIONSHIPS")] Championship = 1 << 12,
        [Description("TEAMS")] Team = 1 << 13,
        [Description("CARS")] Car = 1 << 14,
        [Description("CIRCUITS")] Track = 1 << 15,
        [Description("CAR CLASSES")] CarClass = 1 << 16,
        [Description("CAR VENDORS")] Vendor = 1 << 17,
        [Description("NATIONS")] Nation = 1 << 18,
        [Description("GAMES")] Game = 1 << 19,

        /// <summary>
        /// ReadOnly has its own bit above the categories, so it can be set together with any of
        /// them.
        /// </summary>
        [Description("READ-ONLY")] ReadOnly = 1 << 20
    }

    public enum DriverStatus
    {
        /// <summary>
        /// The member is Primary while its display text is Permanent.
        /// </summary>
        [Description("Permanent")]
        Primary,

        [Description("Reserve")]
        Reserve,

        [Description("No seat")]
        NoSeat
    }

    public enum GameSeries
    {
        F1, AssetoCorsa, Other
    }

    public enum GameType
    {
        Other,
        F12020,
        F12021,
        F12022,
        AssettoCorsa,
        AssettoCorsaCompetezione,
        Iracing,
        RaceRoom,
        Rfactor,
        Rfactor2,
        /// <summary>
        /// Added last, so F12023 is 10 while F12022 is 3.
        /// </summary>
        F12023
    }

    public enum PenaltyActionStatus
    {
        Ready,
        Failed,
        Cancelled,
        Applied
    }

    /// <summary>
    /// Members name the window that is looked back over, measured in races, events, seasons, days
    /// or years, either league-wide or per driver.
    /// </summary>
    public enum PenaltyBackwardZone
    {
        [Description("Indefinite")]
        Indefinite,

        [Description("Last race")]
        LastRace,

        [Description("Last races")]
        LastRaces,

        [Description("Driver's last race")]
        DriverLastRace,

        [Description("Driver's last races")]
        DriverLastRaces,

        [Description("Last event")]
        LastEvent,

        [Description("Last events")]
        LastEvents,

        [Description("Driver's last event")]
        DriverLastEvent,

        [Description("Driver's last events")]
        DriverLastEvents,

        [Description("Current season")]
        CurrentSeason,

        [Description("Current seasons (area)")]
        CurrentAreaSeasons,

        [Description("Days")]
        Days,

        [Description("Years")]
        Years,
    }
}
