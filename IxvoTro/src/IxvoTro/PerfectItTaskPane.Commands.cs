/*
 * Drives a Word task pane that acts as a test harness: on load it shows a settings dialog that
 * picks a test mode (paneState) and a folder list, and a button then opens each file in those
 * folders, runs the matching check and collects text rows in lastErrorMessage. After each document
 * the whole of lastErrorMessage is written to a history file under the local application-data
 * folder, and the document is closed without saving. wordApp, docTesting, lastErrorMessage,
 * FunctionChooser, paneState, folderList and appDataFolder are shared by most handlers, so the
 * order of calls matters. UserControl_Load must have set folderList and paneState before
 * repeatFirstBelt_Click reads them, and strFullFilePath sets appDataFolder for TidyUpOnClose and
 * ZoomAdjustQuickFix_Load. TidyUpOnClose raises isClosing, which ZoomAdjustQuickFix_Load consumes
 * once. The rest manage the style-set list in the combo box, registration and about dialogs, help
 * topics and a web link.
 */
namespace IxvoTro
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using AddinExpress.WD;
    using BitFactory.Logging;
    using TorvoTor.PerfectIt.Styles;
    using TorvoTor.PerfectIt.Tests;
    using TorvoTor.Licensing;
    using Word = Microsoft.Office.Interop.Word;

    public partial class PerfectItTaskPane : ADXWordTaskPane, ITaskPaneContent
    {
        #region PerfectIt ribbon stuff, form startup and terminate etc

        /// <summary>
        /// Shows the registration dialog modally, hands its log on, then checks the stored licence;
        /// any exception from the dialog or the licence calls goes to HandleError.
        /// </summary>
        private void UserControl_Enter(object sender, EventArgs e)
        {
            try
            {
                // The dialog gets the pane's current logger; which logger the pane keeps
                // afterwards depends on the dialog's blnHitError flag below.
                using (var frm = new RegisterForm(this.logger))
                {
                    frm.StartPosition = FormStartPosition.CenterParent;
                    frm.ShowDialog();

                    // After an error, the form's logger replaces logger before it is shown. Otherwise
                    // the form's log goes to file and logger is kept.
                    if (frm.blnHitError)
                    {
                        this.logger = frm.logger;
                        // The return value of ShowErrorFormAndContinue is not used here, so the
                        // licence check below still runs after an error.
                        this.ShowErrorFormAndContinue(this.logger.ToString(), true);
                    }
                    else
                    {
                        this.FlushLogToFile(frm.logger);
                    }
                }

                // The pane closes only when all three hold: the key is in the registry,
                // VerifyLicense returns true, and the licence type is NONE. A missing key or a
                // failed verification leaves the pane open.
                if (this.registration.IsKeyInRegistry())
                {
                    if (this.registration.VerifyLicense())
                    {
                        if (this.registration.license == Registration.LicenseType.NONE)
                        {
                            this.Close();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Caches the Word application, then shows MultiSettings; only an OK result copies the
        /// chosen test name and folder list into the pane. Cancel leaves folderList and paneState
        /// as they were, and repeatFirstBelt_Click later reads both.
        /// </summary>
        private void UserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // The as cast gives null when WordAppObj is not a Word.Application, and later
                // handlers read wordApp without re-checking it.
                this.wordApp = base.WordAppObj as Word.Application;

                using (var frm = new MultiSettings())
                {
                    frm.StartPosition = FormStartPosition.CenterParent;
                    if (frm.ShowDialog() == DialogResult.OK)
                    {
                        this.licenseLabel.Text = frm.strTestName;
                        // folderList holds the folders as one string, separated by line breaks,
                        // and repeatFirstBelt_Click splits it.
                        this.folderList = frm.strFolderList;

                        // Exact, case-sensitive matches. Any other test name leaves paneState unchanged.
                        if (frm.strTestName == "Hyphenate errors")
                        {
                            this.paneState = PaneState.HY;
                        }
                        else
                        {
                            if (frm.strTestName == "Dash errors")
                            {
                                this.paneState = PaneState.DE;
                            }
                            else
                            {
                                if (frm.strTestName == "Consistency checks")
                                {
                                    this.paneState = PaneState.CC;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Builds the history file path under LocalApplicationData, creating the PerfectItDev
        /// folder first if needed. For example, a local folder of &lt;local&gt; gives
        /// &lt;local&gt;\PerfectItDev\HarnessHistory.txt.
        /// </summary>
        public string strFullFilePath()
        {
            string strTempDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Also sets appDataFolder, which TidyUpOnClose and ZoomAdjustQuickFix_Load combine with their own
            // file names.
            this.appDataFolder = Path.Combine(strTempDirectory, "PerfectItDev");

            // The folder is created before the path is returned, so a StreamWriter opened on the
            // result only needs the file itself to be writable.
            if (!(Directory.Exists(this.appDataFolder)))
            {
                Directory.CreateDirectory(this.appDataFolder);
            }

            return Path.Combine(this.appDataFolder, "HarnessHistory.txt");
        }

        /// <summary>
        /// With no results yet (arrCountResults null), only docTesting is bound to the active
        /// document. Otherwise it appends a count summary for the current results and then steps
        /// FunctionChooser up to 33, calling RunSelectedTest and appending a summary after each
        /// step.
        /// </summary>
        private void DoStyleTest()
        {
            // A run always restarts at function 0 with IsRunningAll cleared.
            this.FunctionChooser = 0;
            this.IsRunningAll = false;
            this.SetVisibilityOfControls();
            // Null results and an empty first dimension are separate cases: null binds docTesting,
            // while an upper bound of -1 skips everything and appends nothing.
            if (!(this.arrCountResults == null))
            {
                if (this.arrCountResults.GetUpperBound(0) > -1)
                {
                    string strreport = "Count:";
                    for (int i = 0; i <= this.arrCountResults.GetUpperBound(0); i++)
                    {
                        // Functions 12 and 18 report one number per row, column 0 plus column 1
                        // minus one, so a row {3, 2} gives "4, ". Other functions give "3+ 2, ",
                        // and for {3, 0} they give just "3, ".
                        if ((this.FunctionChooser == 12 || this.FunctionChooser == 18))
                        {
                            // The sum is added as a number because the whole right-hand side is
                            // worked out before it is concatenated onto strreport.
                            strreport += this.arrCountResults[i, 0] + this.arrCountResults[i, 1] - 1;
                        }
                        else
                        {
                            strreport += this.arrCountResults[i, 0];
                            if (this.arrCountResults[i, 1] > 0)
                            {
                                strreport += "+ " + this.arrCountResults[i, 1];
                            }
                        }

                        strreport += ", ";
                    }

                    // Only the final space is cut, so the trailing comma stays and the ", " added
                    // next gives a double comma. One row {3, 0} becomes "Count:3, ", then
                    // "Count:3,", then "Count:3,, ".
                    if ((strreport != "Count:"))
                    {
                        strreport = strreport.Substring(0, strreport.Length - 1);
                    }

                    strreport += ", ";
                    // The row count is prefixed with no separator: for the example above,
                    // "1Count:3,, " is added to lastErrorMessage.
                    this.lastErrorMessage += (this.arrCountResults.GetUpperBound(0) + 1) + strreport;
                    // The on-screen position is reset to -1 before FunctionChooser moves on, so
                    // the next function's summary does not carry over a position from this one.
                    this.PointInFunctionOnScreen = -1;
                    this.FunctionChooser += 1;

                    // The inner checks against 33 repeat the loop condition. After
                    // RunSelectedTest, arrCountResults is read again with no null check.
                    while ((this.FunctionChooser < 33))
                    {
                        this.Refresh();
                        if ((this.FunctionChooser < 33))
                        {
                            this.RunSelectedTest();
                        }

                        if ((this.FunctionChooser < 33))
                        {
                            string strreport1 = "Count:";
                            for (int i = 0; i <= this.arrCountResults.GetUpperBound(0); i++)
                            {
                                // Unlike the first summary, rows whose column 0 is zero or less
                                // are left out. If none qualify, the text stays "Count:", is not
                                // trimmed, and "Count:, " is appended.
                                if ((this.arrCountResults[i, 0] > 0))
                                {
                                    if ((this.FunctionChooser == 12))
                                    {
                                        strreport1 += this.arrCountResults[i, 0] + this.arrCountResults[i, 1] - 1;
                                    }
                                    else
                                    {
                                        if ((this.FunctionChooser == 18))
                                        {
                                            // Function 18 reports column 1 plus one, so a row {2,
                                            // 5} gives "6, ". Function 12 still gives the sum
                                            // minus one, which is 6 here as well.
                                            strreport1 += this.arrCountResults[i, 1] + 1;
                                        }
                                        else
                                        {
                                            strreport1 += this.arrCountResults[i, 0];
                                            if (this.arrCountResults[i, 1] > 0)
                                            {
                                                strreport1 += "+ " + this.arrCountResults[i, 1];
                                            }
                                        }
                                    }

                                    strreport1 += ", ";
                                }
                            }

                            if ((strreport1 != "Count:"))
                            {
                                strreport1 = strreport1.Substring(0, strreport1.Length - 1);
                            }

                            strreport1 += ", ";
                            this.lastErrorMessage += (this.arrCountResults.GetUpperBound(0) + 1) + strreport1;
                            this.PointInFunctionOnScreen = -1;
                            this.FunctionChooser += 1;
                        }
                    }
                }
            }
            else
            {
                this.docTesting = this.wordApp.ActiveDocument;
            }
        }

        /// <summary>
        /// For each function, selects every row of the active list box in turn, presses FindButton
        /// when it is enabled, and logs the selected text before and after. FunctionChooser is not
        /// incremented in this method, so the outer loop ends only when a call made inside it moves
        /// FunctionChooser to 33 or beyond.
        /// </summary>
        private void DoMultipleTest(EventArgs e)
        {
            this.FunctionChooser = 0;
            this.IsRunningAll = false;
            this.SetVisibilityOfControls();

            if (!(this.arrCountResults == null))
            {
                if (this.arrCountResults.GetUpperBound(0) > -1)
                {
                    while ((this.FunctionChooser < 33))
                    {
                        // Two passes run when FirstBonusCheckBox is shown: "-" with FirstBonusCheckBox as it is, then "=" with FirstBonusCheckBox
                        // ticked. When FirstBonusCheckBox is hidden, only the "-" pass runs.
                        int intTopForFinds = 2;
                        // With FirstBonusCheckBox hidden, intTopForFinds is 1, so the mode loop
                        // runs only index 0 ("-").
                        if (!(this.FirstBonusCheckBox.Visible))
                        {
                            intTopForFinds = 1;
                        }

                        for (int intModeCounter = 0; intModeCounter <= (intTopForFinds - 1); intModeCounter++)
                        {
                            string strMode = "-";
                            if (intModeCounter == 1)
                            {
                                strMode = "=";
                                // Ticking FirstBonusCheckBox changes which list the loop below walks through: ExtraMatchList
                                // when ticked, FirstTaskList otherwise.
                                this.FirstBonusCheckBox.Checked = true;
                                // RefreshPanelLayout runs straight after the checkbox is ticked,
                                // so the layout matches the new list before that list is walked.
                                this.RefreshPanelLayout();
                            }

                            // A visible, ticked FirstBonusCheckBox selects ExtraMatchList. A
                            // hidden box always selects FirstTaskList, whatever its Checked value.
                            ListBox lb;
                            if (((this.FirstBonusCheckBox.Visible)))
                            {
                                if ((this.FirstBonusCheckBox.Checked))
                                {
                                    lb = this.ExtraMatchList;
                                }
                                else
                                {
                                    lb = this.FirstTaskList;
                                }
                            }
                            else
                            {
                                lb = this.FirstTaskList;
                            }

                            for (int intActionCounter = 0; intActionCounter <= (lb.Items.Count - 1); intActionCounter++)
                            {
                                try
                                {
                                    // Any exception for one item, from the selection, the find or
                                    // the Word calls, drops that item's row, and the loop goes on
                                    // to the next item.
                                    lb.SelectedIndex = intActionCounter;
                                    // The selection is read before and after pressing FindButton, so each
                                    // row shows what the find moved the selection from and to.
                                    string strBeforeFind = this.wordApp.Selection.Text;
                                    // When FindButton is disabled, the row is still written, with
                                    // both readings taken one after the other.
                                    if ((this.FindButton.Enabled))
                                    {
                                        this.HandleButtonClick(this.FindButton, e);
                                    }

                                    string strAfterFind = this.wordApp.Selection.Text;
                                    // Each row has six fields separated by ",,", for example
                                    // "a.docx,,3,,-,,0,,before,,after" followed by CRLF.
                                    string strResult = this.docTesting.Name + ",," + this.FunctionChooser + ",," + strMode + ",," + this.PointInFunctionOnScreen + ",," + strBeforeFind + ",," + strAfterFind + "\r\n";
                                    this.lastErrorMessage += strResult;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        // RefreshPositionDisplay runs only while FunctionChooser is still below
                        // 33. Refresh repaints on every pass.
                        if (this.FunctionChooser < 33)
                        {
                            this.RefreshPositionDisplay();
                        }

                        this.Refresh();
                    }
                }
            }
            else
            {
                this.docTesting = this.wordApp.ActiveDocument;
            }
        }

        /// <summary>
        /// Writes one row per expected paragraph type, pairing each index with the gathered
        /// paragraph text. The test for arrCountResults only decides whether rows are written or
        /// docTesting is bound to the active document. Any exception inside drops all of this
        /// document's paragraph rows.
        /// </summary>
        private void CheckPara(EventArgs e)
        {
            this.FunctionChooser = 0;
            this.IsRunningAll = false;
            this.SetVisibilityOfControls();

            if (!(this.arrCountResults == null))
            {
                try
                {
                    System.Text.StringBuilder sbParaRows = new StringBuilder();
                    // Index 0 is never reported, and rows need j within both arrays. With upper
                    // bounds 5 for the types and 3 for the strings, rows 1 to 3 are written.
                    for (int j = 1; j <= this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0); j++)
                    {
                        if ((j <= this.gatherInfo.arrParagraphStrings.GetUpperBound(0)))
                        {
                            if (this.gatherInfo.arrParagraphStrings[j] == null)
                            {
                                // A null text is stored back as an empty string, so gatherInfo is
                                // changed as well as read.
                                this.gatherInfo.arrParagraphStrings[j] = string.Empty;
                            }
                            else
                            {
                                // Only texts containing "<Range" or "Section Break" go through
                                // TextAdjuster, and the cleaned text replaces the entry in
                                // gatherInfo.
                                if ((this.gatherInfo.arrParagraphStrings[j].IndexOf("<Range") > -1 || this.gatherInfo.arrParagraphStrings[j].IndexOf("Section Break") > -1))
                                {
                                    TextAdjuster ta = new TextAdjuster(this.gatherInfo.arrParagraphStrings[j]);
                                    this.gatherInfo.arrParagraphStrings[j] = ta.CleanUpParaText();
                                }
                            }

                            // Each row is name,,index,,type,,text and ends with CRLF.
                            // Convert.ToString of a string returns the same text.
                            sbParaRows.Append(
                                Convert.ToString(
                                    this.docTesting.Name + ",," + j + ",," + this.gatherInfo.arrExpectedParaTypes[j] + ",," + this.gatherInfo.arrParagraphStrings[j] + "\r\n"));
                        }
                    }

                    // All rows are appended at once here. If an exception is thrown partway, none
                    // of this document's paragraph rows reach lastErrorMessage.
                    this.lastErrorMessage += sbParaRows.ToString();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                this.docTesting = this.wordApp.ActiveDocument;
            }
        }

        /// <summary>
        /// Runs the selected check over every file in the folder list. A COMException on one file
        /// is logged at Info level, and the run goes on to the next file. Any other exception, such
        /// as a folder that does not exist, reaches the outer catch and ends the whole run.
        /// </summary>
        private void repeatFirstBelt_Click(object sender, EventArgs e)
        {
            string strTempDirectory = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // Sets appDataFolder before strFullFilePath runs, so appDataFolder is already set if that call throws.
            this.appDataFolder = Path.Combine(strTempDirectory, "PerfectItDev");

            try
            {
                string strHistoryPath = this.strFullFilePath();
                // With no folders set, for example after the settings dialog was cancelled,
                // nothing is opened and no history file is written.
                if (!(string.IsNullOrEmpty(this.folderList)))
                {
                    // Lists using only LF are turned into CR-separated ones so that one Split
                    // works. For example, "C:\a\nC:\b" becomes two entries.
                    if ((this.folderList.IndexOf("\r") == -1))
                    {
                        this.folderList = this.folderList.Replace("\n", "\r");
                    }

                    if ((this.paneState == PaneState.CC))
                    {
                        // In consistency mode, lastErrorMessage is replaced with the header row before any
                        // folder is read.
                        this.lastErrorMessage = "Timestamp,,Function,,Style Name,,Find,,Replace,,Before After,,Loc1,,Loc2";
                    }

                    // Empty entries, such as those left by consecutive separators, are skipped
                    // below.
                    string[] astrFoldersList = this.folderList.Split('\r');
                    for (int i = 0; i <= astrFoldersList.GetUpperBound(0); i++)
                    {
                        if (!(string.IsNullOrEmpty(astrFoldersList[i])))
                        {
                            // Directory.GetFiles with no pattern returns the files directly in
                            // that folder and not in its subfolders.
                            string[] astrFilesList = Directory.GetFiles(astrFoldersList[i]);
                            for (int j = 0; j <= astrFilesList.GetUpperBound(0); j++)
                            {
                                // The test is on the full path, so a folder whose name contains
                                // "Memory Benchmark" has all of its files skipped.
                                if ((astrFilesList[j].IndexOf("Memory Benchmark") == -1))
                                {
                                    try
                                    {
                                        object oFileName = astrFilesList[j];
                                        object oMissing = System.Reflection.Missing.Value;
                                        object oFalse = System.Reflection.Missing.Value;
                                        object oTrue = System.Reflection.Missing.Value;
                                        object oReadOnly = System.Reflection.Missing.Value;
                                        object oPasswordDocument = System.Reflection.Missing.Value;
                                        object oPasswordTemplate = System.Reflection.Missing.Value;
                                        object oRevert = System.Reflection.Missing.Value;
                                        object oFormat = System.Reflection.Missing.Value;
                                        object oMSKBEncoding = System.Reflection.Missing.Value;
                                        object oVisible = System.Reflection.Missing.Value;
                                        object oOpenConflict = System.Reflection.Missing.Value;
                                        object oOpenXML = System.Reflection.Missing.Value;
                                        // Every optional argument passed is Missing.Value,
                                        // whatever its variable is called, so Word applies its own
                                        // defaults to each.
                                        this.wordApp.Documents.Open(ref oFileName, ref oMissing, ref oFalse, ref oFalse, ref oFalse, ref oFalse, ref oFormat, ref oFormat, ref oFormat, ref oRevert, ref oFormat, ref oOpenConflict);
                                        this.wordApp.Activate();
                                        // The opened file is the one Start checks and the one closed below.
                                        this.docTesting = this.wordApp.ActiveDocument;
                                        // Each document's entry starts with its path and ",,". A
                                        // pane state other than HY, DE or CC adds only "end,,"
                                        // after it.
                                        this.lastErrorMessage = this.lastErrorMessage + astrFilesList[j] + ",,";
                                        // Exactly one check runs per document: HY runs
                                        // DoStyleTest, DE runs DoMultipleTest, and CC adds
                                        // "Consistency,," and then runs CheckPara.
                                        if ((this.paneState == PaneState.HY))
                                        {
                                            this.DoStyleTest();
                                        }
                                        else if ((this.paneState == PaneState.DE))
                                        {
                                            this.DoMultipleTest(e);
                                        }
                                        else if ((this.paneState == PaneState.CC))
                                        {
                                            this.lastErrorMessage += "Consistency,,";
                                            this.CheckPara(e);
                                        }

                                        if (this.paneState != PaneState.CC)
                                        {
                                            this.lastErrorMessage += "end,,";
                                        }

                                        // The file is rewritten with the whole of lastErrorMessage after each
                                        // document. It always holds every result so far, so a
                                        // failure later keeps the documents already done.
                                        using (var sw = new StreamWriter(strHistoryPath))
                                        {
                                            sw.WriteLine(this.lastErrorMessage);
                                            sw.Close();
                                        }

                                        // Documents are closed without saving, so edits made by
                                        // the checks are discarded. If a COMException is thrown
                                        // earlier in this try, Close is skipped.
                                        object oSaveChanges = Word.WdSaveOptions.wdDoNotSaveChanges;
                                        object missing = System.Reflection.Missing.Value;
                                        object originalFormat = System.Reflection.Missing.Value;

                                        this.docTesting.Close(ref oSaveChanges, ref missing, ref originalFormat);
                                    }
                                    catch (System.Runtime.InteropServices.COMException comErr)
                                    {
                                        this.logger.Log(LogSeverity.Info, "There is a problem with opening file:" + astrFilesList[j], comErr);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Hides the pane and resets it to its first screen.
        /// </summary>
        private void runIt_Click(object sender, EventArgs e)
        {
            base.Visible = false;
            this.StartOverResetTaskPane();
        }

        /// <summary>
        /// Resets FunctionChooser to 0 before MakeScreen runs, then focuses the start button.
        /// </summary>
        private void StartOverResetTaskPane()
        {
            this.FunctionChooser = 0;
            this.MakeScreen();
            this.startButton.Focus();
        }

        /// <summary>
        /// Same reset as runIt_Click, but docTesting is also cleared, so the next handler that uses
        /// it has to bind a document again.
        /// </summary>
        private void refresh_Click(object sender, EventArgs e)
        {
            base.Visible = false;
            this.StartOverResetTaskPane();
            this.docTesting = null;
        }

        /// <summary>
        /// Shows the about box with trial text unless VerifyLicense succeeds. Convert.ToString on
        /// the licence enum gives its member name, for example NONE.
        /// </summary>
        private void about_Click(object sender, EventArgs e)
        {
            // Populate registration status.
            string strPrimeName = "Trial only";
            string strKeyOwner = "Trial Version";

            if ((this.registration.VerifyLicense()))
            {
                strPrimeName = Convert.ToString(this.registration.license);
                strKeyOwner = this.registration.strName;
            }

            using (var x = new AboutForm(strKeyOwner, strPrimeName))
            {
                x.StartPosition = FormStartPosition.CenterParent;
                x.ShowDialog();
            }
        }

        /// <summary>
        /// When a selection search was active, restores the Word settings recorded in preferences,
        /// then empties the message-pane settings file and raises isClosing. Any COMException
        /// during the restore is ignored, and the file step still runs.
        /// </summary>
        private void TidyUpOnClose(object sender, EventArgs e)
        {
            if ((this.blnSelectionSearch))
            {
                try
                {
                    if (!(this.wordApp == null))
                    {
                        // Rulers and revisions are only switched back on when they started on;
                        // this code never switches them off.
                        if ((this.preferences.blnStartedWithRulers))
                        {
                            this.wordApp.ActiveWindow.DisplayRulers = true;
                        }

                        if (!(this.wordApp.Selection == null))
                        {
                            // Both find options are always reset to their recorded start values,
                            // whether or not they changed.
                            this.wordApp.Selection.Find.MatchCase = this.preferences.blnStartedSearchMatchCase;
                            this.wordApp.Selection.Find.MatchWildcards = this.preferences.blnStartedSearchMatchWild;
                            if ((this.preferences.blnStartedWithRevisions))
                            {
                                this.docTesting.ShowRevisions = true;
                            }
                        }
                    }
                }
                catch (COMException)
                {
                }
            }

            try
            {
                // The file is rewritten empty, not deleted. If appDataFolder was never set,
                // Path.Combine throws, the exception is swallowed, and isClosing is not raised.
                string strPath = Path.Combine(this.appDataFolder, "MessagePaneStyleSettings.txt");
                using (var gFile = new StreamWriter(strPath))
                {
                    gFile.Write(string.Empty);
                }

                // isClosing is set only when the pane is not being forced shut. ZoomAdjustQuickFix_Load
                // then writes StyleRestore.txt once and clears isClosing.
                if (!(this.blnMustClose))
                {
                    this.isClosing = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the advanced style dialog on the current style set. On OK it takes over the
        /// returned styles and the default style and saves preferences. In every case it takes the
        /// dialog's logger and error flag, then rebuilds the style combo.
        /// </summary>
        private void advanced_Click(object sender, EventArgs e)
        {
            bool bReadOnlyError = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The pane's own style set is made sure to exist and its read-only state is
                // refreshed before the dialog reads readOnly from it.
                this.styleDefinitions.MakeSureMyStyleExists();
                this.styleDefinitions.CheckIfReadOnly();
                using (var x = new AdvancedForm(this.styleDefinitions, this.logger, this.preferences.strDefaultStyle, this.preferences))
                {
                    x.StartPosition = FormStartPosition.CenterParent;
                    x.readOnly = this.styleDefinitions.readOnly;
                    if (x.ShowDialog() == DialogResult.OK)
                    {
                        this.styleDefinitions = x.oStyles;
                        // The returned style set is checked again, because it replaces styleDefinitions.
                        this.styleDefinitions.CheckIfReadOnly();
                        this.preferences.strDefaultStyle = x.strDefaultStyle;
                        this.preferences.WriteToFile();
                        this.styleCombo.Text = this.styleDefinitions.CurrentStyle;

                        // Only function 12 copies the bespoke flag and settings into styleResults.
                        // For other functions styleResults keeps what it had.
                        if ((this.FunctionChooser == 12))
                        {
                            this.styleResults.BespokeExists = this.styleDefinitions.BespokeExists(this.FunctionChooser);
                            // If arrSettings is null, styleResults keeps its previous settings.
                            if (!(this.styleDefinitions.arrSettings == null))
                            {
                                this.styleResults.arrSettings = this.styleDefinitions.arrSettings;
                            }
                        }
                    }

                    // The cursor is reset here and in the catch, so it is not left as a wait
                    // cursor either way.
                    Cursor.Current = Cursors.Default;
                    this.logger = x.logger;
                    bReadOnlyError = x.blnHitError;
                }

                // Rebuilding with false reads the tables from styleDefinitions and writes the list
                // back to preferences.
                this.SetupStyleSheet(false);
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
                Cursor.Current = Cursors.Default;
            }

            // The read-only error is shown only after the dialog is disposed. Declining to
            // continue sets blnMustClose, which stops TidyUpOnClose from setting isClosing.
            if ((bReadOnlyError))
            {
                if (!(this.ShowErrorFormAndContinue(this.logger.ToString(), true)))
                {
                    this.blnMustClose = true;
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Cancel behaves like the select-tests action and forwards the same sender and arguments.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.OnSelectTestsClicked(sender, e);
        }

        /// <summary>
        /// Fills the style combo. With blnLoad the names come from the '|'-separated list in
        /// preferences. Otherwise they come from styleDefinitions, a PerfectItDev style set is made
        /// sure to exist, and the resulting list is saved back to preferences.
        /// </summary>
        private void SetupStyleSheet(bool blnLoad)
        {
            string[] arrTables;
            if ((blnLoad))
            {
                arrTables = this.preferences.strListOfStyles.Split('|');
                // A null or empty default selects PerfectItDev. A default of only spaces leaves
                // CurrentStyle unchanged.
                if (!string.IsNullOrEmpty(this.preferences.strDefaultStyle))
                {
                    if (!string.IsNullOrEmpty(this.preferences.strDefaultStyle.Trim()))
                    {
                        this.styleDefinitions.CurrentStyle = this.preferences.strDefaultStyle;
                    }
                }
                else
                {
                    this.styleDefinitions.CurrentStyle = "PerfectItDev";
                }
            }
            else
            {
                arrTables = this.styleDefinitions.GetTables(string.Empty);

                bool bThereIsAPerfectITDevStyle = false;

                if ((arrTables != null))
                {
                    for (int i = 0; i <= arrTables.GetUpperBound(0); i++)
                    {
                        if (arrTables[i] == "PerfectItDev")
                        {
                            bThereIsAPerfectITDevStyle = true;
                        }
                    }

                    if ((!bThereIsAPerfectITDevStyle))
                    {
                        // The loop does not stop at the first gap: every null or empty slot
                        // becomes PerfectItDev, and Create runs once for each such slot.
                        for (int i = 0; i <= arrTables.GetUpperBound(0); i++)
                        {
                            if (string.IsNullOrEmpty(arrTables[i]))
                            {
                                this.styleDefinitions.DatabaseDo(Definitions.DataBaseAction.Create, "PerfectItDev", string.Empty);
                                arrTables[i] = "PerfectItDev";
                                bThereIsAPerfectITDevStyle = true;
                            }
                        }
                    }

                    // With no gap to fill, the array grows by one and PerfectItDev goes last. For
                    // example, {"A","B"} becomes {"A","B","PerfectItDev"}. Create is not called on
                    // this path.
                    if ((!bThereIsAPerfectITDevStyle))
                    {
                        string[] arrNewTables = new string[arrTables.GetUpperBound(0) + 2];
                        for (int i = 0; i <= arrTables.GetUpperBound(0); i++)
                        {
                            if ((!string.IsNullOrEmpty(arrTables[i])))
                            {
                                arrNewTables[i] = string.Copy(arrTables[i]);
                            }
                        }

                        arrNewTables[arrNewTables.GetUpperBound(0)] = "PerfectItDev";
                        bThereIsAPerfectITDevStyle = true;
                        arrTables = new string[arrNewTables.GetUpperBound(0) + 1];
                        for (int i = 0; i <= arrNewTables.GetUpperBound(0); i++)
                        {
                            if ((!string.IsNullOrEmpty(arrNewTables[i])))
                            {
                                arrTables[i] = string.Copy(arrNewTables[i]);
                            }
                        }
                    }
                }

                // Only reached when GetTables returned null. The style set is created and becomes
                // the only entry.
                if ((!bThereIsAPerfectITDevStyle))
                {
                    this.styleDefinitions.DatabaseDo(Definitions.DataBaseAction.Create, "PerfectItDev", string.Empty);
                    arrTables = new string[1];
                    arrTables[0] = "PerfectItDev";
                }

                // The names are joined with '|' and the last separator is cut, so
                // {"A","PerfectItDev"} is saved as "A|PerfectItDev".
                string strKnownStyles = string.Empty;
                for (int i = 0; i <= arrTables.GetUpperBound(0); i++)
                {
                    strKnownStyles = strKnownStyles + arrTables[i] + "|";
                }

                strKnownStyles = strKnownStyles.Substring(0, strKnownStyles.Length - 1);

                this.preferences.strListOfStyles = strKnownStyles;
                this.preferences.WriteToFile();
            }

            // Empty names are left out of the combo. If CurrentStyle is not among the names, the
            // combo shows PerfectItDev, while CurrentStyle itself is not changed here.
            this.styleCombo.Items.Clear();
            bool blnIPutTheStyleThere = false;
            for (int i = 0; i <= arrTables.GetUpperBound(0); i++)
            {
                if ((!string.IsNullOrEmpty(arrTables[i])))
                {
                    this.styleCombo.Items.Add(arrTables[i]);
                    if ((this.styleDefinitions.CurrentStyle == arrTables[i]))
                    {
                        blnIPutTheStyleThere = true;
                    }
                }
            }

            if ((blnIPutTheStyleThere))
            {
                this.styleCombo.Text = this.styleDefinitions.CurrentStyle;
            }
            else
            {
                this.styleCombo.Text = "PerfectItDev";
            }
        }

        /// <summary>
        /// Copies the combo text back into CurrentStyle, even when that text does not match a known
        /// style set.
        /// </summary>
        private void Callback_SelectedPageChange(object sender, EventArgs e)
        {
            this.styleDefinitions.CurrentStyle = this.styleCombo.Text;
        }

        /// <summary>
        /// Finds the compiled help file next to the running assembly and opens topic 3.htm. The
        /// CodeBase URI path is unescaped so that folders whose names contain spaces resolve.
        /// </summary>
        private void Help_Click(object sender, EventArgs e)
        {
            try
            {
                string path = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
                string helpFile = Path.Combine(path, "IxvoTro.chm");

                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, "3.htm");
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Same lookup as Help_Click, but opens topic 4.htm.
        /// </summary>
        private void Instructions_Click(object sender, EventArgs e)
        {
            try
            {
                string path = Path.GetDirectoryName(Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
                string helpFile = Path.Combine(path, "IxvoTro.chm");

                Help.ShowHelp(this, helpFile, HelpNavigator.TopicId, "4.htm");
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Both link labels go through the one-argument overload, so they open the same location.
        /// </summary>
        private void perfectItLinkLabel_LinkClicked(object sender, EventArgs e)
        {
            this.perfectItLinkLabel_LinkClicked(sender);
        }

        private void contactUsLinkLabel_LinkClicked(object sender, EventArgs e)
        {
            this.perfectItLinkLabel_LinkClicked(sender);
        }

        /// <summary>
        /// Process.Start on a web address hands it to the shell's default handler. Only a
        /// Win32Exception with this particular error code shows its message; other Win32Exceptions
        /// are ignored, and any other exception goes to HandleError.
        /// </summary>
        private void perfectItLinkLabel_LinkClicked(object sender)
        {
            string strLocation = "http://www.homepage.example";

            try
            {
                Process.Start(strLocation);
            }
            catch (Win32Exception err)
            {
                if (err.ErrorCode == -2147467259)
                {
                    this.ShowMessage(err.Message, string.Empty, false);
                }
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        /// <summary>
        /// Shows context help for the clicked control, and any failure goes to HandleError.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowContextHelp(sender);
            }
            catch (Exception err)
            {
                this.HandleError(err, sender, true);
            }
        }

        private void cantDisplayStyle_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the pane loads. If TidyUpOnClose raised isClosing, it writes the test
        /// document's name to StyleRestore.txt once, then clears the flag and adjusts the pane to
        /// the Word window. Exceptions are caught into the local err and neither rethrown nor
        /// logged.
        /// </summary>
        private void ZoomAdjustQuickFix_Load(object sender, EventArgs e)
        {
            string strRestorePath;
            System.IO.StreamWriter sw;
            Exception err;

            try
            {
                if ((this.isClosing))
                {
                    strRestorePath = Path.Combine(this.appDataFolder, "StyleRestore.txt");
                    try
                    {
                        // A null docTesting or a missing appDataFolder throws here. The inner
                        // catch takes it, and the pane setup below still runs.
                        using (sw = new StreamWriter(strRestorePath))
                        {
                            sw.Write(this.docTesting.Name);
                        }
                    }
                    catch (Exception berr)
                    {
                        // A failed write is kept in err and not rethrown. isClosing is cleared below
                        // either way.
                        err = berr;
                    }
                }

                this.isClosing = false;
                this.wordApp = base.WordAppObj as Word.Application;

                // Window checks need both a pane item and at least one open Word window. Without
                // them, only ResetScreenLayout runs.
                if ((base.Item) != null)
                {
                    if ((this.wordApp.Windows.Count > 0))
                    {
                        // At this position the window's usable height is recorded in
                        // originalHeight. At any other position a usable height below 100 changes
                        // the pane's region state instead.
                        if (base.Item.Position == (ADXWordTaskPanePosition)6)
                        {
                            this.originalHeight = this.wordApp.ActiveWindow.UsableHeight;
                        }
                        else
                        {
                            if ((this.wordApp.ActiveWindow.UsableHeight < 100))
                            {
                                base.RegionState = (ADXRegionState)3;
                            }
                        }
                    }
                }

                this.ResetScreenLayout();
            }
            catch (Exception er)
            {
                err = er;
            }
        }

        private void harness_SizeChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Passes the Word application and this pane to the add-in module's shared handler before
        /// the pane is shown; any exception from it is swallowed, so none leaves this handler.
        /// </summary>
        private void Callback_ADXBeforeTaskPaneShow(object AdxSender, AddinExpress.WD.ADXBeforeTaskPaneShowEventArgs AdxEventArgs)
        {
            try
            {
                AddinModule.CommonProcessADXBeforeTaskPaneShow(base.WordAppObj as Word._Application, this);
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Rebinds wordApp and docTesting to the active document and returns its name. It returns
        /// an empty string when there is no Word application or when a COM or null-reference
        /// exception is thrown.
        /// </summary>
        public string DocName()
        {
            string strDocName = string.Empty;
            this.wordApp = base.WordAppObj as Word.Application;

            try
            {
                if (!(this.wordApp == null))
                {
                    // docTesting is replaced here as a side effect, so later checks work on
                    // whichever document is active when the name is read.
                    this.docTesting = this.wordApp.ActiveDocument;
                    strDocName = this.docTesting.Name;
                }
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
            catch (System.NullReferenceException)
            {
            }

            return strDocName;
        }

        /// <summary>
        /// Returns the pane itself as the Word task pane.
        /// </summary>
        public ADXWordTaskPane TaskPane()
        {
            return this;
        }

        private void HarnessCasesChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The bubble-help setting is saved to file at once, on every click.
        /// </summary>
        private void ToggleBubbleHelp_Click(object sender, EventArgs e)
        {
            this.preferences.blnBubbleHelp = this.bubbleHelpCheck.Checked;
            this.preferences.WriteToFile();
        }

        #endregion PerfectIt ribbon stuff, form startup and terminate etc

        /// <summary>
        /// Test to see that a fail test paragraph has flagged up - used for PerfectItStyles wordharness only
        /// </summary>
        /// <returns>False when the checked function finds none of the expected paragraph types; otherwise true.</returns>
        private bool FinaliseStyleMatch()
        {
            // Scans the expected paragraph types from index 0. Finding any type in the function's
            // set breaks out and keeps true, and reaching the last index without one gives false.
            // Function 21 (22 to 24 when running all) uses {6,31,7,41,34,35}; 25 (26) uses
            // {16,33,31,12,41,32,9}; 27 (29, 30) adds 30 and 8 to that set. Other functions return
            // true. For example, under 21, {1,2,7} gives true and {1,2,3} gives false.
            bool result = true;

            // With IsRunningAll set, functions 22 to 24 are checked the same way as 21.
            if ((FunctionChooser == 21
                 || (this.IsRunningAll && (FunctionChooser == 22 || FunctionChooser == 23 || FunctionChooser == 24))))
            {
                for (int i = 0; i <= this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0); i++)
                {
                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 6))
                    {
                        break;
                    }

                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 31))
                    {
                        break;
                    }

                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 7))
                    {
                        break;
                    }

                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 41))
                    {
                        break;
                    }

                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 34))
                    {
                        break;
                    }

                    if ((this.gatherInfo.arrExpectedParaTypes[i] == 35))
                    {
                        break;
                    }

                    // The last-index test comes after the type tests, so a matching type in the
                    // last slot still breaks first and keeps true. An empty array never enters the
                    // loop and also returns true.
                    if ((i == this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0)))
                    {
                        result = false;
                    }
                }
            }
            else
            {
                if ((this.FunctionChooser == 25 || (this.IsRunningAll && this.FunctionChooser == 26)))
                {
                    for (int i = 0; i <= this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0); i++)
                    {
                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 16))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 33))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 31))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 12))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 41))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 32))
                        {
                            break;
                        }

                        if ((this.gatherInfo.arrExpectedParaTypes[i] == 9))
                        {
                            break;
                        }

                        if ((i == this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0)))
                        {
                            result = false;
                        }
                    }
                }
                else
                {
                    if ((this.FunctionChooser == 27 || (this.IsRunningAll && (this.FunctionChooser == 29 || this.FunctionChooser == 30))))
                    {
                        for (int i = 0; i <= this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0); i++)
                        {
                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 16))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 33))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 31))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 12))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 41))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 32))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 9))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 30))
                            {
                                break;
                            }

                            if ((this.gatherInfo.arrExpectedParaTypes[i] == 8))
                            {
                                break;
                            }

                            if ((i == this.gatherInfo.arrExpectedParaTypes.GetUpperBound(0)))
                            {
                                result = false;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Popup a messagebox and wait for a response.
        /// </summary>
        /// <param name="strMsg">
        /// The message you wish to display on messagebox.
        /// </param>
        /// <param name="strType">
        /// string content displayed on button.
        /// </param>
        /// <param name="blnWarningOnly"> warning
        /// True - No as an answer or hit ok only.
        /// False - ok and cancel answers.
        /// </param>
        private DialogResult ShowMessage(string strMsg, string strType, bool blnWarningOnly)
        {
            // Shows the message box modally over the pane and returns the result it closed with;
            // the braces after the constructor are a plain block, not a using.
            Msgbox frmUserMsg = new Msgbox(strMsg, strType, blnWarningOnly);
            {
                frmUserMsg.StartPosition = FormStartPosition.CenterParent;
                frmUserMsg.ShowDialog();
            }

            return frmUserMsg.DialogResult;
        }
    }
}
