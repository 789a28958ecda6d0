/*
 * Event handlers and helpers for the task pane. They decide which of four result lists is in front
 * and which bonus checkbox goes with it, load the document text to check from Word, switch
 * revision display for selection search, and paint list items as a traffic-light icon followed by
 * a three-part message. Navigation handlers change the shared FunctionChooser,
 * PointInFunctionOnScreen and TestCompleted state before calling RunSelectedTest. AddListItem
 * stores every row as an ImageItem, which DrawListItem casts back when painting. KeyDownMessage
 * maps keyboard shortcuts onto the same buttons and lists. GenerateAbbreviationTable keeps
 * acronymList and acronymMatches between calls until OnRetryClicked clears them.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlServerCe;
using TorvoTor.Licensing;

using TorvoTor.PerfectIt;
using TorvoTor.PerfectIt.Tests;
using TorvoTor.PerfectIt.Styles;
using AddinExpress.WD;


using ProgressODoom;


using BitFactory.Logging;
using Word = Microsoft.Office.Interop.Word;


namespace IxvoTro
{
    public partial class PerfectItTaskPane : ADXWordTaskPane, ITaskPaneContent
    {

        /// <summary>
        /// Shows the description of the selected additional task in DescriptionLabel2. The table
        /// comes from TestsAvailable.AdditionalTaskList and is rebuilt on every selection change;
        /// the text is read from column 1 of the row at the list's SelectedIndex.
        /// </summary>
        private void OnTaskListSelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                TestsAvailable clsTestsAvailable = new TestsAvailable();
                string[,] arrStrAdditionalBonusInfo = clsTestsAvailable.AdditionalTaskList();
                // The label is only updated while AdditionalTaskList is the list in front, so a
                // change in a list hidden behind it leaves the description alone.
                if (IsTopmostListBox(AdditionalTaskList))
                {
                    if (AdditionalTaskList.SelectedIndex > -1)
                    {
                        // The list position is used directly as the table row, so the list's item
                        // order must match the row order of AdditionalTaskList(). With index -1
                        // (nothing selected) the label keeps its current text.
                        DescriptionLabel2.Text = arrStrAdditionalBonusInfo[AdditionalTaskList.SelectedIndex, 1];
                    }
                }
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }


        /// <summary>
        /// Brings one of four lists to the front, chosen by which mode radio is checked and whether
        /// that mode's bonus checkbox is ticked. It then makes sure the list has a selection and
        /// shows the bonus checkbox that belongs to that list family. Last, it picks one of the two
        /// layouts depending on whether any description text is left. If neither radio is checked,
        /// no list is moved and the first-family checkbox logic still runs.
        /// </summary>
        private void RefreshPanelLayout()
        {
            bool blnBonusClick = true; //only false when one of the reverse match lists is shown

            if ((FirstModeRadio.Checked == true) & (FirstBonusCheckBox.Checked == false))
            {
                FirstTaskList.BringToFront();
                // Here, unlike the other three branches, the Select call runs only for an existing
                // selection. A list with no selection just gets index 0 and SelectMainMatch is not
                // called from this method.
                if (FirstTaskList.SelectedIndex == -1)
                {
                    // On an empty list, setting SelectedIndex to 0 throws
                    // ArgumentOutOfRangeException. That exception reaches HandleError in the
                    // calling event handler.
                    FirstTaskList.SelectedIndex = 0;
                }
                else
                {
                    SelectMainMatch();
                }
            }
            else if ((FirstModeRadio.Checked == true) & (FirstBonusCheckBox.Checked == true))
            {
                ExtraMatchList.BringToFront();
                if (ExtraMatchList.SelectedIndex == -1)
                {
                    ExtraMatchList.SelectedIndex = 0;
                }
                SelectExtraMainMatch();
            }
            else if ((SecondModeRadio.Checked == true) & (SecondBonusCheckBox.Checked == false))
            {
                // For any FunctionChooser other than 11 this is always true. At 11 with
                // FirstBonusCheckBox ticked the whole branch is skipped: no list comes forward,
                // blnBonusClick stays true, and the first-family checkbox block runs below.
                if ((FunctionChooser != 11) | (FunctionChooser == 11 & FirstBonusCheckBox.Checked == false))
                {
                    ReverseMatchList.BringToFront();
                    blnBonusClick = false;
                    if (ReverseMatchList.SelectedIndex == -1)
                    {
                        ReverseMatchList.SelectedIndex = 0;
                    }
                    SelectReverseMatch();
                }
            }
            else if ((SecondModeRadio.Checked == true) & (SecondBonusCheckBox.Checked == true))
            {
                ExtraReverseMatchList.BringToFront();
                blnBonusClick = false;
                if (ExtraReverseMatchList.SelectedIndex == -1)
                {
                    ExtraReverseMatchList.SelectedIndex = 0;
                }
                SelectExtraReverseMatch();
            }

            ///////////////////////////
            //Bonus Locations checkbox
            if (blnBonusClick == true)
            {
                // In the first-list family, FirstBonusCheckBox is shown only while ExtraMatchList
                // has items. When it is shown, the description is replaced by the bonus-locations
                // text and the second checkbox is hidden so that only one is ever visible.
                FirstBonusCheckBox.BringToFront();
                if (ExtraMatchList.Items.Count > 0)
                {
                    DescriptionLabel2.Text = currentTest.DescriptionForBonusLocations();
                    FirstBonusCheckBox.Show();
                    SecondBonusCheckBox.Hide();
                }
                else
                {
                    // The label is cleared only when it still holds the bonus text, so a
                    // description set elsewhere, such as by OnTaskListSelectedIndexChanged,
                    // survives when there are no extra matches.
                    if (DescriptionLabel2.Text == currentTest.DescriptionForBonusLocations())
                    {
                        DescriptionLabel2.Text = string.Empty;
                    }
                    FirstBonusCheckBox.Hide();
                    SecondBonusCheckBox.Hide();
                }

            }
            else
            {
                // Both checkboxes are raised, with the first raised last so it ends on top of the
                // z-order. One of them is hidden just below in either case.
                SecondBonusCheckBox.BringToFront();
                FirstBonusCheckBox.BringToFront();
                // The reverse family follows the same rule as above, but keyed on
                // ExtraReverseMatchList and SecondBonusCheckBox.
                if (ExtraReverseMatchList.Items.Count > 0)
                {
                    DescriptionLabel2.Text = currentTest.DescriptionForBonusLocations();
                    SecondBonusCheckBox.Show();
                    FirstBonusCheckBox.Hide();
                }
                else
                {
                    if (DescriptionLabel2.Text == currentTest.DescriptionForBonusLocations())
                    {
                        DescriptionLabel2.Text = string.Empty;
                    }
                    FirstBonusCheckBox.Hide();
                    SecondBonusCheckBox.Hide();
                }
            }


            // Any non-empty text, including the bonus text set above, shows the description group
            // and its layout. An empty label hides the group and uses the more compact layout.
            if (DescriptionLabel2.Text != string.Empty)
            {
                DescriptionGroupBox.Show();
                LayoutWithDescription();
            }
            else
            {
                DescriptionGroupBox.Hide();
                LayoutWithoutDescription();
            }
        }


        /// <summary>
        /// Wraps RefreshPanelLayout for use as an event handler so that exceptions, for example
        /// from selecting index 0 in an empty list, go to HandleError.
        /// </summary>
        private void OnLayoutRequested(object sender, System.EventArgs e)
        {
            try
            {
                RefreshPanelLayout();
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }


        /// <summary>
        /// SecondPassCounter is set to 4 before the refresh, so the layout pass and the Select
        /// calls it makes already see the new value.
        /// </summary>
        private void OnModeChanged(object sender, System.EventArgs e)
        {
            try
            {
                SecondPassCounter = 4;
                RefreshPanelLayout();
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }


        /// <summary>
        /// Moves on to the next test. It saves list state, resets the on-screen position, increases
        /// FunctionChooser by one and runs that test. If the run throws, the error is reported and
        /// the following test is tried once more from inside the catch. For example, a failure at
        /// 31 moves to 32 and runs it; a failure at 33 stops there. An exception from the second
        /// run is not caught here.
        /// </summary>
        private void OnNextClicked2(object sender, System.EventArgs e)
        {
            try
            {
                UpdateListState();
                // -1 means no position within the new test yet. AddListItem's Replace path needs a
                // real row, so this must not stay -1 when rows are replaced.
                PointInFunctionOnScreen = -1;
                FunctionChooser = FunctionChooser + 1;
                RunSelectedTest();
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
                // 33 is also the value the H/F1 shortcut treats as the final test, so the
                // skip-ahead in the catch never goes past it.
                if (FunctionChooser < 33)
                {
                    FunctionChooser = FunctionChooser + 1;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }
        }

        /// <summary>
        /// Re-runs the current test from a clean state. UpdateListState runs first, then acronym
        /// caches are cleared for the acronym-related tests, then every completion flag is cleared
        /// before RunSelectedTest. Failure handling is the same as in OnNextClicked2.
        /// </summary>
        private void OnRetryClicked(object sender, System.EventArgs e)
        {
            try
            {
                UpdateListState();
                switch (FunctionChooser)
                {
                    case 11:
                    case 12:
                    case 14:
                    case 16:
                    case 18:
                        acronymList = string.Empty;
                        // A 1x1 array has Length 1, which GenerateAbbreviationTable reads as
                        // emptied. Together with the empty acronymList, this makes the next call
                        // rebuild both the acronym list and the matches.
                        acronymMatches = new string[1, 1];
                        break;
                }
                PointInFunctionOnScreen = -1;
                // A fresh array sets all 35 flags, indexes 0 to 34, to false.
                TestCompleted = new bool[35];
                RunSelectedTest();
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
                if (FunctionChooser < 33)
                {
                    FunctionChooser = FunctionChooser + 1;
                    PointInFunctionOnScreen = -1;
                    RunSelectedTest();
                }
            }
        }

        /// <summary>
        /// At FunctionChooser 0 the run-all flag is cleared and the test is started again. At any
        /// other value the completion flags are cleared and the pane returns to its start state.
        /// Errors here go to HandleError with false instead of true.
        /// </summary>
        private void OnBackClicked(object sender, System.EventArgs e)
        {
            try
            {
                if (FunctionChooser == 0)
                {
                    IsRunningAll = false;
                    StartPITTest();
                }
                else
                {
                    TestCompleted = new bool[35];
                    ResetToStart();
                }
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, false);
            }
        }


        /// <summary>
        /// Sets docRange to the text between two named bookmarks, or to the whole document, and
        /// reads it into documentText. errorText is then built as a copy of that text with one
        /// string substituted. While isUpdatingScreen is set, the range is left as it is, only
        /// documentText is read again, and errorText keeps its previous value.
        /// </summary>
        private void LoadDocumentRange()
        {
            int StartPosition = 0;
            int EndPosition = 0;

            // Bookmarks are scanned only when bookmarkScanState is 0 or 2. It is set to 1 straight
            // afterwards, so later calls skip the scan and start and end stay 0, which falls
            // through to the whole document.
            if (bookmarkScanState == 0 | bookmarkScanState == 2)
            {
                // Bookmark names are upper-cased before being compared with the two StringTable
                // names. If several bookmarks match, the last one wins. An exception from any
                // single bookmark is swallowed, so that bookmark is just skipped.
                foreach (Word.Bookmark objBookmark in docTesting.Bookmarks)
                {
                    try
                    {
                        if (objBookmark.Name.ToUpper() == StringTable.aj(1446266399))
                        {
                            bookmarkScanState = 2;
                            StartPosition = objBookmark.Start;
                        }
                        else if (objBookmark.Name.ToUpper() == StringTable.aj(1446266476))
                        {
                            EndPosition = objBookmark.End;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            bookmarkScanState = 1;

            if (!isUpdatingScreen)
            {
                // Both positions must be above zero. A marker at position 0, or only one of the
                // two markers, falls back to the whole document. For example, start 120 with end 0
                // uses the range from 0 to Content.End.
                if (StartPosition > 0 && EndPosition > 0)
                {
                    docRange.SetRange(StartPosition, EndPosition);
                    documentText = docRange.Text.ToString();
                    // errorText is documentText with one StringTable sequence replaced by another.
                    // GenerateAbbreviationTable uses it instead of documentText for regex work
                    // whenever it is non-empty.
                    errorText = documentText.Replace(StringTable.aj(1446254158), StringTable.aj(1446254150));
                }
                else
                {
                    docRange.SetRange(0, docTesting.Content.End);
                    documentText = docRange.Text.ToString();
                    errorText = documentText.Replace(StringTable.aj(1446254158), StringTable.aj(1446254150));
                }
            }
            else
            {
                documentText = docRange.Text.ToString();
            }
        }


        /// <summary>
        /// Sets blnSelectionSearch from the revisions preference, then adjusts the Word view.
        /// Always turns it on. Automatic turns it on when the range has revisions or tracking is
        /// on, and otherwise leaves the old value, so a true from an earlier call stays true. Never
        /// turns it off, but can offer to switch to Automatic. On entering selection search it
        /// saves the view and may hide revisions and rulers; on leaving it restores them.
        /// </summary>
        private void ApplyRevisionsMode()
        {
            // The value from before this call decides two things later: whether the starting view
            // is saved (only on first entry) and whether the view is restored (only when leaving).
            bool blnAlreadyInSelectionSearch = false;

            if (blnSelectionSearch)
            {
                blnAlreadyInSelectionSearch = true;
            }

            if (preferences.revMode == Preferences.RevisionsMode.Always)
            {
                blnSelectionSearch = true;
            }
            else if (preferences.revMode == Preferences.RevisionsMode.Automatic)
            {
                if (docRange.Revisions.Count > 0 | docTesting.TrackRevisions)
                {
                    blnSelectionSearch = true;
                }
            }
            else if (preferences.revMode == Preferences.RevisionsMode.Never)
            {
                blnSelectionSearch = false;
                // Never prompts only above 5 revisions or with tracking on, and only while
                // revisions are shown. Automatic reacts to any revision, so with 3 revisions and
                // tracking off Automatic turns selection search on, while Never stays off without
                // asking.
                if (docRange.Revisions.Count > 5 | docTesting.TrackRevisions)
                {
                    if (docTesting.ShowRevisions)
                    {
                        using (ConfirmBox frmConfirm = new ConfirmBox(false, StringTable.aj(1446266487), true, StringTable.aj(1446258406)))
                        {
                            frmConfirm.StartPosition = FormStartPosition.CenterParent;
                            if (frmConfirm.ShowDialog() == DialogResult.OK)
                            {
                                // Accepting the prompt stores Automatic permanently through
                                // WriteToFile, so later calls take the Automatic branch and do not
                                // ask again.
                                preferences.revMode = Preferences.RevisionsMode.Automatic;
                                preferences.WriteToFile();
                                blnSelectionSearch = true;
                            }
                        }
                    }
                }
            }

            if (blnSelectionSearch)
            {
                if (!blnAlreadyInSelectionSearch)
                {
                    // The original settings are saved only when selection search starts. Later
                    // calls would otherwise save the already-hidden values and restore the wrong
                    // state.
                    preferences.blnStartedWithRevisions = docTesting.ShowRevisions;
                    preferences.blnStartedWithRulers = wordApp.ActiveWindow.DisplayRulers;
                }

                // The view is changed only under Always, or when revisions were showing at the
                // start. In Automatic mode with revisions hidden at the start, selection search
                // turns on without touching revisions or rulers.
                if (preferences.revMode == Preferences.RevisionsMode.Always | preferences.blnStartedWithRevisions)
                {
                    if (preferences.blnRevisionsModeWarning)
                    {
                        using (ConfirmBox frmConfirm = new ConfirmBox(true, StringTable.aj(1446266124), false, StringTable.aj(1446258406)))
                        {
                            frmConfirm.StartPosition = FormStartPosition.CenterParent;
                            if (frmConfirm.ShowDialog() == DialogResult.OK)
                            {
                                // The warning setting is written back only when the dialog returns
                                // OK. A ticked StopShowingCheckbox turns the warning off for later
                                // runs.
                                preferences.blnRevisionsModeWarning = !frmConfirm.StopShowingCheckbox;
                                preferences.WriteToFile();
                            }
                        }
                    }
                    blnSelectionSearch = true;
                    // Revisions are hidden only after their original state has been saved above,
                    // so the restore branch can turn them back on.
                    docTesting.ShowRevisions = false;
                    wordApp.ActiveWindow.DisplayRulers = false;
                }
            }
            else if (blnAlreadyInSelectionSearch)
            {
                using (Msgbox frmMessage = new Msgbox(StringTable.aj(1446266316), string.Empty, false))
                {
                }

                // Only the settings that were on when selection search began are turned back on.
                // Settings that were off are left as they are now.
                if (preferences.blnStartedWithRevisions)
                {
                    docTesting.ShowRevisions = true;
                }
                if (preferences.blnStartedWithRulers)
                {
                    wordApp.ActiveWindow.DisplayRulers = true;
                }
            }
        }


        /// <summary>
        /// Adds or replaces a row in TheListBox. The traffic light picks the icon: Green uses the
        /// second bitmap, Amber the first, Red the third, and any other value leaves it null.
        /// NewString is split on '|': one part becomes the label only, and three parts become
        /// label, middle and end. Any other count, such as "a|b" or four parts, uses the whole
        /// string as the label with " : " removed, pipes kept, and no middle or end.
        /// </summary>
        private void AddListItem(ListBox TheListBox, string NewString, TrafficLight PassTrafficColor, AddOrReplace ToAddOrReplace, MyListBoxProperties PropertiesToChange, int HowManyinList)
        {
            Image objColourToUse = null;

            if (PassTrafficColor == TrafficLight.Green)
            {
                objColourToUse = Resources2.GetSecondBitmap();
            }
            else if (PassTrafficColor == TrafficLight.Amber)
            {
                objColourToUse = Resources2.GetFirstBitmap();
            }
            else if (PassTrafficColor == TrafficLight.Red)
            {
                objColourToUse = Resources2.GetThirdBitmap();
            }


            string objTrafficLightMessageFirstPart = string.Empty;
            string objMidMessageSourceText = string.Empty;
            string objEndMessageReplacetext = string.Empty;


            string[] MessageParts = NewString.Split('|');
            // GetUpperBound(0) is the part count minus one, so 0 means one part and 2 means three
            // parts.
            if (MessageParts.GetUpperBound(0) == 0) //Ie they are just 1 text
            {
                objTrafficLightMessageFirstPart = MessageParts[0];
            }
            else if (MessageParts.GetUpperBound(0) == 2)
            {
                objTrafficLightMessageFirstPart = MessageParts[0];
                objMidMessageSourceText = MessageParts[1];
                objEndMessageReplacetext = MessageParts[2];
            }
            else
            {
                objTrafficLightMessageFirstPart = NewString.Replace(" : ", string.Empty);
            }


            if (ToAddOrReplace == AddOrReplace.Add)
            {
                // DrawListItem reads these back as label, tooltip and category. The middle and end
                // parts therefore travel in the tooltip and category fields.
                TheListBox.Items.Add(new ImageItem(objTrafficLightMessageFirstPart, objColourToUse, objMidMessageSourceText, objEndMessageReplacetext));
            }
            else if (ToAddOrReplace == AddOrReplace.Replace)
            {
                TheListBox.Items[HowManyinList] = new ImageItem(objTrafficLightMessageFirstPart, objColourToUse, objMidMessageSourceText, objEndMessageReplacetext);
                // Replace also records the joined text, with no separators, at
                // [PointInFunctionOnScreen, HowManyinList]. That position must be a valid row, and
                // HowManyinList must be an existing index in the list.
                PropertiesToChange.arrListBoxCurrentText[PointInFunctionOnScreen, HowManyinList] = objTrafficLightMessageFirstPart + objMidMessageSourceText + objEndMessageReplacetext;
                TheListBox.Refresh();
            }
        }


        /// <summary>
        /// All five DrawItem handlers forward to DrawListItem, so every owner-drawn list is painted
        /// the same way.
        /// </summary>
        private void OnFirstListDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawListItem(sender, e);
        }
        private void OnSecondListDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawListItem(sender, e);
        }
        private void OnFirstBonusDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawListItem(sender, e);
        }
        private void OnSecondBonusDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawListItem(sender, e);
        }
        private void OnAdditionalTaskDrawItem(object sender, DrawItemEventArgs e)
        {
            DrawListItem(sender, e);
        }


        /// <summary>
        /// Paints one row: background, icon scaled to 20 pixels high, then the label in the list
        /// font, the middle part in bold and the end part in the list font, each placed right after
        /// the one before. Too-long text is shortened first in proportion to how far it overflows.
        /// WinForms passes index -1 for an empty list, and that case draws nothing.
        /// </summary>
        private void DrawListItem(object sender, DrawItemEventArgs e)
        {
            if (e.Index != -1)
            {
                ListBox ThisListbox = sender as ListBox;
                // This cast assumes every item is an ImageItem, as AddListItem creates them. Any
                // other item type throws InvalidCastException.
                ImageItem boxItem = (ImageItem)ThisListbox.Items[e.Index];

                // Draw the traffic light at the start of the item.
                e.DrawBackground();

                // The icon keeps its aspect ratio at a height of 20. For example, a 30x40 icon
                // gives ScaleFactor 0.5 and is drawn 15 wide, so text starts 15 pixels in.
                float ScaleFactor = 20f / boxItem.icon.Height;
                RectangleF imageRectangleSrc = new RectangleF(0, 0, boxItem.icon.Width, boxItem.icon.Height);
                float TrafficImageWidth = ScaleFactor * boxItem.icon.Width;
                RectangleF imageRectangleDes = new RectangleF(e.Bounds.Left, e.Bounds.Top, TrafficImageWidth, 20);

                //Draw the Image to the new rectangle
                e.Graphics.DrawImage(boxItem.icon, imageRectangleDes, imageRectangleSrc, GraphicsUnit.Pixel);

                Brush TextBrush = null;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                {
                    TextBrush = SystemBrushes.HighlightText;
                }
                else
                {
                    TextBrush = new SolidBrush(e.ForeColor);
                }

                //MyBounds is a special outside bounds so we can display one part of the text, then the next, without
                //any overlapping.
                float X_LeftPosition_Dbl = e.Bounds.Left + TrafficImageWidth;
                float Y_TopPosition_Dbl = e.Bounds.Top;
                // These two values are a width and a height, not coordinates. With Bounds Left 0,
                // Right 200 and a 15-pixel icon, the text box starts at x 15 and is 185 wide.
                float X_LeftPositionFinal_Dbl = e.Bounds.Right - X_LeftPosition_Dbl;
                float Y_TopPositionFinal_Dbl = e.Bounds.Bottom - Y_TopPosition_Dbl;


                RectangleF MyBounds = new RectangleF(X_LeftPosition_Dbl, Y_TopPosition_Dbl, X_LeftPositionFinal_Dbl, Y_TopPositionFinal_Dbl);

                string ToPrintFirst = boxItem.label;
                string ToPrintMiddleStrike = boxItem.tooltip;
                string ToPrintLast = boxItem.category;


                Font BoldTextFontMessageFirst = new Font(ThisListbox.Font,FontStyle.Bold );

                // The space subtracted from the list width is 24 pixels, rising to 41 once the
                // list holds more than 9 items.
                int MaximumSizeAllowed = 24;
                if (ThisListbox.Items.Count > 9)
                {
                    MaximumSizeAllowed = 41;
                }

                //Calculation that chops off the text to fit.
                if (string.IsNullOrEmpty(ToPrintMiddleStrike)) //ie no bold part to analyse
                {
                    // Without a middle part, the label is cut in proportion to its overflow.
                    // Example: 100 characters measuring 400 in a 224-wide list gives 200
                    // available, ratio 2.0 and CharsToPrint 50, so 47 characters are kept. If the
                    // last space is past index 10 the text is cut there and "..." is added;
                    // otherwise the 47 characters are kept without an ellipsis.
                    SizeF PrintedTextSizeFirst = e.Graphics.MeasureString(ToPrintFirst, ThisListbox.Font);
                    if (PrintedTextSizeFirst.Width > ThisListbox.Width - MaximumSizeAllowed )
                    {
                        double HowManyTimesTooLong = PrintedTextSizeFirst.Width / (ThisListbox.Width - MaximumSizeAllowed);
                        int NumberOfCharactersToUse = ToPrintFirst.Length;
                        double NumberOfCharactersToUseDouble = NumberOfCharactersToUse / HowManyTimesTooLong;
                        int CharsToPrint = (int)NumberOfCharactersToUseDouble;
                        ToPrintFirst = ToPrintFirst.Substring(0, CharsToPrint - 3);
                        if (ToPrintFirst.LastIndexOf(" ") > 10)
                        {
                            ToPrintFirst = ToPrintFirst.Substring(0, ToPrintFirst.LastIndexOf(" ")) + "...";
                        }
                    }
                }
                else
                {
                    // With a middle part, the widths are measured separately: the regular label
                    // and end together, and the bold middle on its own. CharsToPrint is found from
                    // the total length in the same proportional way. Only two cases change the
                    // text. If label and middle fit but the end does not, the end is shortened. If
                    // label and middle alone are too long, the end is dropped and the label is
                    // cut. If label plus middle equals CharsToPrint exactly, nothing is cut.
                    SizeF PrintedTextSizeFirst = e.Graphics.MeasureString(ToPrintFirst + ToPrintLast, ThisListbox.Font);
                    SizeF PrintedTextSizeMiddle = e.Graphics.MeasureString(ToPrintMiddleStrike, BoldTextFontMessageFirst);
                    if (PrintedTextSizeFirst.Width + PrintedTextSizeMiddle.Width > ThisListbox.Width - MaximumSizeAllowed )
                    {
                        double HowManyTimesTooLong = (PrintedTextSizeFirst.Width + PrintedTextSizeMiddle.Width) / (ThisListbox.Width - MaximumSizeAllowed);
                        int NumberOfCharactersToUse = ToPrintFirst.Length + ToPrintMiddleStrike.Length + ToPrintLast.Length;
                        double NumberOfCharactersToUseDouble = NumberOfCharactersToUse / HowManyTimesTooLong;
                        int CharsToPrint = (int)NumberOfCharactersToUseDouble;


                        if (ToPrintFirst.Length + ToPrintMiddleStrike.Length < CharsToPrint & ToPrintFirst.Length + ToPrintMiddleStrike.Length + ToPrintLast.Length > CharsToPrint)
                        {
                            //Reduce ToPrintLast so it fits.
                            int AlreadyFilled = ToPrintFirst.Length + ToPrintMiddleStrike.Length;
                            // Example: label 20, middle 10, end 30 with ratio 1.5 gives
                            // CharsToPrint 40 and 10 characters left, of which 7 are kept. Those 7
                            // are cut at their last space with "..." added. With no space they
                            // stay as 7 characters, since only results under 6 become "..." alone.
                            int CharactersLeftForLast = CharsToPrint - AlreadyFilled;
                            if (CharactersLeftForLast > 4)
                            {
                                CharactersLeftForLast = CharactersLeftForLast - 3; // to fit the ellipsis in
                                ToPrintLast = ToPrintLast.Substring(0, CharactersLeftForLast);
                                if (ToPrintLast.LastIndexOf (" ")> -1)
                                {
                                    ToPrintLast = ToPrintLast.Substring(0, ToPrintLast.LastIndexOf (" ")) + "...";
                                }
                                else
                                {
                                    if (ToPrintLast.Length < 6)
                                    {
                                        ToPrintLast = "...";
                                    }
                                }
                            }
                            else
                            {
                                ToPrintLast = string.Empty;
                            }
                        }
                        else if (ToPrintFirst.Length + ToPrintMiddleStrike.Length > CharsToPrint)
                        {
                            ToPrintLast = string.Empty;
                            int CharactersLeftForLast = CharsToPrint - ToPrintMiddleStrike.Length;
                            if (CharactersLeftForLast > 4)
                            {
                                CharactersLeftForLast = CharactersLeftForLast - 3; // to fit the ellipsis in
                                // The end of the label is kept so the words next to the bold part
                                // stay visible. Because label plus middle exceeds CharsToPrint,
                                // the count is below ToPrintFirst.Length and the start index stays
                                // positive. Example: label 40, middle 10, CharsToPrint 30 keeps
                                // the last 17 label characters.
                                ToPrintFirst = ToPrintFirst.Substring(ToPrintFirst.Length - CharactersLeftForLast, CharactersLeftForLast);
                            }
                            else
                            {
                                ToPrintFirst = string.Empty;
                            }
                        }
                    }
                }


                e.Graphics.DrawString(ToPrintFirst, ThisListbox.Font, TextBrush, MyBounds);

                // now print the bold part and the rest, separately.
                if (!string.IsNullOrEmpty(ToPrintMiddleStrike))
                {
                    // Each later part starts at the measured width of the possibly shortened text
                    // before it, and the box width shrinks by the same amount. Without a middle
                    // part the end part is never drawn, and AddListItem only fills it together
                    // with the middle.
                    SizeF PrintedMessageFirstTextSize = e.Graphics.MeasureString(ToPrintFirst, ThisListbox.Font);
                    X_LeftPosition_Dbl = X_LeftPosition_Dbl + PrintedMessageFirstTextSize.Width;
                    X_LeftPositionFinal_Dbl = X_LeftPositionFinal_Dbl - PrintedMessageFirstTextSize.Width;

                    MyBounds = new RectangleF(X_LeftPosition_Dbl, Y_TopPosition_Dbl, X_LeftPositionFinal_Dbl, Y_TopPositionFinal_Dbl);
                    e.Graphics.DrawString(ToPrintMiddleStrike, BoldTextFontMessageFirst, TextBrush, MyBounds);

                    SizeF PrintedMessageFirstTextSizeForSecond = e.Graphics.MeasureString(ToPrintMiddleStrike, BoldTextFontMessageFirst);
                    X_LeftPosition_Dbl = X_LeftPosition_Dbl + PrintedMessageFirstTextSizeForSecond.Width;
                    X_LeftPositionFinal_Dbl = X_LeftPositionFinal_Dbl - PrintedMessageFirstTextSizeForSecond.Width;

                    MyBounds = new RectangleF(X_LeftPosition_Dbl, Y_TopPosition_Dbl, X_LeftPositionFinal_Dbl, Y_TopPositionFinal_Dbl);
                    e.Graphics.DrawString(ToPrintLast, ThisListbox.Font, TextBrush, MyBounds);

                }
            }
        }



        /// <summary>
        /// Follows ActiveControl down through nested ContainerControls and returns the innermost
        /// one. A control that is not a container comes back unchanged. A container with no active
        /// control makes the result null.
        /// </summary>
        public static Control FindFocusedControl(Control control)
        {
            ContainerControl container = control as ContainerControl;
            while (container != null)
            {
                control = container.ActiveControl;
                container = control as ContainerControl;
            }
            return control;
        }

        /// <summary>
        /// Handles a key pressed while in keyboard mode and returns whether it was consumed. Letter
        /// keys click their buttons. H and F1 depend on FunctionChooser: 0 clicks PreviousButton,
        /// 33 clicks NextButton, and any other value clicks NextTestButton. Tab, Enter/Space and
        /// Up/Down act on the focused control or the active list. Any unlisted key returns false
        /// and turns keyboard mode off.
        /// </summary>
        public bool KeyDownMessage(object sender, AddinExpress.MSO.ADXKeyDownEventArgs e)
        {
            bool blnKeyHandled = true;


            switch (e.VirtualKey)
            {
                case (int)Keys.N:
                    NoButton.PerformClick();
                    break;
                case (int)Keys.B:
                    BackButton.PerformClick();
                    break;
                case (int)Keys.G:
                    GoButton.PerformClick();
                    break;
                case (int)Keys.F:
                    FindButton.PerformClick();
                    break;
                case (int)Keys.S:
                    startButton.PerformClick();
                    break;
                case (int)Keys.A:
                    SelectAllButton.PerformClick();
                    break;
                case (int)Keys.U:
                    UndoButton.PerformClick();
                    break;
                case (int)Keys.X:
                    ExitButton.PerformClick();
                    break;
                case (int)Keys.H:
                case (int)Keys.F1:
                    if (FunctionChooser == 0)
                    {
                        PreviousButton.PerformClick();
                    }
                    else if (FunctionChooser == 33)
                    {
                        NextButton.PerformClick();
                    }
                    else
                    {
                        NextTestButton.PerformClick();
                    }
                    break;

                case (int)Keys.Tab:
                    {
                        // Tab moves to the next control in tab order. When there is none, it wraps
                        // to the first visible of FindButton, startButton and GoButton. Controls
                        // are skipped until one is a tab stop, visible, enabled and not
                        // FirstModeRadio, so Tab never lands on that radio.
                        Control CurrentControl = FindFocusedControl(this);
                        Control CurrentTab = GetNextControl(CurrentControl, true );
                        if (CurrentTab == null)
                        {
                            if (FindButton.Visible == true)
                            {
                                CurrentTab = FindButton;
                            }
                            else if (startButton.Visible == true)
                            {
                                CurrentTab = startButton;
                            }
                            else if (GoButton.Visible == true)
                            {
                                CurrentTab = GoButton;
                            }
                        }
                        else
                        {

                            try
                            {
                                while (!(CurrentTab.TabStop & CurrentTab.Visible & CurrentTab.Enabled & CurrentTab != FirstModeRadio))
                                {
                                    CurrentTab = GetNextControl(CurrentTab, true);
                                    if (CurrentTab == null)
                                    {
                                        if (FindButton.Visible == true)
                                        {
                                            CurrentTab = FindButton;
                                        }
                                        else if (startButton.Visible == true)
                                        {
                                            CurrentTab = startButton;
                                        }
                                        else if (GoButton.Visible == true)
                                        {
                                            CurrentTab = GoButton;
                                        }
                                        // The fallback button is used as found and the loop stops,
                                        // without checking its TabStop or Enabled state.
                                        break;
                                    }
                                }
                            }
                            catch (Exception)
                            {

                                // Any exception while walking the tab order uses the same
                                // FindButton, startButton, GoButton preference as the wrap-around.
                                if (FindButton.Visible == true)
                                {
                                    CurrentTab = FindButton;
                                }
                                else if (startButton.Visible == true)
                                {
                                    CurrentTab = startButton;
                                }
                                else if (GoButton.Visible == true)
                                {
                                    CurrentTab = GoButton;
                                }
                            }
                        }

                        CurrentTab.Focus();
                    }
                    break;
                case (int)Keys.Enter:
                case (int)Keys.Space:
                    {
                        // Enter and Space click only when one of the listed buttons has focus.
                        // With a list or radio focused the key does nothing but still counts as
                        // handled.
                        Control CurrentControl = FindFocusedControl(this);
                        if (CurrentControl == FindButton)
                        {
                            FindButton.PerformClick();
                        }
                        else if (CurrentControl == UndoButton)
                        {
                            UndoButton.PerformClick();
                        }
                        else if (CurrentControl == SelectAllButton)
                        {
                            SelectAllButton.PerformClick();
                        }
                        else if (CurrentControl == BackButton)
                        {
                            BackButton.PerformClick();
                        }
                        else if (CurrentControl == NoButton)
                        {
                            NoButton.PerformClick();
                        }
                        else if (CurrentControl == ExitButton)
                        {
                            ExitButton.PerformClick();
                        }
                        else if (CurrentControl == GoButton)
                        {
                            GoButton.PerformClick();
                        }
                        else if (CurrentControl == NextTestButton)
                        {
                            NextTestButton.PerformClick();
                        }
                        else if (CurrentControl == NextButton)
                        {
                            NextButton.PerformClick();
                        }
                        else if (CurrentControl == startButton)
                        {
                            startButton.PerformClick();
                        }
                        else if (CurrentControl == PreviousButton)
                        {
                            PreviousButton.PerformClick();
                        }
                        else if (CurrentControl == StopButton)
                        {
                            StopButton.PerformClick();
                        }
                        else if (CurrentControl == RetryButton)
                        {
                            RetryButton.PerformClick();
                        }
                        else if (CurrentControl == HelpButton)
                        {
                            HelpButton.PerformClick();
                        }
                    }
                    break;
                case (int)Keys.Left:
                case (int)Keys.Right:
                    // Left and Right are consumed without any action, so they neither move
                    // anything nor leave keyboard mode.
                    break;
                case (int)Keys.Up:
                case (int)Keys.Down:
                    {
                        // getListBoxProperties reports the active list, and the 1x1 arrays only
                        // fill its ref parameters. Just FirstTaskList, ReverseMatchList and
                        // AdditionalTaskList respond; the extra-match lists are not moved by these
                        // keys.
                        Word.Range[,] MatchRanges = new Word.Range[1, 1];
                        string[,] FixTexts = new string[1, 1];
                        string[,] FoundTexts = new string[1, 1];
                        MyListBoxProperties objMyListBoxToUse = new MyListBoxProperties();
                        ListBox ListboxToUse = getListBoxProperties(ref MatchRanges, ref FixTexts, ref FoundTexts, ref objMyListBoxToUse);
                        if (ListboxToUse == FirstTaskList)
                        {
                            // No selection becomes index 0 whatever the arrow. Moves stop at the
                            // ends, so Down on the last of 5 items (index 4) stays there. Each
                            // step calls SelectMainMatch so the document selection follows the
                            // list.
                            if (FirstTaskList.SelectedIndex == -1)
                            {
                                FirstTaskList.SelectedIndex = 0;
                            }
                            else if (FirstTaskList.SelectedIndex == FirstTaskList.Items.Count - 1 & (e.VirtualKey == (int)Keys.Down ))
                            {
                                //go no further
                            }
                            else if (FirstTaskList.SelectedIndex == 0 & (e.VirtualKey == (int)Keys.Up ))
                            {
                                //go no further
                            }
                            else if (e.VirtualKey == (int)Keys.Down )
                            {
                                FirstTaskList.SelectedIndex = FirstTaskList.SelectedIndex + 1;
                                SelectMainMatch();
                            }
                            else if (e.VirtualKey == (int)Keys.Up )
                            {
                                FirstTaskList.SelectedIndex = FirstTaskList.SelectedIndex - 1;
                                SelectMainMatch();
                            }
                        }
                        else if (ListboxToUse == ReverseMatchList)
                        {
                            if (ReverseMatchList.SelectedIndex == -1)
                            {
                                ReverseMatchList.SelectedIndex = 0;
                            }
                            else if (ReverseMatchList.SelectedIndex == ReverseMatchList.Items.Count - 1 & (e.VirtualKey ==(int) Keys.Down ))
                            {
                                //go no further
                            }
                            else if (ReverseMatchList.SelectedIndex == 0 & (e.VirtualKey == (int)Keys.Up ))
                            {
                                //go no further
                            }
                            else if (e.VirtualKey == (int)Keys.Down )
                            {
                                ReverseMatchList.SelectedIndex = ReverseMatchList.SelectedIndex + 1;
                                SelectReverseMatch();
                            }
                            else if (e.VirtualKey ==(int) Keys.Up )
                            {
                                ReverseMatchList.SelectedIndex = ReverseMatchList.SelectedIndex - 1;
                                SelectReverseMatch();
                            }
                        }
                        else if (ListboxToUse == AdditionalTaskList)
                        {
                            // Same stepping as above, but with no Select call, so moving through
                            // additional tasks leaves the document selection as it is.
                            if (AdditionalTaskList.SelectedIndex == -1)
                            {
                                AdditionalTaskList.SelectedIndex = 0;
                            }
                            else if (AdditionalTaskList.SelectedIndex == AdditionalTaskList.Items.Count - 1 & (e.VirtualKey == (int)Keys.Down ))
                            {
                                //go no further
                            }
                            else if (AdditionalTaskList.SelectedIndex == 0 & (e.VirtualKey == (int)Keys.Up ))
                            {
                                //go no further
                            }
                            else if (e.VirtualKey ==(int) Keys.Down )
                            {
                                AdditionalTaskList.SelectedIndex = AdditionalTaskList.SelectedIndex + 1;
                            }
                            else if (e.VirtualKey == (int)Keys.Up)
                            {
                                AdditionalTaskList.SelectedIndex = AdditionalTaskList.SelectedIndex - 1;
                            }
                        }
                    }
                    break;
                default:
                    //Not a valid keystroke.... but it is valid enough to take the person out of keyboard mode
                    blnKeyHandled = false;
                    blnKeyBoardMode = false;
                    this.KeyboardOff();
                    break;
            }
            return blnKeyHandled;
        }


        /// <summary>
        /// KeyboardOn and KeyboardOff set the keyboard flag and both indicator controls together,
        /// so the indicator always matches blnKeyBoardMode.
        /// </summary>
        public void KeyboardOn()
        {
            blnKeyBoardMode = true;
            KeyboardLabel.Visible = true;
            KeyboardPictureBox.Visible = true;
        }

        public void KeyboardOff()
        {
            blnKeyBoardMode = false;
            KeyboardLabel.Visible = false;
            KeyboardPictureBox.Visible = false;
        }


        /// <summary>
        /// Runs the abbreviation test over documentText and returns a regex pattern. The acronym
        /// list is computed only while acronymList is empty, and the matches only while
        /// acronymMatches is null or has one element, so later calls reuse them. The returned
        /// pattern is the last non-empty one among GetInitialList, AcronymsSentenceMethod and the
        /// test's RegexPattern. On an exception a message is shown, the wait form is hidden, and
        /// whatever pattern was set before the failure is returned.
        /// </summary>
        public string GenerateAbbreviationTable()
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;


            string strRegExOutputPattern = string.Empty;
            
            try
            {

                Test pclsAbbreviationTest = new Test(34, 1, documentText);

                StyleResults objAbbreviationStyle = new StyleResults();
                objAbbreviationStyle.BespokeExists = styleDefinitions.BespokeExists(16);
                objAbbreviationStyle.strExclude = styleDefinitions.strExclude;
                pclsAbbreviationTest.oStyle = objAbbreviationStyle;


                int[,] Results = new int[2, 2];
                string[,] RegExOutputPatternArray = new string[1, 1];

                Abbreviations clsAbreviationChecker = new Abbreviations(documentText);
                // errorText is preferred for regex matching when it is non-empty. It holds the
                // substituted copy made by LoadDocumentRange.
                if (!string.IsNullOrEmpty(errorText))
                {
                    clsAbreviationChecker.docTextForRegex = errorText;
                }
                else
                {
                    clsAbreviationChecker.docTextForRegex = documentText;
                }


                clsAbreviationChecker.blnHitError = false;
                clsAbreviationChecker.logger = logger;
                clsAbreviationChecker.oStyle = objAbbreviationStyle;


                if (string.IsNullOrEmpty(acronymList) == true)
                {
                    strRegExOutputPattern = clsAbreviationChecker.GetInitialList(ref RegExOutputPatternArray, ref Results , 34);
                    acronymList = clsAbreviationChecker.ListOfAllAcronyms;
                }

                if (acronymMatches == null)
                {
                    strRegExOutputPattern = clsAbreviationChecker.AcronymsSentenceMethod();
                    acronymMatches = clsAbreviationChecker.arrAcronymMatches;
                }
                else if (acronymMatches.Length == 1) //Everything has been emptied
                {
                    strRegExOutputPattern = clsAbreviationChecker.AcronymsSentenceMethod();
                    acronymMatches = clsAbreviationChecker.arrAcronymMatches;
                }


                pclsAbbreviationTest.ListOfAllAcronyms = acronymList;
                pclsAbbreviationTest.arrAcronymDefinitions = acronymMatches;
                pclsAbbreviationTest.sentences = sentences;


                pclsAbbreviationTest.arrExpectedParagraphs = gatherInfo.arrExpectedParaTypes;
                pclsAbbreviationTest.arrStrFirstWordsSplit = gatherInfo.arrStrFirstWordsSplit;

                pclsAbbreviationTest.StartTest();
                // The definitions and sentences are read back from the test after StartTest, so
                // the next call starts from the test's copies instead of the earlier ones.
                acronymMatches = pclsAbbreviationTest.arrAcronymDefinitions;
                sentences = pclsAbbreviationTest.sentences;

                //Progress box

                waitForm.ResetProgress();

                // The pane is re-enabled and the wait form hidden only once the test has finished.
                this.Enabled = true;
                waitForm.Hide();

                if (!string.IsNullOrEmpty(pclsAbbreviationTest.RegexPattern))
                {
                    strRegExOutputPattern = pclsAbbreviationTest.RegexPattern;
                }

                System.Windows.Forms.Cursor.Current = Cursors.Default;

            }
            catch (Exception)
            {
                ShowMessage(StringTable.aj(1446265916), string.Empty, false);
                waitForm.Hide();
            }

            return strRegExOutputPattern;
        }


        /// <summary>
        /// Shows "N tasks" for more than one item and "1 task" for exactly one. An empty list
        /// leaves CountLabel unchanged, so it keeps the count it showed before.
        /// </summary>
        private void UpdateItemCountLabel(ListBox ToModify)
        {
            int ItemCount = ToModify.Items.Count;

            if (ItemCount > 0)
            {
                if (ItemCount > 1)
                {
                    CountLabel.Text = Convert.ToString (ItemCount ) + " tasks";
                }
                else
                {
                    CountLabel.Text = "1 task";
                }
            }
        }


        private void UpdateStatusGroupText()
        {
            // The task number is 1-based and the total is the length of the first dimension of
            // arrCountResults. For example, PointInFunctionOnScreen 2 with upper bound 9 reads
            // "Task 3 of 10", and the reset value -1 shows "Task 0".
            StatusGroupBox.Text = "PerfectIt - Task " + Convert.ToString(PointInFunctionOnScreen + 1) + " of " + Convert.ToString(arrCountResults.GetUpperBound(0) + 1) + " to run";
        }


        /// <summary>
        /// Opens the test selector as a modal dialog and disposes it in the finally block.
        /// Preferences are then read back from file whatever the dialog result, the selected-tests
        /// array is rebuilt from them, and the summary is refreshed.
        /// </summary>
        private void OnSelectTestsClicked(object sender, System.EventArgs e)
        {
            try
            {
                TestSelecter frmTestSelecter = new TestSelecter(preferences, registration.license);
                try
                {
                    frmTestSelecter.StartPosition = FormStartPosition.CenterParent;

                    frmTestSelecter.ShowDialog();
                }
                finally
                {
                    if (frmTestSelecter != null)
                    {
                        frmTestSelecter.Dispose();
                    }
                }

                preferences.ReadFromFile();
                preferences.FillTestPrefsArrayFromString();
                arrTestsSelected = preferences.arrTestsSelected;

                UpdateSummary();
            }
            catch (Exception ex)
            {
                HandleError(ex, sender, true);
            }
        }


        /// <summary>
        /// OwnerDrawFixed makes each of the five lists raise DrawItem for every row at a fixed
        /// height of 18, and those events are painted through DrawListItem. It must run before
        /// items are shown for the traffic-light rows to appear.
        /// </summary>
        private void EnableOwnerDrawLists()
        {
            FirstTaskList.DrawMode = DrawMode.OwnerDrawFixed;
            FirstTaskList.ItemHeight = 18;
            ReverseMatchList.DrawMode = DrawMode.OwnerDrawFixed;
            ReverseMatchList.ItemHeight = 18;
            ExtraMatchList.DrawMode = DrawMode.OwnerDrawFixed;
            ExtraMatchList.ItemHeight = 18;
            ExtraReverseMatchList.DrawMode = DrawMode.OwnerDrawFixed;
            ExtraReverseMatchList.ItemHeight = 18;
            AdditionalTaskList.DrawMode = DrawMode.OwnerDrawFixed;
            AdditionalTaskList.ItemHeight = 18;
        }
    }
}
