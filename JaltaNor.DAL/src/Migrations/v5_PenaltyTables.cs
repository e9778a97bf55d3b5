/*
 * Replaces the four penalty tables of a SQLite database with a new column layout in Up and
 * restores the previous layout in Down, without copying any rows in either direction. Both
 * directions follow the same sequence: drop PenaltyItems, PenaltyPointsThresholds, PenaltyOffenses
 * and PenaltySystems in that order, create them again in reverse order, then add one index per
 * foreign-key column. Dropping in this order removes every table that holds a foreign key into
 * another of the four before the table it points at. Creating in reverse order makes each
 * referenced table exist before the table that points at it. Cars, Drivers, DriverSessions,
 * Seasons, SessionResults and Teams are referenced by PenaltyItems but are never dropped or
 * altered here.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using JaltaNor.DAL.Context;

#nullable disable

namespace JaltaNor.DAL.Migrations
{
    /// <summary>
    /// Brings the four penalty tables that v4_Penalties creates in an older shape to the shape of
    /// LeagueDb's model: they are dropped, children first, and created as the model has them. The
    /// foreign keys of Championships, Seasons and PenaltyActions name these tables and hold again
    /// once they are created, since SQLite resolves them by table name.
    /// </summary>
    [DbContext(typeof(LeagueDb))]
    [Migration("20230301000000_v5_PenaltyTables")]
    public partial class v5_PenaltyTables : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // PenaltyItems is dropped first because it holds a foreign key (PenaltyOffenseId) into
            // PenaltyOffenses, and none of the other three tables points at it. Every row it holds
            // is discarded here, because Up copies nothing out before the drop.
            migrationBuilder.DropTable(
                name: "PenaltyItems");

            // PenaltyPointsThresholds references only PenaltySystems, so it could go before or
            // after PenaltyOffenses. What matters is that both are gone before PenaltySystems is
            // dropped.
            migrationBuilder.DropTable(
                name: "PenaltyPointsThresholds");

            // PenaltyOffenses must go after PenaltyItems, whose PenaltyOffenseId names it, and
            // before PenaltySystems, which its own PenaltySystemId names.
            migrationBuilder.DropTable(
                name: "PenaltyOffenses");

            // Dropped last among the four, because PenaltyOffenses and PenaltyPointsThresholds
            // both held a PenaltySystemId into it until the drops above.
            migrationBuilder.DropTable(
                name: "PenaltySystems");

            // Created first because PenaltyOffenses and PenaltyPointsThresholds declare foreign
            // keys into it. Settings are flat columns. There are three nullable drop-policy slots,
            // each made of a type, a value and a drop value numbered 1 to 3, so any slot can be
            // left empty. The Is* flags are non-null bools that SQLite keeps as INTEGER 0 or 1.
            // The area columns and CleanSessionDefinition are non-null integers, while the
            // backward-zone and multiplier columns are nullable. No defaults are declared, so a
            // plain SQL insert must supply every non-null column.
            migrationBuilder.CreateTable(
                name: "PenaltySystems",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    DropPolicyType1 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyValue1 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyDropValue1 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyType2 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyValue2 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyDropValue2 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyType3 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyValue3 = table.Column<int>(type: "INTEGER", nullable: true),
                    DropPolicyDropValue3 = table.Column<int>(type: "INTEGER", nullable: true),
                    ApplyPenaltyPointsAfterWarningsReached = table.Column<int>(type: "INTEGER", nullable: true),
                    SumOfPenaltyPointsApplyingAfterWarnings = table.Column<int>(type: "INTEGER", nullable: true),
                    IsRemoveWarningsWhenPenaltyPointsWasRemoved = table.Column<bool>(type: "INTEGER", nullable: false),
                    PenaltyPointsArea = table.Column<int>(type: "INTEGER", nullable: false),
                    WarningsArea = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyActionsArea = table.Column<int>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyPointsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyPointsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsBeforeStartCurrentForWarningsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsAfterStartCurrentForWarningsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyActionsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyActionsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeArchiveSeasonsFromArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeArchiveDriversFromProcessing = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsRequireOtherSeasonsHaveSameArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsIncludeAllDriversFromOtherSeasonsArea = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsUserChooseSeasonForPenaltyAction = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsAutoCancelPenaltyActionAfterRemoving = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsIncludeMinorRacesForActionsDriverSessionHistory = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsIncludeNonChampSessionsForActionsDriverSessionHistory = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsIncludeSafetyRacesForActionsDriverSessionHistory = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeSeasonsWhereDriverIsNotLineupsForFutureActions = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeSeasonsWhereDriverIsNotPrimaryLineupsForFutureActions = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeSeasonsStartedAfterOriginSeasonWasCompletedForFutureActions = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsAutoSetAsAppliedManualFutureActions = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsConfirmFromUserWhenPenaltyActionRaised = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsNotifyUserWhenFutureActionApplyForDriverSession = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsConfirmFromUserWhenFutureActionApplyForDriverSession = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsEnableSilentModeWhenFutureActionApplyForLiveDriverSession = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDisableProcessingFutureActionForLiveDriverSession = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsApplyAllChainOfThresholds = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsApplyMultiplierForRepeatedPenalty = table.Column<bool>(type: "INTEGER", nullable: false),
                    PenaltyBackwardZone = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyBackwardZoneValue = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyMultiplier = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyProgressiveMultiplier = table.Column<int>(type: "INTEGER", nullable: true),
                    IsAutoSaveOffenses = table.Column<bool>(type: "INTEGER", nullable: false),
                    CleanSessionDefinition = table.Column<int>(type: "INTEGER", nullable: false),
                    IsSetAsAppliedAllWarningsWhenLimitWasReached = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the key. Together with the Sqlite:Autoincrement annotation it
                    // becomes INTEGER PRIMARY KEY AUTOINCREMENT, so SQLite assigns Id on insert
                    // and does not reissue the id of a deleted row. This table declares no foreign
                    // keys of its own.
                    table.PrimaryKey("PK_PenaltySystems", x => x.Id);
                });

            // Created after PenaltySystems, which it references, and before PenaltyItems, which
            // references it. The four penalty amounts (points, seconds, positions and warnings)
            // are non-null with no default, so an offense without a time penalty must store 0.
            // PenaltyActionType and PenaltyActionValue are a nullable pair. PenaltySystemId is
            // nullable in this layout, so an offense may belong to no system.
            migrationBuilder.CreateTable(
                name: "PenaltyOffenses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Position = table.Column<int>(type: "INTEGER", nullable: false),
                    Paragraph = table.Column<string>(type: "TEXT", nullable: true),
                    Offense = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltySeconds = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyPositions = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyWarnings = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDisqualification = table.Column<bool>(type: "INTEGER", nullable: false),
                    PenaltyActionType = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyActionValue = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltySystemId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on Id only. Nothing declared here makes Position or Paragraph
                    // unique, so two offenses of one system can share a position.
                    table.PrimaryKey("PK_PenaltyOffenses", x => x.Id);
                    // Restrict means that, while SQLite enforces foreign keys, a PenaltySystems
                    // row cannot be deleted as long as an offense names it. A null PenaltySystemId
                    // is never checked.
                    table.ForeignKey(
                        name: "FK_PenaltyOffenses_PenaltySystems_PenaltySystemId",
                        column: x => x.PenaltySystemId,
                        principalTable: "PenaltySystems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Needs only PenaltySystems to exist. Unlike the offenses table, PenaltySystemId is
            // non-null here, so every threshold must name a system id. Value, Type,
            // PenaltyTypeValue, AdditionalType and AdditionalPenaltyTypeValue are all non-null
            // integers, so a threshold without an additional penalty still stores numbers in both
            // Additional* columns. This layout has no SortOrder column, unlike the Down layout.
            migrationBuilder.CreateTable(
                name: "PenaltyPointsThresholds",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PenaltySystemId = table.Column<int>(type: "INTEGER", nullable: false),
                    Value = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyTypeValue = table.Column<int>(type: "INTEGER", nullable: false),
                    AdditionalType = table.Column<int>(type: "INTEGER", nullable: false),
                    AdditionalPenaltyTypeValue = table.Column<int>(type: "INTEGER", nullable: false),
                    IsAutoApplying = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsClearPenaltyPoints = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Single-column key on Id. No constraint stops two thresholds of one system
                    // from holding the same Value.
                    table.PrimaryKey("PK_PenaltyPointsThresholds", x => x.Id);
                    // Same Restrict rule as the offenses key: a PenaltySystems row still named by
                    // thresholds cannot be deleted while enforcement is on, so its thresholds have
                    // to be deleted first.
                    table.ForeignKey(
                        name: "FK_PenaltyPointsThresholds_PenaltySystems_PenaltySystemId",
                        column: x => x.PenaltySystemId,
                        principalTable: "PenaltySystems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Created last because it references PenaltyOffenses as well as six tables outside
            // this migration. DriverId is the only non-null reference, so every item belongs to a
            // driver. SeasonId, TeamId, CarId, both session columns, IssuerId and SubmitterId may
            // be null. IsPenaltyActionApplied is the one nullable flag, which gives it three
            // states: null, 0 and 1. Date is a DateTime, which the SQLite provider stores as TEXT.
            migrationBuilder.CreateTable(
                name: "PenaltyItems",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DriverId = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyId = table.Column<string>(type: "TEXT", nullable: true),
                    IssuerId = table.Column<int>(type: "INTEGER", nullable: true),
                    SubmitterId = table.Column<int>(type: "INTEGER", nullable: true),
                    TeamId = table.Column<int>(type: "INTEGER", nullable: true),
                    CarId = table.Column<int>(type: "INTEGER", nullable: true),
                    SeasonId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverSessionId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltySeconds = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyPositions = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyWarnings = table.Column<int>(type: "INTEGER", nullable: false),
                    IsNoPunishment = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsCancelled = table.Column<bool>(type: "INTEGER", nullable: false),
                    DriversInvolvedRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    PenaltyOffenseId = table.Column<int>(type: "INTEGER", nullable: true),
                    Offense = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Verdict = table.Column<string>(type: "TEXT", nullable: true),
                    Lap = table.Column<string>(type: "TEXT", nullable: true),
                    Turn = table.Column<string>(type: "TEXT", nullable: true),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsCreatedByUser = table.Column<bool>(type: "INTEGER", nullable: false),
                    WarningsAppliedCount = table.Column<int>(type: "INTEGER", nullable: false),
                    IsPenaltyPointsApplied = table.Column<bool>(type: "INTEGER", nullable: false),
                    SameOffenseRepeatedCount = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDisqualified = table.Column<bool>(type: "INTEGER", nullable: false),
                    SourcePenaltyItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    SourcePenaltyActionId = table.Column<int>(type: "INTEGER", nullable: true),
                    SourcePenaltyThresholdId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsWarningsApplied = table.Column<bool>(type: "INTEGER", nullable: false),
                    PenaltyActionType = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyActionValue = table.Column<int>(type: "INTEGER", nullable: true),
                    IsPenaltyActionApplied = table.Column<bool>(type: "INTEGER", nullable: true),
                    DriverSessionActionAppliedId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyActionSourcePenaltyItemId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyActionSourceDriverSessionId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on Id. Only the ten columns named in the foreign keys below are
                    // checked against other tables. SourcePenaltyItemId, SourcePenaltyActionId,
                    // SourcePenaltyThresholdId, PenaltyActionSourcePenaltyItemId and
                    // PenaltyActionSourceDriverSessionId have no constraint or index, so the
                    // database accepts any integer or null in them.
                    table.PrimaryKey("PK_PenaltyItems", x => x.Id);
                    // CarId is nullable: a null car is accepted unchecked. A non-null value must
                    // match a Cars.Id while enforcement is on, and a car that is still referenced
                    // cannot be deleted.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Cars_CarId",
                        column: x => x.CarId,
                        principalTable: "Cars",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // One of two separate links into DriverSessions. Each link needs its own
                    // constraint, and the FK_table_principal_column naming keeps the two names
                    // distinct.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_DriverSessions_DriverSessionActionAppliedId",
                        column: x => x.DriverSessionActionAppliedId,
                        principalTable: "DriverSessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // This second DriverSessions link is nullable independently of the first, so
                    // an item may name two different sessions, the same session twice, or none.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_DriverSessions_DriverSessionId",
                        column: x => x.DriverSessionId,
                        principalTable: "DriverSessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // DriverId is the non-null reference. A null value fails the NOT NULL rule in
                    // every case. An id with no matching Drivers row is rejected while foreign
                    // keys are enforced, and a driver who still has penalty items cannot be
                    // deleted.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Drivers_DriverId",
                        column: x => x.DriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // IssuerId is a second link into Drivers alongside DriverId. No constraint
                    // here keeps the two from holding the same driver id.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Drivers_IssuerId",
                        column: x => x.IssuerId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // SubmitterId is a third link into Drivers and exists only in Up's layout.
                    // Down's PenaltyItems has no such column, foreign key or index.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Drivers_SubmitterId",
                        column: x => x.SubmitterId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // This is the only foreign key between two of the four recreated tables. It is
                    // why PenaltyOffenses is created before this table and dropped after it. The
                    // item's own Offense text column is separate and is not tied to
                    // PenaltyOffenses by the database.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_PenaltyOffenses_PenaltyOffenseId",
                        column: x => x.PenaltyOffenseId,
                        principalTable: "PenaltyOffenses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // SeasonId is nullable in this layout, so items without a season are accepted.
                    // Down's layout makes it non-null.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Seasons_SeasonId",
                        column: x => x.SeasonId,
                        principalTable: "Seasons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // SessionResultId is checked against SessionResults only when it is set.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_SessionResults_SessionResultId",
                        column: x => x.SessionResultId,
                        principalTable: "SessionResults",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // TeamId is the tenth and last foreign key on PenaltyItems. Each of the ten
                    // referencing columns gets its own index below.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SQLite does not index foreign-key columns by itself. Without this index, deleting a
            // Cars row makes SQLite scan PenaltyItems to apply Restrict, and lookups by car also
            // scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_CarId",
                table: "PenaltyItems",
                column: "CarId");

            // A non-unique index, so one driver can have any number of items. It serves lookups by
            // driver and the Restrict check when a Drivers row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverId",
                table: "PenaltyItems",
                column: "DriverId");

            // The two DriverSessions columns get separate indexes, because an index on one column
            // cannot serve a search on the other.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverSessionActionAppliedId",
                table: "PenaltyItems",
                column: "DriverSessionActionAppliedId");

            // Serves lookups by DriverSessionId and the Restrict check made when a DriverSessions
            // row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverSessionId",
                table: "PenaltyItems",
                column: "DriverSessionId");

            // IssuerId points into Drivers as well, so deleting a driver checks it through this
            // index alongside the DriverId and SubmitterId indexes.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_IssuerId",
                table: "PenaltyItems",
                column: "IssuerId");

            // Used when a PenaltyOffenses row is deleted, to find items that still reference it.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_PenaltyOffenseId",
                table: "PenaltyItems",
                column: "PenaltyOffenseId");

            // Lets SQLite check Seasons deletions and filter items by season without a full scan.
            // Null SeasonId values are stored in the index too.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_SeasonId",
                table: "PenaltyItems",
                column: "SeasonId");

            // Same purpose for SessionResultId: deletions from SessionResults check Restrict
            // through it.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_SessionResultId",
                table: "PenaltyItems",
                column: "SessionResultId");

            // Present only in Up, matching the SubmitterId column and foreign key that exist only
            // in this layout.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_SubmitterId",
                table: "PenaltyItems",
                column: "SubmitterId");

            // Last PenaltyItems index, which completes one index for each of its ten foreign-key
            // columns.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_TeamId",
                table: "PenaltyItems",
                column: "TeamId");

            // The two child tables of PenaltySystems get the same treatment, so deleting a system
            // checks its offenses by index.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyOffenses_PenaltySystemId",
                table: "PenaltyOffenses",
                column: "PenaltySystemId");

            // Index for the thresholds' PenaltySystemId, the second table checked when a
            // PenaltySystems row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyPointsThresholds_PenaltySystemId",
                table: "PenaltyPointsThresholds",
                column: "PenaltySystemId");
        }

        /// <summary>
        /// Drops the model's penalty tables and creates them again as v4_Penalties left them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down uses the same child-first drop order as Up, because Up's layout has the same
            // references among the four tables. Everything stored under Up's layout is discarded
            // without being copied.
            migrationBuilder.DropTable(
                name: "PenaltyItems");

            // Thresholds reference only PenaltySystems, so dropping them here, before
            // PenaltySystems, is enough.
            migrationBuilder.DropTable(
                name: "PenaltyPointsThresholds");

            // Dropped after PenaltyItems, which referenced it, and before PenaltySystems, which it
            // referenced.
            migrationBuilder.DropTable(
                name: "PenaltyOffenses");

            // Last drop. After this, none of the four penalty tables exists until the creates
            // below run.
            migrationBuilder.DropTable(
                name: "PenaltySystems");

            // Previous layout of PenaltySystems, created first again because Down's offenses and
            // thresholds both reference it. It holds nullable limits and counters,
            // steward-notification flags, and four nullable notification-message id columns. None
            // of those id columns carries a foreign key here, so the database does not check them.
            migrationBuilder.CreateTable(
                name: "PenaltySystems",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    FalseStartNoStart = table.Column<int>(type: "INTEGER", nullable: true),
                    NoStart = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyReportFiles = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyPointsExpireAfterEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyPointsExpireAfterDays = table.Column<int>(type: "INTEGER", nullable: true),
                    MaxPenaltyPointsPerEvent = table.Column<int>(type: "INTEGER", nullable: true),
                    MaxPenaltyPointsPerSeason = table.Column<int>(type: "INTEGER", nullable: true),
                    TimeoutEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    BanEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    BlackFlagPenaltyPoints = table.Column<int>(type: "INTEGER", nullable: true),
                    FormationLapPenaltyPoints = table.Column<int>(type: "INTEGER", nullable: true),
                    StewardNotifyAfterEvent = table.Column<bool>(type: "INTEGER", nullable: false),
                    StewardNotifyAfterEventAfterMinutes = table.Column<int>(type: "INTEGER", nullable: false),
                    StewardNotifyAfterEventCc = table.Column<bool>(type: "INTEGER", nullable: false),
                    StewardNotifyAfterEventDisabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    StewardNotifyAfterEventGlobal = table.Column<bool>(type: "INTEGER", nullable: false),
                    StewardNotificationMessageId = table.Column<int>(type: "INTEGER", nullable: true),
                    StewardNotificationMessageFooterId = table.Column<int>(type: "INTEGER", nullable: true),
                    StewardNotificationMessageSubjectId = table.Column<int>(type: "INTEGER", nullable: true),
                    StewardNotificationHtmlMessageId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyPointsDisabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    ModifiedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    CreatedById = table.Column<int>(type: "INTEGER", nullable: false),
                    ModifiedById = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Same single-column Id key with AUTOINCREMENT as in Up's layout.
                    table.PrimaryKey("PK_PenaltySystems", x => x.Id);
                });

            // In this layout PenaltySystemId is non-null, so every offense must name a system.
            // TimeoutEvents, BanEvents and SortOrder are nullable, while the three penalty amounts
            // are non-null.
            migrationBuilder.CreateTable(
                name: "PenaltyOffenses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Offense = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    PenaltySystemId = table.Column<int>(type: "INTEGER", nullable: false),
                    TimePenaltySeconds = table.Column<int>(type: "INTEGER", nullable: false),
                    PositionPenalty = table.Column<int>(type: "INTEGER", nullable: false),
                    GridPenalty = table.Column<int>(type: "INTEGER", nullable: false),
                    TimeoutEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    BanEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    SortOrder = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    ModifiedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    CreatedById = table.Column<int>(type: "INTEGER", nullable: false),
                    ModifiedById = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is on Id only. SortOrder is neither unique nor required, so offenses
                    // can share a sort order or have none.
                    table.PrimaryKey("PK_PenaltyOffenses", x => x.Id);
                    // Same Restrict link into PenaltySystems as in Up, but on a non-null column,
                    // so every offense is always checked.
                    table.ForeignKey(
                        name: "FK_PenaltyOffenses_PenaltySystems_PenaltySystemId",
                        column: x => x.PenaltySystemId,
                        principalTable: "PenaltySystems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // This layout keeps a non-null SortOrder and has no CreatedById or ModifiedById
            // columns. Each of the other three tables in Down carries both of those columns.
            migrationBuilder.CreateTable(
                name: "PenaltyPointsThresholds",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    Timeout = table.Column<int>(type: "INTEGER", nullable: false),
                    Warning = table.Column<int>(type: "INTEGER", nullable: false),
                    Black = table.Column<int>(type: "INTEGER", nullable: false),
                    Ban = table.Column<int>(type: "INTEGER", nullable: false),
                    FormationLap = table.Column<int>(type: "INTEGER", nullable: false),
                    ResetPenaltyPoints = table.Column<bool>(type: "INTEGER", nullable: false),
                    NotifyDriver = table.Column<bool>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    ModifiedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    PenaltySystemId = table.Column<int>(type: "INTEGER", nullable: false),
                    SortOrder = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Key on Id. Nothing makes SortOrder or PenaltyPoints unique within a system.
                    table.PrimaryKey("PK_PenaltyPointsThresholds", x => x.Id);
                    // Non-null PenaltySystemId with Restrict: a threshold must name a system, and
                    // that system cannot be deleted while the threshold exists.
                    table.ForeignKey(
                        name: "FK_PenaltyPointsThresholds_PenaltySystems_PenaltySystemId",
                        column: x => x.PenaltySystemId,
                        principalTable: "PenaltySystems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SeasonId is the non-null reference here and DriverId is nullable, the reverse of
            // Up's layout. There is no SubmitterId column. Penalty amounts are stored as
            // TimePenaltySeconds, PositionPenalty and GridPenalty. Issued is a DateTime kept as
            // TEXT.
            migrationBuilder.CreateTable(
                name: "PenaltyItems",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SeasonId = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    IssuerId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverSessionActionAppliedId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyOffenseId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverSessionId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    TimePenaltySeconds = table.Column<int>(type: "INTEGER", nullable: false),
                    PositionPenalty = table.Column<int>(type: "INTEGER", nullable: false),
                    GridPenalty = table.Column<int>(type: "INTEGER", nullable: false),
                    TeamId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Issued = table.Column<DateTime>(type: "TEXT", nullable: true),
                    TimeoutStarted = table.Column<bool>(type: "INTEGER", nullable: false),
                    FormationLap = table.Column<bool>(type: "INTEGER", nullable: false),
                    NotificationEmailSent = table.Column<bool>(type: "INTEGER", nullable: false),
                    TimeoutEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    BanEvents = table.Column<int>(type: "INTEGER", nullable: true),
                    WarningEmailSent = table.Column<bool>(type: "INTEGER", nullable: true),
                    CarId = table.Column<int>(type: "INTEGER", nullable: true),
                    LapNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionTimeSeconds = table.Column<int>(type: "INTEGER", nullable: true),
                    Position = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    ModifiedTicks = table.Column<long>(type: "INTEGER", nullable: false),
                    CreatedById = table.Column<int>(type: "INTEGER", nullable: false),
                    ModifiedById = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Same AUTOINCREMENT key on Id as in Up's PenaltyItems.
                    table.PrimaryKey("PK_PenaltyItems", x => x.Id);
                    // CarId is nullable, as in Up, and is checked against Cars only when set.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Cars_CarId",
                        column: x => x.CarId,
                        principalTable: "Cars",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // DriverId is nullable in this layout, so an item may name no driver.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Drivers_DriverId",
                        column: x => x.DriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // IssuerId is the second link into Drivers. In this layout it is the only
                    // other one, since SubmitterId is absent.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Drivers_IssuerId",
                        column: x => x.IssuerId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Same pair of DriverSessions links as in Up, each with its own constraint
                    // name.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_DriverSessions_DriverSessionActionAppliedId",
                        column: x => x.DriverSessionActionAppliedId,
                        principalTable: "DriverSessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Nullable, and checked only when set.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_DriverSessions_DriverSessionId",
                        column: x => x.DriverSessionId,
                        principalTable: "DriverSessions",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Requires PenaltyOffenses to be created first, which the create order above
                    // ensures.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_PenaltyOffenses_PenaltyOffenseId",
                        column: x => x.PenaltyOffenseId,
                        principalTable: "PenaltyOffenses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Non-null in this layout: every item must name a season, and a season with
                    // items cannot be deleted while enforcement is on.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Seasons_SeasonId",
                        column: x => x.SeasonId,
                        principalTable: "Seasons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // SessionResultId stays nullable, as in Up.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_SessionResults_SessionResultId",
                        column: x => x.SessionResultId,
                        principalTable: "SessionResults",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // Ninth and last foreign key of this layout.
                    table.ForeignKey(
                        name: "FK_PenaltyItems_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Nine indexes follow, one per foreign-key column of this layout. There is none for
            // SubmitterId, because the column does not exist here.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_CarId",
                table: "PenaltyItems",
                column: "CarId");

            // Indexes the nullable DriverId; rows with a null DriverId are indexed too.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverId",
                table: "PenaltyItems",
                column: "DriverId");

            // Separate index for the applied-session link.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverSessionActionAppliedId",
                table: "PenaltyItems",
                column: "DriverSessionActionAppliedId");

            // Separate index for DriverSessionId, for the same reason as in Up.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_DriverSessionId",
                table: "PenaltyItems",
                column: "DriverSessionId");

            // Covers the Issuer link into Drivers.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_IssuerId",
                table: "PenaltyItems",
                column: "IssuerId");

            // Used when a PenaltyOffenses row is deleted, to find the items that still reference
            // it.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_PenaltyOffenseId",
                table: "PenaltyItems",
                column: "PenaltyOffenseId");

            // Covers the non-null SeasonId used by the Restrict check on Seasons.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_SeasonId",
                table: "PenaltyItems",
                column: "SeasonId");

            // Covers SessionResultId.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_SessionResultId",
                table: "PenaltyItems",
                column: "SessionResultId");

            // Last PenaltyItems index of this layout.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyItems_TeamId",
                table: "PenaltyItems",
                column: "TeamId");

            // Index on the offenses' PenaltySystemId, which is non-null here.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyOffenses_PenaltySystemId",
                table: "PenaltyOffenses",
                column: "PenaltySystemId");

            // Closes Down by indexing the thresholds' PenaltySystemId, which leaves the same set
            // of foreign-key indexes as Up apart from SubmitterId.
            migrationBuilder.CreateIndex(
                name: "IX_PenaltyPointsThresholds_PenaltySystemId",
                table: "PenaltyPointsThresholds",
                column: "PenaltySystemId");
        }
    }
}
