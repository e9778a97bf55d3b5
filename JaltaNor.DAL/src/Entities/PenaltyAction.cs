/*
 * One action that comes from a penalty item, with its type, value, status, optional target and the
 * time it was processed.
 */
using JaltaNor.DAL.Entities.Base;
using System;

namespace JaltaNor.DAL.Entities;

public class PenaltyAction : Entity
{
    public int PenaltyItemId { get; set; }
    public PenaltyItem PenaltyItem { get; set; }

    public PenaltyActionType Type { get; set; }
    public int Value { get; set; }

    public PenaltyActionStatus Status { get; set; }

    /// <summary>
    /// Both targets are nullable, so an action may point at a driver session, a season, both, or
    /// neither.
    /// </summary>
    public int? TargetDriverSessionId { get; set; }
    public int? TargetSeasonId { get; set; }

    public DateTime? ProcessedDate { get; set; }
}
