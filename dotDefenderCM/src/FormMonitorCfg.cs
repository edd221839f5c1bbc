/*
 * Builds a fixed dialog with a seven-column grid: one header row, then one row per monitoring
 * task, whose controls are kept in six dictionaries keyed by TaskType so that GetMonitoringData,
 * PutMonitoringData and ok_Click can reach them by task. The three static arrays are parallel, so
 * index i names the same task in each of them. The caller constructs the form, calls
 * GetMonitoringData before showing it, and calls PutMonitoringData to copy the controls back into
 * the server's Task objects and its default-usage flags. A small About box follows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmLib;
using Utility = DotDcmLib.Utility;

namespace dotDefenderCM
{
    /// <summary>
    /// The monitoring tasks of a server (configuration changes, status, attack events): whether
    /// each runs, every how many minutes, and whether it sends notifications, with the default
    /// (application) notification settings or to and from its own addresses. Attack events
    /// (SensUp) run only on a server of type DotDefender. GetMonitoringData fills the form from
    /// the server; PutMonitoringData writes it back.
    /// </summary>
    public class FormMonitorCfg : Form
    {
        /// <summary>
        /// Parallel to TaskNames and Usages: a task type's position here is the index every loop
        /// uses into the other two arrays.
        /// </summary>
        private static readonly TaskType[] TaskTypes = { TaskType.ConfigurationChanges, TaskType.Status, TaskType.AttackEvent };
        private static readonly string[] TaskNames = { "Configuration changes", "Server status", "Attack events" };
        private static readonly DefaultNotificationUsages[] Usages = { DefaultNotificationUsages.Configuration, DefaultNotificationUsages.Status, DefaultNotificationUsages.Attacks };

        private readonly Server server_;
        /// <summary>
        /// One control per task type for each grid column, all filled in the constructor, so every
        /// method can index any of the three task types.
        /// </summary>
        private readonly Dictionary<TaskType, CheckBox> enabled_ = new Dictionary<TaskType, CheckBox>();
        private readonly Dictionary<TaskType, NumericUpDown> every_ = new Dictionary<TaskType, NumericUpDown>();
        private readonly Dictionary<TaskType, CheckBox> notify_ = new Dictionary<TaskType, CheckBox>();
        private readonly Dictionary<TaskType, TextBox> to_ = new Dictionary<TaskType, TextBox>();
        private readonly Dictionary<TaskType, CheckBox> default_ = new Dictionary<TaskType, CheckBox>();
        private readonly Dictionary<TaskType, TextBox> from_ = new Dictionary<TaskType, TextBox>();

        public FormMonitorCfg(Server server)
        {
            server_ = server;
            Text = Strings.Title + " - Monitoring " + server.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(1010, 190);

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            // The table places controls left to right and wraps into the next row, so the header
            // and each task row must add exactly seven controls, in column order.
            table.ColumnCount = 7;
            table.Padding = new Padding(10);
            foreach (string header in new string[] { "Task", "Enabled", "Every (minutes)", "Notify", "Default", "Notify to", "From" })
            {
                Label l = new Label();
                l.Text = header;
                l.AutoSize = true;
                table.Controls.Add(l);
            }
            for (int i = 0; i < TaskTypes.Length; i++)
            {
                TaskType t = TaskTypes[i];
                Label name = new Label();
                name.Text = TaskNames[i];
                name.AutoSize = true;
                table.Controls.Add(name);
                table.Controls.Add(enabled_[t] = new CheckBox());
                every_[t] = new NumericUpDown();
                every_[t].Minimum = 1;
                // GetMonitoringData clamps the stored interval into this 1 to 10080 range before
                // showing it.
                every_[t].Maximum = 10080;
                table.Controls.Add(every_[t]);
                table.Controls.Add(notify_[t] = new CheckBox());
                table.Controls.Add(default_[t] = new CheckBox());
                to_[t] = new TextBox();
                to_[t].Width = 220;
                table.Controls.Add(to_[t]);
                from_[t] = new TextBox();
                from_[t].Width = 160;
                table.Controls.Add(from_[t]);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Button ok = new Button();
            ok.Text = "OK";
            // OK has no DialogResult of its own: ok_Click sets it only after the addresses pass,
            // so a failed check leaves the dialog open.
            ok.Click += ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Escape presses Cancel, which closes the dialog with DialogResult.Cancel.
            CancelButton = cancel;

            // The fill-docked table is added before the bottom-docked buttons, so the buttons take
            // their strip first and the table fills what is left.
            Controls.Add(table);
            Controls.Add(buttons);
        }

        public void GetMonitoringData()
        {
            for (int i = 0; i < TaskTypes.Length; i++)
            {
                TaskType t = TaskTypes[i];
                Task task = server_.Tasks[t];
                enabled_[t].Checked = task.Enabled;
                // NumericUpDown throws when Value is set outside Minimum..Maximum, so the stored
                // interval is clamped first: 0 shows as 1, 20000 as 10080, 30 stays 30.
                every_[t].Value = Math.Min(every_[t].Maximum, Math.Max(every_[t].Minimum, task.SchedlueEvery));
                notify_[t].Checked = task.NotificationEnabled;
                // ANDing the flags with this task's bit and comparing the result to the bit tests
                // that one bit, so the box is checked only when it is set.
                default_[t].Checked = Usages[i] == (server_.DefaultNotificationUsages & Usages[i]);
                to_[t].Text = task.Notification.To;
                from_[t].Text = task.Notification.From;
            }
            // For any other server type the Attack events box is greyed out, but it keeps the
            // value loaded above, and PutMonitoringData writes that value back.
            enabled_[TaskType.AttackEvent].Enabled = ServerType.DotDefender == server_.ServerType;
        }

        public void PutMonitoringData()
        {
            for (int i = 0; i < TaskTypes.Length; i++)
            {
                TaskType t = TaskTypes[i];
                Task task = server_.Tasks[t];
                task.Enabled = enabled_[t].Checked;
                // The control keeps its value between 1 and 10080, so the cast to int always fits.
                task.SchedlueEvery = (int)every_[t].Value;
                task.NotificationEnabled = notify_[t].Checked;
                // Each pass reads the flags written by the previous one and sets or clears only
                // this task's bit, so after the loop all three bits match the Default boxes and
                // other bits are left unchanged.
                server_.DefaultNotificationUsages = default_[t].Checked ? server_.DefaultNotificationUsages | Usages[i] : server_.DefaultNotificationUsages & ~Usages[i];
                task.Notification.To = to_[t].Text;
                task.Notification.From = from_[t].Text;
            }
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // A task that sends notifications with its own addresses needs valid ones.
            foreach (TaskType t in TaskTypes)
            {
                // Passes when To has some non-blank text and From is an e-mail address.
                bool valid = to_[t].Text.Trim().Length > 0 && Utility.IsEmail(from_[t].Text);
                foreach (string addr in to_[t].Text.Split(';'))
                {
                    valid = valid && (addr.Length == 0 || Utility.IsEmail(addr));
                }
                // Addresses matter only when the task notifies without the default settings; the
                // first task failing here shows its warning and returns, so later tasks are not
                // checked.
                if (notify_[t].Checked && !default_[t].Checked && !valid)
                {
                    // The Status task gets its own message; configuration changes and attack
                    // events share the other one.
                    MessageBox.Show(TaskType.Status == t ? Strings.EnterCorrectStatusMonitorSettings : Strings.EnterCorrectConfSettings,
                        Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Setting DialogResult on the modal dialog closes it with OK.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// A fixed About dialog showing the application title and the version of the assembly that
    /// holds this form, closed by its OK button or by Enter.
    /// </summary>
    public class FormAbout : Form
    {
        public FormAbout()
        {
            Text = "About " + Strings.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(320, 120);

            Label label = new Label();
            label.Text = string.Format("{0}{1}Version {2}", Strings.Title, Environment.NewLine, GetType().Assembly.GetName().Version);
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            AcceptButton = ok;

            // The label is added before the bottom-docked button, so the button takes its strip
            // first and the label fills the rest with its text centred.
            Controls.Add(label);
            Controls.Add(ok);
        }
    }

    /// <summary>The Update tool: publishes the rule update to the chosen servers, as Update Rules does.</summary>
    public class FormPublishUpdate : FormUpdateRules
    {
    }
}
