/*
 * The constructor maps four preferences to controls and btnOK_Click maps the same four back, so a
 * preference added to one method must be added to the other as well.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;
	using TorvoTor.PerfectIt.Tests;

	/// <summary>
	/// Edits the options in the user's Preferences: bubble help, the tracked-changes (revisions)
	/// mode and its warning, and whether references are ignored. OK writes them into oPreferences
	/// (the object passed in) for the caller to save; Cancel leaves it as it was.
	/// </summary>
	public class OptionsForm : Form
	{
		private System.Windows.Forms.CheckBox chkBubbleHelp;

		private System.Windows.Forms.CheckBox chkIgnoreReferences;

		private System.Windows.Forms.CheckBox chkRevisionsModeWarning;

		private System.Windows.Forms.Label lblRevisionsMode;

		private System.Windows.Forms.ComboBox cboRevisionsMode;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnCancel;

		public Preferences oPreferences;

		public OptionsForm(Preferences oPrefs)
		{
			this.InitializeComponent();
			oPreferences = oPrefs;
			this.chkBubbleHelp.Checked = oPreferences.blnBubbleHelp;
			this.chkIgnoreReferences.Checked = oPreferences.blnIgnoreReferences;
			this.chkRevisionsModeWarning.Checked = oPreferences.blnRevisionsModeWarning;
			// GetNames lists the members ordered by value, so item i maps to the member whose
			// value is i, as the casts here and in btnOK_Click assume; that holds while the values
			// run 0, 1, 2 without gaps.
			this.cboRevisionsMode.Items.AddRange(Enum.GetNames(typeof(Preferences.RevisionsMode)));
			// The items must be added before SelectedIndex is set, or the index would be out of
			// range.
			this.cboRevisionsMode.SelectedIndex = (int)oPreferences.revMode;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			oPreferences.blnBubbleHelp = this.chkBubbleHelp.Checked;
			oPreferences.blnIgnoreReferences = this.chkIgnoreReferences.Checked;
			oPreferences.blnRevisionsModeWarning = this.chkRevisionsModeWarning.Checked;
			oPreferences.revMode = (Preferences.RevisionsMode)this.cboRevisionsMode.SelectedIndex;
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.chkBubbleHelp = new System.Windows.Forms.CheckBox();
			this.chkIgnoreReferences = new System.Windows.Forms.CheckBox();
			this.chkRevisionsModeWarning = new System.Windows.Forms.CheckBox();
			this.lblRevisionsMode = new System.Windows.Forms.Label();
			this.cboRevisionsMode = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.chkBubbleHelp.Location = new System.Drawing.Point(12, 12);
			this.chkBubbleHelp.Name = "chkBubbleHelp";
			this.chkBubbleHelp.Size = new System.Drawing.Size(330, 24);
			this.chkBubbleHelp.TabIndex = 0;
			this.chkBubbleHelp.Text = "Show bubble help";
			this.chkIgnoreReferences.Location = new System.Drawing.Point(12, 42);
			this.chkIgnoreReferences.Name = "chkIgnoreReferences";
			this.chkIgnoreReferences.Size = new System.Drawing.Size(330, 24);
			this.chkIgnoreReferences.TabIndex = 1;
			this.chkIgnoreReferences.Text = "Ignore the references section";
			this.lblRevisionsMode.Location = new System.Drawing.Point(12, 76);
			this.lblRevisionsMode.Name = "lblRevisionsMode";
			this.lblRevisionsMode.Size = new System.Drawing.Size(330, 20);
			this.lblRevisionsMode.TabIndex = 2;
			this.lblRevisionsMode.Text = "Check with tracked changes hidden:";
			this.cboRevisionsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRevisionsMode.Location = new System.Drawing.Point(12, 99);
			this.cboRevisionsMode.Name = "cboRevisionsMode";
			this.cboRevisionsMode.Size = new System.Drawing.Size(160, 24);
			this.cboRevisionsMode.TabIndex = 3;
			this.chkRevisionsModeWarning.Location = new System.Drawing.Point(12, 132);
			this.chkRevisionsModeWarning.Name = "chkRevisionsModeWarning";
			this.chkRevisionsModeWarning.Size = new System.Drawing.Size(330, 24);
			this.chkRevisionsModeWarning.TabIndex = 4;
			this.chkRevisionsModeWarning.Text = "Warn before hiding tracked changes";
			this.btnOK.Location = new System.Drawing.Point(184, 170);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 5;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(266, 170);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 213);
			this.Controls.Add(this.chkBubbleHelp);
			this.Controls.Add(this.chkIgnoreReferences);
			this.Controls.Add(this.lblRevisionsMode);
			this.Controls.Add(this.cboRevisionsMode);
			this.Controls.Add(this.chkRevisionsModeWarning);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.Text = "Options";
			this.ResumeLayout(false);
		}
	}
}
