// Stand-in for the licence component's forms. Both always refuse: a key typed in is never valid.
// NagScreen says the licence or trial is not valid and, however it is closed, ends with
// DialogResult.Abort; RegisterForm only takes a key and refuses it.
using System.Drawing;
using System.Windows.Forms;
using BitFactory.Logging;

namespace TorvoTor.Licensing
{
    public class NagScreen : Form
    {
        public MemoryLogger logger;
        public bool blnHitError = false;

        public NagScreen(bool isTrialExpired, int daysLeft, MemoryLogger logger)
        {
            this.logger = logger;
            RegisterForm.AddKeyEntry(this, (isTrialExpired ? "The trial has expired." : "Trial days left: " + daysLeft + ".")
                + " No valid licence key is installed.", logger);
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.Abort, Location = new Point(12, 108), AutoSize = true };
            Controls.Add(closeButton);
            CancelButton = closeButton;
        }

        //! Closing by the window's button, Escape or code gives Abort too.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            DialogResult = DialogResult.Abort;
        }
    }

    public class RegisterForm : Form
    {
        public MemoryLogger logger;
        public bool blnHitError = false;

        public RegisterForm(MemoryLogger logger)
        {
            this.logger = logger;
            AddKeyEntry(this, "Enter a licence key.", logger);
            Button closeButton = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(12, 108), AutoSize = true };
            Controls.Add(closeButton);
            CancelButton = closeButton;
        }

        //! Message, key box and Register button; the key is always refused.
        internal static void AddKeyEntry(Form form, string message, MemoryLogger logger)
        {
            form.Text = "Licence";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = form.MaximizeBox = false;
            form.ClientSize = new Size(400, 145);
            Label messageLabel = new Label { Text = message, Location = new Point(12, 12), Size = new Size(376, 36) };
            TextBox keyBox = new TextBox { Location = new Point(12, 52), Width = 280 };
            Button registerButton = new Button { Text = "Register", Location = new Point(300, 50), AutoSize = true };
            Label resultLabel = new Label { Location = new Point(12, 82), Size = new Size(376, 20) };
            registerButton.Click += delegate
            {
                resultLabel.Text = "This licence key is not valid.";
                logger?.Log(LogSeverity.UserMessage, "Licence key refused");
            };
            form.Controls.AddRange(new Control[] { messageLabel, keyBox, registerButton, resultLabel });
        }
    }
}
