/*
 * One dialog serves both layouts: InitializeComponent makes all four buttons, and the constructor
 * hides the set not wanted and points Enter and Escape at the right ones.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A message with an OK button, or with Yes, No and Cancel when blnYesNoCancel is true (the
	/// export question in AdvancedForm reads those three). The button pressed is the DialogResult;
	/// strTitle, when given, is the window title.
	/// </summary>
	public class Msgbox : Form
	{
		private System.Windows.Forms.Label lblMessage;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnYes;

		private System.Windows.Forms.Button btnNo;

		private System.Windows.Forms.Button btnCancel;

		public Msgbox(string strMsg, string strTitle, bool blnYesNoCancel)
		{
			this.InitializeComponent();
			this.lblMessage.Text = strMsg;

			if (!string.IsNullOrEmpty(strTitle))
			{
				this.Text = strTitle;
			}

			// btnOK sits in the same place as btnCancel, so only one of the two may be visible at
			// a time.
			this.btnOK.Visible = !blnYesNoCancel;
			this.btnYes.Visible = blnYesNoCancel;
			this.btnNo.Visible = blnYesNoCancel;
			this.btnCancel.Visible = blnYesNoCancel;
			// With Yes, No and Cancel, Enter answers Yes and Escape answers Cancel; with OK alone
			// both keys give OK.
			this.AcceptButton = blnYesNoCancel ? this.btnYes : this.btnOK;
			this.CancelButton = blnYesNoCancel ? this.btnCancel : this.btnOK;
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblMessage.Location = new System.Drawing.Point(12, 9);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(330, 100);
			this.lblMessage.TabIndex = 0;
			this.btnYes.DialogResult = DialogResult.Yes;
			this.btnYes.Location = new System.Drawing.Point(102, 118);
			this.btnYes.Name = "btnYes";
			this.btnYes.Size = new System.Drawing.Size(76, 31);
			this.btnYes.TabIndex = 1;
			this.btnYes.Text = "Yes";
			this.btnNo.DialogResult = DialogResult.No;
			this.btnNo.Location = new System.Drawing.Point(184, 118);
			this.btnNo.Name = "btnNo";
			this.btnNo.Size = new System.Drawing.Size(76, 31);
			this.btnNo.TabIndex = 2;
			this.btnNo.Text = "No";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(266, 118);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(266, 118);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 161);
			this.ControlBox = false;
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnYes);
			this.Controls.Add(this.btnNo);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Msgbox";
			this.Text = "PerfectIt";
			this.ResumeLayout(false);
		}
	}
}
