/*
 * Extension method that registers the data layer with the dependency injection container and
 * returns the same collection, so calls can be chained. Most repositories are transient, each
 * consumer getting its own instance, while DbConcentrator and the league settings store are
 * singletons shared by every consumer. Entity types with no dedicated class, such as
 * DriverSession, LineUp and Driver, map straight onto the generic DbRepository.
 */
using Microsoft.Extensions.DependencyInjection;
using JaltaNor.Interfaces;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;
using JaltaNor.DAL.Repositories;
using JaltaNor.DAL.SettingsStore;
using SeasonsRepository = JaltaNor.DAL.SeasonsRepository;

namespace JaltaNor.DAL;

public static class RepositoryRegistrator
{
    public static IServiceCollection AddRepositoriesDb(this IServiceCollection services)
    {
        services.AddTransient<IRepository<LeagueRole>, LeagueRolesRepository>();
        services.AddTransient<IRepository<PenaltySystem>, PenaltySystemsRepository>();
        services.AddTransient<IRepository<PenaltyPointsThreshold>, PenaltyPointsThresholdsRepository>();
        services.AddTransient<IRepository<PenaltyOffense>, PenaltyOffensesRepository>();
        services.AddTransient<IRepository<PenaltyAction>, PenaltyActionsRepository>();
        services.AddTransient<IRepository<PenaltyItem>, PenaltyItemsRepository>();
        services.AddTransient<IRepository<User>, UserRepository>();
        services.AddTransient<IRepository<Vendor>, VendorsRepository>();
        services.AddTransient<IRepository<Game>, GameRepository>();
        services.AddTransient<IRepository<Championship>, ChampionshipRepository>();
        services.AddTransient<IRepository<Car>, CarRepository>();
        services.AddTransient<IRepository<CarClass>, CarClassRepository>();
        services.AddTransient<IRepository<Season>, SeasonsRepository>();
        services.AddTransient<IRepository<LeagueCategory>, LeagueCategoriesRepository>();
        services.AddTransient<IRepository<Event>, EventsRepository>();
        services.AddTransient<IRepository<SessionResult>, SessionResultsRepository>();
        services.AddTransient<IRepository<DriverSession>, DbRepository<DriverSession>>();
        // As a singleton, the settings store keeps the LeagueSetting repository it was created
        // with for the container's lifetime, and its in-memory cache outlives every transient
        // repository.
        services.AddSingleton<ISettingsStore<LeagueSetting>, SettingsStore<LeagueSetting>>();
        services.AddTransient<IRepository<PointAction>, PointActionsRepository>();
        services.AddTransient<IRepository<LineUp>, DbRepository<LineUp>>();
        services.AddTransient<IRepository<Team>, TeamsRepository>();
        services.AddTransient<IRepository<Track>, TracksRepository>();
        services.AddTransient<IRepository<Driver>, DbRepository<Driver>>();
        services.AddTransient<IRepository<Nation>, NationsRepository>();
        services.AddTransient<IRepository<ImageData>, ImagesRepository>();
        services.AddTransient<IRepository<LeagueSetting>, LeagueSettingsRepository>();
        services.AddTransient<DatabaseChangesRepository>();
        // One DbConcentrator serves the whole container, so its semaphore and cached alternate
        // version are common to every repository that takes it.
        services.AddSingleton<DbConcentrator>();
        services.AddTransient<IExternalDataProvider, ExternalDataProvider>();
        return services;
    }
}
