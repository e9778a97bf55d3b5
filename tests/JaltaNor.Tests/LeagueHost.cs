using JaltaNor.DAL;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.Interfaces;
using JaltaNor.WEB.Shared.Models;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaltaNor.Tests;

/// <summary>
/// The data layer joined as a caller joins it: AddDbContext on an open in-memory SQLite database
/// created from the model, and AddRepositoriesDb.
/// </summary>
internal sealed class LeagueHost : IDisposable
{
    private readonly SqliteConnection _connection;

    /// <summary>
    /// Hosts given the same name share one in-memory database, each through its own connection.
    /// </summary>
    public LeagueHost(string? databaseName = null)
    {
        DatabaseName = databaseName ?? Guid.NewGuid().ToString("N");
        _connection = new SqliteConnection($"Data Source={DatabaseName};Mode=Memory;Cache=Shared");
        _connection.Open();
        Collection.AddDbContext<LeagueDb>(o => o.UseSqlite(_connection));
        Collection.AddRepositoriesDb();
        Services = Collection.BuildServiceProvider();
        Db.Database.EnsureCreated();
    }

    public string DatabaseName { get; }

    public ServiceCollection Collection { get; } = new();

    public ServiceProvider Services { get; }

    public LeagueDb Db => Services.GetRequiredService<LeagueDb>();

    public IRepository<T> Repo<T>() where T : class, IEntity, new() => Services.GetRequiredService<IRepository<T>>();

    public static DatabaseChangeDetails Change(bool isTracked = true) =>
        new(DatabaseChangeMethod.Update) { Change = "test change", DatabaseCategory = DatabaseCategory.Nation, IsNotTrackThisChange = !isTracked };

    /// <summary>
    /// Waits, a bounded time, for a write that runs in the background.
    /// </summary>
    public static async Task WaitUntil(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++) await Task.Delay(50);
        Assert.True(condition());
    }

    public void Dispose()
    {
        Services.Dispose();
        _connection.Dispose();
    }
}
