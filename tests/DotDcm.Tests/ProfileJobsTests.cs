using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using Infragistics.Win.UltraWinListView;
using Xunit;
using static DotDcm.Tests.Dialogs;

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
        /// <summary>
        /// The same setup as the main-window tests, run before each test.
        /// </summary>
        public ProfileJobsTests(SqlStandIn sql)
        {
            // the database as the service opens it, and the console's connection string pointing at it
            sql.OpenDal();
            ConsoleBehindChecks.UseDatabase(sql);
        }

        private static Server Of(UltraListViewItem item)
        {
            return (Server)item.Tag;
        }

        private static void Check(UltraListView list, IEnumerable<Server> servers)
        {
            // Compared by Id because the dialog's items carry Server objects it loaded itself, not
            // the instances the test stored.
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
                List<Server> servers = new[] { src, dst1, dst2 }.Select(p => TestData.StoreServer("127.0.0.1", p.Port)).ToList();
                string summary = null;
                ConsoleBehindChecks.RunItem("Tools", "Security Profile Publishing",
                    On<dotDefenderCM.FormPublishConfiguration>(f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers.Skip(1));
                        // OK starts the publishing, and the progress dialog is the next form the
                        // steps handle.
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    On<dotDefenderCM.FormPublishingConfigurationProgress>(f =>
                    {
                        // The condition waits until the button reads Close, so the status strip
                        // text read here is the final summary.
                        summary = Field<Control>(f, "statusStrip").Text;
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }, f => Field<Button>(f, "buttonCloseCancel").Text == "Close"));

                Assert.Equal(dotDefenderCM.Strings.CompletedPublishing, summary);
                // Each destination's profile must equal the source's exactly as serialized XML.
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
                List<Server> servers = new[] { src, dst }.Select(p => TestData.StoreServer("127.0.0.1", p.Port)).ToList();
                string refusal = null;
                ConsoleBehindChecks.RunItem("Tools", "Security Profile Publishing",
                    On<dotDefenderCM.FormPublishConfiguration>(f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers);
                        // The source is also among the destinations, so OK brings a message box,
                        // answered next, and the same dialog stays open for the third step.
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    Answer(new List<string>(), "OK"),
                    On<dotDefenderCM.FormPublishConfiguration>(f =>
                    {
                        // The dialog's error_ builder holds the refusal text it showed.
                        refusal = Field<System.Text.StringBuilder>(f, "error_").ToString();
                        // Setting DialogResult closes the modal dialog without publishing.
                        f.DialogResult = DialogResult.Cancel;
                    }));

                Assert.Contains(dotDefenderCM.Strings.DstServerListContainsSrcServer, refusal);
                // The destination keeps its profile named Default, so nothing was published.
                Assert.Equal("Default", (dst.Client().GetDsp() as XmlDocument).DocumentElement.GetAttribute("name"));
            }
        }

        [Fact]
        public void CancelStopsPublishingWhileTheSourceRefuses()
        {
            using (ProtectionServer src = new ProtectionServer())
            using (ProtectionServer dst = new ProtectionServer())
            {
                List<Server> servers = new[] { src, dst }.Select(p => TestData.StoreServer("127.0.0.1", p.Port)).ToList();
                // A wrong stored password for the source keeps the job from reading its profile,
                // so the progress dialog is still showing Cancel when the next step presses it.
                servers[0].DotDefenderPassword = "wrong";
                CMDal.Instance.UpdateServerData(servers[0]);
                List<string> states = null;
                ConsoleBehindChecks.RunItem("Tools", "Security Profile Publishing",
                    On<dotDefenderCM.FormPublishConfiguration>(f =>
                    {
                        Check(Field<UltraListView>(f, "listViewSource"), servers.Take(1));
                        Check(Field<UltraListView>(f, "listViewDestination"), servers.Skip(1));
                        Field<Button>(f, "buttonOK").PerformClick();
                    }),
                    On<dotDefenderCM.FormPublishingConfigurationProgress>(f => Field<Button>(f, "buttonCloseCancel").PerformClick(),
                        f => Field<Button>(f, "buttonCloseCancel").Text == "Cancel"),
                    Answer(new List<string>(), "Yes"),
                    On<dotDefenderCM.FormPublishingConfigurationProgress>(f =>
                    {
                        // After the cancellation is confirmed with Yes, servers_ holds one entry
                        // per destination with its state.
                        states = Field<List<dotDefenderCM.ServerPublish>>(f, "servers_").Select(s => s.State.ToString()).ToList();
                        Field<Button>(f, "buttonCloseCancel").PerformClick();
                    }, f => Field<Button>(f, "buttonCloseCancel").Text == "Close"));

                // One destination, cancelled, and the next assertion shows it kept its default
                // profile.
                Assert.Equal(new[] { "Cancelled" }, states);
                Assert.Equal("Default", (dst.Client().GetDsp() as XmlDocument).DocumentElement.GetAttribute("name"));
            }
        }

        [Fact]
        public void SettingTheOperationModeTwiceChangesEachServersMode()
        {
            using (ProtectionServer s1 = new ProtectionServer())
            using (ProtectionServer s2 = new ProtectionServer())
            {
                List<Server> servers = new[] { s1, s2 }.Select(p => TestData.StoreServer("127.0.0.1", p.Port)).ToList();
                List<string> states = new List<string>();
                // Twice in one console: the progress dialog marshals each update to its own thread.
                for (int run = 0; run < 2; run++)
                {
                    // Each run opens the dialogs anew in the same console.
                    ConsoleBehindChecks.RunItem("Tools", "Set Operation Mode",
                        On<dotDefenderCM.FormSetOperationMode>(f =>
                        {
                            // Both servers are checked as destinations; the mode is left at the
                            // dialog's default.
                            Check(Field<UltraListView>(f, "listViewDestination"), servers);
                            Field<Button>(f, "buttonOK").PerformClick();
                        }),
                        // Closed once done and each server's configuration task is forced (read back by the service).
                        On<dotDefenderCM.FormSettingOperationModeProgress>(f =>
                        {
                            // SubItems[2] is the state text of each server's row.
                            states.AddRange(Field<UltraListView>(f, "listViewProgress").Items.Select(i => i.SubItems[2].Text));
                            Field<Button>(f, "buttonCloseCancel").PerformClick();
                        }, f => Field<Button>(f, "buttonCloseCancel").Text == "Close"
                            && servers.All(s => CMDal.Instance.GetServer(s.Id).Tasks[TaskType.ConfigurationChanges].Force)));
                }

                // Two servers over two runs give four Succeeded states.
                Assert.Equal(Enumerable.Repeat("Succeeded", 4), states);
                // The dialog opens on its first mode, Disabled.
                Assert.Equal("Disabled", Mode(s1));
                Assert.Equal("Disabled", Mode(s2));
            }
        }

        [Fact]
        public void UpdatingRulesTwiceSendsEachServersDownloadUrl()
        {
            using (ProtectionServer s1 = new ProtectionServer())
            using (ProtectionServer s2 = new ProtectionServer())
            {
                List<Server> servers = new[] { s1, s2 }.Select(p => TestData.StoreServer("127.0.0.1", p.Port, "Licensed")).ToList();
                List<string> states = new List<string>();
                Form progress = null;
                // Twice in one console: the progress dialog marshals each update to its own thread.
                for (int run = 0; run < 2; run++)
                {
                    ConsoleBehindChecks.RunItem("Tools", "Update Rules",
                        On<dotDefenderCM.FormUpdateRules>(f =>
                        {
                            Check(Field<UltraListView>(f, "listViewSource"), servers);
                            // Taken in the progress dialog's own message loop, ahead of the jobs' updates.
                            // Once done it stays with its button reading Close, which is then pressed as a
                            // user would.
                            f.BeginInvoke((MethodInvoker)delegate
                            {
                                // Single requires exactly one progress dialog open when the queued
                                // delegate runs.
                                progress = Application.OpenForms.OfType<dotDefenderCM.FormUpdateRulesProgress>().Single();
                                Button close = Field<Button>(progress, "buttonCloseCancel");
                                // The click is posted with BeginInvoke instead of made inside
                                // TextChanged, so the dialog closes only after the code that
                                // changed the text has returned.
                                close.TextChanged += delegate { if (close.Text == "Close") close.BeginInvoke((MethodInvoker)close.PerformClick); };
                            });
                            Field<Button>(f, "buttonOK").PerformClick();
                        }));
                    // RunItem has returned with the dialog closed; its list still holds each
                    // server's state text.
                    states.AddRange(Field<UltraListView>(progress, "listViewProgress").Items.Select(i => i.SubItems[2].Text));
                }

                Assert.Equal(Enumerable.Repeat("Succeeded", 4), states);
                // A job's state change reported from its thread after the dialog has closed ends nothing.
                object manager = Field<object>(progress, "updateManager_");
                Assert.Null(Record.Exception(() => System.Threading.Tasks.Task.Run(() => Call(manager, "OnUpdateStateChanged", manager, new dotDefenderCM.ServerUpdateArgs(
                    dotDefenderCM.ServerUpdate.UpdateState.Updating, dotDefenderCM.ServerUpdateArgs.ActionType.UpdateRules, ""))).Wait()));
                foreach (ProtectionServer s in new[] { s1, s2 })
                {
                    XmlDocument status = s.Client().GetStatus() as XmlDocument;
                    Assert.Equal(servers[0].UpdateDownloadUrl, status.SelectSingleNode("status/update/details/description").InnerText);
                }
            }
        }
    }
}
