/*
 * Runs the pane's result review. GetFixArrays copies the text of found Word ranges into string
 * grids and has a Fix object build the fix, option-button and description arrays. RunAllTests runs
 * tests 1 to 32 in turn and gathers one summary report. RefreshPositionDisplay fills the main,
 * reverse and extra list boxes for one result row. PointInFunctionOnScreen is the shared cursor
 * over the rows of arrCountResults; the refresh raises it by one before drawing, so the Next,
 * Previous and trackbar handlers set it one below the row they want. When a test has no rows left,
 * FunctionChooser moves on and the next test runs, and handler errors after HandleError take the
 * same route.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using AddinExpress;
using System.Reflection;
using System.Xml.Serialization;
using NetSpell.SpellChecker;
using NetSpell.SpellChecker.Dictionary;
using TorvoTor;
using TorvoTor.PerfectIt.Tests;
using ProgressODoom; 

using BitFactory.Logging;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : AddinExpress.WD.ADXWordTaskPane, ITaskPaneContent
    {
        /// <summary>
        /// Turns the current test's Word ranges into plain string grids and hands them, with the
        /// count grids, to a Fix object. That object builds the fix arrays, option-button texts,
        /// description texts and display flags that RefreshPositionDisplay reads. Nothing is built
        /// when arrCountResults is empty, so earlier arrays stay in place. One Fix instance is
        /// reused for every build, and arrTextFromRanges is reassigned before each BuildFixArray
        /// call, so the order of assignments below decides which text grid each result comes from.
        /// </summary>
        public void GetFixArrays()
        {
            if (arrCountResults.Length > 0)
            {
                TorvoTor.PerfectIt.Tests.Fix oFix = new TorvoTor.PerfectIt.Tests.Fix();
                oFix.strCappedPhrasesInDoc = currentTest.strPhrasesInCaps;
                oFix.arrCountResults = arrCountResults;
                oFix.arrStringResults = arrStringResults;
                oFix.arrCountResultsClassic = arrCountResultsClassic;
                oFix.FunctionChooser = FunctionChooser;
                // Only tests 20 and 26 receive the full document text; every other test leaves
                // strDocumentText unset.
                if (FunctionChooser == 20 || FunctionChooser == 26)
                {
                    oFix.strDocumentText = docRange.Text.ToString();
                }
                // Both main text grids take the shape of arrMainMatches, rows by match slots. A
                // cell stays null when its range has no text.
                MainMatchTexts = new string[arrMainMatches.GetUpperBound(0) + 1, arrMainMatches.GetUpperBound(1) + 1];
                ExtraMainTexts = new string[arrMainMatches.GetUpperBound(0) + 1, arrMainMatches.GetUpperBound(1) + 1];
                if (arrReverseRanges != null)
                {
                    ReverseMatchTexts = new string[arrReverseRanges.GetUpperBound(0) + 1, arrReverseRanges.GetUpperBound(1) + 1];
                    ExtraReverseTexts = new string[arrReverseRanges.GetUpperBound(0) + 1, arrReverseRanges.GetUpperBound(1) + 1];
                }

                // For each row only the first arrCountResults[row, 0] slots are read, and later
                // slots in arrMainMatches are ignored. For example, a count of 3 copies slots 0, 1
                // and 2.
                for (int intCounter = 0; intCounter <= arrCountResults.GetUpperBound(0); intCounter++)
                {
                    for (int intCounter2 = 0; intCounter2 < arrCountResults[intCounter, 0]; intCounter2++)
                    {

                        if (!String.IsNullOrEmpty(arrMainMatches[intCounter, intCounter2].Text))
                        {
                            MainMatchTexts[intCounter, intCounter2] = arrMainMatches[intCounter, intCounter2].Text;
                        }
                    }
                }
                if (arrReverseRanges != null)
                {
                    // Reverse slots are bounded by column 1 of the count grid and may hold null
                    // ranges, which are checked before their text is read.
                    for (int intCounter = 0; intCounter <= arrCountResults.GetUpperBound(0); intCounter++)
                    {
                        for (int intCounter2 = 0; intCounter2 < arrCountResults[intCounter, 1]; intCounter2++)
                        {
                            if (arrReverseRanges[intCounter, intCounter2] != null)
                            {
                                if (!String.IsNullOrEmpty(arrReverseRanges[intCounter, intCounter2].Text))
                                {
                                    ReverseMatchTexts[intCounter, intCounter2] = arrReverseRanges[intCounter, intCounter2].Text;
                                }
                            }
                        }
                    }
                }

                // Extra matches follow the same pattern, using arrExtraCountResults and
                // arrExtraMainMatches and writing into ExtraMainTexts.
                for (int intCounter = 0; intCounter <= arrExtraCountResults.GetUpperBound(0); intCounter++)
                {
                    for (int intCounter2 = 0; intCounter2 < arrExtraCountResults[intCounter, 0]; intCounter2++)
                    {

                        if (!String.IsNullOrEmpty(arrExtraMainMatches[intCounter, intCounter2].Text))
                        {
                            ExtraMainTexts[intCounter, intCounter2] = arrExtraMainMatches[intCounter, intCounter2].Text;
                        }
                    }
                }
                if (arrReverseRanges != null)
                {
                    for (int intCounter = 0; intCounter <= arrExtraCountResults.GetUpperBound(0); intCounter++)
                    {
                        for (int intCounter2 = 0; intCounter2 < arrExtraCountResults[intCounter, 1]; intCounter2++)
                        {

                            if (!String.IsNullOrEmpty(arrExtraReverseRanges[intCounter, intCounter2].Text))
                            {
                                ExtraReverseTexts[intCounter, intCounter2] = arrExtraReverseRanges[intCounter, intCounter2].Text;
                            }
                        }
                    }
                }
                // Main texts go in both as the working grid and as arrMainTextFromRanges, so the
                // main texts stay on the Fix object after arrTextFromRanges is switched to other
                // grids below.
                oFix.arrTextFromRanges = MainMatchTexts;
                oFix.arrMainTextFromRanges = MainMatchTexts;
                oFix.logger = logger;
                oFix.oStyle = styleResults;
                // BuildFixArray gets argument 0 for main and extra grids and 1 for reverse grids.
                // Option-button texts are built from the main and reverse fix arrays only, never
                // from the extra ones.
                MainFixArray = oFix.BuildFixArray(0);
                OptionButtonTexts = oFix.BuildOptionButtonArray(MainFixArray, 0);
                // DescriptionTexts is replaced only when the Fix object produced descriptions, so
                // a null result keeps the earlier texts.
                if (oFix.arrDescriptionText != null)
                {
                    DescriptionTexts = oFix.arrDescriptionText;
                }
                oFix.arrTextFromRanges = ExtraMainTexts;
                ExtraFixArray = oFix.BuildFixArray(0);
                if (arrReverseRanges != null)
                {
                    // With reverse ranges present, the reverse fix array and its option texts are
                    // built from the reverse texts, and the extra reverse grid is built last with
                    // the same argument.
                    oFix.arrTextFromRanges = ReverseMatchTexts;
                    oFix.arrReverseTextFromRanges = ReverseMatchTexts;
                    ReverseFixArray = oFix.BuildFixArray(1);
                    ReverseOptionButtonTexts = oFix.BuildOptionButtonArray(ReverseFixArray, 1);
                    oFix.arrTextFromRanges = ExtraReverseTexts;
                    ExtraReverseFixArray = oFix.BuildFixArray(1);
                }
                else
                {
                    // Without reverse ranges, the reverse fix array and its option texts are built
                    // from the main texts with argument 0, so the reverse side mirrors the main
                    // one.
                    oFix.arrTextFromRanges = MainMatchTexts;
                    oFix.arrReverseTextFromRanges = MainMatchTexts;
                    ReverseFixArray = oFix.BuildFixArray(0);
                    ReverseOptionButtonTexts = oFix.BuildOptionButtonArray(ReverseFixArray, 0);
                }
                // The configured Fix object is stored on currentTest, and its display flags are
                // read by index 1 to 4 in RefreshPositionDisplay.
                currentTest.oFix = oFix;
                DisplayFlags = oFix.DescriptionToDisplay();
            }
        }
        /// <summary>
        /// Function numbers below 33 run the whole test sequence; higher numbers are routed to the
        /// additional task at list index 6. Any exception goes to HandleError with the clicked
        /// control as sender.
        /// </summary>
        private void OnRunClicked2(object sender, EventArgs e)
        {
            // wordApp is refreshed here because RunAllTests reads its Selection and sets its
            // ScreenUpdating.
            wordApp = this.WordAppObj as Word.Application;
            try
            {

                if (FunctionChooser < 33)
                {
                    RunAllTests();
                }
                else
                {
                    AdditionalTaskList.SelectedIndex = 6;
                    RunSelectedTask(sender, e);
                }
            }
            catch (System.Exception er)
            {
                HandleError(er, sender, true);
            }

        }
        /// <summary>
        /// Runs tests 1 through 32 one after another and shows a combined report, but only if
        /// CanRunTests approves. FunctionChooser doubles as the loop counter, so its value on entry
        /// is saved and restored afterwards. The user's selection is saved as a range and
        /// reselected at the end. Every test runs even when unselected, but only selected tests add
        /// their PresentResults text to the report.
        /// </summary>
        public void RunAllTests()
        {
            int intFunctionChooserNow = FunctionChooser;
            bool blnSaveFileOK = CanRunTests();
            if (blnSaveFileOK == true)
            {
                IsRunningAll = true;
                TurnScreenOff();
                PrepareTaskPane();
                // The checks of this run read the range PrepareTaskPane set, as it stands.
                isUpdatingScreen = true;
                object obj1 = System.Reflection.Missing.Value;
                object obj2 = System.Reflection.Missing.Value;
                // A separate range object over the whole document is narrowed to the selection, so
                // its bounds can be put back on the selection after the tests.
                Word.Range selectedDocRange = this.docTesting.Range(ref obj1, ref obj2);
                selectedDocRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                string strResults = string.Empty;

                // The counter starts at 0 and is raised at the top of the loop, so the tests run
                // are 1 to 32; test 0 never runs here.
                FunctionChooser = 0;
                while (FunctionChooser < 32)
                {
                    FunctionChooser++;
                    // IsRunningAll is set again before each test, so each one runs with the flag
                    // true whatever the previous test left in it.
                    IsRunningAll = true;
                    RunSelectedTest();
                    if (arrTestsSelected[FunctionChooser] == true)
                    {
                        strResults += currentTest.PresentResults(1, currentTest, string.Empty);
                    }
                }
                // isUpdatingScreen is true only while the loop runs; MakeScreen then draws with
                // FunctionChooser back at its entry value.
                isUpdatingScreen = false;
                FunctionChooser = intFunctionChooserNow;
                MakeScreen();

                // The report header shows the document name in upper case with its extension
                // replaced by .XXX. .DOCX is removed before .DOC because the other order leaves an
                // X behind: "REPORT.DOCX" becomes "REPORT", whereas removing ".DOC" first would
                // give "REPORTX". Either string is removed wherever it occurs in the name.
                string strDocName = this.docTesting.Name.ToUpper();
                strDocName = strDocName.Replace(".DOCX", string.Empty);
                strDocName = strDocName.Replace(".DOC", string.Empty);
                // Two spaces are appended after every "CONFIDENCE RATING" label in the combined
                // results.
                strResults = strResults.Replace("CONFIDENCE RATING", "CONFIDENCE RATING  ");
                strResults = "Summary over all tests: " + Environment.NewLine + Environment.NewLine + "FILE NAME: " + strDocName + ".XXX" + Environment.NewLine + strResults;
                // Puts the selection saved before the run back in place and turns Word's screen
                // updating back on.
                wordApp.Selection.SetRange(selectedDocRange.Start, selectedDocRange.End);
                wordApp.ScreenUpdating = true;
                if (!String.IsNullOrEmpty(strResults))
                {
                    // Double tildes in the results become line breaks, and the report is shown in
                    // a ReportDisplay window titled Results.
                    ReportDisplay objRD = new ReportDisplay(strResults.Replace("~~", Environment.NewLine), "Results");
                    objRD.Show();
                }

            }
        }

        /// <summary>
        /// Moves to the next result row of the current test and redraws the pane for it. The row's
        /// main and extra matches become list texts and list items first, then the reverse and
        /// extra reverse matches, then labels, progress and help bubbles are updated. A test with
        /// no results is marked completed. In that case, or when the last row was already shown,
        /// FunctionChooser is advanced and the next test runs, unless the all-tests cycle has
        /// reached test 32.
        /// </summary>
        private void RefreshPositionDisplay()
        {
            // Both bonus check boxes are unchecked and hidden on every refresh, so no bonus choice
            // carries over to another row.
            FirstBonusCheckBox.Checked = false;
            SecondBonusCheckBox.Checked = false;
            FirstBonusCheckBox.Hide();
            SecondBonusCheckBox.Hide();

            // Results count as empty when the count grid is missing or has no cells. On the first
            // display of a test (position -1) they also count as empty when no row has a main
            // match. Past the first display, a non-empty grid is not treated as empty here.
            bool blnArraysEmpty = false;
            if (arrCountResults == null)
                blnArraysEmpty = true;
            else if (arrCountResults.Length <= 0)
                blnArraysEmpty = true;
            else if (PointInFunctionOnScreen == -1)
            {
                blnArraysEmpty = true;
                for (int intCounter = 0; intCounter <= arrCountResults.GetUpperBound(0); intCounter++)
                {
                    if (arrCountResults[intCounter, 0] > 0)
                    {
                        blnArraysEmpty = false;
                        break;
                    }
                }
            }
            if (blnArraysEmpty == false)
            {
                // The position advances only while a later row exists; at the last row the else
                // branch below treats the results as finished. For example, with rows 0 to 4,
                // position 4 fails this test.
                if (PointInFunctionOnScreen < (arrCountResults.GetUpperBound(0)))
                {
                    PointInFunctionOnScreen++;
                    // The first row sets up the trackbar with one stop per row and disables Back.
                    // With a single row (upper bound 0) the trackbar is disabled too.
                    if (PointInFunctionOnScreen == 0)
                    {
                        PositionTrackBar.Maximum = arrCountResults.GetUpperBound(0);
                        PositionTrackBar.Value = 0;
                        BackButton.Enabled = false;

                        if (arrCountResults.GetUpperBound(0) == 0)
                            PositionTrackBar.Enabled = false;
                        else
                            PositionTrackBar.Enabled = true;
                    }
                    else
                    {
                        BackButton.Enabled = true;
                        PositionTrackBar.Value = PointInFunctionOnScreen;
                    }

                    // The main text grid is replaced on every refresh, so only the current row's
                    // cells get filled.
                    MainListState.arrListBoxActualText = new string[arrMainMatches.GetUpperBound(0) + 1, arrMainMatches.GetUpperBound(1) + 1];
                    ExtraMatchList.Items.Clear();

                    // When no extra matches were recorded, an empty range grid shaped like the
                    // main one is created so the extra-list code below can index it.
                    if (arrExtraMainMatches == null)
                        arrExtraMainMatches = new Word.Range[arrMainMatches.GetUpperBound(0) + 1, arrMainMatches.GetUpperBound(1) + 1];
                    ExtraListState.arrListBoxActualText = new string[arrExtraMainMatches.GetUpperBound(0) + 1, arrExtraMainMatches.GetUpperBound(1) + 1];
                    // Pass 0 handles main matches and pass 1 extra matches. The number of slots
                    // read comes from column 0 of arrCountResults or arrExtraCountResults for this
                    // row.
                    for (int intOuterLoop = 0; intOuterLoop < 2; intOuterLoop++)
                    {
                        int intFixCounter = 0;
                        if (intOuterLoop == 0)
                        { intFixCounter = arrCountResults[PointInFunctionOnScreen, 0]; }
                        else
                        { intFixCounter = arrExtraCountResults[PointInFunctionOnScreen, 0]; }
                        // Slots whose range has no text are skipped, leaving their cell in the
                        // actual-text grid null.
                        for (int intCounter = 0; intCounter < intFixCounter; intCounter++)
                        {
                            bool blnRangeExists = false;
                            if (intOuterLoop == 0)
                            {
                                if (!String.IsNullOrEmpty(arrMainMatches[PointInFunctionOnScreen, intCounter].Text))
                                {
                                    blnRangeExists = true;
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(arrExtraMainMatches[PointInFunctionOnScreen, intCounter].Text))
                                {
                                    blnRangeExists = true;
                                }
                            }
                            if (blnRangeExists == true)
                            {
                                // A new range over the whole document is narrowed to the match, so
                                // the MoveStart, MoveEnd and Expand calls below change only this
                                // copy and not the stored match range.
                                object obj1 = System.Reflection.Missing.Value;
                                object obj2 = System.Reflection.Missing.Value;
                                Word.Range objSearchRange = this.docTesting.Range(ref obj1, ref obj2);
                                if (intOuterLoop == 0)
                                    objSearchRange.SetRange(arrMainMatches[PointInFunctionOnScreen, intCounter].Start, arrMainMatches[PointInFunctionOnScreen, intCounter].End);
                                else
                                    objSearchRange.SetRange(arrExtraMainMatches[PointInFunctionOnScreen, intCounter].Start, arrExtraMainMatches[PointInFunctionOnScreen, intCounter].End);
                                string strTextForListBox = string.Empty;
                                // Test 16 shows the bare match text, test 30 reports unpaired
                                // delimiters, and all other tests show the sentence around the
                                // match.
                                switch (FunctionChooser)
                                {
                                    case 16:
                                        strTextForListBox = objSearchRange.Text;
                                        break;
                                    case 30:
                                        if (!string.IsNullOrEmpty(objSearchRange.Text))
                                        {
                                            // The slot's marker is searched for in column 0 of
                                            // arrStringResults for this row, for example
                                            // "UnpairedIndex2UnpairedIndex" for slot 2. A slot
                                            // whose marker is present, or whose range has no text,
                                            // gets the fixed text "No unpaired delimiters found".
                                            // Other slots show their sentence with carriage
                                            // returns removed.
                                            if (arrStringResults[PointInFunctionOnScreen, 0].IndexOf("UnpairedIndex" + System.Convert.ToString(intCounter) + "UnpairedIndex") == -1)
                                            {
                                                object obj = Word.WdUnits.wdSentence;
                                                objSearchRange.Expand(ref obj);
                                                TextAdjuster oAdjuster = new TextAdjuster(objSearchRange.Text);
                                                strTextForListBox = oAdjuster.GetTextForListbox(objSearchRange.Text, arrMainMatches[PointInFunctionOnScreen, intCounter].Text, string.Empty);
                                                strTextForListBox = strTextForListBox.Replace("\r", string.Empty);
                                            }
                                            else
                                            {
                                                strTextForListBox = "No unpaired delimiters found";
                                            }
                                        }
                                        else
                                        {
                                            strTextForListBox = "No unpaired delimiters found";
                                        }
                                        break;
                                    default:
                                        // The surrounding text is the match widened by two
                                        // characters on each side, and the range is then reset to
                                        // the match. For example, a match at 100 to 105 is read
                                        // from 98 to 107. If a move fails, the range is reset and
                                        // the surrounding text stays the bare match text.
                                        string strSurroundingText = objSearchRange.Text;
                                        int intStart = objSearchRange.Start;
                                        int intEnd = objSearchRange.End;
                                        try
                                        {
                                            object unit = Word.WdUnits.wdCharacter;
                                            object count = -2;
                                            objSearchRange.MoveStart(ref unit, ref count);

                                            object obj5 = Word.WdUnits.wdCharacter;
                                            object obj6 = 2;
                                            objSearchRange.MoveEnd(ref obj5, ref obj6);
                                            strSurroundingText = objSearchRange.Text;
                                            objSearchRange.SetRange(intStart, intEnd);
                                        }
                                        catch
                                        {
                                            objSearchRange.SetRange(intStart, intEnd);
                                        }
                                        // The listing is built from the whole sentence containing
                                        // the match, the match text and the surrounding text. Test
                                        // 27 also has carriage returns stripped.
                                        object obj3 = Word.WdUnits.wdSentence;
                                        objSearchRange.Expand(ref obj3);
                                        TextAdjuster objTA = new TextAdjuster(objSearchRange.Text);
                                        if (intOuterLoop == 0)
                                            strTextForListBox = objTA.GetTextForListbox(objSearchRange.Text, arrMainMatches[PointInFunctionOnScreen, intCounter].Text, strSurroundingText);
                                        else
                                            strTextForListBox = objTA.GetTextForListbox(objSearchRange.Text, arrExtraMainMatches[PointInFunctionOnScreen, intCounter].Text, strSurroundingText);
                                        if (FunctionChooser == 27)
                                            strTextForListBox = strTextForListBox.Replace("\r", string.Empty);

                                        break;
                                }
                                // The string goes into the actual-text grid of the list state for
                                // the current pass.
                                if (intOuterLoop == 0)
                                    MainListState.arrListBoxActualText[PointInFunctionOnScreen, intCounter] = string.Copy(strTextForListBox);
                                else
                                    ExtraListState.arrListBoxActualText[PointInFunctionOnScreen, intCounter] = string.Copy(strTextForListBox);

                            }
                        }
                        // Actual texts are copied to the current-text grids after each pass, so
                        // the list items added below read the texts just built. Both states are
                        // copied on both passes.
                        MainListState.CopyActualToCurrent();
                        ExtraListState.CopyActualToCurrent();
                        // FirstTaskList is cleared only on pass 0; ExtraMatchList was already
                        // cleared before the loop.
                        if (intOuterLoop == 0)
                            FirstTaskList.Items.Clear();

                        // While the trackbar is held, the lists are not refilled and UpdateDisplay
                        // is called instead. Full items are rebuilt when OnMouseReleased refreshes
                        // with the flag cleared.
                        if (blnMouseDown == false)
                        {
                            if (intOuterLoop == 0)
                            {
                                for (int intCounter = 0; intCounter < arrCountResults[PointInFunctionOnScreen, 0]; intCounter++)
                                {
                                    // Each item starts amber. The first item turns green for tests
                                    // 14 and 18, and for test 30 every item whose text is not "No
                                    // unpaired delimiters found" turns green. A match with text is
                                    // also green when its listing reads "0 Results" or "No
                                    // Discrepancy".
                                    TrafficLight light = TrafficLight.Amber;
                                    if (intCounter == 0)
                                    {
                                        if (FunctionChooser == 14 || FunctionChooser == 18)
                                        {
                                            light = TrafficLight.Green;
                                        }

                                    }
                                    if (FunctionChooser == 30)
                                    {
                                        if (MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] != "No unpaired delimiters found")
                                        {
                                            light = TrafficLight.Green;
                                        }

                                    }
                                    if (!String.IsNullOrEmpty(arrMainMatches[PointInFunctionOnScreen, intCounter].Text))
                                    {
                                        if (MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] == "0 Results" || MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] == "No Discrepancy")
                                        {
                                            light = TrafficLight.Green;
                                        }
                                        AddListItem(FirstTaskList, MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], light, AddOrReplace.Add, MainListState, 0);
                                    }
                                    else
                                    {
                                        // A slot with no match text is listed, in green, only when
                                        // the next slot has text and this match starts past
                                        // position 0 exactly where the reverse match of the same
                                        // slot ends. Its own listing is shown, or "No Discrepancy"
                                        // if it has none.
                                        if ((intCounter + 1) < arrCountResults[PointInFunctionOnScreen, 0])
                                        {
                                            if (!String.IsNullOrEmpty(arrMainMatches[PointInFunctionOnScreen, intCounter + 1].Text))
                                            {
                                                if (arrMainMatches[PointInFunctionOnScreen, intCounter] != null)
                                                {
                                                    if (arrReverseRanges[PointInFunctionOnScreen, intCounter] != null)
                                                    {
                                                        if (arrMainMatches[PointInFunctionOnScreen, intCounter].Start == arrReverseRanges[PointInFunctionOnScreen, intCounter].End)
                                                        {
                                                            if (arrMainMatches[PointInFunctionOnScreen, intCounter].Start > 0)
                                                            {
                                                                light = TrafficLight.Green;

                                                                if (!String.IsNullOrEmpty(MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter]))
                                                                {
                                                                    AddListItem(FirstTaskList, MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], light, AddOrReplace.Add, MainListState, 0);
                                                                }
                                                                else
                                                                {
                                                                    AddListItem(FirstTaskList, "No Discrepancy", light, AddOrReplace.Add, MainListState, 0);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // Extra matches with text are listed amber, and the extra list is
                                // left with no selection.
                                for (int intCounter = 0; intCounter < arrExtraCountResults[PointInFunctionOnScreen, 0]; intCounter++)
                                {
                                    if (!String.IsNullOrEmpty(arrExtraMainMatches[PointInFunctionOnScreen, intCounter].Text))
                                    {
                                        AddListItem(ExtraMatchList, ExtraListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], TrafficLight.Amber, AddOrReplace.Add, ExtraListState, 0);
                                    }
                                }
                                ExtraMatchList.SelectedIndex = -1;
                            }
                        }
                        else
                            UpdateDisplay();
                    }
                    // Labels and selection are set only when the main list got items; otherwise
                    // the instruction, description and radio buttons keep their earlier state.
                    if (FirstTaskList.Items.Count > 0)
                    {
                        InstructionGroup.Text = currentTest.ReverseInstruction();
                        DescriptionLabel.Text = DescriptionTexts[PointInFunctionOnScreen];
                        // DisplayFlags indices 1 and 2 show the two mode radios, index 3 shows the
                        // option description label, and index 4 chooses where that label sits.
                        FirstModeRadio.Visible = DisplayFlags[1];
                        SecondModeRadio.Visible = DisplayFlags[2];
                        // Test 5 replaces the instruction with this row's text from column 4 of
                        // arrStringResults.
                        if (FunctionChooser == 5)
                        {
                            InstructionGroup.Text = arrStringResults[PointInFunctionOnScreen, 4];
                        }
                        OptionDescriptionLabel.Visible = DisplayFlags[3];

                        if (OptionDescriptionLabel.Visible == true)
                        {
                            // With flag 4 the label sits at the second radio and is ten units
                            // taller than the first radio. Otherwise it starts at the first radio
                            // and takes the instruction group's height less 30.
                            if (DisplayFlags[4] == true)
                            {
                                OptionDescriptionLabel.Top = SecondModeRadio.Top;
                                OptionDescriptionLabel.Height = FirstModeRadio.Height + 10;
                            }
                            else
                            {
                                OptionDescriptionLabel.Top = FirstModeRadio.Top;
                                OptionDescriptionLabel.Height = InstructionGroup.Height - 30;
                            }
                            OptionDescriptionLabel.Text = OptionButtonTexts[PointInFunctionOnScreen, 0];


                        }

                        UpdateStatusGroupText();
                        EnableOwnerDrawLists();

                        FirstTaskList.BringToFront();
                        if (FirstModeRadio.Visible == true)
                            FirstModeRadio.Select();
                        // A default item is chosen only when none is selected and the trackbar is
                        // not held. Tests 14 and 18 select the second item, skipping the first.
                        // Test 30 selects the first slot whose listing is "No unpaired delimiters
                        // found".
                        if (FirstTaskList.SelectedIndex == -1)
                        {
                            if (blnMouseDown == false)
                            {
                                try
                                {
                                    if ((FunctionChooser == 14 || FunctionChooser == 18))
                                    {
                                        FirstTaskList.SelectedIndex = 1;
                                    }
                                    else if (FunctionChooser == 30)
                                    {
                                        for (int intCounter = 0; intCounter < FirstTaskList.Items.Count; intCounter++)
                                        {
                                            if (MainListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] == "No unpaired delimiters found")
                                            {
                                                FirstTaskList.SelectedIndex = intCounter;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        FirstTaskList.SelectedIndex = 0;
                                    }
                                }
                                catch (System.Exception)
                                {
                                    // Setting an index beyond the list, such as 1 when only one
                                    // item exists, throws, and the fallback selects the first
                                    // item.
                                    if (FirstTaskList.Items.Count > 0)
                                    {
                                        FirstTaskList.SelectedIndex = 0;
                                    }
                                    else
                                    {
                                        RunSelectedTest();
                                    }

                                }

                            }

                        }
                    }
                    // Reverse lists are cleared on every refresh and stay empty when there are no
                    // reverse ranges.
                    ReverseMatchList.Items.Clear();
                    ExtraReverseMatchList.Items.Clear();
                    if (arrReverseRanges != null)
                    {
                        // Reverse text grids are created only when reverse ranges exist, shaped
                        // like arrReverseRanges and arrExtraReverseRanges respectively.
                        ReverseListState.arrListBoxActualText = new string[arrReverseRanges.GetUpperBound(0) + 1, arrReverseRanges.GetUpperBound(1) + 1];
                        ExtraReverseListState.arrListBoxActualText = new string[arrExtraReverseRanges.GetUpperBound(0) + 1, arrExtraReverseRanges.GetUpperBound(1) + 1];
                    }
                    // The same two passes run for reverse matches, bounded by column 1 of the
                    // count grids. Reverse listings always use the two-character surrounding text
                    // and the whole sentence, with no per-test cases.
                    for (int intOuterLoop = 0; intOuterLoop < 2; intOuterLoop++)
                    {
                        int intFixCounter = 0;
                        if (intOuterLoop == 0)
                        { intFixCounter = arrCountResults[PointInFunctionOnScreen, 1]; }
                        else
                        { intFixCounter = arrExtraCountResults[PointInFunctionOnScreen, 1]; }
                        for (int intCounter = 0; intCounter < intFixCounter; intCounter++)
                        {
                            bool blnRangeExists = false;
                            if (intOuterLoop == 0)
                            {
                                if (arrReverseRanges[PointInFunctionOnScreen, intCounter] != null)
                                {
                                    if (!String.IsNullOrEmpty(arrReverseRanges[PointInFunctionOnScreen, intCounter].Text))
                                    {
                                        blnRangeExists = true;
                                    }
                                }
                            }
                            else
                            {
                                if (!String.IsNullOrEmpty(arrExtraReverseRanges[PointInFunctionOnScreen, intCounter].Text))
                                {
                                    blnRangeExists = true;
                                }
                            }
                            if (blnRangeExists == true)
                            {
                                object obj1 = System.Reflection.Missing.Value;
                                object obj2 = System.Reflection.Missing.Value;
                                Word.Range objSearchRange = this.docTesting.Range(ref obj1, ref obj2);
                                if (intOuterLoop == 0)
                                    objSearchRange.SetRange(arrReverseRanges[PointInFunctionOnScreen, intCounter].Start, arrReverseRanges[PointInFunctionOnScreen, intCounter].End);
                                else
                                    objSearchRange.SetRange(arrExtraReverseRanges[PointInFunctionOnScreen, intCounter].Start, arrExtraReverseRanges[PointInFunctionOnScreen, intCounter].End);

                                    string strSurroundingText = objSearchRange.Text;
                                    int intStart = objSearchRange.Start;
                                    int intEnd = objSearchRange.End;
                                    try
                                    {
                                        object unit = Word.WdUnits.wdCharacter;
                                        object count = -2;
                                        objSearchRange.MoveStart(ref unit, ref count);

                                        object obj5 = Word.WdUnits.wdCharacter;
                                        object obj6 = 2;
                                        objSearchRange.MoveEnd(ref obj5, ref obj6);
                                        strSurroundingText = objSearchRange.Text;
                                        objSearchRange.SetRange(intStart, intEnd);
                                    }
                                    catch
                                    {
                                        objSearchRange.SetRange(intStart, intEnd);
                                    }
                                    object obj3 = Word.WdUnits.wdSentence;
                                    objSearchRange.Expand(ref obj3);
                                    TextAdjuster objTA = new TextAdjuster(objSearchRange.Text);
                                string strTextForListBox = string.Empty;
                                if (intOuterLoop == 0)
                                    strTextForListBox = objTA.GetTextForListbox(objSearchRange.Text, arrReverseRanges[PointInFunctionOnScreen, intCounter].Text,strSurroundingText);
                                else
                                    strTextForListBox = objTA.GetTextForListbox(objSearchRange.Text, arrExtraReverseRanges[PointInFunctionOnScreen, intCounter].Text,strSurroundingText);

                                if (intOuterLoop == 0)
                                    ReverseListState.arrListBoxActualText[PointInFunctionOnScreen, intCounter] = string.Copy(strTextForListBox);
                                else
                                    ExtraReverseListState.arrListBoxActualText[PointInFunctionOnScreen, intCounter] = string.Copy(strTextForListBox);
                                
                            }
                        }
                        // Reverse states are copied and reverse lists refilled only when reverse
                        // ranges exist. While the trackbar is held, UpdateDisplay is called
                        // instead, as for the main lists.
                        if (arrReverseRanges != null)
                        {
                            ReverseListState.CopyActualToCurrent();
                            ExtraReverseListState.CopyActualToCurrent();
                            if (blnMouseDown == false)
                            {
                                if (intOuterLoop == 0)
                                {
                                    for (int intCounter = 0; intCounter < arrCountResults[PointInFunctionOnScreen, 1]; intCounter++)
                                    {
                                        // Reverse items use the main list's colours: amber by
                                        // default, and green when the listing is "0 Results" or
                                        // "No Discrepancy". Slots whose range has no text are not
                                        // listed.
                                        TrafficLight light = TrafficLight.Amber;
                                        if (arrReverseRanges[PointInFunctionOnScreen, intCounter] != null)
                                        {

                                            if (!String.IsNullOrEmpty(arrReverseRanges[PointInFunctionOnScreen, intCounter].Text))
                                            {
                                                if (ReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] == "0 Results" || ReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter] == "No Discrepancy")
                                                {
                                                    light = TrafficLight.Green;
                                                }
                                                AddListItem(ReverseMatchList, ReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], light, AddOrReplace.Add, ReverseListState, 0);
                                            }
                                        }
                                        else
                                        {
                                            if ((intCounter + 1) < arrCountResults[PointInFunctionOnScreen, 1])
                                            {
                                                if (arrReverseRanges[PointInFunctionOnScreen, intCounter + 1] != null)
                                                {
                                                    if (!String.IsNullOrEmpty(arrReverseRanges[PointInFunctionOnScreen, intCounter + 1].Text))
                                                    {
                                                        if (arrReverseRanges[PointInFunctionOnScreen, intCounter] != null)
                                                        {
                                                            if (arrReverseRanges[PointInFunctionOnScreen, intCounter].Start == arrReverseRanges[PointInFunctionOnScreen, intCounter].End)
                                                            {
                                                                if (arrReverseRanges[PointInFunctionOnScreen, intCounter].Start > 0)
                                                                {
                                                                    light = TrafficLight.Green;
                                                                    if (!String.IsNullOrEmpty(ReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter]))
                                                                    {
                                                                        AddListItem(ReverseMatchList, ReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], light, AddOrReplace.Add, ReverseListState, 0);
                                                                    }
                                                                    else
                                                                    {
                                                                        AddListItem(ReverseMatchList, "No Discrepancy", light, AddOrReplace.Add, ReverseListState, 0);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                else
                                {

                                    // Extra reverse matches with text are listed amber.
                                    for (int intCounter = 0; intCounter < arrExtraCountResults[PointInFunctionOnScreen, 1]; intCounter++)
                                    {
                                        if (!String.IsNullOrEmpty(arrExtraReverseRanges[PointInFunctionOnScreen, intCounter].Text))
                                        {
                                            AddListItem(ExtraReverseMatchList, ExtraReverseListState.arrListBoxCurrentText[PointInFunctionOnScreen, intCounter], TrafficLight.Amber, AddOrReplace.Add, ExtraReverseListState, 0);
                                        }
                                    }
                                }
                            }
                            else
                                UpdateDisplay();
                        }
                    }


                    // Reverse lists are left without a selection. When only the first mode radio
                    // is showing, the option label takes this row's reverse option text, replacing
                    // the main text set above.
                    ReverseMatchList.SelectedIndex = -1;
                    ExtraReverseMatchList.SelectedIndex = -1;
                    if (SecondModeRadio.Visible == false && FirstModeRadio.Visible == true)
                    {
                        OptionDescriptionLabel.Text = ReverseOptionButtonTexts[PointInFunctionOnScreen, 0];
                    }
                }
                else
                {
                    // Past the last row the results count as finished, so the code below moves on
                    // to the next test.
                    blnArraysEmpty = true;
                }
            }
            else
            {
                blnArraysEmpty = true;
                TestCompleted[FunctionChooser] = true; //This test has been run - there are no results

            }
            // Progress, help bubbles and focus are updated only when a row was shown.
            if (blnArraysEmpty == false)
            {
                // The progress value is applied only when it lies between 0 and the bar's maximum,
                // since a value outside that range would make the ProgressBar throw.
                int intProgress = currentTest.UpdateProgress(FunctionChooser, PointInFunctionOnScreen, arrCountResults.GetUpperBound(0), arrTestsSelected);
                if (intProgress >= 0 && intProgress <= ProgressBar.Maximum)
                {
                    ProgressBar.Value = intProgress;
                }

                if (blnMouseDown == false)
                {
                    // Help bubbles are skipped while the trackbar is held. Test 8 shows grammar
                    // help at row 1. Otherwise, when the first row has main matches,
                    // FirstPassCounter is raised and hit-rate help shows on the refresh where it
                    // reaches exactly 3. On other refreshes, tests 14 and 18 show initial-caps
                    // help.
                    if (FunctionChooser == 8 && (FirstTaskList.Items.Count > 0) && (PointInFunctionOnScreen == 1))
                    {
                        ShowBubbleHelp(LabelSet.OptionGroup.Grammar);
                    }
                    else
                    {
                        if (arrCountResults[0, 0] > 0)
                        {
                            FirstPassCounter++;
                            if (FirstPassCounter == 3)
                            {
                                ShowBubbleHelp(LabelSet.OptionGroup.HitRate);
                            }
                            else
                            {
                                if ((FunctionChooser == 18 || FunctionChooser == 14))
                                {
                                    ShowBubbleHelp(LabelSet.OptionGroup.InitCaps);
                                }
                            }
                        }
                    }
                }

                // When the second mode radio shows and the trackbar is not held, SecondPassCounter
                // is raised, and explanatory-text help appears on the refresh where it reaches
                // exactly 3.
                if (SecondModeRadio.Visible == true)
                {
                    if (blnMouseDown == false)
                    {
                        SecondPassCounter++;
                        if (SecondPassCounter == 3)
                        {
                            ShowBubbleHelp(LabelSet.OptionGroup.ExplanatoryText);
                        }

                    }
                }

                // Keyboard focus ends on the Find button after each shown row.
                FindButton.Focus();
            }
            else
            {
                // Starts the next test with the position reset to -1, so its first refresh lands
                // on row 0. This is skipped only when the all-tests cycle is on and test 32 or
                // later is current.
                if ((currentTest.cycleAllTests == false) || (FunctionChooser < 32))
                {
                    PointInFunctionOnScreen = -1;
                    FunctionChooser++;
                    RunSelectedTest();
                }
            }
        }
        /// <summary>
        /// Saves the list state, sets task flag 0 and advances one row.
        /// </summary>
        private void OnNextClicked(object sender, System.EventArgs e)
        {
            try
            {
                UpdateListState();
                TaskState.flags[0] = true;
                RefreshPositionDisplay();

            }
            catch (System.Exception er)
            {

                HandleError(er, sender, true);
                // After an error the current test is left, and while the function number is below
                // 33 the next test runs from its first row. The other navigation handlers recover
                // the same way.
                if (FunctionChooser < 33)
                {
                    FunctionChooser++;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }
        }
        /// <summary>
        /// Saves the list state and steps back one row through StepBack.
        /// </summary>
        private void OnPreviousClicked(object sender, System.EventArgs e)
        {
            try
            {
                UpdateListState();
                StepBack();
            }
            catch (System.Exception er)
            {
                HandleError(er, sender, true);
                if (FunctionChooser < 33)
                {
                    FunctionChooser++;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }
        }
        /// <summary>
        /// Lowers the position by two because RefreshPositionDisplay raises it by one before
        /// drawing. From row 3 it sets 1 and the refresh shows row 2. At row 0 nothing happens.
        /// </summary>
        private void StepBack()
        {
            if (PointInFunctionOnScreen > 0)
            {
                PointInFunctionOnScreen = PointInFunctionOnScreen - 2;
                RefreshPositionDisplay();
            }
        }
        /// <summary>
        /// Sets task flags 1 and 3. On the first call of a drag it also switches to the first mode
        /// radio and re-lays the panel. It then marks the mouse as held, so the refresh skips
        /// rebuilding the lists.
        /// </summary>
        private void OnScrollStarted(object sender, System.EventArgs e)
        {
            try
            {
                TaskState.flags[3] = true;
                TaskState.flags[1] = true;
                if (blnMouseDown == false)
                {
                    FirstModeRadio.Checked = true;
                    RefreshPanelLayout();
                }
                blnMouseDown = true;
                // The trackbar value is the row wanted, so the position is set one lower and the
                // refresh advances onto it; value 5 sets 4 and row 5 is shown.
                PointInFunctionOnScreen = PositionTrackBar.Value - 1;
                RefreshPositionDisplay();
            }
            catch (System.Exception er)
            {
                HandleError(er, sender, true);
                if (FunctionChooser < 33)
                {
                    FunctionChooser++;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }

        }
        /// <summary>
        /// Clears the held flag and refreshes the chosen row with full lists, then selects the
        /// first item if the refresh left none selected.
        /// </summary>
        private void OnMouseReleased(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                blnMouseDown = false;
                PointInFunctionOnScreen = PositionTrackBar.Value - 1;
                RefreshPositionDisplay();
                if (FirstTaskList.SelectedIndex == -1 && FirstTaskList.Items.Count > 0)
                {
                    FirstTaskList.SelectedIndex = 0;
                }

            }
            catch (System.Exception er)
            {
                HandleError(er,sender, true);
                if (FunctionChooser < 33)
                {
                    FunctionChooser++;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }
        }
    }
}
