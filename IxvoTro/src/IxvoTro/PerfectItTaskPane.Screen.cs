using System;
using System.Drawing;
using System.Windows.Forms;

namespace IxvoTro
{
    public partial class PerfectItTaskPane
    {
        // Space between two rows of controls.
        private const int ScreenGap = 6;
        // Lines of text the description box (DescriptionLabel2) shows at least, and at most when it
        // grows for a long text.
        private const int DescriptionMinLines = 3;
        private const int DescriptionMaxLines = 10;

        /// <summary>
        /// Lays out the pane for the screen FunctionChooser stands on: 0 is the start screen (the
        /// checks to run, the style sheet, Start), 1 to 32 a check (status, the stacked result
        /// lists, the choice of forms, the fix and move buttons) and 33 or more the end screen (the
        /// tasks for the whole document and Go). Controls of the other screens are hidden, the rows
        /// shown are stacked under hintLabel and the pane's height follows them. A check screen
        /// starts without its description box; UpdateDisplay and RefreshPanelLayout show it. The
        /// trial buttons (Retry, Stop, Help) stay hidden once licensed, and the multi-document group
        /// shows only with MultiDoc and a licence, as in the constructor. The texts the checks set
        /// are left as they are; the end screen's task list is emptied for its caller to refill.
        /// </summary>
        private void MakeScreen()
        {
            bool blnStart = FunctionChooser == 0;
            bool blnEnd = FunctionChooser >= 33;
            bool blnCheck = !blnStart && !blnEnd;
            bool blnTrial = !isLicensed;
            bool blnSeveralDocuments = blnStart && Properties.Settings.Default.MultiDoc && isLicensed;

            this.SuspendLayout();
            ShowControls(blnStart, filterGroup, styleLabel, styleCombo, editStylesButton, bubbleHelpCheck, PreviousButton);
            ShowControls(blnSeveralDocuments, licenseGroup);
            ShowControls(blnCheck, StatusGroupBox, FirstTaskList, ReverseMatchList, ExtraMatchList, ExtraReverseMatchList,
                bonusPanel, InstructionGroup, FindButton, SelectAllButton, UndoButton, BackButton, NoButton, NextTestButton);
            ShowControls(blnCheck && blnTrial, RetryButton);
            ShowControls(blnEnd, countLabel, AdditionalTaskList, DescriptionGroupBox, GoButton, NextButton);
            ShowControls(!blnEnd, startButton);
            ShowControls(!blnStart, progressGroup);
            ShowControls(blnTrial, StopButton, HelpButton);
            ShowControls(false, FirstBonusCheckBox, SecondBonusCheckBox);

            // The style-sheet choices belong to one entry of a check; UpdateDisplay turns them on.
            menuSelectText.Enabled = false;
            loadMenuItem.Enabled = false;
            exportMenuItem.Enabled = false;
            insertMenuItem.Enabled = blnCheck;
            // A check chosen from the Tests menu runs in the run Start prepared once CanRunTests
            // allowed it (OnTestMenuItemClick); the start screen has no such run.
            testsMenuItem.Enabled = !blnStart;
            SetDescriptionHeight(0);

            int intTop = hintLabel.Bottom + 4;
            if (blnStart)
            {
                hintLabel.Text = "Ready to check the document";
                startButton.Text = "Start";
                // A new run looks for the start and end bookmarks again (LoadDocumentRange).
                bookmarkScanState = 0;
                intTop = PlaceRow(intTop, filterGroup);
                intTop = PlaceRow(intTop, styleLabel);
                intTop = PlaceRow(intTop, styleCombo, editStylesButton);
                intTop = PlaceRow(intTop, bubbleHelpCheck);
                intTop = PlaceRow(intTop, startButton, PreviousButton, ExitButton);
                if (blnTrial)
                    intTop = PlaceRow(intTop, StopButton, HelpButton);
                if (blnSeveralDocuments)
                    intTop = PlaceRow(intTop, licenseGroup);
            }
            else if (blnCheck)
            {
                startButton.Text = "Start again";
                FirstTaskList.BringToFront();
                intTop = PlaceRow(intTop, StatusGroupBox);
                intTop = PlaceRow(intTop, FirstTaskList, ReverseMatchList, ExtraMatchList, ExtraReverseMatchList);
                intTop = PlaceRow(intTop, bonusPanel);
                // The description box takes this slot when it is shown (LayoutWithDescription).
                DescriptionGroupBox.Top = intTop;
                intTop = PlaceRow(intTop, InstructionGroup);
                intTop = PlaceRow(intTop, FindButton, SelectAllButton, UndoButton);
                intTop = PlaceRow(intTop, BackButton, NoButton);
                if (blnTrial)
                    intTop = PlaceRow(intTop, StopButton, HelpButton, RetryButton);
                intTop = PlaceRow(intTop, startButton, NextTestButton, ExitButton);
                intTop = PlaceRow(intTop, progressGroup);
            }
            else
            {
                AdditionalTaskList.Items.Clear();
                DescriptionLabel2.Text = string.Empty;
                AdditionalTaskList.BringToFront();
                intTop = PlaceRow(intTop, countLabel);
                intTop = PlaceRow(intTop, AdditionalTaskList);
                intTop = PlaceRow(intTop, DescriptionGroupBox);
                intTop = PlaceRow(intTop, GoButton, NextButton, ExitButton);
                if (blnTrial)
                    intTop = PlaceRow(intTop, StopButton, HelpButton);
                intTop = PlaceRow(intTop, progressGroup);
            }
            this.ClientSize = new Size(this.ClientSize.Width, intTop + 2);
            this.ResumeLayout();
        }

