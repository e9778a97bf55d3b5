using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Represent Set of PenaltyOffense,
///Ily something that game's detect as penalty reason in view box
/// </summary>
public class PenaltySystem : Entity
{
    public string Name { get; set; }

    /// <summary>
    /// There are three optional drop-policy slots. Each one uses a type, a value and a drop value
    /// together, and a slot with a null type reads as unused.
    /// </summary>
    public PenaltyPointsDropPolicy? DropPolicyType1 { get; set; }
    public int? DropPolicyValue1 { get; set; }
    public int? DropPolicyDropValue1 { get; set; }

    public PenaltyPointsDropPolicy? DropPolicyType2 { get; set; }
    public int? DropPolicyValue2 { get; set; }
    public int? DropPolicyDropValue2 { get; set; }

    public PenaltyPointsDropPolicy? DropPolicyType3 { get; set; }
    public int? DropPolicyValue3 { get; set; }
    public int? DropPolicyDropValue3 { get; set; }

    /// <summary>
    /// If Not Defined, so it is disabled,
    /// if for example it is equals 5, it means that every 5 warnings one penalty points will be assigned
    /// </summary>
    public int? ApplyPenaltyPointsAfterWarningsReached { get; set; }

    /// <summary>
    /// So it means that if 15 points will be cumulated till the end of season
    /// then immediately throw this event with 5 penalty points
    /// 
    /// Calculate sum of penalty points for next event:
    ///  and if this is equals 5, then 5 penalty points will be assigned as additional point on each event
    /// (Note) If IsRemovedWarningsWhenPenaltyPointsWasRemoved on, then without 
    /// penalty points there are no effect for that so sum will be eqauls 0
    /// </summary>
    public int? SumOfPenaltyPointsApplyingAfterWarnings { get; set; }
    /// <summary>
    /// When set, removing penalty points also removes the warnings behind them.
    /// </summary>
    public bool IsRemoveWarningsWhenPenaltyPointsWasRemoved { get; set; }

    /// <summary>
    /// Area what means, from which season will warnings and  points be counted
    /// </summary>
    public PenaltySeasonsArea PenaltyPointsArea { get; set; }

    /// <summary>
    /// Area what means, from which season will warnings and  points be counted
    /// </summary>
    public PenaltySeasonsArea WarningsArea { get; set; }

    /// <summary>
    /// Area what means, from which season will penalty actions be counted
    /// </summary>
    public PenaltySeasonsArea PenaltyActionsArea { get; set; }

    /// <summary>
    /// Usually valid for RallyGoogles where there is championship every month,
    /// and so we skip for penality points area counting of archive previous championships
    /// which are in total in another one championship
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<todo/skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyPointsArea { get; set; }
    /// <summary>
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyPointsArea { get; set; }

    /// <summary>
    /// Usually valid for RallyGoogles where there is championship every month,
    /// and so we skip for penality points area counting of archive previous championships
    /// which are in total in another one championship
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<todo/skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsBeforeStartCurrentForWarningsArea { get; set; }
    /// <summary>
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsAfterStartCurrentForWarningsArea { get; set; }

    /// <summary>
    /// Usually valid for RallyGoogles where there is championship every month,
    /// and so we skip for penality actions area counting of archive previous championships
    /// which are in total in another one championship
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<todo/skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyActionsArea { get; set; }
    /// <summary>
    /// example if this is current and true then if started, so this championships will be skipped:
    /// |<skipped>| <current> |<skipped>| if false there is no skipping
    /// </summary>
    public bool IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyActionsArea { get; set; }

    /// <summary>
    /// Archived seasons and archived drivers are controlled separately. One can be excluded without
    /// the other.
    /// </summary>
    public bool IsExcludeArchiveSeasonsFromArea { get; set; }
    public bool IsExcludeArchiveDriversFromProcessing { get; set; }

    /// <summary>
    /// example if you are adding penalty for current S3 then it should be also from same Game as S2 etc
    /// </summary>
    public bool IsRequireOtherSeasonsHaveSameArea { get; set; }

    public bool IsIncludeAllDriversFromOtherSeasonsArea { get; set; }

    /// <summary>
    /// if UserAssignWarningsToSeasonForInvalidation is true
    /// then will be displayed one popup for adding where user could choose season
    /// for removing warnings, and if not chosen then there is no warnings for this driver
    /// </summary>
    public bool IsUserChooseSeasonForPenaltyAction { get; set; }

