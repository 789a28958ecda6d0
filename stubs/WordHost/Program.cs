// The example host: it plays Word's part and no more. `WordHost.exe <document.txt>` opens the text
// file as the active document of the stand-in Word.Application, creates and connects the add-in
// module as Word loads it, and shows one window for the document: its text (read-only, following
// edits and the selection) under a button for each visible ribbon or command-bar button of the
// add-in. Key presses in the window go to the module first (its OnKeyDown); closing the window
// disconnects the module.
using System;
using System.Linq;
using System.Windows.Forms;
using IxvoTro;
using Word = Microsoft.Office.Interop.Word;

namespace WordHost
{
    internal class Program : Form
    {
        private readonly AddinModule module = new AddinModule();
        private readonly TextBox textBox = new TextBox { Multiline = true, ReadOnly = true, HideSelection = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly Word.Application word;
        private readonly Word.Document doc;

        private Program(Word.Application word, Word.Document doc)
        {
            this.word = word;
            this.doc = doc;
            Text = doc.Name + " - WordHost";
            Size = new System.Drawing.Size(700, 500);
            // At the right of the screen, leaving room for the add-in's floating pane.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(Screen.PrimaryScreen.WorkingArea.Right - Width, 0);
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            Controls.Add(textBox);
            Controls.Add(bar);
            module.ActiveWindowHandle = Handle;
            module.ConnectToHost(word);
            foreach (var button in module.GetHostButtons())
            {
                Button control = new Button { Text = button.Key, AutoSize = true };
                control.Click += delegate { Run(button.Value); };
                bar.Controls.Add(control);
            }
            Timer timer = new Timer { Interval = 300, Enabled = true };
            timer.Tick += delegate { ShowDocument(); };
            FormClosed += delegate { timer.Dispose(); module.DisconnectFromHost(); };
            ShowDocument();
        }

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: WordHost.exe <document.txt>");
                return 2;
            }
            Word.Application word = new Word.Application();
            // An error in a handler of the add-in's own controls is logged as Run logs it.
            Application.ThreadException += (sender, e) => Log(e.Exception);
            Application.Run(new Program(word, word.Documents.Open(args[0])));
            return 0;
        }

        // Word's keyboard hook: the module sees each key first and keeps those it takes. Ctrl and
        // Shift reach it as flags of the key they go with, not as keys of their own.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData & Keys.KeyCode;
            if (key == Keys.ShiftKey || key == Keys.ControlKey || key == Keys.Menu) return base.ProcessCmdKey(ref msg, keyData);
            bool handled = false;
            Run(() => handled = module.RaiseKeyDown((int)key, (keyData & Keys.Control) != 0, (keyData & Keys.Shift) != 0));
            return handled || base.ProcessCmdKey(ref msg, keyData);
        }

        // As Word does, an error in the add-in's handler is logged and the host runs on. Under Mono
        // the open-pane buttons end this way once the pane is shown (User32 and ReleaseComObject).
        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Log(ex);
            }
        }

        private static void Log(Exception ex)
        {
            Console.Error.WriteLine("WordHost: add-in handler: " + ex.GetType().Name + ": " + ex.Message);
        }

        // The document's text with "\r\n" line ends, and its selection while it is the active
        // document, whenever they changed.
        private void ShowDocument()
        {
            string text = doc.Content.Text;
            string shown = text.Replace("\r", "\r\n");
            if (textBox.Text != shown) textBox.Text = shown;
            if (word.Documents.Count == 0 || word.ActiveDocument != doc) return;
            Word.Selection selection = word.Selection;
            int start = ShownAt(text, selection.Start), length = ShownAt(text, selection.End) - start;
            if (textBox.SelectionStart != start || textBox.SelectionLength != length) textBox.Select(start, length);
        }

        private static int ShownAt(string text, int offset)
        {
            return offset + text.Take(offset).Count(c => c == '\r');
        }
    }
}
