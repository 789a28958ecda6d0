/*
 * Checks what the add-in module does as Word loads it and as its buttons and keys are used. After
 * connecting, the fallback command bars and the ribbon tab must show. A second document window
 * must get its own pane, with its name written to a cache file. F6 must toggle keyboard mode on
 * the harness's pane. Member reads private fields of a module other than the harness's.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AddinExpress.MSO;
using IxvoTro;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UnitTests.AddIn
{
    // The start jobs: the module as Word loads it, its open-pane buttons, F6 keyboard mode.
    public class StartJobsTests : PaneHarness
    {
        public StartJobsTests() : base("The NATO report.\rIt was sent on time.\r") { }

        /// <summary>
        /// Reads a non-public instance field of the given module; a wrong name makes GetField
        /// return null, and the call then throws.
        /// </summary>
        private static T Member<T>(AddinModule addin, string name)
        {
            return (T)typeof(AddinModule).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(addin);
        }

        [Fact]
        public void AddinInitialize_MainBarHidden_ShowsTheFallbackBarAndTheTemplateTab()
        {
            // A separate Word application and module are used, so hiding the main bar does not
            // touch the harness's connected module.
            var word = new Word.Application();
            word.Documents.Open(Path.Combine(folder, "Report.txt"));
            word.CommandBars["PerfectIt"].Visible = false;
            var addin = new AddinModule();

            addin.ConnectToHost(word);
            addin.DisconnectFromHost();

            Assert.True(Member<ADXCommandBar>(addin, "toolMenuCommandBar").Visible);
            Assert.True(word.CommandBars["PerfectItToolHarness"].Visible);
            // Word's global template Normal.dotm is always loaded, so the extra tab shows.
            Assert.True(Member<ADXRibbonTab>(addin, "ribbonTab").Visible);
        }

        [Fact]
        public void OpenButton_SecondDocumentWindow_GetsItsOwnPaneAndTheCacheNamesIt()
        {
            string second = Path.Combine(folder, "Second.txt");
            File.WriteAllText(second, "Another text.\r");
            ((Word.Application)module.HostApplication).Documents.Open(second);
            // The handle is set before the click so the button treats the second window as the
            // active one.
            module.ActiveWindowHandle = new IntPtr(2); // the second document's window

            Record.Exception(() => module.GetHostButtons().First().Value());

            PerfectItTaskPane secondPane = Application.OpenForms.OfType<PerfectItTaskPane>().Single(p => p != pane);
            // Visibility is read before Dispose, because disposing the form hides it.
            bool shown = secondPane.Visible;
            secondPane.Dispose();
            Assert.True(shown);
            Assert.Equal("Second.txt", ((ITaskPaneContent)secondPane).DocName());
            // The cache file holds just the document's name.
            string cache = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorvoTor", "PerfectIt", "tmp.cache");
            Assert.Equal("Second.txt", File.ReadAllText(cache));
        }

        [Fact]
        public void F6_TogglesKeyboardMode_AndXReachesTheExitButton()
        {
            Label keyboardLabel = Field<Label>("KeyboardLabel");

            // 117 is F6's key code; a true return shows the module handled the key.
            Assert.True(module.RaiseKeyDown(117, false, false));
            Assert.True(keyboardLabel.Visible);
            module.RaiseKeyDown(117, false, false);
            Assert.False(keyboardLabel.Visible);

            // A third F6 turns keyboard mode back on, so X then acts as the Exit button's key and
            // hides the pane.
            module.RaiseKeyDown(117, false, false);
            Assert.True(module.RaiseKeyDown((int)Keys.X, false, false));
            Assert.False(pane.Visible);
        }
    }
}
