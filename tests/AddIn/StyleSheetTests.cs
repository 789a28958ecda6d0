/*
 * Exercises the style-sheet database through Definitions on a copy of the shipped database in a
 * temporary folder. The tests add sheets and items, read them back by check number, and export,
 * import and combine them. AddHouseSheet builds one known sheet and exports it; Rows flattens
 * every check's bespoke data for a sheet into text, so two sheets can be compared whole. The
 * constructor makes the copy before creating Definitions, and Dispose restores the settings folder
 * and deletes the copy.
 */
using System;
using System.IO;
using System.Text;
using BitFactory.Logging;
using IxvoTro.Properties;
using TorvoTor.PerfectIt.Styles;
using Xunit;

namespace UnitTests.AddIn
{
    // Points Settings.Default.AppSettingsFolder elsewhere, as TaskPaneTests do, so the two never run at once.
    [Collection("Preferences file")]
    public class StyleSheetTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "styles-" + Guid.NewGuid().ToString("N"));
        private readonly string savedFolder = Settings.Default.AppSettingsFolder;
        private readonly Definitions styles;

        public StyleSheetTests()
        {
            // As on a first run: the database shipped beside IxvoTro.dll is copied to the user's
            // folder (here a temporary one) and the pane sets CheckDatabases.
            Directory.CreateDirectory(folder);
            Settings.Default.AppSettingsFolder = folder;
            // The copy is made before Definitions is constructed, so the sheets the tests write go
            // into this temporary database.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.StyleDatabaseFileRunning),
                Path.Combine(folder, Settings.Default.StyleDatabaseFile));
            styles = new Definitions(new MemoryLogger()) { CheckDatabases = true };
        }

        public void Dispose()
        {
            Settings.Default.AppSettingsFolder = savedFolder;
            Directory.Delete(folder, true);
        }

        private string AddHouseSheet()
        {
            // The sheet gets an exclusion and a find-replace pair under check 16, and two caption
            // settings under check 4, and is then exported to House.txt.
            styles.DatabaseDo(Definitions.DataBaseAction.NewStyle, "House", "");
            styles.AddItem(16, "House", "", "", "NATO", "", "");
            styles.AddItem(16, "House", "UN", "United Nations\r", "", "", "");
            styles.AddItem(4, "House", "", "", "", "Caption Figure", "Sentence case");
            styles.AddItem(4, "House", "", "", "", "Caption Table", "Sentence case");
            string file = Path.Combine(folder, "House.txt");
            styles.Export("House", file, true);
            return file;
        }

        private string Rows(string style)
        {
            styles.CurrentStyle = style;
            var text = new StringBuilder();
            for (int test = 0; test < 33; test++)
            {
                // Each line holds whether the check has bespoke data and its exclusion string,
                // then every find-replace and setting cell after a "|". BespokeExists loads those
                // fields for its check, so it must be called before they are read.
                text.Append(styles.BespokeExists(test)).Append(styles.strExclude);
                foreach (string s in styles.arrFindReplace) text.Append('|').Append(s);
                foreach (string s in styles.arrSettings) text.Append('|').Append(s);
                text.AppendLine();
            }
            return text.ToString();
        }

        [Fact]
        public void AddedItems_ComeBackFromBespokeExists_AndDeletingTheSheetRemovesThem()
        {
            AddHouseSheet();
            styles.DatabaseDo(Definitions.DataBaseAction.NewStyle, "Agency", "");
            styles.CurrentStyle = "House";

            Assert.True(styles.BespokeExists(16));
            // Exclusions are stored between ¬ marks.
            Assert.Equal("¬NATO¬", styles.strExclude);
            Assert.Equal(new[,] { { "UN", "United Nations\r", "" } }, styles.arrFindReplace);
            // This settings row was not added by AddHouseSheet; it is already present on the new
            // sheet.
            Assert.Equal(new[,] { { "british", "0", "UK" } }, styles.arrSettings);
            Assert.True(styles.BespokeExists(4));
            // The second column is 1 for each caption that was added once.
            Assert.Equal(new[,] { { "Caption Figure", "1", "Sentence case" }, { "Caption Table", "1", "Sentence case" } }, styles.arrSettings);
            Assert.Equal(new[] { "Agency", "House" }, styles.GetTables(""));

            styles.DatabaseDo(Definitions.DataBaseAction.DelStyle, "House", "");
            Assert.Equal(new[] { "Agency" }, styles.GetTables(""));
            Assert.False(styles.BespokeExists(16));
            Assert.False(styles.blnHitError);
        }

        [Fact]
        public void ExportThenImportIntoANewSheet_GivesTheSameRows()
        {
            string file = AddHouseSheet();
            styles.Import("Copy", file);

            Assert.False(styles.blnHitError);
            Assert.Equal(Rows("House"), Rows("Copy"));
        }

        [Fact]
        public void Combine_AddsMissingRowsOnce_AndKeepsTheSettingsTheSheetHasChosen()
        {
            string file = AddHouseSheet();
            styles.DatabaseDo(Definitions.DataBaseAction.NewStyle, "Agency", "");
            styles.AddItem(16, "Agency", "UN", "United Nations\r", "", "", "");
            styles.AddItem(4, "Agency", "", "", "", "Caption Figure", "Title case");

            // Agency already has the UN pair and a Title case caption. After combining, the pair
            // stays at one row and NATO is added. Caption Figure keeps Title case with its count
            // at 2, and Caption Table comes in at 1.
            Assert.True(styles.Combine("Agency", file));
            styles.CurrentStyle = "Agency";
            styles.BespokeExists(16);
            Assert.Equal("¬NATO¬", styles.strExclude);
            Assert.Equal(1, styles.arrFindReplace.GetLength(0));
            styles.BespokeExists(4);
            Assert.Equal(new[,] { { "Caption Figure", "2", "Title case" }, { "Caption Table", "1", "Sentence case" } }, styles.arrSettings);
        }

        [Fact]
        public void ImportUnderANameThatExists_IsAnError_AndLeavesThatSheetAsItWas()
        {
            string file = AddHouseSheet();
            string before = Rows("House");

            // Importing into a name that exists sets blnHitError and logs the reason, leaving the
            // existing rows unchanged.
            styles.Import("House", file);

            Assert.True(styles.blnHitError);
            Assert.Contains("exists already", styles.logger.ToString());
            Assert.Equal(before, Rows("House"));
        }
    }
}
