/*
 * Tests the JSON import and export of repositories. Files are read from and written to the
 * built-in folder StartupDataPath, the user folder StartupDataUserPath, and a temporary folder
 * given explicitly. The constructor makes sure the built-in folder exists before a test writes
 * into it. Dispose removes the temporary folder and the named files the tests leave in the default
 * folders, so later tests do not read them.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.ExternalData;
using JaltaNor.SharedLibrary.ObjectManager;

namespace JaltaNor.Tests;

/// <summary>
/// D3: startup data through the repositories' import and export, in the default folders.
/// </summary>
public class StartupDataTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder under the system temp path.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("jaltanor-startup").FullName;

    public StartupDataTests()
    {
        Directory.CreateDirectory(PathManager.StartupDataPath);
    }

    [Fact]
    public async Task ImportMergesUserEntriesFirstOverBuiltInOnes()
    {
        using var host = new LeagueHost();
        // The built-in file ends with a trailing comma and a trailing comment, so the import has
        // to accept both.
        File.WriteAllText(Path.Combine(PathManager.StartupDataPath, "nations.json"),
            """[ { "Name": "Italy", "Code": "IT" }, { "Name": "Spain", "Code": "ES" }, ]  // built in""");
        File.WriteAllText(Path.Combine(PathManager.StartupDataUserPath, "nations.json"),
            """[ { "Name": "Italy", "Code": "ITA" }, { "Name": "Japan", "Code": "JP" } ]""");

        var nations = await host.Repo<Nation>().ImportExternalDataAsync();

        // Italy takes its code from the user file (ITA over IT), and Japan comes only from the
        // user file. Spain, present only in the built-in file, follows after the user entries.
        Assert.Equal(new[] { "Italy ITA", "Japan JP", "Spain ES" }, nations!.Select(n => $"{n.Name} {n.Code}"));
    }

    [Fact]
    public async Task ExportWritesTheUserFolderAndFolderAndFileFormsReadBack()
    {
        using var host = new LeagueHost();
        var tracks = host.Repo<Track>();
        var data = new List<Track> { new() { UniqueName = "monza", Nation = new Nation { Name = "Italy" }, TrackType = TrackType.Road } };

        // The same data is exported three ways: to the default user folder, to a given folder and
        // to a given file.
        await tracks.ExportExternalDataAsync(data);
        await tracks.ExportExternalDataAsync(data, _folder);
        await tracks.ExportExternalDataToFileAsync(data, Path.Combine(_folder, "copy.json"));

        // Tracks are written to circuits.json, with the enum written as its name rather than a
        // number.
        Assert.Contains("\"TrackType\": \"Road\"", File.ReadAllText(Path.Combine(PathManager.StartupDataUserPath, "circuits.json")));
        var fromFolder = await tracks.ImportExternalDataAsync(_folder);
        var fromFile = await tracks.ImportExternalDataFromFileAsync(Path.Combine(_folder, "copy.json"));
        // The import rebuilds the nested Nation from the exported data, so its name reads back as
        // Italy.
        Assert.Equal("monza Italy Road", fromFolder!.Single() is var t ? $"{t.UniqueName} {t.Nation.Name} {t.TrackType}" : null);
        Assert.Equal("monza", fromFile!.Single().UniqueName);
    }

    [Fact]
    public async Task ChampionshipsWriteTheirReferencesByNameAndReadThemBack()
    {
        using var host = new LeagueHost();
        var championship = new Championship
        {
            UniqueName = "f1_2023",
            RaceType1 = DAL.Entities.Base.RaceType.Sprint,
            TeamsJson = { new Team { Name = "Red", UniqueName = "red_team" } },
            CarsJson = { new Car { UniqueName = "rb19" } },
        };

        await host.Repo<Championship>().ExportExternalDataAsync(new List<Championship> { championship }, _folder);
        var text = File.ReadAllText(Path.Combine(_folder, "championships.json"));
        var imported = (await host.Repo<Championship>().ImportExternalDataAsync(_folder))!.Single();
        // PublicExternalDataProvider reads the same folder and must also resolve the team
        // reference.
        var published = (await PublicExternalDataProvider.GetExternalChampionships(_folder))!.Single();

        // Teams are written as an array of unique names rather than whole objects.
        // ReplaceLineEndings keeps this check independent of the platform's newline.
        Assert.Contains("\"Teams\": [\n      \"red_team\"\n    ]", text.ReplaceLineEndings("\n"));
        Assert.Contains("\"RaceType1\": \"Sprint\"", text);
        Assert.Equal(("red_team", "rb19"), (imported.TeamsJson.Single().UniqueName, imported.CarsJson.Single().UniqueName));
        Assert.Equal("red_team", published.TeamsJson.Single().UniqueName);
    }

    [Fact]
    public async Task BrokenFilesAndTypesWithoutAFileAreRefused()
    {
        using var host = new LeagueHost();
        // The JSON is cut off mid-object, and the import has to refuse it with
        // InvalidDataException.
        File.WriteAllText(Path.Combine(_folder, "nations.json"), "[ { \"Name\": ");

        await Assert.ThrowsAsync<InvalidDataException>(() => host.Repo<Nation>().ImportExternalDataAsync(_folder));
        // Season has no data file: importing it gives null and exporting it throws
        // InvalidOperationException.
        Assert.Null(await host.Repo<Season>().ImportExternalDataAsync(_folder));
        await Assert.ThrowsAsync<InvalidOperationException>(() =>
            host.Repo<Season>().ExportExternalDataAsync(new List<Season> { new() { Name = "S1" } }, _folder));
    }

    public void Dispose()
    {
        // The temporary folder is deleted with its contents, and File.Delete skips any of these
        // files that a test did not create.
        Directory.Delete(_folder, true);
        foreach (var file in new[] { Path.Combine(PathManager.StartupDataPath, "nations.json"), Path.Combine(PathManager.StartupDataUserPath, "nations.json"), Path.Combine(PathManager.StartupDataUserPath, "circuits.json") })
            File.Delete(file);
    }
}
