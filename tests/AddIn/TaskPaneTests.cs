using System;
using System.Linq;
using System.Windows.Forms;
using IxvoTro;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.AddIn
{
    public class TaskPaneTests : PaneHarness
    {
        private const string Text = "The NATO report.\rIt was sent on time.\r";

        public TaskPaneTests() : base(Text) { }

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
            Call("ReportComments", pane, EventArgs.Empty);

            Assert.Equal(new[] { "Msgbox: " + ResourceStrings.Get(1446272138) }, dialogs);
        }
    }
}
