/*
 * Handles the Word task pane's events: running the extra tasks chosen in the task list, closing
 * and showing the pane, reporting document comments, and checking whether tests may run on the
 * active document. OnTaskPaneShown first calls CanRunTests, which may show the nag screen, update
 * licence state and reject protected, empty or oversized documents, and then prepares the pane and
 * produces the abbreviation table. RunSelectedTask dispatches on AdditionalTaskList.SelectedIndex
 * and, when the case finishes, marks that list row green. AdjustExpected re-maps the per-paragraph
 * expected types from an earlier scan onto the document's current paragraphs after the document
 * has been edited. The methods share docTesting, FunctionChooser and the pane's controls, and most
 * user feedback goes through ShowMessage and ReportDisplay.
 */
using System;


using System.Windows.Forms;



using Microsoft.Win32;

using BitFactory.Logging;

using TorvoTor.PerfectIt.Tests;

using TorvoTor.Licensing;

using NetSpell.SpellChecker.Dictionary;
using NetSpell.SpellChecker.Dictionary.Affix;

using AddinExpress.MSO;


using word = AddinExpress.WD;

using Word = Microsoft.Office.Interop.Word;

using TorvoTor.PerfectIt.Styles;


namespace IxvoTro {
    public partial class PerfectItTaskPane : AddinExpress.WD.ADXWordTaskPane, ITaskPaneContent {

