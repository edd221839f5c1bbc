using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using Infragistics.Win.UltraWinListView;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The console's jobs across servers, each started from its explorer-bar item in the main
    /// window (built behind the trial and licence checks), against several protection-server
    /// stand-ins; a timer answers the dialogs that open in turn.
    /// </summary>
    [Collection("Database")]
    public class ProfileJobsTests : IClassFixture<XDisplay>
    {
        private readonly SqlStandIn sql_;

        public ProfileJobsTests(SqlStandIn sql)
        {
            sql_ = sql;
        }

        /// <summary>FormMain whose OnLoad skips the licence check and only opens the database.</summary>
        private sealed class FormMainBehindChecks : dotDefenderCM.FormMain
        {
            protected override void OnLoad(EventArgs e)
            {
                dotDefenderCM.Helper.Instance.InitDB();
            }
        }

        /// <summary>A dialog step: when an open form matches, the action is run on it once.</summary>
        private sealed class Step
        {
            public Func<Form, bool> Match;
            public Action<Form> Act;
        }

        private static Step When<T>(Func<T, bool> match, Action<T> act) where T : Form
        {
            return new Step { Match = f => f is T && match((T)f), Act = f => act((T)f) };
        }

        private static T Field<T>(object o, string name)
        {
            Type type = o.GetType();
            while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
                type = type.BaseType;
            return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static Server Of(UltraListViewItem item)
        {
            return (Server)item.Tag;
        }

        /// <summary>
        /// Stores one server per stand-in (Basic credentials admin/secret) the way the service and
        /// the console find them, and points the console's registry connection string at the SQL
        /// stand-in.
        /// </summary>
        private List<Server> StoreServers(string license, params ProtectionServer[] standIns)
        {
            CMDal dal = sql_.OpenDal();
            List<Server> servers = new List<Server>();
            foreach (ProtectionServer standIn in standIns)
            {
                Server s = new Server();
                s.Name = "Jobs " + Guid.NewGuid().ToString("N").Substring(0, 6);
                s.HostName = "127.0.0.1";
                s.Port = standIn.Port;
                s.DotDefenderUserName = "admin";
                s.DotDefenderPassword = "secret";
                dal.AddServer(s);
                s.DotDefenderLicense = license;
                dal.UpdateServerStatuses(s);
                servers.Add(dal.GetServer(s.Id));
            }
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(sql_.ConnectionString());
            dotDefenderCM.Helper.Instance.SetConenctionString(b.DataSource, b.UserID, b.Password, dotDefenderCM.DatabaseAuthenticationType.SqlServer);
            return servers;
        }

        /// <summary>
        /// Opens the Tools group of the main window's explorer bar and clicks its item; while its
        /// dialogs run, a timer on the UI thread runs the steps in order, each once its form is open.
        /// Fails when a step throws or the steps are not done within a minute (the dialogs left are
        /// then cancelled; a running job's dialog closes once its attempts are used up).
        /// </summary>
        private static void RunItem(string item, params Step[] steps)
        {
            Queue<Step> queue = new Queue<Step>(steps);
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddMinutes(1);
            using (FormMainBehindChecks main = new FormMainBehindChecks())
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    List<Form> open = Application.OpenForms.Cast<Form>().Where(f => f != main && !f.IsDisposed && f.Visible).ToList();
                    if (failure != null || DateTime.Now > deadline)
                    {
                        failure = failure ?? new TimeoutException("steps left: " + queue.Count);
                        open.ForEach(f => f.DialogResult = DialogResult.Cancel);
                        return;
                    }
                    Form form = queue.Count == 0 ? null : open.LastOrDefault(queue.Peek().Match);
                    if (form != null)
                    {
                        // Run from the message queue, not in the tick: a tick does not come again
                        // while its handler is still in the dialog loop that the step opens.
                        Step step = queue.Dequeue();
                        form.BeginInvoke((MethodInvoker)delegate
                        {
                            try
                            {
                                step.Act(form);
                            }
                            catch (Exception ex)
                            {
                                failure = ex;
                            }
                        });
                    }
                };
                main.Show();
                timer.Start();
                List<Button> bar = Field<Control>(main, "explorerMainNavigator").Controls.OfType<Button>().ToList();
                bar.Single(b => b.Text == "Tools").PerformClick();
                bar.Single(b => b.Text == item).PerformClick();
                timer.Stop();
                main.Close();
            }
            if (failure != null)
            {
                throw new Exception("dialog step failed", failure);
            }
            Assert.Empty(queue);
        }

        private static void Check(UltraListView list, IEnumerable<Server> servers)
        {
            foreach (UltraListViewItem item in list.Items.Where(i => servers.Any(s => s.Id == Of(i).Id)))
            {
                item.CheckState = CheckState.Checked;
            }
        }

        private static string Mode(ProtectionServer standIn)
        {
            XmlDocument status = standIn.Client().GetStatus() as XmlDocument;
            return status.SelectSingleNode("status/SecurityProfile_Mode").Attributes["val"].Value;
        }

        [Fact]
        public void PublishingPutsTheSourceProfileToEachDestination()
        {
            using (ProtectionServer src = new ProtectionServer("{\"dsp\": \"<dsp name=\\\"Site A\\\" mode=\\\"Monitoring\\\"><rule id=\\\"7\\\" /></dsp>\"}"))
            using (ProtectionServer dst1 = new ProtectionServer())
            using (ProtectionServer dst2 = new ProtectionServer())
            {
                List<Server> servers = StoreServers(null, src, dst1, dst2);
                string summary = null;
                RunItem("Security Profile Publishing",
                    When<dotDefenderCM.FormPublishConfiguration>(f => true, f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers.Skip(1));
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    When<dotDefenderCM.FormPublishingConfigurationProgress>(f => Field<Button>(f, "buttonCloseCancel").Text == "Close", f =>
                    {
                        summary = Field<Control>(f, "statusStrip").Text;
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }));

                Assert.Equal(dotDefenderCM.Strings.CompletedPublishing, summary);
                string profile = (src.Client().GetDsp() as XmlDocument).DocumentElement.OuterXml;
                Assert.Equal(profile, (dst1.Client().GetDsp() as XmlDocument).DocumentElement.OuterXml);
                Assert.Equal(profile, (dst2.Client().GetDsp() as XmlDocument).DocumentElement.OuterXml);
            }
        }

        [Fact]
        public void PublishingWithTheSourceAmongTheDestinationsIsRefused()
        {
            using (ProtectionServer src = new ProtectionServer("{\"dsp\": \"<dsp name=\\\"Site A\\\" mode=\\\"Monitoring\\\" />\"}"))
            using (ProtectionServer dst = new ProtectionServer())
            {
                List<Server> servers = StoreServers(null, src, dst);
                string refusal = null;
                RunItem("Security Profile Publishing",
                    When<dotDefenderCM.FormPublishConfiguration>(f => true, f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers);
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    When<Form>(f => f.GetType().Name == "MessageBoxForm", f =>
                    {
                        f.DialogResult = DialogResult.OK;
                    }),
                    When<dotDefenderCM.FormPublishConfiguration>(f => true, f =>
                    {
                        refusal = Field<System.Text.StringBuilder>(f, "error_").ToString();
                        f.DialogResult = DialogResult.Cancel;
                    }));

                Assert.Contains(dotDefenderCM.Strings.DstServerListContainsSrcServer, refusal);
                Assert.Equal("Default", (dst.Client().GetDsp() as XmlDocument).DocumentElement.GetAttribute("name"));
            }
        }

        [Fact]
        public void CancelStopsPublishingWhileTheSourceRefuses()
        {
            using (ProtectionServer src = new ProtectionServer())
            using (ProtectionServer dst = new ProtectionServer())
            {
                List<Server> servers = StoreServers(null, src, dst);
                servers[0].DotDefenderPassword = "wrong";
                CMDal.Instance.UpdateServerData(servers[0]);
                List<string> states = null;
                RunItem("Security Profile Publishing",
                    When<dotDefenderCM.FormPublishConfiguration>(f => true, f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers.Skip(1));
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    When<dotDefenderCM.FormPublishingConfigurationProgress>(f => Field<Button>(f, "buttonCloseCancel").Text == "Cancel", f =>
                    {
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }),
                    When<Form>(f => f.GetType().Name == "MessageBoxForm", f =>
                    {
                        f.DialogResult = DialogResult.Yes;
                    }),
                    When<dotDefenderCM.FormPublishingConfigurationProgress>(f => Field<Button>(f, "buttonCloseCancel").Text == "Close", f =>
                    {
                        states = Field<List<dotDefenderCM.ServerPublish>>(f, "servers_").Select(s => s.State.ToString()).ToList();
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }));

                Assert.Equal(new[] { "Cancelled" }, states);
                Assert.Equal("Default", (dst.Client().GetDsp() as XmlDocument).DocumentElement.GetAttribute("name"));
            }
        }

        [Fact]
        public void SettingTheOperationModeChangesEachServersMode()
        {
            using (ProtectionServer s1 = new ProtectionServer())
            using (ProtectionServer s2 = new ProtectionServer())
            {
                List<Server> servers = StoreServers(null, s1, s2);
                RunItem("Set Operation Mode",
                    When<dotDefenderCM.FormSetOperationMode>(f => true, f =>
                    {
                        Check(Field<UltraListView>(f, "listViewDestination"), servers);
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    // Closed once done and each server's configuration task is forced (read back by the service).
                    When<dotDefenderCM.FormSettingOperationModeProgress>(f => Field<Button>(f, "buttonCloseCancel").Text == "Close"
                        && servers.All(s => CMDal.Instance.GetServer(s.Id).Tasks[TaskType.ConfigurationChanges].Force), f =>
                    {
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }));

                // The dialog opens on its first mode, Off, which the servers know as Disabled.
                Assert.Equal("Disabled", Mode(s1));
                Assert.Equal("Disabled", Mode(s2));
            }
        }

        [Fact]
        public void UpdatingRulesSendsEachServersDownloadUrl()
        {
            using (ProtectionServer s1 = new ProtectionServer())
            using (ProtectionServer s2 = new ProtectionServer())
            {
                List<Server> servers = StoreServers("Licensed", s1, s2);
                RunItem("Update Rules",
                    When<dotDefenderCM.FormUpdateRules>(f => true, f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers);
                        Field<Button>(f, "buttonOK").PerformClick();
                    }));

                foreach (ProtectionServer s in new[] { s1, s2 })
                {
                    XmlDocument status = s.Client().GetStatus() as XmlDocument;
                    Assert.Equal(servers[0].UpdateDownloadUrl, status.SelectSingleNode("status/update/details/description").InnerText);
                }
            }
        }

        [Fact]
        public void ProgressDialogsRunTwiceEndWithEveryRowInItsFinalState()
        {
            using (ProtectionServer s1 = new ProtectionServer())
            using (ProtectionServer s2 = new ProtectionServer())
            {
                List<Server> servers = StoreServers("Licensed", s1, s2);
                List<string> states = new List<string>();
                for (int run = 0; run < 2; run++)
                {
                    Form progress = null;
                    RunItem("Update Rules",
                        When<dotDefenderCM.FormUpdateRules>(f => true, f =>
                        {
                            Check(Field<UltraListView>(f, "listViewSource"), servers);
                            // Taken in the progress dialog's own message loop, ahead of the jobs' updates.
                            // Once done it closes itself, or under Mono may stay with its button reading
                            // Close, which is then pressed as a user would.
                            f.BeginInvoke((MethodInvoker)delegate
                            {
                                progress = Application.OpenForms.OfType<dotDefenderCM.FormUpdateRulesProgress>().Single();
                                Button close = Field<Button>(progress, "buttonCloseCancel");
                                close.TextChanged += delegate { if (close.Text == "Close") close.BeginInvoke((MethodInvoker)close.PerformClick); };
                            });
                            Field<Button>(f, "buttonOK").PerformClick();
                        }));
                    states.AddRange(Field<UltraListView>(progress, "listViewProgress").Items.Select(i => i.SubItems[2].Text));
                    RunItem("Set Operation Mode",
                        When<dotDefenderCM.FormSetOperationMode>(f => true, f =>
                        {
                            Check(Field<UltraListView>(f, "listViewDestination"), servers);
                            Field<Button>(f, "buttonOK").PerformClick();
                        }),
                        When<dotDefenderCM.FormSettingOperationModeProgress>(f => Field<Button>(f, "buttonCloseCancel").Text == "Close"
                            && servers.All(s => CMDal.Instance.GetServer(s.Id).Tasks[TaskType.DspInternalConfig].Force), f =>
                        {
                            states.AddRange(Field<UltraListView>(f, "listViewProgress").Items.Select(i => i.SubItems[2].Text));
                            Field<Button>(f, "buttonCloseCancel").PerformClick();
                        }));
                }

                Assert.Equal(Enumerable.Repeat("Succeeded", 8), states);
            }
        }
    }
}
