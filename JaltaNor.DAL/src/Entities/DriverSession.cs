using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

/// <summary>
/// Positions are from 1 to Max Grid size and we are not allowing same position as another Driver!
/// If Status is something different than Valid, then this this position is like filler or no position at all
/// To track (Learn about) these statuses and what to do with them.
/// </summary>
public class DriverSession : Entity
{
    public int SessionResultId { get; set; }

    /// <summary>
    /// Position is the finishing order on track. ClassificationPosition is the order after
    /// penalties, so the two can differ, for example 16 and 1.
    /// </summary>
    public int Position { get; set; }
    /// <summary>
    /// Yes, there will be 2 positions
    /// One will be the position in race and second one the position of classification
    /// for example if driver is D16 in race, and D1 from post race penalty, the Classification Position should be 1 and Race Driver Session Position 16
    /// </summary>
    public int ClassificationPosition { get; set; }

    /// <summary>
    /// Link to get rest informations
    /// If null it could be recognized as valid if LiveId not null
    ///  (Note) if success to get this Driver in processed change, then next time update this DriverDetails, otherwise just leave it as here DriverNameIngame
    /// </summary>
    public int? DriverId { get; set; }
    public Driver Driver { get; set; }

    /// <summary>
    /// DriverName and TeamName are copied as text beside the nullable DriverId and TeamId. They
    /// still show something when no Driver or Team row is linked.
    /// </summary>
    public string DriverName { get; set; }

    public int? TeamId { get; set; }
    public Team Team { get; set; }

    public int? CarId { get; set; }
    public Car Car { get; set; }

    public string TeamName { get; set; }

    public DriverStatus SeatType { get; set; }

    /// <summary>
    /// Status decides whether Position counts as a real place. Per the class summary, any status
    /// other than Valid makes it a filler.
    /// </summary>
    public DriverSessionStatus Status { get; set; }

    #region Session Details
    /// <summary>
    /// If equal to 0 it means that there are no time, so this Session didn;t provide any time for position like this 
    /// </summary>
    public long TimeInt { get; set; }
    /// <summary>
    /// If equal to 0 there is no gap, may means P1
    /// </summary>
    public long GapInt { get; set; }
    /// <summary>
    /// Value like this Soft21:17;Hard51:10 (Known as string)
    /// </summary>
    public string StintsRaw { get; set; }

    /// <summary>
    /// Draw As some null indicator for this property
    /// if equal to it then assume there is no stint at all
    /// </summary>
    public long FastestLapTimeInt { get; set; }
    /// <summary>
    /// If there are no tyres then null
    /// </summary>
    public TyresType? FastestLapTyres { get; set; }
    /// <summary>
    /// If less than 1 then there are no Lap at all
    /// </summary>
    public int FastestLapNumLap { get; set; }

    /// <summary>
    /// Flags from CalculateAndSetBadges() ReadAndStep_ProcessDrivers
    /// </summary>
    public byte FastestLapValidFlags { get; set; }

    /// <summary>
    /// In-game and steward penalties are kept in separate fields, so the source of each penalty
    /// stays visible. Summing them is left to the consumer.
    /// </summary>
    public int PenaltySecsIngame { get; set; }
    public int PenaltyPosIngame { get; set; }
    public int PenaltySecsStewards { get; set; }
    public int PenaltyPosStewards { get; set; }
    public int PenaltyPoints { get; set; }
    /// <summary>
    /// These are the points as stored for this entry, independent of the PointAction rules.
    /// </summary>
    public int DriverPointsRaw { get; set; }
    public int TeamPointsRaw { get; set; }
    /// <summary>
    /// If this session is started from Live Data, and will be saved to db
    /// Let's say when Season is active and In progress
    /// </summary>
    public bool IsLiveSource { get; set; }
    /// <summary>
    /// If null and IsLiveSource is true then this item has already been saved
    /// and this property means LiveId
    /// Id property (from Entity class) is not good candidate for this so then this is use specific for this.
    /// </summary>
    public int? LiveId { get; set; }

    public string StaffComment { get; set; }
    public string DriverComment { get; set; }
    #endregion

    #region just display info - no need for any action with this informations
    /// <summary>
    /// Display-only values copied from the game. They are plain ints, so a missing value reads as 0
    /// rather than null.
    /// </summary>
    public int RaceNumber { get; set; }
    public int NationalityIngameId { get; set; }

    /// <summary>
    /// Display only 
    /// If DriverId recognized we don't update this as DisplayOnlyObject
    /// </summary>
    public string DriverNameIngame { get; set; }
    #endregion

    #region When Driver is DNF this will be some explanation about that event
    /// <summary>
    /// DnfReasonRaw is an opaque byte blob. DnfDescription holds the readable explanation.
    /// </summary>
    public byte[] DnfReasonRaw { get; set; }
    public string DnfDescription { get; set; }
    #endregion

    #region Display only info - but they are important for progression
    /// <summary>
    /// GridPosition is the starting slot. Together with Position it gives places gained or lost.
    /// </summary>
    public int LapsCount { get; set; }
    public int GridPosition { get; set; }
    public int PitsCount { get; set; }

    /// <summary>
    /// Value like this {DriverNum}:1{DriverNameIngame}{NatId}^{RaceNum}?{Rid} 
    ///                                    <be name for this driver>:<not important DriverNum>{RaceNumString}{NameIngame}{NatId if -1 then skipped}^<RaceNumber>?{Rid = DriverNumberId} 
    /// </summary>
    public byte[] DriverSessionsDetailsRaw { get; set; }

    /// <summary>
    /// Value like this 1:19os95wf8n20200518223629p|NonRecognized|20200518223634pn:2 
    /// <1Master>:<LocalId><MasterId><SessionDetailsJsonInBase64Form><NonValue>:<PendingForActionInt>  works for now version 1.
    /// </summary>
    public byte[] WeakReferencesRaw { get; set; }

    /// <summary>
    /// Value like this 1:93 
    /// <1Master>:A;B;C;D....Z  each char represent id when user must act!
    /// </summary>
    public byte[] PenaltyItemsRaw { get; set; }
    #endregion
}
