using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using JaltaNor.DAL.Context;

#nullable disable

namespace JaltaNor.DAL.Migrations
{
    /// <summary>
    /// The schema that v4_Penalties starts from: LeagueDb's model without what v4 adds (the four
    /// penalty tables, four Seasons columns and Championships.PenaltySystemId), with the Drivers
    /// column LeagueRole that v4 drops.
    /// </summary>
    [DbContext(typeof(LeagueDb))]
    [Migration("20230101000000_Init")]
    public partial class Init : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Tables are created so each one follows every table its foreign keys point at,
            // because a constraint needs its principal to exist. Nationalities precedes Drivers,
            // Tracks and Vendors. CarClasses and Vendors precede Cars, and Cars precedes Teams.
            // The Sqlite:Autoincrement annotation adds AUTOINCREMENT, so SQLite never hands out
            // the id of a deleted row again. Every table ends with the same four audit columns:
            // CreatedAt and UpdatedAt as 64-bit integers, UserCreated and UserUpdated as 32-bit
            // integers, all required.
            migrationBuilder.CreateTable(
                name: "CarClasses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The only key pointing here is Cars.CarClassId, which is required and uses
                    // Restrict. A class cannot be deleted while any car still uses it.
                    table.PrimaryKey("PK_CarClasses", x => x.Id);
                });

            // SeasonId, SessionResultId and DriverId carry no foreign keys. A change row keeps
            // those ids after the season, session or driver is deleted, and it never blocks that
            // delete. IsLocalChange is a bool stored as INTEGER, since SQLite has no boolean type,
            // so it reads back from 0 or 1.
            migrationBuilder.CreateTable(
                name: "DatabaseChanges",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Change = table.Column<string>(type: "TEXT", nullable: true),
                    Method = table.Column<int>(type: "INTEGER", nullable: false),
                    IsLocalChange = table.Column<bool>(type: "INTEGER", nullable: false),
                    DatabaseCategory = table.Column<int>(type: "INTEGER", nullable: false),
                    LeagueCategoriesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    SeasonId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    UserName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueId = table.Column<string>(type: "TEXT", nullable: true),
                    AltVersion = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_DatabaseChanges", x => x.Id);
                });

            // No foreign key in this migration points at Games, so deleting a game is never
            // blocked by the database. ReleaseDate is required and stored as TEXT, the SQLite
            // provider's form for DateTime, so every row needs a date.
            migrationBuilder.CreateTable(
                name: "Games",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Developer = table.Column<string>(type: "TEXT", nullable: true),
                    Publisher = table.Column<string>(type: "TEXT", nullable: true),
                    ReleaseDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    PlatformsRaw = table.Column<string>(type: "TEXT", nullable: true),
                    BuyLink = table.Column<string>(type: "TEXT", nullable: true),
                    OfficialLink = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Games", x => x.Id);
                });

            // No foreign key points at Images. PngRaw, Length and Hash are independent columns,
            // and nothing in the schema keeps them consistent with each other.
            migrationBuilder.CreateTable(
                name: "Images",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PngRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    Length = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NameUnique = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<string>(type: "TEXT", nullable: true),
                    Hash = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Images", x => x.Id);
                });

            // No foreign key points at LeagueCategories. Seasons.LeagueCategoryId and the
            // LeagueCategoriesRaw blobs in other tables are unchecked, so deleting a category is
            // not blocked while they still hold its id.
            migrationBuilder.CreateTable(
                name: "LeagueCategories",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ShortName = table.Column<string>(type: "TEXT", nullable: true),
                    Priority = table.Column<int>(type: "INTEGER", nullable: false),
                    ColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    SecondaryColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LeagueCategories", x => x.Id);
                });

            // LeagueRoleBuiltIn is nullable, so an unset value is stored as NULL, not 0. No
            // foreign key points here, including Drivers.LeagueRole.
            migrationBuilder.CreateTable(
                name: "LeagueRoles",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    SecondaryColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    LeagueRoleBuiltIn = table.Column<int>(type: "INTEGER", nullable: true),
                    Priority = table.Column<int>(type: "INTEGER", nullable: false),
                    DatabaseCategoriesAllowedRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LeagueRoles", x => x.Id);
                });

            // Name has no unique index and may be NULL. One row per name holds only while writes
            // go through LeagueSettingsRepository's locked upsert, which matches rows by Name.
            migrationBuilder.CreateTable(
                name: "LeagueSettings",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Type = table.Column<string>(type: "TEXT", nullable: true),
                    Value = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LeagueSettings", x => x.Id);
                });

            // Name is required. Drivers, Tracks, Vendors and Teams all reference this table with
            // Restrict, so a nationality used by any of them cannot be deleted.
            migrationBuilder.CreateTable(
                name: "Nationalities",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Nationalities", x => x.Id);
                });

            // No table has a foreign key to Users. The UserCreated and UserUpdated columns
            // elsewhere are plain integers that are never checked against existing users.
            migrationBuilder.CreateTable(
                name: "Users",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Guid = table.Column<string>(type: "TEXT", nullable: true),
                    Password = table.Column<string>(type: "TEXT", nullable: true),
                    UserRole = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Users", x => x.Id);
                });

            // LeagueRole has defaultValue 0, so a row inserted without it reads back as 0.
            // v4_Penalties drops this column, and LeagueRolesRaw stays as a blob.
            migrationBuilder.CreateTable(
                name: "Drivers",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    RealName = table.Column<string>(type: "TEXT", nullable: true),
                    InGameName = table.Column<string>(type: "TEXT", nullable: true),
                    DiscordName = table.Column<string>(type: "TEXT", nullable: true),
                    DiscordLink = table.Column<string>(type: "TEXT", nullable: true),
                    SteamName = table.Column<string>(type: "TEXT", nullable: true),
                    SteamLink = table.Column<string>(type: "TEXT", nullable: true),
                    BadgeName = table.Column<string>(type: "TEXT", nullable: true),
                    BadgeIcons = table.Column<string>(type: "TEXT", nullable: true),
                    NationId = table.Column<int>(type: "INTEGER", nullable: true),
                    RaceNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    NationIngameId = table.Column<int>(type: "INTEGER", nullable: true),
                    LeagueCategoriesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    IsArchive = table.Column<bool>(type: "INTEGER", nullable: false),
                    GamePlatform = table.Column<int>(type: "INTEGER", nullable: false),
                    LeagueRole = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: 0),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    LeagueRolesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // NationId is nullable, so a driver may have no nationality. When it is set,
                    // it must match an existing Nationalities row, and that row cannot be deleted
                    // while the driver points at it.
                    table.PrimaryKey("PK_Drivers", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Drivers_Nationalities_NationId",
                        column: x => x.NationId,
                        principalTable: "Nationalities",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Unlike Drivers, NationId is required here. A track can only be inserted once its
            // nationality exists. Tracks must also be created before Events, which references it.
            migrationBuilder.CreateTable(
                name: "Tracks",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: false),
                    CircuitName = table.Column<string>(type: "TEXT", nullable: true),
                    CircuitFullName = table.Column<string>(type: "TEXT", nullable: true),
                    LocationName = table.Column<string>(type: "TEXT", nullable: true),
                    Years = table.Column<string>(type: "TEXT", nullable: true),
                    TrackLayout = table.Column<int>(type: "INTEGER", nullable: false),
                    TrackType = table.Column<int>(type: "INTEGER", nullable: false),
                    NationId = table.Column<int>(type: "INTEGER", nullable: false),
                    Length = table.Column<int>(type: "INTEGER", nullable: false),
                    NumberTurns = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceLapRecordTimeInt = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceLapRecordDriverName = table.Column<string>(type: "TEXT", nullable: true),
                    RaceLapRecordYear = table.Column<int>(type: "INTEGER", nullable: false),
                    AliasesRaw = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // TrackLayout, TrackType, Length and the lap-record columns are required
                    // integers. An unset value is stored as 0, never NULL.
                    table.PrimaryKey("PK_Tracks", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Tracks_Nationalities_NationId",
                        column: x => x.NationId,
                        principalTable: "Nationalities",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // NationId is required, as in Tracks, so every vendor needs an existing nationality.
            // Vendors must exist before Cars, whose VendorId references it.
            migrationBuilder.CreateTable(
                name: "Vendors",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NationId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Vendors", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Vendors_Nationalities_NationId",
                        column: x => x.NationId,
                        principalTable: "Nationalities",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Championships has no foreign keys of its own, but it must come before PointActions
            // and Seasons, which reference it. DefaultCarId is not checked against Cars, so it
            // never blocks deleting a car.
            migrationBuilder.CreateTable(
                name: "Championships",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    BaseChampionshipString = table.Column<string>(type: "TEXT", nullable: true),
                    GamesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CarsRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    TeamsRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    TracksRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DefaultCarId = table.Column<int>(type: "INTEGER", nullable: true),
                    DefaultCarStringId = table.Column<string>(type: "TEXT", nullable: true),
                    RacesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    QualsCount = table.Column<int>(type: "INTEGER", nullable: false),
                    PracticesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType1 = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType2 = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType3 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType1 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType2 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType3 = table.Column<int>(type: "INTEGER", nullable: false),
                    GridSize = table.Column<int>(type: "INTEGER", nullable: false),
                    SeatsPerTeam = table.Column<int>(type: "INTEGER", nullable: false),
                    SeatsReserve = table.Column<int>(type: "INTEGER", nullable: false),
                    FastestLapPointsPositionEdge = table.Column<int>(type: "INTEGER", nullable: false),
                    IgnoreWorstEventsEachDriver = table.Column<int>(type: "INTEGER", nullable: false),
                    LineupsBasedType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsMinorRacesEqualsMajor = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Cars, teams, tracks and games sit in the Raw blob columns above rather than
                    // in keyed columns, so none of those references is enforced by the database.
                    table.PrimaryKey("PK_Championships", x => x.Id);
                });

            // EventId and TrackId have no foreign keys, unlike the three driver columns. A session
            // can keep ids of events or tracks that were deleted. Date, LiveStartDate and
            // LiveEndDate are required TEXT, and SessionDuration is a TimeSpan stored as TEXT.
            migrationBuilder.CreateTable(
                name: "SessionResults",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EventId = table.Column<int>(type: "INTEGER", nullable: true),
                    TrackId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionType = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    SessionStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    SavedCompletedStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    IsSkip = table.Column<bool>(type: "INTEGER", nullable: false),
                    FastestLapDriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    FastestLapDriverName = table.Column<string>(type: "TEXT", nullable: true),
                    FastestLapTimeInt = table.Column<long>(type: "INTEGER", nullable: false),
                    FastestLapNumLap = table.Column<int>(type: "INTEGER", nullable: false),
                    FastestLapValidFlags = table.Column<byte>(type: "INTEGER", nullable: false),
                    DriverDayDriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverDayDriverName = table.Column<string>(type: "TEXT", nullable: true),
                    BestMomentDriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    BestMomentDriverName = table.Column<string>(type: "TEXT", nullable: true),
                    LiveId = table.Column<ulong>(type: "INTEGER", nullable: false),
                    LiveStartDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LiveEndDate = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsLiveSource = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLiveData = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsLiveFullRecord = table.Column<bool>(type: "INTEGER", nullable: false),
                    LiveRecordPercent = table.Column<int>(type: "INTEGER", nullable: false),
                    LiveUserName = table.Column<string>(type: "TEXT", nullable: true),
                    MovedTargetSessionId = table.Column<int>(type: "INTEGER", nullable: true),
                    IsSingleplayerMode = table.Column<bool>(type: "INTEGER", nullable: false),
                    ChampionshipType = table.Column<int>(type: "INTEGER", nullable: false),
                    GameType = table.Column<int>(type: "INTEGER", nullable: false),
                    WeatherType = table.Column<int>(type: "INTEGER", nullable: false),
                    AirTemperature = table.Column<int>(type: "INTEGER", nullable: false),
                    TrackTemperature = table.Column<int>(type: "INTEGER", nullable: false),
                    TotalLaps = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionDuration = table.Column<TimeSpan>(type: "TEXT", nullable: false),
                    SessionDetailsRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    QualificationType = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SessionResults", x => x.Id);
                    // SessionResults has three separate keys into Drivers, each with Restrict. A
                    // driver named in any of them cannot be deleted until every such column is
                    // cleared or the session is removed.
                    table.ForeignKey(
                        name: "FK_SessionResults_Drivers_BestMomentDriverId",
                        column: x => x.BestMomentDriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_SessionResults_Drivers_DriverDayDriverId",
                        column: x => x.DriverDayDriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_SessionResults_Drivers_FastestLapDriverId",
                        column: x => x.FastestLapDriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SeasonId is required but has no foreign key, so the database does not check it
            // against Seasons. Only TrackId is enforced, and a track cannot be deleted while
            // events use it.
            migrationBuilder.CreateTable(
                name: "Events",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    FullName = table.Column<string>(type: "TEXT", nullable: true),
                    ShortName = table.Column<string>(type: "TEXT", nullable: true),
                    TrackId = table.Column<int>(type: "INTEGER", nullable: false),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CompletedStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    EventStatus = table.Column<int>(type: "INTEGER", nullable: false),
                    SeasonId = table.Column<int>(type: "INTEGER", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    ColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    SecondaryColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Events", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Events_Tracks_TrackId",
                        column: x => x.TrackId,
                        principalTable: "Tracks",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Cars comes after CarClasses and Vendors, which it references. CarClassId is
            // required, while VendorId is optional, so a car may exist without a vendor.
            migrationBuilder.CreateTable(
                name: "Cars",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    CarClassId = table.Column<int>(type: "INTEGER", nullable: false),
                    VendorId = table.Column<int>(type: "INTEGER", nullable: true),
                    Year = table.Column<int>(type: "INTEGER", nullable: false),
                    Power = table.Column<int>(type: "INTEGER", nullable: false),
                    AliasesRaw = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Cars", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Cars_CarClasses_CarClassId",
                        column: x => x.CarClassId,
                        principalTable: "CarClasses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Cars_Vendors_VendorId",
                        column: x => x.VendorId,
                        principalTable: "Vendors",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // ChampionshipId is nullable, so a point action may belong to no championship.
            // SessionPosition, RaceType and QualificationType are nullable here, unlike the
            // required columns of the same names in SessionResults, so an unset value is NULL, not
            // 0.
            migrationBuilder.CreateTable(
                name: "PointActions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ActionType = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverPointsRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    TeamPointsRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    ChampionshipId = table.Column<int>(type: "INTEGER", nullable: true),
                    SessionType = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionPosition = table.Column<int>(type: "INTEGER", nullable: true),
                    RaceType = table.Column<int>(type: "INTEGER", nullable: true),
                    QualificationType = table.Column<int>(type: "INTEGER", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PointActions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PointActions_Championships_ChampionshipId",
                        column: x => x.ChampionshipId,
                        principalTable: "Championships",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Only ChampionshipId is checked, against Championships. LeagueCategoryId is not
            // checked against LeagueCategories. Seasons must be created before LineUps, whose
            // required SeasonId references it.
            migrationBuilder.CreateTable(
                name: "Seasons",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    FullName = table.Column<string>(type: "TEXT", nullable: true),
                    ChampionshipId = table.Column<int>(type: "INTEGER", nullable: true),
                    LeagueCategoryId = table.Column<int>(type: "INTEGER", nullable: true),
                    LeagueCategoriesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    TimeOffsetType = table.Column<int>(type: "INTEGER", nullable: false),
                    Priority = table.Column<int>(type: "INTEGER", nullable: false),
                    IsArchive = table.Column<bool>(type: "INTEGER", nullable: false),
                    QualsCount = table.Column<int>(type: "INTEGER", nullable: false),
                    RacesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    PracticesCount = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType1 = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType2 = table.Column<int>(type: "INTEGER", nullable: false),
                    RaceType3 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType1 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType2 = table.Column<int>(type: "INTEGER", nullable: false),
                    QualType3 = table.Column<int>(type: "INTEGER", nullable: false),
                    GridSize = table.Column<int>(type: "INTEGER", nullable: false),
                    SeatsPerTeam = table.Column<int>(type: "INTEGER", nullable: false),
                    SeatsReserve = table.Column<int>(type: "INTEGER", nullable: false),
                    IsSeparateReservesAtStandings = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsStandingsShowAllLineups = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsStandingsShowReserves = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsStandingsShowArchiveDrivers = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsShowTimesInsteadGapInQual = table.Column<bool>(type: "INTEGER", nullable: false),
                    LimitNumberDriversOnStandings = table.Column<int>(type: "INTEGER", nullable: false),
                    IgnoreWorstEventsEachDriver = table.Column<int>(type: "INTEGER", nullable: false),
                    IgnoreWorstEventsEachTeam = table.Column<int>(type: "INTEGER", nullable: false),
                    StartIgnoreWorstEventsAfterPercent = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDnfDriversCanBeClassified = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsReserveBringTeamPoints = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsExcludeReservesFromClassification = table.Column<bool>(type: "INTEGER", nullable: false),
                    ReserveProcessingMode = table.Column<int>(type: "INTEGER", nullable: false),
                    LineupsBasedType = table.Column<int>(type: "INTEGER", nullable: false),
                    ColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    SecondaryColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Seasons", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Seasons_Championships_ChampionshipId",
                        column: x => x.ChampionshipId,
                        principalTable: "Championships",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Teams references Cars and Nationalities, both optional, and also itself through
            // PrevTeamId. It must follow Cars and precede DriverSessions and LineUps.
            migrationBuilder.CreateTable(
                name: "Teams",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    FullName = table.Column<string>(type: "TEXT", nullable: true),
                    UniqueName = table.Column<string>(type: "TEXT", nullable: true),
                    Abbreviation = table.Column<string>(type: "TEXT", nullable: true),
                    CarId = table.Column<int>(type: "INTEGER", nullable: true),
                    NationId = table.Column<int>(type: "INTEGER", nullable: true),
                    Position = table.Column<int>(type: "INTEGER", nullable: true),
                    ColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    SecondaryColorRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    Badge = table.Column<string>(type: "TEXT", nullable: true),
                    Prestige = table.Column<int>(type: "INTEGER", nullable: false),
                    Year = table.Column<int>(type: "INTEGER", nullable: false),
                    Seats = table.Column<int>(type: "INTEGER", nullable: false),
                    PrevTeamId = table.Column<int>(type: "INTEGER", nullable: true),
                    AliasesRaw = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Teams", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Teams_Cars_CarId",
                        column: x => x.CarId,
                        principalTable: "Cars",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Teams_Nationalities_NationId",
                        column: x => x.NationId,
                        principalTable: "Nationalities",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The self-reference uses Restrict, so a team cannot be deleted while another
                    // team names it in PrevTeamId. A chain of teams has to be removed starting
                    // from a team that no other row names.
                    table.ForeignKey(
                        name: "FK_Teams_Teams_PrevTeamId",
                        column: x => x.PrevTeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SessionResultId is required but has no foreign key. A driver session is never
            // checked against SessionResults, and deleting a session result neither removes nor
            // blocks these rows. DriverId, TeamId and CarId are optional, but when set they are
            // checked.
            migrationBuilder.CreateTable(
                name: "DriverSessions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    SessionResultId = table.Column<int>(type: "INTEGER", nullable: false),
                    Position = table.Column<int>(type: "INTEGER", nullable: false),
                    ClassificationPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverName = table.Column<string>(type: "TEXT", nullable: true),
                    TeamId = table.Column<int>(type: "INTEGER", nullable: true),
                    CarId = table.Column<int>(type: "INTEGER", nullable: true),
                    TeamName = table.Column<string>(type: "TEXT", nullable: true),
                    SeatType = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    TimeInt = table.Column<long>(type: "INTEGER", nullable: false),
                    GapInt = table.Column<long>(type: "INTEGER", nullable: false),
                    StintsRaw = table.Column<string>(type: "TEXT", nullable: true),
                    FastestLapTimeInt = table.Column<long>(type: "INTEGER", nullable: false),
                    FastestLapTyres = table.Column<int>(type: "INTEGER", nullable: true),
                    FastestLapNumLap = table.Column<int>(type: "INTEGER", nullable: false),
                    FastestLapValidFlags = table.Column<byte>(type: "INTEGER", nullable: false),
                    PenaltySecsIngame = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyPosIngame = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltySecsStewards = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyPosStewards = table.Column<int>(type: "INTEGER", nullable: false),
                    PenaltyPoints = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverPointsRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    TeamPointsRaw = table.Column<int>(type: "INTEGER", nullable: false),
                    IsLiveSource = table.Column<bool>(type: "INTEGER", nullable: false),
                    LiveId = table.Column<int>(type: "INTEGER", nullable: true),
                    StaffComment = table.Column<string>(type: "TEXT", nullable: true),
                    DriverComment = table.Column<string>(type: "TEXT", nullable: true),
                    RaceNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    NationalityIngameId = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverNameIngame = table.Column<string>(type: "TEXT", nullable: true),
                    DnfReasonRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    DnfDescription = table.Column<string>(type: "TEXT", nullable: true),
                    LapsCount = table.Column<int>(type: "INTEGER", nullable: false),
                    GridPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    PitsCount = table.Column<int>(type: "INTEGER", nullable: false),
                    DriverSessionsDetailsRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    WeakReferencesRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    PenaltyItemsRaw = table.Column<byte[]>(type: "BLOB", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // DriverSessions holds three optional keys with Restrict. A car, driver or
                    // team that appears in any session result row cannot be deleted until those
                    // rows are changed or removed.
                    table.PrimaryKey("PK_DriverSessions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_DriverSessions_Cars_CarId",
                        column: x => x.CarId,
                        principalTable: "Cars",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_DriverSessions_Drivers_DriverId",
                        column: x => x.DriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_DriverSessions_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // LineUps is the last table with foreign keys before PenaltyActions, since it points
            // at Cars, Drivers, Seasons and Teams. SeasonId is required, so a lineup always
            // belongs to an existing season, and that season cannot be deleted while lineups
            // remain.
            migrationBuilder.CreateTable(
                name: "LineUps",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    LineupsBasedType = table.Column<int>(type: "INTEGER", nullable: false),
                    SeatType = table.Column<int>(type: "INTEGER", nullable: false),
                    TeamId = table.Column<int>(type: "INTEGER", nullable: true),
                    CarId = table.Column<int>(type: "INTEGER", nullable: true),
                    DriverId = table.Column<int>(type: "INTEGER", nullable: true),
                    SeatPosition = table.Column<int>(type: "INTEGER", nullable: false),
                    ReservePosition = table.Column<int>(type: "INTEGER", nullable: false),
                    Badge = table.Column<string>(type: "TEXT", nullable: true),
                    SeasonId = table.Column<int>(type: "INTEGER", nullable: false),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_LineUps", x => x.Id);
                    table.ForeignKey(
                        name: "FK_LineUps_Cars_CarId",
                        column: x => x.CarId,
                        principalTable: "Cars",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LineUps_Drivers_DriverId",
                        column: x => x.DriverId,
                        principalTable: "Drivers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LineUps_Seasons_SeasonId",
                        column: x => x.SeasonId,
                        principalTable: "Seasons",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_LineUps_Teams_TeamId",
                        column: x => x.TeamId,
                        principalTable: "Teams",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // TargetDriverSessionId and TargetSeasonId have no foreign keys, so neither is checked
            // against DriverSessions or Seasons. ProcessedDate is nullable, so an unset date is
            // NULL.
            migrationBuilder.CreateTable(
                name: "PenaltyActions",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    PenaltyItemId = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Value = table.Column<int>(type: "INTEGER", nullable: false),
                    Status = table.Column<int>(type: "INTEGER", nullable: false),
                    TargetDriverSessionId = table.Column<int>(type: "INTEGER", nullable: true),
                    TargetSeasonId = table.Column<int>(type: "INTEGER", nullable: true),
                    ProcessedDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedAt = table.Column<long>(type: "INTEGER", nullable: false),
                    UserCreated = table.Column<int>(type: "INTEGER", nullable: false),
                    UserUpdated = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_PenaltyActions", x => x.Id);
                    table.ForeignKey(
                        name: "FK_PenaltyActions_PenaltyItems_PenaltyItemId",
                        column: x => x.PenaltyItemId,
                        principalTable: "PenaltyItems",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // SQLite does not index foreign-key columns by itself. Each index here covers one such
            // column, so finding the child rows of a principal does not scan the whole table. That
            // lookup also happens in the check a Restrict delete makes.
            migrationBuilder.CreateIndex(
                name: "IX_Cars_CarClassId",
                table: "Cars",
                column: "CarClassId");

            migrationBuilder.CreateIndex(
                name: "IX_Cars_VendorId",
                table: "Cars",
                column: "VendorId");

            migrationBuilder.CreateIndex(
                name: "IX_Drivers_NationId",
                table: "Drivers",
                column: "NationId");

            migrationBuilder.CreateIndex(
                name: "IX_DriverSessions_CarId",
                table: "DriverSessions",
                column: "CarId");

            migrationBuilder.CreateIndex(
                name: "IX_DriverSessions_DriverId",
                table: "DriverSessions",
                column: "DriverId");

            migrationBuilder.CreateIndex(
                name: "IX_DriverSessions_TeamId",
                table: "DriverSessions",
                column: "TeamId");

            migrationBuilder.CreateIndex(
                name: "IX_Events_TrackId",
                table: "Events",
                column: "TrackId");

            migrationBuilder.CreateIndex(
                name: "IX_LineUps_CarId",
                table: "LineUps",
                column: "CarId");

            migrationBuilder.CreateIndex(
                name: "IX_LineUps_DriverId",
                table: "LineUps",
                column: "DriverId");

            migrationBuilder.CreateIndex(
                name: "IX_LineUps_SeasonId",
                table: "LineUps",
                column: "SeasonId");

            migrationBuilder.CreateIndex(
                name: "IX_LineUps_TeamId",
                table: "LineUps",
                column: "TeamId");

            migrationBuilder.CreateIndex(
                name: "IX_PenaltyActions_PenaltyItemId",
                table: "PenaltyActions",
                column: "PenaltyItemId");

            migrationBuilder.CreateIndex(
                name: "IX_PointActions_ChampionshipId",
                table: "PointActions",
                column: "ChampionshipId");

            migrationBuilder.CreateIndex(
                name: "IX_Seasons_ChampionshipId",
                table: "Seasons",
                column: "ChampionshipId");

            migrationBuilder.CreateIndex(
                name: "IX_SessionResults_BestMomentDriverId",
                table: "SessionResults",
                column: "BestMomentDriverId");

            migrationBuilder.CreateIndex(
                name: "IX_SessionResults_DriverDayDriverId",
                table: "SessionResults",
                column: "DriverDayDriverId");

            migrationBuilder.CreateIndex(
                name: "IX_SessionResults_FastestLapDriverId",
                table: "SessionResults",
                column: "FastestLapDriverId");

            migrationBuilder.CreateIndex(
                name: "IX_Teams_CarId",
                table: "Teams",
                column: "CarId");

            migrationBuilder.CreateIndex(
                name: "IX_Teams_NationId",
                table: "Teams",
                column: "NationId");

            // Covers the self-reference, so deleting a team can find rows naming it in PrevTeamId
            // without a full scan of Teams.
            migrationBuilder.CreateIndex(
                name: "IX_Teams_PrevTeamId",
                table: "Teams",
                column: "PrevTeamId");

            migrationBuilder.CreateIndex(
                name: "IX_Tracks_NationId",
                table: "Tracks",
                column: "NationId");

            migrationBuilder.CreateIndex(
                name: "IX_Vendors_NationId",
                table: "Vendors",
                column: "NationId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Tables are dropped so that each one goes before every table it references, the
            // reverse of the creation order. When foreign keys are enforced, dropping a table
            // while other rows still point at it can fail. The first few tables are referenced by
            // no key and could go anywhere.
            migrationBuilder.DropTable(
                name: "DatabaseChanges");

            migrationBuilder.DropTable(
                name: "Events");

            migrationBuilder.DropTable(
                name: "Games");

            migrationBuilder.DropTable(
                name: "Images");

            migrationBuilder.DropTable(
                name: "LeagueCategories");

            migrationBuilder.DropTable(
                name: "LeagueRoles");

            migrationBuilder.DropTable(
                name: "LeagueSettings");

            migrationBuilder.DropTable(
                name: "LineUps");

            migrationBuilder.DropTable(
                name: "PenaltyActions");

            migrationBuilder.DropTable(
                name: "PointActions");

            // No foreign key points at Users, so its place in this order does not matter.
            migrationBuilder.DropTable(
                name: "Users");

            // Tracks is dropped only after Events, whose required TrackId references it.
            migrationBuilder.DropTable(
                name: "Tracks");

            migrationBuilder.DropTable(
                name: "DriverSessions");

            // Seasons is dropped after LineUps, whose SeasonId references it, and before
            // Championships, which it references.
            migrationBuilder.DropTable(
                name: "Seasons");

            migrationBuilder.DropTable(
                name: "SessionResults");

            // Teams is dropped after DriverSessions and LineUps. Its own PrevTeamId rows go with
            // it, since the self-reference lives inside the same table.
            migrationBuilder.DropTable(
                name: "Teams");

            // Championships is dropped after PointActions and Seasons, the two tables that
            // reference it.
            migrationBuilder.DropTable(
                name: "Championships");

            // Drivers is dropped after SessionResults, DriverSessions and LineUps, the three
            // tables with keys into it.
            migrationBuilder.DropTable(
                name: "Drivers");

            // Cars is dropped after Teams, DriverSessions and LineUps, and before CarClasses and
            // Vendors, which it references.
            migrationBuilder.DropTable(
                name: "Cars");

            migrationBuilder.DropTable(
                name: "CarClasses");

            migrationBuilder.DropTable(
                name: "Vendors");

            // Nationalities goes last because Drivers, Tracks, Vendors and Teams all reference it.
            migrationBuilder.DropTable(
                name: "Nationalities");
        }
    }
}
