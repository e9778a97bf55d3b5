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
            // The roles move to LeagueRoles before the old column goes, so stored roles are kept.
            migrationBuilder.AddColumn<int>("LeagueRoles", "Drivers", "INTEGER", nullable: true);
            migrationBuilder.Sql("UPDATE \"Drivers\" SET \"LeagueRoles\" = \"LeagueRole\"");
            migrationBuilder.DropColumn("LeagueRole", "Drivers");

            migrationBuilder.AddColumn<int>("DaysBetweenEvents", "Seasons", "INTEGER", nullable: false, defaultValue: 7);

            migrationBuilder.AddColumn<byte[]>("DriverPointsSpecialRaw", "Seasons", "BLOB", nullable: true);
            migrationBuilder.AddColumn<int>("PenaltySystemId", "Seasons", "INTEGER", nullable: true);
            migrationBuilder.AddColumn<byte[]>("TeamPointsSpecialRaw", "Seasons", "BLOB", nullable: true);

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

        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "10.0.15");

            modelBuilder.Entity("JaltaNor.DAL.Entities.Car", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AliasesRaw")
                        .HasColumnType("TEXT");

                    b.Property<int>("CarClassId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("Power")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("VendorId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Year")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CarClassId");

                    b.HasIndex("VendorId");

                    b.ToTable("Cars");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.CarClass", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("CarClasses");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Championship", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("BaseChampionshipString")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("CarsRaw")
                        .HasColumnType("BLOB");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DefaultCarId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DefaultCarStringId")
                        .HasColumnType("TEXT")
                        .HasJsonPropertyName("DefaultCar");

                    b.Property<int>("FastestLapPointsPositionEdge")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("GamesRaw")
                        .HasColumnType("BLOB");

                    b.Property<int>("GridSize")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IgnoreWorstEventsEachDriver")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsMinorRacesEqualsMajor")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineupsBasedType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PenaltySystemId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PracticesCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType1")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType3")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType1")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType3")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RacesCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatsPerTeam")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatsReserve")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("TeamsRaw")
                        .HasColumnType("BLOB");

                    b.Property<byte[]>("TracksRaw")
                        .HasColumnType("BLOB");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("PenaltySystemId");

                    b.ToTable("Championships");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.DatabaseChange", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AltVersion")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Change")
                        .HasColumnType("TEXT");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DatabaseCategory")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DriverId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLocalChange")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("LeagueCategoriesRaw")
                        .HasColumnType("BLOB");

                    b.Property<int>("Method")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SeasonId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SessionResultId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UniqueId")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UserName")
                        .HasColumnType("TEXT");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("DatabaseChanges");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Driver", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("BadgeIcons")
                        .HasColumnType("TEXT");

                    b.Property<string>("BadgeName")
                        .HasColumnType("TEXT");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("DiscordLink")
                        .HasColumnType("TEXT");

                    b.Property<string>("DiscordName")
                        .HasColumnType("TEXT");

                    b.Property<int>("GamePlatform")
                        .HasColumnType("INTEGER");

                    b.Property<string>("InGameName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsArchive")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("LeagueCategoriesRaw")
                        .HasColumnType("BLOB");

                    b.Property<int?>("LeagueRoles")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("LeagueRolesRaw")
                        .HasColumnType("BLOB");

                    b.Property<string>("LeagueRolesUserRaw")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>("NationId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("NationIngameId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RaceNumberRaw")
                        .HasColumnType("INTEGER")
                        .HasColumnName("RaceNumber")
                        .HasJsonPropertyName("RaceNumber");

                    b.Property<string>("RealName")
                        .HasColumnType("TEXT");

                    b.Property<string>("SteamLink")
                        .HasColumnType("TEXT");

                    b.Property<string>("SteamName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NationId");

                    b.ToTable("Drivers");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.DriverSession", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("CarId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ClassificationPosition")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DnfDescription")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("DnfReasonRaw")
                        .HasColumnType("BLOB");

                    b.Property<string>("DriverComment")
                        .HasColumnType("TEXT");

                    b.Property<int?>("DriverId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DriverName")
                        .HasColumnType("TEXT");

                    b.Property<string>("DriverNameIngame")
                        .HasColumnType("TEXT");

                    b.Property<int>("DriverPointsRaw")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("DriverSessionsDetailsRaw")
                        .HasColumnType("BLOB");

                    b.Property<int>("FastestLapNumLap")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FastestLapTimeInt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FastestLapTyres")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("FastestLapValidFlags")
                        .HasColumnType("INTEGER");

                    b.Property<long>("GapInt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("GridPosition")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLiveSource")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LapsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LiveId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NationalityIngameId")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("PenaltyItemsRaw")
                        .HasColumnType("BLOB");

                    b.Property<int>("PenaltyPoints")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPosIngame")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPosStewards")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltySecsIngame")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltySecsStewards")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PitsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionResultId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StaffComment")
                        .HasColumnType("TEXT");

                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StintsRaw")
                        .HasColumnType("TEXT");

                    b.Property<int?>("TeamId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TeamName")
                        .HasColumnType("TEXT");

                    b.Property<int>("TeamPointsRaw")
                        .HasColumnType("INTEGER");

                    b.Property<long>("TimeInt")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("WeakReferencesRaw")
                        .HasColumnType("BLOB");

                    b.HasKey("Id");

                    b.HasIndex("CarId");

                    b.HasIndex("DriverId");

                    b.HasIndex("TeamId");

                    b.ToTable("DriverSessions");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Event", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("Color");

                    b.Property<int>("CompletedStatus")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Date")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<int>("EventStatus")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FullName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("SeasonId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SecondaryColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("SecondaryColor");

                    b.Property<string>("ShortName")
                        .HasColumnType("TEXT");

                    b.Property<int>("TrackId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("TrackId");

                    b.ToTable("Events");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Game", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("BuyLink")
                        .HasColumnType("TEXT");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Developer")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("OfficialLink")
                        .HasColumnType("TEXT");

                    b.Property<string>("PlatformsRaw")
                        .HasColumnType("TEXT");

                    b.Property<string>("Publisher")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("ReleaseDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Games");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.ImageData", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Hash")
                        .HasColumnType("TEXT");

                    b.Property<int>("Length")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("NameUnique")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("PngRaw")
                        .HasColumnType("BLOB");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Images");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.LeagueCategory", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("Color");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SecondaryColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("SecondaryColor");

                    b.Property<string>("ShortName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("LeagueCategories");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.LeagueRole", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("Color");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DatabaseCategoriesAllowedRaw")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LeagueRoleBuiltIn")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SecondaryColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("SecondaryColor");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("LeagueRoles");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.LeagueSetting", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("Type")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Value")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("LeagueSettings");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.LineUp", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Badge")
                        .HasColumnType("TEXT");

                    b.Property<int?>("CarId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DriverId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineupsBasedType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReservePosition")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeasonId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatPosition")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TeamId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CarId");

                    b.HasIndex("DriverId");

                    b.HasIndex("SeasonId");

                    b.HasIndex("TeamId");

                    b.ToTable("LineUps");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Nation", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Code")
                        .HasColumnType("TEXT");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Nationalities");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyAction", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyItemId")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("ProcessedDate")
                        .HasColumnType("TEXT");

                    b.Property<int>("Status")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TargetDriverSessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TargetSeasonId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Value")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("PenaltyItemId");

                    b.ToTable("PenaltyActions");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyItem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("CarId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("Date")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<int>("DriverId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DriverSessionActionAppliedId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DriverSessionId")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("DriversInvolvedRaw")
                        .HasColumnType("BLOB");

                    b.Property<bool>("IsCancelled")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsCreatedByUser")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDisqualified")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsNoPunishment")
                        .HasColumnType("INTEGER");

                    b.Property<bool?>("IsPenaltyActionApplied")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPenaltyPointsApplied")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsWarningsApplied")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("IssuerId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Lap")
                        .HasColumnType("TEXT");

                    b.Property<string>("Offense")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PenaltyActionSourceDriverSessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyActionSourcePenaltyItemId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyActionType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyActionValue")
                        .HasColumnType("INTEGER");

                    b.Property<string>("PenaltyId")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PenaltyOffenseId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPoints")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPositions")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltySeconds")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyWarnings")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SameOffenseRepeatedCount")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SeasonId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SessionResultId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SourcePenaltyActionId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SourcePenaltyItemId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SourcePenaltyThresholdId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SubmitterId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TeamId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Turn")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Verdict")
                        .HasColumnType("TEXT");

                    b.Property<int>("WarningsAppliedCount")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CarId");

                    b.HasIndex("DriverId");

                    b.HasIndex("DriverSessionActionAppliedId");

                    b.HasIndex("DriverSessionId");

                    b.HasIndex("IssuerId");

                    b.HasIndex("PenaltyOffenseId");

                    b.HasIndex("SeasonId");

                    b.HasIndex("SessionResultId");

                    b.HasIndex("SubmitterId");

                    b.HasIndex("TeamId");

                    b.ToTable("PenaltyItems");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyOffense", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDisqualification")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Offense")
                        .HasColumnType("TEXT");

                    b.Property<string>("Paragraph")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PenaltyActionType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyActionValue")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPoints")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPositions")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltySeconds")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltySystemId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyWarnings")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Position")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("PenaltySystemId");

                    b.ToTable("PenaltyOffenses");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyPointsThreshold", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AdditionalPenaltyTypeValue")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AdditionalType")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsAutoApplying")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsClearPenaltyPoints")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltySystemId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyTypeValue")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Value")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("PenaltySystemId");

                    b.ToTable("PenaltyPointsThresholds");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltySystem", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ApplyPenaltyPointsAfterWarningsReached")
                        .HasColumnType("INTEGER");

                    b.Property<int>("CleanSessionDefinition")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyDropValue1")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyDropValue2")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyDropValue3")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyType1")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyType2")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyType3")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyValue1")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyValue2")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("DropPolicyValue3")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsApplyAllChainOfThresholds")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsApplyMultiplierForRepeatedPenalty")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAutoCancelPenaltyActionAfterRemoving")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAutoSaveOffenses")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAutoSetAsAppliedManualFutureActions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsConfirmFromUserWhenFutureActionApplyForDriverSession")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsConfirmFromUserWhenPenaltyActionRaised")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDisableProcessingFutureActionForLiveDriverSession")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsEnableSilentModeWhenFutureActionApplyForLiveDriverSession")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeArchiveDriversFromProcessing")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeArchiveSeasonsFromArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyActionsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsAfterStartCurrentForPenaltyPointsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsAfterStartCurrentForWarningsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyActionsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsBeforeStartCurrentForPenaltyPointsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeCompletedSeasonsBeforeStartCurrentForWarningsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeSeasonsStartedAfterOriginSeasonWasCompletedForFutureActions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeSeasonsWhereDriverIsNotLineupsForFutureActions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeSeasonsWhereDriverIsNotPrimaryLineupsForFutureActions")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsIncludeAllDriversFromOtherSeasonsArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsIncludeMinorRacesForActionsDriverSessionHistory")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsIncludeNonChampSessionsForActionsDriverSessionHistory")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsIncludeSafetyRacesForActionsDriverSessionHistory")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsNotifyUserWhenFutureActionApplyForDriverSession")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRemoveWarningsWhenPenaltyPointsWasRemoved")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsRequireOtherSeasonsHaveSameArea")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSetAsAppliedAllWarningsWhenLimitWasReached")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsUserChooseSeasonForPenaltyAction")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("PenaltyActionsArea")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyBackwardZone")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyBackwardZoneValue")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyMultiplier")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PenaltyPointsArea")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PenaltyProgressiveMultiplier")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SumOfPenaltyPointsApplyingAfterWarnings")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("WarningsArea")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("PenaltySystems");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PointAction", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ActionType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChampionshipId")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DriverPointsRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("DriverPoints");

                    b.Property<int?>("QualificationType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("RaceType")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SessionPosition")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TeamPointsRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("TeamPoints");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ChampionshipId");

                    b.ToTable("PointActions");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Season", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int?>("ChampionshipId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("Color");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DaysBetweenEvents")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("DriverPointsSpecialRaw")
                        .HasColumnType("BLOB");

                    b.Property<string>("FullName")
                        .HasColumnType("TEXT");

                    b.Property<int>("GridSize")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IgnoreWorstEventsEachDriver")
                        .HasColumnType("INTEGER");

                    b.Property<int>("IgnoreWorstEventsEachTeam")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsArchive")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDnfDriversCanBeClassified")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsExcludeReservesFromClassification")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsReserveBringTeamPoints")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSeparateReservesAtStandings")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsShowTimesInsteadGapInQual")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsStandingsShowAllLineups")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsStandingsShowArchiveDrivers")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsStandingsShowReserves")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("LeagueCategoriesRaw")
                        .HasColumnType("BLOB");

                    b.Property<int?>("LeagueCategoryId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LimitNumberDriversOnStandings")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LineupsBasedType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int?>("PenaltySystemId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PracticesCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Priority")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType1")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType3")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualsCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType1")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType2")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType3")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RacesCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReserveProcessingMode")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatsPerTeam")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SeatsReserve")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SecondaryColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("SecondaryColor");

                    b.Property<int>("StartIgnoreWorstEventsAfterPercent")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("TeamPointsSpecialRaw")
                        .HasColumnType("BLOB");

                    b.Property<int>("TimeOffsetType")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ChampionshipId");

                    b.HasIndex("PenaltySystemId");

                    b.ToTable("Seasons");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.SessionResult", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("AirTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("BestMomentDriverId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BestMomentDriverName")
                        .HasColumnType("TEXT");

                    b.Property<int>("ChampionshipType")
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Date")
                        .HasColumnType("TEXT");

                    b.Property<int?>("DriverDayDriverId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("DriverDayDriverName")
                        .HasColumnType("TEXT");

                    b.Property<int?>("EventId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("FastestLapDriverId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FastestLapDriverName")
                        .HasColumnType("TEXT");

                    b.Property<int>("FastestLapNumLap")
                        .HasColumnType("INTEGER");

                    b.Property<long>("FastestLapTimeInt")
                        .HasColumnType("INTEGER");

                    b.Property<byte>("FastestLapValidFlags")
                        .HasColumnType("INTEGER");

                    b.Property<int>("GameType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLiveData")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLiveFullRecord")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsLiveSource")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSingleplayerMode")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSkip")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LiveEndDate")
                        .HasColumnType("TEXT");

                    b.Property<ulong>("LiveId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LiveRecordPercent")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("LiveStartDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("LiveUserName")
                        .HasColumnType("TEXT");

                    b.Property<int?>("MovedTargetSessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("QualificationType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RaceType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SavedCompletedStatus")
                        .HasColumnType("INTEGER");

                    b.Property<byte[]>("SessionDetailsRaw")
                        .HasColumnType("BLOB");

                    b.Property<TimeSpan>("SessionDuration")
                        .HasColumnType("TEXT");

                    b.Property<int>("SessionPosition")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TotalLaps")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("TrackId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TrackTemperature")
                        .HasColumnType("INTEGER");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("WeatherType")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("BestMomentDriverId");

                    b.HasIndex("DriverDayDriverId");

                    b.HasIndex("FastestLapDriverId");

                    b.ToTable("SessionResults");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Abbreviation")
                        .HasColumnType("TEXT");

                    b.Property<string>("AliasesRaw")
                        .HasColumnType("TEXT");

                    b.Property<string>("Badge")
                        .HasColumnType("TEXT");

                    b.Property<int?>("CarId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("Color");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FullName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int?>("NationId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("Position")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Prestige")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("PrevTeamId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Seats")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SecondaryColorRaw")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("SecondaryColor");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Year")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("CarId");

                    b.HasIndex("NationId");

                    b.HasIndex("PrevTeamId");

                    b.ToTable("Teams");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Track", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AliasesRaw")
                        .HasColumnType("TEXT");

                    b.Property<string>("CircuitFullName")
                        .HasColumnType("TEXT");

                    b.Property<string>("CircuitName")
                        .HasColumnType("TEXT");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Length")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LocationName")
                        .HasColumnType("TEXT");

                    b.Property<int>("NationId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberTurns")
                        .HasColumnType("INTEGER");

                    b.Property<string>("RaceLapRecordDriverName")
                        .HasColumnType("TEXT");

                    b.Property<int>("RaceLapRecordTimeInt")
                        .HasColumnType("INTEGER")
                        .HasJsonPropertyName("RaceLapRecordTimeMs");

                    b.Property<int>("RaceLapRecordYear")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TrackLayout")
                        .HasColumnType("INTEGER");

                    b.Property<int>("TrackType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UniqueName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Years")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("NationId");

                    b.ToTable("Tracks");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.User", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Guid")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("Password")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserRole")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Users");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Vendor", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<long>("CreatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("NationId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("UniqueName")
                        .HasColumnType("TEXT");

                    b.Property<long>("UpdatedAt")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserCreated")
                        .HasColumnType("INTEGER");

                    b.Property<int>("UserUpdated")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("NationId");

                    b.ToTable("Vendors");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Car", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.CarClass", "CarClass")
                        .WithMany()
                        .HasForeignKey("CarClassId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("JaltaNor.DAL.Entities.Vendor", "Vendor")
                        .WithMany()
                        .HasForeignKey("VendorId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("CarClass");

                    b.Navigation("Vendor");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Championship", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.PenaltySystem", "PenaltySystem")
                        .WithMany()
                        .HasForeignKey("PenaltySystemId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("PenaltySystem");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Driver", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Nation", "Nationality")
                        .WithMany()
                        .HasForeignKey("NationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Nationality");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.DriverSession", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Car", "Car")
                        .WithMany()
                        .HasForeignKey("CarId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "Driver")
                        .WithMany()
                        .HasForeignKey("DriverId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Team", "Team")
                        .WithMany()
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Car");

                    b.Navigation("Driver");

                    b.Navigation("Team");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Event", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Track", "Track")
                        .WithMany()
                        .HasForeignKey("TrackId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("Track");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.LineUp", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Car", "Car")
                        .WithMany()
                        .HasForeignKey("CarId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "Driver")
                        .WithMany()
                        .HasForeignKey("DriverId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Season", "Season")
                        .WithMany()
                        .HasForeignKey("SeasonId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("JaltaNor.DAL.Entities.Team", "Team")
                        .WithMany()
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Car");

                    b.Navigation("Driver");

                    b.Navigation("Season");

                    b.Navigation("Team");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyAction", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.PenaltyItem", "PenaltyItem")
                        .WithMany()
                        .HasForeignKey("PenaltyItemId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PenaltyItem");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyItem", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Car", "Car")
                        .WithMany()
                        .HasForeignKey("CarId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "Driver")
                        .WithMany()
                        .HasForeignKey("DriverId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.HasOne("JaltaNor.DAL.Entities.DriverSession", "DriverSessionActionApplied")
                        .WithMany()
                        .HasForeignKey("DriverSessionActionAppliedId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.DriverSession", "DriverSession")
                        .WithMany()
                        .HasForeignKey("DriverSessionId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "Issuer")
                        .WithMany()
                        .HasForeignKey("IssuerId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.PenaltyOffense", "PenaltyOffense")
                        .WithMany()
                        .HasForeignKey("PenaltyOffenseId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Season", "Season")
                        .WithMany()
                        .HasForeignKey("SeasonId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.SessionResult", "SessionResult")
                        .WithMany()
                        .HasForeignKey("SessionResultId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "Submitter")
                        .WithMany()
                        .HasForeignKey("SubmitterId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Team", "Team")
                        .WithMany()
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Car");

                    b.Navigation("Driver");

                    b.Navigation("DriverSession");

                    b.Navigation("DriverSessionActionApplied");

                    b.Navigation("Issuer");

                    b.Navigation("PenaltyOffense");

                    b.Navigation("Season");

                    b.Navigation("SessionResult");

                    b.Navigation("Submitter");

                    b.Navigation("Team");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyOffense", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.PenaltySystem", "PenaltySystem")
                        .WithMany()
                        .HasForeignKey("PenaltySystemId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("PenaltySystem");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PenaltyPointsThreshold", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.PenaltySystem", "PenaltySystem")
                        .WithMany()
                        .HasForeignKey("PenaltySystemId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("PenaltySystem");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.PointAction", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Championship", "Championship")
                        .WithMany()
                        .HasForeignKey("ChampionshipId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Championship");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Season", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Championship", "Championship")
                        .WithMany()
                        .HasForeignKey("ChampionshipId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.PenaltySystem", "PenaltySystem")
                        .WithMany()
                        .HasForeignKey("PenaltySystemId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Championship");

                    b.Navigation("PenaltySystem");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.SessionResult", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Driver", "BestMomentDriver")
                        .WithMany()
                        .HasForeignKey("BestMomentDriverId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "DriverDayDriver")
                        .WithMany()
                        .HasForeignKey("DriverDayDriverId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Driver", "FastestLapDriver")
                        .WithMany()
                        .HasForeignKey("FastestLapDriverId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("BestMomentDriver");

                    b.Navigation("DriverDayDriver");

                    b.Navigation("FastestLapDriver");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Team", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Car", "Car")
                        .WithMany()
                        .HasForeignKey("CarId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Nation", "Nationality")
                        .WithMany()
                        .HasForeignKey("NationId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.HasOne("JaltaNor.DAL.Entities.Team", "PrevTeam")
                        .WithMany()
                        .HasForeignKey("PrevTeamId")
                        .OnDelete(DeleteBehavior.Restrict);

                    b.Navigation("Car");

                    b.Navigation("Nationality");

                    b.Navigation("PrevTeam");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Track", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Nation", "Nation")
                        .WithMany()
                        .HasForeignKey("NationId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("Nation");
                });

            modelBuilder.Entity("JaltaNor.DAL.Entities.Vendor", b =>
                {
                    b.HasOne("JaltaNor.DAL.Entities.Nation", "Country")
                        .WithMany()
                        .HasForeignKey("NationId")
                        .OnDelete(DeleteBehavior.Restrict)
                        .IsRequired();

                    b.Navigation("Country");
                });
#pragma warning restore 612, 618
        }
    }
}
