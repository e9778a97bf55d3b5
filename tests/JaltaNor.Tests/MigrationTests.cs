using JaltaNor.DAL;
using JaltaNor.DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNor.Tests;

/// <summary>
/// D5: the design-time factory's context migrates a new SQLite file through Init and v4_Penalties.
/// </summary>
public class MigrationTests
{
    [Fact]
    public void MigrateBuildsADatabaseThatStoresTheRebuiltTables()
    {
        var folder = Directory.CreateTempSubdirectory("jaltanor-migrate").FullName;
        var previous = Environment.CurrentDirectory;
        Environment.CurrentDirectory = folder;
        try
        {
            using (var db = new DevelopContextFactory().CreateDbContext(Array.Empty<string>()))
            {
                db.Database.Migrate();
                Assert.Equal(new[] { "20230101000000_Init", "20230207100428_v4_Penalties" }, db.Database.GetAppliedMigrations());

                var championship = new Championship { UniqueName = "gt3", Name = "GT3" };
                db.Add(new Driver { Name = "Max", RaceNumberRaw = 1, LeagueRolesRaw = new byte[] { 5 } });
                db.Add(new Team { Name = "Red", UniqueName = "red" });
                db.Add(new Season { Name = "S1", Championship = championship, DaysBetweenEvents = 14 });
                db.SaveChanges();
            }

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
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }
    }
}
