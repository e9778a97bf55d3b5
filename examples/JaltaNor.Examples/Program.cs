// A short example of both libraries: the league data layer on a SQLite file, and the renderer
// drawing a session. Usage: dotnet run --project examples/JaltaNor.Examples -- [output folder]
using JaltaNor.DAL;
using JaltaNor.DAL.Context;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.Repositories;
using JaltaNor.DAL.SettingsStore;
using JaltaNor.FlexRenderer;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.RenderObjects;
using JaltaNor.FlexRenderer.RenderServices;
using JaltaNor.Interfaces;
using JaltaNor.SharedLibrary.Models;
using JaltaNor.WEB.Shared.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

var outputFolder = Path.GetFullPath(args.Length > 0 ? args[0] : "example-output");
Directory.CreateDirectory(outputFolder);

// Data layer: LeagueDb on a SQLite file, its schema from the project's migrations.
var dbFile = Path.Combine(outputFolder, "league.db");
File.Delete(dbFile);
var services = new ServiceCollection();
services.AddDbContext<LeagueDb>(o => o.UseSqlite($"Data Source={dbFile}"));
services.AddRepositoriesDb();
using var provider = services.BuildServiceProvider();
provider.GetRequiredService<LeagueDb>().Database.Migrate();

var nations = provider.GetRequiredService<IRepository<Nation>>();
var change = new DatabaseChangeDetails(DatabaseChangeMethod.Add) { DatabaseCategory = DatabaseCategory.Nation, Change = "add nations" };
await nations.AddAsync(new Nation { Name = "Italy", Code = "IT" }, change);
await nations.AddItemsAsync(new List<Nation> { new() { Name = "Spain", Code = "ES" }, new() { Name = "Japan", Code = "JP" } }, change);
Console.WriteLine("Nations: " + string.Join(", ", nations.Items.OrderBy(n => n.Id).Select(n => $"{n.Id} {n.Name}")));

var settings = new LeagueSettingsBundle(provider.GetRequiredService<ISettingsStore<LeagueSetting>>());
settings.LeagueName = "Example League";
Console.WriteLine($"League setting: {settings.LeagueName}, standings show {settings.StandingsMaxDrivers} drivers");

var jsonFile = Path.Combine(outputFolder, "nations.json");
await nations.ExportExternalDataToFileAsync(nations.Items.ToList(), jsonFile);
var imported = await nations.ImportExternalDataFromFileAsync(jsonFile);
Console.WriteLine($"Exported to {jsonFile} and read back: " + string.Join(", ", imported!.Select(n => n.Name)));

// The settings store writes in the background; the change log is read once that write has landed.
await Task.Delay(500);
Console.WriteLine("Change-log rows: " + (await provider.GetRequiredService<DatabaseChangesRepository>().GetItemsAsync()).Count);

// Renderer: the live overlay of a session, and the same layout through RenderProcessor at half size.
var overlayFile = Path.Combine(outputFolder, "overlay.png");
new Renderer().Render(RenderType.OverlayLive, overlayFile, new SessionRenderObject { Name = "Race 1 - Monza" });

var halfFile = Path.Combine(outputFolder, "overlay_half.png");
var layout = new LayoutDescription { LayoutName = "race_results", DirectoryName = "race_results", RenderType = RenderType.OverlayLive };
RenderProcessor.RenderToFile(layout, halfFile, new RenderOptions { FinalImageQualityPercentage = 50 },
    new object[] { new SessionRenderObject { Name = "Qualifying - Suzuka" } });

foreach (var file in new[] { overlayFile, halfFile })
{
    var info = SixLabors.ImageSharp.Image.Identify(file);
    Console.WriteLine($"{file}: {info.Width}x{info.Height}");
}
