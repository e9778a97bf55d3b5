/*
 * Tests that LeagueSettingsBundle reads defaults before any save and that its writes reach the
 * database. They check this by reading through a second LeagueHost opened on the same
 * DatabaseName, which has its own settings store. Saves are checked by polling with
 * LeagueHost.WaitUntil rather than by reading once. Other tests cover four more cases: a save
 * cancelled while the DbConcentrator semaphore is held, a value type the store cannot keep, the
 * ordering of DatabaseChangesRepository, and the AltVersion recorded on each change row.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Repositories;
using JaltaNor.DAL.SettingsStore;
using JaltaNor.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace JaltaNor.Tests;

/// <summary>
/// D2: LeagueSettingsBundle over the registered settings store. D4: DatabaseChangesRepository.
/// </summary>
public class SettingsAndChangeLogTests
{
    [Fact]
    public async Task SettingsBundleGivesDefaultsThenSavedValuesAlsoToANewStore()
    {
        using var host = new LeagueHost();
        var bundle = new LeagueSettingsBundle(host.Services.GetRequiredService<ISettingsStore<LeagueSetting>>());

        // Before anything is saved, the bundle gives these defaults: an empty name, 20 drivers in
        // the standings, reserves shown and no logo.
        Assert.Equal((string.Empty, 20, true, null), (bundle.LeagueName, bundle.StandingsMaxDrivers, bundle.IsStandingsShowReserves, bundle.LeagueLogo));

        bundle.LeagueFullName = "Example League";
        bundle.RenderOutputQuality = 70;
        bundle.IsLineupsRenderReserves = true;
        bundle.LeagueLogo = new byte[] { 1, 2, 3 };
        // LeagueId must parse as a GUID and keep the same value on a second read.
        var leagueId = bundle.LeagueId;
        Assert.True(Guid.TryParse(leagueId, out _));
        Assert.Equal(leagueId, bundle.LeagueId);

        // A store of another host on the same database has its own cache and context, so what it
        // reads shows that the writes reached the database.
        (string, int, bool, byte[]?, string) Stored()
        {
            using var other = new LeagueHost(host.DatabaseName);
            var store = other.Services.GetRequiredService<ISettingsStore<LeagueSetting>>();
            var fresh = new LeagueSettingsBundle(store);
            // LeagueId is read from the store, since the bundle would create and save one.
            return (fresh.LeagueFullName, fresh.RenderOutputQuality, fresh.IsLineupsRenderReserves, fresh.LeagueLogo,
                store.GetSetting(nameof(fresh.LeagueId), string.Empty));
        }
        await LeagueHost.WaitUntil(() => Stored() is var s && s.Item1 != string.Empty && s.Item3 && s.Item4 != null && s.Item5 == leagueId);
        var stored = Stored();
        Assert.Equal(("Example League", 70, true, leagueId), (stored.Item1, stored.Item2, stored.Item3, stored.Item5));
        Assert.Equal(new byte[] { 1, 2, 3 }, stored.Item4);

        // Setting the logo to null must clear the stored value, so the test waits until a fresh
        // store reads null as well.
        bundle.LeagueLogo = null;
        Assert.Null(bundle.LeagueLogo);
        await LeagueHost.WaitUntil(() => Stored().Item4 == null);
    }

    [Fact]
    public async Task ANewSettingSavedTwiceWithoutWaitingKeepsOneRowWithTheSecondValue()
    {
        using var host = new LeagueHost();
        var bundle = new LeagueSettingsBundle(host.Services.GetRequiredService<ISettingsStore<LeagueSetting>>());

        // Both assignments happen with no wait between them. The test expects exactly one
        // LeagueName row, holding "Second", so the later save must neither add a duplicate row nor
        // be overwritten by the earlier one.
        bundle.LeagueName = "First";
        bundle.LeagueName = "Second";

        // Read through another host, as on the next start of the program.
        using var other = new LeagueHost(host.DatabaseName);
        // AsNoTracking makes each poll return the values now in the database rather than entities
        // already tracked by the context.
        List<LeagueSetting> Rows() => other.Db.LeagueSettings.AsNoTracking().Where(s => s.Name == nameof(bundle.LeagueName)).ToList();
        await LeagueHost.WaitUntil(() => Rows().Any(r => r.Value == "Second"));
        Assert.Equal("Second", Assert.Single(Rows()).Value);
        Assert.Equal("Second", new LeagueSettingsBundle(other.Services.GetRequiredService<ISettingsStore<LeagueSetting>>()).LeagueName);
    }

    [Fact]
    public async Task ShowAllLineupsAndReservesReadsFalseUntilSavedThenTrueAlsoThroughANewStore()
    {
        using var host = new LeagueHost();
        var bundle = new LeagueSettingsBundle(host.Services.GetRequiredService<ISettingsStore<LeagueSetting>>());
        // An unsaved flag reads false.
        Assert.False(bundle.IsStandingsShowAllLineupsAndReserves);

        bundle.IsStandingsShowAllLineupsAndReserves = true;

        Assert.True(bundle.IsStandingsShowAllLineupsAndReserves);
        using var other = new LeagueHost(host.DatabaseName);
        // The test waits for the row to exist before a new store is asked for the value.
        await LeagueHost.WaitUntil(() => other.Db.LeagueSettings.AsNoTracking().Any(s => s.Name == nameof(bundle.IsStandingsShowAllLineupsAndReserves)));
        Assert.True(new LeagueSettingsBundle(other.Services.GetRequiredService<ISettingsStore<LeagueSetting>>()).IsStandingsShowAllLineupsAndReserves);
    }

    [Fact]
    public async Task ASaveCancelledWhileWaitingForTheDatabaseReleasesNoSlot()
    {
        using var host = new LeagueHost();
        var semaphore = host.Services.GetRequiredService<DbConcentrator>().Semaphore;
        // Holding the semaphore makes the save wait for it. Cancelling then has to end the save
        // with an OperationCanceledException.
        await semaphore.WaitAsync();
        using var cancel = new CancellationTokenSource();
        var save = host.Repo<LeagueSetting>().AddOrUpdateAsync(new LeagueSetting { Name = "LeagueName", Type = "String", Value = "A" }, LeagueHost.Change(), cancel.Token);

        cancel.Cancel();
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => save);
        semaphore.Release();

        // After the test's own release the count is back to 1, so the cancelled save did not
        // release a slot it never took.
        Assert.Equal(1, semaphore.CurrentCount);
    }

    [Fact]
    public void ASettingThatCannotBeStoredIsNotReadBackFromTheCache()
    {
        using var host = new LeagueHost();
        var store = host.Services.GetRequiredService<ISettingsStore<LeagueSetting>>();

        // The test expects this double to come back as the given default, 0.5, so a value the
        // store cannot keep is not served from its cache either.
        store.SaveSetting("Ratio", 1.5);

        Assert.Equal(0.5, store.GetSetting("Ratio", 0.5));
    }

    [Fact]
    public async Task ChangeLogListsNewestFirstAndAltVersionReachesLaterChanges()
    {
        using var host = new LeagueHost();
        var nations = host.Repo<Nation>();
        var changes = host.Services.GetRequiredService<DatabaseChangesRepository>();
        // With no changes recorded, GetLastChangeAsync gives null.
        Assert.Null(await changes.GetLastChangeAsync());

        foreach (var name in new[] { "A", "B", "C" })
            await nations.AddAsync(new Nation { Name = name }, LeagueHost.Change());

        var items = await changes.GetItemsAsync();
        // Ids come back in descending order, so the first item is the newest change.
        Assert.Equal(items.Select(c => c.Id).OrderByDescending(id => id), items.Select(c => c.Id));
        Assert.Equal(items.First().Id, (await changes.GetLastChangeAsync())!.Id);
        // GetLastChangesAsync(2) gives the same two changes as the first two items of the full
        // list.
        Assert.Equal(items.Take(2).Select(c => c.Id), (await changes.GetLastChangesAsync(2)).Select(c => c.Id));

        await changes.IncreaseAltVersion();
        await nations.AddAsync(new Nation { Name = "D" }, LeagueHost.Change());

        // The test expects the AltVersion of every change row, in id order, to be 0, 0, 1, 1 after
        // IncreaseAltVersion and the add that follows it.
        var versions = host.Db.DatabaseChanges.AsNoTracking().OrderBy(c => c.Id).Select(c => c.AltVersion).ToList();
        Assert.Equal(new[] { 0, 0, 1, 1 }, versions);
    }
}
