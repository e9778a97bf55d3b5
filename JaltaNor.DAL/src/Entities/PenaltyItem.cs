using JaltaNor.DAL.Entities.Base;
using System;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Represent Penalty To The Driver In Race Session
/// </summary>
public class PenaltyItem : Entity
{
    /// <summary>
    /// DriverId is the only required link. Season, session, team, car and the other references may
    /// all be null.
    /// </summary>
    public int DriverId { get; set; }
    public Driver Driver { get; set; }

    /// <summary>
    /// Id from Json SessionDetails (like this : 1:93), but it doesn't matter currently
    /// will be probably removed in future
    /// </summary>
    public string PenaltyId { get; set; }

    public int? IssuerId { get; set; }
    public Driver Issuer { get; set; }
    /// <summary>
    /// Narrator, for example, if it is Streamer that initialize (Submit) this penalty
    /// </summary>
    public int? SubmitterId { get; set; }
    public Driver Submitter { get; set; }

    public int? TeamId { get; set; }
    public Team Team { get; set; }

    public int? CarId { get; set; }
    public Car Car { get; set; }

    public int? SeasonId { get; set; }
    public Season Season { get; set; }

    public int? SessionResultId { get; set; }
    public SessionResult SessionResult { get; set; }

    public int? DriverSessionId { get; set; }
    public DriverSession DriverSession { get; set; }

    /// <summary>
    /// These amounts are copied onto the item, not read from PenaltyOffense. They can therefore
    /// differ from the offense's current values.
    /// </summary>
    public int PenaltyPoints { get; set; }
    public int PenaltySeconds { get; set; }
    public int PenaltyPositions { get; set; }
    public int PenaltyWarnings { get; set; }
    /// <summary>
    /// IsNoPunishment and IsCancelled are independent flags. Both can be set at once.
    /// </summary>
    public bool IsNoPunishment { get; set; }
    public bool IsCancelled { get; set; }

    /// <summary>
    /// This raw byte list of involved drivers is not a relation, so EF Core cannot join on it.
    /// </summary>
    public byte[] DriversInvolvedRaw { get; set; }

    /// <summary>
    /// Penalty From Rule Key
    /// </summary>
    public int? PenaltyOffenseId { get; set; }
    /// <summary>
    /// Penalty From Rule Value
    /// </summary>
    public PenaltyOffense PenaltyOffense { get; set; }
    /// <summary>
    /// Offense text is stored beside PenaltyOffenseId, so the item keeps readable text even when no
    /// offense is linked.
    /// </summary>
    public string Offense { get; set; }
    /// <summary>
    /// Normal Offense text for Display
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// Play-by-play text for Display
    /// </summary>
    public string Verdict { get; set; }

    /// <summary>
    /// Lap and Turn are strings, not numbers, so they can hold free text.
    /// </summary>
    public string Lap { get; set; }
    public string Turn { get; set; }
    public DateTime? Date { get; set; }

    /// <summary>
    /// To distinguish where this value come from
    /// </summary>
    public bool IsCreatedByUser { get; set; }

    /// <summary>
    /// WarningsAppliedCount and IsPenaltyPointsApplied record what has already been applied. This
    /// avoids counting the same item twice.
    /// </summary>
    public int WarningsAppliedCount { get; set; }
    public bool IsPenaltyPointsApplied { get; set; }

    /// <summary>
    /// If this penalty item is created be previous one
    /// example of this if previous penalty item reach more warnings,
    /// then define this integer property to represent which repeated count are we at now
    /// </summary>
    public int? SameOffenseRepeatedCount { get; set; }
    public bool IsDisqualified { get; set; }

    /// <summary>
    /// If this penalty item is created be previous one
    /// it will store from where is it created
    /// </summary>
    public int? SourcePenaltyItemId { get; set; }
    /// <summary>
    /// If this penalty item is created be previous one
    /// it will store from where is it created (Base on)
    /// </summary>
    public int? SourcePenaltyActionId { get; set; }
    /// <summary>
    /// If this penalty item is created be previous one
    /// it will store from where is it created (Base on)
    /// </summary>
    public int? SourcePenaltyThresholdId { get; set; }

    public bool IsWarningsApplied { get; set; }

    /// <summary>
    /// If PenaltyAction automatically created then value appear here
    /// </summary>
    public PenaltyActionType? PenaltyActionType { get; set; }
    /// <summary>
    /// This value goes with PenaltyActionType. Both are null when no action was created
    /// automatically.
    /// </summary>
    public int? PenaltyActionValue { get; set; }
    /// <summary>
    /// Null if action is not possible to link with Season by IsPenaltyActionApplyWhenCurrent
    /// False if can't be applied for now
    /// True if applied
    /// </summary>
    public bool? IsPenaltyActionApplied { get; set; }
    /// <summary>
    /// If PenaltyAction automatically created then value appear here
    /// </summary>
    public int? DriverSessionActionAppliedId { get; set; }
    public DriverSession DriverSessionActionApplied { get; set; }
    /// <summary>
    /// You can have P from PW from A1 from X which is result from Y from Zd
    /// So the source is A1 if we scroll like this P - PW - A1 - X - Y - Zd
    /// So Zd is SourcePenaltyItem
    /// </summary>
    public int? PenaltyActionSourcePenaltyItemId { get; set; }
    /// <summary>
    /// You can have P from PW from A1 from X which is result from Y from Zd
    /// So the source is A1, and the session is Zd if we scroll like this P - PW - A1 - X - Y - Zd
    /// </summary>
    public int? PenaltyActionSourceDriverSessionId { get; set; }
}
