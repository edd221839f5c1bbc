/*
 * Tests jobs on single servers from the main window: add, edit, delete, details, connection test,
 * licence setting and monitoring tasks. Run invokes a control's action and the steps answer each
 * dialog in the order it opens: Fill sets the server form and presses a named button, Answer
 * records a message box's text and replies, Choose picks a file, and On acts on any matching form.
 * Unique names keep rows apart from other tests sharing the database, and Stored finds a row by
 * its name. The constructor prepares the desktop folder, the database and the registry
 * notification values before each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using DotDcmLib;
using Infragistics.Win.UltraWinGrid;
using Xunit;
using static DotDcm.Tests.Dialogs;

namespace DotDcm.Tests
{
    /// <summary>
    /// The console's jobs on servers from its own controls (explorer bar, context menu, grid) in the
    /// main window behind the checks, with the dialogs they open answered by the test, against the
    /// SQL Server stand-in and stubs/ProtectionServer instances (admin/secret) the tests start.
    /// </summary>
    [Collection("Database")]
    public class ServerJobsTests : IClassFixture<XDisplay>
    {
        private readonly SqlStandIn sql_;

        public ServerJobsTests(SqlStandIn sql)
        {
            sql_ = sql;
            // Mono's open-file dialog starts on the desktop folder and complains when it is absent.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            CMDal dal = sql_.OpenDal();
            // What the settings wizard stores: the database and the application notification addresses.
            ConsoleBehindChecks.UseDatabase(sql_);
            // The notification To, From and Subject values are written under the application's
            // registry path.
            RegUtil.SetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO, "admin@cm.test");
            RegUtil.SetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM, "cm@cm.test");
            RegUtil.SetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT, "dotDefender CM");
        }

        private static string Text(Form f, string name)
        {
            // Single throws unless exactly one control of the form carries the name.
            return All(f).Single(c => c.Name == name).Text;
        }

        private static bool Enabled(Form f, string name)
        {
            return All(f).Single(c => c.Name == name).Enabled;
        }

        /// <summary>Fills the server form (name, host, credentials) and presses a button.</summary>
        private static Step Fill(string name, string host, string password, string button)
        {
            // Sets the server form through its properties, then clicks the button with the given
            // text.
            return On<dotDefenderCM.FormServer>(fs =>
            {
                fs.ServerName = name;
                fs.Hostname = host;
                fs.UserName = "admin";
                fs.Password = password;
                Press(fs, button);
            });
        }

        private static string Unique(string prefix)
        {
            // Eight hex characters of a GUID after the prefix.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static Server Stored(string name)
        {
            // Returns null when no stored server has the name and throws on duplicates, which
            // Unique names avoid.
            return CMDal.Instance.GetServers().SingleOrDefault(s => s.Name == name);
        }

        [Fact]
        public void AddStoresTheServerWithItsTasksAndHostName()
        {
            string name = Unique("add-");
            string host = Unique("web") + ".test";
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                Run(() => form.Item("Add"), Fill(name, host, "secret", "OK"));

                Server s = Stored(name);
                Assert.Equal(host, s.HostName);
                // The host was given without a port, so 80 is stored.
                Assert.Equal(80, s.Port);
                Assert.Equal("admin", s.DotDefenderUserName);
                Assert.Equal(ServerType.DotDefender, s.ServerType);
                // Adding creates exactly these three tasks, each with an id from the database.
                Assert.Equal(new[] { TaskType.ConfigurationChanges, TaskType.Status, TaskType.AttackEvent }.OrderBy(t => t), s.Tasks.Keys.OrderBy(t => t));
                Assert.All(s.Tasks.Values, t => Assert.NotEqual(0, t.Id));
                Assert.Contains(name, form.Names());
                form.Close();
            }
        }

        [Fact]
        public void ServerFormWithAnEmptyNameIsRefused()
        {
            string host = Unique("web") + ".test";
            List<string> messages = new List<string>();
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                int before = CMDal.Instance.GetServers().Count;
                // After the refusal is answered, the server form is still open and is cancelled.
                Run(() => form.Item("Add"), Fill("", host, "secret", "OK"), Answer(messages, "OK"), On<Form>(f => Press(f, "Cancel")));

                Assert.Contains("Server name is undefined", messages.Single());
                Assert.Equal(before, CMDal.Instance.GetServers().Count);
                Assert.DoesNotContain(CMDal.Instance.GetServers(), s => s.HostName == host);
                form.Close();
            }
        }
        [Fact]
        public void EditStoresTheChangedHostPortAndDescription()
        {
            Server s = TestData.StoreServer(Unique("web") + ".test");
            string host = Unique("moved") + ".test";
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                List<int> threads = new List<int>();
                ((System.Data.DataTable)form.Grid.DataSource).ColumnChanged += delegate { lock (threads) threads.Add(System.Threading.Thread.CurrentThread.ManagedThreadId); };
                form.Select(s);
                Run(() => form.Item("Edit"), On<dotDefenderCM.FormServer>(fs =>
                {
                    Assert.Equal(s.HostName, fs.Hostname);
                    // The host:port text is split on save into the host name and port 8080, as the
                    // assertions below show.
                    fs.Hostname = host + ":8080";
                    fs.Description = "moved";
                    Press(fs, "OK");
                }));

                Server e = CMDal.Instance.GetServer(s.Id);
                Assert.Equal(host, e.HostName);
                Assert.Equal(8080, e.Port);
                Assert.Equal("moved", e.Description);
                Assert.Equal(s.Name, e.Name);
                // The edit refreshes the server's row from a worker after about 3 seconds.
                UltraGridRow row = form.Grid.Rows.Single(r => (int)r.Cells["Server ID"].Value == s.Id);
                // Polls up to about ten seconds, pumping messages so updates posted to this thread
                // can run.
                for (int i = 0; i < 100 && host != (string)row.Cells["Hostname/IP"].Value; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Assert.Equal(host, row.Cells["Hostname/IP"].Value);
                // on the console's own thread
                lock (threads) Assert.All(threads, t => Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, t));
                form.Close();
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedServersAndAddingOneAgainRestoresIt()
        {
            Server one = TestData.StoreServer(Unique("web") + ".test");
            Server two = TestData.StoreServer(Unique("web") + ".test");
            List<string> messages = new List<string>();
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                form.Select(one, two);
                // Found by its text, which includes the ampersand of its mnemonic.
                ToolStripItem delete = form.Field<ContextMenuStrip>("contextMenuStrip").Items.Cast<ToolStripItem>().Single(i => i.Text == "&Delete");
                // Deleting both selected servers asks for one confirmation, answered Yes.
                Run(delete.PerformClick, Answer(messages, "Yes"));

                Assert.Equal(dotDefenderCM.Strings.AreYouSureYouWantRemoveTheServerFromTheList, messages.Single());
                Assert.DoesNotContain(CMDal.Instance.GetServers(), s => s.Id == one.Id || s.Id == two.Id);
                Assert.DoesNotContain(one.Name, form.Names());
                Assert.DoesNotContain(two.Name, form.Names());

                string name = Unique("again-");
                Run(() => form.Item("Add"), Fill(name, one.HostName, "secret", "OK"));
                Server again = Stored(name);
                // Adding a server with the deleted server's host restores its row under the same
                // Id rather than making a new one, even under a new name.
                Assert.Equal(one.Id, again.Id);
                Assert.Equal(one.HostName, again.HostName);
                Assert.Contains(name, form.Names());
                form.Close();
            }
        }

        [Fact]
        public void DetailsShowTheSelectedServersWithPreviousAndNext()
        {
            Server one = TestData.StoreServer(Unique("web") + ".test");
            Server two = TestData.StoreServer(Unique("web") + ".test");
            List<string> shown = new List<string>();
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                form.Select(one, two);
                // The grid's selection order can differ from the order given, so the expected
                // sequence is built from it.
                string[] order = form.Grid.Selected.Rows.Select(r => (string)r.Cells["Server Name"].Value).ToArray();
                Assert.Equal(new[] { one.Name, two.Name }.OrderBy(n => n), order.OrderBy(n => n));
                Run(() => form.Item("Details"), On<Form>(f =>
                {
                    // The name shown, plus " <" when Previous is enabled and " >" when Next is
                    // enabled.
                    Func<string> shows = () => Text(f, "textBoxName") + (Enabled(f, "buttonPrevious") ? " <" : "") + (Enabled(f, "buttonNext") ? " >" : "");
                    shown.Add(shows());
                    Press(f, "Next");
                    // Queued behind the click so it reads the dialog after Next is handled.
                    f.BeginInvoke((MethodInvoker)delegate { shown.Add(shows()); });
                    Press(f, "Previous");
                    f.BeginInvoke((MethodInvoker)delegate { shown.Add(shows()); });
                    Press(f, "OK");
                }));
                form.Close();
                // The first selected server shows only Next enabled, the second only Previous, and
                // Previous returns to the first.
                Assert.Equal(new[] { order[0] + " >", order[1] + " <", order[0] + " >" }, shown);
            }
        }
        [Fact]
        public void TestConnectionSucceedsAndTellsOfWrongCredentials()
        {
            List<string> results = new List<string>();
            // The test ends with an empty line after the success line or after the failure text,
            // which ends with a line break of its own.
            Step result = On<dotDefenderCM.FormConnectionTest>(f =>
            {
                // The condition matches "suceeded" as the dialog spells it.
                results.Add(Text(f, "statusTextBox"));
                Press(f, "Close");
            }, f => Text(f, "statusTextBox").EndsWith("suceeded" + Environment.NewLine) || Text(f, "statusTextBox").EndsWith(Environment.NewLine + Environment.NewLine));
            using (ProtectionServer ps = new ProtectionServer())
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                string host = "127.0.0.1:" + ps.Port;
                // One server form serves both checks: Test Connection with the right password,
                // then with a wrong one, and the form is cancelled at the end so nothing is
                // stored.
                Run(() => form.Item("Add"),
                    Fill(Unique("test-"), host, "secret", "Test Connection"), result,
                    Fill(Unique("test-"), host, "wrong", "Test Connection"), result,
                    On<Form>(f => Press(f, "Cancel")));
                form.Close();
            }
            Assert.Contains("Connection to the remote server suceeded", results[0]);
            // The wrong password shows the HTTP 401 status along with the credentials hint.
            Assert.Contains("(401)", results[1]);
            Assert.Contains("Please make sure the username and password you have entered are correct.", results[1]);
        }
        [Fact]
        public void SetLicenseShowsTheServersRefusal()
        {
            // A licence file whose expiry is far in the future.
            string licence = TestData.TempFile("Name: Tester\r\nExpires: 01-Dec-2999\r\nKey: a-b-c-d-e\r\n");
            List<string> messages = new List<string>();
            using (ProtectionServer ps = new ProtectionServer())
            {
                Server s = TestData.StoreServer("127.0.0.1", ps.Port);
                // The version as the service's status check stores it: Set License needs 3.84 or above.
                s.DotDefenderVersion = ps.Status().SelectSingleNode("status/dotdefender_version/@val").Value;
                CMDal.Instance.UpdateServerStatuses(s);
                using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
                {
                    form.Select(s);
                    // Choose picks the licence in the open-file dialog, and Answer records the
                    // outcome message.
                    Run(() => form.Item("Set License"), Choose(licence, "Open"), Answer(messages, "OK"));
                    form.Close();
                }
                // The stand-in can't check a key and refuses every licence.
                Assert.Equal(s.Name + ": Set license failed.\n", messages.Single());
                Assert.Equal("Unregistered", ps.Status().SelectSingleNode("status/dD_License/@val").Value);
            }
            File.Delete(licence);
        }
        [Fact]
        public void MonitoringTasksSetFromTheServerFormAreStored()
        {
            string name = Unique("monitor-");
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                Run(() => form.Item("Add"), Fill(name, Unique("web") + ".test", "secret", "Monitoring Tasks"), On<Form>(f =>
                {
                    TableLayoutPanel table = All(f).OfType<TableLayoutPanel>().Single();
                    // Example: with the seven columns listed below, cell(5, 3) is Controls[3 * 7 +
                    // 5], that is Controls[26].
                    Func<int, int, Control> cell = (column, row) => table.Controls[row * table.ColumnCount + column]; // added row by row
                    // Rows 1-3: configuration changes, server status, attack events; columns:
                    // task, enabled, every, notify, default, notify to, from.
                    ((CheckBox)cell(1, 1)).Checked = false;
                    ((NumericUpDown)cell(2, 2)).Value = 5;
                    ((CheckBox)cell(3, 3)).Checked = true;
                    ((CheckBox)cell(4, 3)).Checked = false;
                    // Several recipients go into one field, separated by semicolons, and are
                    // stored as given.
                    cell(5, 3).Text = "sec@web.test;ops@web.test";
                    cell(6, 3).Text = "cm@web.test";
                    // OK closes the tasks form; the next step's OK saves the server form and
                    // stores the tasks.
                    Press(f, "OK");
                }), On<Form>(f => Press(f, "OK")));

                Server s = Stored(name);
                Assert.False(s.Tasks[TaskType.ConfigurationChanges].Enabled);
                Assert.Equal(5, s.Tasks[TaskType.Status].SchedlueEvery);
                Task attacks = s.Tasks[TaskType.AttackEvent];
                Assert.True(attacks.Enabled);
                Assert.True(attacks.NotificationEnabled);
                Assert.Equal("sec@web.test;ops@web.test", attacks.Notification.To);
                Assert.Equal("cm@web.test", attacks.Notification.From);
                // Default notification is cleared only for attack events (column 4, row 3), so
                // Status and Configuration are left in the flags.
                Assert.Equal(DefaultNotificationUsages.Status | DefaultNotificationUsages.Configuration, s.DefaultNotificationUsages);
                form.Close();
            }
        }
        [Fact]
        public void SetLicenseRefusesAnExpiredLicenceSeveralServersAndVersionsBelow384()
        {
            // A licence whose expiry date has passed.
            string licence = TestData.TempFile("Name: Tester\nExpires: 01-Jan-2001\nKey: a-b-c-d-e\n");
            List<string> messages = new List<string>();
            using (ProtectionServer ps = new ProtectionServer())
            {
                Server current = TestData.StoreServer("127.0.0.1", ps.Port);
                // Written with a hyphen; the first refusal is about the expiry, not the version,
                // so this value passes the version check.
                current.DotDefenderVersion = "3-84";
                CMDal.Instance.UpdateServerStatuses(current);
                Server old = TestData.StoreServer("127.0.0.1", ps.Port);
                old.DotDefenderVersion = "3.83";
                CMDal.Instance.UpdateServerStatuses(old);
                using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
                {
                    form.Select(current);
                    Run(() => form.Item("Set License"), Choose(licence, "Open"), Answer(messages, "OK"));
                    form.Select(current, old);
                    // With two servers selected, the refusal comes before any file dialog.
                    Run(() => form.Item("Set License"), Answer(messages, "OK"));
                    form.Select(old);
                    // Version 3.83 is refused before any file dialog opens.
                    Run(() => form.Item("Set License"), Answer(messages, "OK"));
                    form.Close();
                }
                // The three refusals in the order the runs made them.
                Assert.Equal(new[] { "Set license failed, License has expired.", "Please select just one server for setting a license",
                    "\"Set License\" feature is supported by version 3.84 and above." }, messages);
                Assert.Equal("Unregistered", ps.Status().SelectSingleNode("status/dD_License/@val").Value);
            }
            File.Delete(licence);
        }
    }
}