        /// <summary>
        /// Check screen with its description: the description box goes under the bonus check
        /// boxes, and the choices, buttons and progress move down below it; the pane grows by as
        /// much.
        /// </summary>
        private void LayoutWithDescription()
        {
            DescriptionGroupBox.Top = bonusPanel.Bottom + ScreenGap;
            PlaceLowerSection(DescriptionGroupBox.Bottom + ScreenGap);
        }

        /// <summary>
        /// Check screen without a description: the choices, buttons and progress move up into the
        /// description's place under the bonus check boxes, and the pane shrinks by as much.
        /// </summary>
        private void LayoutWithoutDescription()
        {
            PlaceLowerSection(bonusPanel.Bottom + ScreenGap);
        }

        /// <summary>
        /// Makes room for the text just put in DescriptionLabel2: the description box takes the
        /// height of the wrapped text (within DescriptionMinLines and DescriptionMaxLines lines)
        /// and the check screen is laid out with it.
        /// </summary>
        private void resizeToFitOtherInfo()
        {
            Size sizText = TextRenderer.MeasureText(DescriptionLabel2.Text, DescriptionLabel2.Font,
                new Size(DescriptionLabel2.Width, int.MaxValue), TextFormatFlags.WordBreak);
            SetDescriptionHeight(sizText.Height);
            LayoutWithDescription();
        }

        /// <summary>
        /// The description box is hidden: it goes back to its smallest height and the check screen
        /// closes up, so the pane takes no more of the window than it needs.
        /// </summary>
        private void resizeToPreserveSpace()
        {
            SetDescriptionHeight(0);
            LayoutWithoutDescription();
        }

        /// <summary>
        /// Called when the pane loads: back to the width the constructor gave it, with the layout
        /// of the current screen.
        /// </summary>
        private void ResetScreenLayout()
        {
            this.Width = originalWidth;
            MakeScreen();
        }

        /// <summary>
        /// For the multi-document runs (the callers set FunctionChooser to 0 first): shows the
        /// start screen and starts checking the active document as the Start button does, so that
        /// arrCountResults holds the results of the first check with results, or null when the
        /// document is refused (CanRunTests).
        /// </summary>
        private void SetVisibilityOfControls()
        {
            MakeScreen();
            OnBackClicked(startButton, EventArgs.Empty);
        }

        /// <summary>
        /// Word stops redrawing the document while all checks run over it (RunAllTests turns it on
        /// again at the end).
        /// </summary>
        private void TurnScreenOff()
        {
            wordApp.ScreenUpdating = false;
        }

        /// <summary>
        /// Moves InstructionGroup, and every control at or below its top (the description box
        /// aside), so that InstructionGroup starts at intTop, and changes the pane's height by the
        /// same amount.
        /// </summary>
        private void PlaceLowerSection(int intTop)
        {
            int intOldTop = InstructionGroup.Top;
            int intShift = intTop - intOldTop;
            if (intShift != 0)
            {
                foreach (Control ctrlAny in this.Controls)
                {
                    if (ctrlAny != DescriptionGroupBox && ctrlAny.Dock == DockStyle.None && ctrlAny.Top >= intOldTop)
                        ctrlAny.Top += intShift;
                }
                this.ClientSize = new Size(this.ClientSize.Width, this.ClientSize.Height + intShift);
            }
        }

        /// <summary>
        /// Gives the description text intHeight, kept between DescriptionMinLines and
        /// DescriptionMaxLines lines of its font, and fits its group box around it.
        /// </summary>
        private void SetDescriptionHeight(int intHeight)
        {
            int intLine = DescriptionLabel2.Font.Height;
            DescriptionLabel2.Height = Math.Min(Math.Max(intHeight, DescriptionMinLines * intLine), DescriptionMaxLines * intLine);
            DescriptionGroupBox.Height = DescriptionLabel2.Bottom + ScreenGap;
        }

        /// <summary>
        /// Puts a row of controls at intTop and returns where the next row starts. The controls
        /// keep their Left.
        /// </summary>
        private static int PlaceRow(int intTop, params Control[] arrRow)
        {
            int intBottom = intTop;
            foreach (Control ctrlAny in arrRow)
            {
                ctrlAny.Top = intTop;
                intBottom = Math.Max(intBottom, ctrlAny.Bottom);
            }
            return intBottom + ScreenGap;
        }

        private static void ShowControls(bool blnShow, params Control[] arrControls)
        {
            foreach (Control ctrlAny in arrControls)
                ctrlAny.Visible = blnShow;
        }
    }
}
