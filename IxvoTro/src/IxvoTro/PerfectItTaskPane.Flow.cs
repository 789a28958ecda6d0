using System;
using System.Globalization;
using System.Windows.Forms;
using AddinExpress.WD;
using TorvoTor.PerfectIt.Tests;
using TorvoTor.Licensing;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : ADXWordTaskPane, ITaskPaneContent
    {
        #region LIST MARKS AND CHARACTERS

        /// <summary>Light drawn beside a list item: green done or no problem, amber to look at, red wrong.</summary>
        public enum TrafficLight { Green, Amber, Red }

        /// <summary>AddListItem either appends an item or overwrites the one at a given index.</summary>
        public enum AddOrReplace { Add, Replace }

        // Texts that replace an item in a result list once it is settled; the fix, undo and
        // unchanged-text loops skip items that carry one of them.
        private const string CaptionTagPunct = "Not changed: fix by hand";
        private const string CaptionTagOpposedPunct = "Changed in the document";
        private const string CaptionTagOpposedPunctOption = "Changed in the document: option kept";
        // The item's punctuation is to go; shown as the empty-set sign.
        private const char PunctuationToBeRemovedOptionLabel = '\u2205';

        private const string PeriodString = ".";
        // Check 16 writes a definition as "full form (ABBR)" or "ABBR (full form)".
        private const string OpenBracketString = " (";
        private const string CloseBracketString = ")";
        // Option index of a style-sheet setting's first option (0 is "not set").
        private const string Settings1 = "1";

        // Closing quotes: right single (soft) and right double.
        private const string strClosingSoft = "\u2019";
        private const string strClosingDouble = "\u201D";
        // Left and right double quotes, and the straight double and single quotes typed for them.
        private const int LQuote = 8220;
        private const char RQuote = '\u201D';
        private const int AliasQuote = 34;
        private const int AliasQuote2 = 39;

        #endregion

        #region FLOW

        /// <summary>
        /// Start button on the start screen: once CanRunTests allows it, sets the revisions mode,
        /// reads the document and runs the selected checks from the first.
        /// </summary>
        private void StartPITTest()
        {
            wordApp = this.WordAppObj as Word.Application;
            if (CanRunTests())
            {
                ApplyRevisionsMode();
                PrepareTaskPane();
                FunctionChooser = 1;
                PointInFunctionOnScreen = -1;
                MakeScreen();
                this.Refresh();
                RunSelectedTest();
            }
        }

        /// <summary>
        /// Readies a run on docTesting after CanRunTests: the wait form is shown (and the pane
        /// disabled) until the run hides it; no check is done yet; Word's major version goes to
        /// wordVersion, which GatherInfo and the replacer read as the Word version; the
        /// document text is loaded, and GatherInfo reads the paragraphs and the document's sections.
        /// </summary>
        private void PrepareTaskPane()
        {
            if (waitForm == null)
                waitForm = new WaitForm();
            ResetProgressTracking();
            waitForm.ResetProgress();
            this.Enabled = false;
            waitForm.Show();

            TestCompleted = new bool[35];
            wordVersion = (int)Convert.ToDouble(wordApp.Version, CultureInfo.InvariantCulture);
            LoadDocumentRange();

            gatherInfo = new GatherInfo(docTesting);
            gatherInfo.logger = logger;
            gatherInfo.oPrefs = preferences;
            gatherInfo.WordApp = wordApp;
            gatherInfo.useSelectionText = blnSelectionSearch;
            gatherInfo.UpdateForm += new GatherInfo.UpdateFormHandler(ApplyProgressStep);
            gatherInfo.getDocumentInfo(ref strPhrasesInCaps);
            documentSections = gatherInfo.oSections;
        }

        /// <summary>Back to the start screen, ready for a new run.</summary>
        private void ResetToStart()
        {
            StartOverResetTaskPane();
        }

        /// <summary>Exit button: hides the pane and leaves it at its start screen.</summary>
        private void Exit()
        {
            base.Visible = false;
            StartOverResetTaskPane();
        }

        /// <summary>
        /// Whether the current check has the paragraph types it works on (see FinaliseStyleMatch);
        /// a check without them is stepped over with its related checks.
        /// </summary>
        private bool AreParagraphTypesValid()
        {
            return FinaliseStyleMatch();
        }

        /// <summary>
        /// Fills the style list: from the list saved in the preferences, or (false) rebuilt from
        /// the style database and saved.
        /// </summary>
        private void RefreshStyleList(bool blnFromPreferences)
        {
            SetupStyleSheet(blnFromPreferences);
        }

        /// <summary>
        /// After a key is accepted: under a Standard licence the checks it does not include leave
        /// the Tests menu and the selection; the summary is counted again.
        /// </summary>
        private void adjustTaskListForTestSet()
        {
            if (registration.license == Registration.LicenseType.Standard)
            {
                for (int intNum = 0; intNum < 33; intNum++)
                {
                    Test clsTest = new Test(intNum, 1, string.Empty);
                    if (clsTest.testAvailableInStandard() == false)
                    {
                        arrTestsSelected[intNum] = false;
                        testsMenuItem.DropDownItems.RemoveByKey(clsTest.TestName().Replace(" and ", string.Empty));
                    }
                }
            }
            UpdateSummary();
        }

        /// <summary>
        /// The result list in front (the one on screen) and, by ref, what belongs to it: its match
        /// ranges, its fix texts, the texts the matches had when found, and its list state. The
        /// end screen's task list has only a state; the other arguments keep what was passed in.
        /// </summary>
        private ListBox getListBoxProperties(ref Word.Range[,] rngMatches, ref string[,] strFixTexts, ref string[,] strFoundTexts, ref MyListBoxProperties lbProperties)
        {
            ListBox lstFront = FirstTaskList;
            foreach (ListBox lstAny in new ListBox[] { ReverseMatchList, ExtraMatchList, ExtraReverseMatchList, AdditionalTaskList })
            {
                if (this.Controls.GetChildIndex(lstAny) < this.Controls.GetChildIndex(lstFront))
                    lstFront = lstAny;
            }

            if (lstFront == FirstTaskList)
            {
                rngMatches = arrMainMatches; strFixTexts = MainFixArray; strFoundTexts = MainMatchTexts; lbProperties = MainListState;
            }
            else if (lstFront == ReverseMatchList)
            {
                rngMatches = arrReverseRanges; strFixTexts = ReverseFixArray; strFoundTexts = ReverseMatchTexts; lbProperties = ReverseListState;
            }
            else if (lstFront == ExtraMatchList)
            {
                rngMatches = arrExtraMainMatches; strFixTexts = ExtraFixArray; strFoundTexts = ExtraMainTexts; lbProperties = ExtraListState;
            }
            else if (lstFront == ExtraReverseMatchList)
            {
                rngMatches = arrExtraReverseRanges; strFixTexts = ExtraReverseFixArray; strFoundTexts = ExtraReverseTexts; lbProperties = ExtraReverseListState;
            }
            else
            {
                lbProperties = listBoxProperties;
            }
            return lstFront;
        }

        #endregion
    }
}
