/*
 * Cancel and Escape close the form through the Cancel button's DialogResult alone; OK goes through
 * btnOK_Click, the only place TextInputted is set.
 */
namespace IxvoTro
{
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Asks for one line of text, starting from strInitialText. OK sets TextInputted and the
	/// DialogResult OK; Cancel leaves TextInputted empty.
	/// </summary>
	public class InputBox : Form
	{
		private System.Windows.Forms.Label lblPrompt;

		private System.Windows.Forms.TextBox txtInput;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnCancel;

		public string TextInputted = string.Empty;

		public InputBox(string strPrompt, string strInitialText)
		{
			this.InitializeComponent();
			this.lblPrompt.Text = strPrompt;
			this.txtInput.Text = strInitialText;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The box is read before closing, so typed text, or strInitialText left unchanged, is
			// returned, and an emptied box returns an empty string.
			TextInputted = this.txtInput.Text;
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lblPrompt = new System.Windows.Forms.Label();
			this.txtInput = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblPrompt.Location = new System.Drawing.Point(12, 9);
			this.lblPrompt.Name = "lblPrompt";
			this.lblPrompt.Size = new System.Drawing.Size(330, 48);
			this.lblPrompt.TabIndex = 0;
			this.txtInput.Location = new System.Drawing.Point(12, 62);
			this.txtInput.Name = "txtInput";
			this.txtInput.Size = new System.Drawing.Size(330, 22);
			this.txtInput.TabIndex = 1;
			this.btnOK.Location = new System.Drawing.Point(184, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(266, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(354, 139);
			this.ControlBox = false;
			this.Controls.Add(this.lblPrompt);
			this.Controls.Add(this.txtInput);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.Text = "PerfectIt";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
