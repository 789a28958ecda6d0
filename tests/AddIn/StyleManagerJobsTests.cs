using System;
using System.Linq;
using System.Windows.Forms;
using BitFactory.Logging;
using IxvoTro;
using TorvoTor.PerfectIt.Styles;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.AddIn
{
    public class StyleManagerJobsTests : PaneHarness
    {
        public StyleManagerJobsTests() : base("Text.\r") { }

        // Opened as advanced_Click opens it, on the pane's style sheets, log and preferences.
        private AdvancedForm OpenManager()
        {
            Preferences prefs = Field<Preferences>("preferences");
            var form = new AdvancedForm(Field<Definitions>("styleDefinitions"), Field<MemoryLogger>("logger"), prefs.strDefaultStyle, prefs);
            form.Show();
            return form;
        }

        [Fact]
        public void Manager_NewSheetBecomesCurrentAndDefault_DeletingItFallsBackToTheDefaultSheet()
        {
            AdvancedForm form = OpenManager();
            Definitions styles = form.oStyles;
            Answer(f =>
            {
                if (f is InputBox) { f.Controls["txtInput"].Text = "House"; Click(f, "btnOK"); }
                else if (f is ConfirmBox) Click(f, "btnOK");
                else if (f is Msgbox) Click(f, "btnYes");
            });

            Get<Button>(form, "newButton").PerformClick();
            Assert.Equal("House", styles.CurrentStyle);
            Assert.Contains("House", Get<ComboBox>(form, "currentStyleComboBox").Items.Cast<string>());
            Get<ComboBox>(form, "defaultStyleComboBox").SelectedItem = "House";
            Assert.Equal("House", form.strDefaultStyle);

            // Import, export and combine take their file filter from a hidden string, which the file
            // dialog refuses before it opens (export asks first whether to add to the file: Yes).
            foreach (string button in new[] { "importButton", "exportButton", "combineButton" })
                Assert.Throws<ArgumentException>(() => Get<Button>(form, button).PerformClick());

            Get<Button>(form, "deleteButton").PerformClick();

            Assert.DoesNotContain("House", styles.GetTables(string.Empty));
            Assert.Equal(ResourceStrings.fEnUs(1446251872), styles.CurrentStyle); // the default sheet
            var saved = new Preferences();
            saved.ReadFromFile();
            Assert.NotEqual("House", saved.strDefaultStyle);
            Assert.Empty(dialogs);
            form.Close();
        }

        [Fact]
        public void Manager_ConfigurationButton_TheEditorCannotOpenTheDatabase_TheErrorFormShowsItsLog()
        {
            string report = null;
            Answer(f =>
            {
                if (f is AdvancedForm)
                {
                    Get<Button>(f, "button7").PerformClick(); // the import configuration mode
                    Get<Button>(f, "okButton").PerformClick();
                }
                else if (f is ExceptionForm) report = f.Controls["txtResult"].Text;
            });

            Field<Button>("editStylesButton").PerformClick();

            // The editor's connection string is a hidden string: it logs the failure and closes
            // itself; the manager keeps the error, and once it closes the pane shows the log, and
            // declining to continue hides the pane.
            Assert.Equal(new[] { "ExceptionForm: " }, dialogs);
            Assert.Contains("StyleSheetEditor..ctor", report);
            Assert.True(Get<bool>(pane, "blnMustClose"));
            Assert.False(pane.Visible);
        }

        [Fact]
        public void ConfirmBoxCancelIgnoresItsTick_ExceptionFormCopiesItsLogAndContinuesOrCancels()
        {
            var confirm = new ConfirmBox(true, "Hide the revisions?");
            confirm.Show();
            ((CheckBox)confirm.Controls["chkOptional"]).Checked = true;
            Click(confirm, "btnCancel");
            Assert.Equal(DialogResult.Cancel, confirm.DialogResult);
            Assert.False(confirm.StopShowingCheckbox);

            var report = new ExceptionForm("The log", true);
            report.Show();
            Click(report, "btnOpenBrowser");
            Assert.Equal("The log", Clipboard.GetText());
            Click(report, "btnContinue");
            Assert.Equal(DialogResult.OK, report.DialogResult);

            var noContinue = new ExceptionForm("The log", false);
            noContinue.Show();
            Assert.False(noContinue.Controls["btnContinue"].Visible);
            Click(noContinue, "btnCancel");
            Assert.Equal(DialogResult.Cancel, noContinue.DialogResult);
            Assert.Equal(new[] { "MessageBoxForm: " }, dialogs); // the copy's notice
        }
    }
}
