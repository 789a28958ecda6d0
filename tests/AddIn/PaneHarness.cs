using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxvoTro;
using IxvoTro.Properties;
using TorvoTor.PerfectIt.Tests;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UnitTests.AddIn
{
    // The pane reads and writes the user's preferences file and the settings folder.
    // Opens the pane on a stand-in document as Word does; each test class derives from it.
    [Collection("Preferences file")]
    public abstract class PaneHarness : IDisposable
    {
        protected readonly string folder = Path.Combine(Path.GetTempPath(), "pane-" + Guid.NewGuid().ToString("N"));
        private readonly string savedFolder = Settings.Default.AppSettingsFolder;
        private readonly string prefsFile = new Preferences().strFullFilePath();
        private readonly string savedPrefs;
        protected readonly Word.Document doc;
        protected readonly AddinModule module = new AddinModule();
        protected readonly PerfectItTaskPane pane;
        // Each modal dialog the pane shows: its class and its message, closed as soon as it shows.
        protected readonly List<string> dialogs = new List<string>();

        protected PaneHarness(string text)
        {
            Directory.CreateDirectory(folder);
            Settings.Default.AppSettingsFolder = folder;
            savedPrefs = File.Exists(prefsFile) ? File.ReadAllText(prefsFile) : null;
            string path = Path.Combine(folder, "Report.txt");
            File.WriteAllText(path, text);
            var word = new Word.Application();
            doc = word.Documents.Open(path);
            Application.Idle += CloseDialogs;

            // As Word does: the module connects, and the add-in's button opens the pane of the
            // active document. The button then asks User32 for Word's window and releases the
            // document as a COM object, which Mono and the stand-in do not have (the host example
            // handles that), so the click ends in an exception once the pane is shown.
            module.ConnectToHost(word);
            Record.Exception(() => module.GetHostButtons().First().Value());
            pane = Application.OpenForms.OfType<PerfectItTaskPane>().Single();
        }

        public void Dispose()
        {
            Application.Idle -= CloseDialogs;
            pane.Dispose();
            module.DisconnectFromHost();
            Settings.Default.AppSettingsFolder = savedFolder;
            if (savedPrefs == null) File.Delete(prefsFile); else File.WriteAllText(prefsFile, savedPrefs);
            Directory.Delete(folder, true);
        }

        // Where a test sets it, each modal dialog goes to answer once as it opens; the harness closes what is left.
        private Action<Form> answer;
        private readonly HashSet<Form> answered = new HashSet<Form>();

        protected void Answer(Action<Form> answerDialog) => answer = answerDialog;

        private void CloseDialogs(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answer != null && answered.Add(f)).ToList())
            {
                answer(form);
            }
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                dialogs.Add(form.GetType().Name + ": " + form.Controls["lblMessage"]?.Text);
                form.Close();
            }
        }

        protected T Field<T>(string name)
        {
            return (T)typeof(PerfectItTaskPane).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pane);
        }

        protected object Call(string name, params object[] args)
        {
            return typeof(PerfectItTaskPane).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .Invoke(pane, args);
        }

        protected static T Get<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);

        protected void Set(string name, object value) =>
            typeof(PerfectItTaskPane).GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(pane, value);

        protected static void Click(Form form, string button) => ((Button)form.Controls[button]).PerformClick();

        // What StartPITTest does once CanRunTests lets it (CanRunTests takes Word and the active
        // document's range), with only the given checks selected. Tests and tries start here,
        // behind the licence check.
        protected void StartBehindLicence(params int[] checks)
        {
            for (int intNum = 0; intNum < pane.arrTestsSelected.Length; intNum++)
                pane.arrTestsSelected[intNum] = checks.Contains(intNum);
            Set("wordApp", pane.WordAppObj);
            pane.docRange = doc.Range();
            Call("ApplyRevisionsMode");
            Call("PrepareTaskPane");
            pane.FunctionChooser = 1;
            pane.PointInFunctionOnScreen = -1;
            Call("MakeScreen");
            Call("RunSelectedTest");
        }
    }
}
