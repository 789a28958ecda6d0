using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxvoTro;
using IxvoTro.Properties;
using TorvoTor.PerfectIt.Tests;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UnitTests.AddIn
{
    // The pane reads and writes the user's preferences file and the settings folder.
    [Collection("Preferences file")]
    public class TaskPaneTests : IDisposable
    {
        private const string Text = "The NATO report.\rIt was sent on time.\r";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pane-" + Guid.NewGuid().ToString("N"));
        private readonly string savedFolder = Settings.Default.AppSettingsFolder;
        private readonly string prefsFile = new Preferences().strFullFilePath();
        private readonly string savedPrefs;
        private readonly Word.Document doc;
        private readonly AddinModule module = new AddinModule();
        private readonly PerfectItTaskPane pane;
        // Each modal dialog the pane shows: its class and its message, closed as soon as it shows.
        private readonly List<string> dialogs = new List<string>();

        public TaskPaneTests()
        {
            Directory.CreateDirectory(folder);
            Settings.Default.AppSettingsFolder = folder;
            savedPrefs = File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : null;
            string path = Path.Combine(folder, "Report.txt");
            File.WriteAllText(path, Text);
            var word = new Word.Application();
            doc = word.Documents.Open(path);
            Application.Idle += CloseDialogs;

            // As Word does: the module connects, and the add-in's button opens the pane of the
            // active document. The button then asks User32 for Word's window and releases the
            // document as a COM object, which Mono and the stand-in do not have (the host example
            // handles that), so the click ends in an exception once the pane is shown.
            module.ConnectToHost(word);
            Record.Exception(() => module.GetHostButtons().First().Value());
            pane = Application.OpenForms.OfType<PerfectItTaskPane>().Single();
        }

        public void Dispose()
        {
            Application.Idle -= CloseDialogs;
            pane.Dispose();
            module.DisconnectFromHost();
            Settings.Default.AppSettingsFolder = savedFolder;
            if (savedPrefs == null) File.Delete(prefsFile); else File.WriteAllText(prefsFile, savedPrefs);
            Directory.Delete(folder, true);
        }

        private void CloseDialogs(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                dialogs.Add(form.GetType().Name + ": " + form.Controls["lblMessage"]?.Text);
                form.Close();
            }
        }

        private T Field<T>(string name)
        {
            return (T)typeof(PerfectItTaskPane).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        [Fact]
        public void OpenButton_ShowsThePaneOfTheActiveDocumentAtItsStartScreen()
        {
            Assert.True(pane.Visible);
            Assert.Equal("Report.txt", ((ITaskPaneContent)pane).DocName());
            Assert.True(Field<Button>("startButton").Visible);
            Assert.Empty(dialogs);
        }

        [Fact]
        public void TestsMenu_ListsOneItemPerAvailableCheck()
        {
            bool[] arrAvailable = new TestsAvailable().arrTestsAvailable();
            var expected = Enumerable.Range(0, arrAvailable.Length).Where(i => arrAvailable[i])
                .Select(i => new Test(i, 1, string.Empty).TestName());

            var items = Field<ToolStripMenuItem>("testsMenuItem").DropDownItems.Cast<ToolStripItem>().Select(item => item.Text);

            Assert.Equal(expected, items);
        }

        [Fact]
        public void StartButton_Unlicensed_NagScreenRefusesAndTheDocumentIsNotRead()
        {
            Field<Button>("startButton").PerformClick();

            Assert.Equal(new[] { "NagScreen: " }, dialogs);
            Assert.Equal(Text, doc.Content.Text);
            Assert.Null(Field<GatherInfo>("gatherInfo"));
            Assert.Equal(0, pane.FunctionChooser);
        }

        [Fact]
        public void CommentsReport_NoComments_ShowMessageReachesTheMessageBox()
        {
            typeof(PerfectItTaskPane).GetMethod("ReportComments", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(pane, new object[] { pane, EventArgs.Empty });

            Assert.Equal(new[] { "Msgbox: " + ResourceStrings.Get(1446272138) }, dialogs);
        }
    }
}
