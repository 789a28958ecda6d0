/*
 * Removes extra whitespace after sentence punctuation in the Word document held in docTesting,
 * then reports how many deletions were made. Both methods follow the same shape. They turn off
 * screen updating and the revisions view, and set Find options on one document Range, and also on
 * the Selection when blnSelectionSearch is set. They then run numbered search passes: each
 * restarts at the document start, finds a match, narrows the range down to whitespace, deletes it
 * and resumes at the match's old end. A first COMException flips the list separator between period
 * and comma and retries; later ones are logged and end their pass. Finally the view settings are
 * restored, a count message is shown, and logged errors open the error form.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.WD;
using TorvoTor.PerfectIt.Tests;
using BitFactory.Logging;
using IxvoTro.Forms;
using Microsoft.Win32;
using Word = Microsoft.Office.Interop.Word;
using TorvoTor.PerfectIt.Styles;
using ProgressODoom;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : AddinExpress.WD.ADXWordTaskPane, ITaskPaneContent
    {
        /// <summary>
        /// Runs two phases over the whole document. Phase one finds punctuation followed by spaces
        /// and deletes the first space of each match. Phase two finds punctuation, a tab and a
        /// paragraph mark, and deletes the tab. intChanges totals deletions from both phases, and
        /// blnErrorFound, set by the logging in either phase, decides whether the error form is
        /// shown at the end.
        /// </summary>
        public void TwoSpacesToOne()
        {
            // Screen updating stays off through both phases and is turned back on just before the
            // summary message.
            wordApp.ScreenUpdating = false;

            // Counts successful deletions across both phases; it feeds the summary message.
            int intChanges = 0;
            int intFirstPass = 0;
            int intFinalLoop = 1;
            if (blnSelectionSearch)
            {
                intFinalLoop = 10;
            }

            // One Range is reused for every search. Find.Execute moves it onto each hit, and the
            // loops reset or collapse it between searches. Its Find options are set once here,
            // except MatchWildcards, which passes 0 and 1 switch.
            Microsoft.Office.Interop.Word.Range docRange = docTesting.Range();
            docRange.Find.MatchAlefHamza = false;
            docRange.Find.MatchCase = false;
            docRange.Find.MatchWholeWord = false;
            docRange.Find.MatchAllWordForms = false;
            docRange.Find.Format = false;
            docRange.Find.MatchKashida = false;
            docRange.Find.MatchDiacritics = false;
            docRange.Find.MatchControl = false;
            docRange.Find.MatchSoundsLike = false;
            docRange.Find.MatchAllWordForms = false;
            docRange.Find.Forward = true;
            docRange.Find.MatchWildcards = true;

            // In selection mode searches go through wordApp.Selection.Find, so its options are set
            // to match the Range's. If Word throws when wildcards are switched on, intFirstPass
            // becomes 1, so the wildcard pass 0 is skipped in the first phase.
            if (blnSelectionSearch)
            {
                wordApp.Selection.Find.ClearFormatting();
                wordApp.Selection.Find.MatchAlefHamza = false;
                wordApp.Selection.Find.MatchCase = false;
                wordApp.Selection.Find.MatchWholeWord = false;
                wordApp.Selection.Find.MatchAllWordForms = false;
                wordApp.Selection.Find.Format = false;
                wordApp.Selection.Find.MatchKashida = false;
                wordApp.Selection.Find.MatchDiacritics = false;
                wordApp.Selection.Find.MatchControl = false;
                wordApp.Selection.Find.MatchSoundsLike = false;
                wordApp.Selection.Find.MatchAllWordForms = false;
                wordApp.Selection.Find.Replacement.Text = "";
                wordApp.Selection.Find.Forward = true;
                try
                {
                    wordApp.Selection.Find.MatchWildcards = true;
                }
                catch (COMException e)
                {
                    intFirstPass = 1;
                    intFinalLoop = 10;
                }
            }

            bool blnContinue = true;
            // End of the document content, read once before any edits. Every pass resets the
            // search range to run from 0 up to this offset.
            int intMaxEnd = docTesting.Content.End;
            bool blnErrorFound = false;
            // The separator goes inside the wildcard character class of pass 0. The COMException
            // handler may flip it between period and comma, and the flipped value then holds for
            // the rest of the call, tab phase included.
            string strCommaSeperator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator; //get system comma seperator
            // Passes run from intFirstPass up to 9. Cases 7 and 8 have their own patterns, and
            // every other number falls through to default.
            intFinalLoop = 10;
            string workingString = string.Empty;
            bool blnToggleRevisions = false;
            // The revisions view is off while searching and editing. blnToggleRevisions records
            // whether it was on, so the end of the method can put it back.
            if (docTesting.ShowRevisions)
            {
                docTesting.ShowRevisions = false;
                blnToggleRevisions = true;
            }

            try
            {
                // Shared by every pass of this phase. The first COMException only sets it and
                // flips the separator; every later one is logged and ends its pass.
                bool blnCommaError = false;
                for (int i = intFirstPass; i < intFinalLoop; i++)
                {
                    // Each pass starts again at the document start, so it searches text that
                    // already has the earlier passes' deletions applied.
                    docRange.SetRange(0, intMaxEnd);
                    blnContinue = true;
                    while (blnContinue)
                    {
                        try
                        {
                            int intFind = 0;
                            // Only passes 0 and 1 set MatchWildcards; every later pass keeps the
                            // setting left by pass 1, which is off. Pass 0 builds a wildcard class
                            // from sentence punctuation plus the separator. For example, a
                            // separator of ; gives [.?!;:,;] followed by the two spaces.
                            switch (i)
                            {
                                case 0: //Western UK
                                    wordApp.Selection.Find.MatchWildcards = true;
                                    docRange.Find.MatchWildcards = true;
                                    workingString = "[.?!;:," + strCommaSeperator + "]" + Constant.cstrSpace + Constant.cstrSpace; //look for western sentence separators followed by two spaces
                                    break;
                                case 1: //Western US
                                    // Plain-text pass: the full stop and the spaces are matched
                                    // literally.
                                    wordApp.Selection.Find.MatchWildcards = false;
                                    docRange.Find.MatchWildcards = false;
                                    workingString = Constant.cstrFullStop + Constant.cstrSpace + Constant.cstrSpace;  //look for a full stop followed by 2 spaces
                                    break;
                                case 7: //Eastern UK
                                    // This pattern has only one space after cstrCircle, so a match
                                    // can be two characters long. The length check below still
                                    // admits it, and that single space is the one deleted.
                                    workingString = Constant.cstrCircle + Constant.cstrSpace;
                                    break;
                                case 8: //Eastern US
                                    workingString = Constant.cstrFullStop + Constant.cstrSpace + Constant.cstrSpace;
                                    break;
                                default:
                                    workingString += Constant.cstrFullStop + Constant.cstrSpace + Constant.cstrSpace;
                                    break;
                            }
                            // The Selection is set to span the current search range and is
                            // searched. On a hit the Range takes the Selection's bounds. A miss
                            // leaves intFind at 0, which ends the pass.
                            if (blnSelectionSearch)
                            {
                                wordApp.Selection.SetRange(docRange.Start, docRange.End);
                                if (wordApp.Selection.Find.Execute(workingString)) // find the 2 spaces
                                {
                                    docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                    intFind = docRange.End;
                                }

                            }
                            else
                            {
                                // On success Find.Execute moves the Range onto the found text, so
                                // End is the offset just past the match.
                                if (docRange.Find.Execute(workingString)) // find the 2 spaces
                                {
                                    intFind = docRange.End;
                                }
                                else
                                {
                                    intFind = 0;
                                }
                            }

                            // intFind holds the match's end offset from before any deletion; the
                            // next search of this pass begins there.
                            if (intFind != 0)
                            {
                                // Needs at least two characters, so something is left once the
                                // first character is dropped.
                                if (docRange != null && !string.IsNullOrEmpty(docRange.Text) && (docRange.Text.Length > 1)) //for some reason this has bugged out on a word doc with a table and track changes
                                {
                                    // The full match text is kept so the single character left
                                    // after trimming can be compared against it.
                                    string strEndWith = docRange.Text; //we need to check if a space returns again once its removed
                                    // Example: a full stop and two spaces at offsets 3 to 6 lose
                                    // the first character, leaving 4 to 6. The step after narrows
                                    // this to 4 to 5, the first space only.
                                    if (!blnSelectionSearch)
                                    {
                                        object tscUnit = Word.WdUnits.wdCharacter; object tscMove = 1;
                                        docRange.MoveStart(ref tscUnit, ref tscMove);   //drop the first character of the match
                                    }
                                    else
                                    {
                                        // In this mode the Selection is trimmed, and the Range
                                        // then takes its new bounds, so the two stay in step.
                                        object tscUnit = Word.WdUnits.wdCharacter; object tscMove = 1;
                                        wordApp.Selection.MoveStart(ref tscUnit, ref tscMove);   //drop the first character of the match
                                        docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                    }
                                    // Only the first space of the run goes, so two spaces become one.
                                    docRange.SetRange(docRange.Start, docRange.Start + 1);

                                    // Deletes only when the one-character range is non-empty, is
                                    // whitespace under String.Trim, and is not equal to the full
                                    // match kept in strEndWith. Otherwise nothing changes and the
                                    // search moves on.
                                    if (docRange != null && !string.IsNullOrEmpty(docRange.Text) && string.IsNullOrEmpty(docRange.Text.Trim()) && docRange.Text != strEndWith) //relook to see if we still have a match and its a single space
                                    {
                                        try
                                        {
                                            // The count follows the assignment, so only a deletion
                                            // that succeeds is counted.
                                            docRange.Text = string.Empty; //delete the single space
                                            intChanges = intChanges + 1; //add one to number of changes
                                        }
                                        catch (COMException)
                                        {
                                            // If Word refuses the deletion, the Range is collapsed
                                            // past the space and intFind is set one offset
                                            // further, so the next search starts after it.
                                            object tscUnit = Word.WdCollapseDirection.wdCollapseEnd;
                                            docRange.Collapse(ref tscUnit);//put the range at the end of the space so it skips
                                            intFind = docRange.End + 1;
                                        }
                                    }
                                }
                                // Collapsing the Range to a point makes the next Find in this
                                // while loop search forward from there.
                                docRange.SetRange(intFind, intFind);
                            }
                            else
                            {
                                // With no further hit this pass ends, and the for loop starts the
                                // next one.
                                blnContinue = false;
                            }
                        }
                        catch (COMException e)
                        {
                            //we are sometimes having error which we need to test
                            if (blnCommaError == false)
                            {
                                // First failure in this phase: nothing is logged, the separator is
                                // flipped below, and the while loop retries the search with the
                                // new character class.
                                blnCommaError = true;
                            }
                            else
                            {
                                // Any later failure is logged with the separator and the Range
                                // bounds, and the log is flushed. break then leaves the while
                                // loop, so only the current pass is abandoned.
                                logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                                logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                                logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                                logger.Log(LogSeverity.Info, "WORKING STRING: ");
                                logger.Log(LogSeverity.Info, e);
                                blnErrorFound = true;
                                FlushLogToFile(logger);
                                break;
                            }
                            // Swaps period and comma; for example, a comma separator becomes a
                            // period for the retry. Any other separator is kept, so the retry uses
                            // the same pattern.
                            if (strCommaSeperator == Constant.cstrPeriod)
                            {
                                strCommaSeperator = Constant.cstrComma;
                            }
                            else if (strCommaSeperator == Constant.cstrComma)
                            {
                                strCommaSeperator = Constant.cstrPeriod;
                            }
                        }
                    }

                }
            }
#pragma warning disable 0168
            catch (Exception fail)
#pragma warning restore 0168
            {
                // Reached for failures outside the inner handler, such as a non-COM exception. The
                // rest of this phase is abandoned, but the method carries on to the tab phase.
                // Errors raised while logging are swallowed.
                try
                {
                    if (docRange != null)
                    {
                        logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                        logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, "WORKING STRING: ");
                        logger.Log(LogSeverity.Info, fail);
                        blnErrorFound = true;
                        FlushLogToFile(logger);
                    }
                }
                catch
                {
                //ignore if we cant record this error as we'll record the last recorded one.

            }

            }

            // Second phase: the same pass loop, now removing a tab between sentence punctuation
            // and a paragraph mark. It reuses docRange, intFinalLoop and strCommaSeperator as the
            // first phase left them, including any flipped separator.
            blnContinue = true;
            docRange.Find.MatchWildcards = true;
            try
            {
                // This phase has its own first-failure flag, so it gets one separator flip of its
                // own, independent of the first phase.
                bool blnSkipCommas = false;
                // Passes here start at 0 even when intFirstPass is 1.
                for (int j = 0; j < intFinalLoop; j++)
                {

                    docRange.SetRange(0, intMaxEnd);
                    blnContinue = true;
                    while (blnContinue)
                    {
                        try
                        {
                            int intFind = 0;
                            switch (j)
                            {
                                case 0: //Western UK
                                    wordApp.Selection.Find.MatchWildcards = true;
                                    docRange.Find.MatchWildcards = true;
                                    // Convert.ToChar(13) is the carriage return Word uses as a
                                    // paragraph mark. The pattern is one punctuation character
                                    // from the class, a tab, then the end of a paragraph.
                                    workingString = "[.?!;:," + strCommaSeperator + "]" + Constant.cstrTab + Convert.ToString(Convert.ToChar(13));
                                    break;
                                case 1: //Western US
                                    wordApp.Selection.Find.MatchWildcards = false;
                                    docRange.Find.MatchWildcards = false;
                                    // Plain-text pass: a literal full stop, tab and paragraph
                                    // mark.
                                    workingString = Constant.cstrFullStop + Constant.cstrTab + Convert.ToString(Convert.ToChar(13));
                                    break;
                                case 7: //Eastern UK
                                    workingString = Constant.cstrCircle + Constant.cstrTab + Convert.ToString(Convert.ToChar(13));
                                    break;
                                case 8: //Eastern US
                                    workingString = Constant.cstrFullStop + Constant.cstrTab + Convert.ToString(Convert.ToChar(13));
                                    break;
                                default:
                                    workingString = Constant.cstrFullStop + Constant.cstrTab + workingString;
                                    break;
                            }



                            // Here the Selection is collapsed to the Range start before searching,
                            // instead of spanning the Range as in the first phase.
                            if (blnSelectionSearch)
                            {
                                wordApp.Selection.SetRange(docRange.Start, docRange.Start);
                                if (wordApp.Selection.Find.Execute(workingString))
                                {
                                    docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                    intFind = docRange.End;
                                }
                            }
                            else
                            {
                                // A miss leaves intFind at 0 and ends the pass.
                                if (docRange.Find.Execute(workingString))
                                {
                                    intFind = docRange.End;
                                }
                            }


                            if (intFind > 0)
                            {
                                // Example: a three-character match of full stop, tab and paragraph
                                // mark at offsets 10 to 13 is cut to 10 to 12 by dropping the
                                // paragraph mark. It is then cut to 11 to 12, which holds only the
                                // tab.
                                if (!(docRange.Text == null | docRange.Text == string.Empty))
                                {
                                    if (!blnSelectionSearch)
                                    {
                                        object tscUnit = Word.WdUnits.wdCharacter; object tscMove = -1;
                                        docRange.MoveEnd(ref tscUnit, ref tscMove);   //drop the last character of the match
                                    }
                                    else
                                    {
                                        object tscUnit = Word.WdUnits.wdCharacter; object tscMove = -1;
                                        wordApp.Selection.MoveEnd(ref tscUnit, ref tscMove);   //drop the last character of the match
                                        docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                    }
                                    // The punctuation goes out of the range too, so only the tab is left.
                                    docRange.SetRange(docRange.Start + 1, docRange.End);
                                    // A COMException while reading or clearing the tab is
                                    // swallowed, and the search carries on from intFind.
                                    try
                                    {
                                        // A tab trims to empty under String.Trim, so it passes
                                        // this check. The count is raised before the assignment,
                                        // so a deletion that throws is still counted.
                                        if (!string.IsNullOrEmpty(docRange.Text) && string.IsNullOrEmpty(docRange.Text.Trim()))
                                        {
                                            intChanges = intChanges + 1;
                                            docRange.Text = string.Empty;
                                        }
                                    }
                                    catch (COMException)
                                    {

                                    }
                                }

                                // The next search in this pass resumes at the match's old end
                                // offset.
                                docRange.SetRange(intFind, intFind);
                            }
                            else
                            {
                                blnContinue = false;
                            }
                        }
                        catch (COMException e)
                        {
                            // Same recovery as the first phase: the first failure flips the
                            // separator and retries, and a later one is logged and ends the pass.
                            if (blnSkipCommas == false)
                            {
                                blnSkipCommas = true;
                            }
                            else
                            {
                                logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                                logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                                logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                                logger.Log(LogSeverity.Info, "WORKING STRING: ");
                                logger.Log(LogSeverity.Info, e);
                                blnErrorFound = true;
                                FlushLogToFile(logger);
                                break;
                            }
                            if (strCommaSeperator == Constant.cstrPeriod)
                            {
                                strCommaSeperator = Constant.cstrComma;

                            }
                            else if (strCommaSeperator == Constant.cstrComma)
                            {
                                strCommaSeperator = Constant.cstrPeriod;
                            }


                        }

                    }
                }
            }
#pragma warning disable 0168
            catch (Exception fail)
#pragma warning restore 0168
            {
                // Non-COM failures end the tab phase; the restore and summary steps below still
                // run. Errors raised while logging are swallowed.
                try
                {
                    if (docRange != null)
                    {
                        logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                        logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, "WORKING STRING: ");
                        logger.Log(LogSeverity.Info, fail);
                        blnErrorFound = true;
                        FlushLogToFile(logger);
                    }
                }
                catch
                {
                //ignore if we cant record this error as we'll record the last recorded one.

            }

            }

            //reput the track changes if we changed it
            docTesting.ShowRevisions = blnToggleRevisions;
            wordApp.ScreenUpdating = true;
            // cstrEs is appended to the suffix for any count other than one, such as 0 or 2;
            // exactly 1 gets nothing extra.
            string strChangesSuffix = Constant.cstrFrench + Constant.cstrFeminin;
            if (intChanges != 1)
            {
                strChangesSuffix = strChangesSuffix + Constant.cstrEs;
            }
            // The shown total covers deletions from both phases.
            ShowMessage(Constant.cstrRemoved + intChanges + strChangesSuffix + Constant.cstrWith + Constant.cstrTwoSpaces + Constant.cstrSpace + Constant.cstrBetweenCharacters, string.Empty, false);
            // Errors logged in either phase open the error form with the logger's text, after the
            // count message call.
            if (blnErrorFound)
            {
                ShowErrorFormAndContinue(logger.ToString(), true);
            }
        }

        /// <summary>
        /// Deletes whitespace from space runs after sentence punctuation, with no tab phase. Each
        /// pass is split into five inner iterations, one per character that may follow the spaces
        /// in the plain-text patterns. intFinalLoop is not forced to 10 here. Outside selection
        /// mode exactly one search loop runs (i = 0, j = 0); in selection mode passes run from
        /// intFirstPass to 9.
        /// </summary>
        private void RemoveSpaceRuns()
        {
            wordApp.ScreenUpdating = false;

            int intChanges = 0;
            int intFirstPass = 0;
            int intFinalLoop = 1;
            if (blnSelectionSearch)
            {
                intFinalLoop = 10;
            }
            // The Range Find options match those in TwoSpacesToOne. Here the revisions view is
            // switched off before the Selection is configured.
            Microsoft.Office.Interop.Word.Range docRange = docTesting.Range();
            docRange.Find.MatchAlefHamza = false;
            docRange.Find.MatchCase = false;
            docRange.Find.MatchWholeWord = false;
            docRange.Find.MatchAllWordForms = false;
            docRange.Find.Format = false;
            docRange.Find.MatchKashida = false;
            docRange.Find.MatchDiacritics = false;
            docRange.Find.MatchControl = false;
            docRange.Find.MatchSoundsLike = false;
            docRange.Find.MatchAllWordForms = false;
            docRange.Find.Forward = true;
            docRange.Find.MatchWildcards = true;
            bool blnToggleRevisions = false;
            if (docTesting.ShowRevisions)
            {
                docTesting.ShowRevisions = false;
                blnToggleRevisions = true;
            }

            // As in TwoSpacesToOne, if Word throws when wildcards are switched on, the first pass
            // moves to 1 and the wildcard pattern is skipped.
            if (blnSelectionSearch)
            {
                wordApp.Selection.Find.ClearFormatting();
                wordApp.Selection.Find.MatchAlefHamza = false;
                wordApp.Selection.Find.MatchCase = false;
                wordApp.Selection.Find.MatchWholeWord = false;
                wordApp.Selection.Find.MatchAllWordForms = false;
                wordApp.Selection.Find.Format = false;
                wordApp.Selection.Find.MatchKashida = false;
                wordApp.Selection.Find.MatchDiacritics = false;
                wordApp.Selection.Find.MatchControl = false;
                wordApp.Selection.Find.MatchSoundsLike = false;
                wordApp.Selection.Find.MatchAllWordForms = false;
                wordApp.Selection.Find.Replacement.Text = "";
                wordApp.Selection.Find.Forward = true;
                try
                {
                    wordApp.Selection.Find.MatchWildcards = true;
                }
                catch (COMException e)
                {
                    intFirstPass = 1;
                    intFinalLoop = 10;
                }
            }

            bool blnContinue = true;
            // Read once; every j iteration resets the search range to run from 0 through this
            // offset.
            int intMaxEnd = docTesting.Content.End;
            bool blnErrorFound = false;
            // One flag for all passes and all j values, so only the first COMException in the
            // whole method flips the separator.
            bool blnCommaError = false;
            string strCommaSeperator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator; //get system comma seperator
            string workingString = string.Empty;

            try
            {
                for (int i = intFirstPass; i < intFinalLoop; i++)
                {
                    // j picks the character that must follow the spaces in the patterns of passes
                    // 1, 7 and 8: cstrFullStop, cstrPeriod, cstrComma, an exclamation mark or a
                    // question mark.
                    for (int j = 0; j < 5; j++)
                    {
                        // Each j iteration restarts at the document start.
                        docRange.SetRange(0, intMaxEnd);
                        string strAfterSpaces = string.Empty;
                        switch (j)
                        {
                            case 0:
                                strAfterSpaces = Constant.cstrFullStop;
                                break;
                            case 1:
                                strAfterSpaces = Constant.cstrPeriod;
                                break;
                            case 2:
                                strAfterSpaces = Constant.cstrComma;
                                break;
                            case 3:
                                strAfterSpaces = "!";
                                break;
                            case 4:
                                strAfterSpaces = "?";
                                break;
                        }
                        blnContinue = true;
                        while (blnContinue)
                        {
                            try
                            {
                                // The wildcard pass 0 ignores strAfterSpaces, so only its first j
                                // iteration runs.
                                if (i == 0 && j > 0)
                                {
                                    break;
                                }

                                int intFind = 0;
                                // In selection mode the pattern depends on i, and the Selection is
                                // collapsed at the Range start and searched forward.
                                if (blnSelectionSearch)
                                {
                                    wordApp.Selection.SetRange(docRange.Start, docRange.Start);
                                    // Pass 0's class has no semicolon or literal comma, only the
                                    // list separator. Pass 1 turns wildcards off and later passes
                                    // keep that. Pass 1 needs strAfterSpaces after the spaces, so
                                    // with j = 4 it matches a full stop, two spaces and a question
                                    // mark.
                                    switch (i)
                                    {
                                        case 0: //Western UK
                                            wordApp.Selection.Find.MatchWildcards = true;
                                            workingString = "[.?!:" + strCommaSeperator + "]" + Constant.cstrSpace + Constant.cstrSpace;
                                            break;
                                        case 1: //Western US
                                            wordApp.Selection.Find.MatchWildcards = false;
                                            workingString = Constant.cstrFullStop + Constant.cstrSpace + Constant.cstrSpace + strAfterSpaces;
                                            break;
                                        case 7: //Eastern UK
                                            workingString = Constant.cstrCircle + Constant.cstrSpace + strAfterSpaces;
                                            break;
                                        case 8: //Eastern US
                                            workingString = Constant.cstrFullStop + Constant.cstrSpace + strAfterSpaces;
                                            break;
                                        default:
                                            workingString = Constant.cstrFullStop + Constant.cstrSpace + Constant.cstrSpace + workingString;
                                            break;
                                    }

                                    if (wordApp.Selection.Find.Execute(workingString))
                                    {
                                        docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                        intFind = docRange.End;
                                    }
                                }
                                else
                                {
                                    // Outside selection mode the wildcard pattern is always used,
                                    // and only i = 0, j = 0 reaches here.
                                    if (docRange.Find.Execute("[.?!:" + strCommaSeperator + "]" + Constant.cstrSpace + Constant.cstrSpace))
                                    {
                                        intFind = docRange.End;
                                    }
                                }

                                // A miss ends this j iteration.
                                if (intFind > 0)
                                {
                                    // Example: a pass-1 match of full stop, two spaces and comma
                                    // at offsets 3 to 7 is cut to 3 to 6, then to 4 to 6. That is
                                    // both spaces, which trim to empty and are deleted together. A
                                    // three-character match loses only its first space.
                                    if (!(docRange.Text == null || docRange.Text == string.Empty))
                                    {
                                        if (!blnSelectionSearch)
                                        {
                                            object tscUnit = Word.WdUnits.wdCharacter; object tscMove = -1;
                                            // Dropping the last character of the match leaves the
                                            // punctuation plus one space. The check below deletes
                                            // the range only if it trims to nothing, so the
                                            // punctuation is dropped too, after this.
                                            docRange.MoveEnd(ref tscUnit, ref tscMove);   //drop the last character of the match
                                        }
                                        else
                                        {
                                            // In selection mode the Selection is trimmed, and the
                                            // Range then takes its bounds.
                                            object tscUnit = Word.WdUnits.wdCharacter; object tscMove = -1;
                                            wordApp.Selection.MoveEnd(ref tscUnit, ref tscMove);   //drop the last character of the match
                                            docRange.SetRange(wordApp.Selection.Start, wordApp.Selection.End);
                                        }
                                        docRange.SetRange(docRange.Start + 1, docRange.End);

                                        try
                                        {
                                            // Here the count follows the deletion, so a deletion
                                            // that throws is not counted. The exception is
                                            // swallowed and the search resumes at intFind.
                                            if (docRange != null && docRange.Text != null && string.IsNullOrEmpty(docRange.Text.Trim()))
                                            {
                                                docRange.Text = string.Empty;
                                                intChanges = intChanges + 1;
                                            }
                                        }
                                        catch (COMException)
                                        {
                                        }
                                    }
                                    // The next search resumes from the end offset recorded before
                                    // the deletion.
                                    docRange.SetRange(intFind, intFind);
                                }
                                else
                                {
                                    // No further hit ends this j iteration; the next one starts
                                    // again at the document start.
                                    blnContinue = false;
                                }
                            }
                            catch (COMException e)
                            {
                                // First failure flips the separator and retries. Later ones are
                                // logged and break out of this while loop, so the method moves on
                                // to the next j.
                                if (blnCommaError == false)
                                {
                                    blnCommaError = true;
                                }
                                else
                                {
                                    logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                                    logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                                    logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                                    logger.Log(LogSeverity.Info, "WORKING STRING: ");
                                    logger.Log(LogSeverity.Info, e);
                                    blnErrorFound = true;
                                    FlushLogToFile(logger);
                                    break;
                                }
                                // Period and comma are swapped; any other separator is left as it
                                // is.
                                if (strCommaSeperator == Constant.cstrPeriod)
                                {
                                    strCommaSeperator = Constant.cstrComma;
                                }
                                else if (strCommaSeperator == Constant.cstrComma)
                                {
                                    strCommaSeperator = Constant.cstrPeriod;
                                }
                            }

                        }
                    }
                }
            }
#pragma warning disable 0168
            catch (Exception fail)
#pragma warning restore 0168
            {
                // A failure outside the inner handler ends all remaining passes, but the restore
                // and summary steps still run. Errors raised while logging are swallowed.
                try
                {
                    if (docRange != null)
                    {
                        logger.Log(LogSeverity.Info, "TwoSpacesToOne Matching error " + strCommaSeperator + " list separator");
                        logger.Log(LogSeverity.Info, "Start of FIND:" + docRange.Start + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, " End of FIND:" + docRange.End + Constant.cstrComma);
                        logger.Log(LogSeverity.Info, "WORKING STRING: ");
                        logger.Log(LogSeverity.Info, fail);
                        blnErrorFound = true;
                        FlushLogToFile(logger);
                    }
                }
                catch
                {
                    //ignore as we record the last to happen

                }

            }

            //reput the track changes if we changed it
            docTesting.ShowRevisions = blnToggleRevisions;
            // Screen updating comes back on before the summary is shown.
            wordApp.ScreenUpdating = true;
            // Same suffix rule as TwoSpacesToOne: cstrEs is added for any count except 1.
            string strChangesSuffix = Constant.cstrFrench + Constant.cstrFeminin;
            if (intChanges != 1)
            {
                strChangesSuffix = strChangesSuffix + Constant.cstrEs;
            }
            // The count covers every pass and j iteration in this call.
            ShowMessage(Constant.cstrRemoved + intChanges + strChangesSuffix + Constant.cstrWith + Constant.cstrOneSpace + Constant.cstrAfterFullStop, string.Empty, false);
            // Errors logged during the passes open the error form with the logger's text.
            if (blnErrorFound)
            {
                ShowErrorFormAndContinue(logger.ToString(), true);
            }
        }
    }
}
