/*
 * Checks the repositories AddRepositoriesDb registers and the writes they make. All 25 IRepository
 * registrations resolve, along with the settings store and the change-log repository. Adds,
 * updates and removes, single and batched, set Ids and audit stamps from ObjectManager and log one
 * row per tracked call. Every fifth tracked change trims a long log to its 300 newest rows.
 * AddOrUpdate upserts settings by name and is refused for other entities.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Repositories;
using JaltaNor.Interfaces;
using JaltaNor.WEB.Shared;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace JaltaNor.Tests;

/// <summary>
/// D1: the repositories AddRepositoriesDb registers, their writes, audit stamps and change log.
/// </summary>
public class RepositoryTests
{
    [Fact]
    public void EveryRegisteredRepositoryResolves()
    {
        using var host = new LeagueHost();
        // The count comes from the service collection, since the provider cannot list its
        // registrations.
        var repositoryTypes = host.Collection
            .Where(d => d.ServiceType.IsGenericType && d.ServiceType.GetGenericTypeDefinition() == typeof(IRepository<>))
            .Select(d => d.ServiceType)
            .ToList();

        // A new repository registration changes this count of 25.
        Assert.Equal(25, repositoryTypes.Count);
        foreach (var type in repositoryTypes)
            Assert.NotNull(host.Services.GetRequiredService(type));
        Assert.NotNull(host.Services.GetRequiredService<ISettingsStore<LeagueSetting>>());
        Assert.NotNull(host.Services.GetRequiredService<DatabaseChangesRepository>());
    }

    [Fact]
    public async Task WritesStoreStampAndLogEachChange()
    {
        using var host = new LeagueHost();
        // These static values feed both the stamps and the log. The assembly runs its tests one at
        // a time, so no other test changes them meanwhile.
        ObjectManager.UserId = 7;
        ObjectManager.UserName = "steward";
        var nations = host.Repo<Nation>();
        // The lower bound comes from the same time service that stamps the rows.
        var before = ObjectManager.TimeService.CurrentDateTimeUtcUnix;

        var italy = await nations.AddAsync(new Nation { Name = "Italy" }, LeagueHost.Change());
        var batch = new List<Nation> { new() { Name = "Spain" }, new() { Name = "Japan" } };
        await nations.AddItemsAsync(batch, LeagueHost.Change());

        Assert.True(italy.Id > 0 && italy.CreatedAt >= before && italy.UserCreated == 7);
        Assert.All(batch, n => Assert.True(n.Id > 0 && n.UserCreated == 7 && n.CreatedAt >= before));
        Assert.Equal(3, batch.Select(n => n.Id).Append(italy.Id).Distinct().Count());

        italy.Code = "IT";
        await nations.UpdateAsync(italy, LeagueHost.Change());
        batch[0].Code = "ES";
        batch[1].Code = "JP";
        await nations.UpdateItemsAsync(batch, LeagueHost.Change());
        // This add is stored but not logged.
        await nations.AddAsync(new Nation { Name = "Untracked" }, LeagueHost.Change(isTracked: false));

        var stored = host.Db.Nationalities.AsNoTracking().OrderBy(n => n.Id).ToList();
        // In Id order the rows are Italy, Spain, Japan and Untracked; the last was never given a
        // code.
        Assert.Equal(new[] { "IT", "ES", "JP", null }, stored.Select(n => n.Code));
        Assert.All(stored.Take(3), n => Assert.True(n.UpdatedAt >= before && n.UserUpdated == 7));

        await nations.RemoveAsync(italy, LeagueHost.Change());
        await nations.RemoveItemsAsync(batch, LeagueHost.Change());

        Assert.Equal(new[] { "Untracked" }, host.Db.Nationalities.AsNoTracking().Select(n => n.Name));
        var log = host.Db.DatabaseChanges.AsNoTracking().ToList();
        // Six tracked calls give six rows: add, batch add, update, batch update, remove and batch
        // remove. A batch logs one row, and the untracked add logs none.
        Assert.Equal(6, log.Count);
        Assert.All(log, c => Assert.True(c.UserName == "steward" && c.UniqueId.Length == 6 && c.UserCreated == 7));
    }

    [Fact]
    public async Task EveryFifthTrackedChangeTrimsALongLogToTheNewest300()
    {
        using var host = new LeagueHost();
        // The 520 old rows go in straight through the context, so they do not count toward the
        // fifth change.
        host.Db.DatabaseChanges.AddRange(Enumerable.Range(0, 520).Select(i => new DatabaseChange { Change = "old " + i }));
        host.Db.SaveChanges();
        host.Db.ChangeTracker.Clear();
        var nations = host.Repo<Nation>();

        for (var i = 0; i < 4; i++)
            await nations.AddAsync(new Nation { Name = "N" + i }, LeagueHost.Change());
        // Four tracked changes add four rows and trigger no trim: 520 + 4 = 524.
        Assert.Equal(524, host.Db.DatabaseChanges.Count());

        await nations.AddAsync(new Nation { Name = "N4" }, LeagueHost.Change());

        // The 300 newest rows stay, and the fifth change's own row is saved after the trim.
        var ids = host.Db.DatabaseChanges.AsNoTracking().Select(c => c.Id).OrderBy(id => id).ToList();
        Assert.Equal(301, ids.Count);
        // Ids 1 to 524 exist before the trim, the newest 300 of them are 225 to 524, and the fifth
        // change adds 525, giving 301 rows.
        Assert.Equal(225, ids[0]);
    }

    [Fact]
    public async Task AddOrUpdateUpsertsSettingsByNameAndIsRefusedElsewhere()
    {
        using var host = new LeagueHost();
        var settings = host.Repo<LeagueSetting>();

        await settings.AddOrUpdateAsync(new LeagueSetting { Name = "Theme", Type = "Int32", Value = "1" }, LeagueHost.Change());
        // The second call has the same Name, so it updates the row instead of adding one.
        await settings.AddOrUpdateAsync(new LeagueSetting { Name = "Theme", Type = "Int32", Value = "2" }, LeagueHost.Change());

        var row = Assert.Single(host.Db.LeagueSettings.AsNoTracking());
        Assert.Equal("2", row.Value);
        await Assert.ThrowsAsync<NotSupportedException>(() => host.Repo<Nation>().AddOrUpdateAsync(new Nation { Name = "X" }, LeagueHost.Change()));
    }
}
