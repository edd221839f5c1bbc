/*
 * Starts the service core through a CMService subclass and watches what its timer ticks store and
 * send. The Stand fixture writes every setting to the registry, starts the helper servers and
 * starts the service. Once the core reports Running, it adds one server and one due account. Tests
 * then poll with Until for rows in the database or mails in the mail folder. ServiceControlTests
 * uses the same fixture type: it waits until the first server's events are reported and trimmed,
 * then pauses the service or switches off the row limit while adding more servers on the same
 * ProtectionServer.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using DotDcmLib;
using Utility = DotDcmLib.Utility;
using dotDCMServiceCore;
using Microsoft.Win32;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The service (008) started through its host, as mono-service starts it, against stand-ins this
    /// fixture starts: a SQL Server stand-in with no database yet, a protection server holding 8
    /// attack events and 3 audits, the SMTP stand-in keeping mails in a folder and an HTTP server
    /// for the ping. Settings go to the registry first (tick 1 s, at most 5 attack-event rows with
    /// 20% more trimmed, counted down from 8 between trims, at most 2 audit rows).
    /// </summary>
    [Collection("Database")]
    public class ServiceTests : IClassFixture<ServiceTests.Stand>
    {
        /// <summary>
        /// Exposes CMService's start, stop, pause and continue handlers as plain calls for the
        /// tests.
        /// </summary>
        internal sealed class Host : CMService
        {
            public void Begin() { OnStart(null); }
            public void End() { OnStop(); }
            public void Pause() { OnPause(); }
            public void Continue() { OnContinue(); }
        }

        /// <summary>
        /// Created once for each test class that takes it as a class fixture; it owns the database,
        /// folder, servers, process and service the tests use and releases them in Dispose.
        /// </summary>
        public class Stand : IDisposable
        {
            public readonly SqlStandIn Sql = new SqlStandIn();
            /// <summary>
            /// Holds the mail and reports folders and the files served for the ping; it is deleted
            /// with its contents in Dispose.
            /// </summary>
            public readonly string Dir = TestData.TempDir("svc-");
            /// <summary>
            /// Read before the service starts, so it tells whether the start itself created the
            /// database.
            /// </summary>
            public readonly bool DatabaseWasAbsent;
            public readonly Server Server = new Server();
            private readonly SmtpServer smtp_;
            private readonly ProtectionServer protection_;
            private readonly Process web_;
            internal readonly Host Service = new Host();

            public Stand()
            {
                try
                {
                    // Created before the service so the PDF report mailed later can draw its
                    // charts.
                    new XDisplay(); // the PDF report's charts are Windows Forms controls
                    StringWriter events = new StringWriter();
                    // Eight events, ref-1 to ref-8, one per minute from 29 to 22 minutes ago, each
                    // from client 10.0.0.i on site1. Doubled braces are literal braces in
                    // string.Format, and {0} puts a comma before every event but the first.
                    for (int i = 1; i <= 8; i++)
                        events.Write("{0}{{\"date\": {1}, \"reference_id\": \"ref-{2}\", \"host_name\": \"site1\", \"site_profile\": \"site1\", \"category\": \"SQL Injection\", \"client_ip\": \"10.0.0.{2}\", \"policy\": \"Deny\", \"request_method\": \"GET\", \"severity\": 3, \"dest_url\": \"/a?id={2}\", \"http_headers\": \"Host: site1\", \"text\": \"x\"}}",
                            i == 1 ? "" : ",", Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow.AddMinutes(i - 30)), i);
                    // The audits are dated 1000, 2000 and 3000, so the newest can be found by
                    // LastAuditQuery and the oldest by its date; the dsp gives the profile name
                    // and mode the status tick stores.
                    protection_ = new ProtectionServer("{\"attackEvents\": [" + events + "], \"audits\": ["
                        + "{\"eventid\": \"dotdefender_started\", \"datetime\": 1000, \"user\": \"admin\", \"eventstring\": \"dotDefender started\"},"
                        + " {\"eventid\": \"rules_viewed\", \"datetime\": 2000, \"user\": \"admin\", \"eventstring\": \"rules viewed\"},"
                        + " {\"eventid\": \"configuration_changed\", \"datetime\": 3000, \"user\": \"admin\", \"eventstring\": \"profile changed\"}],"
                        + " \"dsp\": \"<dsp name=\\\"Shop profile\\\" mode=\\\"Monitoring\\\" />\"}");
                    // Ports are picked at run time so the helper servers do not collide with
                    // anything already listening.
                    int smtpPort = Repository.FreePort();
                    smtp_ = new SmtpServer(smtpPort, Path.Combine(Dir, "mails"));
                    int webPort = Repository.FreePort();
                    // Python's built-in HTTP server answers the ping on the URL written to the
                    // registry below.
                    web_ = Run("python3", string.Format("-m http.server --bind 127.0.0.1 --directory \"{0}\" {1}", Dir, webPort));

                    // Registry.SetValue takes the full key path including the hive name, so each
                    // setting lands under HKEY_LOCAL_MACHINE.
                    string hklm = @"HKEY_LOCAL_MACHINE\";
                    // Every setting is written before Service.Begin below, so all are in place
                    // when the service starts.
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, Constants.DOTDEFENDER_SERVICE_REG_KEY_TICKINTERVAL, 1);
                    // With these limits and eight events, a trim leaves the 4 rows that
                    // RowLimitsTrimTheOldestAttackEventsAndAudits waits for.
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, "MaxRows", 5);
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, "PercentToDelete", 20);
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, "CheckInterval", 8);
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, "MaxRowsAudits", 2);
                    Registry.SetValue(hklm + Constants.DOTDEFENDER_SERVICE_REG_PATH, Constants.DOTDEFENDER_SERVICE_REG_KEY_PINGURL, "http://127.0.0.1:" + webPort + "/");
                    Registry.SetValue(hklm + Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_IP, "127.0.0.1");
                    Registry.SetValue(hklm + Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_PORT, smtpPort);
                    Registry.SetValue(hklm + Constants.SMTPSERVER_REG_PATH, Constants.SMTPSERVER_REG_KEY_USESLL, 0);
                    Registry.SetValue(hklm + Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM, "cm@localhost");
                    Registry.SetValue(hklm + Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH, Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO, "admin@localhost");
                    Registry.SetValue(hklm + Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM, "cm@localhost");
                    Registry.SetValue(hklm + Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO, "ops@localhost");
                    Registry.SetValue(hklm + Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT, "CM notification");
                    Registry.SetValue(hklm + Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH, Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY, "Normal");
                    Registry.SetValue(hklm + Constants.CM_REPORTS_REG_PATH, Constants.CM_REPORTS_KEY_REPORTSDIR, Path.Combine(Dir, "reports"));
                    // Stored encrypted through EncryptionUtil under the database key, not through
                    // Registry.SetValue.
                    EncryptionUtil.SetStringValueEncrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING, Sql.ConnectionString());

                    // Asked on master, since dotDefenderCM may not exist yet; the count is 0 when
                    // it does not.
                    DatabaseWasAbsent = 0 == Scalar("SELECT count(*) FROM sysdatabases WHERE name = 'dotDefenderCM'");
                    Service.Begin();
                    // Waits up to a minute for the core to report Running; the fixture uses
                    // CMDal.Instance only after this.
                    Until(() => CMServiceCore.Instance.Status == ServiceCoreStatus.Running);

                    Server.Name = "web1";
                    Server.HostName = "127.0.0.1";
                    // The server points at the ProtectionServer's port, with the credentials the
                    // client sends.
                    Server.Port = protection_.Port;
                    Server.DotDefenderUserName = "admin";
                    Server.DotDefenderPassword = "secret";
                    Server.AttackEventsMaxResponseSize = 100000;
                    CMDal.Instance.AddServer(Server);

                    Account account = new Account();
                    account.Name = "Acme";
                    // SchedulingTime 1 with LastTime two hours back makes the account's report due
                    // at once, so a tick mails it to acme@localhost.
                    account.SchedulingTime = 1;
                    account.LastTime = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.AddHours(-2));
                    Recipient recipient = new Recipient();
                    recipient.Address = "acme@localhost";
                    account.Recipients.Add(recipient);
                    Site site = new Site();
                    site.Name = "site1";
                    site.Hostname = "site1";
                    site.ServerID = Server.Id;
                    account.Sites.Add(site);
                    CMDal.Instance.AddAccount(account);
                }
                catch
                {
                    // Releases whatever was started so far, then rethrows the original failure.
                    Dispose();
                    throw;
                }
            }

            private static Process Run(string file, string args)
            {
                ProcessStartInfo start = new ProcessStartInfo(file, args);
                start.UseShellExecute = false;
                // Redirecting output keeps the HTTP server's request log out of the test run's
                // console.
                start.RedirectStandardOutput = true;
                return Process.Start(start);
            }

            private int Scalar(string sql)
            {
                // Replacing the database name with master lets the query run before dotDefenderCM
                // exists.
                using (System.Data.SqlClient.SqlConnection c = new System.Data.SqlClient.SqlConnection(Sql.ConnectionString().Replace("dotDefenderCM", "master")))
                {
                    c.Open();
                    return Convert.ToInt32(new System.Data.SqlClient.SqlCommand(sql, c).ExecuteScalar());
                }
            }

            /// <summary>Mails the SMTP stand-in kept, as text.</summary>
            public string[] Mails()
            {
                return smtp_.Mails();
            }

            /// <summary>
            /// Also called from the constructor's catch, where the null-conditional calls cover
            /// helpers not yet started.
            /// </summary>
            public void Dispose()
            {
                smtp_?.Dispose();
                web_?.Kill();
                protection_?.Dispose();
                Sql.Dispose();
                Directory.Delete(Dir, true);
                Service.End();
            }
        }

        private readonly Stand stand_;

        public ServiceTests(Stand stand)
        {
            stand_ = stand;
        }

        /// <summary>Waits up to a minute for the service's ticks to make the condition true.</summary>
        internal static void Until(Func<bool> condition)
        {
            // 600 checks 100 ms apart take about a minute; the final assertion checks once more,
            // so a condition that turns true during the last sleep still passes.
            for (int i = 0; i < 600 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        internal static long Count(string sql)
        {
            // Returns the first column of the first row of the result, read through the service's
            // own CMDal instance.
            return Convert.ToInt64(CMDal.Instance.ExecuteSqlDataTable(sql).Rows[0][0]);
        }

        [Fact]
        public void StartCreatesTheAbsentDatabase()
        {
            Assert.True(stand_.DatabaseWasAbsent);
            Assert.True(CMDal.Instance.Initialized);
            // Starting on an empty server also fills AuditEvents with one row per DcmAuditType
            // value.
            Assert.Equal(Enum.GetValues(typeof(DcmAuditType)).Length, Count("select count(*) from AuditEvents"));
        }

        [Fact]
        public void TickStoresTheServersStatus()
        {
            // The status tick stores running, together with the profile taken from the dsp in the
            // ProtectionServer's reply.
            Until(() => CMDal.Instance.GetServer(stand_.Server.Id).Status == ServerStatus.running);
            Server stored = CMDal.Instance.GetServer(stand_.Server.Id);
            // the profile the stand-in was given
            Assert.Equal("Shop profile", stored.DspName);
            // Monitoring comes from the dsp's mode attribute.
            Assert.Equal(DspIDType.Monitoring, stored.DspID);
        }

        [Fact]
        public void TickStoresTheServersAudits()
        {
            // LastAuditQuery reaches 3000 once the newest audit has been stored.
            Until(() => CMDal.Instance.GetServer(stand_.Server.Id).LastAuditQuery == 3000);
            // The audit's fields are stored as key and value rows in AuditParams, beside its
            // history row for user and date.
            Assert.Equal(1, Count("select count(*) from AuditParams where [key] = 'eventid' and [value] = 'configuration_changed'"));
            Assert.Equal(1, Count("select count(*) from AuditHistory where user_name = 'admin' and date = 3000"));
        }

        [Fact]
        public void TickStoresTheAttackEvents()
        {
            // The reference id of the newest event shows that all eight were fetched.
            Until(() => "ref-8" == CMDal.Instance.GetServer(stand_.Server.Id).LastAttackEventsReferenceID);
            // The newest event survives the trim, so its row is still present.
            Assert.Equal(1, Count("select count(*) from AttackEvents where reference_id = 'ref-8'"));
        }

        [Fact]
        public void StatusChangeMailsTheTaskNotification()
        {
            // The change to running sends the application notification, which carries the subject
            // written to the registry in the fixture.
            Until(() => stand_.Mails().Any(m => m.Contains("dotDefender status has been changed.")));
            string mail = stand_.Mails().First(m => m.Contains("dotDefender status has been changed."));
            Assert.Contains("Subject: CM notification", mail);
            Assert.Contains("Current Status: running", mail);
        }

        [Fact]
        public void DueAccountGetsThePdfReportMail()
        {
            // The report mail goes to the account's recipient with the PDF attached as
            // AttackReport.pdf.
            Until(() => stand_.Mails().Any(m => m.Contains("acme@localhost") && m.Contains("AttackReport.pdf")));
            string mail = stand_.Mails().First(m => m.Contains("acme@localhost") && m.Contains("AttackReport.pdf"));
            Assert.Contains("JVBERi0", mail); // base64 of "%PDF-"
        }

        [Fact]
        public void RowLimitsTrimTheOldestAttackEventsAndAudits()
        {
            // 8 stored past a limit of 5: the 3 over it and 20% of 5 go, the newest 4 stay.
            Until(() => Count("select count(*) from AttackEvents") == 4);
            Assert.Equal(0, Count("select count(*) from AttackEvents where reference_id = 'ref-4'"));
            Assert.Equal(1, Count("select count(*) from AttackEvents where reference_id = 'ref-5'"));
            // 3 audits past a limit of 2 (10% of 2 is none): the oldest goes with its parameters.
            Until(() => Count("select count(*) from AuditHistory") == 2);
            Assert.Equal(0, Count("select count(*) from AuditHistory where date = 1000"));
            Assert.Equal(4, Count("select count(*) from AuditParams"));
        }
    }

    /// <summary>
    /// Pause and resume and the attack-events row-limit switch, through CMService against the
    /// stand-ins of ServiceTests. They add servers on the same protection stand-in once the
    /// account's PDF report is mailed and the first server's 8 events are stored and trimmed.
    /// </summary>
    [Collection("Database")]
    public class ServiceControlTests : IClassFixture<ServiceTests.Stand>
    {
        private readonly ServiceTests.Stand stand_;

        public ServiceControlTests(ServiceTests.Stand stand)
        {
            stand_ = stand;
        }

        /// <summary>The server's attack events stored.</summary>
        private long Rows(Server server)
        {
            // Counts on a connection of its own rather than through the CMDal instance the
            // service's ticks use.
            using (SqlConnection c = new SqlConnection(stand_.Sql.ConnectionString()))
            {
                c.Open();
                SqlCommand count = new SqlCommand("select count(*) from AttackEvents where server_id = @id", c);
                count.Parameters.AddWithValue("@id", server.Id);
                return Convert.ToInt64(count.ExecuteScalar());
            }
        }

        /// <summary>Waits for the account's report mail and the first server's trimmed events.</summary>
        private void ReportedAndTrimmed()
        {
            // Waiting here puts both tests after the fixture's own work, whichever of them runs
            // first.
            ServiceTests.Until(() => stand_.Mails().Any(m => m.Contains("AttackReport.pdf")) && Rows(stand_.Server) == 4);
        }

        /// <summary>Adds a server on the protection stand-in that only fetches its 8 attack events.</summary>
        private Server AddAttacksServer(string name)
        {
            Server server = new Server();
            server.Name = name;
            server.HostName = "127.0.0.1";
            server.Port = stand_.Server.Port;
            server.DotDefenderUserName = "admin";
            server.DotDefenderPassword = "secret";
            server.AttackEventsMaxResponseSize = 100000;
            // With the status and configuration-changes tasks off, only the attack-events task
            // fetches from the shared ProtectionServer.
            server.Tasks[TaskType.Status].Enabled = false;
            server.Tasks[TaskType.ConfigurationChanges].Enabled = false;
            CMDal.Instance.AddServer(server);
            return server;
        }

        [Fact]
        public void PausedServiceStoresNoAttackEventsUntilResumed()
        {
            ReportedAndTrimmed();
            stand_.Service.Pause();
            Server server = AddAttacksServer("web2");
            // With a 1 s tick, three seconds leave room for about three ticks that would have
            // stored events had the service been running.
            Thread.Sleep(3000); // three ticks' time
            // Read before Continue and asserted after it, so a failed assertion does not leave the
            // service paused for the other tests.
            long whilePaused = Rows(server);
            stand_.Service.Continue();
            Assert.Equal(0, whilePaused);
            // Once resumed, the service stores all eight of the ProtectionServer's events for the
            // new server.
            ServiceTests.Until(() => Rows(server) == 8);
        }

        [Fact]
        public void AttackEventsSwitchOffTrimsNothing()
        {
            ReportedAndTrimmed();
            // Left off, so the other test's events start no trim of the first server's either.
            ServiceConfig.Instance.LimitAttackEventsRows = false;
            // Counting down from 8, the events of the first or second server added start a clean,
            // done before the next server's events come in.
            for (int i = 1; i <= 3; i++)
            {
                // Servers web3, web4 and web5 each fetch the same eight events, one server after
                // another.
                Server server = AddAttacksServer("web" + (i + 2));
                ServiceTests.Until(() => Rows(server) == 8);
            }
            // The first server still holds the 4 rows left by its earlier trim.
            Assert.Equal(4, Rows(stand_.Server));
        }
    }
}
