/*
 * Season configuration: its championship, category, timing, session counts and types, grid and
 * seat sizes, standings display rules, reserve handling, penalty system and colours, with some
 * data held as raw byte arrays.
 */
using System.Text.Json.Serialization;
using JaltaNor.DAL.Entities.Base;
using JaltaNor.DAL.ExternalData;
using JaltaNor.SharedLibrary;

namespace JaltaNor.DAL.Entities
{
    public class Season : Entity
    {
        public string Name { get; set; }
        public string FullName { get; set; }

        public int? ChampionshipId { get; set; }
        public Championship Championship { get; set; }

        /// <summary>
        /// Only a single category id is mapped as a column; the extra category data in
        /// LeagueCategoriesRaw is left out of JSON output.
        /// </summary>
        public int? LeagueCategoryId { get; set; }

        [JsonIgnore]
        public byte[] LeagueCategoriesRaw { get; set; }
        
        public TimeZoneUser TimeOffsetType { get; set; }
        public int DaysBetweenEvents { get; set; }
        public int Priority { get; set; }
        public bool IsArchive { get; set; }

        public int QualsCount { get; set; }
        public int RacesCount { get; set; }
        public int PracticesCount { get; set; }

        public RaceType RaceType1 { get; set; }
        public RaceType RaceType2 { get; set; }
        public RaceType RaceType3 { get; set; }

        public QualificationType QualType1 { get; set; }
        public QualificationType QualType2 { get; set; }
        public QualificationType QualType3 { get; set; }

        public int GridSize { get; set; }
        public int SeatsPerTeam { get; set; }
        public int SeatsReserve { get; set; }

        public bool IsSeparateReservesAtStandings { get; set; }
        public bool IsStandingsShowAllLineups { get; set; }
        public bool IsStandingsShowReserves { get; set; }
        public bool IsStandingsShowArchiveDrivers { get; set; }

        public bool IsShowTimesInsteadGapInQual { get; set; }
        public int LimitNumberDriversOnStandings { get; set; }
        /// <summary>
        /// Counts of worst events left out for each driver and each team, with a separate
        /// percentage value controlling when this begins.
        /// </summary>
        public int IgnoreWorstEventsEachDriver { get; set; }
        public int IgnoreWorstEventsEachTeam { get; set; }
        public int StartIgnoreWorstEventsAfterPercent { get; set; }

        public bool IsDnfDriversCanBeClassified { get; set; }

        public bool IsReserveBringTeamPoints { get; set; }
        public bool IsExcludeReservesFromClassification { get; set; }
        public ReserveProcessingMode ReserveProcessingMode { get; set; }

        public LineupsBasedType LineupsBasedType { get; set; }

        // penalty actions
        public int? PenaltySystemId { get; set; }
        /// <summary>
        /// The id is nullable, so a season may have no penalty system; under the context's Restrict
        /// delete rule, a penalty system still linked from a season cannot be deleted.
        /// </summary>
        public PenaltySystem PenaltySystem { get; set; }
        
        /// <summary>
        /// Stored as opaque bytes; this class does not interpret them.
        /// </summary>
        public byte[] DriverPointsSpecialRaw { get; set; }
        
        public byte[] TeamPointsSpecialRaw { get; set; }

        /// <summary>
        /// Serialized under the JSON name Color through ColorIntJsonConverter rather than as a
        /// plain integer; SecondaryColorRaw follows the same pattern.
        /// </summary>
        [JsonPropertyName("Color")]
        [JsonConverter(typeof(ColorIntJsonConverter))]
        public int ColorRaw { get; set; }

        [JsonPropertyName("SecondaryColor")]
        [JsonConverter(typeof(ColorIntJsonConverter))]
        public int SecondaryColorRaw { get; set; }
    }
}
