using JaltaNor.FlexRenderer.Models.Base;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    /// <summary>
    /// Session data, the "Session" data object of a layout.
    /// </summary>
    public class SessionRenderObject : RenderObject
    {
    }

    /// <summary>
    /// Event data, the "Event" data object and an item of EventsSeasonRenderObject.Events.
    /// </summary>
    public class EventRenderObject : RenderObject
    {
    }

    /// <summary>
    /// Season data, the "Season" data object.
    /// </summary>
    public class SeasonRenderObject : RenderObject
    {
    }

    /// <summary>
    /// A season's standings, the "Standings" data object.
    /// </summary>
    public class StandingsSeasonRenderObject : RenderObject
    {
    }

    /// <summary>
    /// One seat of a lineup, an item of LineupsSeasonRenderObject.Lineups.
    /// </summary>
    public class LineupRenderObject : RenderObject
    {
    }

    public class TeamRenderObject : RenderObject
    {
    }

    /// <summary>
    /// A driver in one session, the "DriverInfo" data object.
    /// </summary>
    public class DriverSessionRenderInfo : RenderObject
    {
    }

    /// <summary>
    /// A driver, the "DriverInfo" data object.
    /// </summary>
    public class DriverRenderInfo : RenderObject
    {
    }
}

namespace JaltaNor.FlexRenderer.Models.RenderObjects.Penalties
{
    /// <summary>
    /// One penalty, the "Penalty" data object and an item of the penalty hosts.
    /// </summary>
    public class PenaltyItemRenderObject : RenderObject
    {
    }

    /// <summary>
    /// One driver's penalties over a season.
    /// </summary>
    public class DriverPenaltiesSeasonRenderObject : RenderObject
    {
    }
}

namespace JaltaNor.FlexRenderer.Models.RenderObjects.Statistcs
{
    /// <summary>
    /// Statistics tables, the "Statistics" data object.
    /// </summary>
    public class StatisticsHost : RenderObject
    {
    }
}
