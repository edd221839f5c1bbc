/*
 * Drives the console's setup forms end to end: each test opens a form, or an item of the main
 * window, and scripts the modal dialogs that follow with Dialogs steps. It then checks registry
 * values, files on disk or the text of a report. SavedSettings records registry values before a
 * test writes them and puts them back on dispose, so tests that share the machine-wide registry
 * leave it as they found it. CheckSettings is the shared path of the two check-settings tests. All
 * classes of the Database collection share one SqlStandIn process, and this class also takes an
 * XDisplay class fixture.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmDal;
using DotDcmLib;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using Xunit;
using static DotDcm.Tests.Dialogs;

namespace DotDcm.Tests
{
    /// <summary>
    /// The console's jobs on its own setup (settings wizard, licence import, licence report) from the
    /// main window behind the checks or from the forms themselves, against the SQL Server stand-in
    /// and the SMTP stand-in (stubs/Smtp) the tests start; a timer answers the dialogs in turn. The
    /// registry is machine-wide under Mono: what a test changes there it puts back.
    /// </summary>
    [Collection("Database")]
    public class SetupJobsTests : IClassFixture<XDisplay>
    {
        private readonly SqlStandIn sql_;

        public SetupJobsTests(SqlStandIn sql)
        {
            sql_ = sql;
            // Mono's file dialogs start on the desktop folder and complain when it is absent.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // Initializes the shared CMDal.Instance on the server's database, creating the
            // database first when it is absent, so the console and TestData.StoreServer find it
            // ready.
            CMDal dal = sql_.OpenDal();
        }

        /// <summary>Registry values a test changes, put back when it ends.</summary>
        private sealed class SavedSettings : IDisposable
        {
            /// <summary>
            /// One closure per saved value, run in the order recorded when the object is disposed.
            /// </summary>
            private readonly List<Action> restore_ = new List<Action>();

            public SavedSettings Plain(string path, params string[] names)
            {
                foreach (string name in names)
                {
                    // With a null default, Registry.GetValue returns null when the value or its
                    // key is absent, so null here means there is nothing to put back.
                    object value = Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + path, name, null);
                    // The closure captures the value read now; on restore a value that was absent
                    // is deleted without throwing, and any other value is written back with the
                    // kind SetValue infers from its type (an int as a DWORD, a string as a
                    // string).
                    restore_.Add(() =>
                    {
                        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(path))
                        {
                            if (value == null)
                                key.DeleteValue(name, false);
                            else
                                key.SetValue(name, value);
                        }
                    });
                }
                // Returns the same object so that calls can be chained inside a single using.
                return this;
            }

            public SavedSettings Encrypted(string path, params string[] names)
            {
                foreach (string name in names)
                {
                    string value = RegUtil.GetStringValueDecrypted(path, name);
                    // The value goes back through the same encryption it was read through; a null
                    // read is written back as an empty string rather than deleted.
                    restore_.Add(() => RegUtil.SetStringValueEncrypted(path, name, value ?? ""));
                }
                return this;
            }

            public void Dispose()
            {
                restore_.ForEach(a => a());
            }
        }

        /// <summary>
        /// Check Settings from the wizard's last page, with the SMTP server on a local port and the
        /// SQL Server stand-in with a password; returns the report the check shows.
        /// </summary>
        private string CheckSettings(int smtpPort, string sqlPassword)
        {
            // The system-mail, SMTP and SQL Server pages are filled in but never shown; the finish
            // page receives them and reads what it checks from them.
            dotDefenderCM.FormOptionsWizardPageSystemEmail system = new dotDefenderCM.FormOptionsWizardPageSystemEmail();
            system.To = "admin@wizard.test";
            system.From = "cm@wizard.test";
            dotDefenderCM.FormOptionsWizardPageSmtp smtpPage = new dotDefenderCM.FormOptionsWizardPageSmtp();
            smtpPage.HostName = "127.0.0.1";
            smtpPage.Port = smtpPort;
            dotDefenderCM.FormOptionsWizardPageSqlServer sqlPage = new dotDefenderCM.FormOptionsWizardPageSqlServer();
            sqlPage.DatabaseServerName = new System.Data.SqlClient.SqlConnectionStringBuilder(sql_.ConnectionString()).DataSource;
            sqlPage.DatabaseAuthentication = 1;
            sqlPage.DatabaseLogin = SqlStandIn.Login;
            sqlPage.DatabasePassword = sqlPassword;
            string report = null;
            using (dotDefenderCM.FormOptionsWizardPageFinish finish = new dotDefenderCM.FormOptionsWizardPageFinish(
                new dotDefenderCM.FormOptionsWizardPageApplicationMail(), sqlPage, smtpPage, system))
            {
                // Finish page → Check Settings → the check form, read only once its single button
                // is enabled → Close → back on the finish page → Cancel → the confirmation box,
                // answered Yes with its text thrown away. The finish page can be matched again
                // because Run only refuses the dialog the step just before ran on.
                Run(() => finish.ShowDialog(),
                    On<dotDefenderCM.FormOptionsWizardPageFinish>(p => Press(p, "Check Settings")),
                    On<dotDefenderCM.FormCheckSettings>(f =>
                    {
                        // Single throws unless the form has exactly one multiline text box; Run
                        // catches that and fails the test.
                        report = All(f).OfType<TextBox>().Single(t => t.Multiline).Text;
                        Press(f, "Close");
                    }, f => All(f).OfType<Button>().Single().Enabled),
                    On<dotDefenderCM.FormOptionsWizardPageFinish>(p => Press(p, "Cancel")),
                    Answer(new List<string>(), "Yes"));
            }
            return report;
        }

        [Fact]
        public void SettingsWizardSavesTheSettingsAndReopensTheDatabase()
        {
            string host = new System.Data.SqlClient.SqlConnectionStringBuilder(sql_.ConnectionString()).DataSource;
            List<string> messages = new List<string>();
            // Saves every value the wizard writes, so the test can assert on the live registry and
            // still leave it as it was.
            using (new SavedSettings()
                .Plain(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_IP, Constants.SMTPSERVER_REG_KEY_PORT, Constants.SMTPSERVER_REG_KEY_USESLL)
                .Plain(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM)
                .Plain(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM,
                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY)
                .Encrypted(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USER, Constants.SMTPSERVER_REG_KEY_PASSWORD)
                .Encrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING))
            {
                // the console starts with a password the SQL Server refuses
                dotDefenderCM.Helper.Instance.SetConenctionString(host, SqlStandIn.Login, "wr=ng", dotDefenderCM.DatabaseAuthenticationType.SqlServer);

                // RunItem clicks the Tools group and then its Settings Wizard item; the steps then
                // follow the wizard's pages in order.
                ConsoleBehindChecks.RunItem("Tools", "Settings Wizard",
                    On<dotDefenderCM.FormOptionsWizardPageWelcome>(p => Press(p, "Next >")),
                    On<dotDefenderCM.FormOptionsWizardPageSystemEmail>(p =>
                    {
                        // Opening the console with the refused password must leave the DAL
                        // uninitialized before the wizard changes anything.
                        Assert.False(CMDal.Instance.Initialized);
                        p.To = "admin@wizard.test";
                        p.From = "cm@wizard.test";
                        Press(p, "Next >");
                    }),
                    On<dotDefenderCM.FormOptionsWizardPageApplicationMail>(p =>
                    {
                        p.To = "ops@wizard.test;dev@wizard.test";
                        p.From = "cm@wizard.test";
                        p.Subject = "Wizard notification";
                        p.Priority = "High";
                        Press(p, "Next >");
                    }),
                    On<dotDefenderCM.FormOptionsWizardPageSmtp>(p =>
                    {
                        p.HostName = "127.0.0.1";
                        p.Port = 2525;
                        p.UseSsl = false;
                        p.Authentication = true;
                        p.UserName = "mailer";
                        p.UserPassword = "mail-secret";
                        Press(p, "Next >");
                    }),
                    On<dotDefenderCM.FormOptionsWizardPageSqlServer>(p =>
                    {
                        // The page shows the stored password back unchanged, including its '='
                        // character.
                        Assert.Equal("wr=ng", p.DatabasePassword);
                        p.DatabaseServerName = host;
                        p.DatabaseAuthentication = 1;
                        p.DatabaseLogin = SqlStandIn.Login;
                        p.DatabasePassword = SqlStandIn.Password;
                        Press(p, "Next >");
                    }),
                    On<dotDefenderCM.FormOptionsWizardPageFinish>(p => Press(p, "Apply")),
                    Answer(messages, "OK")); // from the wait dialog: no service manager under Mono

                // Exactly one message box appeared during the whole run, and it was the wait
                // dialog's.
                Assert.Equal(new[] { dotDefenderCM.Strings.ServiceIsNotInstalled }, messages);
                Assert.Equal("127.0.0.1", RegUtil.GetStringValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_IP));
                Assert.Equal(2525, RegUtil.GetIntValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_PORT));
                // UseSsl false is stored as the integer 0.
                Assert.Equal(0, RegUtil.GetIntValue(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USESLL));
                Assert.Equal("mailer", RegUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USER));
                Assert.Equal("mail-secret", RegUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_PASSWORD));
                Assert.Equal("admin@wizard.test", RegUtil.GetStringValue(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO));
                Assert.Equal("ops@wizard.test;dev@wizard.test", RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO));
                Assert.Equal("Wizard notification", RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT));
                Assert.Equal("High", RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY));
                // What the wizard stores matches exactly the string SqlStandIn.ConnectionString
                // builds, and the helper's live string agrees with it.
                Assert.Equal(sql_.ConnectionString(), RegUtil.GetStringValueDecrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING));
                Assert.Equal(sql_.ConnectionString(), dotDefenderCM.Helper.Instance.GetConnectionString());
                // After Apply the helper's DAL is open again on the new settings.
                Assert.True(dotDefenderCM.Helper.Instance.Dal.Initialized);
            }
        }

        [Fact]
        public void WizardPageWithAnInvalidAddressIsRefused()
        {
            List<string> messages = new List<string>();
            using (dotDefenderCM.FormOptionsWizardPageSystemEmail page = new dotDefenderCM.FormOptionsWizardPageSystemEmail())
            {
                // Next → message box OK → the same page again → Cancel → confirmation Yes; the
                // page may be matched twice because the message box was answered in between.
                Run(() => page.ShowDialog(),
                    On<dotDefenderCM.FormOptionsWizardPageSystemEmail>(p =>
                    {
                        // One invalid entry in the ';'-separated list is enough to refuse the
                        // page.
                        p.To = "admin@wizard.test;not an address";
                        p.From = "cm@wizard.test";
                        Press(p, "Next >");
                    }),
                    Answer(messages, "OK"),
                    On<dotDefenderCM.FormOptionsWizardPageSystemEmail>(p => Press(p, "Cancel")),
                    Answer(messages, "Yes"));

                // Holds the messages of both boxes in the order they appeared.
                Assert.Equal(new[] { dotDefenderCM.Strings.FieldToInvalid, dotDefenderCM.Strings.AreUSureCancelSettingsWizard }, messages);
                Assert.Equal(dotDefenderCM.OptionsWizard.PropertyResult.Cancel, page.Result);
            }
        }

        [Fact]
        public void CheckSettingsSendsATestMailTheSmtpServerReceives()
        {
            string mails = TestData.TempDir("setup-");
            int port = Repository.FreePort();
            // The constructor returns only after the SMTP process prints "listening", so the check
            // cannot connect too early.
            SmtpServer smtp = new SmtpServer(port, mails);
            try
            {
                string report = CheckSettings(port, SqlStandIn.Password);

                Assert.Contains(dotDefenderCM.Strings.MessageWasSentSuccessfully, report);
                Assert.Contains(dotDefenderCM.Strings.ConnectionSucceeded, report);
                // Single also asserts that exactly one mail was received.
                string mail = smtp.Mails().Single();
                Assert.Contains("To: admin@wizard.test", mail);
                Assert.Contains("From: cm@wizard.test", mail);
                Assert.Contains("Subject: dotDefender CM test e-mail", mail);
            }
            finally
            {
                // Stops the SMTP process before its folder is deleted.
                smtp.Dispose();
                Directory.Delete(mails, true);
            }
        }

        [Fact]
        public void CheckSettingsWithAWrongSqlPasswordSaysTheLoginFailed()
        {
            // no mail server on port 1: the mail check fails, the SQL Server check follows
            Assert.Contains(dotDefenderCM.Strings.ConnectionFailed + " " + dotDefenderCM.Strings.SqlCredentialsInvalid, CheckSettings(1, "wrong"));
        }

        [Fact]
        public void LicenceImportRefusesAFileWhoseKeyDoesNotMatchAndKeepsTheCurrentOne()
        {
            string dir = TestData.TempDir("setup-");
            // the licence path the console builds: <AppRoot>etc\license.dat
            string current = Path.Combine(dir, "etc", "license.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(current));
            // The licence already installed, which the refused import must leave untouched.
            File.WriteAllText(current, "Name: Current\nType: EndUser\nExpires: NEVER\nKey: current-key\n");
            string offered = Path.Combine(dir, "offered.txt");
            // The offered file uses a key that does not match, so the form has to refuse it.
            File.WriteAllText(offered, "Name: Someone\nType: EndUser\nExpires: NEVER\nKey: 0123-4567-89ab-cdef-0123-4567-89ab-cdef\n");
            string log = @"SOFTWARE\Bravinia\dotDefender CM\Central Log\aclogsvc";
            bool invalidShown = false;
            string button = null;
            try
            {
                using (new SavedSettings().Plain(log, "AppRoot"))
                {
                    // The console appends etc\license.dat directly to AppRoot, so the trailing
                    // slash is needed to land inside dir.
                    Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + log, "AppRoot", dir + "/");
                    // Import License → file dialog, given the offered path → back on the licence
                    // form, where its private controls are read before closing it.
                    ConsoleBehindChecks.RunItem("Tools", "Configure License",
                        On<dotDefenderCM.FormLicense>(f => Press(f, "Import License")),
                        Choose(offered, "Open"),
                        On<dotDefenderCM.FormLicense>(f =>
                        {
                            // Refused means the invalid label is showing and the valid one is not.
                            invalidShown = Field<Label>(f, "invalidLabel").Visible && !Field<Label>(f, "validLabel").Visible;
                            button = Field<Button>(f, "ImportButton").Text;
                            f.Close();
                        }));
                }

                Assert.True(invalidShown);
                // The button text stays "Import License" after the refusal.
                Assert.Equal("Import License", button);
                // The current licence file is still byte for byte what was written.
                Assert.Equal("Name: Current\nType: EndUser\nExpires: NEVER\nKey: current-key\n", File.ReadAllText(current));
            }
            finally
            {
                // Deletes the folder even when an assertion failed; the registry value was already
                // put back by the using block.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LicenceReportIsWrittenAtTheChosenPath()
        {
            // Stores a server under a random "srv-" name that the report must list.
            Server server = TestData.StoreServer("licensed.test");
            string dir = TestData.TempDir("setup-");
            string xls = Path.Combine(dir, "licences.xls");
            try
            {
                // UseDatabase writes the connection string to the registry, so it is saved first
                // and restored afterwards.
                using (new SavedSettings().Encrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING))
                {
                    ConsoleBehindChecks.UseDatabase(sql_);
                    // The item opens a save dialog, which is given the .xls path and answered with
                    // Save.
                    ConsoleBehindChecks.RunItem("Export License Reports", "Detailed Report", Choose(xls, "Save"));
                }

                using (FileStream stream = File.OpenRead(xls))
                {
                    // Reads the workbook in the binary .xls format with NPOI's HSSF reader.
                    NPOI.SS.UserModel.ISheet servers = new HSSFWorkbook(stream).GetSheet("Servers");
                    // Range(1, LastRowNum) yields rows 1 through LastRowNum and skips row 0; with
                    // LastRowNum 3 that is rows 1, 2 and 3. The first cell of one of those rows
                    // must hold the stored server's name.
                    Assert.Contains(Enumerable.Range(1, servers.LastRowNum).Select(i => servers.GetRow(i).GetCell(0).StringCellValue), n => n == server.Name);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
