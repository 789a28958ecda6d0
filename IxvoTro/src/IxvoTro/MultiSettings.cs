/*
 * Only btnOK_Click fills the public fields and sets OK; Cancel closes through its DialogResult and
 * leaves both fields empty, so callers should read them only after OK.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Settings of the multi-document harness: which run to repeat over the documents and the
	/// folders that hold them. OK sets strTestName to one of the three run names the pane knows and
	/// strFolderList to the folders, one per line, separated by "\r" as the harness splits them.
	/// </summary>
	public class MultiSettings : Form
	{
		private System.Windows.Forms.Label lblTestName;

		private System.Windows.Forms.ComboBox cboTestName;

		private System.Windows.Forms.Label lblFolderList;

		private System.Windows.Forms.TextBox txtFolderList;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnCancel;

		public string strTestName = string.Empty;

		public string strFolderList = string.Empty;

		public MultiSettings()
		{
			this.InitializeComponent();
			// The list is a DropDownList, so strTestName can only be one of these three texts, and
			// index 0 makes the first the default.
			this.cboTestName.Items.AddRange(new object[] { "Hyphenate errors", "Dash errors", "Consistency checks" });
			this.cboTestName.SelectedIndex = 0;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			strTestName = this.cboTestName.Text;
			// Lines splits the box at its line breaks, so folders C:\A and C:\B typed on two lines
			// give "C:\A\rC:\B"; blank lines stay as empty entries.
			strFolderList = string.Join("\r", this.txtFolderList.Lines);
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lblTestName = new System.Windows.Forms.Label();
			this.cboTestName = new System.Windows.Forms.ComboBox();
			this.lblFolderList = new System.Windows.Forms.Label();
			this.txtFolderList = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblTestName.Location = new System.Drawing.Point(12, 12);
			this.lblTestName.Name = "lblTestName";
			this.lblTestName.Size = new System.Drawing.Size(330, 20);
			this.lblTestName.TabIndex = 0;
			this.lblTestName.Text = "Run:";
			this.cboTestName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTestName.Location = new System.Drawing.Point(12, 35);
			this.cboTestName.Name = "cboTestName";
			this.cboTestName.Size = new System.Drawing.Size(200, 24);
			this.cboTestName.TabIndex = 1;
			this.lblFolderList.Location = new System.Drawing.Point(12, 70);
			this.lblFolderList.Name = "lblFolderList";
			this.lblFolderList.Size = new System.Drawing.Size(330, 20);
			this.lblFolderList.TabIndex = 2;
			this.lblFolderList.Text = "Folders of documents, one per line:";
			this.txtFolderList.Location = new System.Drawing.Point(12, 93);
			this.txtFolderList.Multiline = true;
			this.txtFolderList.Name = "txtFolderList";
			this.txtFolderList.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtFolderList.Size = new System.Drawing.Size(330, 120);
			this.txtFolderList.TabIndex = 3;
			this.txtFolderList.WordWrap = false;
			this.btnOK.Location = new System.Drawing.Point(184, 225);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(266, 225);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 268);
			this.Controls.Add(this.lblTestName);
			this.Controls.Add(this.cboTestName);
			this.Controls.Add(this.lblFolderList);
			this.Controls.Add(this.txtFolderList);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MultiSettings";
			this.Text = "Multi-document run";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
