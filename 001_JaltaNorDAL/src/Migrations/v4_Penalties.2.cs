#nullable disable

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using JaltaNor.DAL.Context;
using System;

namespace JaltaNor.DAL.Migrations
{
    [DbContext(typeof(LeagueDb))]
    [Migration("20230207100428_v4_Penalties")]
    public partial class v4_Penalties : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates the penalties table; each row belongs to exactly one session result and may
            // point to at most one incident. Guid keys are stored as SQLite BLOB columns.
            migrationBuilder.CreateTable(
                name: "RaceSessionPenalties",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "BLOB", maxLength: 36, nullable: false),
                    IncidentId = table.Column<Guid>(type: "BLOB", maxLength: 36, nullable: true),
                    RaceSessionResultId = table.Column<Guid>(type: "BLOB", maxLength: 36, nullable: false),
                    RaceNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    Reason = table.Column<int>(type: "INTEGER", maxLength: 10, nullable: false),
                    PenaltyDescription = table.Column<string>(type: "TEXT", maxLength: 4000, nullable: false),
                    Value = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    ProtestSessionResultId = table.Column<Guid>(type: "BLOB", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_RaceSessionPenalties", x => x.Id);
                    // No onDelete is given here, so deleting an incident that still has a penalty
                    // is not cascaded and the penalty keeps its IncidentId.
                    table.ForeignKey(
                        name: "FK_RaceSessionPenalties_RaceSessionIncidents_IncidentId",
                        column: x => x.IncidentId,
                        principalTable: "RaceSessionIncidents",
                        principalColumn: "Id");
                    // Deleting a session result cascades and removes all of its penalties.
                    table.ForeignKey(
                        name: "FK_RaceSessionPenalties_RaceSessionResults_RaceSessionResultId",
                        column: x => x.RaceSessionResultId,
                        principalTable: "RaceSessionResults",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Unique filtered index: an incident can carry at most one penalty, while any number
            // of penalties may have no incident, because rows with a null IncidentId are left out
            // of the index.
            migrationBuilder.CreateIndex(
                name: "IX_RaceSessionPenalties_IncidentId",
                table: "RaceSessionPenalties",
                column: "IncidentId",
                unique: true,
                filter: "IncidentId IS NOT NULL");

            // Non-unique, so one session result can hold many penalties.
            migrationBuilder.CreateIndex(
                name: "IX_RaceSessionPenalties_RaceSessionResultId",
                table: "RaceSessionPenalties",
                column: "RaceSessionResultId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and foreign keys, so Down needs no
            // separate drop steps.
            migrationBuilder.DropTable(
                name: "RaceSessionPenalties");
        }
    }
}
