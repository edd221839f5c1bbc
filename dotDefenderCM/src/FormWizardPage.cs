/*
 * Builds the settings wizard pages on one base form, which lays out a text label, a two-column
 * table of labelled fields and a right-to-left button row. Subclass constructors call AddText,
 * AddCheck and AddCombo, which add table rows in call order, and AddButton, whose handler asks
 * before Cancel, runs the overridable ValidatePage for Next and Apply, and calls Finish to record
 * the PropertyResult and close. Each page exposes its fields as properties the wizard reads and
 * writes. The Finish page keeps references to the other pages and hands them to the check and wait
 * dialogs, and FormDatabaseConfig reuses the SQL Server fields with its own buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DotDcmLib;

namespace dotDefenderCM
{
    /// <summary>
    /// A page of the settings wizard: a title, a column of labelled fields and a row of buttons.
    /// A button closes the page with its PropertyResult; Next and Apply close only when
    /// ValidatePage accepts the fields. Closing the window any other way gives Cancel.
    /// </summary>
    public class FormWizardPage : Form
    {
        private readonly TableLayoutPanel fields_;
        private readonly FlowLayoutPanel buttons_;
        /// <summary>
        /// Read through Result after the dialog closes; anything that closes the window without
        /// Finish leaves Cancel here.
        /// </summary>
        private OptionsWizard.PropertyResult result_;

        public FormWizardPage(string title, string text)
        {
            Text = Strings.Title + " - " + title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(480, 330);

            Label label = new Label();
            label.Text = text;
            label.Dock = DockStyle.Top;
            label.Height = 70;
            label.Padding = new Padding(10);

            fields_ = new TableLayoutPanel();
            fields_.Dock = DockStyle.Top;
            fields_.AutoSize = true;
            fields_.ColumnCount = 2;
            fields_.Padding = new Padding(10, 0, 10, 0);
            fields_.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            fields_.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            buttons_ = new FlowLayoutPanel();
            buttons_.Dock = DockStyle.Bottom;
            buttons_.Height = 40;
            buttons_.FlowDirection = FlowDirection.RightToLeft;
            buttons_.Padding = new Padding(5);

            // Docking runs from the last added control back: the label takes the top first, the
            // buttons the bottom, and the fields go under the label.
            Controls.Add(fields_);
            Controls.Add(buttons_);
            Controls.Add(label);
            result_ = OptionsWizard.PropertyResult.Cancel;
        }

        public OptionsWizard.PropertyResult Result
        {
            get { return result_; }
        }

        /// <summary>
        /// Rows follow call order: the label sits in the fixed 150-pixel first column, anchored
        /// left, and the control fills the second column; the control is returned so callers can
        /// keep it in a field.
        /// </summary>
        protected T AddField<T>(string label, T control) where T : Control
        {
            Label l = new Label();
            l.Text = label;
            l.AutoSize = true;
            l.Anchor = AnchorStyles.Left;
            control.Dock = DockStyle.Fill;
            fields_.Controls.Add(l);
            fields_.Controls.Add(control);
            return control;
        }

        protected TextBox AddText(string label, bool password)
        {
            TextBox box = AddField(label, new TextBox());
            // When true, the box masks its text with the system password character.
            box.UseSystemPasswordChar = password;
            return box;
        }

        protected CheckBox AddCheck(string label)
        {
            return AddField(label, new CheckBox());
        }

        protected ComboBox AddCombo(string label, params string[] items)
        {
            ComboBox combo = AddField(label, new ComboBox());
            // DropDownList allows only the listed items, so SelectedItem is always one of them or
            // null.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Items.AddRange(items);
            return combo;
        }

        /// <summary>Adds a button (right to left) that closes the page with the given result.</summary>
        protected Button AddButton(string text, OptionsWizard.PropertyResult result)
        {
            Button button = AddButton(text);
            button.Click += delegate(object sender, EventArgs e)
            {
                // Cancel asks first; any answer but Yes keeps the page open.
                if (OptionsWizard.PropertyResult.Cancel == result &&
                    DialogResult.Yes != MessageBox.Show(Strings.AreUSureCancelSettingsWizard, Strings.Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                    return;
                }
                // Only Next and Apply are validated, so Back leaves even with invalid fields.
                if ((OptionsWizard.PropertyResult.Next == result || OptionsWizard.PropertyResult.Apply == result) && !ValidatePage())
                {
                    return;
                }
                Finish(result);
            };
            return button;
        }

        /// <summary>
        /// Adds a button with no handler; the caller attaches its own Click, as Check Settings and
        /// the database Cancel do. The row flows right to left, so the first button added is the
        /// rightmost.
        /// </summary>
        protected Button AddButton(string text)
        {
            Button button = new Button();
            button.Text = text;
            button.Width = 100;
            buttons_.Controls.Add(button);
            return button;
        }

        protected void Finish(OptionsWizard.PropertyResult result)
        {
            result_ = result;
            // Any result but Cancel closes with DialogResult.OK, so the caller tells Next, Back
            // and Apply apart through Result.
            DialogResult = OptionsWizard.PropertyResult.Cancel == result ? DialogResult.Cancel : DialogResult.OK;
            Close();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The same page can be shown again after Back or Next, so the result from its last
            // showing is cleared each time it appears.
            result_ = OptionsWizard.PropertyResult.Cancel;
        }

        /// <summary>Checks the fields before Next or Apply; shows the problem and returns false when one is wrong.</summary>
        protected virtual bool ValidatePage()
        {
            return true;
        }

        /// <summary>True when every ';'-separated address is an e-mail address and there is at least one.</summary>
        protected static bool AreEmails(string addresses)
        {
            bool any = false;
            foreach (string a in (addresses ?? "").Split(';'))
            {
                if (a.Trim().Length == 0) continue;
                if (!Utility.IsEmail(a.Trim())) return false;
                any = true;
            }
            return any;
        }

        /// <summary>
        /// Returns false so a ValidatePage can write "return ShowInvalid(...)" to warn and reject
        /// in one step.
        /// </summary>
        protected static bool ShowInvalid(string message)
        {
            MessageBox.Show(message, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }

    public class FormOptionsWizardPageWelcome : FormWizardPage
    {
        public FormOptionsWizardPageWelcome()
            : base("Settings Wizard", "This wizard sets the e-mail addresses for system and application notifications, the SMTP server that sends them and the SQL Server that holds the dotDefender CM database.")
        {
            // With the right-to-left row, Cancel ends up rightmost and Next to its left.
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Next >", OptionsWizard.PropertyResult.Next);
        }
    }

    public class FormOptionsWizardPageSystemEmail : FormWizardPage
    {
        private readonly TextBox to_;
        private readonly TextBox from_;

        public FormOptionsWizardPageSystemEmail()
            : base("System e-mail", "E-mail addresses for dotDefender CM system notifications.")
        {
            to_ = AddText("To:", false);
            from_ = AddText("From:", false);
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Next >", OptionsWizard.PropertyResult.Next);
            AddButton("< Back", OptionsWizard.PropertyResult.Back);
        }

        public string To { get { return to_.Text; } set { to_.Text = value; } }
        public string From { get { return from_.Text; } set { from_.Text = value; } }

        protected override bool ValidatePage()
        {
            // To must hold at least one address, while From is checked as a single address.
            if (!AreEmails(To)) return ShowInvalid(Strings.FieldToInvalid);
            if (!Utility.IsEmail(From)) return ShowInvalid(Strings.FieldFromInvalid);
            return true;
        }
    }

    public class FormOptionsWizardPageApplicationMail : FormWizardPage
    {
        private readonly TextBox to_;
        private readonly TextBox from_;
        private readonly TextBox subject_;
        private readonly ComboBox priority_;

        public FormOptionsWizardPageApplicationMail()
            : base("Application e-mail", "E-mail addresses, subject and priority for the notifications about the managed servers.")
        {
            to_ = AddText("To:", false);
            from_ = AddText("From:", false);
            subject_ = AddText("Subject:", false);
            priority_ = AddCombo("Priority:", "High", "Normal", "Low");
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Next >", OptionsWizard.PropertyResult.Next);
            AddButton("< Back", OptionsWizard.PropertyResult.Back);
        }

        public string To { get { return to_.Text; } set { to_.Text = value; } }
        public string From { get { return from_.Text; } set { from_.Text = value; } }
        public string Subject { get { return subject_.Text; } set { subject_.Text = value; } }

        public string Priority
        {
            get { return priority_.SelectedItem as string; }
            // FindStringExact gives -1 when the text matches no item, so an unknown value or null
            // clears the selection; "Normal" selects index 1.
            set { priority_.SelectedIndex = value == null ? -1 : priority_.FindStringExact(value); }
        }

        protected override bool ValidatePage()
        {
            if (!AreEmails(To)) return ShowInvalid(Strings.FieldToInvalid);
            if (!Utility.IsEmail(From)) return ShowInvalid(Strings.FieldFromInvalid);
            return true;
        }
    }

    public class FormOptionsWizardPageSmtp : FormWizardPage
    {
        private readonly TextBox hostName_;
        private readonly TextBox port_;
        private readonly CheckBox authentication_;
        private readonly TextBox userName_;
        private readonly TextBox userPassword_;
        private readonly CheckBox useSsl_;

        public FormOptionsWizardPageSmtp()
            : base("SMTP server", "The SMTP server that sends the notifications.")
        {
            hostName_ = AddText("SMTP server:", false);
            port_ = AddText("Port:", false);
            useSsl_ = AddCheck("Use SSL:");
            authentication_ = AddCheck("Authentication:");
            userName_ = AddText("User name:", false);
            userPassword_ = AddText("Password:", true);
            // The handler keeps both fields in step when Authentication changes, from the user or
            // from the property; the direct call sets them for the unchecked start, disabling
            // both.
            authentication_.CheckedChanged += delegate(object sender, EventArgs e) { SetEnables(); };
            SetEnables();
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Next >", OptionsWizard.PropertyResult.Next);
            AddButton("< Back", OptionsWizard.PropertyResult.Back);
        }

        private void SetEnables()
        {
            userName_.Enabled = authentication_.Checked;
            userPassword_.Enabled = authentication_.Checked;
        }

        public string HostName { get { return hostName_.Text; } set { hostName_.Text = value; } }
        public bool Authentication { get { return authentication_.Checked; } set { authentication_.Checked = value; } }
        public string UserName { get { return userName_.Text; } set { userName_.Text = value; } }
        public string UserPassword { get { return userPassword_.Text; } set { userPassword_.Text = value; } }
        public bool UseSsl { get { return useSsl_.Checked; } set { useSsl_.Checked = value; } }

        /// <summary>The port; 0 when the text is not a number.</summary>
        public int Port
        {
            // Non-numeric text such as "abc" reads as 0, which ValidatePage would reject.
            get { int p; return int.TryParse(port_.Text, out p) ? p : 0; }
            set { port_.Text = value.ToString(); }
        }

        /// <summary>Addresses of the test mail: those of the system e-mail page.</summary>
        public string To { get; set; }
        public string From { get; set; }

        protected override bool ValidatePage()
        {
            if (!Utility.IsHost(HostName)) return ShowInvalid(Strings.SmtpServerNameInvalid);
            int p;
            // The port must parse and lie between 1 and 65535, so "0" and "70000" are both
            // rejected.
            if (!int.TryParse(port_.Text, out p) || p <= 0 || p > 65535) return ShowInvalid(Strings.SmtpPortNotNumber);
            return true;
        }
    }

    public class FormOptionsWizardPageSqlServer : FormWizardPage
    {
        private readonly ComboBox authentication_;
        private readonly TextBox serverName_;
        private readonly TextBox login_;
        private readonly TextBox password_;

        /// <summary>
        /// Chains to the protected constructor, which builds the fields, then adds the wizard
        /// buttons below them.
        /// </summary>
        public FormOptionsWizardPageSqlServer()
            : this("SQL Server", "The SQL Server that holds the dotDefender CM database, and how to log in to it.")
        {
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Next >", OptionsWizard.PropertyResult.Next);
            AddButton("< Back", OptionsWizard.PropertyResult.Back);
        }

        /// <summary>
        /// Builds only the fields, so FormDatabaseConfig can reuse them with its own title and
        /// buttons.
        /// </summary>
        protected FormOptionsWizardPageSqlServer(string title, string text)
            : base(title, text)
        {
            serverName_ = AddText("SQL Server:", false);
            authentication_ = AddCombo("Authentication:", "Windows authentication", "SQL Server authentication");
            login_ = AddText("Login:", false);
            password_ = AddText("Password:", true);
            // Subscribed before the index is set, so setting it to 0 below fires the handler and
            // disables login and password for Windows authentication.
            authentication_.SelectedIndexChanged += delegate(object sender, EventArgs e)
            {
                login_.Enabled = 1 == DatabaseAuthentication;
                password_.Enabled = 1 == DatabaseAuthentication;
            };
            DatabaseAuthentication = 0;
        }

        /// <summary>0 for Windows authentication, 1 for SQL Server authentication.</summary>
        public int DatabaseAuthentication
        {
            // Returns the combo's selected index, which the constructor sets to 0.
            get { return authentication_.SelectedIndex; }
            set { authentication_.SelectedIndex = value; }
        }

        public string DatabaseServerName { get { return serverName_.Text; } set { serverName_.Text = value; } }
        public string DatabaseLogin { get { return login_.Text; } set { login_.Text = value; } }
        public string DatabasePassword { get { return password_.Text; } set { password_.Text = value; } }
    }

    public class FormOptionsWizardPageFinish : FormWizardPage
    {
        /// <summary>
        /// References to the other pages, read only when Check Settings or Apply is pressed, so the
        /// dialogs get what the user last entered.
        /// </summary>
        private readonly FormOptionsWizardPageApplicationMail pageApplicationMail_;
        private readonly FormOptionsWizardPageSqlServer pageSqlServer_;
        private readonly FormOptionsWizardPageSmtp pageSmtp_;
        private readonly FormOptionsWizardPageSystemEmail pageSystemEmail_;

        public FormOptionsWizardPageFinish(FormOptionsWizardPageApplicationMail pageApplicationMail, FormOptionsWizardPageSqlServer pageSqlServer,
                                           FormOptionsWizardPageSmtp pageSmtp, FormOptionsWizardPageSystemEmail pageSystemEmail)
            : base("Finish", "Check Settings sends a test e-mail and connects to the SQL Server. Apply saves the settings and restarts the dotDefender CM service.")
        {
            pageApplicationMail_ = pageApplicationMail;
            pageSqlServer_ = pageSqlServer;
            pageSmtp_ = pageSmtp;
            pageSystemEmail_ = pageSystemEmail;
            AddButton("Cancel", OptionsWizard.PropertyResult.Cancel);
            AddButton("Apply", OptionsWizard.PropertyResult.Apply);
            AddButton("Check Settings").Click += delegate(object sender, EventArgs e)
            {
                // The check uses the SQL Server, SMTP and system e-mail pages; the application
                // e-mail page is not passed.
                FormCheckSettings check = new FormCheckSettings(pageSqlServer_, pageSmtp_, pageSystemEmail_);
                // Mono runs OnLoad, which starts the checks, while it makes the handle of the shown dialog,
                // before the dialog knows its UI thread, so the checks' Invoke would run on their own
                // thread: the handle is made first.
                IntPtr handle = check.Handle;
                // Modal over this page; Check Settings never closes the wizard page itself.
                check.ShowDialog(this);
            };
            AddButton("< Back", OptionsWizard.PropertyResult.Back);
        }

        /// <summary>Apply saves the settings through the wait dialog before the wizard ends.</summary>
        protected override bool ValidatePage()
        {
            // The wait dialog receives all four pages; ValidatePage returns true whatever happens
            // in it, so Apply always ends the wizard once the dialog closes.
            FormWait wait = new FormWait(pageApplicationMail_, pageSqlServer_, pageSmtp_, pageSystemEmail_);
            // As for Check Settings: the handle is made before OnLoad starts the saving.
            IntPtr handle = wait.Handle;
            wait.ShowDialog(this);
            return true;
        }
    }

    /// <summary>
    /// The database connection of the console: the SQL Server fields, filled from the current
    /// connection string. OK stores the new connection string (encrypted, in the registry) and
    /// opens the database with it.
    /// </summary>
    public class FormDatabaseConfig : FormOptionsWizardPageSqlServer
    {
        public FormDatabaseConfig()
            : base("Database Configuration", "The SQL Server that holds the dotDefender CM database, and how to log in to it.")
        {
            // This Cancel calls Finish directly, so it closes without the confirmation that
            // AddButton asks for Cancel.
            AddButton("Cancel").Click += delegate(object sender, EventArgs e) { Finish(OptionsWizard.PropertyResult.Cancel); };
            // Mapped to Apply so that ValidatePage runs before the dialog closes.
            AddButton("OK", OptionsWizard.PropertyResult.Apply);
            // With no current connection string, the fields stay blank and Windows authentication
            // stays selected.
            string current = Helper.Instance.GetConnectionString();
            if (!string.IsNullOrEmpty(current))
            {
                System.Data.SqlClient.SqlConnectionStringBuilder b = new System.Data.SqlClient.SqlConnectionStringBuilder(current);
                DatabaseServerName = b.DataSource;
                DatabaseLogin = b.UserID;
                DatabasePassword = b.Password;
                // Integrated security selects index 0, anything else 1; the SelectedIndexChanged
                // handler then enables or disables login and password to match.
                DatabaseAuthentication = b.IntegratedSecurity ? 0 : 1;
            }
        }

        protected override bool ValidatePage()
        {
            // The connection string is stored before InitDB opens the database with it, so it
            // stays stored even when the connection fails.
            Helper.Instance.SetConenctionString(DatabaseServerName, DatabaseLogin, DatabasePassword,
                0 == DatabaseAuthentication ? DatabaseAuthenticationType.WindowsNT : DatabaseAuthenticationType.SqlServer);
            ActionResult res = Helper.Instance.InitDB();
            MessageBox.Show(res.IsOk ? Strings.SucceededToConnectToDb : Strings.FailedToConnectToDb, Strings.Title, MessageBoxButtons.OK,
                res.IsOk ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            // A failed connection returns false, keeping the dialog open to correct the fields.
            return res.IsOk;
        }
    }
}
