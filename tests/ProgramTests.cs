/*
 * Tests the program's static helpers and search filters against fresh temporary folders: reading
 * preferences from a SQLite database reached through PreferencesService.ConnectionString, the
 * saved-boolean check, the coordinate text of a place, world folder listing under %APPDATA%, and
 * the view model's case-insensitive field filters. Each test that touches the file system first
 * points ApplicationPath or APPDATA at a new folder from NewFolder, so no test sees another's
 * files.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Runtime.CompilerServices;
using MinecraftPlaces;
using Xunit;

// Functions.ApplicationPath and %APPDATA% are shared by the whole program, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgramTests
{
    private static string NewFolder()
    {
        // The trailing separator gives the same form RetrieveDirectoryInfo gives ApplicationPath,
        // so a file name can be appended directly, and the GUID makes each folder new.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(folder);
        return folder;
    }

    [Fact]
    public void GetPreferencesReadsTheStoredFileAndGivesNoneWithoutIt()
    {
        Functions.ApplicationPath = NewFolder();
        // The folder is new, so no preferences are expected yet.
        Assert.Empty(PreferencesService.GetPreferences());

        using (var connection = new SQLiteConnection(PreferencesService.ConnectionString))
        {
            connection.Open();
            using var command = new SQLiteCommand(connection);
            // The test builds the table itself with exactly two rows, which is why a count of 2 is
            // asserted below.
            command.CommandText = "CREATE TABLE Preferences (Uid INTEGER PRIMARY KEY AUTOINCREMENT, Preference nvarchar(128), Value nvarchar(128));"
                + "INSERT INTO Preferences (Preference, Value) VALUES ('Application.Search.Category', 'Notes'), ('Application.Interface.ShowWorlds', 'False')";
            command.ExecuteNonQuery();
        }

        var preferences = PreferencesService.GetPreferences();
        Assert.Equal(2, preferences.Count);
        Assert.Equal("Notes", preferences["Application.Search.Category"]);
        Assert.False(DataValidation.IsTrue(preferences["Application.Interface.ShowWorlds"]));
    }

    [Fact]
    public void IsTrueAcceptsOnlySavedTrue()
    {
        Assert.True(DataValidation.IsTrue(true.ToString()));
        Assert.True(DataValidation.IsTrue("true"));
        Assert.False(DataValidation.IsTrue(false.ToString()));
        Assert.False(DataValidation.IsTrue("yes"));
        Assert.False(DataValidation.IsTrue(null));
    }

    [Fact]
    public void PlaceTextJoinsTheCoordinates()
    {
        var place = PlacesService.PlaceItem("1", "Base", "10", "64", "-5", "", "World");
        Assert.Equal("10 64 -5", place.Coordinates);
        Assert.Equal("Base is located at X Y Z of 10 64 -5.", place.PlaceAndCoordinates);

        place.X = "";
        // With X empty the text is "64 -5", with no leading space, so empty coordinates are left
        // out of the joined text.
        Assert.Equal("64 -5", place.Coordinates);
    }

    [Fact]
    public void GetWorldsListsTheSavesFoldersSortedAndNoneWithoutThem()
    {
        string appData = NewFolder();
        string saves = Path.Combine(appData, ".minecraft", "saves");
        Environment.SetEnvironmentVariable("APPDATA", appData);
        Assert.Empty(Functions.GetWorlds());

        Directory.CreateDirectory(Path.Combine(saves, "Second"));
        Directory.CreateDirectory(Path.Combine(saves, "First"));
        // The plain file must not be listed, and "First" comes before "Second" even though it was
        // created later.
        File.WriteAllText(Path.Combine(saves, "notes.txt"), "");
        Assert.Equal(new[] { "First", "Second" }, Functions.GetWorlds());
    }

    [Fact]
    public void SearchFiltersMatchTheirFieldIgnoringCase()
    {
        // The constructor reads the places through WPF, which has no runtime here.
        var search = (PlacesViewModel)RuntimeHelpers.GetUninitializedObject(typeof(PlacesViewModel));
        var place = PlacesService.PlaceItem("1", "Base Camp", "10", "64", "-5", "by the river", "Overworld");

        // SearchFilter must be set before any filter runs, since the uninitialized object never
        // ran the field initializer of the backing field.
        search.SearchFilter = "camp";
        Assert.True(search.PlaceFilter(place));
        Assert.False(search.NotesFilter(place));

        search.SearchFilter = "64 -5";
        Assert.True(search.CoordinatesFilter(place));
        // "64 -5" spans two fields, so it matches the joined Coordinates but not Y alone, which
        // holds "64".
        Assert.False(search.YFilter(place));
    }
}
