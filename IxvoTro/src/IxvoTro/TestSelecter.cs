/*
 * The constructor adds one list row per offered check and records that check's number in
 * arrTestNumbers at the same index. btnOK_Click maps the checked rows back through that list, so
 * the rows and the list must stay in step. Cancel closes the form through btnCancel's DialogResult
 * and saves nothing.
 */
namespace IxvoTro
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using TorvoTor.Licensing;
	using TorvoTor.PerfectIt.Tests;

	/// <summary>
	/// A check box for each check the licence allows, ticked as the preferences select it. As in
	/// the pane, a Standard licence loses the checks Test.testAvailableInStandard refuses and any
	/// other licence is offered every available check. OK saves the ticked checks, and no others,
	/// to the preferences file, which the pane reads again afterwards.
	/// </summary>
	public class TestSelecter : Form
	{
		private System.Windows.Forms.CheckedListBox lstTests;

		private System.Windows.Forms.Button btnOK;

		private System.Windows.Forms.Button btnCancel;

		private Preferences oPreferences;

		/// <summary>The check number of each row of lstTests.</summary>
		private List<int> arrTestNumbers = new List<int>();

		public TestSelecter(Preferences oPrefs, Registration.LicenseType license)
		{
			this.InitializeComponent();
			oPreferences = oPrefs;

			// Captions are indexed by check number, but list rows are not. For a non-Standard
			// licence, checks 1 to 12 fill rows 0 to 11; check 13 is not offered, so check 14
			// takes row 12.
			string[] arrCaptions = new Test(0, 1, string.Empty).TestDescriptionsForSelecter(false);
			bool[] arrAvailable = new TestsAvailable().arrTestsAvailable();
			// The loop starts at 1, so slot 0 is never offered. The upper bound comes from the
			// availability array, not the caption array.
			for (int i = 1; i <= arrAvailable.GetUpperBound(0); i++)
			{
				if (arrAvailable[i] && (license != Registration.LicenseType.Standard || new Test(i, 1, string.Empty).testAvailableInStandard()))
				{
					arrTestNumbers.Add(i);
					this.lstTests.Items.Add(arrCaptions[i], oPreferences.arrTestsSelected[i]);
				}
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The new array starts all false and has the preference array's length, so checks
			// hidden by the licence are cleared as well.
			bool[] arrSelected = new bool[oPreferences.arrTestsSelected.Length];
			foreach (int intRow in this.lstTests.CheckedIndices)
			{
				// Each row index is mapped back to its check number before that check is marked.
				arrSelected[arrTestNumbers[intRow]] = true;
			}
			oPreferences.arrTestsSelected = arrSelected;
			// The preference string is rebuilt from the new array before the file is written.
			oPreferences.WriteTestPrefFromArrayToString();
			oPreferences.WriteToFile();
			// This tells the caller that OK was chosen, so it knows the preferences changed.
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lstTests = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lstTests.CheckOnClick = true;
			this.lstTests.Location = new System.Drawing.Point(12, 12);
			this.lstTests.Name = "lstTests";
			this.lstTests.Size = new System.Drawing.Size(400, 400);
			this.lstTests.TabIndex = 0;
			this.btnOK.Location = new System.Drawing.Point(254, 422);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(76, 31);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(336, 422);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(76, 31);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(120, 120);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(424, 465);
			this.Controls.Add(this.lstTests);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TestSelecter";
			this.Text = "Select checks";
			this.ResumeLayout(false);
		}
	}
}
