/*
 * Reverses the penalty-system schema change by removing its tables, the columns and indexes it
 * added to Seasons, Championships and Drivers, and restoring the single LeagueRole column on
 * Drivers. The steps run in dependency order: references first, then tables, then indexes and
 * columns.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace JaltaNor.DAL.Migrations
{
    /// <inheritdoc />
    public partial class v4_Penalties : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Both foreign keys pointing at PenaltySystems are dropped first, because that table
            // cannot be dropped while other tables still reference it.
            migrationBuilder.DropForeignKey(
                name: "FK_Championships_PenaltySystems_PenaltySystemId",
                table: "Championships");

            migrationBuilder.DropForeignKey(
                name: "FK_Seasons_PenaltySystems_PenaltySystemId",
                table: "Seasons");

            migrationBuilder.DropTable(
                name: "PenaltyItems");

            migrationBuilder.DropTable(
                name: "PenaltyPointsThresholds");

            migrationBuilder.DropTable(
                name: "PenaltyOffenses");

            migrationBuilder.DropTable(
                name: "PenaltySystems");

            // Each index is dropped before the PenaltySystemId column it covers is removed below.
            migrationBuilder.DropIndex(
                name: "IX_Seasons_PenaltySystemId",
                table: "Seasons");

            migrationBuilder.DropIndex(
                name: "IX_Championships_PenaltySystemId",
                table: "Championships");

            migrationBuilder.DropColumn(
                name: "DaysBetweenEvents",
                table: "Seasons");

            migrationBuilder.DropColumn(
                name: "DriverPointsSpecialRaw",
                table: "Seasons");

            migrationBuilder.DropColumn(
                name: "PenaltySystemId",
                table: "Seasons");

            migrationBuilder.DropColumn(
                name: "TeamPointsSpecialRaw",
                table: "Seasons");

            migrationBuilder.DropColumn(
                name: "LeagueRoles",
                table: "Drivers");

            migrationBuilder.DropColumn(
                name: "LeagueRolesUserRaw",
                table: "Drivers");

            migrationBuilder.DropColumn(
                name: "PenaltySystemId",
                table: "Championships");

            // A NOT NULL column added to a table that already has rows needs a default, so every
            // existing driver gets LeagueRole 0.
            migrationBuilder.AddColumn<int>(
                name: "LeagueRole",
                table: "Drivers",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);
        }
    }
}
