/*
 * Entity Framework Core context that exposes one table set per league entity, takes its provider
 * and connection settings from the options it is given, and changes model building only to make
 * every foreign key non-cascading.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Linq;
using JaltaNor.DAL.Entities;

namespace JaltaNor.DAL.Context
{
    public class LeagueDb : DbContext
    {
        public DbSet<LeagueSetting> LeagueSettings { get; set; }
        /// <summary>
        /// The set is named Nationalities while the entity type is Nation, so queries go through
        /// context.Nationalities.
        /// </summary>
        public DbSet<Nation> Nationalities { get; set; }
        public DbSet<Driver> Drivers { get; set; }
        public DbSet<Track> Tracks { get; set; }
        public DbSet<Team> Teams { get; set; }
        public DbSet<LineUp> LineUps { get; set; }
        public DbSet<PointAction> PointActions { get; set; }
        public DbSet<DriverSession> DriverSessions { get; set; }
        public DbSet<SessionResult> SessionResults{ get; set; }
        public DbSet<Event> Events { get; set; }
        public DbSet<Season> Seasons { get; set; }
        public DbSet<ImageData> Images { get; set; }
        public DbSet<Car> Cars { get; set; }
        public DbSet<CarClass> CarClasses { get; set; }
        public DbSet<Championship> Championships { get; set; }
        public DbSet<Game> Games { get; set; }
        public DbSet<Vendor> Vendors { get; set; }
        public DbSet<LeagueCategory> LeagueCategories { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<PenaltyItem> PenaltyItems { get; set; }
        public DbSet<PenaltyOffense> PenaltyOffenses { get; set; }
        public DbSet<PenaltyAction> PenaltyActions { get; set; }
        public DbSet<PenaltyPointsThreshold> PenaltyPointsThresholds { get; set; }
        public DbSet<PenaltySystem> PenaltySystems { get; set; }

        public DbSet<DatabaseChange> DatabaseChanges { get; set; }
        public DbSet<LeagueRole> LeagueRoles { get; set; }

        /// <summary>
        /// Options come from the caller, so this class holds no connection details of its own.
        /// </summary>
        public LeagueDb(DbContextOptions<LeagueDb> options) : base(options) { }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Runs after EF Core has found the entity types through the DbSet properties above.
            // Setting Restrict on each foreign key means that deleting a principal row that still
            // has dependents fails instead of cascading or nulling them, so the dependents must be
            // removed or reassigned first.
            foreach (var fk in modelBuilder.Model.GetEntityTypes().SelectMany(e => e.GetForeignKeys()))
                fk.DeleteBehavior = DeleteBehavior.Restrict;
        }
    }
}
