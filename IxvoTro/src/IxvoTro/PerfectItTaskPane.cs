/*
 * Builds the Word task pane that drives the document checks. The constructor prepares the per-user
 * settings folder and log file, works out the license and trial state, copies and upgrades the
 * style database when needed, loads the test preferences and adds one Tests menu item per
 * available test. Clicking one of those items resets the per-test state, redraws the pane and runs
 * that test. CollectTestResults then totals the current test's counts into expectedCounts and
 * actualCounts. Every failure goes through HandleError and ShowErrorFormAndContinue, which flush
 * the in-memory logger to the log file, reread and tidy it, and report it with the details from
 * ErrorInfo.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using AddinExpress.WD;
using Microsoft.Office.Core;
using System.Reflection;
using AddinExpress.MSO;
using ProgressODoom;
using BitFactory.Logging;
using TorvoTor.PerfectIt.Styles;
using TorvoTor.PerfectIt.Tests;
using TorvoTor.Licensing;
using NetSpell.SpellChecker;
using Word = Microsoft.Office.Interop.Word;

namespace IxvoTro
{
    public partial class PerfectItTaskPane : AddinExpress.WD.ADXWordTaskPane, ITaskPaneContent
    {
        #region ADD-IN EXPRESS STUFF

        /// <summary>
        /// Designer container for components that need disposing; it stays null when the designer
        /// added none, so Dispose checks for that before using it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container only on an explicit dispose (disposing true); the base
        /// call runs on both paths so the pane's own resources are still released.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }
        private AddinExpress.ToolbarControls.ADXWordControlAdapter wordAdapter;
        private System.Windows.Forms.Label hintLabel;
        private System.Windows.Forms.Button NoButton;
        private System.Windows.Forms.RadioButton FirstModeRadio;
        private System.Windows.Forms.RadioButton SecondModeRadio;
        private System.Windows.Forms.Button BackButton;
        private System.Windows.Forms.Button FindButton;
        private System.Windows.Forms.Button UndoButton;
        private System.Windows.Forms.Button SelectAllButton;
        private System.Windows.Forms.GroupBox InstructionGroup;
        private System.Windows.Forms.Label OptionDescriptionLabel;
        private System.Windows.Forms.GroupBox StatusGroupBox;
        private System.Windows.Forms.Label DescriptionLabel;
        private System.Windows.Forms.Button NextTestButton;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formatMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spellingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allTestsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuSelectText;
        private System.Windows.Forms.ToolStripMenuItem loadMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutMenuItem;
        private System.Windows.Forms.ToolStripMenuItem supportMenuItem;
        private System.Windows.Forms.Label CountLabel;
        private System.Windows.Forms.TrackBar PositionTrackBar;
        private System.Windows.Forms.ListBox FirstTaskList;
        private System.Windows.Forms.ListBox ReverseMatchList;
        private System.Windows.Forms.GroupBox DescriptionGroupBox;
        private System.Windows.Forms.Label DescriptionLabel2;
        private System.Windows.Forms.GroupBox filterGroup;
        private System.Windows.Forms.Label filterLabel;
        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.CheckBox FirstBonusCheckBox;
        private System.Windows.Forms.ListBox ExtraMatchList;
        private System.Windows.Forms.ListBox ExtraReverseMatchList;
        private System.Windows.Forms.CheckBox SecondBonusCheckBox;
        private System.Windows.Forms.ListBox AdditionalTaskList;
        private System.Windows.Forms.Button GoButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Label countLabel;
        private System.Windows.Forms.Button RetryButton;
        private System.Windows.Forms.Button StopButton;
        private System.Windows.Forms.Button HelpButton;
        private System.Windows.Forms.ToolStripMenuItem helpTopicMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenseMenuItem;
        private System.Windows.Forms.ToolStripMenuItem contactMenuItem;
        private System.Windows.Forms.ToolStripMenuItem upgradeMenuItem;
        private System.Windows.Forms.GroupBox licenseGroup;
        private System.Windows.Forms.Label licenseLabel;
        private System.Windows.Forms.Button activateButton;
        private System.Windows.Forms.Button trialButton;
        private System.Windows.Forms.GroupBox progressGroup;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.CheckBox bubbleHelpCheck;
        private System.Windows.Forms.Label styleLabel;
        private System.Windows.Forms.ComboBox styleCombo;
        private System.Windows.Forms.Button editStylesButton;
        private System.Windows.Forms.Label lblReplacement;
        /// <summary>
        /// Custom progress bar; the three painter fields below supply its border, fill and gloss
        /// drawing.
        /// </summary>
        private ProgressBarEx ProgressBar;
        private PlainBorderPainter borderPainter;
        private PlainProgressPainter plainProgressPainter;
        private RoundGlossPainter glossPainter;
        private Button ExitButton;
        private ToolStripMenuItem exitMenuItem;
        private TextBox summaryTextBox;
        private PictureBox KeyboardPictureBox;
        private Label KeyboardLabel;
        #endregion


        #region VARIABLES

        /// <summary>
        /// Loaded from file in the constructor; its arrTestsSelected array is the same object as
        /// this pane's arrTestsSelected, so selections made here show up in the preferences too.
        /// </summary>
        Preferences preferences;
        /// <summary>
        /// Created in the constructor only on the path where registration reports no error.
        /// </summary>
        LabelSet TaskState;
        Registration registration;
        /// <summary>
        /// True only when a stored key is found and VerifyLicense succeeds; together with
        /// isTrialExpired it decides whether the full style list is loaded.
        /// </summary>
        bool isLicensed;
        Definitions styleDefinitions;
        bool isStyleCheckRunning;
        /// <summary>
        /// Set when the current time has reached registration.trialExpires; checked only for
        /// unlicensed users.
        /// </summary>
        bool isTrialExpired;
        /// <summary>
        /// Size captured right after InitializeComponent; the constructor later overwrites
        /// originalWidth with the width computed from ExitButton.
        /// </summary>
        int originalHeight;
        int originalWidth;
        public SentenceToInvestigate[] sentences;
        public string[,] arrHyphenMatches;
        public Word.Range docRange;
        public Word.Range[,] arrMainMatches;
        public Word.Range[,] arrReverseRanges;
        public Word.Range[,] arrExtraMainMatches;
        public Word.Range[,] arrExtraReverseRanges;
        public Word.Document docTesting;
        public int[,] arrCountResults;
        /// <summary>
        /// One row per result. Column 0 is the found count and column 1 the remaining count; some
        /// tests use columns 2 to 5 to mark rows that only report finds (see CollectTestResults).
        /// </summary>
        public int[,] arrExtraCountResults;
        public int[,] arrCountResultsClassic;
        public string[,] arrStringResults;
        public bool blnSelectionSearch;
        /// <summary>
        /// Reset to -1 when any test other than 33 is picked from the Tests menu.
        /// </summary>
        public int PointInFunctionOnScreen;
        public string strPhrasesInCaps;
        /// <summary>
        /// Number of the test currently chosen; the menu handler uses it to pick the acronym reset
        /// cases, and ErrorInfo writes it into every report as the Module value.
        /// </summary>
        public int FunctionChooser;
        SectionsOfDocument documentSections;
        /// <summary>
        /// In-memory log that is flushed to the log file at each step. It is reassigned to
        /// registration.logger or currentTest.logger at times, so the object it holds can change
        /// during a run.
        /// </summary>
        MemoryLogger logger;
        FileLogger fileLogger;
        string appDataFolder;
        GatherInfo gatherInfo;
        Test currentTest;
        string acronymList;
        string secondaryInput;
        string[,] acronymMatches;

        /// <summary>
        /// Indexed by test number; a true entry means the test is selected. UpdateSummary and the
        /// Standard-license filter read and change it.
        /// </summary>
        public bool[] arrTestsSelected;

        private WaitForm waitForm;
        public string strLog;
        /// <summary>
        /// When true, CollectTestResults skips all of its work.
        /// </summary>
        bool IsRunningAll;
        /// <summary>
        /// Set only when test 33 is picked from the Tests menu.
        /// </summary>
        bool isLastTestSelected;
        bool hasValidParaTypes;
        StyleResults styleResults;
        string[,] MainMatchTexts;
        string[,] ReverseMatchTexts;
        string[,] ExtraMainTexts;
        string[,] ExtraReverseTexts;
        string[,] MainFixArray;
        string[,] ReverseFixArray;
        string[,] ExtraFixArray;
        string[,] ExtraReverseFixArray;
        string[] DescriptionTexts;
        string[,] OptionButtonTexts;
        string[,] ReverseOptionButtonTexts;
        bool[] DisplayFlags;

        MyListBoxProperties MainListState;
        MyListBoxProperties ExtraListState;
        MyListBoxProperties ReverseListState;
        MyListBoxProperties ExtraReverseListState;
        MyListBoxProperties listBoxProperties;
        int FirstPassCounter;
        int SecondPassCounter;
        public bool blnMouseDown;
        string leftFormText;
        string rightFormText;
        string bespokeDescription;
        string documentText;
        string errorText;
        int wordVersion;
        bool[] TestCompleted;
        bool isUpdatingScreen;
        Word.Application wordApp;
        int bookmarkScanState;
        public bool blnKeyBoardMode;
        bool isSaving;
        int fixedCount;
        bool hasErrors;
        int progressItemCount;
        decimal progressScale = 50;
        decimal barSpan;
        decimal progressPerItem;
        decimal progressAccumulator;
        public bool blnMustClose;
        bool isInitializing;
        /// <summary>
        /// Per test number: [n,0] total found, [n,1] total remaining, [n,2] rows counted with
        /// results. Sized for 33 test numbers (0 to 32).
        /// </summary>
        int[,] expectedCounts;
        /// <summary>
        /// Per test number: [n,0] main-list entries marked fixed, [n,1] reverse-list entries marked
        /// fixed.
        /// </summary>
        int[,] actualCounts;
        string lastErrorMessage;
        string folderList;
        PaneState paneState;
        bool isClosing;
        int lastStatus;

        #endregion
        #region INIT

        /// <summary>
        /// InitializeComponent has to run first, because every later step reads or changes controls
        /// such as ExitButton, licenseGroup and the menus.
        /// </summary>
        public PerfectItTaskPane()
        {
            //Initialize Add-in Express Word Task Pane
            InitializeComponent();

            // Every setup step is wrapped so that any exception is reported through HandleError
            // with "Instantiation" as its context.
            try
            {

                string appdata = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);

                // The settings folder is the LocalApplicationData folder combined with the
                // AppSettingsFolder setting; the log and the style database both live here.
                appDataFolder = System.IO.Path.Combine(appdata, Properties.Settings.Default.AppSettingsFolder);
                
                string logFilePath = System.IO.Path.Combine(appDataFolder, Properties.Settings.Default.AppSettingsLogFile);
                

                // The log file is managed only when MultiDoc is off. An existing file over 4000
                // bytes is emptied, a smaller one is kept so new entries are added to it, and a
                // missing one is created empty. For example, a 5000-byte log starts empty, while a
                // 3000-byte log keeps its contents.
                if (!Properties.Settings.Default.MultiDoc)
                {
                    System.IO.FileInfo existingLogFile = new System.IO.FileInfo(logFilePath);
                    if (existingLogFile.Exists)
                    {
                        long lngLogFile = existingLogFile.Length;
                        if (lngLogFile > 4000L)
                        {
                            // Opening a StreamWriter on the path overwrites the file, so writing
                            // an empty string leaves it at zero length.
                            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(logFilePath))
                            {
                                sw.Write(string.Empty);
                            }
                        }
                    }
                    else
                    {
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(logFilePath))
                        {
                            sw.Write(string.Empty);
                        }
                    }
                }

                // Saved before MakeScreen, so the original designer size is kept whatever layout
                // MakeScreen applies.
                originalHeight = this.Height;
                originalWidth = this.Width;

                this.MakeScreen();
                this.licenseGroup.Visible = false;

                logger = new MemoryLogger(5000);
                //register logger
                logger.Log(LogSeverity.Status, "Initiating Main Menu");
                // Each flush moves the entries logged so far into the log file, so early startup
                // steps are on disk even if a later step fails.
                FlushLogToFile(logger);

                registration = new Registration();
                registration.logger = logger;

                //CheckRegistration
                bool blnInRegistry = false;
                blnMustClose = false;
                if (registration.IsKeyInFile())
                    blnInRegistry = true;
                else if (registration.IsKeyInRegistry())
                    blnInRegistry = true;

                logger.Log(LogSeverity.Status, "Checking License");
                FlushLogToFile(logger);
                isLicensed = false;
                isTrialExpired = false;

                //set width after expiration warning so form doesn't need to be manually resized
                this.Width = ExitButton.Left + ExitButton.Width + 31;
                originalWidth = this.Width;
                if (blnInRegistry)
                {
                    // A verified license puts the license type and registrant name in the title,
                    // marks the pane licensed and hides the retry, stop and help buttons. The
                    // license group is shown only in MultiDoc mode.
                    if (registration.VerifyLicense())
                    {
                        this.Text = "PerfectIt " + Convert.ToString(registration.license) + " Version - Registered to " + registration.strName;
                        isLicensed = true;
                        RetryButton.Visible = false;
                        StopButton.Visible = false;
                        HelpButton.Visible = false;
                        if (Properties.Settings.Default.MultiDoc)
                            this.licenseGroup.Visible = true;
                    }

                }

                //display warning if hit error
                if (!registration.blnHitError)
                {
                    #region FIND STYLE DATABASE
                    // The folder has to exist before the style database can be copied into it.
                    if (!System.IO.Directory.Exists(appDataFolder))
                        System.IO.Directory.CreateDirectory(appDataFolder);
                    // CodeBase is a URI, and UriBuilder.Path keeps characters such as spaces
                    // percent-escaped, so the path is unescaped before the directory part is
                    // taken.
                    string runningApplicationFolder = System.IO.Path.GetDirectoryName(System.Uri.UnescapeDataString(new System.UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
                    string appFileStyleDatabase = System.IO.Path.Combine(runningApplicationFolder, Properties.Settings.Default.StyleDatabaseFileRunning);
                    string styleDatabase = System.IO.Path.Combine(appDataFolder, Properties.Settings.Default.StyleDatabaseFile);
                    bool blnCopiedStyles = false;
                    // The bundled database is copied only when the per-user copy is missing, so an
                    // existing user copy is never replaced. A fresh copy sets blnCopiedStyles,
                    // which triggers the upgrade step below.
                    if (!System.IO.File.Exists(styleDatabase))
                    {
                        logger.Log(LogSeverity.Status, "Copy Style Database");
                        FlushLogToFile(logger);
                        System.IO.File.Copy(appFileStyleDatabase, styleDatabase);
                        blnCopiedStyles = true;
                    }
                    #endregion
                    #region CHECK TO SEE IF THIS IS A TRIAL

                    bool blnIPRangeMessageShown = false;
                    // Unlicensed path: a trial is installed if needed and its expiry date is
                    // checked.
                    if (!isLicensed)
                    {
                        this.Text = "PerfectIt 3";
                        bool blnTrialInstalled_Done = registration.IsTrialInstalled();
                        if (!blnTrialInstalled_Done)
                        {
                            // A new trial is installed only when none is installed and no expiry
                            // date is known yet (trialExpires still DateTime.MinValue).
                            // blnIPRangeMessageShown records that the trial was installed in this
                            // session.
                            if (registration.trialExpires == DateTime.MinValue)
                            {
                                registration.InstallTrial(0);
                                blnTrialInstalled_Done = true;
                                blnIPRangeMessageShown = true;
                            }
                        }
                        logger.Log(LogSeverity.Status, "Trial Installed: " + blnTrialInstalled_Done + ResourceStrings.GetString(1446254150));
                        // Expired means the current time has reached the stored expiry, so a trial
                        // ends exactly at trialExpires.
                        if (DateTime.Now >= registration.trialExpires)
                        {
                            isTrialExpired = true;
                        }
                        logger.Log(LogSeverity.Status, "Trial Expires On: " + registration.trialExpires + ResourceStrings.GetString(1446254150));
                        FlushLogToFile(logger);
                        if (!registration.blnHitError)
                        {
                            // A trial installed in this session also forces the style database
                            // check and upgrade below.
                            if (blnIPRangeMessageShown)
                            {
                                blnCopiedStyles = true;
                            }
                        }
                        else
                        {
                            // When registration failed, the registration's logger takes over so
                            // its entries appear in the report. The error form is shown without a
                            // continue choice, and every top-level control is disabled.
                            logger = registration.logger;
                            ShowErrorFormAndContinue(logger.ToString(), false);
                            foreach (Control ctrlAny in this.Controls)
                            {
                                ctrlAny.Enabled = false;
                            }
                        }
                    }

                    #endregion
                    #region CHECK STYLE DATABASE - UPGRADE IT!
                    // Upgrades the style definitions only after a fresh database copy or a fresh
                    // trial install; at other startups this step is skipped.
                    if (blnCopiedStyles)
                    {
                        logger.Log(LogSeverity.Status, "Checking Styles");
                        FlushLogToFile(logger);
                        styleDefinitions = new Definitions(logger);
                        styleDefinitions.CheckDatabases = true;
                        styleDefinitions.AutoUpgradeStyles();
                    }
                    #endregion

                    if (!registration.blnHitError)
                    {
                        // From here on the registration's logger is the active log, and it is
                        // flushed so the licensing entries reach the file.
                        logger = registration.logger;
                        FlushLogToFile(logger);

                        // The upgrade menu item stays visible only for a Standard license, or for
                        // unlicensed users, who also get a different caption from the resource
                        // strings.
                        if (registration.license != Registration.LicenseType.Standard)
                        {
                            upgradeMenuItem.Visible = false;
                        }
                        if (!isLicensed)
                        {
                            upgradeMenuItem.Visible = true;
                            upgradeMenuItem.Visible = true;
                            upgradeMenuItem.Text = ResourceStrings.GetString(1446262796);
                        }
                        #region PUT IN TEST TYPES
                        // Preferences are read from file and their stored string is parsed into
                        // the selection array before that array is aliased below.
                        preferences = new Preferences();
                        preferences.ReadFromFile();
                        preferences.FillTestPrefsArrayFromString();

                        arrTestsSelected = preferences.arrTestsSelected;

                        // With a Standard license, each of tests 0 to 32 that is not available in
                        // Standard is deselected, so it cannot be run or counted.
                        if (registration.license == Registration.LicenseType.Standard)
                        {
                            for (int intNum = 0; intNum < 33; intNum++)
                            {
                                Test clsTest = new Test(intNum, 1, string.Empty);
                                if (clsTest.testAvailableInStandard() == false)
                                {
                                    arrTestsSelected[intNum] = false;
                                }
                            }
                        }

                        #endregion
                        #region SETUP OTHER VARIABLES
                        // Both count tables are rebuilt empty at each startup; CollectTestResults
                        // fills one row per test number.
                        expectedCounts = new int[33, 3];
                        actualCounts = new int[33, 2];

                        TaskState = new LabelSet();

                        TestsAvailable clsTestsAvailable = new TestsAvailable();
                        bool[] blnTestsAvailable = clsTestsAvailable.arrTestsAvailable();


                        // A new Definitions object replaces any one created for the upgrade step.
                        // It starts with the "None" style, and only licensed or expired-trial
                        // users get more.
                        styleDefinitions = new Definitions(logger);
                        styleDefinitions.CurrentStyle = "None";

                        // Licensed or expired-trial users get the full style list (refreshed with
                        // false right after a fresh trial install, with true otherwise), their
                        // saved bubble-help setting and the selection summary. Other users see
                        // only the "None" style in the combo.
                        if (isLicensed | isTrialExpired)
                        {
                            styleDefinitions.CheckDatabases = true;
                            if (Properties.Settings.Default.MultiDoc)
                                styleDefinitions.CurrentStyle = ResourceStrings.GetString(1446262885);
                            if (blnIPRangeMessageShown)
                            {
                                RefreshStyleList(false);
                            }
                            else
                            {
                                RefreshStyleList(true);
                            }
                            if (preferences.blnBubbleHelp)
                                bubbleHelpCheck.Checked = true;

                            UpdateSummary();
                        }
                        else
                        {
                            styleCombo.Items.Add(styleDefinitions.CurrentStyle);
                            styleCombo.Text = styleDefinitions.CurrentStyle;
                        }
 
                        // One Tests menu item is added per available test, except tests barred
                        // under a Standard license. The item's Name drops " and " from the test
                        // name (for example "Tables and Figures" becomes "TablesFigures"), while
                        // Text keeps the full name, which the click handler matches on.
                        for (int intNum = 0; intNum <= blnTestsAvailable.GetUpperBound(0); intNum++)
                        {
                            if (blnTestsAvailable[intNum] == true)
                            {
                                Test clsTest = new Test(intNum, 1, string.Empty);

                                bool blnVersionIsAvailable = true;

                                if (registration.license == Registration.LicenseType.Standard)
                                {
                                    if (clsTest.testAvailableInStandard() == false)
                                    {
                                        blnVersionIsAvailable = false;
                                    }
                                }
                                if (blnVersionIsAvailable == true)
                                {
                                    ToolStripMenuItem menuItemTest = new ToolStripMenuItem();
                                    string strTest = clsTest.TestName();
                                    menuItemTest.Name = strTest.Replace(" and ", string.Empty);
                                    menuItemTest.Text = strTest;
                                    testsMenuItem.DropDownItems.Add(menuItemTest);
                                    menuItemTest.Click += OnTestMenuItemClick;
                                }
                            }
                        }

                        #endregion

                    }
                }
                else
                {
                    logger = registration.logger;

                    ShowErrorFormAndContinue(logger.ToString(), false);
                    foreach (Control ctrlAny in this.Controls)
                    {
                        ctrlAny.Enabled = false;
                    }
                }


                
            }
            catch (Exception ex)
            {
                // Any setup failure is reported with "Instantiation" as its context; if the user
                // does not choose to continue, HandleError closes the pane.
                HandleError(ex, "Instantiation", false);
            }

        }
        #endregion

        #region TEST RESULTS MENU SETTING CODE

        /// <summary>
        /// Counts the tests that are available (after the Standard-license filter) and how many of
        /// them are selected. When every available test is selected, or none is available, the
        /// summary is a single resource string. Otherwise it reads selected, then a resource
        /// string, then available; for example, 20 of 28 gives "20" + text + "28".
        /// </summary>
        private void UpdateSummary()
        {
            int intAvailableCount = 0;
            int intSelectedCount = 0;
            bool blnAllSelected = true;
            TestsAvailable clsTestsAvailable = new TestsAvailable();
            bool[] blnTestsAvailable = clsTestsAvailable.arrTestsAvailable();

            for (int intNum = 0; intNum < 33; intNum++)
            {
                // A Standard license removes tests missing from that edition from the local
                // availability array, so they count neither as available nor as selected.
                if (registration.license == Registration.LicenseType.Standard)
                {
                    Test clsTest = new Test(intNum, 1, string.Empty);
                    if (clsTest.testAvailableInStandard() == false)
                    {
                        blnTestsAvailable[intNum] = false;
                    }
                }
                if (blnTestsAvailable[intNum] == true)
                {
                    intAvailableCount++;
                    if (arrTestsSelected[intNum] == true)
                    {
                        intSelectedCount++;
                    }
                    else
                    {
                        blnAllSelected = false;
                    }
                }
            }

            string strSummary = string.Empty;
            if (blnAllSelected)
            {
                strSummary = ResourceStrings.GetString(1446261933);
            }
            else
            {
                strSummary = intSelectedCount + ResourceStrings.GetString(1446261949) + intAvailableCount;
            }
            summaryTextBox.Text = strSummary;
        }

        /// <summary>
        /// Maps the clicked menu item back to a test number by comparing test names. For a
        /// ToolStripMenuItem, ToString returns its Text, which the constructor set to the test's
        /// name.
        /// </summary>
        void OnTestMenuItemClick(object sender, EventArgs e)
        {
            string strTest = sender.ToString();

            // Scans test numbers 0 to 33 and stops at the first test whose name matches the item
            // text.
            for (int intNum = 0; intNum <= 33; intNum++)
            {
                Test clsTest = new Test(intNum, 1, string.Empty);
                if (clsTest.TestName() == strTest)
                {
                    // The list state is saved before FunctionChooser changes, while the old test's
                    // lists are still on screen.
                    UpdateListState();
                    FunctionChooser = intNum;
                    switch (FunctionChooser)
                    {
                        // These test numbers rebuild their acronym data from scratch, so the list
                        // and matches are reset to an empty string and a one-cell array.
                        case 11:
                        case 12:
                        case 14:
                        case 16:
                        case 18:
                            acronymList = string.Empty;
                            acronymMatches = new string[1, 1];

                            break;
                    }
                    MakeScreen();
                    this.Refresh();
                    // Running a test from the menu also marks it selected, which changes what
                    // UpdateSummary reports.
                    arrTestsSelected[intNum] = true;

                    // Test 33 keeps its screen position and instead sets isLastTestSelected; every
                    // other test restarts at position -1.
                    if (FunctionChooser != 33)
                    {
                        PointInFunctionOnScreen = -1;
                    }
                    else
                    {
                        isLastTestSelected = true;
                    }
                    RunSelectedTest();

                    break;
                }
            }
        }

        /// <summary>
        /// Copies the on-screen list text into the current test, has the test present its results
        /// into strLog, then totals its counts into expectedCounts and actualCounts. Does nothing
        /// during a run of all tests or when no test is current.
        /// </summary>
        private void CollectTestResults()
        {
            if (!IsRunningAll && currentTest != null)
            {
                // Marks the test so that PresentResults records a log of the fixes.
                currentTest.logOfFix = true;
                if (MainListState != null)
                {
                    if (MainListState.arrListBoxCurrentText != null)
                    {
                        MultiArrayAdjuster adjuster = new MultiArrayAdjuster(MainListState.arrListBoxCurrentText);
                        currentTest.arrMainListBoxCurrentText = adjuster.Copy2DStringArray();
                    }
                }
                if (ReverseListState != null)
                {
                    if (ReverseListState.arrListBoxCurrentText != null)
                    {
                        MultiArrayAdjuster adjuster = new MultiArrayAdjuster(ReverseListState.arrListBoxCurrentText);
                        currentTest.arrReverseListBoxCurrentText = adjuster.Copy2DStringArray();
                    }
                }
                if (currentTest.arrResultsCount != null)
                {
                    // The error flag is cleared first, so only an error raised by this
                    // PresentResults call gets reported.
                    currentTest.blnHitError = false;
                    try
                    {
                        strLog += currentTest.PresentResults(1, currentTest, string.Empty);
                        if (currentTest.blnHitError)
                        {
                            string strAnyLog = ErrorInfo(ResourceStrings.GetString(1446267253));
                            // The test's own logger becomes the active log, so the report shows
                            // what the test recorded.
                            logger = currentTest.logger;
                            logger.Log(LogSeverity.Info, strAnyLog);
                            ShowErrorFormAndContinue(logger.ToString(), true);
                        }
                    }
                    catch (Exception ex)
                    {
                        string strAnyLog = ErrorInfo(ResourceStrings.GetString(1446267298));
                        logger.Log(LogSeverity.Fatal, strAnyLog, ex);
                        ShowErrorFormAndContinue(logger.ToString(), true);
                    }
                }

                // Totals are built only if at least one row has a found count above zero;
                // otherwise both count tables keep their previous values for this test.
                int intRowsWithResults = 0;
                int intTotalFound = 0;
                int intTotalRemaining = 0;
                if (arrCountResults != null)
                {
                    bool blnAnyResults = false;
                    for (int intRow = 0; intRow <= arrCountResults.GetUpperBound(0); intRow++)
                    {
                        if (arrCountResults[intRow, 0] > 0)
                        {
                            blnAnyResults = true;
                            break;
                        }
                    }
                    if (blnAnyResults)
                    {
                        for (int intRow = 0; intRow <= arrCountResults.GetUpperBound(0); intRow++)
                        {
                            // Some tests mark rows that only report finds; those rows add to the
                            // found total but never to the remaining total. Tests 3 and 7 treat
                            // every row this way, and each other listed test checks its own
                            // column.
                            bool blnFoundOnly = false;
                            switch (currentTest.TestNumber)
                            {
                                case 1:
                                case 2:
                                case 10:
                                    if (arrCountResults[intRow, 2] == 1)
                                        blnFoundOnly = true;
                                    break;
                                case 4:
                                case 9:
                                case 19:
                                    if (arrCountResults[intRow, 3] > 0)
                                        blnFoundOnly = true;
                                    break;
                                case 5:
                                    if (arrCountResults[intRow, 5] > 0)
                                        blnFoundOnly = true;
                                    break;
                                case 21:
                                case 22:
                                case 23:
                                case 24:
                                    if (arrCountResults[intRow, 4] > 0)
                                        blnFoundOnly = true;
                                    break;
                                case 3:
                                case 7:
                                    blnFoundOnly = true;
                                    break;
                            }
                            if (!blnFoundOnly)
                            {
                                intTotalFound += arrCountResults[intRow, 0];
                                intTotalRemaining += arrCountResults[intRow, 1];
                            }
                            else
                            {
                                intTotalFound += arrCountResults[intRow, 0];
                            }
                            // The test is on the running total, not on the row, so every row from
                            // the first non-zero row onward is counted. For example, found counts
                            // 0, 3, 0 give a row count of 2.
                            if (intTotalFound > 0)
                                intRowsWithResults++;
                        }
                        expectedCounts[currentTest.TestNumber, 0] = intTotalFound;
                        expectedCounts[currentTest.TestNumber, 1] = intTotalRemaining;
                        expectedCounts[currentTest.TestNumber, 2] = intRowsWithResults;

                        // Counts the list cells whose text equals either of two resource strings,
                        // once for the main list and once for the reverse list. The reverse list
                        // is read only for rows inside its bounds, because it can have fewer rows
                        // than arrCountResults.
                        int intMainFixed = 0;
                        int intReverseFixed = 0;
                        for (int intRow = 0; intRow <= arrCountResults.GetUpperBound(0); intRow++)
                        {
                            for (int intCol = 0; intCol <= currentTest.arrMainListBoxCurrentText.GetUpperBound(1); intCol++)
                            {
                                if (currentTest.arrMainListBoxCurrentText[intRow, intCol] == ResourceStrings.GetString(1446267320) | currentTest.arrMainListBoxCurrentText[intRow, intCol] == ResourceStrings.GetString(1446267268))
                                    intMainFixed++;
                            }
                            if (currentTest.arrReverseListBoxCurrentText != null && currentTest.arrReverseListBoxCurrentText.GetUpperBound(0) >= 0)
                            {
                                if (intRow <= currentTest.arrReverseListBoxCurrentText.GetUpperBound(0))
                                {
                                    for (int intCol = 0; intCol <= currentTest.arrReverseListBoxCurrentText.GetUpperBound(1); intCol++)
                                    {
                                        if (currentTest.arrReverseListBoxCurrentText[intRow, intCol] == ResourceStrings.GetString(1446267320) | currentTest.arrReverseListBoxCurrentText[intRow, intCol] == ResourceStrings.GetString(1446267268))
                                            intReverseFixed++;
                                    }
                                }
                            }
                        }
                        actualCounts[currentTest.TestNumber, 0] = intMainFixed;
                        actualCounts[currentTest.TestNumber, 1] = intReverseFixed;
                    }
                }
            }
        }

        #endregion
        #region ERROR CODE

        /// <summary>
        /// Clears the run-all flag before Exit so that work done during Exit treats the test as a
        /// single run; failures are reported with the sender as context.
        /// </summary>
        private void OnRunClicked(object sender, System.EventArgs e)
        {
            try
            {
                IsRunningAll = false;
                Exit();

            }
            catch (Exception ex)
            {
                HandleError(ex, sender, false);
            }
        }

        /// <summary>
        /// A new FileLogger is created for each flush and the memory logger's entries are
        /// transferred to it, so every call writes to the log path in the settings folder.
        /// </summary>
        private void FlushLogToFile(MemoryLogger memoryLogger)
        {
            string logFilePath = System.IO.Path.Combine(appDataFolder, Properties.Settings.Default.AppSettingsLogFile);
            FileLogger fout = new FileLogger(logFilePath);
            memoryLogger.TransferTo(fout);
        }

        /// <summary>
        /// Logs the exception with environment details from ErrorInfo. A logger is created first if
        /// none exists yet, as can happen when setup fails early. The pane is closed unless the
        /// user chose to continue.
        /// </summary>
        private void HandleError(Exception ex, object sender, bool blnShowContinue)
        {
            string strAnyLog = ErrorInfo(sender.ToString());
            if (logger == null)
                logger = new MemoryLogger(5000);
            logger.Log(LogSeverity.Fatal, strAnyLog, ex);

            bool client_chose_to_continue = ShowErrorFormAndContinue(logger.ToString(), blnShowContinue);
            if (client_chose_to_continue == false)
                this.Close();
        }
        /// <summary>
        /// Flushes the active logger, rereads the whole log file and reports it. Returns true when
        /// the user presses OK, or always when MultiDoc is on (no dialog is shown); returns false
        /// on Cancel. Any failure while reporting closes the pane and returns false.
        /// </summary>
        public bool ShowErrorFormAndContinue(string strLogText, bool blnShowContinue)
        {
            bool blnContinue = false;

            try
            {
                string logFilePath = System.IO.Path.Combine(appDataFolder, Properties.Settings.Default.AppSettingsLogFile);
                FileLogger fout = new FileLogger(logFilePath);
                logger.TransferTo(fout);
                System.IO.StreamReader lrfile = new System.IO.StreamReader(logFilePath);
                string strXML = lrfile.ReadToEnd();

                lrfile.Close();

                // When the file has content, it replaces the text passed in, so the report
                // includes everything flushed so far and not just this logger's entries.
                if (string.IsNullOrEmpty(strXML) == false)
                {
                    strLogText = string.Copy(strXML);
                }
                try
                {
                    // Environment details are added only when the text has no Word version marker
                    // yet, so they are not repeated; failures here are ignored.
                    if ((strLogText.IndexOf(" MS Word Version - ") == -1))
                    {
                        strLogText = strLogText + ErrorInfo("More Info Added By System");
                    }

                }
                catch (Exception)
                {
                }

                if (string.IsNullOrEmpty(strLogText) == false)
                {

                    // Cuts the text at the last occurrence of the constructor's first log message,
                    // so entries from earlier sessions are left out of the report.
                    int lastReportstart = strLogText.LastIndexOf("Initiating Main Menu");
                    if (lastReportstart > 0)
                    {
                        strLogText = strLogText.Substring(lastReportstart + 17, strLogText.Length - lastReportstart - 17);
                    }
                    // Rotates the text so it starts at the first version marker:
                    // "A…MODULEVERS=\"B" becomes "MODULEVERS=\"B" + separator + "A", which puts
                    // the environment details first.
                    int lastVersionstart = strLogText.IndexOf("MODULEVERS=\"");
                    if (lastVersionstart > 0)
                    {
                        string cutString_strLogText = strLogText.Substring(lastVersionstart, strLogText.Length - lastVersionstart);
                        cutString_strLogText = cutString_strLogText + ResourceStrings.GetString(1446254150) + strLogText.Substring(0, lastVersionstart);
                        strLogText = string.Copy(cutString_strLogText);
                    }

                    // Removes the placeholder version marker and five resource-string fragments,
                    // so they do not appear in the text shown to the user.
                    strLogText = strLogText.Replace(" MODULEVERS=\"1\"", string.Empty);
                    strLogText = strLogText.Replace(ResourceStrings.GetString(1446267669), string.Empty);
                    strLogText = strLogText.Replace(ResourceStrings.GetString(1446267827), string.Empty);
                    strLogText = strLogText.Replace(ResourceStrings.GetString(1446267861), string.Empty);
                    strLogText = strLogText.Replace(ResourceStrings.GetString(1446267450), string.Empty);
                    strLogText = strLogText.Replace(ResourceStrings.GetString(1446267501), string.Empty);

                }

                if (!Properties.Settings.Default.MultiDoc)
                {
                    // The dialog's OK result is the only answer that lets the caller continue; the
                    // form is disposed even if showing it throws.
                    ExceptionForm frmExceptionReport = new ExceptionForm(strLogText, blnShowContinue);
                    try
                    {
                        frmExceptionReport.StartPosition = FormStartPosition.CenterParent;
                        if (frmExceptionReport.ShowDialog() == DialogResult.OK)
                        {
                            blnContinue = true;
                        }
                        else
                        {
                            blnContinue = false;
                        }
                    }
                    finally
                    {
                        if (frmExceptionReport != null) frmExceptionReport.Dispose();
                    }
                }
                else
                {
                    blnContinue = true;
                }

                // Turns Word's screen updating back on, so the document redraws after an error if
                // it had been switched off.
                if ((wordApp != null))
                    wordApp.ScreenUpdating = true;
            }
            catch (Exception)
            {
                this.Close();
            }
            return blnContinue;
        }
        public string ErrorInfo(string senderString)
        {
            string message = string.Empty;
            try
            {
                // Get the current assembles version. 
                Assembly assembly = Assembly.GetExecutingAssembly();
                AssemblyName assemblyName = assembly.GetName();
                message = message +
                   "MODULEVERS=\"" + System.Convert.ToString(assemblyName.Version.Major) + '.' + System.Convert.ToString(assemblyName.Version.Minor) + '.' + System.Convert.ToString(assemblyName.Version.Build) + '.' + System.Convert.ToString(assemblyName.Version.Revision) + '"';

                {
                    try
                    {

                        // The Word version is added only when a Word application object is held; a
                        // failure to read it is logged and flushed instead of ending the report.
                        if (wordApp != null)
                        {
                            message += " MS Word Version - " + Convert.ToString(wordApp.Version) + '"';
                        }
                    }
                    catch (Exception exlog2)
                    {
                        logger.Log(LogSeverity.Fatal, "Trying to capture MS Word version gave Errors");
                        logger.Log(LogSeverity.Fatal, exlog2);
                        FlushLogToFile(logger);
                    }

                    try
                    {
                        message = message + " OS Version - " + System.Environment.OSVersion.Version.ToString() + ResourceStrings.GetString(1446254150);
                    }
                    catch (Exception )
                    {
                        logger.Log(LogSeverity.Fatal, "Trying to capture OS version gave Errors");
                        FlushLogToFile(logger);

                    }

                    message = message + " Module - " + System.Convert.ToString(FunctionChooser) + '"';
                    message = message + " Error_Details - " + senderString + '"';
                    // InstalledUICulture is the operating system's installed UI language, not the
                    // current thread's culture; it is written in upper case, for example "EN-US".
                    CultureInfo UI = CultureInfo.InstalledUICulture;

                    message = message + " ComputerCulture - " + UI.Name.ToUpper() + '"';

                    if (docTesting != null)
                    {
                        message = message + " DocTesting - " + docTesting.Name + '"';
                    }

                    // The style is added only when definitions exist and a style name is set, so
                    // early setup failures produce a shorter line.
                    if (styleDefinitions != null)
                    {
                        if (!string.IsNullOrEmpty(styleDefinitions.CurrentStyle))
                        {
                            message = message + " Style - " + styleDefinitions.CurrentStyle + '"';
                        }
                    }


                    message = message + " SelectionSearch - " + blnSelectionSearch + '"';
                }
            }
            catch (Exception )
            {

            }
            return message;
        }

        #endregion

        #region HELPERS
        /// <summary>
        /// Passes the amount straight to the wait form, so it may be called only while waitForm has
        /// been created.
        /// </summary>
        private void AdvanceProgress(int progress)
        {
            waitForm.AddToProgress(progress);
        }

        #endregion

    }


}
