/*
 * Shows an error log in an editable box and closes with OK (Continue) or Cancel. Another button
 * copies the box text to the clipboard, and a third sends the log by handing the shell a URL. The
 * log is also saved in logText at construction, so edits made in the box reach the clipboard but
 * not the URL.
 */
namespace IxvoTro
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	public class ExceptionForm : Form
	{
		private System.Windows.Forms.TextBox txtResult;

		private System.Windows.Forms.Label lblInsts1;

		private System.Windows.Forms.Button btnEmail;

		private System.Windows.Forms.Button btnContinue;

		private System.Windows.Forms.Label lblInsts2;

		private System.Windows.Forms.Label lblMsg;

		private System.Windows.Forms.Button btnCancel;

		private System.Windows.Forms.Button btnOpenBrowser;

		private string logText;

		private System.ComponentModel.IContainer components;

		public ExceptionForm(string strLogText, bool blnShowContinue)
		{
			this.InitializeComponent();
			this.txtResult.Text = strLogText;
			this.logText = strLogText;

			if (!blnShowContinue)
			{
				this.btnContinue.Visible = false;
				this.lblInsts2.Visible = false;
				// Cancel moves up into Continue's slot so that no gap is left in the button
				// column.
				this.btnCancel.Top = this.btnContinue.Top;
			}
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
			this.txtResult = new System.Windows.Forms.TextBox();
			this.lblInsts1 = new System.Windows.Forms.Label();
			this.btnEmail = new System.Windows.Forms.Button();
			this.btnContinue = new System.Windows.Forms.Button();
			this.lblInsts2 = new System.Windows.Forms.Label();
			this.lblMsg = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOpenBrowser = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.txtResult.Location = new System.Drawing.Point(12, 145);
			this.txtResult.Multiline = true;
			this.txtResult.Name = "txtResult";
			this.txtResult.Size = new System.Drawing.Size(563, 332);
			this.txtResult.TabIndex = 0;
			this.txtResult.TextChanged += new System.EventHandler((object sender, System.EventArgs e)
				=>
				{
				});

			this.lblInsts1.Location = new System.Drawing.Point(9, 16);
			this.lblInsts1.Name = "lblInsts1";
			this.lblInsts1.Size = new System.Drawing.Size(424, 54);
			this.lblInsts1.TabIndex = 1;
			this.lblInsts1.Text = "There was an error importing the PerfectIt char_styles. There was an error import" +
			"ing " +
			"Word\'s character styles. Info: ";
			this.btnEmail.Location = new System.Drawing.Point(455, 39);
			this.btnEmail.Name = "btnEmail";
			this.btnEmail.Size = new System.Drawing.Size(120, 30);
			this.btnEmail.TabIndex = 2;
			this.btnEmail.Text = "Send as email";
			this.btnEmail.UseVisualStyleBackColor = true;
			this.btnEmail.Click += new System.EventHandler(this.btnEmail_Click);
			
			this.btnContinue.Location = new System.Drawing.Point(455, 75);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.Size = new System.Drawing.Size(120, 30);
			this.btnContinue.TabIndex = 3;
			this.btnContinue.Text = "Continue";
			this.btnContinue.UseVisualStyleBackColor = true;
			this.btnContinue.Click += new System.EventHandler((object sender, System.EventArgs e)
				=>
				{
					DialogResult = DialogResult.OK;
					this.Close();
				});
			
			this.lblInsts2.Location = new System.Drawing.Point(9, 70);
			this.lblInsts2.Name = "lblInsts2";
			this.lblInsts2.Size = new System.Drawing.Size(424, 55);
			this.lblInsts2.TabIndex = 4;
			this.lblInsts2
				.Text = "Send the text of this error message via email or click Continue to ignore this e" +
			"rror. In the latter case you may experience unexpected behaviour. Please restart" +
			" Microsoft Word.";
			this.lblMsg.AutoSize = true;
			this.lblMsg.Location = new System.Drawing.Point(9, 127);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(91, 17);
			this.lblMsg.TabIndex = 5;
			this.lblMsg.Text = "Message details";
			this.btnCancel.Location = new System.Drawing.Point(455, 109);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(120, 30);
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler((object sender, System.EventArgs e)
				=>
				{
					DialogResult = DialogResult.Cancel;
					this.Close();
				});
			
			this.btnOpenBrowser.Location = new System.Drawing.Point(455, 3);
			this.btnOpenBrowser.Name = "btnOpenBrowser";
			this.btnOpenBrowser.Size = new System.Drawing.Size(120, 30);
			this.btnOpenBrowser.TabIndex = 7;
			this.btnOpenBrowser
				.Text = "Send via browser";
			this.btnOpenBrowser.UseVisualStyleBackColor = true;
			this.btnOpenBrowser.Click += new System.EventHandler(this.btnOpenBrowser_Click);
			AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(587, 489);
			ControlBox = false;
			this.Controls.Add(this.btnOpenBrowser);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblMsg);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.btnEmail);
			this.Controls.Add(this.lblInsts1);
			this.Controls.Add(this.txtResult);
			this.Controls.Add(this.lblInsts2);
			this.Name = "ExceptionForm";
			this.Text = "There was an error importing the PerfectIt character styles";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void btnEmail_Click(object sender, System.EventArgs e)
		{
			this.SendEmail(ResourceStrings.aj(1446255005));
		}

		private void SendEmail(string message)
		{
			message = ResourceStrings.aj(1446255081) + this.logText;
			
			// Above 2000 characters the message is trimmed. One resource substring is removed, and
			// the text from the start marker up to the end marker is cut. For example, markers at
			// 100 and 300 drop characters 100 to 299.
			if (message.Length > 2000)
			{
				message = message.Replace(ResourceStrings.aj(1446254829), string.Empty);
				int startIndex = message.IndexOf(ResourceStrings.aj(1446256421));
				int endIndex = message.IndexOf(ResourceStrings.aj(1446256442));
				
				if (((startIndex > -1) & (endIndex > -1)) && (endIndex > startIndex))
				{
					message = message.Substring(0, startIndex) + message.Substring(endIndex, message.Length - endIndex);
				}

				int markerIndex = message.IndexOf(ResourceStrings.aj(1446256398));
				
				// A marker past 1995 would be lost in the final cut to 2000. So up to 430
				// characters, starting 400 before the marker, are copied to the front between two
				// resource strings.
				if (markerIndex > 1995)
				{
					// A marker below 400 gives a negative start and Substring throws; fewer than
					// 430 characters from the start take only what remains.
					int excerptStart = markerIndex - 400;
					message = ResourceStrings.aj(1446256410) + message.Substring(excerptStart, Math.Min(430, message.Length - excerptStart)) + ResourceStrings.aj(1446256492) + message;
				}

				message = message.Substring(0, Math.Min(2000, message.Length));
			}

			try
			{
				// Escaping keeps the message as one URL component. UseShellExecute lets the system
				// open the URL with its default handler.
				string url = ResourceStrings.aj(1446256500) + Uri.EscapeDataString(message);
				
				var process = new Process();
				process.StartInfo.FileName = url;
				process.StartInfo.UseShellExecute = true;
				process.StartInfo.RedirectStandardOutput = false;
				process.Start();
			}
			catch (Exception)
			{
				MessageBox
					.Show(ResourceStrings.aj(1446256521));
			}
		}

		private void btnOpenBrowser_Click(object sender, System.EventArgs e)
		{
			Clipboard.SetText(this.txtResult.Text);
			MessageBox.Show(ResourceStrings.aj(1446256210));
		}
	}
}
