using System;
using System.IO;
using System.Windows.Forms;
using IxvoTro;
using TorvoTor.Licensing;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.AddIn
{
    // Shares the user's preferences file with EngineRulesTests, so the two never run at once.
    [Collection("Preferences file")]
    public class FormsTests : IDisposable
    {
        private readonly Preferences prefs = new Preferences();
        private readonly string file;
        private readonly string saved;

        public FormsTests()
        {
            // Starts from the default selection (checks 21 and 33 on, 7 off), as on a first run.
            file = prefs.strFullFilePath();
            saved = File.Exists(file) ? File.ReadAllText(file) : null;
            File.Delete(file);
            prefs.ReadFromFile();
            prefs.FillTestPrefsArrayFromString();
        }

        public void Dispose()
        {
            if (saved == null) File.Delete(file); else File.WriteAllText(file, saved);
        }

        // Shows the selecter as the pane does, ticks through its list once shown and presses OK;
        // returns the selection the pane reads back from the file, and the number of rows offered.
        private bool[] SelectAndReadBack(Registration.LicenseType license, Action<CheckedListBox> tick, out int intRows)
        {
            int rows = 0;
            using (var form = new TestSelecter(prefs, license))
            {
                form.Shown += (s, e) =>
                {
                    var list = (CheckedListBox)form.Controls["lstTests"];
                    rows = list.Items.Count;
                    tick(list);
                    ((Button)form.Controls["btnOK"]).PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            intRows = rows;
            var read = new Preferences();
            read.ReadFromFile();
            read.FillTestPrefsArrayFromString();
            return read.arrTestsSelected;
        }

        [Fact]
        public void TestSelecter_Ok_SavesTheTickedChecksToThePreferencesFile()
        {
            // Rows follow the available check numbers: row 1 is check 2, row 6 is check 7.
            bool[] arrRead = SelectAndReadBack(Registration.LicenseType.NONE, list =>
            {
                list.SetItemChecked(1, false);
                list.SetItemChecked(6, true);
            }, out int intRows);

            Assert.Equal(28, intRows); // every available check: 1-12, 14, 16, 18-27, 29, 30, 32, 33
            Assert.False(arrRead[2]);
            Assert.True(arrRead[7]);
            Assert.True(arrRead[1] && arrRead[21] && arrRead[33]);
        }

        [Fact]
        public void TestSelecter_StandardLicence_LeavesOutAndSavesOffTheChecksItLacks()
        {
            bool[] arrRead = SelectAndReadBack(Registration.LicenseType.Standard, list => { }, out int intRows);

            Assert.Equal(19, intRows);
            foreach (int i in new[] { 21, 22, 23, 24, 25, 26, 27, 29, 30 })
                Assert.False(arrRead[i], "check " + i);
            Assert.True(arrRead[20] && arrRead[32] && arrRead[33]);
        }
    }
}