        /// <summary>
        /// Runs the additional task at the selected list index. Each case either does the work or
        /// shows a message saying there is nothing to do. Every case except the default then goes
        /// on to mark the row done, even when the message says nothing was changed.
        /// </summary>
        private void RunSelectedTask(object sender, System.EventArgs e) {
            try {

                // Only the default case clears this, which stops an unknown index from being
                // marked green.
                bool everythingWentOk = true;

           
                // Index order must match the rows built by TestsAvailable.AdditionalTaskList,
                // because the row text for the green marker below is read from that table at the
                // same index.
                switch (AdditionalTaskList.SelectedIndex) {
                    case 0:
                        {
                            // An empty result means no abbreviations were found, so a message is
                            // shown instead of an empty report window.
                            string outputAbbreviations = GenerateAbbreviationTable();

                            if (String.IsNullOrEmpty(outputAbbreviations)) {
                                ShowMessage(ResourceStrings.Get(1446272785), String.Empty, false);
                            }
                            else {
                                ReportDisplay repDis = new ReportDisplay(outputAbbreviations, ResourceStrings.Get(1446264000));

                                repDis.Show();

                                // The pattern is cleared once the report is shown so a leftover
                                // pattern from the current test is not used again.
                                if (currentTest != null)
                                    currentTest.RegexPattern = String.Empty;
                            }

                            
                            break;
                        }
                    case 1:
                        {
                            // Revisions are only accepted when some exist and the document is not
                            // protected as allow-only-revisions. In that protected mode a message
                            // is shown instead of the confirm box.
                            if (docTesting.Revisions.Count > 0)
                            {
                                if (docTesting.ProtectionType != Word.WdProtectionType.wdAllowOnlyRevisions)
                                {
                                    using (ConfirmBox cBox = new ConfirmBox(false, ResourceStrings.Get(1446272883), true, ResourceStrings.Get(1446272913)))
                                    {
                                        cBox.StartPosition = FormStartPosition.CenterParent;
                                        // acceptAllChanges runs only if the user confirms with OK.
                                        // Any other result leaves the revisions in place, but the
                                        // task is still marked done below.
                                        if (cBox.ShowDialog() == DialogResult.OK)
                                            acceptAllChanges();
                                    }
                                }
                                else
                                    ShowMessage(ResourceStrings.Get(1446272999), String.Empty, false);
                            }
                            else
                                ShowMessage(ResourceStrings.Get(1446272564), String.Empty, false);

                            break;

                        }
                    case 2:
                        {
                            // Same confirm-then-act pattern as case 1. deleteAllComments runs only
                            // after OK and only when comments exist.
                            if (docTesting.Comments.Count > 0)
                            {

                                using (ConfirmBox cBox = new ConfirmBox(false, ResourceStrings.Get(1446272541), true, ResourceStrings.Get(1446272703)))
                                {
                                    cBox.StartPosition = FormStartPosition.CenterParent;
                                    if (cBox.ShowDialog() == DialogResult.OK)
                                        deleteAllComments();
                                }
                            }
                            else
                                ShowMessage(ResourceStrings.Get(1446272662), String.Empty, false);

                            break;
                        }
                    case 3:
                        {
                            UpdateTheTOC();
                            break;
                        }
                    case 4:
                        {
                            // Set when at least one field was refreshed, so that the user gets one
                            // of two different messages.
                            bool blnSomeFieldsUpdated = false;

                            foreach (Word.Field oldField in docTesting.Fields)
                            {
                                // Only REF and SEQ fields are updated; every other field type is
                                // left as it is.
                                if (oldField.Type == Word.WdFieldType.wdFieldRef
                                    || oldField.Type == Word.WdFieldType.wdFieldSequence) {

                                    oldField.Update();
                                    blnSomeFieldsUpdated = true;
                                }

                            }

                            if (blnSomeFieldsUpdated) 
                                ShowMessage(ResourceStrings.Get(1446272760), String.Empty, false);
                            else
                                ShowMessage(ResourceStrings.Get(1446272293), String.Empty, false);

                            break;

                        }
                    case 5:
                        {
                            TwoSpacesToOne();
                            break;
                        }
                    case 6:
                        {

                            // An empty log means no test has written output yet, so there is
                            // nothing to report.
                            if (! String.IsNullOrEmpty(strLog))
                            {

                                // The replacement is stored back into strLog, so it persists for
                                // later reports.
                                strLog = strLog.Replace(ResourceStrings.Get(1446268493), ResourceStrings.Get(1446268509));

                                // A throwaway Test is built only to format the summary of expected
                                // against actual counts, which is placed ahead of the log text.
                                Test clsSummaryTest = new Test(0, 1, System.String.Empty);
                                
                                strLog = clsSummaryTest.LogSummary(expectedCounts, actualCounts) + strLog;


                                // This second replacement applies only to the text handed to the
                                // report window; strLog itself is not changed by it.
                                ReportDisplay repDis = new ReportDisplay(strLog.Replace(ResourceStrings.Get(1446268574), ResourceStrings.Get(1446268646)), ResourceStrings.Get(1446272282));

                                repDis.Show();

                            }
                            else
                                ShowMessage(ResourceStrings.Get(1446272367), String.Empty, false);

                            break;

                        }

                    case 7:
                        {
                            // Passes the original sender and event args on so ReportComments can
                            // hand them to HandleError.
                            ReportComments(sender, e);
                            break;
                        }

                        case 8:
                        {

                            RemoveSpaceRuns();
                            break;
                        }


                        default:
                        {
                            // Reached for any index outside 0 to 8, including -1 when nothing is
                            // selected.
                            ShowMessage(ResourceStrings.Get(1446272433), String.Empty, false);
                            everythingWentOk = false;
                            break;
                        }
                }

                if (everythingWentOk) {
                    TestsAvailable TAobj = new TestsAvailable();

                    // The first column of this table holds the display text for each additional
                    // task row.
                    string[,] newTasks = TAobj.AdditionalTaskList();

                    // Resets the on-screen position counter before the row is redrawn.
                    PointInFunctionOnScreen = 0;

                    // Replaces the selected row with the same text and a green light, keeping the
                    // same index so the list order does not shift.
                    AddListItem(AdditionalTaskList, newTasks[AdditionalTaskList.SelectedIndex, 0], TrafficLight.Green, AddOrReplace.Replace, listBoxProperties, AdditionalTaskList.SelectedIndex);

                }
            }

            catch (Exception ex) {
                // The cursor is reset before HandleError so that any error dialog is not shown
                // with a wait cursor. The finally block then resets it again on every path.
                Cursor.Current = Cursors.Default;
                HandleError(ex, sender, true);
            }
            finally {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns the pane to its starting screen and sets blnMustClose instead of closing
        /// directly. If that reset throws, the error is reported and a direct Close is attempted as
        /// a last resort.
        /// </summary>
        private void OnCloseButtonClick(object sender, AddinExpress.WD.ADXCloseButtonClickEventArgs e)
        {
            try
            {
                // Function 0 is the start screen. MakeScreen lays out controls for the current
                // FunctionChooser, so this assignment must come first.
                FunctionChooser = 0;
                MakeScreen();
                startButton.Focus();

                blnMustClose = true;
            }

            catch (Exception ex)
            {
                HandleError(ex, sender, false);

                //try to close anyway...
                try
                {
                    this.Close();
                }

                catch (Exception)
                {
                    // Reached only when both the reset and the forced Close failed; the user is
                    // told through a message.
                    ShowMessage(ResourceStrings.Get(1446272486), String.Empty, false);
                }

            }

        }


        /// <summary>
        /// Resets the pane to its start screen when the changed document is the one being tested;
        /// changes to other documents are ignored.
        /// </summary>
        private void OnDocumentChanged(Word.Document doc, ref bool perfectitInvoked) 
        {

            // Uses a reference comparison, so only the very same document object as docTesting
            // triggers the reset.
            if (object.ReferenceEquals(doc, docTesting)) {
                    FunctionChooser = 0;
                    MakeScreen();
                    startButton.Focus();

            }
        }

        /// <summary>
        /// Re-maps the expected paragraph types from an earlier scan onto the document's current
        /// paragraphs. It does this only when three paragraphs with text in a row have word counts
        /// that differ from the stored counts. Paragraphs are matched by their word count and
        /// upper-case first word in several passes. The matched types are then checked against each
        /// paragraph's real features, and the gaps are filled with defaults. All arrays are 1-based
        /// and slot 0 is unused.
        /// </summary>
        public int[] AdjustExpected(int[] arrOldExpectedParaType, ref int[] arrWordsPerPara, ref string[] arrSplitStrFirstWord, ref string[] arrParaStrings) {

            // For an old array sized paragraphs+2, like the one returned here, this yields the old
            // paragraph count. For example, length 12 gives an upper bound of 11, so 10
            // paragraphs.
            int arrOldExpectType_upper = arrOldExpectedParaType.GetUpperBound(0)-1;
            int countOfParasInCurrentDoc = docTesting.Paragraphs.Count ;

            // A positive value means paragraphs were removed since the old scan; a negative value
            // means paragraphs were added.
            int parasDifference = arrOldExpectType_upper - countOfParasInCurrentDoc;


            // Indexed by old paragraph. Column 1 holds the new paragraph index it was matched to,
            // and 0 means not matched yet.
            int[,] blnParaUsed;

            if (countOfParasInCurrentDoc <= arrOldExpectType_upper) 
            {
                // Sized to the larger of the old and new counts so that lookups by either index
                // stay in range.
                blnParaUsed = new int[arrOldExpectType_upper + 1, 3];
            }
            else
            {
                blnParaUsed = new int[countOfParasInCurrentDoc + 1, 3];
            }
            

            int[] arr_tmpWordsPerPara = new int[countOfParasInCurrentDoc+1];
            string[] arr_storeFirstWordOfParaNoPunct = new string[countOfParasInCurrentDoc +1];
            // Two extra slots mean the last paragraph's n+1 neighbour lookup in the final fill
            // pass is still in range. Slots 0 and count+1 stay 0.
            int[] arr_newExpectedParaType = new int[countOfParasInCurrentDoc+2];
            string[] arr_formattedParasString = new string[countOfParasInCurrentDoc+1];

            int loopTo = 0;
            // loopTo is the smaller of the two paragraph counts, which bounds all comparisons made
            // by position.
            if (arrOldExpectType_upper > countOfParasInCurrentDoc) {
                loopTo = countOfParasInCurrentDoc;
            } else {
                loopTo = arrOldExpectType_upper;
            }

            int i = 0;
            foreach (Word.Paragraph oneParagraph in docTesting.Paragraphs) 
            {
                ApplyProgressStep(1, 0,0,0);

                // Incremented before use, so paragraph numbering starts at 1.
                i++;
                if (!String.IsNullOrEmpty(oneParagraph.Range.Text)) {
                    string[] splitstr = oneParagraph.Range.Text.Split(' ');
                    // Counts spaces rather than words. For example, "The cat sat\r" splits into 3
                    // parts, giving 2. A paragraph with no text keeps 0.
                    arr_tmpWordsPerPara[i] = splitstr.Length - 1;
                }

                // Paragraph start and end offsets are stored only while they fit within the
                // existing documentSections table.
                if (i <= documentSections.arrParagraphRanges.GetUpperBound(0)) {
                    documentSections.arrParagraphRanges[i, 0] = oneParagraph.Range.Start;
                    documentSections.arrParagraphRanges[i, 1] = oneParagraph.Range.End;
                }
            }

            bool[] arrSameWordCount = new bool[countOfParasInCurrentDoc+1];

            // Compares the counts position by position; index 0 is included but both sides are
            // normally 0 there.
            for (int n = 0; n <= loopTo; n++) {
                if (arr_tmpWordsPerPara[n] == arrWordsPerPara[n]) {
                    arrSameWordCount[n] = true;
                } else {
                    arrSameWordCount[n] = false;
                }
            }


            bool blnRealign = false;
            int intChangedInARow = 0;
            // Paragraphs with a zero count are skipped without resetting the run. Positions beyond
            // loopTo were never set in arrSameWordCount, so they read false and count as changed.
            // For example, three new paragraphs with text added at the end trigger realignment.
            for (int n = 0; n <= arr_tmpWordsPerPara.GetUpperBound(0); n++)
            {
                if (arr_tmpWordsPerPara[n] != 0)
                {
                    if (arrSameWordCount[n])
                    {
                        intChangedInARow = 0;
                    }
                    else
                    {
                        intChangedInARow += 1;

                        if (intChangedInARow == 3)
                        {
                            blnRealign = true;
                            break;
                        }
                    }
                }
            }

            // Realignment first gathers each current paragraph's features, which the later
            // matching and validation passes rely on.
            if (blnRealign) 
            {
                string strDebug = string.Empty;

                bool[] blnEmptyPara = new bool[countOfParasInCurrentDoc + 1];
                int[] intCountOfTables = new int[countOfParasInCurrentDoc + 1];

                int[] contiguousBoxedParas = new int[countOfParasInCurrentDoc + 1];
                int[] list_type_Para_Array = new int[countOfParasInCurrentDoc + 1];

                i = 0;

                foreach (Word.Paragraph oneParagraph in docTesting.Paragraphs) {

                    i++;
                    Word.Range CurParaRange = oneParagraph.Range;

                    string rangeRaw = CurParaRange.Text;

                    TextAdjuster WT = new TextAdjuster(rangeRaw);

                    if (!String.IsNullOrEmpty(rangeRaw)) {

                        // The raw text is kept before cleaning; this is the value handed back
                        // through arrParaStrings.
                        arr_formattedParasString[i] = String.Copy(rangeRaw);

                        rangeRaw = WT.CleanUpParaText();

                    }

                    if (!String.IsNullOrEmpty(rangeRaw))
                    {
                        //split out first bit of text retaining only that, each para, store in array
                        string[] splitstr = rangeRaw.Split();

                        string strFirstWord = WT.getStrFirstWordFromSplit(splitstr);
                        // First words are compared upper-cased, so case changes alone do not break
                        // a match.
                        arr_storeFirstWordOfParaNoPunct[i] = strFirstWord.ToUpper();
                    }
                    else
                    {//is a blank para
                        // Counts as blank when the cleaned text is empty, even if the raw text was
                        // not.
                        blnEmptyPara[i] = true;
                    }


                    intCountOfTables[i] = CurParaRange.Tables.Count;
                    if (intCountOfTables[i] == 0)
                    {
                        if (CurParaRange.Borders.OutsideLineStyle == Word.WdLineStyle.wdLineStyleSingle)
                        {
                            if (CurParaRange.Borders.OutsideColorIndex == Word.WdColorIndex.wdAuto)
                            {
                                contiguousBoxedParas[i] = 1;
                            }
                        }
                    }

                    // Cast from Word's WdListType, where 0 is no numbering and 2 and 6 are the two
                    // bullet kinds tested later.
                    list_type_Para_Array[i] = (int)CurParaRange.ListFormat.ListType;
                }


                int intOffset = 0;
                int tempOffset = 0;
                bool endLoopFlag = false;

                // First pass: compares current paragraph n with old paragraph n+intOffset. A match
                // needs the same word count and the same first word. When both differ and the
                // counts are unequal, the offset shifts one step toward parasDifference on the
                // next paragraph.
                for (int n = 1; n <= loopTo; n++)
                {//loop for getting paras into matching positions...

                    // The offset moves at most one per mismatch and never goes past
                    // parasDifference. For example, with two paragraphs deleted it can grow to 2,
                    // so current paragraph 5 is then compared with old paragraph 7.
                    if (endLoopFlag) {
                        if (parasDifference > 0) {
                            if (intOffset < parasDifference) {
                                intOffset += 1;
                            }
                        } else if (intOffset > parasDifference) {
                            intOffset -= 1;
                        }
                        endLoopFlag = false;
                    }

                    int curParaPointer = n + intOffset;

                    if (curParaPointer <= arrOldExpectType_upper) {
                        // If the word count matches but the first word differs, nothing is
                        // recorded and the offset is not moved.
                        if (arrWordsPerPara[curParaPointer] == arr_tmpWordsPerPara[n])
                        {
                            if (arrSplitStrFirstWord[curParaPointer] == arr_storeFirstWordOfParaNoPunct[n])
                            {
                                arr_newExpectedParaType[n] = arrOldExpectedParaType[curParaPointer];
                                // Records the reverse link so later passes can tell which old
                                // paragraphs are already placed.
                                blnParaUsed[curParaPointer, 1] = n;
                                strDebug += ResourceStrings.Get(1446272468) + Convert.ToString(n) + ResourceStrings.Get(1446272032) + Convert.ToString(curParaPointer) + ResourceStrings.Get(1446254150);
                            }
                        }
                        else if (arrSplitStrFirstWord[curParaPointer] != arr_storeFirstWordOfParaNoPunct[n])
                        {
                            if (parasDifference != 0) {
                                endLoopFlag = true;
                            }
                        }
                    }
                }

                //second pass, to address legacy stuff
                for (int n = 1; n <= loopTo; n++) 
                {
                    // Second pass: an unmatched old paragraph n is placed when the matched old
                    // paragraphs on either side of it keep the same spacing in the new document.
                    if (blnParaUsed[n, 1] < 1) {
                        for (int p = 1; p <= 5; p++) 
                        {
                            if( (n - 1) >0 && (n+p) <= arrOldExpectType_upper) 
                            {
                                tempOffset = blnParaUsed[n + p,1] ;
                                intOffset = blnParaUsed[n - 1,1] ;

                                if (intOffset > 0) 
                                {
                                    if( tempOffset > 0 )
                                    {
                                        // For example, old 4 matched to new 6 and old 7 (p=2)
                                        // matched to new 9. Since 9 equals 6+1+2, old 5 is placed
                                        // at new 7.
                                        if (tempOffset == (intOffset + 1 +p)) 
                                        {
                                            arr_newExpectedParaType[intOffset+1] = arrOldExpectedParaType[n];
                                            strDebug += ResourceStrings.Get(1446272468) + Convert.ToString(intOffset + 1) + ResourceStrings.Get(1446272032) + Convert.ToString(n) + ResourceStrings.Get(1446254150);
                                            blnParaUsed[n, 1] = intOffset + 1;
                                            break;
                                        }
                                    }
                                }

                            } else {
                                // Stops looking ahead once n-1 is 0 or n+p goes past the old
                                // paragraph count.
                                break;
                            }
                        }
                    }
                }

                bool blnLegacyHandlin = false;

                int intBlanks = 0;
                int intendsBlanks = 0;

                bool blnMatchedFirstBadBlankEnd = false;

                // Counts the old paragraphs that are still unmatched after the first two passes.
                for (int n = 1; n <= arrOldExpectType_upper;n++) 
                {

                    if (blnParaUsed[n, 1] < 1) 
                    {
                        intBlanks += 1;
                    }
                }


                if (intBlanks != 0) 
                {
                    // When the unmatched count equals the number of deleted paragraphs, the
                    // deletions explain the gaps and no extra search is needed.
                    if (intBlanks != parasDifference)
                    {
                        blnLegacyHandlin = true;
                    }
                }

                if (blnLegacyHandlin) 
                {

                    intOffset = 0;

                    for (int n = 1; n <= arrOldExpectType_upper; n++) 
                    {

                        // For each unmatched old paragraph, finds the nearest matched paragraph
                        // before it, giving the new-side base index in intOffset. It then finds
                        // the next matched paragraph after it, whose index goes in intendsBlanks.
                        if (blnParaUsed[n, 1] < 1) {

                            for (int p = 1; p <= n; p++) {
                                intOffset = blnParaUsed[n - p, 1];

                                if (intOffset > 0) {
                                    break;
                                }
                            }

                            if (intOffset > 0) {

                                for (int p = n; p <= arrOldExpectType_upper; p++) {
                                    if (blnParaUsed[p, 1] > 0) {
                                        intendsBlanks = p;
                                        tempOffset = blnParaUsed[p, 1];
                                        break;
                                    }
                                }

                                // The triple search below runs only when more than two unmatched
                                // old paragraphs lie before the next match.
                                if ((intendsBlanks - n) > 2) 
                                {
                                    for (int p = n; p <= (intendsBlanks - 2); p++) 
                                    {
                                        blnMatchedFirstBadBlankEnd = false;
                                        int localIntMatch = 0;
                                        int pointerA = 0;
                                        int pointerB = 0;

                                        // Tries new-side shifts from 0 to 15 after the base and
                                        // looks for three consecutive unmatched old paragraphs
                                        // whose word counts and first words all match. Any miss
                                        // resets the count and moves on to the next shift.
                                        for (pointerA = 0; pointerA <= 15; pointerA++) 
                                        {
                                            pointerB = pointerA;

                                            for (int x = 0; x <= 2; x++) 
                                            {
                                                if (blnParaUsed[p + x, 1] < 1)
                                                {
                                                    if (((intOffset + pointerB + x) <= arr_tmpWordsPerPara.GetUpperBound(0)) &&
                                                        (arrWordsPerPara[p + x] == arr_tmpWordsPerPara[intOffset + pointerB + x])) 
                                                    {
                                                        if (arrSplitStrFirstWord[p + x] == arr_storeFirstWordOfParaNoPunct[intOffset + pointerB + x])
                                                        {
                                                            localIntMatch += 1;
                                                            blnMatchedFirstBadBlankEnd = true;

                                                            if (localIntMatch == 3) {
                                                                break;
                                                            }
                                                        } else {
                                                            localIntMatch = 0;
                                                            blnMatchedFirstBadBlankEnd = false;
                                                            break;
                                                        }
                                                    } else {
                                                        localIntMatch = 0;
                                                        blnMatchedFirstBadBlankEnd = false;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    localIntMatch = 0;
                                                    blnMatchedFirstBadBlankEnd = false;
                                                    break;
                                                }
                                            }

                                            if (blnMatchedFirstBadBlankEnd) 
                                            { // exit the for loop - we've found our springing board
                                                // blnMatchedFirstBadBlankEnd is left true only after
                                                // all three comparisons succeed, so this break keeps
                                                // the successful pointerB.
                                                if (localIntMatch == 3) 
                                                { 
                                                    break;
                                                }
                                            }

                                        }

                                        if (blnMatchedFirstBadBlankEnd) 
                                        {
                                            // relocate stuff
                                            for (int x = 0; x <= 2; x++) 
                                            {
                                                // Fills only new slots that have no type yet. For
                                                // example, intOffset 10, pointerB 2 and p 6 map old
                                                // 6 to 8 onto new 12 to 14.
                                                if (arr_newExpectedParaType[intOffset + pointerB + x] <= 0)  
                                                {
                                                    arr_newExpectedParaType[intOffset + pointerB + x] = arrOldExpectedParaType[p + x];
                                                    strDebug += ResourceStrings.Get(1446272468) + Convert.ToString(intOffset + pointerB + x) + ResourceStrings.Get(1446272032) + Convert.ToString(p + x) + ResourceStrings.Get(1446254150);
                                                    blnParaUsed[p + x, 1] = intOffset + pointerB + x;
                                                }
                                            }
                                            // After one triple is placed, the search for this n
                                            // stops; remaining gaps are left to the next pass.
                                            break;
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // Rerun AGAIN - and pickout leftovers that are not previously identified, based on first word, etc.
                for (int n = 1; n <= loopTo; n++) {

                    // Third pass: each still-empty new slot is compared with unmatched old
                    // paragraphs at offsets -2 to +2. Every qualifying neighbour writes the slot
                    // in turn, so the last qualifying offset in that order is what remains.
                    if (arr_newExpectedParaType[n] <= 0)  
                    {
                        for (int p = -2; p <= 2; p++) 
                        {

                            if (((n - p) > 0) && 
                                ( (((n+p) <= arrOldExpectType_upper) && ((n+p) >= 0)) 
                                   && (blnParaUsed[n+p,1] < 1) && (arrWordsPerPara[n+p] == arr_tmpWordsPerPara[n]) && (arrSplitStrFirstWord[n+p] == arr_storeFirstWordOfParaNoPunct[n])) )
                            {
                                arr_newExpectedParaType[n] = arrOldExpectedParaType[n + p];
                                blnParaUsed[n + p, 1] = n;
                                strDebug += ResourceStrings.Get(1446272468) + Convert.ToString(n) + ResourceStrings.Get(1446272032) + Convert.ToString(n + p) + ResourceStrings.Get(1446254150);
                            }

                        }
                    }

                }

                // Checks each assigned type against the paragraph's real features and resets it to
                // 0 when they disagree. Types without a case here pass unchanged, except values
                // above 100, which must not be empty.
                for (int n = 1; n <= countOfParasInCurrentDoc; n++)  
                {
                    bool goOn = true;

                    switch (arr_newExpectedParaType[n])
                    {
                        // Type 6 is kept only on paragraphs whose list type is 2 or 6.
                        case 6:
                            {
                                if (list_type_Para_Array[n] != 2 && list_type_Para_Array[n] != 6)
                                {
                                    goOn = false;
                                }
                                break;
                            }
                        case 7:
                            {
                               if (blnEmptyPara[n]) {
                                   goOn = false;
                               }
                                break;
                            }
                        case 8:
                            {
                                if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 9:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                }
                                if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 10:
                            {
                                if (intCountOfTables[n] > 0) {
                                    goOn = false;
                                } else if (list_type_Para_Array[n] == 2) {
                                    goOn = false;
                                } else if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 12:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                }
                                break;
                            }
                        // Type 17 is the reverse of most types: it is kept only on blank
                        // paragraphs.
                        case 17:
                            {
                                if (!blnEmptyPara[n]) {
                                    goOn = false;
                                }

                                break;
                            }
                        // Type 31 needs a paragraph outside tables that has some list formatting.
                        case 31:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                } else if (list_type_Para_Array[n] == 0) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 32:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                } else if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 33:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 34:
                            {
                                if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        case 35:
                            {
                                if (list_type_Para_Array[n] == 0) {
                                    goOn = false;
                                }
                                else if (blnEmptyPara[n]) {
                                    goOn = false;
                                }
                                break;
                            }
                        // Types 36 to 41 share one rule: they are not kept inside tables.
                        case 36:
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                            {
                                if (intCountOfTables[n] != 0) {
                                    goOn = false;
                                }
                                break;
                            }
                        default:
                            {
                                if (arr_newExpectedParaType[n] > 100) {
                                    if (blnEmptyPara[n]) {
                                        goOn = false;
                                    }
                                }
                                break;
                            }
                    }

                    if (!goOn) 
                    {
                        arr_newExpectedParaType[n] = 0;
                        strDebug += ResourceStrings.Get(1446272001) + Convert.ToString(n);
                    }
                }


                // Fills the gaps left by matching and validation. Blank paragraphs outside tables
                // get 17. List types 2 and 6 get 6, and this overrides the 17. A table paragraph
                // that is still empty takes its neighbours' type when the paragraphs before and
                // after it agree.
                for (int n = 1; n <= countOfParasInCurrentDoc; n++) 
                {
                    if (arr_newExpectedParaType[n] <= 0) 
                    {
                        if (intCountOfTables[n] == 0) 
                        {
                            if (blnEmptyPara[n])
                            {
                                arr_newExpectedParaType[n] = 17;
                            }
                        }

                        if (list_type_Para_Array[n]  == 2) 
                        {
                            arr_newExpectedParaType[n] = 6;
                        }
                        else if (list_type_Para_Array[n] == 6)
                        {
                            arr_newExpectedParaType[n] = 6;
                        }

                        if (arr_newExpectedParaType[n] <= 0) 
                        {
                            if (intCountOfTables[n] > 0) 
                            {
                                // n-1 reaches slot 0 for the first paragraph, and n+1 reaches the
                                // spare last slot. Both hold 0 at that point.
                                if (arr_newExpectedParaType[n - 1] > 0) 
                                {
                                    if (arr_newExpectedParaType[n - 1] == arr_newExpectedParaType[n+1])
                                    {
                                        arr_newExpectedParaType[n] = arr_newExpectedParaType[n - 1];
                                    }
                                }
                            }
                        }
                    }
                }

                

                // The ref outputs are replaced with the new arrays, so the caller keeps
                // current-document data for the next comparison.
                arrSplitStrFirstWord = arr_storeFirstWordOfParaNoPunct;
                arrWordsPerPara = arr_tmpWordsPerPara;
                arrParaStrings = arr_formattedParasString;

                return arr_newExpectedParaType;

            }
            else
            {
                // Without realignment, only the word counts are refreshed and the old types are
                // returned as they were. First words and paragraph strings stay unchanged.
                arrWordsPerPara = arr_tmpWordsPerPara;

                return arrOldExpectedParaType;

            }


        }

        private void OnRefreshClick(object sender, System.EventArgs e) {
            perfectItLinkLabel_LinkClicked(sender);
        }

        /// <summary>
        /// A FunctionChooser below 33 runs the full start-up: a licence and document check, pane
        /// preparation and the abbreviation report. From 33 upward it runs only the abbreviation
        /// task through RunSelectedTask.
        /// </summary>
        private void OnTaskPaneShown(object sender, System.EventArgs e) {
            try {
                if (FunctionChooser < 33) {
                    wordApp = this.WordAppObj as Word.Application;

                    if (this.CanRunTests()) {
                        // isInitializing stays set only while PrepareTaskPane runs. The catch
                        // block below also clears it, so an error cannot leave it set.
                        this.isInitializing = true;
                        this.IsRunningAll = false;

                        PrepareTaskPane();

                        this.isInitializing = false;

                        string outputAbbreviations = GenerateAbbreviationTable();

                        // FunctionChooser is checked again after preparation and the abbreviation
                        // run, and the screen is reset only if it is still below 33.
                        if (FunctionChooser < 33) {
                            FunctionChooser = 0;
                            MakeScreen();
                            startButton.Focus();
                        }

                        if (String.IsNullOrEmpty(outputAbbreviations)) {
                            ShowMessage(ResourceStrings.Get(1446272785), String.Empty, false);
                        }
                        else {
                            ReportDisplay repDis = new ReportDisplay(outputAbbreviations, ResourceStrings.Get(1446264000));

                            repDis.Show();

                            if (currentTest != null)
                                currentTest.RegexPattern = String.Empty;
                        }
                    }
                }
                else {
                    // Index 0 is the abbreviation case in RunSelectedTask, so this gives the same
                    // report and also marks that row green.
                    AdditionalTaskList.SelectedIndex = 0;
                    RunSelectedTask(sender, e);
                }
            }

            catch (Exception ex) {
                HandleError(ex, sender, true);
                this.isInitializing = false;
            }
        }


        /// <summary>
        /// Builds one text report of all comments in docTesting, with each comment's index, text,
        /// author and the text it covers, and shows it in a ReportDisplay.
        /// </summary>
        private void ReportComments(object sender, System.EventArgs e)
        {
            string writeStringForComment = null;

            string scopeText;
            string reviewer;
            string commentText;

            ReportDisplay repDis;

            Exception comError;
            
            try {

                
                writeStringForComment = String.Empty;

                // Falls back to Word's active document when no document has been bound yet.
                if (docTesting == null) {
                    wordApp = this.WordAppObj as Word.Application;
                    docTesting = wordApp.ActiveDocument;
                }

                try {

                    foreach (Word.Comment oneComment in docTesting.Comments)
                    {
                        // Errors while reading one comment are swallowed so that the remaining
                        // comments are still reported.
                        try
                        {
                            scopeText = oneComment.Scope.Text;
                            reviewer = oneComment.Author;
                            commentText = oneComment.Range.Text;
                            // Comments with no text are left out of the report entirely.
                            if (!String.IsNullOrEmpty(commentText))
                            {
                                writeStringForComment += ResourceStrings.Get(1446272030) + oneComment.Index + ResourceStrings.Get(1446272109) + commentText;

                                if (!String.IsNullOrEmpty(reviewer))
                                {
                                    writeStringForComment += ResourceStrings.Get(1446272118) + reviewer + ResourceStrings.Get(1446255789);
                                    if (!String.IsNullOrEmpty(scopeText))
                                    {
                                        // The covered text is added only when an author is present
                                        // and the trimmed text is non-empty. The untrimmed length
                                        // must also be above 1, so a single character is skipped.
                                        if ((!String.IsNullOrEmpty(scopeText.Trim()) && (scopeText.Length > 1)))
                                        {
                                            writeStringForComment += ResourceStrings.Get(1446272066) + scopeText.Trim() + ResourceStrings.Get(1446265518);
                                        }
                                    }
                                }

                                writeStringForComment += ResourceStrings.Get(1446272175);
                            }
                        }
                        catch
                        {
                            //Continue
                        }
                    }


                    if (!String.IsNullOrEmpty(writeStringForComment))
                    {
                        repDis = new ReportDisplay(writeStringForComment, ResourceStrings.Get(1446272187));
                        repDis.Show();
                    }
                    else
                    {
                        ShowMessage(ResourceStrings.Get(1446272138), String.Empty, false);
                    }

                }
                catch (Exception ex)
                {
                    comError = ex;
                    // A failure while enumerating comments gets a plain message; failures outside
                    // this block go to HandleError.
                    ShowMessage(ResourceStrings.Get(1446272245), String.Empty, false);
                }
            }
            catch (Exception ex){
                comError = ex;
                HandleError(comError, sender, true);
            }

        }


		/// <summary>
		/// Returns whether tests may run. Unlicensed use with no style check running first goes
		/// through the nag screen, which can also register a licence. The document must then exist,
		/// be unprotected or allow-only-revisions, and contain text. A Standard licence also caps
		/// it at 20000 words.
		/// </summary>
		private bool CanRunTests() {
            bool intAuthorized = true;
            bool ignoreSub;

            // The nag screen is skipped when the product is licensed or a style check has already
            // been allowed.
            if (isLicensed) {
                ignoreSub = false;
            } else if (isStyleCheckRunning) {
                ignoreSub = false;
            } else {
                ignoreSub = true;
            }

            if (ignoreSub) {

                using (NagScreen nagScreen = new NagScreen(isTrialExpired, registration.daysLeft, logger)) {

                    nagScreen.StartPosition = FormStartPosition.CenterParent;

                    // Only Abort denies the run. OK also sets isStyleCheckRunning so later calls
                    // skip the nag, while any other result lets this run go ahead without that
                    // flag.
                    if (nagScreen.ShowDialog() == DialogResult.Abort) {
                        intAuthorized = false;
                    } else {
                        if (nagScreen.DialogResult == DialogResult.OK)
                            isStyleCheckRunning = true;
                    }

                    // Cleared so the dialog's last result does not carry over.
                    nagScreen.DialogResult = DialogResult.None;

                    // An error inside the nag screen denies the run, and its log is adopted and
                    // shown in the error form.
                    if (nagScreen.blnHitError) {
                        logger = nagScreen.logger;
                        intAuthorized = false;

                        this.ShowErrorFormAndContinue(logger.ToString(), true);
					} else {
						FlushLogToFile(nagScreen.logger);

						// A key saved while the nag screen was open is verified here, and if it is
						// valid the pane switches to licensed mode right away.
						if (registration.IsKeyInRegistry()) {
							if (registration.VerifyLicense()) {
								this.Text = ResourceStrings.Get(1446263117) + Convert.ToString(registration.license) + ResourceStrings.Get(1446263134) + registration.strName;


								isLicensed = true;

								adjustTaskListForTestSet();

								RetryButton.Visible = false;
								StopButton.Visible = false;
								HelpButton.Visible = false;

							}
						}
					}
                }
            }

            if (intAuthorized) 
            {

                if (docTesting == null) {
                    // A COMException from ActiveDocument leaves docTesting null, which the else
                    // branch below reports.
                    try {
                        docTesting = wordApp.ActiveDocument;
                    } catch (System.Runtime.InteropServices.COMException) {

                    }
                }

                if (docTesting != null ) 
                {

                    // Only unprotected and allow-only-revisions documents pass; any other
                    // protection type denies the run.
                    switch (docTesting.ProtectionType) {
                        case Word.WdProtectionType.wdAllowOnlyRevisions:
                            break;
                        case Word.WdProtectionType.wdNoProtection:
                            break;
                        default:
                            intAuthorized = false;

                            // With the MultiDoc setting on, messages are suppressed here and in
                            // the checks below.
                            if (!IxvoTro.Properties.Settings.Default.MultiDoc) {
                                ShowMessage(ResourceStrings.Get(1446269730), String.Empty, false);
                            }

                            break;
                    }




                    if (intAuthorized) 
                    {
                        docRange = docTesting.Range();

                        // An empty Word document's range text is just its final paragraph mark,
                        // length 1, so this requires real content.
                        if ((docRange.Text.Length > 1) ) {
                            if (registration.license == Registration.LicenseType.Standard) {
                                // Missing.Value fills the optional COM argument of
                                // ComputeStatistics.
                                object missing = System.Reflection.Missing.Value;
                                int intWords = docTesting.ComputeStatistics(Word.WdStatistic.wdStatisticWords, ref missing);

                                // Only Standard licences are limited by word count; documents
                                // above 20000 words are rejected.
                                if (intWords > 20000) {
                                    intAuthorized = false;
                                    ShowMessage(ResourceStrings.Get(1446269809), String.Empty, false);
                                }
                            }
                        } else {
                            intAuthorized = false;
                            if (!IxvoTro.Properties.Settings.Default.MultiDoc) {
                                ShowMessage(ResourceStrings.Get(1446269492), String.Empty, false);
                            }
                        }

                    }
                }
                else
                {
                    intAuthorized = false;
                    if (!IxvoTro.Properties.Settings.Default.MultiDoc) {
                        ShowMessage(ResourceStrings.Get(1446269562), String.Empty, false);
                    }
                }

                // In MultiDoc mode a rejected document also clears arrCountResults.
                if (!intAuthorized) {
                    if (IxvoTro.Properties.Settings.Default.MultiDoc) {
                        arrCountResults = null;
                    }

                }
            }



            bool checkSubscriptionRet = intAuthorized;

            return checkSubscriptionRet;



        }
    }
}
