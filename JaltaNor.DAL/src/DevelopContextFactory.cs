/*
 * Gives EF Core design-time tools, such as migrations, a LeagueDb that uses a local SQLite file.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Design;
using JaltaNor.DAL.Context;

namespace JaltaNor.DAL
{
    public class DevelopContextFactory : IDesignTimeDbContextFactory<LeagueDb>
    {
        public LeagueDb CreateDbContext(string[] args)
        {
            var optionBuilder = new DbContextOptionsBuilder<LeagueDb>();
            // The relative path makes the file resolve against the working directory the tool runs
            // in.
            optionBuilder.UseSqlite("Data Source=league_develop.db");
            return new LeagueDb(optionBuilder.Options);
        }
    } 

}
