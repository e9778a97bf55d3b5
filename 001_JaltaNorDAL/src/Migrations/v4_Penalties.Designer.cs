using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using JaltaNor.DAL.Context;

namespace JaltaNor.DAL.Migrations
{
    [DbContext(typeof(LeagueDb))]
    [Migration("20230207100428_v4_Penalties")]
    public partial class v4_Penalties : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn("LeagueRole", "Drivers");

            migrationBuilder.AddColumn<int>("DaysBetweenEvents", "Seasons", "INTEGER", nullable: false, defaultValue: 7);

            migrationBuilder.AddColumn<byte[]>("DriverPointsSpecialRaw", "Seasons", "BLOB", nullable: true);
            migrationBuilder.AddColumn<int>("PenaltySystemId", "Seasons", "INTEGER", nullable: true);
            migrationBuilder.AddColumn<byte[]>("TeamPointsSpecialRaw", "Seasons", "BLOB", nullable: true);

            migrationBuilder.AddColumn<int>("LeagueRoles", "Drivers", "INTEGER", nullable: true);
            migrationBuilder.AddColumn<string>("LeagueRolesUserRaw", "Drivers", "TEXT", nullable: true);

            migrationBuilder.AddColumn<int>("PenaltySystemId", "Championships", "INTEGER", nullable: true);

            migrationBuilder.CreateTable(name: "PenaltySystems",
                                         columns: table => new
                                         {
                                             Id = table.Column<int>("INTEGER", nullable: false)
                                                       .Annotation("Sqlite:Autoincrement", true),
                                             Name = table.Column<string>("TEXT", nullable: true),
                                             FalseStartNoStart = table.Column<int>("INTEGER", nullable: true),
                                             NoStart = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyReportFiles = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyPointsExpireAfterEvents = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyPointsExpireAfterDays = table.Column<int>("INTEGER", nullable: true),
                                             MaxPenaltyPointsPerEvent = table.Column<int>("INTEGER", nullable: true),
                                             MaxPenaltyPointsPerSeason = table.Column<int>("INTEGER", nullable: true),
                                             TimeoutEvents = table.Column<int>("INTEGER", nullable: true),
                                             BanEvents = table.Column<int>("INTEGER", nullable: true),
                                             BlackFlagPenaltyPoints = table.Column<int>("INTEGER", nullable: true),
                                             FormationLapPenaltyPoints = table.Column<int>("INTEGER", nullable: true),
                                             StewardNotifyAfterEvent = table.Column<bool>("INTEGER", nullable: false),
                                             StewardNotifyAfterEventAfterMinutes = table.Column<int>("INTEGER", nullable: false),
                                             StewardNotifyAfterEventCc = table.Column<bool>("INTEGER", nullable: false),
                                             StewardNotifyAfterEventDisabled = table.Column<bool>("INTEGER", nullable: false),
                                             StewardNotifyAfterEventGlobal = table.Column<bool>("INTEGER", nullable: false),
                                             StewardNotificationMessageId = table.Column<int>("INTEGER", nullable: true),
                                             StewardNotificationMessageFooterId = table.Column<int>("INTEGER", nullable: true),
                                             StewardNotificationMessageSubjectId = table.Column<int>("INTEGER", nullable: true),
                                             StewardNotificationHtmlMessageId = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyPointsDisabled = table.Column<bool>("INTEGER", nullable: false),
                                             CreatedTicks = table.Column<long>("INTEGER", nullable: false),
                                             ModifiedTicks = table.Column<long>("INTEGER", nullable: false),
                                             CreatedById = table.Column<int>("INTEGER", nullable: false),
                                             ModifiedById = table.Column<int>("INTEGER", nullable: false)
                                         },
                                         constraints: table => { table.PrimaryKey("PK_PenaltySystems", x => x.Id); });

