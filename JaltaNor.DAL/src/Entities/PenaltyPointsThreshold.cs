/*
 * A rule in a penalty system: when penalty points reach Value, the main action applies, and an
 * additional one may apply too.
 */
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Define rules for auto penalties actions
/// </summary>
public class PenaltyPointsThreshold : Entity
{
    public int PenaltySystemId { get; set; }
    public PenaltySystem PenaltySystem { get; set; }

    public int Value { get; set; }

    /// <summary>
    /// PenaltyTypeValue gives the amount for Type, and AdditionalPenaltyTypeValue gives it for
    /// AdditionalType.
    /// </summary>
    public PenaltyActionType Type { get; set; }
    public int PenaltyTypeValue { get; set; }

    public PenaltyActionType AdditionalType { get; set; }
    public int AdditionalPenaltyTypeValue { get; set; }

    public bool IsAutoApplying { get; set; }

    /// <summary>
    /// A flag that marks the threshold as clearing the driver's penalty points.
    /// </summary>
    public bool IsClearPenaltyPoints { get; set; }

    public string Description { get; set; }
}
