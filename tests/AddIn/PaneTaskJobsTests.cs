/*
 * Drives the task pane's menu items, buttons and dialogs through the shared harness against a
 * short three-paragraph document. It then checks what reaches the saved preferences file, the
 * pane's fields, the Word document and the list of closed dialogs. Each test queues an Answer for
 * the modal forms it expects, triggers one control, and lets the harness record and close whatever
 * modal forms remain. Tests that must pass the licence check start with StartBehindLicence, or set
 * wordApp and docRange themselves before calling the pane's private methods by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxvoTro;
using TorvoTor.PerfectIt.Tests;
using Xunit;

namespace UnitTests.AddIn
{
    // The harness, plus answers to chosen dialogs and the start behind the licence check.
    public class PaneTaskJobsTests : PaneHarness
    {
        /// <summary>
        /// Each of the three paragraphs ends in \r and pairs a British -ise spelling with an
        /// American -ize one, so spelling results report one of each. The two spaces after the
        /// first full stop, the three after the exclamation mark and the tab before the second
        /// paragraph mark give the end-screen space tasks something to remove.
        /// </summary>
        private const string Text = "We organise it.  They organize it.\rWe realise it!   They realize it.\t\rWe recognise it. They recognize it.\r";

        public PaneTaskJobsTests() : base(Text) { }

        /// <summary>
        /// Reads the preferences file afresh and parses its test-preferences string, so assertions
        /// see what the pane wrote to disk rather than any object it holds in memory.
        /// </summary>
        private static Preferences Saved()
        {
            var prefs = new Preferences();
            prefs.ReadFromFile();
            prefs.FillTestPrefsArrayFromString();
            return prefs;
        }

        [Fact]
        public void StyleManager_OkWithADefaultSheet_SavesItAndShowsTheCurrentSheet()
        {
            // The style manager opens modally, so the answer runs from the harness's Idle handler.
            // It picks the default sheet and presses OK; the empty dialogs list then shows no
            // modal form was left for the harness to close.
            Answer(f =>
            {
                var defaults = Get<ComboBox>(f, "defaultStyleComboBox");
                defaults.SelectedItem = "PerfectItDev";
                Get<Button>(f, "okButton").PerformClick();
            });

            // The edit-styles button opens the manager. The chosen sheet must be both saved as the
            // default and shown as the pane's current sheet.
            Field<Button>("editStylesButton").PerformClick();

            Assert.Empty(dialogs);
            Assert.Equal("PerfectItDev", Saved().strDefaultStyle);
            Assert.Equal("PerfectItDev", Field<ComboBox>("styleCombo").Text);
        }

        [Fact]
        public void SelectChecks_OkReadsTheTickedChecksBackAndCountsThemInTheSummary()
        {
            // Every row is ticked except row 1. With row n standing for check n+1, that clears
            // check 2 only, so checks 1 and 32 stay selected.
            Answer(f =>
            {
                var list = (CheckedListBox)f.Controls["lstTests"];
                for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, i != 1); // row 1 is check 2
                Click(f, "btnOK");
            });

            // The spelling menu item opens the check-selection dialog; on OK the pane reads the
            // ticks back into arrTestsSelected and rewrites summaryTextBox.
            Field<ToolStripMenuItem>("spellingMenuItem").PerformClick();

            Assert.False(pane.arrTestsSelected[2]);
            Assert.True(pane.arrTestsSelected[1] && pane.arrTestsSelected[32]);
            // 26 of the 27 checks (33, the end screen, is not counted)
            Assert.Equal("26" + ResourceStrings.GetString(1446261949) + "27", Field<TextBox>("summaryTextBox").Text);
        }

        [Fact]
        public void Options_NeverWhileTrackingChanges_AsksToSwitchToAutomatic_ThenWarnsAndHidesRevisions()
        {
            // The Word application and document range are set directly, as StartBehindLicence
            // does, so the options dialog's OK has a document to act on.
            Set("wordApp", pane.WordAppObj);
            Set("docRange", doc.Range());
            pane.FunctionChooser = 1; // on a check's screen, where OK applies the mode
            // Tracking changes is switched on so that choosing Never meets a document that is
            // recording revisions.
            doc.TrackRevisions = true;
            var asked = new List<string>();
            // The options form sets Never, ticks the revisions warning and unticks bubble help.
            // Every other modal is a question box: its text is recorded, its optional tick is set
            // only where that tick is visible, and OK is pressed.
            Answer(f =>
            {
                if (f is OptionsForm)
                {
                    ((ComboBox)f.Controls["cboRevisionsMode"]).SelectedIndex = (int)Preferences.RevisionsMode.Never;
                    ((CheckBox)f.Controls["chkRevisionsModeWarning"]).Checked = true;
                    ((CheckBox)f.Controls["chkBubbleHelp"]).Checked = false;
                    Click(f, "btnOK");
                }
                else
                {
                    asked.Add(f.Controls["lblQuestion"].Text);
                    ((CheckBox)f.Controls["chkOptional"]).Checked = f.Controls["chkOptional"].Visible;
                    Click(f, "btnOK");
                }
            });

            // The format menu item opens the options dialog.
            Field<ToolStripMenuItem>("formatMenuItem").PerformClick();

            // Exactly two questions, in this order, with their texts taken from the string table
            // rather than written out.
            Assert.Equal(new[] { StringTable.aj(1446266487), StringTable.aj(1446266124) }, asked);
            Preferences saved = Saved();
            // Never was chosen, yet Automatic is saved, after the question boxes were answered
            // with OK. The warning preference is also saved false, even though the options form
            // ticked it.
            Assert.Equal(Preferences.RevisionsMode.Automatic, saved.revMode);
            Assert.False(saved.blnRevisionsModeWarning);
            // Bubble help must be off both in the file and on the pane's own checkbox, so the
            // option reaches the pane as well as the file.
            Assert.False(saved.blnBubbleHelp || Field<CheckBox>("bubbleHelpCheck").Checked);
            Assert.True(Get<bool>(pane, "blnSelectionSearch"));
            Assert.False(doc.ShowRevisions);
        }

        [Fact]
        public void BubbleHelp_TickedIsSaved_AndTheThirdResultScreenShowsItsTip()
        {
            var check = Field<CheckBox>("bubbleHelpCheck");
            check.Checked = false;
            // Invoking the protected OnClick runs the checkbox's own click behaviour, which flips
            // it from unticked to ticked, and then the pane's handler saves it.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(check, new object[] { EventArgs.Empty });
            Assert.True(check.Checked && Saved().blnBubbleHelp);

            // Check 4 runs with only the end screen (33) also selected.
            StartBehindLicence(4, 33);
            // The flags array is fetched once, before the clicks; the later asserts read that same
            // array object.
            bool[] flags = Get<bool[]>(Field<object>("TaskState"), "flags");
            // Each No press moves on one result screen. After the first press flag 3 is still
            // clear; the second press reaches the third screen and sets it.
            Field<Button>("NoButton").PerformClick();
            Assert.False(flags[3]);
            Field<Button>("NoButton").PerformClick();

            Assert.True(flags[3]); // the explanatory-text tip, shown once its flag is set
        }

        [Fact]
        public void RunAll_TheLicenceRefuses_BehindItTheSelectedChecksMakeTheReport()
        {
            // Report windows already open are counted, so the refused run can be shown to add
            // none.
            int intReports = Application.OpenForms.OfType<ReportDisplay>().Count();
            // Run all meets the licence check first. Unlicensed, it shows only the nag screen,
            // which has no message label text, hence the bare class name.
            Field<ToolStripMenuItem>("allTestsMenuItem").PerformClick();
            Assert.Equal(new[] { "NagScreen: " }, dialogs);
            Assert.Equal(intReports, Application.OpenForms.OfType<ReportDisplay>().Count());

            // Behind the check RunAllTests runs checks 1-32 in turn; each selected one adds its results.
            Set("wordApp", pane.WordAppObj);
            Set("docRange", doc.Range());
            // Exactly the checks TestsAvailable reports are selected.
            bool[] arrAvailable = new TestsAvailable().arrTestsAvailable();
            for (int i = 0; i < pane.arrTestsSelected.Length; i++) pane.arrTestsSelected[i] = arrAvailable[i];
            Call("PrepareTaskPane");
            // isUpdatingScreen is set once, while IsRunningAll is set inside the loop, so every
            // check starts in run-all mode whatever the previous check left.
            Set("isUpdatingScreen", true);
            string strResults = string.Empty;
            // FunctionChooser picks the check to run, from 1 to 32; 33, the end screen, is left
            // out.
            for (pane.FunctionChooser = 1; pane.FunctionChooser <= 32; pane.FunctionChooser++)
            {
                Set("IsRunningAll", true);
                Call("RunSelectedTest");
                Test test = Field<Test>("currentTest");
                // Only selected checks add their PresentResults text; an unselected check's
                // currentTest contributes nothing.
                if (pane.arrTestsSelected[pane.FunctionChooser]) strResults += test.PresentResults(1, test, string.Empty);
            }

            // Running behind the check adds no dialog, so the nag screen is still the only one
            // recorded.
            Assert.Equal(new[] { "NagScreen: " }, dialogs);
            Assert.Contains("- organize (1) / organise (1)", strResults);
            Assert.Contains("- recognize (1) / recognise (1)", strResults);
        }

        [Fact]
        public void EndScreenTasks_EachRunsOnTheDocument_AndItsRowIsRedrawnWhenDone()
        {
            StartBehindLicence(4, 33);
            Field<ToolStripMenuItem>("insertMenuItem").PerformClick(); // next check: none left, so the end screen
            Assert.Equal(33, pane.FunctionChooser);
            ListBox list = Field<ListBox>("AdditionalTaskList");
            // The items are captured before the tasks run, so each row can later be compared by
            // reference with its replacement.
            object[] before = list.Items.Cast<object>().ToArray();
            // Report windows open before the tasks are saved, so the one the tasks add can be
            // found with Except.
            var reports = Application.OpenForms.OfType<ReportDisplay>().ToList();

            // Rows 0 to 8 are each selected and run with Go. Nine tasks give eight message boxes;
            // the report window asserted below is not modal, so it is not in dialogs.
            for (int row = 0; row < 9; row++)
            {
                list.SelectedIndex = row;
                Field<Button>("GoButton").PerformClick();
            }

            // Plain text has no revisions, comments, tables of contents or fields to act on.
            Assert.Equal(new[]
            {
                "Msgbox: " + ResourceStrings.Get(1446272785), // no abbreviations found
                "Msgbox: " + ResourceStrings.Get(1446272564),
                "Msgbox: " + ResourceStrings.Get(1446272662),
                "Msgbox: The document has no table of contents.",
                "Msgbox: " + ResourceStrings.Get(1446272293),
                "Msgbox: Removed 3 matches with two spaces between characters.",
                "Msgbox: " + ResourceStrings.Get(1446272138),
                "Msgbox: Removed 1 match with one space after a full stop.",
            }, dialogs);
            // Task 5 leaves one space of each run and drops the tab before the paragraph mark; task 8
            // then takes the space that was left over from the run of three.
            Assert.Equal(Text.Replace(".  ", ". ").Replace("!   ", "! ").Replace("\t", string.Empty), doc.Content.Text);
            // Exactly one new report window must appear. Its title and its spelling pair are
            // checked, then it is closed so it does not outlive the test.
            ReportDisplay log = Application.OpenForms.OfType<ReportDisplay>().Except(reports).Single();
            Assert.Equal(ResourceStrings.Get(1446272282), log.Text);
            Assert.Contains("- organize (1) / organise (1)", log.Controls["txtReport"].Text);
            log.Close();
            // Each row is replaced by its green-light item (the light images are blank placeholders).
            Assert.All(Enumerable.Range(0, 9), i => Assert.NotSame(before[i], list.Items[i]));
        }

        [Fact]
        public void AbbreviationTable_FromTheStartScreen_TheLicenceRefuses_BehindItNoneIsFound()
        {
            // The print menu item asks for the abbreviation table; unlicensed, only the nag screen
            // appears.
            Field<ToolStripMenuItem>("printMenuItem").PerformClick();
            Assert.Equal(new[] { "NagScreen: " }, dialogs);

            // Behind the check: the document is read, then the table is made; the abbreviation
            // patterns are hidden strings, so it is empty (and no error is reported).
            Set("wordApp", pane.WordAppObj);
            Set("docRange", doc.Range());
            Call("PrepareTaskPane");
            // GenerateAbbreviationTable returns the table as text; an empty string means no
            // abbreviation was found.
            Assert.Equal(string.Empty, Call("GenerateAbbreviationTable"));
            // No error dialog was added while the table was made.
            Assert.Equal(new[] { "NagScreen: " }, dialogs);
        }

        [Fact]
        public void HelpLinksAboutAndLicenceEntry()
        {
            var about = new List<string>();
            // Only the About form is answered; the register form opened later is left for the
            // harness, which records and closes it.
            Answer(f => { if (f is AboutForm) about.AddRange(new[] { f.Controls["lblKeyOwner"].Text, f.Controls["lblLicence"].Text }); });

            // The help topics: Mono's Help.ShowHelp does nothing, so no window opens and no error.
            Field<ToolStripMenuItem>("helpTopicMenuItem").PerformClick();
            Field<ToolStripMenuItem>("supportMenuItem").PerformClick();
            Field<ToolStripMenuItem>("exitMenuItem").PerformClick();
            Assert.Empty(dialogs);
            // A web link goes to the browser; where none can be started, its error is the message.
            Field<ToolStripMenuItem>("upgradeMenuItem").PerformClick();
            // Whether a message appears depends on whether a browser can be started, so only the
            // form of each recorded message is checked. The list is then cleared for the asserts
            // that follow.
            Assert.All(dialogs, d => Assert.StartsWith("Msgbox: ", d));
            dialogs.Clear();

            Field<ToolStripMenuItem>("aboutMenuItem").PerformClick();
            Field<ToolStripMenuItem>("licenseMenuItem").PerformClick();

            // With no licence the About form shows trial values.
            Assert.Equal(new[] { "Licensed to: Trial Version", "Licence: Trial only" }, about);
            Assert.Equal(new[] { "AboutForm: ", "RegisterForm: " }, dialogs);
            // The pane stays shown and still unlicensed after the licence form is closed
            // unanswered.
            Assert.True(pane.Visible && !Get<bool>(pane, "isLicensed"));
        }

        [Fact]
        public void ResetRefreshExitAndClose_LeaveThePaneAtItsStartScreen_AnErrorClosesItAfterTheErrorForm()
        {
            StartBehindLicence(4, 33);
            // There are four ways out: import, clear, Exit and the window's close button. Before
            // each one the pane is put on check 4's screen and shown, so each must hide it and
            // reset FunctionChooser to 0.
            foreach (Action leave in new Action[]
            {
                () => Field<ToolStripMenuItem>("importMenuItem").PerformClick(),
                () => Field<ToolStripMenuItem>("clearMenuItem").PerformClick(),
                () => Field<Button>("ExitButton").PerformClick(),
                // the pane window's close button: SC_CLOSE, then WM_CLOSE
                () =>
                {
                    // WndProc is protected, so it is called by reflection with messages built on
                    // the pane's own handle.
                    MethodInfo wndProc = typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
                    wndProc.Invoke(pane, new object[] { Message.Create(pane.Handle, 0x0112, (IntPtr)0xF060, IntPtr.Zero) });
                    wndProc.Invoke(pane, new object[] { Message.Create(pane.Handle, 0x0010, IntPtr.Zero, IntPtr.Zero) });
                },
            })
            {
                pane.FunctionChooser = 4;
                pane.Show();
                leave();
                // leave.Method.Name labels a failure with the lambda that caused it.
                Assert.False(pane.Visible, leave.Method.Name);
                Assert.Equal(0, pane.FunctionChooser);
            }
            Assert.Null(Get<object>(pane, "docTesting")); // cleared by refresh
            Assert.True(Get<bool>(pane, "blnMustClose")); // set by the close button

            string report = null;
            // The answer captures the exception form's report text before the harness closes that
            // form.
            Answer(f => report = f.Controls["txtResult"].Text);
            // With these arguments HandleError shows the exception form and then disposes the
            // pane.
            Call("HandleError", new InvalidOperationException("Boom"), "Instantiation", true);

            Assert.Equal(new[] { "ExceptionForm: " }, dialogs);
            Assert.Contains("Boom", report);
            Assert.True(pane.IsDisposed);
        }

        [Fact]
        public void MultiDocumentHarness_ChecksEachFileOfTheFolder_WritesItsHistory_AndClosesItUnsaved()
        {
            // There are two files in a subfolder: a.txt has one -ise/-ize pair and b.txt has none,
            // so only a.txt gets a result row.
            string docs = Path.Combine(folder, "docs");
            Directory.CreateDirectory(docs);
            File.WriteAllText(Path.Combine(docs, "a.txt"), "We organise it. They organize it.\r");
            File.WriteAllText(Path.Combine(docs, "b.txt"), "Three.\r");
            // Only the multi-document settings dialog is answered; it picks the Dash errors test
            // name and this folder.
            Answer(f =>
            {
                if (!(f is MultiSettings)) return;
                ((ComboBox)f.Controls["cboTestName"]).SelectedItem = "Dash errors";
                f.Controls["txtFolderList"].Text = docs;
                Click(f, "btnOK");
            });
            // The history file lives outside the temporary folder, so its earlier content is kept
            // and put back in finally, or the file is deleted if there was none.
            string history = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PerfectItDev", "HarnessHistory.txt");
            string saved = File.Exists(history) ? File.ReadAllText(history) : null;
            try
            {
                // Its buttons show only with a licence and MultiDoc, and each file's Start asks for the
                // licence again: the test begins behind it, after a first run of check 4 on the pane's document.
                Call("UserControl_Load", pane, EventArgs.Empty);
                // The test goes on only from the state UserControl_Load leaves, DE.
                Assert.Equal(PaneState.DE, Field<PaneState>("paneState"));
                StartBehindLicence(4);
                // isLicensed is forced true so the run's own licence queries pass.
                Set("isLicensed", true);
                // repeatFirstBelt_Click starts the multi-document run over the chosen folder.
                Call("repeatFirstBelt_Click", pane, EventArgs.Empty);

                // Each row holds the file, then what the harness did in it: check 4 fixes a.txt's one set.
                string[] files = Directory.GetFiles(docs);
                // Each file gives its path followed by ",,". For a.txt a row follows with its
                // name, check 4, "-", 0 and the changed pair. Then comes "end,,", and one newline
                // closes the file. For b.txt that is just "path,,end,,".
                Assert.Equal(string.Concat(files.Select(file => file + ",,"
                    + (file.EndsWith("a.txt") ? "a.txt,,4,,-,,0,,organize,,organise\r\n" : string.Empty) + "end,,")) + Environment.NewLine,
                    File.ReadAllText(history));
                // The files are closed unsaved, and the pane's own document stays open.
                Assert.Equal("We organise it. They organize it.\r", File.ReadAllText(Path.Combine(docs, "a.txt")));
                // Only the pane's own document remains open in Word, still active and unchanged.
                var word = (Microsoft.Office.Interop.Word.Application)pane.WordAppObj;
                Assert.Equal(1, word.Documents.Count);
                Assert.Same(doc, word.ActiveDocument);
                Assert.Equal(Text, doc.Content.Text);
            }
            finally
            {
                if (saved == null) File.Delete(history); else File.WriteAllText(history, saved);
            }
        }
    }
}
