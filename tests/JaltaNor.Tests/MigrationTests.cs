/*
 * Checks that the migrations build the schema the model expects. The design-time factory's context
 * migrates a new file through three named migrations, and its rows survive a fresh context. A
 * database held at the Init migration keeps each driver's role value when it is carried into the
 * later LeagueRoles column. A file migrated through a caller's service setup has every model
 * column, and no required column the model does not know. Penalty rows written through the
 * repositories read back from a second provider.
 */
using JaltaNor.DAL;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Extensions.DependencyInjection;

namespace JaltaNor.Tests;

/// <summary>
/// D5: the design-time factory's context migrates a new SQLite file through Init, v4_Penalties and
/// v5_PenaltyTables; a file migrated as a caller does it holds the model's shape.
/// </summary>
public class MigrationTests
{
    [Fact]
    public void MigrateBuildsADatabaseThatStoresTheRebuiltTables()
    {
        var folder = Directory.CreateTempSubdirectory("jaltanor-migrate").FullName;
        var previous = Environment.CurrentDirectory;
        // The factory gets no arguments, so a relative database path it opens lands in the temp
        // folder. The finally block restores the old directory.
        Environment.CurrentDirectory = folder;
        try
        {
            using (var db = new DevelopContextFactory().CreateDbContext(Array.Empty<string>()))
            {
                db.Database.Migrate();
                // The applied list must match in this order, so a new migration has to be appended
                // here.
                Assert.Equal(new[] { "20230101000000_Init", "20230207100428_v4_Penalties", "20230301000000_v5_PenaltyTables" },
                    db.Database.GetAppliedMigrations());

                var championship = new Championship { UniqueName = "gt3", Name = "GT3" };
                db.Add(new Driver { Name = "Max", RaceNumberRaw = 1, LeagueRolesRaw = new byte[] { 5 } });
                db.Add(new Team { Name = "Red", UniqueName = "red" });
                // The new championship travels with the season, so one SaveChanges inserts both
                // and fills in the foreign key.
                db.Add(new Season { Name = "S1", Championship = championship, DaysBetweenEvents = 14 });
                db.SaveChanges();
            }

            // A second context reads from the file rather than returning entities the first
            // context still tracks.
            using (var db = new DevelopContextFactory().CreateDbContext(Array.Empty<string>()))
            {
                var season = db.Seasons.Include(s => s.Championship).Single();
                Assert.Equal(("S1", 14, "gt3"), (season.Name, season.DaysBetweenEvents, season.Championship.UniqueName));
                Assert.Equal((1, (byte)5), (db.Drivers.Single().RaceNumberRaw!.Value, db.Drivers.Single().LeagueRolesRaw[0]));
                Assert.Equal("red", db.Teams.Single().UniqueName);
            }
        }
        finally
        {
            // Pooled SQLite connections can keep the file open, and clearing them first lets the
            // folder delete succeed.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void MigratingAFileOfTheInitSchemaKeepsTheDriversRoles()
    {
        // A ":memory:" database lasts only while this connection stays open, so the context is
        // given the open connection.
        using var connection = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=:memory:");
        connection.Open();
        using var db = new LeagueDb(new DbContextOptionsBuilder<LeagueDb>().UseSqlite(connection).Options);
        // Migrating to the Init target alone builds the older schema, which still has the single
        // LeagueRole column.
        db.GetService<IMigrator>().Migrate("20230101000000_Init");
        // The interpolated values become SQL parameters, and the driver row stores LeagueRole 3.
        db.Database.ExecuteSql($"INSERT INTO Drivers (Name, IsArchive, GamePlatform, LeagueRole, CreatedAt, UpdatedAt, UserCreated, UserUpdated) VALUES ({"Max"}, 0, 0, {3}, 0, 0, 0, 0)");

        db.Database.Migrate();

        // The alias Value is the column name EF Core reads for a scalar SqlQueryRaw. The 3 proves
        // the old role value was carried over.
        Assert.Equal(3, db.Database.SqlQueryRaw<int>("SELECT LeagueRoles AS Value FROM Drivers").Single());
    }

    [Fact]
    public async Task AMigratedFileHasTheModelsColumnsAndStoresPenalties()
    {
        var file = Path.Combine(Directory.CreateTempSubdirectory("jaltanor-penalties").FullName, "league.db");
        // Each call builds a new provider, so the second block reads only what the first one saved
        // to the file.
        ServiceProvider Start()
        {
            var services = new ServiceCollection();
            services.AddDbContext<LeagueDb>(o => o.UseSqlite($"Data Source={file}"));
            services.AddRepositoriesDb();
            return services.BuildServiceProvider();
        }

        try
        {
            using (var provider = Start())
            {
                var db = provider.GetRequiredService<LeagueDb>();
                db.Database.Migrate();

                // Entity types are grouped by table because several types can map to one table,
                // and that table's columns are their union.
                foreach (var table in db.Model.GetEntityTypes().Where(e => e.GetTableName() != null).GroupBy(e => e.GetTableName()!))
                {
                    var store = StoreObjectIdentifier.Table(table.Key);
                    // GetColumnName returns null for a property not stored in this table, and such
                    // properties are dropped.
                    var modelColumns = table.SelectMany(e => e.GetProperties()).Select(p => p.GetColumnName(store)).Where(c => c != null).ToHashSet();
                    var columns = db.Database.SqlQueryRaw<string>("SELECT name AS Value FROM pragma_table_info({0})", table.Key).ToList();
                    var requiredColumns = db.Database.SqlQueryRaw<string>(
                        "SELECT name AS Value FROM pragma_table_info({0}) WHERE \"notnull\" = 1 AND dflt_value IS NULL", table.Key).ToList();
                    Assert.Empty(modelColumns.Except(columns).Select(c => $"{table.Key}.{c}"));
                    // A NOT NULL column with no default that the model never sets would make every
                    // insert from the model fail.
                    Assert.Empty(requiredColumns.Except(modelColumns).Select(c => $"{table.Key}.{c}"));
                }

                var change = LeagueHost.Change();
                var driver = await provider.GetRequiredService<IRepository<Driver>>().AddAsync(new Driver { Name = "Max" }, change);
                var system = await provider.GetRequiredService<IRepository<PenaltySystem>>().AddAsync(new PenaltySystem { Name = "Main" }, change);
                var offense = await provider.GetRequiredService<IRepository<PenaltyOffense>>()
                    .AddAsync(new PenaltyOffense { Offense = "Collision", PenaltyPoints = 2, PenaltySystemId = system.Id }, change);
                await provider.GetRequiredService<IRepository<PenaltyPointsThreshold>>()
                    .AddAsync(new PenaltyPointsThreshold { PenaltySystemId = system.Id, Value = 10 }, change);
                var item = await provider.GetRequiredService<IRepository<PenaltyItem>>()
                    .AddAsync(new PenaltyItem { DriverId = driver.Id, PenaltyOffenseId = offense.Id, Verdict = "5s" }, change);
                await provider.GetRequiredService<IRepository<PenaltyAction>>().AddAsync(new PenaltyAction { PenaltyItemId = item.Id, Value = 3 }, change);
            }

            using (var provider = Start())
            {
                // AsNoTracking together with a fresh provider makes the values come from the file.
                var item = provider.GetRequiredService<IRepository<PenaltyItem>>().Items.AsNoTracking().Include(i => i.PenaltyOffense).Single();
                var threshold = provider.GetRequiredService<IRepository<PenaltyPointsThreshold>>().Items.AsNoTracking().Include(t => t.PenaltySystem).Single();
                var action = provider.GetRequiredService<IRepository<PenaltyAction>>().Items.AsNoTracking().Single();
                Assert.Equal(("5s", "Collision", 2), (item.Verdict, item.PenaltyOffense.Offense, item.PenaltyOffense.PenaltyPoints));
                Assert.Equal(("Main", 10), (threshold.PenaltySystem.Name, threshold.Value));
                Assert.Equal((item.Id, 3), (action.PenaltyItemId, action.Value));
            }
        }
        finally
        {
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Directory.Delete(Path.GetDirectoryName(file)!, true);
        }
    }
}
