/*
 * Lets the user manage named style sheets held in a Definitions object: choose the current sheet
 * and the default sheet, import, export, combine, delete and create sheets, and open a style sheet
 * editor in import, reset or export mode. The constructor fills both drop-down lists through
 * PopulateStyleSheetComboBox, and each action that changes the set of sheets calls it again. Every
 * action writes its result into oStyles and then checks oStyles.blnHitError. On failure the form
 * copies oStyles.logger or logs the exception, sets blnHitError and closes itself. The chosen
 * default name is exposed in strDefaultStyle, and OK sets DialogResult to OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;

using BitFactory.Logging;

using TorvoTor.PerfectIt.Tests;
using TorvoTor.PerfectIt.Styles;

namespace IxvoTro
{
	public class AdvancedForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox tableGroupBox;
		private System.Windows.Forms.Label tableLabel;
		private System.Windows.Forms.GroupBox styleGroupBox;
		private System.Windows.Forms.Button importButton;
		private System.Windows.Forms.Button exportButton;
		private System.Windows.Forms.Button combineButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.Label currentStyleLabel;
		private System.Windows.Forms.ComboBox currentStyleComboBox;
		private System.Windows.Forms.GroupBox configurationGroupBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.ComboBox defaultStyleComboBox;
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Holds the default sheet name. It is updated from defaultStyleComboBox on OK, on
		/// Deactivate and on every selection change, so it can hold a new value even if the dialog
		/// is dismissed another way.
		/// </summary>
		public string strDefaultStyle;
		private Preferences oPrefs;
		/// <summary>
		/// Set to true by PopulateStyleSheetComboBox when oStyles.CurrentStyle is among the listed
		/// sheets; nothing in this form sets it back to false.
		/// </summary>
		private Boolean blnCurrentStyleListed;
		/// <summary>
		/// Set to true by PopulateStyleSheetComboBox when strDefaultStyle is among the listed
		/// sheets; like the flag above, it is only ever set to true.
		/// </summary>
		private Boolean blnDefaultStyleListed;
		public TorvoTor.PerfectIt.Styles.Definitions oStyles;
		/// <summary>
		/// Passed unchanged to every StyleSheetEditor this form opens; the form does not read it
		/// otherwise.
		/// </summary>
		public bool readOnly;
		/// <summary>
		/// May be replaced by oStyles.logger or an editor's logger after a failed or finished
		/// operation, so after the form closes it points to whichever logger holds the latest
		/// entries.
		/// </summary>
		public MemoryLogger logger;
		/// <summary>
		/// Set to true before the form closes itself on any failure, including one that happens
		/// inside the constructor.
		/// </summary>
		public bool blnHitError;

		/// <summary>
		/// strDefaultStyle must be assigned before PopulateStyleSheetComboBox runs, because that
		/// method compares each listed sheet with it to set blnDefaultStyleListed.
		/// </summary>
		public AdvancedForm(TorvoTor.PerfectIt.Styles.Definitions objStyles, MemoryLogger memlog, string defaultStyle, Preferences oPrefs)
		{
			InitializeComponent();

			oStyles = objStyles;
			this.oPrefs = oPrefs;
			logger = memlog;
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				
			//defult style may not exist any more
			strDefaultStyle = defaultStyle;

			// This must run before the combo boxes are given text, because it sets
			// blnCurrentStyleListed and blnDefaultStyleListed, which decide below whether the
			// stored names are kept or replaced by the default sheet.
			PopulateStyleSheetComboBox();
			// If oStyles.CurrentStyle names a sheet that no longer exists, both the combo box and
			// oStyles fall back to the name the code marks as default, so that settings saved
			// later hold a valid name.
			if (this.blnCurrentStyleListed)
			{
				// match current combo box to what is in oStyles.
				this.currentStyleComboBox.Text = oStyles.CurrentStyle;

			}

			else
			{
			// match current combo box to default style.
				this.currentStyleComboBox.Text = ResourceStrings.fEnUs(1446251872);  // default

				// but also set the default style to default style - even though the cmbo box is not 
				// so the we save a vlaue that  we would like - when we save settings to file
				oStyles.CurrentStyle = ResourceStrings.fEnUs(1446251872);

			}

			// A null, empty or unlisted default name falls back to the same default name; a listed
			// one is shown as it is.
			if (!(string.IsNullOrEmpty(strDefaultStyle)))
			{
				if (this.blnDefaultStyleListed)
				{
					defaultStyleComboBox.Text = strDefaultStyle;
				}
				else
				{
					defaultStyleComboBox.Text = ResourceStrings.fEnUs(1446251872);  // default
				}
			}
			else
			{
				defaultStyleComboBox.Text = ResourceStrings.fEnUs(1446251872);  // default
			}

			

			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Disposes the designer's component container only when disposing is true, then lets the
		/// base form release its own resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		

		

		 
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedForm));
			this.tableGroupBox = new System.Windows.Forms.GroupBox();
			this.tableLabel = new System.Windows.Forms.Label();
			this.styleGroupBox = new System.Windows.Forms.GroupBox();
			this.defaultStyleComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.importButton = new System.Windows.Forms.Button();
			this.exportButton = new System.Windows.Forms.Button();
			this.combineButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.newButton = new System.Windows.Forms.Button();
			this.currentStyleLabel = new System.Windows.Forms.Label();
			this.currentStyleComboBox = new System.Windows.Forms.ComboBox();
			this.configurationGroupBox = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tableGroupBox.SuspendLayout();
			this.styleGroupBox.SuspendLayout();
			this.configurationGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableGroupBox
			// 
			this.tableGroupBox.Controls.Add(this.tableLabel);
			this.tableGroupBox.Location = new System.Drawing.Point(12, 18);
			this.tableGroupBox.Name = ResourceStrings.fEnUs(1446251887);
			this.tableGroupBox.Size = new System.Drawing.Size(422, 67);
			this.tableGroupBox.TabIndex = 0;
			this.tableGroupBox.TabStop = false;
			this.tableGroupBox.Text = ResourceStrings.fEnUs(1446251847);
			// 
			// tableLabel
			// 
			this.tableLabel.Location = new System.Drawing.Point(6, 22);
			this.tableLabel.Name = ResourceStrings.fEnUs(1446251866);
			this.tableLabel.Size = new System.Drawing.Size(405, 42);
			this.tableLabel.TabIndex = 0;
			this.tableLabel.Text = ResourceStrings.fEnUs(1446251954);
			// 
			// styleGroupBox
			// 
			this.styleGroupBox.Controls.Add(this.defaultStyleComboBox);
			this.styleGroupBox.Controls.Add(this.label1);
			this.styleGroupBox.Controls.Add(this.importButton);
			this.styleGroupBox.Controls.Add(this.exportButton);
			this.styleGroupBox.Controls.Add(this.combineButton);
			this.styleGroupBox.Controls.Add(this.deleteButton);
			this.styleGroupBox.Controls.Add(this.newButton);
			this.styleGroupBox.Controls.Add(this.currentStyleLabel);
			this.styleGroupBox.Controls.Add(this.currentStyleComboBox);
			this.styleGroupBox.Location = new System.Drawing.Point(12, 101);
			this.styleGroupBox.Name = ResourceStrings.fEnUs(1446251439);
			this.styleGroupBox.Size = new System.Drawing.Size(422, 138);
			this.styleGroupBox.TabIndex = 1;
			this.styleGroupBox.TabStop = false;
			this.styleGroupBox.Text = ResourceStrings.fEnUs(1446251972);
			// 
			// defaultStyleComboBox
			// 
			this.defaultStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.defaultStyleComboBox.FormattingEnabled = true;
			this.defaultStyleComboBox.Location = new System.Drawing.Point(198, 57);
			this.defaultStyleComboBox.Name = ResourceStrings.fEnUs(1446251998);
			this.defaultStyleComboBox.Size = new System.Drawing.Size(218, 24);
			this.defaultStyleComboBox.TabIndex = 8;
			this.defaultStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.defaultStyleComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 60);
			this.label1.Name = ResourceStrings.fEnUs(1446251572);
			this.label1.Size = new System.Drawing.Size(176, 22);
			this.label1.TabIndex = 7;
			this.label1.Text = ResourceStrings.fEnUs(1446251521);
			// 
			// importButton
			// 
			this.importButton.Location = new System.Drawing.Point(6, 102);
			this.importButton.Name = ResourceStrings.fEnUs(1446251547);
			this.importButton.Size = new System.Drawing.Size(76, 30);
			this.importButton.TabIndex = 6;
			this.importButton.Text = ResourceStrings.fEnUs(1446251630);
			this.importButton.UseVisualStyleBackColor = true;
			this.importButton.Click += new System.EventHandler(this.importButton_Click);
			// 
			// exportButton
			// 
			this.exportButton.Location = new System.Drawing.Point(87, 102);
			this.exportButton.Name = ResourceStrings.fEnUs(1446251643);
			this.exportButton.Size = new System.Drawing.Size(76, 30);
			this.exportButton.TabIndex = 5;
			this.exportButton.Text = ResourceStrings.fEnUs(1446251598);
			this.exportButton.UseVisualStyleBackColor = true;
			this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
			// 
			// combineButton
			// 
			this.combineButton.Location = new System.Drawing.Point(167, 102);
			this.combineButton.Margin = new System.Windows.Forms.Padding(0);
			this.combineButton.Name = ResourceStrings.fEnUs(1446251611);
			this.combineButton.Size = new System.Drawing.Size(91, 30);
			this.combineButton.TabIndex = 4;
			this.combineButton.Text = ResourceStrings.fEnUs(1446251695);
			this.combineButton.UseVisualStyleBackColor = true;
			this.combineButton.Click += new System.EventHandler(this.combineButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(262, 102);
			this.deleteButton.Name = ResourceStrings.fEnUs(1446251709);
			this.deleteButton.Size = new System.Drawing.Size(75, 30);
			this.deleteButton.TabIndex = 3;
			this.deleteButton.Text = ResourceStrings.fEnUs(1446251664);
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// newButton
			// 
			this.newButton.Location = new System.Drawing.Point(341, 102);
			this.newButton.Name = ResourceStrings.fEnUs(1446251677);
			this.newButton.Size = new System.Drawing.Size(75, 30);
			this.newButton.TabIndex = 2;
			this.newButton.Text = ResourceStrings.fEnUs(1446251757);
			this.newButton.UseVisualStyleBackColor = true;
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// currentStyleLabel
			// 
			this.currentStyleLabel.Location = new System.Drawing.Point(6, 30);
			this.currentStyleLabel.Name = ResourceStrings.fEnUs(1446251767);
			this.currentStyleLabel.Size = new System.Drawing.Size(176, 22);
			this.currentStyleLabel.TabIndex = 1;
			this.currentStyleLabel.Text = ResourceStrings.fEnUs(1446251725);
			// 
			// currentStyleComboBox
			// 
			this.currentStyleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.currentStyleComboBox.FormattingEnabled = true;
			this.currentStyleComboBox.Location = new System.Drawing.Point(198, 27);
			this.currentStyleComboBox.Name = ResourceStrings.fEnUs(1446249255);
			this.currentStyleComboBox.Size = new System.Drawing.Size(218, 24);
			this.currentStyleComboBox.TabIndex = 0;
			this.currentStyleComboBox.SelectedIndexChanged += new System.EventHandler(this.currentStyleComboBox_SelectedIndexChanged);
			// 
			// configurationGroupBox
			// 
			this.configurationGroupBox.Controls.Add(this.label2);
			this.configurationGroupBox.Controls.Add(this.label3);
			this.configurationGroupBox.Controls.Add(this.label4);
			this.configurationGroupBox.Controls.Add(this.button5);
			this.configurationGroupBox.Controls.Add(this.button6);
			this.configurationGroupBox.Controls.Add(this.button7);
			this.configurationGroupBox.Location = new System.Drawing.Point(12, 245);
			this.configurationGroupBox.Name = ResourceStrings.fEnUs(1446249216);
			this.configurationGroupBox.Size = new System.Drawing.Size(422, 136);
			this.configurationGroupBox.TabIndex = 2;
			this.configurationGroupBox.TabStop = false;
			this.configurationGroupBox.Text = ResourceStrings.fEnUs(1446249241);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 100);
			this.label2.Name = ResourceStrings.fEnUs(1446249332);
			this.label2.Size = new System.Drawing.Size(306, 17);
			this.label2.TabIndex = 8;
			this.label2.Text = ResourceStrings.fEnUs(1446249281);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 64);
			this.label3.Name = ResourceStrings.fEnUs(1446249399);
			this.label3.Size = new System.Drawing.Size(224, 17);
			this.label3.TabIndex = 7;
			this.label3.Text = ResourceStrings.fEnUs(1446249348);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 28);
			this.label4.Name = ResourceStrings.fEnUs(1446249454);
			this.label4.Size = new System.Drawing.Size(218, 17);
			this.label4.TabIndex = 6;
			this.label4.Text = ResourceStrings.fEnUs(1446249467);
			// 
			// button5
			// 
			this.button5.Location = new System.Drawing.Point(341, 93);
			this.button5.Name = ResourceStrings.fEnUs(1446248996);
			this.button5.Size = new System.Drawing.Size(75, 30);
			this.button5.TabIndex = 5;
			this.button5.Text = ResourceStrings.fEnUs(1446249021);
			this.button5.UseVisualStyleBackColor = true;
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.Location = new System.Drawing.Point(341, 57);
			this.button6.Name = ResourceStrings.fEnUs(1446248968);
			this.button6.Size = new System.Drawing.Size(75, 30);
			this.button6.TabIndex = 4;
			this.button6.Text = ResourceStrings.fEnUs(1446249021);
			this.button6.UseVisualStyleBackColor = true;
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// button7
			// 
			this.button7.Location = new System.Drawing.Point(341, 21);
			this.button7.Name = ResourceStrings.fEnUs(1446248991);
			this.button7.Size = new System.Drawing.Size(75, 30);
			this.button7.TabIndex = 3;
			this.button7.Text = ResourceStrings.fEnUs(1446249021);
			this.button7.UseVisualStyleBackColor = true;
			this.button7.Click += new System.EventHandler(this.button7_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(344, 387);
			this.okButton.Name = ResourceStrings.fEnUs(1446251052);
			this.okButton.Size = new System.Drawing.Size(85, 30);
			this.okButton.TabIndex = 4;
			this.okButton.Text = ResourceStrings.fEnUs(1446251067);
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(253, 387);
			this.cancelButton.Name = ResourceStrings.fEnUs(1446249077);
			this.cancelButton.Size = new System.Drawing.Size(85, 30);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = ResourceStrings.fEnUs(1446249030);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// AdvancedForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(446, 429);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.configurationGroupBox);
			this.Controls.Add(this.styleGroupBox);
			this.Controls.Add(this.tableGroupBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.fEnUs(1446249041))));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = ResourceStrings.fEnUs(1446249122);
			this.Text = ResourceStrings.fEnUs(1446249141);
			this.Deactivate += new System.EventHandler(this.AdvancedForm_Deactivate);
			this.Load += new System.EventHandler(this.AdvancedForm_Load);
			this.tableGroupBox.ResumeLayout(false);
			this.styleGroupBox.ResumeLayout(false);
			this.configurationGroupBox.ResumeLayout(false);
			this.configurationGroupBox.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Populate the style sheet combo box
		/// </summary>
		private void PopulateStyleSheetComboBox()
		{
			// Fills both lists with the same sheet names from oStyles.GetTables and skips any null
			// or empty entries. If GetTables reports an error through blnHitError, or throws, the
			// form adopts the error state and closes.
			try
			{
				// clear combo box
				currentStyleComboBox.Items.Clear();
				defaultStyleComboBox.Items.Clear();

				// now get the lists of styles
				string[] tempStyles = oStyles.GetTables(String.Empty);

				if (!(oStyles.blnHitError))
				{
					// Runs from 0 to GetUpperBound(0) inclusive, so an array of 3 names visits
					// indexes 0, 1 and 2.
					for (int i = 0; i <= tempStyles.GetUpperBound(0); i++)
					{
						// add it to the array
						if (!(string.IsNullOrEmpty(tempStyles[i])))
						{
							// add to current combo box
							currentStyleComboBox.Items.Add(tempStyles[i]);

							// also to default combo box
							defaultStyleComboBox.Items.Add(tempStyles[i]);

							// do we match works
							if (tempStyles[i] == strDefaultStyle)
							{
								blnDefaultStyleListed = true;
							}

							// do we need to set default selection ?
							if (tempStyles[i] == oStyles.CurrentStyle)
							{
								blnCurrentStyleListed = true;
							}
						}
					}
				}

				else
				{
					// Takes over the Definitions logger so that the entries it recorded about the
					// failure stay reachable through this form.
					blnHitError = true;
					logger = oStyles.logger;
					Close();
				}

			}

			catch (System.Exception err)
			{
				// Restores the cursor here, because an exception during construction would skip
				// the constructor's own reset to Cursors.Default.
				Cursor.Current = Cursors.Default;
				blnHitError = true;
				logger.Log(LogSeverity.Error, err);
				Close();
			}
		}

		

		/// <summary>
		/// Records the default combo box's text before closing with OK. The current sheet needs no
		/// copy here, because its selection handler has already written it into oStyles.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			strDefaultStyle = defaultStyleComboBox.Text;
		
			this.DialogResult = DialogResult.OK;
			this.Close();

		}

		#region Configuaration Manager
		// export 
		private void button5_Click(object sender, EventArgs e)
		{
			// call manager with export
			configurationManagerCommand(sender);

		}

		// reset
		private void button6_Click(object sender, EventArgs e)
		{
			configurationManagerCommand(sender);
		}
		#endregion

		#region configaiton manager
		private void button7_Click(object sender, EventArgs e)
		{
			configurationManagerCommand(sender);

		}

		/// <summary>
		/// Chooses the editor mode by which button raised the click: button7 imports, button6
		/// resets and button5 exports. A sender that matches none of them leaves editMode as the
		/// new Test sets it.
		/// </summary>
		private void configurationManagerCommand(Object sender)
		{
			Test oTestTemp = new Test(0, 0,String.Empty);

			if (sender == this.button7)
			{
				// import
				oTestTemp.editMode = Test.EditorMode.edManagerImport;

				
			}

			else if (sender == this.button6)
			{
				oTestTemp.editMode = Test.EditorMode.edManagerReset;
			}
				
			else if (sender == this.button5)
			{
				// export
				oTestTemp.editMode = Test.EditorMode.edManagerExport;
			}

			try
			{
				// The using block disposes the editor after its modal run, or after it is skipped.
				using (StyleSheetEditor oEdit = new StyleSheetEditor(oTestTemp, oStyles, logger, readOnly))
				{

					oEdit.StartPosition = FormStartPosition.CenterParent;
					// An editor that could not load has closed itself in its constructor.
					if (!oEdit.blnHitError)
						oEdit.ShowDialog(this);

					// Takes the editor's logger and error flag whether or not the dialog was
					// shown, so an editor that failed in its constructor passes its failure on to
					// this form.
					logger = oEdit.logger;
					blnHitError = oEdit.blnHitError;
					
				}
			}

			catch (System.Exception err)
			{
				logger.Log(LogSeverity.Error, err);
				blnHitError = true;
				Close();
			}

			
		}
		#endregion

		private void AdvancedForm_Load(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Shows a modal Msgbox and returns its DialogResult. With blnYesNoCancel set to true the
		/// caller can receive Yes, No or Cancel.
		/// </summary>
		private DialogResult MessagePop(string strMsg, string strTitle, Boolean blnYesNoCancel)
		{
			Msgbox msg = new Msgbox(strMsg, strTitle, blnYesNoCancel);
			msg.StartPosition = FormStartPosition.CenterParent;
			msg.ShowDialog();
			return msg.DialogResult;
		}

		/// <summary>
		/// Imports a chosen file as a new sheet. The user confirms a unique name, the file must
		/// contain the resource marker or pass the older-format check, and on success the lists are
		/// rebuilt with the new sheet selected as current.
		/// </summary>
		private void importButton_Click(System.Object sender, System.EventArgs e)
		{
			// get import file
			OpenFileDialog choosefile = new OpenFileDialog();

			choosefile.Filter = ResourceStrings.fEnUs(1446248459);
			choosefile.Title = ResourceStrings.fEnUs(1446248556);

			string fnameHold = String.Empty;
			string strName = String.Empty;

			if (choosefile.ShowDialog(this) == DialogResult.OK)
			{
				fnameHold = choosefile.FileName;
			}

			if (!(string.IsNullOrEmpty(fnameHold)))
			{
				// suggest a style name from the file name
				int nameStart = fnameHold.LastIndexOf(ResourceStrings.fEnUs(1446248574)) + 1;
				// If the separator is not found, LastIndexOf returns -1 and nameStart becomes 0,
				// so the whole file name is kept before the two resource fragments are removed.
				strName = fnameHold.Substring(nameStart, fnameHold.Length - nameStart);
				strName = strName.Replace(ResourceStrings.fEnUs(1446248448), String.Empty);
				strName = strName.Replace(ResourceStrings.fEnUs(1446248518), String.Empty);

				try
				{
					string[] tempStyles = oStyles.GetTables(String.Empty);

					// Adds the suffix once, at the first clash, and does not check again; the user
					// can still change the name in the input box that follows.
					for (int i = 0; i <= tempStyles.GetUpperBound(0); i++)
					{
						if (tempStyles[i] == strName)
						{
							strName += ResourceStrings.fEnUs(1446248529);
							break;
						}
					}

					InputBox msg = new InputBox(ResourceStrings.fEnUs(1446248537), strName);
					try
					{
						msg.StartPosition = FormStartPosition.CenterParent;
						Boolean blnUnique = true;
						// Cleared so that a cancelled input box leaves strName empty, which skips
						// the whole import.
						strName = String.Empty;

						if (msg.ShowDialog(this) == DialogResult.OK)
						{
							strName = msg.TextInputted;
						}

						if (!(string.IsNullOrEmpty(strName)))
						{
							// the name must not match an existing style
							for (int i = 0; i <= tempStyles.GetUpperBound(0); i++)
							{
								if (tempStyles[i] == strName)
								{
									blnUnique = false;
									break;
								}
							}

							if (blnUnique)
							{
								// check is a style sheet
								string fcontent = String.Empty;

								if (System.IO.File.Exists(fnameHold))
								{
									// Reads the file as code page 1252 only to look for the
									// marker. A path that no longer exists leaves fcontent empty,
									// and the file is then treated as not a style sheet.
									StreamReader sr = new StreamReader(fnameHold, System.Text.Encoding.GetEncoding(1252));
									fcontent = sr.ReadToEnd();
									sr.Close();
								}

								if (fcontent.IndexOf(ResourceStrings.fEnUs(1446248634)) > -1)
								{
									oStyles.Import(strName, fnameHold);

									if (!(oStyles.blnHitError))
									{
										PopulateStyleSheetComboBox();
										currentStyleComboBox.Text = strName;
										// Reapplies strDefaultStyle after the rebuild, because
										// PopulateStyleSheetComboBox clears the list items that
										// the default combo box's text depends on.
										defaultStyleComboBox.Text = strDefaultStyle;
										oStyles.CurrentStyle = strName;
									}
									else
									{
										blnHitError = true;
										logger = oStyles.logger;
										Close();
									}
								}
								else
								{
									// maybe a file from an older version
									string strFirstRow = String.Empty;
									string strRowCount = String.Empty;

									// If the content passes Definitions' older-format check, it is
									// upgraded under the new name; otherwise an error message is
									// shown and nothing changes.
									if (oStyles.blnVerifyPerfectItOldFile(fcontent, ref strRowCount, ref strFirstRow))
									{
										oStyles.UpgradeOldStyle(strName, true, String.Empty);

										if (!(oStyles.blnHitError))
										{
											PopulateStyleSheetComboBox();
											currentStyleComboBox.Text = strName;
											defaultStyleComboBox.Text = strDefaultStyle;
											oStyles.CurrentStyle = strName;
										}
										else
										{
											blnHitError = true;
											logger = oStyles.logger;
											Close();
										}
									}
									else
									{
										MessagePop(ResourceStrings.fEnUs(1446248578), ResourceStrings.fEnUs(1446248703), false);
									}
								}
							}
							else
							{
								MessagePop(ResourceStrings.fEnUs(1446248653), ResourceStrings.fEnUs(1446248703), false);
							}
						}
					}
					finally
					{
						if (!(msg == null))
						{
							((IDisposable)msg).Dispose();
						}
					}
				}

				catch (System.Exception err)
				{
					blnHitError = true;
					logger.Log(LogSeverity.Error, err);
					Close();
				}
			} // end if
		}

		/// <summary>
		/// The first prompt decides the mode. Yes exports without overwrite, No exports with
		/// overwrite set to true, and Cancel stops. Any other result leaves the defaults, so the
		/// export goes ahead without overwrite.
		/// </summary>
		private void exportButton_Click(System.Object sender, System.EventArgs e)
		{
			Boolean blnOverWrite = false;
			Boolean blnDoIt = true;

			DialogResult dr = MessagePop(ResourceStrings.fEnUs(1446248834), ResourceStrings.fEnUs(1446248953), true);

			if (dr == DialogResult.Yes)
			{
			}
			else if (dr == DialogResult.No)
			{
				blnOverWrite = true;
			}
			else if (dr == DialogResult.Cancel)
			{
				blnDoIt = false;
			}

			// get export file

			if (blnDoIt == true)
			{
				SaveFileDialog choosefile = new SaveFileDialog();

				choosefile.Filter = ResourceStrings.fEnUs(1446248908);
				choosefile.Title = ResourceStrings.fEnUs(1446248494);
				choosefile.FileName = oStyles.CurrentStyle + ResourceStrings.fEnUs(1446248448);

				string fnameHold = String.Empty;

				if (choosefile.ShowDialog(this) == DialogResult.OK)
				{
					fnameHold = choosefile.FileName;
				}

				if (!(string.IsNullOrEmpty(fnameHold)))
				{
					try
					{
						// Exports the sheet shown in the combo box, which is written into oStyles
						// first so that the export and oStyles agree.
						oStyles.CurrentStyle = currentStyleComboBox.Text;
						if (blnOverWrite == false)
						{
							oStyles.Export(oStyles.CurrentStyle, fnameHold,false );
						}
						else
						{
							oStyles.Export(oStyles.CurrentStyle, fnameHold, true);
						}
						

						if (oStyles.blnHitError)
						{
							blnHitError = true;
							logger = oStyles.logger;
							Close();
						}


					}

					catch (System.Exception err)
					{
						blnHitError = true;
						logger.Log(LogSeverity.Error, err);
						Close();
					}
				}



			} // end if
		}

		/// <summary>
		/// Opens a topic in a help file found in the executing assembly's folder; it neither sets
		/// DialogResult nor closes the form unless ShowHelp throws.
		/// </summary>
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			// help
			try
			{

				// Uses CodeBase, which is a URI, so UriBuilder takes its Path and
				// UnescapeDataString turns escapes such as %20 back into spaces before the
				// directory is taken.
				string strPath = Path.GetDirectoryName(System.Uri.UnescapeDataString(new System.UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path));
				string strHelpfile = Path.Combine(strPath, ResourceStrings.fEnUs(1446249747));
				Help.ShowHelp(this, strHelpfile, HelpNavigator.TopicId, ResourceStrings.fEnUs(1446249836));

			}

			catch (System.Exception err)
			{
				blnHitError = true;
				logger.Log(LogSeverity.Error, err);
				Close();
			}



		}

		/// <summary>
		/// Captures the default selection whenever the form loses focus, including while one of its
		/// own child dialogs is open.
		/// </summary>
		private void AdvancedForm_Deactivate(object sender, System.EventArgs e)
		{
			strDefaultStyle = defaultStyleComboBox.Text;
		}

		#region Table Editor
		/// <summary>
		/// Keeps oStyles.CurrentStyle in step with the list; this also runs when code sets the
		/// combo box's Text to a different listed item.
		/// </summary>
		private void currentStyleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			oStyles.CurrentStyle = currentStyleComboBox.Text;
		}

		#region Combine
		/// <summary>
		/// Merges a chosen style file into the current sheet. The file must contain the resource
		/// marker, must not already contain the current sheet's marked name, and the user must
		/// confirm in a ConfirmBox.
		/// </summary>
		private void combineButton_Click(System.Object sender, System.EventArgs e)
		{
			// check file exits
			OpenFileDialog choosefile = new OpenFileDialog();
			
			choosefile.Filter = ResourceStrings.fEnUs(1446248908);
			choosefile.Title = ResourceStrings.fEnUs(1446248556);

			string fnameHold = String.Empty;
			
			if (choosefile.ShowDialog(this) == DialogResult.OK)
			{
				fnameHold = choosefile.FileName;
			}

			if (!(string.IsNullOrEmpty(fnameHold)))
			{
				
				// check is a style sheet
				string fcontent = String.Empty;

				if (System.IO.File.Exists(fnameHold))
				{
					StreamReader sr = new StreamReader(fnameHold, System.Text.Encoding.GetEncoding(1252));
					fcontent = sr.ReadToEnd();
					sr.Close();
				}

				if (fcontent.IndexOf(ResourceStrings.fEnUs(1446248634)) > -1)
				{
					// ok, extract style name from save file

					// display warning 
					Boolean blnDoIt = false;
					oStyles.CurrentStyle = currentStyleComboBox.Text;

					// Works on a copy of the full path as the fallback display name, used when no
					// separator is found.
					string fnamestyle = string.Copy(fnameHold);
					if (fnameHold.LastIndexOf(ResourceStrings.fEnUs(1446248574)) > -1)
					{
						fnamestyle = fnameHold.Substring(fnameHold.LastIndexOf(ResourceStrings.fEnUs(1446248574)) + 1, fnameHold.Length - fnameHold.LastIndexOf(ResourceStrings.fEnUs(1446248574)) - 1);
					}

					// Uses > 0 rather than > -1, so the extension is stripped only when the dot is
					// not the first character; a name starting with a dot is kept whole.
					if (fnamestyle.LastIndexOf(ResourceStrings.fEnUs(1446251300)) > 0)
					{
						// now we have to strip it of extension
						fnamestyle = fnamestyle.Substring(0, fnamestyle.LastIndexOf(ResourceStrings.fEnUs(1446251300)));
					}
					

					// When the file already holds the current sheet's name between the two
					// resource parts, a message is shown instead of combining.
					if (fcontent.IndexOf(ResourceStrings.fEnUs(1446250290) + oStyles.CurrentStyle + ResourceStrings.fEnUs(1446248634)) == -1)
					{
						ConfirmBox msg = new ConfirmBox(false, ResourceStrings.fEnUs(1446250298) + fnamestyle + ResourceStrings.fEnUs(1446250271) + oStyles.CurrentStyle + ResourceStrings.fEnUs(1446250364), true, ResourceStrings.fEnUs(1446250464));
						try
						{
							msg.StartPosition = FormStartPosition.CenterParent;
							if (msg.ShowDialog(this) == DialogResult.OK)
							{
								blnDoIt = true;
							}
						}
						finally
						{
							if (!(msg== null))
							{
								((IDisposable)msg).Dispose();
							}
						}
						

						if (blnDoIt)
						{
							try
							{
								// A false return means the merge was refused and is reported to
								// the user; a true return can still carry an error in blnHitError.
								if (oStyles.Combine(oStyles.CurrentStyle,fnameHold))
								{
									if (oStyles.blnHitError)
									{
										blnHitError = true;
										logger = oStyles.logger;
										Close();
									}
								}
								else
								{
									MessagePop(ResourceStrings.fEnUs(1446250490),ResourceStrings.fEnUs(1446248703),false);
								}

								
							}

							catch (System.Exception err)
							{
								blnHitError = true;
								logger.Log(LogSeverity.Error, err);
								Close();
							}


						} // end if blndoit

					}
						
					else
					{
						MessageBox.Show(ResourceStrings.fEnUs(1446250081));
					}

				} //end if fcontent

				else
				{
					MessageBox.Show(ResourceStrings.fEnUs(1446250115));
				}
			} // end if
		}

		#endregion

		#region delete
		/// <summary>
		/// Deletes the sheet shown in the combo box after confirmation. The sheet the code marks as
		/// default cannot be deleted and produces a message instead.
		/// </summary>
		private void deleteButton_Click(object sender, EventArgs e)
		{
			oStyles.CurrentStyle = currentStyleComboBox.Text;

			// push out a dialog to ask if they are sure
			if (oStyles.CurrentStyle != ResourceStrings.fEnUs(1446251872))  // default
			{

				Boolean blnDoIt = false;

				ConfirmBox msg = new ConfirmBox(false, ResourceStrings.fEnUs(1446249092) + oStyles.CurrentStyle + ResourceStrings.fEnUs(1446249196), true, ResourceStrings.fEnUs(1446249205));

				try
				{
					msg.StartPosition = FormStartPosition.CenterParent;
					if (msg.ShowDialog(this) == DialogResult.OK)
					{
						blnDoIt = true;
					}

				}

				finally
				{
					if (!(msg == null))
					{
						((IDisposable)msg).Dispose();
					}
				}
				
				if (blnDoIt)
				{
					// sure, go delete it 
					try
					{
						// remove from the database
						oStyles.DatabaseDo(Definitions.DataBaseAction.DelStyle, oStyles.CurrentStyle, String.Empty);

						// based on success?
						if (!(oStyles.blnHitError))
						{
							// Stores the deleted name before CurrentStyle is reset, so it can be
							// compared with the stored default name below.
							string oldName = oStyles.CurrentStyle;
							oStyles.CurrentStyle = ResourceStrings.fEnUs(1446251872);  // default
							PopulateStyleSheetComboBox();
							// The list is rebuilt first, so the default name is among its items
							// when the text is set.
							currentStyleComboBox.Text = oStyles.CurrentStyle;
							
							
							// hmm. the default could have been the deleted one - check
							if (oldName != strDefaultStyle)
							{
								if (defaultStyleComboBox.Text != strDefaultStyle)
								{
									defaultStyleComboBox.Text = strDefaultStyle;
								}
							}
							else
							{
								// When the deleted sheet was also the default, the default falls
								// back too and is written to the preferences file at once, so no
								// saved setting names a missing sheet.
								defaultStyleComboBox.Text = ResourceStrings.fEnUs(1446251872);  // default

								// save preferences
								this.oPrefs.strDefaultStyle = defaultStyleComboBox.Text;
								oPrefs.WriteToFile();
							}



						}

						else
						{
							blnHitError = true;
							logger = oStyles.logger;
							Close();
						}
					}

					catch (System.Exception err)
					{
						blnHitError = true;
						logger.Log(LogSeverity.Error, err);
						Close();
					}
				

				} //end blndoit

			} // end if

			else
			{
				MessageBox.Show(ResourceStrings.fEnUs(1446249166));
			}

		} // end sub
		
		#endregion

		#region new

		/// <summary>
		/// Creates an empty sheet under a name the user enters. The name must not match any listed
		/// sheet, ignoring case, and on success it becomes the current sheet.
		/// </summary>
		private void newButton_Click(object sender, EventArgs e)
		{

			// push a dialog to ask whats the name
			Boolean blnOk = false;
			string strName = String.Empty;

			InputBox msg = new InputBox(ResourceStrings.fEnUs(1446248717), String.Empty);
			try
			{
				msg.StartPosition = FormStartPosition.CenterParent;
				if (msg.ShowDialog(this) == DialogResult.OK)
				{
					strName = msg.TextInputted;
					blnOk = true;
				}

				else
				{
					blnOk = false;
				}
			}

			finally
			{
				if (!(msg== null))
				{
					((IDisposable)msg).Dispose();
				}
			}
			

			if (blnOk)
			{
				if (!(string.IsNullOrEmpty(strName)))
				{
					// now check it does not match any other 
					string strUpper = strName.ToUpper();
					Boolean blnMatch = false;

					// Checks every item without stopping at a match; for example, "Thesis" matches
					// an existing "THESIS", so it is refused.
					for (Int32 i = 0; i < currentStyleComboBox.Items.Count;i++)
					{
						string strHold = currentStyleComboBox.Items[i].ToString();
						strHold = strHold.ToUpper();

						if (strUpper == strHold)
						{
							blnMatch = true;
						}
					}

					if (blnMatch == false)
					{
						try
						{
							// add to the database
							oStyles.DatabaseDo(Definitions.DataBaseAction.NewStyle, strName, String.Empty);

							// based on success?
							if (!(oStyles.blnHitError))
							{
								// Rebuilds the list before setting CurrentStyle and the combo box
								// text, so the new name is among the items when the text is set.
								PopulateStyleSheetComboBox();
								oStyles.CurrentStyle = strName;
								currentStyleComboBox.Text = oStyles.CurrentStyle;
								defaultStyleComboBox.Text = strDefaultStyle;


							}

							else
							{
								blnHitError = true;
								logger = oStyles.logger;
								Close();
							}
						}

						

						catch (System.Exception err)
						{
							blnHitError = true;
							logger.Log(LogSeverity.Error, err);
							Close();
						}

					}


					else
					{
						MessageBox.Show(ResourceStrings.fEnUs(1446248768));
					}

				} //end if

			} // end if blnOK


		} // end click event
		#endregion

		/// <summary>
		/// Keeps strDefaultStyle in step with every change to the default list, including changes
		/// made by code.
		/// </summary>
		private void defaultStyleComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			strDefaultStyle = defaultStyleComboBox.Text;
		}

		#endregion


		#endregion

	}
}
