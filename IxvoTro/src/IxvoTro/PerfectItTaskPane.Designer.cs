namespace IxvoTro
{
    public partial class PerfectItTaskPane
    {
        #region Controls of the pane

        /// <summary>
        /// Creates the pane's controls. The positions are those of a check screen with its
        /// description shown (rows under hintLabel: status, the stacked result lists, the bonus
        /// check boxes, description, choices, buttons, progress); MakeScreen hides what the current
        /// screen does not use and moves the rest. The three help buttons PreviousButton,
        /// NextTestButton and NextButton belong to the start, check and end screen, as in
        /// KeyDownMessage.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.wordAdapter = new AddinExpress.ToolbarControls.ADXWordControlAdapter();
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allTestsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSelectText = new System.Windows.Forms.ToolStripMenuItem();
            this.loadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spellingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpTopicMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contactMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.upgradeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.licenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hintLabel = new System.Windows.Forms.Label();
            this.KeyboardPictureBox = new System.Windows.Forms.PictureBox();
            this.KeyboardLabel = new System.Windows.Forms.Label();
            this.StatusGroupBox = new System.Windows.Forms.GroupBox();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.PositionTrackBar = new System.Windows.Forms.TrackBar();
            this.CountLabel = new System.Windows.Forms.Label();
            this.FirstTaskList = new System.Windows.Forms.ListBox();
            this.ReverseMatchList = new System.Windows.Forms.ListBox();
            this.ExtraMatchList = new System.Windows.Forms.ListBox();
            this.ExtraReverseMatchList = new System.Windows.Forms.ListBox();
            this.AdditionalTaskList = new System.Windows.Forms.ListBox();
            this.FirstBonusCheckBox = new System.Windows.Forms.CheckBox();
            this.SecondBonusCheckBox = new System.Windows.Forms.CheckBox();
            this.bonusPanel = new System.Windows.Forms.Panel();
            this.DescriptionGroupBox = new System.Windows.Forms.GroupBox();
            this.DescriptionLabel2 = new System.Windows.Forms.Label();
            this.InstructionGroup = new System.Windows.Forms.GroupBox();
            this.FirstModeRadio = new System.Windows.Forms.RadioButton();
            this.SecondModeRadio = new System.Windows.Forms.RadioButton();
            this.lblReplacement = new System.Windows.Forms.Label();
            this.OptionDescriptionLabel = new System.Windows.Forms.Label();
            this.FindButton = new System.Windows.Forms.Button();
            this.SelectAllButton = new System.Windows.Forms.Button();
            this.UndoButton = new System.Windows.Forms.Button();
            this.BackButton = new System.Windows.Forms.Button();
            this.NoButton = new System.Windows.Forms.Button();
            this.StopButton = new System.Windows.Forms.Button();
            this.HelpButton = new System.Windows.Forms.Button();
            this.RetryButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.NextTestButton = new System.Windows.Forms.Button();
            this.ExitButton = new System.Windows.Forms.Button();
            this.progressGroup = new System.Windows.Forms.GroupBox();
            this.progressLabel = new System.Windows.Forms.Label();
            this.ProgressBar = new ProgressODoom.ProgressBarEx();
            this.percentLabel = new System.Windows.Forms.Label();
            this.borderPainter = new ProgressODoom.PlainBorderPainter();
            this.plainProgressPainter = new ProgressODoom.PlainProgressPainter();
            this.glossPainter = new ProgressODoom.RoundGlossPainter();
            this.filterGroup = new System.Windows.Forms.GroupBox();
            this.filterLabel = new System.Windows.Forms.Label();
            this.summaryTextBox = new System.Windows.Forms.TextBox();
            this.styleLabel = new System.Windows.Forms.Label();
            this.styleCombo = new System.Windows.Forms.ComboBox();
            this.editStylesButton = new System.Windows.Forms.Button();
            this.bubbleHelpCheck = new System.Windows.Forms.CheckBox();
            this.PreviousButton = new System.Windows.Forms.Button();
            this.licenseGroup = new System.Windows.Forms.GroupBox();
            this.licenseLabel = new System.Windows.Forms.Label();
            this.activateButton = new System.Windows.Forms.Button();
            this.trialButton = new System.Windows.Forms.Button();
            this.countLabel = new System.Windows.Forms.Label();
            this.GoButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyboardPictureBox)).BeginInit();
            this.StatusGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PositionTrackBar)).BeginInit();
            this.DescriptionGroupBox.SuspendLayout();
            this.InstructionGroup.SuspendLayout();
            this.progressGroup.SuspendLayout();
            this.filterGroup.SuspendLayout();
            this.licenseGroup.SuspendLayout();
            this.SuspendLayout();
            //
            // mainMenu
            //
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.editMenuItem,
            this.viewMenuItem,
            this.toolsMenuItem,
            this.testsMenuItem,
            this.helpMenuItem});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(300, 24);
            this.mainMenu.TabIndex = 0;
            //
            // fileMenuItem
            //
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allTestsMenuItem,
            this.printMenuItem,
            this.importMenuItem,
            this.clearMenuItem});
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "File";
            //
            // allTestsMenuItem
            //
            this.allTestsMenuItem.Name = "allTestsMenuItem";
            this.allTestsMenuItem.Text = "Summary report of all checks";
            this.allTestsMenuItem.Click += new System.EventHandler(this.OnRunClicked2);
            //
            // printMenuItem
            //
            this.printMenuItem.Name = "printMenuItem";
            this.printMenuItem.Text = "Table of abbreviations";
            this.printMenuItem.Click += new System.EventHandler(this.OnTaskPaneShown);
            //
            // importMenuItem
            //
            this.importMenuItem.Name = "importMenuItem";
            this.importMenuItem.Text = "Close";
            this.importMenuItem.Click += new System.EventHandler(this.runIt_Click);
            //
            // clearMenuItem
            //
            this.clearMenuItem.Name = "clearMenuItem";
            this.clearMenuItem.Text = "Close and clear the document";
            this.clearMenuItem.Click += new System.EventHandler(this.refresh_Click);
            //
            // editMenuItem
            //
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuSelectText,
            this.loadMenuItem,
            this.exportMenuItem});
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Text = "Edit";
            //
            // menuSelectText
            //
            this.menuSelectText.Enabled = false;
            this.menuSelectText.Name = "menuSelectText";
            this.menuSelectText.Text = "Add to the style sheet";
            this.menuSelectText.Click += new System.EventHandler(this.OnAddStyleItemClick);
            //
            // loadMenuItem
            //
            this.loadMenuItem.Enabled = false;
            this.loadMenuItem.Name = "loadMenuItem";
            this.loadMenuItem.Text = "Always prefer the first form";
            this.loadMenuItem.Click += new System.EventHandler(this.OnAcceptLeftClick);
            //
            // exportMenuItem
            //
            this.exportMenuItem.Enabled = false;
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Text = "Always prefer the second form";
            this.exportMenuItem.Click += new System.EventHandler(this.OnAcceptRightClick);
            //
            // viewMenuItem
            //
            this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertMenuItem});
            this.viewMenuItem.Name = "viewMenuItem";
            this.viewMenuItem.Text = "View";
            //
            // insertMenuItem
            //
            this.insertMenuItem.Name = "insertMenuItem";
            this.insertMenuItem.Text = "Next check";
            this.insertMenuItem.Click += new System.EventHandler(this.OnNextClicked2);
            //
            // toolsMenuItem
            //
            this.toolsMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spellingMenuItem,
            this.formatMenuItem});
            this.toolsMenuItem.Name = "toolsMenuItem";
            this.toolsMenuItem.Text = "Tools";
            //
            // spellingMenuItem
            //
            this.spellingMenuItem.Name = "spellingMenuItem";
            this.spellingMenuItem.Text = "Choose checks...";
            this.spellingMenuItem.Click += new System.EventHandler(this.OnSelectTestsClicked);
            //
            // formatMenuItem
            //
            this.formatMenuItem.Name = "formatMenuItem";
            this.formatMenuItem.Text = "Options...";
            this.formatMenuItem.Click += new System.EventHandler(this.OnOptionsClick);
            //
            // testsMenuItem
            //
            this.testsMenuItem.Name = "testsMenuItem";
            this.testsMenuItem.Text = "Tests";
            //
            // helpMenuItem
            //
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpTopicMenuItem,
            this.supportMenuItem,
            this.exitMenuItem,
            this.contactMenuItem,
            this.updateMenuItem,
            this.upgradeMenuItem,
            this.licenseMenuItem,
            this.aboutMenuItem});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "Help";
            //
            // helpTopicMenuItem
            //
            this.helpTopicMenuItem.Name = "helpTopicMenuItem";
            this.helpTopicMenuItem.Text = "Help topics";
            this.helpTopicMenuItem.Click += new System.EventHandler(this.Help_Click);
            //
            // supportMenuItem
            //
            this.supportMenuItem.Name = "supportMenuItem";
            this.supportMenuItem.Text = "Instructions";
            this.supportMenuItem.Click += new System.EventHandler(this.Instructions_Click);
            //
            // exitMenuItem
            //
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "Help on closing";
            this.exitMenuItem.Click += new System.EventHandler(this.btStop_Click);
            //
            // contactMenuItem
            //
            this.contactMenuItem.Name = "contactMenuItem";
            this.contactMenuItem.Text = "Contact us";
            this.contactMenuItem.Click += new System.EventHandler(this.contactUsLinkLabel_LinkClicked);
            //
            // updateMenuItem
            //
            this.updateMenuItem.Name = "updateMenuItem";
            this.updateMenuItem.Text = "Check for updates";
            this.updateMenuItem.Click += new System.EventHandler(this.OnRefreshClick);
            //
            // upgradeMenuItem
            //
            this.upgradeMenuItem.Name = "upgradeMenuItem";
            this.upgradeMenuItem.Text = "Upgrade";
            this.upgradeMenuItem.Click += new System.EventHandler(this.perfectItLinkLabel_LinkClicked);
            //
            // licenseMenuItem
            //
            this.licenseMenuItem.Name = "licenseMenuItem";
            this.licenseMenuItem.Text = "Enter licence key...";
            this.licenseMenuItem.Click += new System.EventHandler(this.UserControl_Enter);
            //
            // aboutMenuItem
            //
            this.aboutMenuItem.Name = "aboutMenuItem";
            this.aboutMenuItem.Text = "About";
            this.aboutMenuItem.Click += new System.EventHandler(this.about_Click);
            //
            // hintLabel
            //
            this.hintLabel.AutoEllipsis = true;
            this.hintLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.hintLabel.Location = new System.Drawing.Point(8, 30);
            this.hintLabel.Name = "hintLabel";
            this.hintLabel.Size = new System.Drawing.Size(204, 18);
            this.hintLabel.TabIndex = 1;
            this.hintLabel.Text = "Proofreading";
            //
            // KeyboardPictureBox
            //
            this.KeyboardPictureBox.Location = new System.Drawing.Point(214, 30);
            this.KeyboardPictureBox.Name = "KeyboardPictureBox";
            this.KeyboardPictureBox.Size = new System.Drawing.Size(16, 16);
            this.KeyboardPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.KeyboardPictureBox.TabIndex = 2;
            this.KeyboardPictureBox.TabStop = false;
            this.KeyboardPictureBox.Visible = false;
            //
            // KeyboardLabel
            //
            this.KeyboardLabel.Location = new System.Drawing.Point(232, 30);
            this.KeyboardLabel.Name = "KeyboardLabel";
            this.KeyboardLabel.Size = new System.Drawing.Size(60, 18);
            this.KeyboardLabel.TabIndex = 3;
            this.KeyboardLabel.Text = "Keyboard";
            this.KeyboardLabel.Visible = false;
            //
            // StatusGroupBox
            //
            this.StatusGroupBox.Controls.Add(this.DescriptionLabel);
            this.StatusGroupBox.Controls.Add(this.PositionTrackBar);
            this.StatusGroupBox.Controls.Add(this.CountLabel);
            this.StatusGroupBox.Location = new System.Drawing.Point(8, 52);
            this.StatusGroupBox.Name = "StatusGroupBox";
            this.StatusGroupBox.Size = new System.Drawing.Size(284, 100);
            this.StatusGroupBox.TabIndex = 4;
            this.StatusGroupBox.TabStop = false;
            this.StatusGroupBox.Text = "Task";
            //
            // DescriptionLabel
            //
            this.DescriptionLabel.Location = new System.Drawing.Point(8, 16);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(268, 40);
            this.DescriptionLabel.TabIndex = 0;
            //
            // PositionTrackBar
            //
            this.PositionTrackBar.AutoSize = false;
            this.PositionTrackBar.Location = new System.Drawing.Point(4, 58);
            this.PositionTrackBar.Maximum = 0;
            this.PositionTrackBar.Name = "PositionTrackBar";
            this.PositionTrackBar.Size = new System.Drawing.Size(204, 36);
            this.PositionTrackBar.TabIndex = 1;
            this.PositionTrackBar.Scroll += new System.EventHandler(this.OnScrollStarted);
            this.PositionTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseReleased);
            //
            // CountLabel
            //
            this.CountLabel.Location = new System.Drawing.Point(212, 66);
            this.CountLabel.Name = "CountLabel";
            this.CountLabel.Size = new System.Drawing.Size(64, 18);
            this.CountLabel.TabIndex = 2;
            this.CountLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // FirstTaskList (the four result lists lie on one another; the one in front is shown)
            //
            this.FirstTaskList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.FirstTaskList.IntegralHeight = false;
            this.FirstTaskList.ItemHeight = 18;
            this.FirstTaskList.Location = new System.Drawing.Point(8, 158);
            this.FirstTaskList.Name = "FirstTaskList";
            this.FirstTaskList.Size = new System.Drawing.Size(284, 148);
            this.FirstTaskList.TabIndex = 5;
            this.FirstTaskList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnFirstListDrawItem);
            this.FirstTaskList.SelectedIndexChanged += new System.EventHandler(this.OnMainListSelected);
            //
            // ReverseMatchList
            //
            this.ReverseMatchList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ReverseMatchList.IntegralHeight = false;
            this.ReverseMatchList.ItemHeight = 18;
            this.ReverseMatchList.Location = new System.Drawing.Point(8, 158);
            this.ReverseMatchList.Name = "ReverseMatchList";
            this.ReverseMatchList.Size = new System.Drawing.Size(284, 148);
            this.ReverseMatchList.TabIndex = 6;
            this.ReverseMatchList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnSecondListDrawItem);
            this.ReverseMatchList.SelectedIndexChanged += new System.EventHandler(this.OnReverseListSelected);
            //
            // ExtraMatchList
            //
            this.ExtraMatchList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ExtraMatchList.IntegralHeight = false;
            this.ExtraMatchList.ItemHeight = 18;
            this.ExtraMatchList.Location = new System.Drawing.Point(8, 158);
            this.ExtraMatchList.Name = "ExtraMatchList";
            this.ExtraMatchList.Size = new System.Drawing.Size(284, 148);
            this.ExtraMatchList.TabIndex = 7;
            this.ExtraMatchList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnFirstBonusDrawItem);
            this.ExtraMatchList.SelectedIndexChanged += new System.EventHandler(this.OnExtraMainListSelected);
            //
            // ExtraReverseMatchList
            //
            this.ExtraReverseMatchList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ExtraReverseMatchList.IntegralHeight = false;
            this.ExtraReverseMatchList.ItemHeight = 18;
            this.ExtraReverseMatchList.Location = new System.Drawing.Point(8, 158);
            this.ExtraReverseMatchList.Name = "ExtraReverseMatchList";
            this.ExtraReverseMatchList.Size = new System.Drawing.Size(284, 148);
            this.ExtraReverseMatchList.TabIndex = 8;
            this.ExtraReverseMatchList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnSecondBonusDrawItem);
            this.ExtraReverseMatchList.SelectedIndexChanged += new System.EventHandler(this.OnExtraReverseListSelected);
            //
            // AdditionalTaskList (end screen: one row per task of TestsAvailable.AdditionalTaskList)
            //
            this.AdditionalTaskList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.AdditionalTaskList.IntegralHeight = false;
            this.AdditionalTaskList.ItemHeight = 18;
            this.AdditionalTaskList.Location = new System.Drawing.Point(8, 76);
            this.AdditionalTaskList.Name = "AdditionalTaskList";
            this.AdditionalTaskList.Size = new System.Drawing.Size(284, 166);
            this.AdditionalTaskList.TabIndex = 9;
            this.AdditionalTaskList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.OnAdditionalTaskDrawItem);
            this.AdditionalTaskList.SelectedIndexChanged += new System.EventHandler(this.OnTaskListSelectedIndexChanged);
            //
            // bonusPanel (holds the two bonus check boxes, which lie on one another: bringing one
            // to the front leaves the result lists' order in the pane, which IsTopmostListBox reads)
            //
            this.bonusPanel.Controls.Add(this.FirstBonusCheckBox);
            this.bonusPanel.Controls.Add(this.SecondBonusCheckBox);
            this.bonusPanel.Location = new System.Drawing.Point(8, 312);
            this.bonusPanel.Name = "bonusPanel";
            this.bonusPanel.Size = new System.Drawing.Size(284, 20);
            //
            // FirstBonusCheckBox
            //
            this.FirstBonusCheckBox.Location = new System.Drawing.Point(0, 0);
            this.FirstBonusCheckBox.Name = "FirstBonusCheckBox";
            this.FirstBonusCheckBox.Size = new System.Drawing.Size(284, 20);
            this.FirstBonusCheckBox.TabIndex = 10;
            this.FirstBonusCheckBox.Text = "Show the other locations";
            this.FirstBonusCheckBox.Visible = false;
            this.FirstBonusCheckBox.Click += new System.EventHandler(this.OnLayoutRequested);
            //
            // SecondBonusCheckBox
            //
            this.SecondBonusCheckBox.Location = new System.Drawing.Point(0, 0);
            this.SecondBonusCheckBox.Name = "SecondBonusCheckBox";
            this.SecondBonusCheckBox.Size = new System.Drawing.Size(284, 20);
            this.SecondBonusCheckBox.TabIndex = 11;
            this.SecondBonusCheckBox.Text = "Show the other locations";
            this.SecondBonusCheckBox.Visible = false;
            this.SecondBonusCheckBox.Click += new System.EventHandler(this.OnLayoutRequested);
            //
            // DescriptionGroupBox
            //
            this.DescriptionGroupBox.Controls.Add(this.DescriptionLabel2);
            this.DescriptionGroupBox.Location = new System.Drawing.Point(8, 338);
            this.DescriptionGroupBox.Name = "DescriptionGroupBox";
            this.DescriptionGroupBox.Size = new System.Drawing.Size(284, 61);
            this.DescriptionGroupBox.TabIndex = 12;
            this.DescriptionGroupBox.TabStop = false;
            this.DescriptionGroupBox.Text = "More information";
            //
            // DescriptionLabel2
            //
            this.DescriptionLabel2.Location = new System.Drawing.Point(8, 16);
            this.DescriptionLabel2.Name = "DescriptionLabel2";
            this.DescriptionLabel2.Size = new System.Drawing.Size(268, 39);
            this.DescriptionLabel2.TabIndex = 0;
            //
            // InstructionGroup
            //
            this.InstructionGroup.Controls.Add(this.FirstModeRadio);
            this.InstructionGroup.Controls.Add(this.SecondModeRadio);
            this.InstructionGroup.Controls.Add(this.lblReplacement);
            this.InstructionGroup.Controls.Add(this.OptionDescriptionLabel);
            this.InstructionGroup.Location = new System.Drawing.Point(8, 405);
            this.InstructionGroup.Name = "InstructionGroup";
            this.InstructionGroup.Size = new System.Drawing.Size(284, 100);
            this.InstructionGroup.TabIndex = 13;
            this.InstructionGroup.TabStop = false;
            this.InstructionGroup.Text = "Choose the form to keep";
            //
            // FirstModeRadio
            //
            this.FirstModeRadio.Checked = true;
            this.FirstModeRadio.Location = new System.Drawing.Point(10, 20);
            this.FirstModeRadio.Name = "FirstModeRadio";
            this.FirstModeRadio.Size = new System.Drawing.Size(264, 22);
            this.FirstModeRadio.TabIndex = 0;
            this.FirstModeRadio.TabStop = true;
            this.FirstModeRadio.Text = "First form";
            this.FirstModeRadio.CheckedChanged += new System.EventHandler(this.OnModeChanged);
            //
            // SecondModeRadio
            //
            this.SecondModeRadio.Location = new System.Drawing.Point(10, 44);
            this.SecondModeRadio.Name = "SecondModeRadio";
            this.SecondModeRadio.Size = new System.Drawing.Size(264, 22);
            this.SecondModeRadio.TabIndex = 1;
            this.SecondModeRadio.Text = "Second form";
            this.SecondModeRadio.CheckedChanged += new System.EventHandler(this.OnModeChanged);
            //
            // lblReplacement (takes the second radio's place when the replacement is fixed)
            //
            this.lblReplacement.Location = new System.Drawing.Point(26, 46);
            this.lblReplacement.Name = "lblReplacement";
            this.lblReplacement.Size = new System.Drawing.Size(248, 18);
            this.lblReplacement.TabIndex = 2;
            this.lblReplacement.Visible = false;
            //
            // OptionDescriptionLabel
            //
            this.OptionDescriptionLabel.Location = new System.Drawing.Point(10, 68);
            this.OptionDescriptionLabel.Name = "OptionDescriptionLabel";
            this.OptionDescriptionLabel.Size = new System.Drawing.Size(264, 26);
            this.OptionDescriptionLabel.TabIndex = 3;
            //
            // FindButton (fix the selected location)
            //
            this.FindButton.Location = new System.Drawing.Point(8, 511);
            this.FindButton.Name = "FindButton";
            this.FindButton.Size = new System.Drawing.Size(90, 26);
            this.FindButton.TabIndex = 14;
            this.FindButton.Text = "Fix";
            this.FindButton.Click += new System.EventHandler(this.HandleButtonClick);
            //
            // SelectAllButton
            //
            this.SelectAllButton.Location = new System.Drawing.Point(105, 511);
            this.SelectAllButton.Name = "SelectAllButton";
            this.SelectAllButton.Size = new System.Drawing.Size(90, 26);
            this.SelectAllButton.TabIndex = 15;
            this.SelectAllButton.Text = "Fix all";
            this.SelectAllButton.Click += new System.EventHandler(this.HandleButtonClick);
            //
            // UndoButton
            //
            this.UndoButton.Enabled = false;
            this.UndoButton.Location = new System.Drawing.Point(202, 511);
            this.UndoButton.Name = "UndoButton";
            this.UndoButton.Size = new System.Drawing.Size(90, 26);
            this.UndoButton.TabIndex = 16;
            this.UndoButton.Text = "Undo";
            this.UndoButton.Click += new System.EventHandler(this.HandleButtonClick);
            //
            // BackButton (previous location)
            //
            this.BackButton.Location = new System.Drawing.Point(8, 543);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(138, 26);
            this.BackButton.TabIndex = 17;
            this.BackButton.Text = "Back";
            this.BackButton.Click += new System.EventHandler(this.OnPreviousClicked);
            //
            // NoButton (no change here, next location)
            //
            this.NoButton.Location = new System.Drawing.Point(154, 543);
            this.NoButton.Name = "NoButton";
            this.NoButton.Size = new System.Drawing.Size(138, 26);
            this.NoButton.TabIndex = 18;
            this.NoButton.Text = "Next";
            this.NoButton.Click += new System.EventHandler(this.OnNextClicked);
            //
            // StopButton (the three buttons of this row are hidden once the licence verifies)
            //
            this.StopButton.Location = new System.Drawing.Point(8, 575);
            this.StopButton.Name = "StopButton";
            this.StopButton.Size = new System.Drawing.Size(90, 26);
            this.StopButton.TabIndex = 19;
            this.StopButton.Text = "Help on this";
            this.StopButton.Click += new System.EventHandler(this.btStop_Click);
            //
            // HelpButton
            //
            this.HelpButton.Location = new System.Drawing.Point(105, 575);
            this.HelpButton.Name = "HelpButton";
            this.HelpButton.Size = new System.Drawing.Size(90, 26);
            this.HelpButton.TabIndex = 20;
            this.HelpButton.Text = "Getting started";
            this.HelpButton.Click += new System.EventHandler(this.Help_Click);
            //
            // RetryButton
            //
            this.RetryButton.Location = new System.Drawing.Point(202, 575);
            this.RetryButton.Name = "RetryButton";
            this.RetryButton.Size = new System.Drawing.Size(90, 26);
            this.RetryButton.TabIndex = 21;
            this.RetryButton.Text = "Run again";
            this.RetryButton.Click += new System.EventHandler(this.OnRetryClicked);
            //
            // startButton (start screen: start checking; later: back to the start)
            //
            this.startButton.Location = new System.Drawing.Point(8, 607);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(90, 26);
            this.startButton.TabIndex = 22;
            this.startButton.Text = "Start";
            this.startButton.Click += new System.EventHandler(this.OnBackClicked);
            //
            // NextTestButton (help on a check screen)
            //
            this.NextTestButton.Location = new System.Drawing.Point(105, 607);
            this.NextTestButton.Name = "NextTestButton";
            this.NextTestButton.Size = new System.Drawing.Size(90, 26);
            this.NextTestButton.TabIndex = 23;
            this.NextTestButton.Text = "Help";
            this.NextTestButton.Click += new System.EventHandler(this.OnSecondButtonClick);
            //
            // ExitButton (the rightmost control: the constructor sets the pane's width from it)
            //
            this.ExitButton.Location = new System.Drawing.Point(202, 607);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(90, 26);
            this.ExitButton.TabIndex = 24;
            this.ExitButton.Text = "Exit";
            this.ExitButton.Click += new System.EventHandler(this.OnRunClicked);
            //
            // progressGroup
            //
            this.progressGroup.Controls.Add(this.progressLabel);
            this.progressGroup.Controls.Add(this.ProgressBar);
            this.progressGroup.Controls.Add(this.percentLabel);
            this.progressGroup.Location = new System.Drawing.Point(8, 639);
            this.progressGroup.Name = "progressGroup";
            this.progressGroup.Size = new System.Drawing.Size(284, 44);
            this.progressGroup.TabIndex = 25;
            this.progressGroup.TabStop = false;
            this.progressGroup.Text = "Progress";
            //
            // progressLabel
            //
            this.progressLabel.Location = new System.Drawing.Point(6, 18);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(30, 16);
            this.progressLabel.TabIndex = 0;
            this.progressLabel.Text = "0%";
            //
            // ProgressBar (percent of the selected checks done, from Test.UpdateProgress)
            //
            this.ProgressBar.Location = new System.Drawing.Point(38, 18);
            this.ProgressBar.Maximum = 100;
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(204, 16);
            this.ProgressBar.TabIndex = 1;
            //
            // percentLabel
            //
            this.percentLabel.Location = new System.Drawing.Point(244, 18);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new System.Drawing.Size(36, 16);
            this.percentLabel.TabIndex = 2;
            this.percentLabel.Text = "100%";
            //
            // filterGroup (start screen)
            //
            this.filterGroup.Controls.Add(this.filterLabel);
            this.filterGroup.Controls.Add(this.summaryTextBox);
            this.filterGroup.Location = new System.Drawing.Point(8, 52);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(284, 66);
            this.filterGroup.TabIndex = 26;
            this.filterGroup.TabStop = false;
            this.filterGroup.Text = "Checks";
            //
            // filterLabel
            //
            this.filterLabel.Location = new System.Drawing.Point(8, 18);
            this.filterLabel.Name = "filterLabel";
            this.filterLabel.Size = new System.Drawing.Size(268, 16);
            this.filterLabel.TabIndex = 0;
            this.filterLabel.Text = "Checks to run (click to choose):";
            //
            // summaryTextBox
            //
            this.summaryTextBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.summaryTextBox.Location = new System.Drawing.Point(8, 38);
            this.summaryTextBox.Name = "summaryTextBox";
            this.summaryTextBox.ReadOnly = true;
            this.summaryTextBox.Size = new System.Drawing.Size(268, 20);
            this.summaryTextBox.TabIndex = 1;
            this.summaryTextBox.TabStop = false;
            this.summaryTextBox.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // styleLabel
            //
            this.styleLabel.Location = new System.Drawing.Point(8, 124);
            this.styleLabel.Name = "styleLabel";
            this.styleLabel.Size = new System.Drawing.Size(284, 16);
            this.styleLabel.TabIndex = 27;
            this.styleLabel.Text = "Style sheet:";
            //
            // styleCombo
            //
            this.styleCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.styleCombo.Location = new System.Drawing.Point(8, 146);
            this.styleCombo.Name = "styleCombo";
            this.styleCombo.Size = new System.Drawing.Size(187, 21);
            this.styleCombo.TabIndex = 28;
            this.styleCombo.SelectedIndexChanged += new System.EventHandler(this.Callback_SelectedPageChange);
            //
            // editStylesButton
            //
            this.editStylesButton.Location = new System.Drawing.Point(202, 146);
            this.editStylesButton.Name = "editStylesButton";
            this.editStylesButton.Size = new System.Drawing.Size(90, 23);
            this.editStylesButton.TabIndex = 29;
            this.editStylesButton.Text = "Manage...";
            this.editStylesButton.Click += new System.EventHandler(this.advanced_Click);
            //
            // bubbleHelpCheck
            //
            this.bubbleHelpCheck.Location = new System.Drawing.Point(8, 175);
            this.bubbleHelpCheck.Name = "bubbleHelpCheck";
            this.bubbleHelpCheck.Size = new System.Drawing.Size(284, 20);
            this.bubbleHelpCheck.TabIndex = 30;
            this.bubbleHelpCheck.Text = "Show tips while checking";
            this.bubbleHelpCheck.CheckedChanged += new System.EventHandler(this.cantDisplayStyle_CheckedChanged);
            this.bubbleHelpCheck.Click += new System.EventHandler(this.ToggleBubbleHelp_Click);
            //
            // PreviousButton (help on the start screen)
            //
            this.PreviousButton.Location = new System.Drawing.Point(105, 201);
            this.PreviousButton.Name = "PreviousButton";
            this.PreviousButton.Size = new System.Drawing.Size(90, 26);
            this.PreviousButton.TabIndex = 31;
            this.PreviousButton.Text = "Help";
            this.PreviousButton.Click += new System.EventHandler(this.OnFirstButtonClick);
            //
            // licenseGroup (multi-document runs, shown only with MultiDoc and a licence)
            //
            this.licenseGroup.Controls.Add(this.licenseLabel);
            this.licenseGroup.Controls.Add(this.activateButton);
            this.licenseGroup.Controls.Add(this.trialButton);
            this.licenseGroup.Location = new System.Drawing.Point(8, 265);
            this.licenseGroup.Name = "licenseGroup";
            this.licenseGroup.Size = new System.Drawing.Size(284, 74);
            this.licenseGroup.TabIndex = 32;
            this.licenseGroup.TabStop = false;
            this.licenseGroup.Text = "Several documents";
            //
            // licenseLabel (the chosen run; "--" until one is chosen)
            //
            this.licenseLabel.Location = new System.Drawing.Point(8, 18);
            this.licenseLabel.Name = "licenseLabel";
            this.licenseLabel.Size = new System.Drawing.Size(268, 16);
            this.licenseLabel.TabIndex = 0;
            this.licenseLabel.Text = "--";
            this.licenseLabel.TextChanged += new System.EventHandler(this.HarnessCasesChanged);
            //
            // activateButton
            //
            this.activateButton.Location = new System.Drawing.Point(8, 40);
            this.activateButton.Name = "activateButton";
            this.activateButton.Size = new System.Drawing.Size(130, 26);
            this.activateButton.TabIndex = 1;
            this.activateButton.Text = "Settings...";
            this.activateButton.Click += new System.EventHandler(this.UserControl_Load);
            //
            // trialButton
            //
            this.trialButton.Location = new System.Drawing.Point(146, 40);
            this.trialButton.Name = "trialButton";
            this.trialButton.Size = new System.Drawing.Size(130, 26);
            this.trialButton.TabIndex = 2;
            this.trialButton.Text = "Run";
            this.trialButton.Click += new System.EventHandler(this.repeatFirstBelt_Click);
            //
            // countLabel (end screen)
            //
            this.countLabel.Location = new System.Drawing.Point(8, 52);
            this.countLabel.Name = "countLabel";
            this.countLabel.Size = new System.Drawing.Size(284, 18);
            this.countLabel.TabIndex = 33;
            this.countLabel.Text = "Tasks for the whole document:";
            //
            // GoButton (end screen: run the chosen task)
            //
            this.GoButton.Location = new System.Drawing.Point(8, 315);
            this.GoButton.Name = "GoButton";
            this.GoButton.Size = new System.Drawing.Size(90, 26);
            this.GoButton.TabIndex = 34;
            this.GoButton.Text = "Go";
            this.GoButton.Click += new System.EventHandler(this.RunSelectedTask);
            //
            // NextButton (help on the end screen)
            //
            this.NextButton.Location = new System.Drawing.Point(105, 315);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(90, 26);
            this.NextButton.TabIndex = 35;
            this.NextButton.Text = "Help";
            this.NextButton.Click += new System.EventHandler(this.OnThirdButtonClick);
            //
            // PerfectItTaskPane
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(300, 691);
            this.Controls.Add(this.FirstTaskList);
            this.Controls.Add(this.ReverseMatchList);
            this.Controls.Add(this.ExtraMatchList);
            this.Controls.Add(this.ExtraReverseMatchList);
            this.Controls.Add(this.AdditionalTaskList);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.KeyboardPictureBox);
            this.Controls.Add(this.KeyboardLabel);
            this.Controls.Add(this.StatusGroupBox);
            this.Controls.Add(this.bonusPanel);
            this.Controls.Add(this.DescriptionGroupBox);
            this.Controls.Add(this.InstructionGroup);
            this.Controls.Add(this.FindButton);
            this.Controls.Add(this.SelectAllButton);
            this.Controls.Add(this.UndoButton);
            this.Controls.Add(this.BackButton);
            this.Controls.Add(this.NoButton);
            this.Controls.Add(this.StopButton);
            this.Controls.Add(this.HelpButton);
            this.Controls.Add(this.RetryButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.NextTestButton);
            this.Controls.Add(this.ExitButton);
            this.Controls.Add(this.progressGroup);
            this.Controls.Add(this.filterGroup);
            this.Controls.Add(this.styleLabel);
            this.Controls.Add(this.styleCombo);
            this.Controls.Add(this.editStylesButton);
            this.Controls.Add(this.bubbleHelpCheck);
            this.Controls.Add(this.PreviousButton);
            this.Controls.Add(this.licenseGroup);
            this.Controls.Add(this.countLabel);
            this.Controls.Add(this.GoButton);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.mainMenu);
            this.MainMenuStrip = this.mainMenu;
            this.Name = "PerfectItTaskPane";
            this.Text = "Proofreading";
            this.ADXBeforeTaskPaneShow += new AddinExpress.WD.ADXBeforeTaskPaneShowEventHandler(this.Callback_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new AddinExpress.WD.ADXAfterTaskPaneShowEventHandler(this.OnTaskPaneShown);
            this.ADXCloseButtonClick += new AddinExpress.WD.ADXCloseButtonClickEventHandler(this.OnCloseButtonClick);
            this.Load += new System.EventHandler(this.ZoomAdjustQuickFix_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TidyUpOnClose);
            this.SizeChanged += new System.EventHandler(this.harness_SizeChanged);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.KeyboardPictureBox)).EndInit();
            this.StatusGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PositionTrackBar)).EndInit();
            this.DescriptionGroupBox.ResumeLayout(false);
            this.InstructionGroup.ResumeLayout(false);
            this.progressGroup.ResumeLayout(false);
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            this.licenseGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel bonusPanel;
    }
}
