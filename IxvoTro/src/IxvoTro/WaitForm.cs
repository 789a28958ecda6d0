/*
 * A fixed, topmost dialog whose label and bar the caller updates step by step. Each update calls
 * Refresh, which repaints the control at once instead of waiting for the message loop.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Shown while a check runs: what it is doing and a progress bar. The bar spans the pane's
	/// 50-unit progress scale (ResetProgressTracking, setRate); steps past the end stop there.
	/// </summary>
	public class WaitForm : Form
	{
		private System.Windows.Forms.Label lblInstruction;

		private System.Windows.Forms.ProgressBar prgProgress;

		public WaitForm()
		{
			this.InitializeComponent();
		}

		public string strInstructionText
		{
			get { return this.lblInstruction.Text; }
			set { this.lblInstruction.Text = value; }
		}

		/// <summary>Adds a line under the text shown.</summary>
		public void AddInstruction(string strInstruction)
		{
			// If the label is empty, the text is shown alone, without a leading blank line.
			// Otherwise it is appended after a newline.
			this.lblInstruction.Text = string.IsNullOrEmpty(this.lblInstruction.Text) ? strInstruction : this.lblInstruction.Text + Environment.NewLine + strInstruction;
			this.lblInstruction.Refresh();
		}

		public void AddToProgress(int intSteps)
		{
			// Math.Min caps the value at Maximum (50). At 48, adding 5 gives 50, not 53;
			// ProgressBar would throw on a value above Maximum.
			this.prgProgress.Value = Math.Min(this.prgProgress.Maximum, this.prgProgress.Value + intSteps);
			this.prgProgress.Refresh();
		}

		public void ResetProgress()
		{
			this.prgProgress.Value = 0;
		}

		private void InitializeComponent()
		{
			this.lblInstruction = new System.Windows.Forms.Label();
			this.prgProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			this.lblInstruction.Location = new System.Drawing.Point(12, 9);
			this.lblInstruction.Name = "lblInstruction";
			this.lblInstruction.Size = new System.Drawing.Size(330, 60);
			this.lblInstruction.TabIndex = 0;
			this.prgProgress.Location = new System.Drawing.Point(12, 76);
			this.prgProgress.Maximum = 50;
			this.prgProgress.Name = "prgProgress";
			this.prgProgress.Size = new System.Drawing.Size(330, 22);
			this.prgProgress.TabIndex = 1;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 110);
			this.ControlBox = false;
			this.Controls.Add(this.lblInstruction);
			this.Controls.Add(this.prgProgress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WaitForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PerfectIt - please wait";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
