/*
 * A fixed dialog of three labels and one OK button that is both accept and cancel button, so Enter
 * and Escape both close it with DialogResult OK.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// The add-in's version and who it is licensed to, with which licence (the pane passes the
	/// trial texts when the licence does not verify).
	/// </summary>
	public class AboutForm : Form
	{
		private System.Windows.Forms.Label lblVersion;

		private System.Windows.Forms.Label lblKeyOwner;

		private System.Windows.Forms.Label lblLicence;

		private System.Windows.Forms.Button btnOK;

		public AboutForm(string strKeyOwner, string strPrimeName)
		{
			// InitializeComponent must run first, as the labels are null until it makes them.
			this.InitializeComponent();
			// The version comes from the assembly's own metadata.
			this.lblVersion.Text = "PerfectIt " + typeof(AboutForm).Assembly.GetName().Version;
			this.lblKeyOwner.Text = "Licensed to: " + strKeyOwner;
			this.lblLicence.Text = "Licence: " + strPrimeName;
		}

		private void InitializeComponent()
		{
			this.lblVersion = new System.Windows.Forms.Label();
			this.lblKeyOwner = new System.Windows.Forms.Label();
			this.lblLicence = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblVersion.Location = new System.Drawing.Point(12, 12);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(330, 22);
			this.lblVersion.TabIndex = 0;
			this.lblKeyOwner.Location = new System.Drawing.Point(12, 40);
			this.lblKeyOwner.Name = "lblKeyOwner";
			this.lblKeyOwner.Size = new System.Drawing.Size(330, 22);
			this.lblKeyOwner.TabIndex = 1;
			this.lblLicence.Location = new System.Drawing.Point(12, 68);
			this.lblLicence.Name = "lblLicence";
			this.lblLicence.Size = new System.Drawing.Size(330, 22);
			this.lblLicence.TabIndex = 2;
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(266, 100);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 143);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblKeyOwner);
			this.Controls.Add(this.lblLicence);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.Text = "About";
			this.ResumeLayout(false);
		}
	}
}
