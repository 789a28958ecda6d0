/*
 * A form built entirely in code around one read-only text box and a Close button. The constructor
 * builds the controls first, then sets the report text and the window title.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Shows a report (summary of a run, abbreviation table, log, comments) read-only in a
	/// scrolling box; its text can be selected and copied.
	/// </summary>
	public class ReportDisplay : Form
	{
		private System.Windows.Forms.TextBox txtReport;

		private System.Windows.Forms.Button btnClose;

		public ReportDisplay(string strText, string strTitle)
		{
			// txtReport is created here, so this call must come before its Text is set.
			this.InitializeComponent();
			this.txtReport.Text = strText;
			this.Text = strTitle;
		}

		private void InitializeComponent()
		{
			this.txtReport = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtReport.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtReport.Location = new System.Drawing.Point(12, 12);
			this.txtReport.Multiline = true;
			this.txtReport.Name = "txtReport";
			this.txtReport.ReadOnly = true;
			this.txtReport.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtReport.Size = new System.Drawing.Size(496, 380);
			this.txtReport.TabIndex = 1;
			this.txtReport.WordWrap = false;
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(432, 402);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(76, 31);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(520, 445);
			this.Controls.Add(this.txtReport);
			this.Controls.Add(this.btnClose);
			this.MinimizeBox = false;
			this.Name = "ReportDisplay";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
