using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IxvoTro;
using TorvoTor.PerfectIt.Styles;
using TorvoTor.PerfectIt.Tests;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UnitTests.AddIn
{
    // The check screens of the pane (jobs B.4-B.13). Check 4 finds two sets here: organize against
    // organise twice, and realize against realise; check 1 finds e mail against e-mail. List texts
    // carry the hidden strings TextAdjuster puts between words, so the tests look at the words.
    public class CheckJobsTests : PaneHarness
    {
        private const string Text = "We organise it. They organize it. You organise it.\rWe realise it. They realize it.\rWe send e-mail daily and e mail weekly.\r";

        public CheckJobsTests() : base(Text) { }

        private Word.Selection Selection => ((Word.Application)pane.WordAppObj).Selection;

        private string[] Labels(string list) => Field<ListBox>(list).Items.Cast<ImageItem>().Select(item => item.label).ToArray();

        private void Click(string button) => Field<Button>(button).PerformClick();

        [Fact]
        public void PaneStart_LicenceRefused_StyleDatabaseCopied_ItsSheetListed_ChecksCounted()
        {
            bool[] arrAvailable = new TestsAvailable().arrTestsAvailable();
            int intAvailable = Enumerable.Range(0, 33).Count(i => arrAvailable[i]);
            int intSelected = Enumerable.Range(0, 33).Count(i => arrAvailable[i] && pane.arrTestsSelected[i]);

            Assert.False(Field<bool>("isLicensed"));
            Assert.True(Field<bool>("isTrialExpired"));
            Assert.Contains("Copy Style Database", File.ReadAllText(Path.Combine(folder, "PerfectIt.log")));
            Assert.True(File.Exists(Path.Combine(folder, "PerfectItStyles.sdf")));
            Assert.Equal(new object[] { "PerfectItDev" }, Field<ComboBox>("styleCombo").Items.Cast<object>());
            Assert.Equal(intSelected + ResourceStrings.GetString(1446261949) + intAvailable, Field<TextBox>("summaryTextBox").Text);
        }

        [Fact]
        public void RunCheck_StepsOverACheckWithoutResults_ListsTheNextOnesAndSelectsTheFirst()
        {
            var enabled = new List<bool>();
            pane.EnabledChanged += (sender, e) => enabled.Add(pane.Enabled);

            pane.strPhrasesInCaps = "|Earlier Document|";
            // Without a style sheet check 3 finds nothing.
            StartBehindLicence(3, 4);

            // The start keeps the names GatherInfo reads (none without body text), not an earlier run's.
            Assert.Equal(string.Empty, pane.strPhrasesInCaps);

            Assert.True(Field<bool[]>("TestCompleted")[3]);
            Assert.Equal(4, pane.FunctionChooser);
            Assert.Equal(new[] { false, true }, enabled);
            Assert.Contains("organize", Labels("FirstTaskList").Single());
            Assert.All(Labels("ReverseMatchList"), label => Assert.Contains("organise", label));
            Assert.Equal(2, Labels("ReverseMatchList").Length);
            Assert.Equal(1, Field<TrackBar>("PositionTrackBar").Maximum);
            Assert.Equal(Text.IndexOf("organize"), Selection.Start);
        }

        [Fact]
        public void TestsMenu_OffBeforeStart_AfterwardsRunsTheCheckChosen()
        {
            ToolStripMenuItem testsMenu = Field<ToolStripMenuItem>("testsMenuItem");
            Assert.False(testsMenu.Enabled);

            StartBehindLicence(4);
            Assert.True(testsMenu.Enabled);
            testsMenu.DropDownItems[new Test(1, 1, string.Empty).TestName().Replace(" and ", string.Empty)].PerformClick();

            Assert.Equal(1, pane.FunctionChooser);
            Assert.True(pane.arrTestsSelected[1]);
            Assert.Equal("e mail", Selection.Text);
        }

        [Fact]
        public void NextPreviousAndSlider_MoveBetweenTheSetsOfTheCheck()
        {
            StartBehindLicence(4);
            TrackBar slider = Field<TrackBar>("PositionTrackBar");

            Click("NoButton");
            Assert.Equal(new[] { 1, 1 }, new[] { pane.PointInFunctionOnScreen, slider.Value });
            Assert.Equal("realize", Selection.Text);
            Click("BackButton");
            Assert.Equal("organize", Selection.Text);

            slider.Value = 1;
            Call("OnScrollStarted", slider, EventArgs.Empty);
            Call("OnMouseReleased", slider, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(1, pane.PointInFunctionOnScreen);
            Assert.Contains("realize", Labels("FirstTaskList").Single());
            Assert.Equal("realize", Selection.Text);
        }

        [Fact]
        public void SkipAndRetry_SkipGoesToTheNextSelectedCheck_RetryRunsTheCheckAgainFromItsFirstSet()
        {
            StartBehindLicence(1, 4);
            Assert.Equal(1, pane.FunctionChooser);

            Field<ToolStripMenuItem>("insertMenuItem").PerformClick();
            Assert.Equal(4, pane.FunctionChooser);
            Click("NoButton");
            Click("RetryButton");

            Assert.Equal(new[] { 4, 0 }, new[] { pane.FunctionChooser, pane.PointInFunctionOnScreen });
            Assert.Equal("organize", Selection.Text);
        }

        [Fact]
        public void FixAndFixAll_ChangeTheDocument_UndoStaysOff()
        {
            StartBehindLicence(4);

            Click("FindButton");
            Assert.Equal(Text.Replace("organize", "organise"), doc.Content.Text);
            // UpdateListState turns Undo on only for an item whose status is a hidden string, and
            // no code writes that status, so a fixed item cannot be undone here.
            Assert.False(Field<Button>("UndoButton").Enabled);

            Click("NoButton");
            Click("SelectAllButton");
            Assert.Equal(Text.Replace("organize", "organise").Replace("realize", "realise"), doc.Content.Text);
            Assert.Equal(new[] { "Msgbox: PIT-3364" }, dialogs);
        }

        [Fact]
        public void ChangeOfDirection_BringsTheOtherFormsList_WhoseSelectionSelectsItsRange()
        {
            StartBehindLicence(4);

            Field<RadioButton>("SecondModeRadio").Checked = true;
            Field<ListBox>("ReverseMatchList").SelectedIndex = 1;

            Assert.Equal(Text.LastIndexOf("organise"), Selection.Start);
            Assert.Equal("organise", Selection.Text);
        }

        [Fact]
        public void AddToStyleSheet_FoundFormsBecomeExclusions_WhichTheNextRunLeavesOut()
        {
            StartBehindLicence(4);
            Definitions defs = Field<Definitions>("styleDefinitions");

            Field<ToolStripMenuItem>("menuSelectText").PerformClick();
            Click("RetryButton");

            Assert.True(defs.BespokeExists(4));
            Assert.Equal("¬organise¬organize¬", defs.strExclude);
            Assert.Equal(0, Field<TrackBar>("PositionTrackBar").Maximum);
            Assert.Equal("realize", Selection.Text);
        }

        [Fact]
        public void ChooseStyleSheet_TheRunReadsTheSheetChosen()
        {
            Definitions defs = Field<Definitions>("styleDefinitions");
            defs.DatabaseDo(Definitions.DataBaseAction.Create, "House", string.Empty);
            defs.AddItem(4, "House", string.Empty, string.Empty, "realize", string.Empty, string.Empty);
            Call("SetupStyleSheet", false);
            ComboBox combo = Field<ComboBox>("styleCombo");

            combo.SelectedItem = "House";
            StartBehindLicence(4);

            Assert.Equal(new[] { "House", "PerfectItDev" }, combo.Items.Cast<string>());
            Assert.Equal("House", defs.CurrentStyle);
            Assert.Equal(0, Field<TrackBar>("PositionTrackBar").Maximum);
            Assert.Equal("organize", Selection.Text);
        }
    }
}

namespace UnitTests.AddIn
{
    // Check 6 through the pane: it takes its find and replace rows from the style sheet.
    public class StyleSheetCheckJobTests : PaneHarness
    {
        private const string Text = "I dont know it.\rYou dont see it. We dont stop.\r";

        public StyleSheetCheckJobTests() : base(Text) { }

        [Fact]
        public void Check6_ListsWhatTheSheetFinds_AndFixAllReplacesIt()
        {
            Definitions defs = Field<Definitions>("styleDefinitions");
            defs.AddItem(6, defs.CurrentStyle, "dont", "don't", string.Empty, string.Empty, string.Empty);

            StartBehindLicence(6);
            Assert.Equal(6, pane.FunctionChooser);
            Assert.Equal(3, Field<ListBox>("FirstTaskList").Items.Cast<ImageItem>().Count(item => item.label.Contains("dont")));
            Field<Button>("SelectAllButton").PerformClick();

            Assert.Equal(Text.Replace("dont", "don't"), doc.Content.Text);
            Assert.Empty(dialogs);
        }
    }
}
