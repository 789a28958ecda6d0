/*
 * Applies the replacements listed in a Word task pane's list box to the document, and can put back
 * what a replacement overwrote. HandleButtonClick takes the selected entry, or every entry for
 * replace all, trims control characters off each stored Word range, and then either applies a
 * replacement or, for undo, writes back the text saved just before the last replacement. How a
 * replacement is applied depends on FunctionChooser: it can prompt the user, drop a doubled
 * period, insert bracketed text or substitute plain text, and most of these go through
 * ReplaceFunction. ReplaceFunction edits the range in place and, where it can, rewrites only the
 * characters that differ. All per-entry arrays are indexed by [PointInFunctionOnScreen, item], and
 * before a replace MarkUnchangedItems flags entries whose document text no longer matches the
 * saved text.
 */
using System;
using Word = Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using AddinExpress.WD;

using TorvoTor.PerfectIt.Tests;


namespace IxvoTro {
    public partial class PerfectItTaskPane : AddinExpress.WD.ADXWordTaskPane, ITaskPaneContent {


        /// <summary>
        /// Handles the replace, replace all and undo buttons. Replace changes the selected item in the list box, replace all changes every item in the check and undo puts back the text that was there before
        /// </summary>

        private void HandleButtonClick(object sender, EventArgs e) {

            // Stays true until the loop and validation finish, so an exception that escapes the
            // handler leaves it set.
            hasErrors = true;

            // Placeholder arrays passed by ref to getListBoxProperties; the loop below reads them
            // by [PointInFunctionOnScreen, item] for up to the list's item count.
            Word.Range[,] rngInstances = new Word.Range[1, 1];
            string[,] strTextInstances = new string[1, 1];
            string[,] TestTextInstances = new string[1, 1];

 

            MyListBoxProperties mylbpTextInstances = new MyListBoxProperties();

            // Returns the list box in use and fills the range, replacement-text, saved-text and
            // list-property arrays that the rest of the handler reads and writes.
            ListBox lstBoxInLoop = getListBoxProperties(ref rngInstances, ref strTextInstances, ref TestTextInstances, ref mylbpTextInstances);

            // For replace and undo, this is the only index the loop visits.
            Int32 intSelectedIndex = lstBoxInLoop.SelectedIndex;

            // Undo skips the marking because MarkUnchangedItems overwrites TestTextInstances with
            // the current document text, and that saved text is exactly what undo writes back.
            if (sender != UndoButton) {
                MarkUnchangedItems(lstBoxInLoop, TestTextInstances, rngInstances, mylbpTextInstances);
            }


            // The default half-open span [selected, selected + 1) covers a single entry.
            int intLstStart = intSelectedIndex;
            int intListLimit = intLstStart + 1;

            // Replace all widens the span to every entry; with 5 entries the loop runs over 0 to
            // 4, or over 1 to 4 when FunctionChooser is 14 or 18, so the first entry is left out.
            if (sender == SelectAllButton) {
                intLstStart = 0;
                intListLimit = lstBoxInLoop.Items.Count;

                if (FunctionChooser == 14 | FunctionChooser == 18) {
                    intLstStart = 1;
                }

            }


            for (Int32 intListBoxIterator = intLstStart; intListBoxIterator < intListLimit;
                intListBoxIterator++) {


                // The per-entry tag stored in arrListBoxCurrentText decides whether the entry may
                // be edited at all.
                string strTag = mylbpTextInstances.arrListBoxCurrentText[
                    PointInFunctionOnScreen, intListBoxIterator];



                // Entries tagged with either opposed-punctuation caption are never edited; they
                // only raise message PIT-3366, and only outside MultiDoc mode.
                if (strTag != CaptionTagOpposedPunct & strTag != CaptionTagOpposedPunctOption) {

                    // Word's undo list for the document is cleared before each entry is processed.
                    docTesting.UndoClear();

                    bool boFixFailed = false;
                    bool blNoChange = false;

                    // Null or empty ranges skip the trimming below.
                    Word.Range rngCurrentRange = rngInstances[PointInFunctionOnScreen, intListBoxIterator];
                    if ((rngCurrentRange != null) && (!string.IsNullOrEmpty(rngCurrentRange.Text))) {

                        //need to make sure that we are not replacing text entirely that is white space
                        int intWhiteRoll = rngCurrentRange.Text.Length;


                        // A range that is exactly a carriage return (13) or vertical tab (11) is
                        // left whole. Otherwise End moves back one character at a time while the
                        // character examined is one IsCharacterSymbolBelow32 flags, and stops at
                        // the first that isn't, so a range reading "word\r" ends up as "word".
                        if ((rngCurrentRange.Text != Convert.ToString(Convert.ToChar(13))) && (rngCurrentRange.Text != Convert.ToString(Convert.ToChar(11)))) {

                            for (int intRange = 0; intRange < rngCurrentRange.Text.Length; intRange++) {

                                string strCharacterInRange = rngCurrentRange.Text.Substring(rngCurrentRange.Text.Length - intRange - 1, 1);

                                TextAdjuster taLineFinder = new TextAdjuster(strCharacterInRange);

                                if (taLineFinder.IsCharacterSymbolBelow32(0)) {

                                    object oUnit = Word.WdUnits.wdCharacter;
                                    object oCount = -1;
                                    rngCurrentRange.MoveEnd(ref oUnit, ref oCount);
                                } else {
                                    break;
                                }
                            }
                        }

                        // The same single-character exclusion applies to the leading side. Here
                        // the first character is always examined and Start moves forward past each
                        // flagged one, so "\tword" becomes "word".
                        if ((rngCurrentRange.Text != Convert.ToString(Convert.ToChar(13))) &&
                            (rngCurrentRange.Text != Convert.ToString(Convert.ToChar(11)))) {

                            for (int intBackRange = 0; intBackRange < rngCurrentRange.Text.Length; intBackRange++) {
                                string strCharacterInBackRange = rngCurrentRange.Text.Substring(0, 1);

                                TextAdjuster taForwardLineFinder = new TextAdjuster(strCharacterInBackRange);

                                if (taForwardLineFinder.IsCharacterSymbolBelow32(0)) {

                                    object oUnit = Word.WdUnits.wdCharacter;
                                    object oCount = 1;
                                    rngCurrentRange.MoveStart(ref oUnit, ref oCount);
                                } else {
                                    break;
                                }
                            }
                        }

                    }


                    // The trimmed text from before the edit; if the range still reads the same
                    // afterwards, the entry is treated as a failed fix.
                    string strWrongText = rngCurrentRange.Text;

                    // FindButton is the single replace and SelectAllButton is replace all; any
                    // other sender reaches the undo branch below.
                    if ((sender == FindButton) | (sender == SelectAllButton)) {

                        // No edit is tried when the text contains character code 5, is just a
                        // carriage return or vertical tab, or is one character flagged by
                        // IsCharacterSymbolBelow32; empty text leaves the flag true.
                        bool boIfCanFix = true;
                        if (!string.IsNullOrEmpty(strWrongText)) {
                            if (strWrongText.IndexOf(Convert.ToString(Convert.ToChar(5))) > -1) {
                                boIfCanFix = false;
                            } else if (rngCurrentRange.Text == Convert.ToString(Convert.ToChar(13)) |
                                rngCurrentRange.Text == Convert.ToString(Convert.ToChar(11))) {
                                boIfCanFix = false;
                            } else if (rngCurrentRange.Text.Length == 1) {
                                TextAdjuster taSingleLetter = new TextAdjuster(rngCurrentRange.Text);
                                if (taSingleLetter.IsCharacterSymbolBelow32(0)) {
                                    boIfCanFix = false;
                                }
                            }
                        }


                        if (boIfCanFix) {
                            // Entries tagged PunctuationToBeRemovedOptionLabel or CaptionTagPunct
                            // are not edited. Their text is then unchanged, so the check after the
                            // switch marks them failed and re-tags them CaptionTagPunct.
                            if (strTag != Convert.ToString(PunctuationToBeRemovedOptionLabel) &
                                (strTag != CaptionTagPunct)) {



                                // Saves the text as it is before the edit; this is the value undo
                                // later writes back to the range.
                                TestTextInstances[PointInFunctionOnScreen, intListBoxIterator] =
                                    rngCurrentRange.Text;

                                // Any exception thrown while editing is swallowed and recorded as
                                // a failed fix, so the entry is re-added as CaptionTagPunct
                                // instead of the handler stopping.
                                try {



                                    // FunctionChooser selects where the new text comes from and
                                    // how it is applied to the range.
                                    switch (FunctionChooser) {
                                        case 27:
                                        case 29:
                                        case 30:

                                            //check list item

                                            string strCheckListItemTrim = string.Empty;
                                            //is the text of the selected option the same as the text in the check
                                            //pop up then if it is do nothing
                                            if (Properties.Settings.Default.MultiDoc == false) {
                                                // The prompt opens prefilled with the range text. OK
                                                // takes the typed text and Cancel means no change.
                                                // In MultiDoc mode there is no prompt and nothing is
                                                // changed.
                                                InputBox ibCheckListItem = new InputBox(
                                                    PerfectItWord.ReportTextItems.GetTextItem(
                                                        "PerfectItTaskPane.ReplaceOther8"), rngCurrentRange.Text);
                                                try {
                                                    ibCheckListItem.StartPosition = FormStartPosition.CenterParent;

                                                    if (ibCheckListItem.ShowDialog() == DialogResult.OK) {
                                                        strCheckListItemTrim = ibCheckListItem.TextInputted;
                                                    } else {
                                                        if (ibCheckListItem.DialogResult == DialogResult.Cancel)

                                                            blNoChange = true;
                                                    }
                                                } finally {
                                                    if (ibCheckListItem != null) {

                                                        ((IDisposable)ibCheckListItem).Dispose();
                                                    }
                                                }

                                            } else {
                                                blNoChange = true;
                                            }

                                            if (!blNoChange) {
                                                // Typed text equal to the current text counts as no
                                                // change. Because the range then still matches
                                                // strWrongText, the entry is also marked as a failed
                                                // fix below.
                                                if (strCheckListItemTrim != rngCurrentRange.Text) {
                                                    ReplaceFunction(ref rngCurrentRange, strCheckListItemTrim);
                                                } else {
                                                    blNoChange = true;
                                                }

                                            }
                                            break;


                                        case 12:
                                        case 14:

                                            // The label passed to CanAcroBeFixed comes from column
                                            // 3 of arrStringResults for 12 and from column 1 for
                                            // 14, and column 4 is always its third argument.
                                            string strLabel = string.Empty;
                                            string strCheckInRange = string.Empty;
                                            if (FunctionChooser == 12) {
                                                strLabel = arrStringResults[PointInFunctionOnScreen, 3];
                                            } else if (FunctionChooser == 14) {
                                                strLabel = arrStringResults[PointInFunctionOnScreen, 1];
                                            }

                                            strCheckInRange = arrStringResults[PointInFunctionOnScreen, 4];


                                            Abbreviations abNumberChecker = new Abbreviations(string.Empty);

                                            bool blCanReplace = false;

                                            // CanAcroBeFixed decides only for case 14, or when the
                                            // list's selected item, not the loop index, is the
                                            // last entry; otherwise replacement is allowed
                                            // outright.
                                            if ((FunctionChooser == 14 |
                                                lstBoxInLoop.SelectedIndex == lstBoxInLoop.Items.Count - 1)) {

                                                blCanReplace =
                                                    abNumberChecker.CanAcroBeFixed(rngCurrentRange.Text, strLabel,
                                                        strCheckInRange);
                                            } else {
                                                blCanReplace = true;
                                            }



                                            if (blCanReplace) {
                                                string strNoPeriodAtEnd = String.Copy(strTextInstances[
                                                    PointInFunctionOnScreen,
                                                    intListBoxIterator]);

                                                // The period check runs only for 14. If the
                                                // replacement ends in PeriodString, End is pushed
                                                // one character further to look at what follows.
                                                // When a period is already there, the replacement
                                                // loses its own, so "etc" followed by "." with
                                                // replacement "etc." yields "etc". End is moved back
                                                // afterwards whatever the outcome.
                                                if (FunctionChooser == 14) {
                                                    if (strNoPeriodAtEnd.Substring(strNoPeriodAtEnd.Length - 1, 1) ==
                                                        PeriodString) {
                                                        object oUnit = Word.WdUnits.wdCharacter;
                                                        object oCount = 1;
                                                        rngCurrentRange.MoveEnd(ref oUnit, ref oCount);

                                                        if (rngCurrentRange.Text.Substring(
                                                            rngCurrentRange.Text.Length - 1, 1) == PeriodString) {
                                                            strNoPeriodAtEnd =
                                                                strNoPeriodAtEnd.Substring(0,
                                                                    strNoPeriodAtEnd.Length - 1);
                                                        }

                                                        object oUnit1 = Word.WdUnits.wdCharacter;
                                                        object oCount1 = -1;
                                                        rngCurrentRange.MoveEnd(ref oUnit1, ref oCount1);

                                                    }
                                                }

                                                ReplaceFunction(ref rngCurrentRange, strNoPeriodAtEnd);
                                            }

                                            break;
                                        case 16:

                                            // Outside MultiDoc the value is first seeded from
                                            // strTextInstances, and OK on the empty prompt
                                            // overwrites it, so a non-OK close keeps the seeded
                                            // text. In MultiDoc mode it stays empty and nothing is
                                            // inserted.
                                            string strUpload = string.Empty;
                                            if (Properties.Settings.Default.MultiDoc == false) {
                                                if (!string.IsNullOrEmpty(strTextInstances[PointInFunctionOnScreen,
                                                    intListBoxIterator])) {

                                                    strUpload = String.Copy(strTextInstances[PointInFunctionOnScreen,
                                                        intListBoxIterator]);

                                                }


                                                InputBox ibCheckListItem = new InputBox(
                                                    PerfectItWord.ReportTextItems.GetTextItem(
                                                        "PerfectItTaskPane.ReplaceOther9"), string.Empty);
                                                try {
                                                    ibCheckListItem.StartPosition = FormStartPosition.CenterParent;

                                                    if (ibCheckListItem.ShowDialog() == DialogResult.OK) {
                                                        strUpload = ibCheckListItem.TextInputted;
                                                    }
                                                } finally {
                                                    if (ibCheckListItem != null) ((IDisposable)ibCheckListItem).Dispose();
                                                }
                                            }

                                            // The placement flag stays true unless some non-empty
                                            // setting in styleResults.arrSettings has a column 1
                                            // other than Settings1; a null styleResults leaves it
                                            // true.
                                            if (strUpload != string.Empty) {
                                                bool blUploadFirst = true;
                                                if (styleResults != null) {
                                                    for (int intSetting = 0; intSetting <= styleResults.arrSettings.GetUpperBound(0); intSetting++) {

                                                        if (!string.IsNullOrEmpty(styleResults.arrSettings[intSetting, 0])) {

                                                            if (styleResults.arrSettings[intSetting, 1] != Settings1) {
                                                                blUploadFirst = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }


                                                // For range "ABC" and input X, the false case gives
                                                // "ABC" + OpenBracketString + X +
                                                // CloseBracketString, and the true case gives X +
                                                // OpenBracketString + "ABC" + CloseBracketString,
                                                // bracketing the original text.
                                                if (!blUploadFirst) {
                                                    rngCurrentRange.InsertAfter(OpenBracketString + strUpload +
                                                                                  CloseBracketString);
                                                } else {
                                                    rngCurrentRange.InsertBefore(strUpload + OpenBracketString);
                                                    rngCurrentRange.InsertAfter(CloseBracketString);
                                                }
                                            } else {
                                                blNoChange = true;
                                            }
                                            break;

                                        case 3:
                                        case 10:
                                        case 18:
                                            // The same doubled-period handling as case 14, but
                                            // here it is applied without any CanAcroBeFixed check.
                                            string strUseNew = strTextInstances[PointInFunctionOnScreen,
                                                intListBoxIterator];


                                            if (strUseNew.Substring(strUseNew.Length - 1, 1) == PeriodString) {
                                                object oUnit = Word.WdUnits.wdCharacter;
                                                object oCount = 1;
                                                rngCurrentRange.MoveEnd(ref oUnit, ref oCount);

                                                if (rngCurrentRange.Text.Substring(
                                                    rngCurrentRange.Text.Length - 1, 1) == PeriodString) {
                                                    strUseNew =
                                                        strUseNew.Substring(0,
                                                            strUseNew.Length - 1);
                                                }

                                                object oUnit1 = Word.WdUnits.wdCharacter;
                                                object oCount1 = -1;
                                                rngCurrentRange.MoveEnd(ref oUnit1, ref oCount1);
                                            }

                                            ReplaceFunction(ref rngCurrentRange, strUseNew);

                                            break;

                                        default:

                                            // Plain substitution of the stored replacement text.
                                            string strFromList = strTextInstances[PointInFunctionOnScreen,
                                                intListBoxIterator];

                                            ReplaceFunction(ref rngCurrentRange, strFromList);

                                            // For 19, NotACappedPhrase also updates
                                            // strPhrasesInCaps by ref, using the text of
                                            // SecondModeRadio.
                                            if (FunctionChooser == 19) {
                                                TextAdjuster taArrayToText = new TextAdjuster(SecondModeRadio.Text);
                                                taArrayToText.NotACappedPhrase(ref strPhrasesInCaps);
                                            }
                                            break;
                                    }
                                } catch {
                                    boFixFailed = true;
                                }
                            }
                        }

                        // An unchanged range means nothing was written, and that counts as failure
                        // even when the user cancelled a prompt or a tag blocked the edit.
                        if (rngCurrentRange.Text != null) {
                            if (strWrongText == rngCurrentRange.Text) {
                                boFixFailed = true;
                            }
                        }


                        // On success, a single replace shows PIT-3364 outside MultiDoc, while
                        // replace all quietly counts the fix in fixedCount unless the entry is
                        // tagged CaptionTagPunct.
                        if ((!boFixFailed)) {
                            if (!blNoChange) {
                                if (sender != SelectAllButton) {
                                    if (!Properties.Settings.Default.MultiDoc) {
                                        ShowMessage("PIT-3364", string.Empty, false);
                                    }
                                } else {
                                    if (mylbpTextInstances.arrListBoxCurrentText[PointInFunctionOnScreen,
                                        intListBoxIterator] != CaptionTagPunct) {
                                        fixedCount++;
                                    }
                                }
                            }
                        } else {
                            // On failure the entry is rewritten in place with CaptionTagPunct and
                            // a green light, and the list state is refreshed.
                            AddListItem(lstBoxInLoop, CaptionTagPunct,
                                PerfectItTaskPane.TrafficLight.Green, PerfectItTaskPane.AddOrReplace.Replace,
                                mylbpTextInstances, intListBoxIterator);
                            UpdateListState();
                        }
                    } else {
                        // Undo writes back the text saved before the last replace, restores the
                        // entry's original list text from arrListBoxActualText with an amber
                        // light, and refreshes the list state.
                        if (sender == UndoButton) {
                            try {
                                if ((rngCurrentRange != null) && (!string.IsNullOrEmpty(rngCurrentRange.Text))) {
                                    // Ranges containing character code 5 are left untouched, while
                                    // empty ranges still get the saved text written into them.
                                    if (rngCurrentRange.Text.IndexOf(
                                        Convert.ToString(Convert.ToChar(5))) == -1) {
                                        ReplaceFunction(ref rngCurrentRange,
                                            TestTextInstances[PointInFunctionOnScreen,
                                                intListBoxIterator]);

                                        AddListItem(lstBoxInLoop,
                                            mylbpTextInstances.arrListBoxActualText[PointInFunctionOnScreen,
                                                intListBoxIterator], PerfectItTaskPane.TrafficLight.Amber,
                                            PerfectItTaskPane.AddOrReplace.Replace,
                                            mylbpTextInstances, intListBoxIterator);
                                        UpdateListState();
                                    }
                                } else {
                                    if (rngCurrentRange != null) {
                                        ReplaceFunction(ref rngCurrentRange,
                                            TestTextInstances[PointInFunctionOnScreen,
                                                intListBoxIterator]);

                                        AddListItem(lstBoxInLoop,
                                            mylbpTextInstances.arrListBoxActualText[PointInFunctionOnScreen,
                                                intListBoxIterator], PerfectItTaskPane.TrafficLight.Amber,
                                            PerfectItTaskPane.AddOrReplace.Replace,
                                            mylbpTextInstances, intListBoxIterator);

                                        UpdateListState();
                                    }
                                }
                            } catch {

                                // Any failure during undo is reported as PIT-3365 and does not
                                // stop the loop.
                                ShowMessage("PIT-3365", string.Empty, false);
                            }
                        }
                    }






                } else {
                    if (!Properties.Settings.Default.MultiDoc) {
                        ShowMessage("PIT-3366", string.Empty, false);
                    }
                }

            }

           // Runs once after every chosen entry has been processed.
           ValidateListEntries(mylbpTextInstances);



            hasErrors = false;
            return;
        }


        /// <summary>
        /// Method to decide which changes to the text in the document should be made to match the option selected in the check
        /// </summary>
        public void ReplaceFunction(ref Word.Range ReplaceRng, string strToUse) {





            //Different replace methods are needed when text has track changes on and where the text is the same length as the new text to OR there is only a string of one character e.g "a", "A" or "a.."

            bool blUseCharByCharMethod = false;
            // Length of the current range text, 0 when it is empty; it bounds the comparison loops
            // in both methods below.
            int intNoOfCharsInReplaceRng = 0;
            if (!string.IsNullOrEmpty(ReplaceRng.Text)) {

                intNoOfCharsInReplaceRng = ReplaceRng.Text.Length;

                if (ReplaceRng.Revisions.Count == 0) {

                    // The per-character method is used only when there are no revisions, the
                    // lengths match and there is more than one character. Word 9 (2000) also needs track
                    // changes to be off. In every other case the branch below is used.
                    if (intNoOfCharsInReplaceRng == strToUse.Length) {


                        if (intNoOfCharsInReplaceRng > 1) {

                            if (wordVersion != 9) {
                                blUseCharByCharMethod = true;
                            } else if (docTesting.TrackRevisions == false) {
                                blUseCharByCharMethod = true;
                            }
                        }
                    }
                }
            } else {
                blUseCharByCharMethod = false;
            }

            // The lengths are equal here, so position i of the old text lines up with position i
            // of the new text. Only differing characters are written, through the 1-based
            // Characters.Item(i + 1); "realise" to "realize" writes only the "s" to "z" change at
            // index 5.
            if (blUseCharByCharMethod) {
                //trying new replacement method for all others - a bit slower but seems to work in all cases better than the one below which instead would stop mid way through big strings.
                wordApp.ScreenUpdating = false;

                





                string strExistingString = ReplaceRng.Text;

                
                for (int i = 0; i < intNoOfCharsInReplaceRng; i++) {
                    string strLetter = strExistingString.Substring(i, 1);


                    if (strLetter != (strToUse.Substring(i, 1))) {

                        //check not moving range onto start of a revision where letter instances are going in revision
                        if (ReplaceRng.Characters.Item(i + 1).Text != ReplaceRng.Text) {
                            ReplaceRng.Characters.Item(i + 1).Text = strToUse.Substring(i, 1);
                        } else {
                            ReplaceRng.Text = strToUse.Substring(i, 1);
                        }
                    }
                }

                // If the range's length no longer matches the original, End is extended by one
                // character, and moved back again only if that character's code is 32 or less.
                if (ReplaceRng.Text.Length != strExistingString.Length) {
                    object oUnit = Word.WdUnits.wdCharacter;
                    object o1 = 1;
                    ReplaceRng.MoveEnd(ref oUnit, ref o1);
                    string strWhiteSpaceAtEnd = ReplaceRng.Text.Substring(ReplaceRng.Text.Length - 1, 1);
                    if (Convert.ToInt32(Convert.ToChar(strWhiteSpaceAtEnd)) <= 32) {

                        object oUnit1 = Word.WdUnits.wdCharacter;
                        object oCount1 = -1;
                        ReplaceRng.MoveEnd(ref oUnit1, ref oCount1);
                    }
                }


                wordApp.ScreenUpdating = true;



            } else {
                //existing method worked fine when track changing was on.

                if (FunctionChooser == 21 | (FunctionChooser == 22) |
                    (FunctionChooser == 25)) {
                    // Punctuation cases: a code from GetGatherPunctuationCode indexes the
                    // PunctuationSymbols(false) table, and ReplacePunctuation returns the adjusted
                    // replacement, starting at offset 0. An empty range leaves the gathered
                    // punctuation empty.
                    string strGatheredPunct = string.Empty;


                    TextAdjuster taReplacePunct = new TextAdjuster(ReplaceRng.Text);

                    if (!string.IsNullOrEmpty(ReplaceRng.Text)) {
                        int intCode = taReplacePunct.GetGatherPunctuationCode();

                        PunctuationSigns psPunct = new PunctuationSigns();
                        string[] arrPunc = psPunct.PunctuationSymbols(false);
                        strGatheredPunct = arrPunc[intCode];
                    }

                    strToUse = ReplacePunctuation(ReplaceRng, strGatheredPunct, strToUse, 0);


                    // blUppercase writes the replacement over the range, or appends only its last
                    // character. blLowercase deletes the range's last character. When neither is
                    // set, the replacement is assigned over the range.
                    bool blUppercase = false;
                    bool blLowercase = false;

                    //check to see if string needs the replacement adding before or after existing string (i.e. lowercase->uppercase insertion
                    if (string.IsNullOrEmpty(strToUse)) {
                        blLowercase = true;

                    } else {
                        if (string.IsNullOrEmpty(ReplaceRng.Text)) {
                            blUppercase = true;
                        } else {
                            string strEndCharOfCurrentString = ReplaceRng.Text.Substring(ReplaceRng.Text.Length - 1, 1);

                            taReplacePunct = new TextAdjuster(strEndCharOfCurrentString);
                            if (taReplacePunct.IsCharacterUppercase(0)) {
                                blUppercase = true;
                            } else if (taReplacePunct.IsCharacterLowercase(0)) {
                                // A lowercase ending with a left or right quote in the range and
                                // none in the replacement chooses write mode, unless the range
                                // text starts with the replacement, starts with AliasQuote or
                                // AliasQuote2, or shares its first three characters with a
                                // replacement longer than 3. A quoted replacement, or a range
                                // without quotes, chooses write mode.
                                if ((ReplaceRng.Text.IndexOf(Convert.ToString((char)LQuote)) > -1) |
                                    ReplaceRng.Text.IndexOf(RQuote) > -1) {
                                    if ((strToUse.IndexOf(Convert.ToString((char)LQuote)) == -1) &&
                                        (strToUse.IndexOf(RQuote) == -1)) {

                                        string strFirstCharacterOfReplaceRng = ReplaceRng.Text.Substring(0, 1);

                                        if (ReplaceRng.Text.IndexOf(strToUse) == 0) {
                                            blUppercase = false;
                                        } else if (strFirstCharacterOfReplaceRng !=
                                                   Convert.ToString((char)AliasQuote2) &
                                                   strFirstCharacterOfReplaceRng !=
                                                   Convert.ToString((char)AliasQuote)) {
                                            if (strToUse.Length > 3) {
                                                if (strToUse.Substring(0, 3) !=
                                                    ReplaceRng.Text.Substring(0, 3)) {
                                                    blUppercase = true;
                                                }
                                            } else {
                                                blUppercase = true;
                                            }
                                        }
                                    } else {
                                        blUppercase = true;
                                    }

                                } else {
                                    blUppercase = true;
                                }
                            } else {
                                // An ending that is neither upper- nor lowercase chooses write
                                // mode for a foreign letter. A quoted replacement chooses it only
                                // when the range ends in an alias quote; any other replacement
                                // chooses delete mode.
                                if (taReplacePunct.IsCharacterForeignLetter(0)) {
                                    blUppercase = true;
                                } else {
                                    if ((strToUse.IndexOf(Convert.ToString((char)LQuote)) > -1) |
                                        strToUse.IndexOf(RQuote) > -1) {
                                        if ((strEndCharOfCurrentString == Convert.ToString((char)AliasQuote2)) |
                                            (strEndCharOfCurrentString == Convert.ToString((char)AliasQuote))) {
                                            blUppercase = true;
                                        }
                                    } else {
                                        blLowercase = true;
                                    }
                                }
                            }
                        }
                    }

                    // When the replacement ends in punctuation per EndPuncForFix but the range
                    // fails EndLetterForFix, only that final character is appended after the
                    // range; otherwise the whole text is replaced.
                    if (blUppercase) {
                        bool blPunctError = false;
                        taReplacePunct = new TextAdjuster(strToUse);

                        if (taReplacePunct.EndPuncForFix()) {
                            taReplacePunct = new TextAdjuster(ReplaceRng.Text);
                            if (!taReplacePunct.EndLetterForFix()) {
                                blPunctError = true;
                            }
                        }

                        if (blPunctError) {
                            ReplaceRng.InsertAfter(strToUse.Substring(strToUse.Length - 1, 1));
                        } else {
                            ReplaceRng.Text = strToUse;
                        }
                    } else {
                        // Deletion is kept only when the range ends in punctuation per
                        // EndPuncForFix and the replacement fails EndLetterForFix; otherwise the
                        // replacement is assigned.
                        if (blLowercase) {
                            blLowercase = false;
                            taReplacePunct = new TextAdjuster(ReplaceRng.Text);

                            if (taReplacePunct.EndPuncForFix()) {
                                taReplacePunct = new TextAdjuster(strToUse);
                                if (!taReplacePunct.EndLetterForFix()) {
                                    blLowercase = true;
                                }
                            }

                            if (blLowercase) {
                                // The range is collapsed to its end, widened back one character
                                // and deleted, then reset one shorter. A range spanning 100 to 110
                                // loses character 109 and ends up spanning 100 to 109.
                                int intStart = ReplaceRng.Start;
                                int intEnd = ReplaceRng.End;
                                object oCollapsedRange = Word.WdCollapseDirection.wdCollapseEnd;
                                ReplaceRng.Collapse(ref oCollapsedRange);
                                object oUnit = Word.WdUnits.wdCharacter;
                                object oCount = -1;
                                ReplaceRng.MoveStart(ref oUnit, ref oCount);
                                object oCharacter = Type.Missing;
                                object oNum = Type.Missing;
                                ReplaceRng.Delete(ref oCharacter, ref oNum);
                                ReplaceRng.SetRange(intStart, intEnd - 1);
                            } else {
                                ReplaceRng.Text = strToUse;
                            }
                        } else {
                            ReplaceRng.Text = strToUse;
                        }
                    }

                } else {
                    wordApp.ScreenUpdating = false;



                    
                    // General path for differing lengths or ranges with revisions. It finds the
                    // first differing position within the shorter length and rewrites the text
                    // only from there.
                    string strExistingString = ReplaceRng.Text;

                    int intStartPosChar = ReplaceRng.Start;
                    int intCurrentRangeNoOfChars;
                    if (strToUse.Length < intNoOfCharsInReplaceRng) {
                        intCurrentRangeNoOfChars = strToUse.Length;
                    } else {
                        intCurrentRangeNoOfChars = intNoOfCharsInReplaceRng;
                    }

                    // When either text is empty the loop cannot run, so the whole replacement is
                    // assigned at once.
                    if (intCurrentRangeNoOfChars == 0) {
                        ReplaceRng.Text = strToUse;
                    }


                    

                    for (int i = 0; i < intCurrentRangeNoOfChars; i++) {
                        string strLetter = strExistingString.Substring(i, 1);


                        if (strLetter != (strToUse.Substring(i, 1))) {

                            // For "colour" to "color", positions 0 to 3 match and position 4
                            // differs, so the range narrows to "ur" and is set to "r", giving
                            // "color".
                            ReplaceRng.SetRange(intStartPosChar + i, ReplaceRng.End);


                            // If Word's text for the narrowed range does not equal the tail of the
                            // saved string, the range is widened back to its start and the whole
                            // replacement is written.
                            if ((ReplaceRng.Text == strExistingString.Substring(i, strExistingString.Length - i))) {
                                ReplaceRng.Text = strToUse.Substring(i, strToUse.Length - i);
                            } else {
                                ReplaceRng.SetRange(intStartPosChar, ReplaceRng.End);
                                ReplaceRng.Text = strToUse;
                            }

                            break;

                        } else {
                            //is this the last character in the range
                            if (i == intCurrentRangeNoOfChars - 1) {
                                // All compared characters matched, so one string begins with the
                                // other. For "Dr" to "Dr.", an empty range at position 2 receives
                                // "."; for "Dr." to "Dr", the longer range is replaced whole.
                                if (strToUse != ReplaceRng.Text) {
                                    //if can insert the rest after first element, do so
                                    if (ReplaceRng.Text.Length <= strToUse.Length) {
                                        ReplaceRng.SetRange(intStartPosChar + i + 1, ReplaceRng.End);
                                        ReplaceRng.Text = strToUse.Substring(i + 1, strToUse.Length - i - 1);
                                    } else {
                                        //if unwanted text continues for the rest of the text to replace, replace everything is the range

                                        ReplaceRng.Text = strToUse;
                                    }
                                }
                            }
                        }
                    }
                    
                    // Re-spans the caller's ref range from its original start to its current end,
                    // so it covers the new text.
                    ReplaceRng.SetRange(intStartPosChar, ReplaceRng.End);
                    wordApp.ScreenUpdating = true;
                }
            }

            return;
        }


        /// <summary>
        /// Marks list items whose text in the document no longer matches the stored text
        /// </summary>
        private void MarkUnchangedItems(ListBox lstBox, string[,] strTestInstances, Word.Range[,] rngInstances,
            MyListBoxProperties mylbp) {

            // Runs only while FunctionChooser is below 33, and checks every entry, not just the
            // one being replaced.
            if (FunctionChooser < 33) {
                for (int intItem = 0; intItem < lstBox.Items.Count; intItem++) {

                    string strTag = mylbp.arrListBoxCurrentText[PointInFunctionOnScreen, intItem];

                    // Entries carrying any of the four punctuation tags are skipped and keep their
                    // saved text.
                    if (strTag == CaptionTagPunct | strTag == Convert.ToString(PunctuationToBeRemovedOptionLabel) |
                        strTag == CaptionTagOpposedPunctOption | strTag == CaptionTagOpposedPunct) {
                        continue;
                    }

                    // The current document text is compared with the text saved for the entry.
                    if (rngInstances[PointInFunctionOnScreen, intItem].Text !=
                        strTestInstances[PointInFunctionOnScreen, intItem]) {

                        // The saved text is replaced with the current text, so a later undo would
                        // restore this text, not the older one.
                        strTestInstances[PointInFunctionOnScreen, intItem] =
                            rngInstances[PointInFunctionOnScreen, intItem].Text;

                        // The entry is re-tagged CaptionTagOpposedPunct, which makes
                        // HandleButtonClick skip it with message PIT-3366 instead of editing it.
                        AddListItem(lstBox, CaptionTagOpposedPunct, PerfectItTaskPane.TrafficLight.Green,
                            PerfectItTaskPane.AddOrReplace.Replace, mylbp, intItem);
                    }
                }
            }
        }







    }
}
