/*
 * Part of a Word task pane. It builds the replacement text for a punctuation fix on a selected
 * range and drives a progress bar by collecting fractional steps into whole units. It also opens
 * help topics by computed ID, edits and saves preferences through an options dialog, and shows
 * balloon hints that appear only once. Finally, it runs document-wide actions on comments,
 * revisions and tables of contents. ReplacePunctuation only returns a string and leaves applying
 * it to the caller. The progress methods share one set of scale, rate and accumulator fields, so
 * ResetProgressTracking and setRate must run before AddValue gives a meaningful advance.
 */
using AddinExpress.WD;
using BitFactory.Logging;
using TorvoTor.PerfectIt.Tests;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : ADXWordTaskPane, ITaskPaneContent
    {
        /// <summary>
        /// Returns the text meant to replace rngSelected.Text, or an empty string when no rule
        /// produces one. With a non-empty strPunctuationBefore it first widens before/after for
        /// dash cases, then either replaces before in the range text or trims a matching tail and
        /// appends after. With an empty before it appends after to the last word instead.
        /// lngOptionalReverseCode only matters when after is a dash title and before is not a
        /// closing quote.
        /// </summary>
        public string ReplacePunctuation(Word.Range rngSelected,
                                       string strPunctuationBefore,
                                       string strPunctuationAfter,
                                       int lngOptionalReverseCode = 0)
        {
            #region declarations

            // Set only when strPunctuationBefore is null or empty, which routes control to the
            // append-only branch at the end.
            bool noMatchFound = false;
            string beforeTrimmed;
            string afterTrimmed;
            string textTesting;
            int lngTextTesting;
            int lngBeforeTesting;
            string varAfter;
            string varReturn = string.Empty;
            string strCheckText;
            bool blnOnlySeparators;
            int ii;
            int lngCounter;
            TextAdjuster oLetterAdjuster;
            string strCurrentText;
            string strTestingOne;
            string strTestingTwo;
            // Character codes compared against single characters below; 8230 is the Unicode
            // horizontal ellipsis.
            const int Space = 32;
            const int Question = 63;
            const int Colon = 58;
            const int Semicolon = 59;

            const int Comma = 44;
            const int Ellipse = 8230;
            const int Dot = 46;
            const int Exclamation = 33;
            string strNextChar;
            #endregion

            #region Get Match

            if (string.IsNullOrEmpty(strPunctuationBefore))
            {
                noMatchFound = true;
            }
            else
            {
                // strPunctuationAfter is dereferenced here, so it must be non-null whenever before
                // is non-empty.
                beforeTrimmed = strPunctuationBefore.Trim();
                afterTrimmed = strPunctuationAfter.Trim();

                // Before text that is one of the two dash titles gets widened so the later Replace
                // covers the surrounding characters too.
                if (beforeTrimmed == BitFactory.Logging.Strings.fzIssueTitleDashesEM ||
                    beforeTrimmed == BitFactory.Logging.Strings.fzIssueTitleDashesEN)
                {
                    // Working out how similar the text is.
                    textTesting = rngSelected.Text;
                    lngTextTesting = textTesting.Length;
                    lngBeforeTesting = strPunctuationBefore.Length;

                    // Only acts when the range holds more than the before text; equal or shorter
                    // text keeps before unchanged.
                    if (lngTextTesting > lngBeforeTesting)
                    {
                        // Covers an excess of 1 to 4 characters. For example, a before of length 3
                        // in text of length 6 passes, since 6 < 8.
                        if (lngTextTesting < (lngBeforeTesting + 5))
                        {
                            // i.e. there is just a small divergence, 4 characters or under
                            strCheckText = textTesting.Replace(strPunctuationBefore, string.Empty);
                            blnOnlySeparators = true;
                            ii = 0;
                            // Checks that whatever remains after removing every occurrence of
                            // before is made only of spaces, commas and semicolons; the loop stops
                            // at the first other character.
                            while (blnOnlySeparators && ii <= strCheckText.Length - 1)
                            {
                                int intCharCode = Convert.ToInt32(Convert.ToChar(strCheckText.Substring(ii, 1)));
                                switch (intCharCode)
                                {
                                    case Space:
                                    case Comma:
                                    case Semicolon:
                                        break;
                                    default:
                                        blnOnlySeparators = false;
                                        break;
                                }
                                ii = ii + 1;
                            }
                            if (blnOnlySeparators)
                            {
                                // The whole range text becomes the search string, so the later
                                // Replace swaps the entire selection rather than just the dash.
                                strPunctuationBefore = string.Copy(textTesting);
                            }
                        }
                        else
                        {
                            // want to try another option
                            if (rngSelected.Text.IndexOf(BitFactory.Logging.Strings.gsQuoteLowerStart + strPunctuationBefore) > -1)
                            {
                                strPunctuationBefore = BitFactory.Logging.Strings.gsQuoteLowerStart + strPunctuationBefore;
                            }
                            else if (rngSelected.Text.IndexOf(BitFactory.Logging.Strings.gsCharQuote + strPunctuationBefore) > -1)
                            {
                                strPunctuationBefore = BitFactory.Logging.Strings.gsCharQuote + strPunctuationBefore;
                            }
                            else if (rngSelected.Text.IndexOf(BitFactory.Logging.Strings.gsApostropheConfirm + strPunctuationBefore) > -1)
                            {
                                strPunctuationBefore = BitFactory.Logging.Strings.gsApostropheConfirm + strPunctuationBefore;
                            }

                        }
                    }
                }
                else if (afterTrimmed == BitFactory.Logging.Strings.fzIssueTitleDashesEM ||
                         afterTrimmed == BitFactory.Logging.Strings.fzIssueTitleDashesEN)
                {
                    // Equal only when after had no leading or trailing whitespace; in that case
                    // the apostrophe constant is put in front.
                    if (afterTrimmed == strPunctuationAfter)
                    {
                        strPunctuationAfter = BitFactory.Logging.Strings.gsApostropheConfirm + strPunctuationAfter;
                    }
                    // When before is itself one of the closing-quote fields, it is kept ahead of
                    // the dash in the replacement.
                    if (strPunctuationBefore == strClosingDouble || strPunctuationBefore == strClosingSoft)
                    {
                        strPunctuationAfter = strPunctuationBefore + strPunctuationAfter;
                    }
                    else
                    {
                        // Otherwise the code picks the closing mark to prefix: 0, 1, 2 and 9 add
                        // the soft one, 7 adds the double one, and 8 or any unlisted value adds
                        // nothing.
                        switch (lngOptionalReverseCode)
                        {
                            case 8:
                                break;
                            case 0:
                            case 1:
                            case 2:
                                {
                                    strPunctuationAfter = strClosingSoft + strPunctuationAfter;
                                }

                                break;


                            case 7:
                                {
                                    strPunctuationAfter = strClosingDouble + strPunctuationAfter;
                                }
                                break;
                            case 9:
                                {
                                    strPunctuationAfter = strClosingSoft + strPunctuationAfter;
                                }
                                break;
                        }
                    }
                }
            }
            #endregion


            #region Resume
            // NOte that replace will not work because the first bit is just a comma or full stop.

            // Get the match for replacing
            strCurrentText = rngSelected.Text;

            // Replace path. It is used when a before string was supplied, possibly widened above.
            if (!noMatchFound)
            {

                // Before occurs in the text, so the result comes from String.Replace, which
                // changes every occurrence.
                if (strCurrentText.IndexOf(strPunctuationBefore) > -1)
                {
                    // If the text already contains after immediately followed by before, deleting
                    // before alone leaves the intended result (the else branch).
                    if (strCurrentText.IndexOf(strPunctuationAfter + strPunctuationBefore) == -1) // don't follow by a quotation mark
                    {
                        // For texts longer than 5 that share their first 3 characters, only the
                        // part of after past the common prefix is substituted, so the shared lead
                        // is not doubled.
                        if (strCurrentText.Length > 5 && strPunctuationAfter.Length > 5)
                        {
                            if (strCurrentText.Substring(0, 3) == strPunctuationAfter.Substring(0, 3))
                            {
                                varAfter = string.Empty;
                                lngCounter = strCurrentText.Length;
                                if (strPunctuationAfter.Length < lngCounter)
                                {
                                    lngCounter = strPunctuationAfter.Length;
                                }
                                // Walks the common prefix from length 2. Example: text "abcdef"
                                // with after "abcdxyz" first differs at length 5, so varAfter =
                                // after.Substring(4, 3) = "xyz".
                                for (int ii1 = 2; ii1 <= lngCounter; ii1++)
                                {
                                    if (strCurrentText.Substring(0, ii1) != strPunctuationAfter.Substring(0, ii1))
                                    {
                                        varAfter = strPunctuationAfter.Substring(ii1 - 1,
                                                                                 strPunctuationAfter.Length - ii1 + 1);
                                        break;
                                    }
                                    else
                                    {
                                        // Reaching the end of the text ends the walk with no
                                        // result, leaving varReturn empty.
                                        if (ii1 >= strCurrentText.Length)
                                        {
                                            break;
                                        }
                                        strNextChar = strCurrentText.Substring(ii1, 1);
                                        oLetterAdjuster = new TextAdjuster(strNextChar);
                                        // Letters (English or foreign) mean the shared prefix may
                                        // still be mid-word, so the walk continues.
                                        if (oLetterAdjuster.IsCharacterALetterInEnglish())
                                        {
                                            continue;
                                        }

                                        if (oLetterAdjuster.IsCharacterForeignLetter())
                                        {
                                            continue;
                                        }
                                        // A non-letter after the shared prefix ends the walk.
                                        // Example: text "abc, rest" with after "abc-def…" stops at
                                        // length 3 on ',' and returns "abc-". varAfter stays empty
                                        // here, so this value is not overwritten.
                                        varReturn = strPunctuationAfter.Substring(0, ii1 + 1);
                                        break;
                                    }
                                }
                                // Empty when the loop ended without finding a difference;
                                // varReturn then keeps whatever the loop set, possibly empty.
                                if (!string.IsNullOrEmpty(varAfter))
                                {
                                    varReturn = strCurrentText.Replace(strPunctuationBefore, varAfter);
                                }
                            }
                            else
                            {
                                varReturn = strCurrentText.Replace(strPunctuationBefore, strPunctuationAfter);
                            }
                        }
                        else
                        {
                            varReturn = strCurrentText.Replace(strPunctuationBefore, strPunctuationAfter);
                        }
                    }
                    else
                    {
                        varReturn = strCurrentText.Replace(strPunctuationBefore, string.Empty);
                    }
                }
                else
                {

                    // Before is absent, so the code counts how many trailing characters of the
                    // text match the trailing characters of before, ignoring case. Example: "Hello
                    // World" with before "RLD" gives 3.
                    lngCounter = 0;
                    for (ii = 0; ii < strCurrentText.Length; ii++)
                    {

                        // The count can never exceed before's length and stops at the first
                        // mismatch.
                        if (ii < strPunctuationBefore.Length)
                        {
                            strTestingOne = strCurrentText.Substring(strCurrentText.Length - ii - 1, 1).ToUpper();
                            strTestingTwo = strPunctuationBefore.Substring(strPunctuationBefore.Length - ii - 1, 1)
                                                                .ToUpper();
                            if (strTestingOne == strTestingTwo)
                            {
                                lngCounter++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                    // No matching tail, or a tail covering the whole text, leaves varReturn empty.
                    if (lngCounter > 0)
                    {
                        if (strCurrentText.Length - lngCounter > 0)
                        {
                            // Examines up to 3 characters at index Length − lngCounter, the first
                            // character of the span marked for removal. A space grows the span and
                            // the check continues; listed punctuation grows it and stops; anything
                            // else stops without growing it.
                            for (int ii1 = 1; ii1 <= 3; ii1++)
                            {
                                bool blnBailOut = false;
                                int intTesting;

                                intTesting = System.Convert.ToInt32(System.Convert.ToChar(strCurrentText
                                                                                               .Substring(
                                                                                                   strCurrentText
                                                                                                       .Length -
                                                                                                   lngCounter, 1)));
                                switch (intTesting)
                                {
                                    case Space:
                                        lngCounter++;
                                        break;
                                    case Question:
                                    case Colon:
                                    case Semicolon:
                                    case Comma:
                                    case Dot:
                                    case Exclamation:
                                    case Ellipse:
                                        blnBailOut = true;
                                        lngCounter++;
                                        break;
                                    default:
                                        blnBailOut = true;
                                        break;
                                }

                                if (blnBailOut)
                                {
                                    break;
                                }
                            }

                            // Drops the matched tail plus any absorbed spaces or punctuation, then
                            // appends after. In the "Hello World"/"RLD" example, 'r' stops the
                            // scan and the result is "Hello Wo" + after.
                            varReturn = strCurrentText.Substring(0, strCurrentText.Length - lngCounter) +
                                        strPunctuationAfter;
                        }

                    }
                }
            }
            #endregion

            #region new style
            else
            {
                // Append path for an empty before. Words.Item is indexed from 1, so
                // Words.Item(Count) is the last word.
                if (rngSelected.Words.Count > 1)
                {
                    string strTemp = rngSelected.Words.Item(rngSelected.Words.Count).Text;
                    // A last word longer than one character gets after appended to the whole range
                    // text.
                    if (strTemp.Length > 1)
                    {
                        varReturn = rngSelected.Text + strPunctuationAfter;
                    }
                    else
                    {
                        var oLastWordAdjuster =
                                    new TextAdjuster(strTemp.Substring(0, 1));
                        // When TextAdjuster's below-32 check passes for a single-character last
                        // word, after goes behind the word before it. Replace inserts it after
                        // every occurrence of that word's text in the range.
                        if (oLastWordAdjuster.IsCharacterSymbolBelow32())
                        {
                            varReturn = rngSelected.Text.Replace(rngSelected.Words.Item(rngSelected.Words.Count - 1).Text,
                                                                 rngSelected.Words.Item(rngSelected.Words.Count - 1)
                                                                            .Text + strPunctuationAfter);
                        }
                        else
                        {
                            varReturn = rngSelected.Text + strPunctuationAfter;
                        }

                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(rngSelected.Text))
                    {
                        // A two-character after whose first character equals the range's first
                        // character replaces the range outright.
                        if (strPunctuationAfter.Length == 2)
                        {
                            if (strPunctuationAfter.Substring(0, 1) == rngSelected.Text.Substring(0, 1))
                            {
                                varReturn = strPunctuationAfter;
                            }
                            else
                            {
                                // Otherwise after is attached to the trimmed last word, once for
                                // each occurrence of that word's text.
                                varReturn = rngSelected.Text.Replace(rngSelected.Words.Item(rngSelected.Words.Count).Text.Trim(), rngSelected.Words.Item(rngSelected.Words.Count).Text.Trim() + strPunctuationAfter);
                            }
                        }
                        else
                        {
                            varReturn = rngSelected.Text.Replace(rngSelected.Words.Item(rngSelected.Words.Count).Text.Trim(), rngSelected.Words.Item(rngSelected.Words.Count).Text.Trim() + strPunctuationAfter);
                        }
                    }
                    else
                    {
                        // Empty or null range text yields just the after text.
                        varReturn = strPunctuationAfter;
                    }
                }
            }
            return varReturn;
            #endregion
        }

        /// <summary>
        /// Each step runs only for a positive argument. The order matters: AddValue uses the rate
        /// from before this call, and setRate changes it only for later steps.
        /// </summary>
        private void ApplyProgressStep(int intAddValue, int intTopValue, int intProportion, int intAdvance)
        {
            if (intAddValue > 0)
            {
                AddValue(intAddValue);
            }

            if (intTopValue > 0 && intProportion > 0)
            {
                setRate(intTopValue, intProportion);
            }

            if (intAdvance > 0)
            {
                AdvanceProgress(intAdvance);
            }
        }

        /// <summary>
        /// Sets how much of the bar one item is worth. Example: topValue 200 and proportion 40 with
        /// progressScale 50 give barSpan 20 and progressPerItem 0.1.
        /// </summary>
        public void setRate(int topValue, decimal proportionOfBar)
        {
            // Set the maximum, and figure out where the one percent mark is.
            progressItemCount = topValue;

            // proportionOfBar is decimal, so 40 / 100 yields 0.4 rather than integer 0.
            barSpan = proportionOfBar / 100 * progressScale;

            progressPerItem = barSpan / progressItemCount;
        }

        /// <summary>
        /// Advances the bar only by whole units. It compares the rounded accumulator before and
        /// after the add, so fractional amounts carry over between calls. Example: at 0.1 per item,
        /// adding 3 twice moves 0 → 0.3 → 0.6, and the second call advances by 1.
        /// </summary>
        public void AddValue(int count)
        {
            int intBefore = (int)Math.Round(progressAccumulator);

            progressAccumulator += count * progressPerItem;

            int intTesting = (int)Math.Round(progressAccumulator);

            // A change of less than 1 in the rounded value, including any decrease, advances
            // nothing.
            if (intTesting - intBefore >= 1)
            {
                AdvanceProgress(intTesting - intBefore);
            }
        }

        /// <summary>
        /// Restores the scale that setRate reads and clears the accumulator and rate.
        /// progressItemCount is left as it was, so setRate must run again before counting.
        /// </summary>
        public void ResetProgressTracking()
        {
            progressScale = 50;
            progressAccumulator = 0;
            progressPerItem = 0;
            barSpan = 0;
        }

        /// <summary>
        /// Hands the shared after-show handling to AddinModule, then puts keyboard focus on the
        /// start button.
        /// </summary>
        private void OnTaskPaneShown(object sender,
                                     ADXAfterTaskPaneShowEventArgs e)
        {

            AddinModule.CommonProcessADXAfterTaskPaneShow(WordAppObj as Word._Application, this);

            startButton.Focus();
        }




        /// <summary>
        /// The three button handlers share ShowContextHelp. Any exception goes to HandleError with
        /// the clicked control.
        /// </summary>
        private void OnFirstButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowContextHelp(sender);
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }

        private void OnSecondButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowContextHelp(sender);
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }

        private void OnThirdButtonClick(object sender, EventArgs e)
        {
            try
            {
                ShowContextHelp(sender);
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }

        /// <summary>
        /// The help topic ID comes from FunctionChooser: 1 is treated as 2, 0 maps to 10, 33 to 50,
        /// and 2, 3, 22 and 24 add 99. Any other value adds 100, so 5 becomes 105. A call from
        /// exitMenuItem always opens topic 55.
        /// </summary>
        private void ShowContextHelp(object sender)
        {
            int intHelpCode = FunctionChooser;

            if (FunctionChooser == 1)
            {
                intHelpCode = 2;
            }

            // Decide which to do
            if (sender != exitMenuItem)
            {
                switch (intHelpCode)
                {
                    case 0:
                        intHelpCode = 10;
                        break;
                    case 2:
                    case 3:
                    case 22:
                    case 24:
                        intHelpCode += 99;
                        break;
                    case 33:
                        intHelpCode = 50;
                        break;
                    default:
                        intHelpCode += 100;
                        break;
                }
            }
            else
            {
                intHelpCode = 55;
            }

            string strPath;
            string strPerfectItHelpFile;

            // CodeBase is a file URI, so its path is unescaped (for example %20 becomes a space)
            // before the directory is taken; the help file is expected beside the assembly.
            var path0 = Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path);
            strPath = Path.GetDirectoryName(path0);


            strPerfectItHelpFile = Path.Combine(strPath, BitFactory.Logging.Strings.cHelpName);
            // Opens the compiled help file at the computed topic, passed as a string ID.
            Help.ShowHelp(this, strPerfectItHelpFile, HelpNavigator.TopicId, Convert.ToString(intHelpCode));
        }

        /// <summary>
        /// Only an OK result changes state: the dialog's preferences replace the current ones, the
        /// bubble-help checkbox is synced, the preferences are saved, and the page is rerun for
        /// FunctionChooser 1–33. Cancel changes nothing.
        /// </summary>
        private void OnOptionsClick(object sender, EventArgs e)
        {
            try
            {
                using (var settingsForm = new OptionsForm(preferences))
                {
                    settingsForm.StartPosition = FormStartPosition.CenterParent;
                    if (settingsForm.ShowDialog() == DialogResult.OK)
                    {
                        preferences = settingsForm.oPreferences;
                        if (preferences.blnBubbleHelp)
                        {
                            bubbleHelpCheck.Checked = true;
                        }
                        else
                        {
                            bubbleHelpCheck.Checked = false;
                        }
                        preferences.WriteToFile();

                        // Rerun the page
                        if (FunctionChooser > 0 && FunctionChooser <= 33)
                        {
                            ApplyRevisionsMode();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }

        /// <summary>
        /// Shows one balloon per option group. The group's flag is set afterwards and nothing in
        /// this method clears it. The hint is suppressed while the mouse is down, while all tests
        /// are cycling, or when FunctionChooser is 34.
        /// </summary>
        private void ShowBubbleHelp(LabelSet.OptionGroup optionGroup)
        {

            if (preferences.blnBubbleHelp)
            {
                if (!blnMouseDown && !currentTest.cycleAllTests)
                {
                    if (FunctionChooser != 34)
                    {
                        if (TaskState.flags[(int)optionGroup] == false)
                        {
                            ToolTip strToolTip = new ToolTip();
                            // A new ToolTip is created on each call; its title and text come from
                            // the group's entries in TaskState.
                            strToolTip.ToolTipTitle = TaskState.keys[(int)optionGroup];
                            strToolTip.UseFading = true;
                            strToolTip.UseAnimation = true;
                            strToolTip.IsBalloon = true;

                            if (optionGroup == LabelSet.OptionGroup.btnCheckQuotes)
                            {
                                // Each group anchors to its own control. The negative y places the
                                // balloon above the control's right side, and it stays visible for
                                // 3000 ms.
                                strToolTip.Show(TaskState.labels[(int)optionGroup],
                                                NoButton, (NoButton.Width - 15), -70, 3000);
                            }
                            else if (optionGroup == LabelSet.OptionGroup.lstCommonErrorsData)
                            {
                                strToolTip.Show(TaskState.labels[(int)optionGroup],
                                                FirstTaskList, (FirstTaskList.Width - 50), -35, 3000);
                            }
                            else if (optionGroup == LabelSet.OptionGroup.lstCommonErrorsDataTwo)
                            {
                                strToolTip.Show(TaskState.labels[(int)optionGroup],
                                                FirstTaskList, (FirstTaskList.Width - 15), -70, 3000);
                            }
                            else if (optionGroup == LabelSet.OptionGroup.radCommaQuotes)
                            {
                                strToolTip.Show(TaskState.labels[(int)optionGroup], SecondModeRadio,
                                                (SecondModeRadio.Width - 15), -70, 3000);
                            }
                            else if (optionGroup == LabelSet.OptionGroup.lblDifferenceBetweenQuotes)
                            {
                                strToolTip.Show(TaskState.labels[(int)optionGroup],
                                                hintLabel, (hintLabel.Width - 30),
                                                -70, 3000);
                            }
                            // The flag is set even for a group that matched none of the branches
                            // above, so such a group never shows a balloon later either.
                            TaskState.flags[(int)optionGroup] = true;
                        }
                    }
                }
            }


        }

        /// <summary>
        /// Checks the row PointInFunctionOnScreen of the current list text. If every non-empty
        /// entry is one of the three result strings, focus moves to NoButton and the quotes hint is
        /// shown.
        /// </summary>
        private void ValidateListEntries(MyListBoxProperties listState)
        {
            bool blnNothingInvalid = true;
            int ii;

            // Runs over columns from 0 up to, but not including, the upper bound of dimension 1.
            for (ii = 0; ii < listState.arrListBoxCurrentText.GetUpperBound(1); ii++)
            {
                if (!string.IsNullOrEmpty(listState.arrListBoxCurrentText[PointInFunctionOnScreen, ii]))
                {
                    switch (listState.arrListBoxCurrentText[PointInFunctionOnScreen, ii])
                    {
                        case BitFactory.Logging.Strings.ResultShowAll:
                        case BitFactory.Logging.Strings.ResultQuoting:
                        case BitFactory.Logging.Strings.ResultApostrophe:
                            break;
                        default:
                            blnNothingInvalid = false;
                            break;
                    }
                }


                // The first entry that is not one of the result strings ends the scan.
                if (blnNothingInvalid == false)
                {
                    break;
                }
            }
            if (blnNothingInvalid == true)
            {
                NoButton.Focus();
                ShowBubbleHelp(LabelSet.OptionGroup.btnCheckQuotes);
            }


        }

        /// <summary>
        /// Screen updating is off during deletion and is turned back on after the try/catch,
        /// whether or not a delete failed.
        /// </summary>
        public void deleteAllComments()
        {
            wordApp.ScreenUpdating = false;

            try
            {
                foreach (Word.Comment elem in docTesting.Comments)
                {
                    elem.Delete();
                }
            }
            catch (Exception)
            {
                // A failure partway through leaves the comments deleted so far removed.
                ShowMessage(BitFactory.Logging.Strings.msgPointErrorCommentsRemove, string.Empty, false);
            }

            wordApp.ScreenUpdating = true;
            ShowMessage(BitFactory.Logging.Strings.msgPointCommentsRemoved, string.Empty, false);
        }





        /// <summary>
        /// Revisions are accepted only when at least one exists; the confirmation message is shown
        /// either way.
        /// </summary>
        public void acceptAllChanges()
        {
            wordApp.ScreenUpdating = false;

            if (docTesting.Revisions.Count >= 1)
            {
                docTesting.AcceptAllRevisions();
            }

            wordApp.ScreenUpdating = true;
            ShowMessage(BitFactory.Logging.Strings.msgPointAllChangesAccepted, string.Empty, false);
        }

        /// <summary>
        /// Every table of contents is refreshed with screen updating off. A document without one
        /// gets a different message and its screen updating is never touched.
        /// </summary>
        public void UpdateTheTOC()
        {
            if (docTesting.TablesOfContents.Count > 0)
            {
                wordApp.ScreenUpdating = false;

                foreach (Word.TableOfContents oTOC in docTesting.TablesOfContents)
                {
                    oTOC.Update();
                }

                wordApp.ScreenUpdating = true;
                ShowMessage(BitFactory.Logging.Strings.msgPointAllTOCUpdated, string.Empty, false);
            }
            else
            {
                ShowMessage(BitFactory.Logging.Strings.msgPointNoTOC, string.Empty, false);
            }
        }
    }
}