            migrationBuilder.CreateTable(name: "PenaltyOffenses",
                                         columns: table => new
                                         {
                                             Id = table.Column<int>("INTEGER", nullable: false)
                                                       .Annotation("Sqlite:Autoincrement", true),
                                             PenaltyPoints = table.Column<int>("INTEGER", nullable: false),
                                             Name = table.Column<string>("TEXT", nullable: true),
                                             Offense = table.Column<string>("TEXT", nullable: true),
                                             Description = table.Column<string>("TEXT", nullable: true),
                                             PenaltySystemId = table.Column<int>("INTEGER", nullable: false),
                                             TimePenaltySeconds = table.Column<int>("INTEGER", nullable: false),
                                             PositionPenalty = table.Column<int>("INTEGER", nullable: false),
                                             GridPenalty = table.Column<int>("INTEGER", nullable: false),
                                             TimeoutEvents = table.Column<int>("INTEGER", nullable: true),
                                             BanEvents = table.Column<int>("INTEGER", nullable: true),
                                             SortOrder = table.Column<int>("INTEGER", nullable: true),
                                             CreatedTicks = table.Column<long>("INTEGER", nullable: false),
                                             ModifiedTicks = table.Column<long>("INTEGER", nullable: false),
                                             CreatedById = table.Column<int>("INTEGER", nullable: false),
                                             ModifiedById = table.Column<int>("INTEGER", nullable: false)
                                         },
                                         constraints: table =>
                                         {
                                             table.PrimaryKey("PK_PenaltyOffenses", x => x.Id);
                                             table.ForeignKey(name: "FK_PenaltyOffenses_PenaltySystems_PenaltySystemId",
                                                              column: x => x.PenaltySystemId,
                                                              principalTable: "PenaltySystems",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                         });

            migrationBuilder.CreateTable(name: "PenaltyPointsThresholds",
                                         columns: table => new
                                         {
                                             Id = table.Column<int>("INTEGER", nullable: false)
                                                       .Annotation("Sqlite:Autoincrement", true),
                                             PenaltyPoints = table.Column<int>("INTEGER", nullable: false),
                                             Timeout = table.Column<int>("INTEGER", nullable: false),
                                             Warning = table.Column<int>("INTEGER", nullable: false),
                                             Black = table.Column<int>("INTEGER", nullable: false),
                                             Ban = table.Column<int>("INTEGER", nullable: false),
                                             FormationLap = table.Column<int>("INTEGER", nullable: false),
                                             ResetPenaltyPoints = table.Column<bool>("INTEGER", nullable: false),
                                             NotifyDriver = table.Column<bool>("INTEGER", nullable: false),
                                             Description = table.Column<string>("TEXT", nullable: true),
                                             CreatedTicks = table.Column<long>("INTEGER", nullable: false),
                                             ModifiedTicks = table.Column<long>("INTEGER", nullable: false),
                                             PenaltySystemId = table.Column<int>("INTEGER", nullable: false),
                                             SortOrder = table.Column<int>("INTEGER", nullable: false)
                                         },
                                         constraints: table =>
                                         {
                                             table.PrimaryKey("PK_PenaltyPointsThresholds", x => x.Id);
                                             table.ForeignKey(name: "FK_PenaltyPointsThresholds_PenaltySystems_PenaltySystemId",
                                                              column: x => x.PenaltySystemId,
                                                              principalTable: "PenaltySystems",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                         });

            migrationBuilder.CreateTable(name: "PenaltyItems",
                                         columns: table => new
                                         {
                                             Id = table.Column<int>("INTEGER", nullable: false)
                                                       .Annotation("Sqlite:Autoincrement", true),
                                             SeasonId = table.Column<int>("INTEGER", nullable: false),
                                             DriverId = table.Column<int>("INTEGER", nullable: true),
                                             IssuerId = table.Column<int>("INTEGER", nullable: true),
                                             DriverSessionActionAppliedId = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyOffenseId = table.Column<int>("INTEGER", nullable: true),
                                             DriverSessionId = table.Column<int>("INTEGER", nullable: true),
                                             SessionResultId = table.Column<int>("INTEGER", nullable: true),
                                             PenaltyPoints = table.Column<int>("INTEGER", nullable: false),
                                             TimePenaltySeconds = table.Column<int>("INTEGER", nullable: false),
                                             PositionPenalty = table.Column<int>("INTEGER", nullable: false),
                                             GridPenalty = table.Column<int>("INTEGER", nullable: false),
                                             TeamId = table.Column<int>("INTEGER", nullable: true),
                                             DriverNumber = table.Column<string>("TEXT", nullable: true),
                                             Description = table.Column<string>("TEXT", nullable: true),
                                             Issued = table.Column<DateTime>("TEXT", nullable: true),
                                             TimeoutStarted = table.Column<bool>("INTEGER", nullable: false),
                                             FormationLap = table.Column<bool>("INTEGER", nullable: false),
                                             NotificationEmailSent = table.Column<bool>("INTEGER", nullable: false),
                                             TimeoutEvents = table.Column<int>("INTEGER", nullable: true),
                                             BanEvents = table.Column<int>("INTEGER", nullable: true),
                                             WarningEmailSent = table.Column<bool>("INTEGER", nullable: true),
                                             CarId = table.Column<int>("INTEGER", nullable: true),
                                             LapNumber = table.Column<int>("INTEGER", nullable: true),
                                             SessionTimeSeconds = table.Column<int>("INTEGER", nullable: true),
                                             Position = table.Column<int>("INTEGER", nullable: true),
                                             CreatedTicks = table.Column<long>("INTEGER", nullable: false),
                                             ModifiedTicks = table.Column<long>("INTEGER", nullable: false),
                                             CreatedById = table.Column<int>("INTEGER", nullable: false),
                                             ModifiedById = table.Column<int>("INTEGER", nullable: false)
                                         },
                                         constraints: table =>
                                         {
                                             table.PrimaryKey("PK_PenaltyItems", x => x.Id);
                                             table.ForeignKey(name: "FK_PenaltyItems_Cars_CarId",
                                                              column: x => x.CarId,
                                                              principalTable: "Cars",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_Drivers_DriverId",
                                                              column: x => x.DriverId,
                                                              principalTable: "Drivers",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_Drivers_IssuerId",
                                                              column: x => x.IssuerId,
                                                              principalTable: "Drivers",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_DriverSessions_DriverSessionActionAppliedId",
                                                              column: x => x.DriverSessionActionAppliedId,
                                                              principalTable: "DriverSessions",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_DriverSessions_DriverSessionId",
                                                              column: x => x.DriverSessionId,
                                                              principalTable: "DriverSessions",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_PenaltyOffenses_PenaltyOffenseId",
                                                              column: x => x.PenaltyOffenseId,
                                                              principalTable: "PenaltyOffenses",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_Seasons_SeasonId",
                                                              column: x => x.SeasonId,
                                                              principalTable: "Seasons",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_SessionResults_SessionResultId",
                                                              column: x => x.SessionResultId,
                                                              principalTable: "SessionResults",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                             table.ForeignKey(name: "FK_PenaltyItems_Teams_TeamId",
                                                              column: x => x.TeamId,
                                                              principalTable: "Teams",
                                                              principalColumn: "Id",
                                                              onDelete: ReferentialAction.Restrict);
                                         });

            migrationBuilder.CreateIndex("IX_Seasons_PenaltySystemId", "Seasons", "PenaltySystemId");

            migrationBuilder.CreateIndex("IX_Championships_PenaltySystemId", "Championships", "PenaltySystemId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_CarId", "PenaltyItems", "CarId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_DriverId", "PenaltyItems", "DriverId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_DriverSessionActionAppliedId", "PenaltyItems", "DriverSessionActionAppliedId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_DriverSessionId", "PenaltyItems", "DriverSessionId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_IssuerId", "PenaltyItems", "IssuerId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_PenaltyOffenseId", "PenaltyItems", "PenaltyOffenseId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_SeasonId", "PenaltyItems", "SeasonId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_SessionResultId", "PenaltyItems", "SessionResultId");

            migrationBuilder.CreateIndex("IX_PenaltyItems_TeamId", "PenaltyItems", "TeamId");

            migrationBuilder.CreateIndex("IX_PenaltyOffenses_PenaltySystemId", "PenaltyOffenses", "PenaltySystemId");

            migrationBuilder.CreateIndex("IX_PenaltyPointsThresholds_PenaltySystemId", "PenaltyPointsThresholds", "PenaltySystemId");

            migrationBuilder.AddForeignKey(name: "FK_Championships_PenaltySystems_PenaltySystemId",
                                           table: "Championships",
                                           column: "PenaltySystemId",
                                           principalTable: "PenaltySystems",
                                           principalColumn: "Id",
                                           onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddForeignKey(name: "FK_Seasons_PenaltySystems_PenaltySystemId",
                                           table: "Seasons",
                                           column: "PenaltySystemId",
                                           principalTable: "PenaltySystems",
                                           principalColumn: "Id",
                                           onDelete: ReferentialAction.Restrict);
        }
    }
}
