/*
 * Builds the task pane's view of the current match and records the user's choices into the active
 * house style. When a list selection changes, the handlers first check that the list box is
 * frontmost. They then select the Word range behind the chosen item, and UpdateListState sets the
 * Undo, Find and select-all buttons from each item's status text. For the main list, UpdateDisplay
 * also rebuilds the labels, the two form radio buttons and the style menu items from result tables
 * indexed by PointInFunctionOnScreen and switched on FunctionChooser. UpdateDisplay leaves the
 * unadorned forms in leftFormText and rightFormText, and a description in bespokeDescription. The
 * accept and add-style handlers read these fields, so UpdateDisplay must have run for the current
 * entry first.
 */
namespace IxvoTro {
    using BitFactory.Logging;
    using System;
    using System.Data;
    using System.Linq;
    using System.Windows.Forms;
    using Word = Microsoft.Office.Interop.Word;
    using System.Runtime.CompilerServices;

    public partial class PerfectItTaskPane {

        /// <summary>
        /// Refreshes every label, radio button and menu item for the entry at
        /// PointInFunctionOnScreen, choosing text by FunctionChooser and by the count and string
        /// result tables. The whole body sits in a try block. If a step throws, the outer catch
        /// ends the call, and the controls keep whatever text was set before the exception.
        /// </summary>
        private void UpdateDisplay() {
            try {
                // A non-empty extra match list takes priority: the label gets the bonus-location
                // description and the bonus checkbox is shown. Otherwise the label gets the test's
                // style tip, with every occurrence of one resource string removed.
                if (this.ExtraMatchList.Items.Count > 0) {
                    this.DescriptionLabel2.Text = this.currentTest.DescriptionForBonusLocations();
                    this.FirstBonusCheckBox.Show();
                }
                else {
                    string s = this.currentTest.StyleTip();
                    s = s.Replace(ResourceStrings.aj(1446268614), string.Empty);
                    this.DescriptionLabel2.Text = s;
                }
                // Group box visibility and resizing are decided here only when the test is not
                // cycling through all tests. The box is shown and the pane resized to fit when the
                // label has text, and hidden with space preserved when it is empty.
                if (!this.currentTest.cycleAllTests) {
                    if (this.DescriptionLabel2.Text != string.Empty) {
                        this.DescriptionGroupBox.Show();
                        this.resizeToFitOtherInfo();
                    }
                    else {
                        this.DescriptionGroupBox.Hide();
                        this.resizeToPreserveSpace();
                    }
                    this.Refresh();
                }
                // A visible FirstModeRadio means the pane offers two competing forms. The else
                // branch at the end handles the single-list layout, where only an option
                // description is shown.
                if (this.FirstModeRadio.Visible == true) {
                    // While the mouse is down the first option text, index 0, is used; otherwise
                    // the index follows the current selection in FirstTaskList.
                    int intIndex = 0;
                    if (!(this.blnMouseDown)) {
                        intIndex = this.FirstTaskList.SelectedIndex;
                    }

                    // blnDontExplain switches the pane from offering two forms to showing a single
                    // replacement label. Each check reads its own count column: checks 1, 2 and 10
                    // need column 2 to equal exactly 1; checks 4, 9 and 19 need column 3 above
                    // zero; check 5 needs column 5 above zero; checks 21 to 24 need column 4 above
                    // zero. Check 3 always sets it, and any other check leaves it false. For
                    // example, check 4 with arrCountResults[p, 3] equal to 2 sets it.
                    bool blnDontExplain = false;
                    switch (this.FunctionChooser) {
                        case 1:
                        case 2:
                        case 10:
                            if (this.arrCountResults[this.PointInFunctionOnScreen, 2] == 1) {
                                blnDontExplain = true;
                            }
                            break;
                        case 4:
                        case 9:
                        case 19:
                            if (this.arrCountResults[this.PointInFunctionOnScreen, 3] > 0) {
                                blnDontExplain = true;
                            }
                            break;
                        case 5:
                            if (this.arrCountResults[this.PointInFunctionOnScreen, 5] > 0) {
                                blnDontExplain = true;
                            }
                            break;
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            if (this.arrCountResults[this.PointInFunctionOnScreen, 4] > 0) {
                                blnDontExplain = true;
                            }
                            break;
                        case 3:
                            blnDontExplain = true;
                            break;
                        case 6:
                            break;
                        case 7:
                            break;
                        case 8:
                            break;
                        case 20:
                            break;
                    }

                    // The first form comes from the option text at the chosen index, while the
                    // second always comes from column 0 of the reverse option texts for this
                    // entry.
                    string strFirstText = this.OptionButtonTexts[this.PointInFunctionOnScreen, intIndex];
                    string strSecondText = this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, 0];

                    // In the two-form case the main label gets this entry's description text. For
                    // checks 4, 6 and 8, when not running all, a detail string from result column
                    // 4 or 2 also goes into the second label and the group box is shown.
                    if (!blnDontExplain) {
                        this.DescriptionLabel.Text = this.DescriptionTexts[this.PointInFunctionOnScreen];
                        switch (this.FunctionChooser) {
                            case 4:
                                if (!this.IsRunningAll) {
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 4])) {
                                        // IndexOf equal to 0 means the detail string begins with
                                        // this marker, and such strings are not shown at all. A
                                        // marker found anywhere else does not block display.
                                        if (this.arrStringResults[this.PointInFunctionOnScreen, 4].IndexOf(ResourceStrings.aj(1446268632)) != 0) {
                                            if (this.arrStringResults[this.PointInFunctionOnScreen, 4].IndexOf(ResourceStrings.aj(1446268202)) == -1) {
                                                this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 4];
                                            }
                                            else {
                                                // The detail is cut just before the second marker.
                                                // If that marker starts at position 12, only the
                                                // first 12 characters are kept.
                                                this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 4].Substring(0, this.arrStringResults[this.PointInFunctionOnScreen, 4].IndexOf(ResourceStrings.aj(1446268202)));
                                            }
                                            this.DescriptionGroupBox.Show();
                                            this.resizeToFitOtherInfo();
                                        }
                                    }
                                }
                                break;
                            case 6:
                            case 8:
                                if (!this.IsRunningAll) {
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 2])) {
                                        if (this.arrStringResults[this.PointInFunctionOnScreen, 2].IndexOf(ResourceStrings.aj(1446268632)) != 0) {
                                            if (this.arrStringResults[this.PointInFunctionOnScreen, 2].IndexOf(ResourceStrings.aj(1446268202)) == -1) {
                                                this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2];
                                            }
                                            else {
                                                this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2].Substring(0, this.arrStringResults[this.PointInFunctionOnScreen, 2].IndexOf(ResourceStrings.aj(1446268202)));
                                            }
                                            this.DescriptionGroupBox.Show();
                                            this.resizeToFitOtherInfo();
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    else {
                        if (blnDontExplain) {
                            // With a single replacement, each check sets a fixed heading and
                            // copies its detail from a check-specific result column: column 5 for
                            // checks 5 and 9, column 2 for checks 1, 2, 3 and 10, column 4 for
                            // check 4, and column 3 for check 19. Check 20 sets only the heading.
                            switch (this.FunctionChooser) {
                                case 5:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446268222);
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 5])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 5];
                                    }
                                    break;
                                case 9:
                                    if (!this.IsRunningAll) {
                                        if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 5])) {
                                            this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 5];
                                            this.DescriptionGroupBox.Show();
                                            this.resizeToFitOtherInfo();
                                        }
                                    }
                                    break;
                                case 3:
                                case 4:
                                    if (this.FunctionChooser == 3) {
                                        this.DescriptionLabel.Text = ResourceStrings.aj(1446268287);
                                        if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 2])) {
                                            this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2];
                                        }
                                        else {
                                            if (blnDontExplain) {
                                                this.DescriptionLabel2.Text = null;
                                            }
                                        }
                                    }
                                    else if (this.FunctionChooser == 4) {
                                        this.DescriptionLabel.Text = ResourceStrings.aj(1446268340);
                                        if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 4])) {
                                            this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 4];
                                        }
                                    }
                                    break;
                                case 1:
                                case 2:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446268403);
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 2])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2];
                                    }
                                    else {
                                        this.DescriptionLabel2.Text = string.Empty;
                                    }
                                    break;
                                case 10:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446267959);
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 2])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2];
                                    }
                                    else {
                                        this.DescriptionLabel2.Text = string.Empty;
                                    }
                                    break;
                                case 19:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446268031);
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 3])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 3];
                                    }
                                    else {
                                        this.DescriptionLabel2.Text = string.Empty;
                                    }
                                    break;
                                case 20:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446268036);
                                    break;
                                case 21:
                                case 22:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446268106);
                                    // For checks 21 to 24, the row read from arrStringResults is
                                    // not the current entry. It is the number held in column 5 of
                                    // the count table, so that count column must hold a valid row
                                    // index.
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.arrCountResults[this.PointInFunctionOnScreen, 5], 3])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.arrCountResults[this.PointInFunctionOnScreen, 5], 3];
                                    }
                                    break;
                                case 23:
                                case 24:
                                    this.DescriptionLabel.Text = ResourceStrings.aj(1446265621);
                                    if (!string.IsNullOrEmpty(this.arrStringResults[this.arrCountResults[this.PointInFunctionOnScreen, 5], 3])) {
                                        this.DescriptionLabel2.Text = this.arrStringResults[this.arrCountResults[this.PointInFunctionOnScreen, 5], 3];
                                    }
                                    break;
                            }

                            // When no reverse text exists, the text of the first main match is
                            // used. It is also written back into ReverseOptionButtonTexts, so
                            // later refreshes of the same entry find it there. Check 9 skips this
                            // fallback.
                            if (string.IsNullOrEmpty(strSecondText)) {
                                if (this.FunctionChooser != 9) {
                                    strSecondText = this.arrMainMatches[this.PointInFunctionOnScreen, 0].Text;
                                    this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, 0] = this.arrMainMatches[this.PointInFunctionOnScreen, 0].Text;
                                }
                            }

                            // For check 5, a count of 2 in column 5 swaps the two texts before
                            // they are displayed. Each side is copied into a fresh string during
                            // the swap.
                            if (this.FunctionChooser == 5) {
                                if (this.arrCountResults[this.PointInFunctionOnScreen, 5] == 2) {
                                    string strTemp = string.Copy(strFirstText);
                                    strFirstText = string.Copy(strSecondText);
                                    strSecondText = string.Copy(strTemp);
                                }
                            }
                        }
                    }

                    // Checks 1, 2, 4 and 9 align the two texts before display. Check 4 first looks
                    // for a better partner for the first form, and all four then have their letter
                    // case matched.
                    switch (this.FunctionChooser) {
                        case 1:
                        case 2:
                        case 4:
                        case 9:
                            if (this.FunctionChooser == 4) {
                                // When the two forms differ in length, the reverse texts for this
                                // entry are scanned in order for one with the same length and the
                                // same first character. For example, if the first form has 7
                                // characters, the first 7-character reverse text that shares its
                                // first letter becomes the second form. The scan stops at the
                                // first empty slot.
                                if (strFirstText.Length != strSecondText.Length) {
                                    // The search runs only when the reverse text table has at
                                    // least two columns.
                                    if (this.ReverseOptionButtonTexts.GetUpperBound(1) > 0) {
                                        for (int i = 0; i <= this.ReverseOptionButtonTexts.GetUpperBound(1); i++) {
                                            if (!string.IsNullOrEmpty(this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, i])) {
                                                if (this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, i].Length == strFirstText.Length) {
                                                    if (this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, i].Substring(0, 1) == strFirstText.Substring(0, 1)) {
                                                        strSecondText = this.ReverseOptionButtonTexts[this.PointInFunctionOnScreen, i];
                                                        break;
                                                    }
                                                }
                                            }
                                            else {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            try {
                                if (!blnDontExplain) {
                                    // Whichever form is entirely lower case forces the other form
                                    // into lower case. For example, with first "Email" and second
                                    // "e-mail", the first is not all lower case but the second is,
                                    // so the first becomes "email".
                                    if (strFirstText.ToLower() == strFirstText) {
                                        strSecondText = strSecondText.ToLower();
                                    }
                                    else {
                                        if (strSecondText.ToLower() == strSecondText) {
                                            strFirstText = strFirstText.ToLower();
                                        }
                                    }
                                }
                            }
                            catch (System.NullReferenceException nex) {
                                // A null form during case matching is logged as critical and
                                // reported through the error form.
                                string strOutput = this.ErrorInfo(ResourceStrings.aj(1446265761));

                                this.logger.Log(LogSeverity.Critical, strOutput, nex);

                                // If the user does not continue, the pane is marked to close, and
                                // it and any wait form are hidden before returning.
                                if (ShowErrorFormAndContinue(this.logger.ToString(), true) == false) {
                                    this.blnMustClose = true;
                                    ((AddinExpress.Extensions.ADXForm)this).Hide();
                                    if (this.waitForm != null) {
                                        this.waitForm.Hide();
                                    }

                                    return;
                                }

                                // If the user continues and FunctionChooser is below 33, the pane
                                // moves to the next check, resets the entry position to -1 and
                                // reruns the tests. It returns without finishing this refresh. At
                                // 33 or above it falls through and finishes the refresh.
                                if (this.FunctionChooser < 33) {
                                    this.FunctionChooser++;
                                    this.PointInFunctionOnScreen = -1;
                                    this.RunSelectedTest();
                                    return;
                                }
                            }
                            break;
                        case 3:
                            break;
                    }

                    // leftFormText and rightFormText keep the unadorned left and right forms. The menu
                    // items and the style handlers read them later, so they are copied before the
                    // count suffixes and truncation below change the button texts.
                    if (!string.IsNullOrEmpty(strFirstText)) {
                        this.leftFormText = string.Copy(strFirstText);
                    }

                    if (!string.IsNullOrEmpty(strSecondText)) {
                        this.rightFormText = string.Copy(strSecondText);
                    }

                    // Count suffixes are added only to the displayed texts. The plain forms have
                    // already been saved above.
                    switch (this.FunctionChooser) {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 10:
                        case 19:
                            if (!blnDontExplain) {
                                // Both texts get suffixes only when the first text is under 30
                                // characters. The first text shows count column 1 and the second
                                // shows column 0. A count above 1 adds the plural word. Once that
                                // word has been set for the first text, it stays set for the
                                // second.
                                if (strFirstText.Length < 30) {
                                    string strCorrectWord = string.Empty;
                                    if (this.arrCountResults[this.PointInFunctionOnScreen, 1] > 1) {
                                        strCorrectWord = ResourceStrings.aj(1446265774);
                                    }
                                    strFirstText = strFirstText + ResourceStrings.aj(1446265782)
                                        + this.arrCountResults[this.PointInFunctionOnScreen, 1]
                                        + ResourceStrings.aj(1446265733)
                                        + strCorrectWord + ResourceStrings.aj(1446257632);

                                    if (this.arrCountResults[this.PointInFunctionOnScreen, 0] > 1) {
                                        strCorrectWord = ResourceStrings.aj(1446265774);
                                    }
                                    strSecondText = strSecondText + ResourceStrings.aj(1446265782)
                                        + this.arrCountResults[this.PointInFunctionOnScreen, 0]
                                        + ResourceStrings.aj(1446265733)
                                        + strCorrectWord + ResourceStrings.aj(1446257632);
                                }
                            }
                            else {
                                // With a single replacement, the second text is wrapped between
                                // two resource strings and followed by count column 0. For
                                // example, a count of 3 appends "3" and the plural word.
                                string strIsWord = string.Empty;
                                if (this.arrCountResults[this.PointInFunctionOnScreen, 0] > 1) {
                                    strIsWord = ResourceStrings.aj(1446265774);
                                }

                                strSecondText = ResourceStrings.aj(1446265745)
                                    + strSecondText
                                    + ResourceStrings.aj(1446265754)
                                    + this.arrCountResults[this.PointInFunctionOnScreen, 0] 
                                    + ResourceStrings.aj(1446265733) 
                                    + strIsWord
                                    + ResourceStrings.aj(1446257632);
                            }

                            break;
                        case 5:
                        case 9:
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            // In the two-form case for checks 5, 9 and 21 to 24, the second text
                            // may be replaced by a fixed resource for the check. It then gets
                            // count column 0 and, when that count is above 1, the plural word.
                            if (!blnDontExplain) {
                                switch (this.FunctionChooser) {
                                    case 9:
                                        if (this.arrCountResults[this.PointInFunctionOnScreen, 3] == 2) {
                                            strSecondText = ResourceStrings.aj(1446265833);
                                        }
                                        else if (this.arrCountResults[this.PointInFunctionOnScreen, 3] == 1) {
                                            strSecondText = ResourceStrings.aj(1446265852);
                                        }
                                        break;
                                    case 21:
                                    case 22:
                                        strSecondText = ResourceStrings.aj(1446265810);
                                        break;
                                    case 23:
                                    case 24:
                                        strSecondText = ResourceStrings.aj(1446265386);
                                        break;
                                }

                                string strCorrectWord = string.Empty;
                                if (this.arrCountResults[this.PointInFunctionOnScreen, 0] > 1) {
                                    strCorrectWord = ResourceStrings.aj(1446265774);
                                }

                                strSecondText = strSecondText
                                    + ResourceStrings.aj(1446265349) 
                                    + this.arrCountResults[this.PointInFunctionOnScreen, 0] 
                                    + ResourceStrings.aj(1446265733) 
                                    + strCorrectWord;
                                break;
                            }
                            else {
                                // With a single replacement, these checks draw their forms from
                                // the bespoke option list for the check. Indices 1 and 2 serve as
                                // the left and right options. The forms saved earlier in
                                // leftFormText and rightFormText are overwritten here.
                                TorvoTor.PerfectIt.Tests.PunctuationSigns p1 = new TorvoTor.PerfectIt.Tests.PunctuationSigns();
                                string[] strBespoke = p1.BespokeOptions(this.FunctionChooser);
                                string[] strBespokeDescriptions = p1.BespokeStyleDescriptions(this.FunctionChooser);

                                switch (this.FunctionChooser) {
                                    case 5:
                                        this.leftFormText = strBespoke[1].ToLower() 
                                                + this.arrStringResults[this.PointInFunctionOnScreen, 4].Replace(ResourceStrings.aj(1446265363), string.Empty);
                                        this.rightFormText = strBespoke[2].ToLower() 
                                                + this.arrStringResults[this.PointInFunctionOnScreen, 4].Replace(ResourceStrings.aj(1446265363), string.Empty);
                                        break;
                                    case 9:
                                        // Check 9 puts the lower-cased column 4 result first, then
                                        // a joining string, the lower-cased option and the plural
                                        // resource.
                                        this.leftFormText = this.arrStringResults[this.PointInFunctionOnScreen, 4].ToLower()
                                                + ResourceStrings.aj(1446256492)
                                                + strBespoke[1].ToLower()
                                                + ResourceStrings.aj(1446265774);
                                        this.rightFormText = this.arrStringResults[this.PointInFunctionOnScreen, 4].ToLower()
                                                + ResourceStrings.aj(1446265455)
                                                + strBespoke[2].ToLower()
                                                + ResourceStrings.aj(1446265774);
                                        break;
                                    case 23:
                                    case 24:
                                        this.leftFormText = strBespoke[1].ToLower();
                                        this.rightFormText = strBespoke[2].ToLower();
                                        break;
                                    case 21:
                                    case 22:
                                        // Checks 21 and 22 keep the lower-cased button texts. The
                                        // accept handlers compare lower-cased bespoke options
                                        // against these exact values to find the chosen index.
                                        this.leftFormText = strFirstText.ToLower();
                                        this.rightFormText = strSecondText.ToLower();
                                        break;
                                }

                                // bespokeDescription takes the last bespoke description found inside
                                // leftFormText. For other checks it is cleared, and if nothing
                                // matches it keeps its previous value.
                                if ((this.FunctionChooser == 9) || (this.FunctionChooser == 5)) {
                                    for (int i = 0; i <= strBespokeDescriptions.GetUpperBound(0); i++) {
                                        if (this.leftFormText.IndexOf(strBespokeDescriptions[i].ToLower()) > -1) {
                                            this.bespokeDescription = strBespokeDescriptions[i];
                                        }
                                    }
                                }
                                else {
                                    this.bespokeDescription = string.Empty;
                                }
                            }
                            break;
                    }

                    // The button texts are cut to 45 characters, trimmed, and given a trailing
                    // marker. leftFormText and rightFormText keep their full text.
                    if (this.FunctionChooser > 0) {
                        // A text of 60 characters keeps its first 45 characters, loses any
                        // trailing spaces and gets the marker. A text of exactly 45 characters is
                        // left unchanged.
                        if (strFirstText.Length > 45) {
                            strFirstText = strFirstText.Substring(0, 45).Trim() + ResourceStrings.aj(1446265468);
                        }

                        if (strSecondText.Length > 45) {
                            strSecondText = strSecondText.Substring(0, 45).Trim() + ResourceStrings.aj(1446265468);
                        }
                    }

                    this.FirstModeRadio.Text = strFirstText;
                    this.SecondModeRadio.Text = strSecondText;

                    // A single replacement hides the second radio and shows its text in
                    // lblReplacement instead. The two-form case takes the second radio's
                    // visibility from DisplayFlags[2].
                    if (blnDontExplain) {
                        this.SecondModeRadio.Visible = false;
                        this.lblReplacement.Text = strSecondText;
                        this.InstructionGroup.Text = ResourceStrings.aj(1446265413);
                        this.lblReplacement.Visible = true;
                        this.OptionDescriptionLabel.Visible = false;
                    }
                    else {
                        this.SecondModeRadio.Visible = this.DisplayFlags[2];
                        this.lblReplacement.Visible = false;
                    }

                    // Style menu items are offered only for two forms on a writable style.
                    // editMode is set before each TestBespoke call, so the answer depends on the
                    // mode. The test keeps the last mode set here, rcl or lcr. Check 32 never
                    // enables these items.
                    if ((!(blnDontExplain)) && (!(this.styleDefinitions.readOnly))) {
                        this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.replace;
                        if ((this.currentTest.TestBespoke()) && (this.FunctionChooser != 32)) {
                            this.menuSelectText.Text = ResourceStrings.aj(1446265435) + this.leftFormText + ResourceStrings.aj(1446265518);
                            this.menuSelectText.Enabled = true;
                        }
                        else {
                            this.menuSelectText.Text = ResourceStrings.aj(1446265526);
                            this.menuSelectText.Enabled = false;
                        }

                        // In rcl mode, load names the left form and export names the right form,
                        // both framed by a prefix and suffix. If that test fails, lcr mode is
                        // tried with a different prefix and no suffix. If both fail, the items are
                        // disabled.
                        this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.rcl;
                        if ((this.currentTest.TestBespoke()) && (this.FunctionChooser != 32)) {
                            this.exportMenuItem.Text = ResourceStrings.aj(1446265491) + this.rightFormText + ResourceStrings.aj(1446265518);
                            this.loadMenuItem.Text = ResourceStrings.aj(1446265491) + this.leftFormText + ResourceStrings.aj(1446265518);
                            this.loadMenuItem.Enabled = true;
                            this.exportMenuItem.Enabled = true;
                        }
                        else {
                            this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.lcr;
                            if ((this.currentTest.TestBespoke()) && (this.FunctionChooser != 32)) {
                                this.loadMenuItem.Text = ResourceStrings.aj(1446265577) + this.leftFormText;
                                this.exportMenuItem.Text = ResourceStrings.aj(1446265577) + this.rightFormText;
                                this.loadMenuItem.Enabled = true;
                                this.exportMenuItem.Enabled = true;
                            }
                            else {
                                this.loadMenuItem.Text = ResourceStrings.aj(1446265598);
                                this.exportMenuItem.Text = ResourceStrings.aj(1446265598);
                                this.loadMenuItem.Enabled = false;
                                this.exportMenuItem.Enabled = false;
                            }
                        }
                    }
                    else {
                        this.loadMenuItem.Text = ResourceStrings.aj(1446265598);
                        this.exportMenuItem.Text = ResourceStrings.aj(1446265598);
                        this.menuSelectText.Text = ResourceStrings.aj(1446265526);
                        this.loadMenuItem.Enabled = false;
                        this.exportMenuItem.Enabled = false;
                        this.menuSelectText.Enabled = false;
                    }

                    // During a mouse-down refresh, the count label is reset to a fixed resource
                    // and the status group text is rebuilt.
                    if (this.blnMouseDown) {
                        this.CountLabel.Text = ResourceStrings.aj(1446267012);
                        this.UpdateStatusGroupText();
                    }
                }
                else {
                    // In the single-list layout, the index follows the selection unless the mouse
                    // is down. In that case check 18 uses option 1 and every other check uses
                    // option 0.
                    int intIndex = 0;
                    if (!(this.blnMouseDown)) {
                        intIndex = this.FirstTaskList.SelectedIndex;
                    }
                    else if (this.FunctionChooser == 18) {
                        intIndex = 1;
                    }

                    this.OptionDescriptionLabel.Text = this.OptionButtonTexts[this.PointInFunctionOnScreen, intIndex];
                    this.loadMenuItem.Text = ResourceStrings.aj(1446265598);
                    this.exportMenuItem.Text = ResourceStrings.aj(1446265598);
                    this.loadMenuItem.Enabled = false;
                    this.exportMenuItem.Enabled = false;

                    // Only check 16 offers the select-text menu item, based on the selected
                    // match's text, which is also stored as leftFormText for OnAddStyleItemClick.
                    if (this.FunctionChooser == 16) {
                        this.menuSelectText.Enabled = true;
                        this.menuSelectText.Text = ResourceStrings.aj(1446265435) + this.arrMainMatches[this.PointInFunctionOnScreen, intIndex].Text + ResourceStrings.aj(1446265518);
                        this.leftFormText = this.arrMainMatches[this.PointInFunctionOnScreen, intIndex].Text;
                    }
                    else {
                        this.menuSelectText.Enabled = false;
                        this.menuSelectText.Text = ResourceStrings.aj(1446265526);
                    }

                    // Check 32 hides the description box and then looks up extra detail for the
                    // selected match. The lookup runs only when result column 1 contains a marker.
                    // That column is split on '|' into key and value pairs. For example, "A|x|B|y"
                    // with the match text "b " gives the key "B", which matches at position 3, so
                    // the label shows "y". Exceptions here are caught locally, so the rest of the
                    // refresh still runs.
                    if (this.FunctionChooser == 32) {
                        try {
                            this.DescriptionGroupBox.Hide();
                            this.resizeToPreserveSpace();
                            if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 1])) {
                                if (this.arrStringResults[this.PointInFunctionOnScreen, 1].IndexOf(ResourceStrings.aj(1446256035)) > -1) {
                                    if (!string.IsNullOrEmpty(this.arrMainMatches[this.PointInFunctionOnScreen, intIndex].Text)) {
                                        string strText = this.arrMainMatches[this.PointInFunctionOnScreen, intIndex].Text;
                                        string strTextUpper = strText.ToUpper();
                                        strTextUpper = strTextUpper.Trim();
                                        string[] strParts = this.arrStringResults[this.PointInFunctionOnScreen, 1].Split(new char[] { '|' });

                                        for (int i = 0; i <= strParts.GetUpperBound(0); i++) {
                                            // (i + 1) % 2 == 0 picks positions 1, 3, 5 and so on
                                            // as values, with the key just before each. A trailing
                                            // key that has no value is never read.
                                            if ((i + 1) % 2 == 0) {
                                                if (!string.IsNullOrEmpty(strParts[i])) {
                                                    if (!string.IsNullOrEmpty(strParts[i - 1])) {
                                                        // The match text is trimmed and upper-cased, but the
                                                        // key is only upper-cased. A key with surrounding
                                                        // spaces therefore never matches. The loop stops at
                                                        // the first match.
                                                        if (strTextUpper == strParts[i - 1].ToUpper()) {
                                                            this.DescriptionLabel2.Text = strParts[i];
                                                            this.DescriptionGroupBox.Show();
                                                            this.resizeToFitOtherInfo();
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception) {
                        }
                    }
                    else {
                        // Check 7 shows result column 2, when it is not empty, as its detail.
                        if (this.FunctionChooser == 7) {
                            if (!string.IsNullOrEmpty(this.arrStringResults[this.PointInFunctionOnScreen, 2])) {
                                this.DescriptionLabel2.Text = this.arrStringResults[this.PointInFunctionOnScreen, 2];

                                this.DescriptionGroupBox.Show();
                                this.resizeToFitOtherInfo();
                            }
                        }
                    }
                }

                // A final pass when not running all applies to whatever text the second label now
                // holds. Text starting with the first marker is cleared. Otherwise the text is cut
                // before the second marker, but only when that marker is found after position 0,
                // and the box is then shown.
                if (!(this.IsRunningAll)) {
                    if (!string.IsNullOrEmpty(this.DescriptionLabel2.Text)) {
                        if (this.DescriptionLabel2.Text.IndexOf(ResourceStrings.aj(1446268632)) == 0) {
                            this.DescriptionLabel2.Text = string.Empty;
                        }
                        else {
                            if (this.DescriptionLabel2.Text.IndexOf(ResourceStrings.aj(1446268202)) > 0) {
                                this.DescriptionLabel2.Text = this.DescriptionLabel2.Text.Substring(0, this.DescriptionLabel2.Text.IndexOf(ResourceStrings.aj(1446268202)));
                            }
                            this.DescriptionGroupBox.Show();
                            this.resizeToFitOtherInfo();
                        }
                    }
                }

                return;
            }
            catch (System.Exception) {
            }
        }

        /// <summary>
        /// Adds the current forms to the active house style as plain items, in the fifth argument.
        /// Checks 16 and 6 add leftFormText. Check 8 adds the text of the first main match for the
        /// entry. Any other check adds both leftFormText and rightFormText.
        /// </summary>
        void OnAddStyleItemClick(object sender, EventArgs e) {
            switch (this.FunctionChooser) {
                case 16:
                    this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, this.leftFormText, string.Empty, string.Empty);
                    this.ShowMessage(ResourceStrings.aj(1446265121) + this.leftFormText + ResourceStrings.aj(1446265146), string.Empty, false);
                    return;
                case 6:
                    this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, this.leftFormText, string.Empty, string.Empty);
                    this.ShowMessage(ResourceStrings.aj(1446265213) + this.leftFormText + ResourceStrings.aj(1446265146), string.Empty, false);
                    return;
                case 8:
                    // Check 8 adds the text of the match in column 0 for this entry, whatever row
                    // is selected in the list.
                    this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, this.arrMainMatches[this.PointInFunctionOnScreen, 0].Text, string.Empty, string.Empty);
                    this.ShowMessage(ResourceStrings.aj(1446265173) + this.arrMainMatches[this.PointInFunctionOnScreen, 0].Text + ResourceStrings.aj(1446265146), string.Empty, false);
                    return;
            }

            // Each form is added as a separate item. One message then names the right form first
            // and the left form second.
            this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, this.leftFormText, string.Empty, string.Empty);
            this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, this.rightFormText, string.Empty, string.Empty);
            this.ShowMessage(ResourceStrings.aj(1446265261)
                + this.rightFormText
                + ResourceStrings.aj(1446265223)
                + this.leftFormText
                + ResourceStrings.aj(1446265237), string.Empty, false);
        }

        /// <summary>
        /// Records the right form as preferred. A non-bespoke test (checked in rcl mode) stores the
        /// pair with rightFormText in the third argument and leftFormText in the fourth.
        /// OnAcceptLeftClick uses the opposite order.
        /// </summary>
        void OnAcceptRightClick(object sender, EventArgs e) {
            // rcl mode is set before TestBespoke, so the answer depends on it. If the bespoke
            // branch's lcr test also fails, nothing is added, but the menu items are still
            // disabled below.
            this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.rcl;
            if (this.currentTest.TestBespoke() == false) {
                this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, this.leftFormText, this.rightFormText, string.Empty, string.Empty, string.Empty);
                this.ShowMessage(ResourceStrings.aj(1446265288) + this.rightFormText + ResourceStrings.aj(1446264840), string.Empty, false);
            }
            else {
                // A bespoke test stores the chosen bespoke option together with bespokeDescription. By
                // default the option is index 2, the right form. For checks 21 and 22 the index is
                // the option whose lower-case form equals rightFormText, which works because
                // UpdateDisplay lowered these forms.
                this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.lcr;
                if (this.currentTest.TestBespoke() == true) {
                    int intWhichSide = 2;
                    TorvoTor.PerfectIt.Tests.PunctuationSigns p1 = new TorvoTor.PerfectIt.Tests.PunctuationSigns();
                    string[] strBespoke = p1.BespokeOptions(this.FunctionChooser);

                    switch (this.FunctionChooser) {
                        case 5:
                        case 9:
                        case 23:
                        case 24:
                            break;
                        case 21:
                        case 22:
                            for (int i = 0; i <= strBespoke.GetUpperBound(0); i++) {
                                if (!string.IsNullOrEmpty(strBespoke[i])) {
                                    // This compares against the lower-cased rightFormText that
                                    // UpdateDisplay stored for checks 21 and 22. Index 0 is also
                                    // considered. If nothing matches, index 2 is kept.
                                    if (strBespoke[i].ToLower() == this.rightFormText) {
                                        intWhichSide = i;
                                        break;
                                    }
                                }
                            }
                            break;
                    }
                    
                    this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, string.Empty, this.bespokeDescription, strBespoke[intWhichSide]);
                }
            }

            // Whichever path was taken, the three style menu items are disabled. They stay
            // disabled until UpdateDisplay sets their state again.
            this.loadMenuItem.Enabled = false;
            this.exportMenuItem.Enabled = false;
            this.menuSelectText.Enabled = false;
        }

        /// <summary>
        /// Mirror of OnAcceptRightClick for the left form: the pair order is swapped, the default
        /// bespoke index is 1, and matching for checks 21 and 22 is against leftFormText.
        /// </summary>
        void OnAcceptLeftClick(object sender, EventArgs e) {
            this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.rcl;
            if (this.currentTest.TestBespoke() == false) {
                // The pair order is the reverse of OnAcceptRightClick, with leftFormText in the
                // fourth argument. The message names the left form.
                this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, this.rightFormText, this.leftFormText, string.Empty, string.Empty, string.Empty);
                this.ShowMessage(ResourceStrings.aj(1446265288) + this.leftFormText + ResourceStrings.aj(1446264930), string.Empty, false);
            }
            else {
                this.currentTest.editMode = TorvoTor.PerfectIt.Tests.Test.EditorMode.lcr;
                if (this.currentTest.TestBespoke() == true) {
                    int intWhichSide = 1;
                    TorvoTor.PerfectIt.Tests.PunctuationSigns p1 = new TorvoTor.PerfectIt.Tests.PunctuationSigns();
                    string[] strBespoke = p1.BespokeOptions(this.FunctionChooser);

                    switch (this.FunctionChooser) {
                        case 5:
                        case 9:
                        case 23:
                        case 24:
                            break;
                        case 21:
                        case 22:
                            for (int i = 0; i <= strBespoke.GetUpperBound(0); i++) {
                                if (!string.IsNullOrEmpty(strBespoke[i])) {
                                    // The first option whose lower-cased form equals leftFormText
                                    // wins, and the scan includes index 0. If none matches, index
                                    // 1 is stored.
                                    if (strBespoke[i].ToLower() == this.leftFormText) {
                                        intWhichSide = i;
                                        break;
                                    }
                                }
                            }
                            break;
                    }

                    this.styleDefinitions.AddItem(this.FunctionChooser, this.styleDefinitions.CurrentStyle, string.Empty, string.Empty, string.Empty, this.bespokeDescription, strBespoke[intWhichSide]);
                }
            }

            // As in the right-hand handler, the style menu items are disabled until the next
            // display refresh.
            this.loadMenuItem.Enabled = false;
            this.exportMenuItem.Enabled = false;
            this.menuSelectText.Enabled = false;
        }

        /// <summary>
        /// Selects the Word range behind the chosen main list row, then refreshes button states and
        /// finally the full display. A SelectedIndex of -1 throws on the array access, and the
        /// calling handler passes that exception to HandleError.
        /// </summary>
        private void SelectMainMatch() {
            this.arrMainMatches[this.PointInFunctionOnScreen, this.FirstTaskList.SelectedIndex].Select();
            this.UpdateListState();
            this.UpdateDisplay();
        }

        /// <summary>
        /// Reverse and extra lists select their range and refresh button states only. Unlike the
        /// main list, they leave the description and form texts as they are.
        /// </summary>
        private void SelectReverseMatch() {
            this.arrReverseRanges[this.PointInFunctionOnScreen, this.ReverseMatchList.SelectedIndex].Select();
            this.UpdateListState();
        }

        private void SelectExtraMainMatch() {
            this.arrExtraMainMatches[this.PointInFunctionOnScreen, this.ExtraMatchList.SelectedIndex].Select();
            this.UpdateListState();
        }

        private void SelectExtraReverseMatch() {
            this.arrExtraReverseRanges[this.PointInFunctionOnScreen, this.ExtraReverseMatchList.SelectedIndex].Select();
            this.UpdateListState();
        }

        /// <summary>
        /// Recomputes the button states from the status text of each item in the active list box.
        /// getListBoxProperties receives the match, text and point arrays by ref and returns the
        /// list box whose data is read below.
        /// </summary>
        private void UpdateListState() {
            Word.Range[,] wrMatches = new Word.Range[1, 1];
            string[,] strListBoxText = new string[1, 1];
            string[,] strPoints = new string[1, 1];

            MyListBoxProperties mylbp1 = new MyListBoxProperties();
            ListBox lstActive = this.getListBoxProperties(ref wrMatches, ref strListBoxText, ref strPoints, ref mylbp1);

            bool blnEnableFix = false;
            // Select-all is enabled only when the test allows it and at least one item has a
            // status different from all four listed statuses. For example, three items where two
            // carry those statuses and one does not enable it.
            if (this.currentTest.ActivateFixAll()) {
                for (int i = 0; i < lstActive.Items.Count; i++) {
                    string strStatus = mylbp1.arrListBoxCurrentText[this.PointInFunctionOnScreen, i];
                    if ((strStatus != ResourceStrings.aj(1446267320))
                            && (strStatus != ResourceStrings.aj(1446264955))
                            && (strStatus != ResourceStrings.aj(1446264917))
                            && (strStatus != ResourceStrings.aj(1446267268))) {
                        this.SelectAllButton.Enabled = true;
                        blnEnableFix = true;
                        break;
                    }
                }
            }

            if (blnEnableFix == false) {
                this.SelectAllButton.Enabled = false;
            }

            // With no selection, the first item's status decides the buttons.
            int intSelectedIndex = lstActive.SelectedIndex;
            if (intSelectedIndex == -1) {
                intSelectedIndex = 0;
            }

            // Check 33 leaves the Undo and Find buttons untouched. For other checks outside 32, 30
            // and 7, the selected item's status decides: the first status enables Undo and focuses
            // it. The other three statuses disable both buttons and focus No. Any other status
            // enables Find, except at index 0 for checks 14 and 18, which also disables
            // select-all.
            if (this.FunctionChooser != 33) {
                if ((this.FunctionChooser != 32)
                        && (this.FunctionChooser != 30)
                        && (this.FunctionChooser != 7)) {
                    string strCurrent = mylbp1.arrListBoxCurrentText[this.PointInFunctionOnScreen, intSelectedIndex];
                    if (strCurrent == ResourceStrings.aj(1446267320)) {
                        this.UndoButton.Enabled = true;
                        this.FindButton.Enabled = false;
                        this.UndoButton.Focus();
                    }
                    else if ((strCurrent == ResourceStrings.aj(1446264955))
                            || (strCurrent == ResourceStrings.aj(1446264917))
                            || (strCurrent == ResourceStrings.aj(1446267268))) {
                        this.UndoButton.Enabled = false;
                        this.FindButton.Enabled = false;
                        this.NoButton.Focus();
                    }
                    else {
                        bool blnCustom = false;
                        if (intSelectedIndex == 0) {
                            if ((this.FunctionChooser == 14) | (this.FunctionChooser == 18)) {
                                blnCustom = true;
                                this.UndoButton.Enabled = false;
                                this.FindButton.Enabled = false;
                                this.SelectAllButton.Enabled = false;
                                this.NoButton.Focus();
                            }
                        }

                        if (!blnCustom) {
                            this.UndoButton.Enabled = false;
                            this.FindButton.Enabled = true;
                            this.FindButton.Focus();
                        }
                    }
                }

                // Checks 32, 30 and 7 always disable Undo and Find and move focus to No.
                if ((this.FunctionChooser == 32)
                    || (this.FunctionChooser == 30)
                    || (this.FunctionChooser == 7)) {
                    this.UndoButton.Enabled = false;
                    this.FindButton.Enabled = false;
                    this.NoButton.Focus();
                }
            }

            // Unchanged items are marked only when the pane has no errors recorded. The count
            // label is updated in every case.
            if (!this.hasErrors) {
                this.MarkUnchangedItems(lstActive, strPoints, wrMatches, mylbp1);
            }

            this.UpdateItemCountLabel(lstActive);
        }

        /// <summary>
        /// Acts only when FirstTaskList is the frontmost control. FirstPassCounter is set to 4
        /// before the match is selected, and any exception goes to HandleError.
        /// </summary>
        void OnMainListSelected(object sender, EventArgs e) {
            try {
                if (this.IsTopmostListBox(this.FirstTaskList) == true) {
                    this.FirstPassCounter = 4;
                    this.SelectMainMatch();
                }
            }
            catch (System.Exception ex) {
                this.HandleError(ex, sender, true);
            }
        }

        void OnReverseListSelected(object sender, EventArgs e) {
            try {
                if (this.IsTopmostListBox(this.ReverseMatchList) == true) {
                    this.FirstPassCounter = 4;
                    this.SelectReverseMatch();
                }
            }
            catch (System.Exception ex) {
                this.HandleError(ex, sender, true);
            }

        }

        /// <summary>
        /// In Windows Forms, child index 0 is the top of the z-order, so only the list box drawn in
        /// front passes. GetChildIndex throws ArgumentException for a control that is not in
        /// this.Controls, and the calling handlers pass that to HandleError.
        /// </summary>
        private bool IsTopmostListBox(ListBox lstBox) {
            bool blnPass = true;

            if (this.Controls.GetChildIndex(lstBox) != 0) {
                blnPass = false;
            }

            return blnPass;
        }

        /// <summary>
        /// Same pattern as the main list handler, for the extra reverse list. It sets
        /// FirstPassCounter to 4 and does not refresh the description.
        /// </summary>
        void OnExtraReverseListSelected(object sender, EventArgs e) {
            try {
                if (this.IsTopmostListBox(this.ExtraReverseMatchList) == true) {
                    this.FirstPassCounter = 4;
                    this.SelectExtraReverseMatch();
                }
            }
            catch (System.Exception ex) {
                this.HandleError(ex, sender, true);
            }
        }

        /// <summary>
        /// Same pattern for the extra match list. Only button states are refreshed, not the form
        /// texts.
        /// </summary>
        void OnExtraMainListSelected(object sender, EventArgs e) {
            try {
                if (this.IsTopmostListBox(this.ExtraMatchList) == true) {
                    this.FirstPassCounter = 4;
                    this.SelectExtraMainMatch();
                }
            }
            catch (System.Exception ex) {
                this.HandleError(ex, sender, true);
            }
        }
    }
}
