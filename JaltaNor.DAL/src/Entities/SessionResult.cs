/*
 * One recorded session of an event: session kind and position, date and status, the fastest-lap,
 * driver-of-the-day and best-moment drivers, live-capture details, game metadata and weather data.
 */
using System;
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities
{
    public class SessionResult : Entity
    {
        public int? EventId { get; set; }

        public int? TrackId { get; set; }
        
        public SessionType SessionType { get; set; }
        public RaceType RaceType { get; set; }
        public QualificationType QualType { get; set; }
        public int SessionPosition { get; set; }

        public DateTime Date { get; set; }
        public SessionStatus SessionStatus { get; set; }
        public CompletedStatus SavedCompletedStatus { get; set; }

        public bool IsSkip { get; set; }

        /// <summary>
        /// Each award keeps both a nullable driver link and a plain name, so the name remains when
        /// no driver row is linked; the Restrict delete rule also blocks deleting a driver still
        /// referenced here.
        /// </summary>
        public int? FastestLapDriverId { get; set; }
        public Driver FastestLapDriver { get; set; }
        public string FastestLapDriverName { get; set; }
        public long FastestLapTimeInt { get; set; }
        public int FastestLapNumLap { get; set; }
        public byte FastestLapValidFlags { get; set; }

        public int? DriverDayDriverId { get; set; }
        public Driver DriverDayDriver { get; set; }
        public string DriverDayDriverName { get; set; }

        public int? BestMomentDriverId { get; set; }
        public Driver BestMomentDriver { get; set; }
        public string BestMomentDriverName { get; set; }

        public ulong LiveId { get; set; }
        public DateTime LiveStartDate { get; set; }
        public DateTime LiveEndDate { get; set; }
        public bool IsLiveSource { get; set; }
        public bool IsLiveData { get; set; }
        public bool IsLiveFullRecord { get; set; }
        public int LiveRecordPercent { get; set; }
        public string LiveUserName { get; set; }

        /// <summary>
        /// EventId, TrackId and this id have no navigation properties, so by convention EF Core
        /// maps them as plain columns rather than foreign keys, and the Restrict rule does not
        /// apply to them.
        /// </summary>
        public int? MovedTargetSessionId { get; set; }

        public bool IsSingleplayerMode { get; set; }
        public ChampionshipType ChampionshipType { get; set; }
        public GameType GameType { get; set; }

        // UDP data
        public WeatherType WeatherType { get; set; }
        public int AirTemperature { get; set; }
        public int TrackTemperature { get; set; }
        public int TotalLaps { get; set; }
        public TimeSpan SessionDuration { get; set; }
        
        /// <summary>
        /// An opaque byte payload that this class does not interpret.
        /// </summary>
        public byte[] SessionDetailsRaw { get; set; }

        public QualificationType QualificationType { get; set; }
    }
}
