/*
 * Checks two rules of the data layer, each against its own in-memory LeagueHost. Deleting a nation
 * that a track still references throws DbUpdateException, leaves the entity Unchanged and writes
 * no log row. Exporting team colours and game release dates writes them as text, and importing
 * that text gives back the stored values.
 */
using JaltaNor.DAL.Entities;
using Microsoft.EntityFrameworkCore;

namespace JaltaNor.Tests;

/// <summary>
/// The rules the data layer's jobs rest on: restricted deletes and the JSON forms of startup data.
/// </summary>
public class DataRuleTests
{
    [Fact]
    public async Task RemovingARowThatIsStillReferencedFailsAndKeepsTheItemTracked()
    {
        using var host = new LeagueHost();
        var italy = await host.Repo<Nation>().AddAsync(new Nation { Name = "Italy" }, LeagueHost.Change());
        await host.Repo<Track>().AddAsync(new Track { UniqueName = "monza", NationId = italy.Id }, LeagueHost.Change());
        // With the tracker cleared, the failed remove must attach italy itself, so the asserted
        // state is the one the repository leaves after a failure.
        host.Db.ChangeTracker.Clear();

        await Assert.ThrowsAsync<DbUpdateException>(() => host.Repo<Nation>().RemoveAsync(italy, LeagueHost.Change()));

        Assert.Equal(EntityState.Unchanged, host.Db.Entry(italy).State);
        Assert.Equal(1, host.Db.Nationalities.AsNoTracking().Count());

        // The next write saves and logs only itself, not the delete that failed.
        await host.Repo<Nation>().AddAsync(new Nation { Name = "France" }, LeagueHost.Change());
        // The two setup adds and France give three log rows. A row from the failed delete would
        // make four.
        Assert.Equal(3, host.Db.DatabaseChanges.AsNoTracking().Count());
    }

    [Fact]
    public async Task ColoursAndDatesTakeTheirFileFormsAndReadBack()
    {
        using var host = new LeagueHost();
        var folder = Directory.CreateTempSubdirectory("jaltanor-rules").FullName;
        try
        {
            await host.Repo<Team>().ExportExternalDataAsync(new List<Team> { new() { Name = "Red", UniqueName = "red", ColorRaw = 0x01020304 } }, folder);
            await host.Repo<Game>().ExportExternalDataAsync(new List<Game> { new() { UniqueName = "f1", ReleaseDate = new DateTime(2023, 6, 16, 10, 0, 0) } }, folder);

            // The expected text lists the bytes of 0x01020304 from the lowest up.
            Assert.Contains("\"Color\": \"4,3,2,1\"", File.ReadAllText(Path.Combine(folder, "teams.json")));
            // Only day, month and year are written, so the 10:00 time is lost, and the read-back
            // at 43 expects midnight.
            Assert.Contains("\"ReleaseDate\": \"16.06.2023\"", File.ReadAllText(Path.Combine(folder, "games.json")));
            Assert.Equal(0x01020304, (await host.Repo<Team>().ImportExternalDataAsync(folder))!.Single().ColorRaw);
            Assert.Equal(new DateTime(2023, 6, 16), (await host.Repo<Game>().ImportExternalDataAsync(folder))!.Single().ReleaseDate);
        }
        finally
        {
            Directory.Delete(folder, true);
        }
    }
}