    /// <summary>
    /// Positive versions
    /// </summary>
    public bool IsAutoCancelPenaltyActionAfterRemoving { get; set; }

    /// <summary>
    /// These three flags widen the driver-session history used for actions. All are off by default.
    /// </summary>
    public bool IsIncludeMinorRacesForActionsDriverSessionHistory { get; set; }
    public bool IsIncludeNonChampSessionsForActionsDriverSessionHistory { get; set; }
    public bool IsIncludeSafetyRacesForActionsDriverSessionHistory { get; set; }

    /// <summary>
    /// These filters limit which later seasons future actions may land in.
    /// </summary>
    public bool IsExcludeSeasonsWhereDriverIsNotLineupsForFutureActions { get; set; }
    public bool IsExcludeSeasonsWhereDriverIsNotPrimaryLineupsForFutureActions { get; set; } //Lineups / Reserve, Stewards, Commentators
    public bool IsExcludeSeasonsStartedAfterOriginSeasonWasCompletedForFutureActions { get; set; }

    /// <summary>
    /// When set, manual future actions are marked applied without user input.
    /// </summary>
    public bool IsAutoSetAsAppliedManualFutureActions { get; set; }

    public bool IsConfirmFromUserWhenPenaltyActionRaised { get; set; }

    //All Future options
    public bool IsNotifyUserWhenFutureActionApplyForDriverSession { get; set; }
    /// <summary>
    /// Confirmation, silent mode and disabling are separate switches for live sessions. Their
    /// combination decides the behaviour.
    /// </summary>
    public bool IsConfirmFromUserWhenFutureActionApplyForDriverSession { get; set; }
    public bool IsEnableSilentModeWhenFutureActionApplyForLiveDriverSession { get; set; }
    public bool IsDisableProcessingFutureActionForLiveDriverSession { get; set; }


    /// <summary>
    /// for now connect with PenaltyAction only
    /// </summary>
    public bool IsApplyAllChainOfThresholds { get; set; }

    /// <summary>
    /// Really Strange Option
    /// </summary>
    public bool IsApplyMultiplierForRepeatedPenalty { get; set; }

    /// <summary>
    /// Zone who will be used to calculate penalty Backward Zone
    /// </summary>
    public PenaltyBackwardZone? PenaltyBackwardZone { get; set; }
    /// <summary>
    /// If PenaltyBackwardZone is some kind with number, then value must be defined
    /// and there are no any value already defined
    /// </summary>
    public int? PenaltyBackwardZoneValue { get; set; }

    /// <summary>
    /// valid value starting with 1
    /// </summary>
    public int? PenaltyMultiplier { get; set; }
    /// <summary>
    /// valid value starting with 1
    /// </summary>
    public int? PenaltyProgressiveMultiplier { get; set; }

    /// <summary>
    /// If true then it means that will be used DefaultPenaltyOffenses property specifically for this PenaltySystem
    /// And if you wants to use more save ways of code flow and some more logic,
    /// please first set this true then for each sim such as Assetto Setup default offenses by using First three buttons for paste manager ,...
    /// </summary>
    public bool IsAutoSaveOffenses { get; set; }

    /// <summary>
    /// Define for which it's valid to use this system (possible to choice clean lap after session)
    /// </summary>
    public CleanSessionDefinition CleanSessionDefinition { get; set; }
    
    /// <summary>
    /// If User choosing to remove all active warnings when some threshold was reached
    /// Then front should set any Warnings as applied
    /// Warnings will not be added but will be stopped.. (They aren't dangerous anymore!)
    /// <para>But what if you want intentionally to get 3 times 2 penalty points and 4-th one with for example penalty position etc
    /// Then these 3 must be asserted in one penalty action and that 4-th item must be Action which apply directly
    /// Probably this could be avoided by removing warnings IsRemoveWarningsWhenPenaltyPointsWasRemoved instead of applying them!
    /// So the main driver from this is if you are planning to cut of warnings, you should use this one</para>
    /// <para>Another thought about this one, for example you need to have 3,5,6,7 warnings etc as threshold until some happen
    /// Then it's good to prioritize to have wider penalties options</para>
    /// </summary>
    public bool IsSetAsAppliedAllWarningsWhenLimitWasReached { get; set; }
}
