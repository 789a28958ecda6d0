/*
 * A modal confirmation dialog. The constructor sets the question text and the title, shows or
 * hides the optional checkbox, and can hide Cancel. OK copies the checkbox state into
 * StopShowingCheckbox and closes with DialogResult.OK. Cancel closes with DialogResult.Cancel.
 * Callers read StopShowingCheckbox after the dialog returns.
 */
namespace IxvoTro
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class ConfirmBox : Form
	{
		private System.Windows.Forms.Label lblQuestion;

		/// <summary>
		/// This is set only by OK, so a Cancel leaves it false.
		/// </summary>
		public bool StopShowingCheckbox;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.CheckBox chkOptional;

		private System.ComponentModel.IContainer components;

		public ConfirmBox(bool ShowOptionalCheckbox, string strQuestionToUser, bool ShowCancel = true, string strTitle = "")
		{
			this.InitializeComponent();
			this.chkOptional.Visible = ShowOptionalCheckbox;
			this.lblQuestion.Text = strQuestionToUser;

			if (!ShowCancel)
			{
				this.btnCancel.Hide();
			}

			// The default empty title replaces the caption set in InitializeComponent, which
			// leaves the title bar blank.
			this.Text = strTitle;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			StopShowingCheckbox = this.chkOptional.Checked;
			DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.chkOptional = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.lblQuestion.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblQuestion.Location = new System.Drawing.Point(12, 9);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(288, 88);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Question";
			this.btnCancel.Location = new System.Drawing.Point(142, 127);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler((object sender, System.EventArgs e)
				=>
				{
					DialogResult = DialogResult.Cancel;
					this.Close();
				});
			
			this.btnOK.Location = new System.Drawing.Point(224, 127);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.chkOptional.AutoSize = true;
			this.chkOptional.Location = new System.Drawing.Point(12, 100);
			this.chkOptional.Name = "chkOptional";
			this.chkOptional.Size = new System.Drawing.Size(147, 21);
			this.chkOptional.TabIndex = 5;
			this.chkOptional.Text = "Don\'t ask me again";
			this.chkOptional.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(312, 170);
			ControlBox = false;
			this.Controls.Add(this.chkOptional);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblQuestion);
			MaximizeBox = false;
			MinimizeBox = false;
			this.Name = "ConfirmBox";
			this.Text = "PerfectIt";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
