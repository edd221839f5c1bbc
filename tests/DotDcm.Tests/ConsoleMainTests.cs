using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The console's main window behind its trial and licence checks: FormMain is built directly
    /// and its OnLoad runs only the steps that follow the licence check.
    /// </summary>
    [Collection("Database")]
    public class ConsoleMainTests : IClassFixture<XDisplay>
    {
        private readonly SqlStandIn sql_;

        public ConsoleMainTests(SqlStandIn sql)
        {
            sql_ = sql;
        }

        private static List<string> LatestAttacks(ConsoleBehindChecks form)
        {
            return form.Field<ListView>("listRecentAttacks").Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToList();
        }

        /// <summary>
        /// Opens the database as the service does, stores a server, and points the console's
        /// registry connection string at the stand-in as the settings wizard does.
        /// </summary>
        private Server StoreServer()
        {
            CMDal dal = sql_.OpenDal();
            Server web = new Server();
            web.Name = "Console web " + Guid.NewGuid().ToString("N").Substring(0, 6);
            web.HostName = "console-web.test";
            dal.AddServer(web);
            SqlConnectionStringBuilder b = new SqlConnectionStringBuilder(sql_.ConnectionString());
            dotDefenderCM.Helper.Instance.SetConenctionString(b.DataSource, b.UserID, b.Password, dotDefenderCM.DatabaseAuthenticationType.SqlServer);
            return web;
        }

        private static string StoreAttack(Server server, long secondsFromNow, string category)
        {
            AttackEvent attack = new AttackEvent();
            attack.ServerId = server.Id;
            attack.Date = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow) + secondsFromNow;
            attack.HostName = "www.console.test";
            attack.Category = category;
            attack.ClientIPAddress = "10.1.1.1";
            attack.ReferenceId = "console-" + Guid.NewGuid().ToString("N");
            attack.DestUrl = "/";
            CMDal.Instance.AddAttackEvents(server, new List<AttackEvent> { attack });
            return attack.ReferenceId;
        }

        [Fact]
        public void MainWindowShowsStoredServersAndLatestAttacks()
        {
            Server web = StoreServer();
            string reference = StoreAttack(web, -60, "SQL Injection");

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {

                DataGridView grid = form.Field<DataGridView>("gridServers");
                List<string> names = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Server Name"].Value as string).ToList();
                Assert.Equal(CMDal.Instance.GetServers().Select(s => s.Name).OrderBy(n => n), names.OrderBy(n => n));
                Assert.Contains(web.Name, names);

                ListViewItem item = form.Field<ListView>("listRecentAttacks").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == reference);
                Assert.EndsWith(" - SQL Injection", item.Text);
                form.Close();
            }
        }

        [Fact]
        public void LatestAttacksRefreshAddsOnlyNewerEventsNewestOnTop()
        {
            Server web = StoreServer();
            string older = StoreAttack(web, -20, "Probing");
            string newer = StoreAttack(web, -10, "Probing");

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                string newest = StoreAttack(web, 5, "Paranoid");
                form.Call("RenderLastAttacks");

                List<string> shown = LatestAttacks(form);
                Assert.Equal(shown.Count, shown.Distinct().Count());
                Assert.Equal(newest, shown[0]);
                Assert.True(shown.IndexOf(newer) < shown.IndexOf(older));
                form.Close();
            }
        }

        [Fact]
        public void ServersGridShowsAMonitoringServersModeByItsName()
        {
            Server web = StoreServer();
            web.Status = ServerStatus.running; // as the service's status check stores it
            web.DspID = DspIDType.Monitoring;
            CMDal.Instance.UpdateServerStatuses(web);

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                DataGridViewRow row = form.Field<DataGridView>("gridServers").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Server Name"].Value == web.Name);
                Assert.Equal("Monitoring", row.Cells["Security Profile Mode"].Value);
                form.Close();
            }
        }

        [Fact]
        public void LicencesTabListsEveryServerUntilALicenceTypeIsChosen()
        {
            string chosen = "Type " + Guid.NewGuid().ToString("N");
            Server first = StoreServer();
            first.DotDefenderLicenseType = chosen;
            CMDal.Instance.UpdateServerStatuses(first);
            StoreServer();

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                DataGridView types = form.Field<DataGridView>("gridLicensesTypes");
                DataGridView servers = form.Field<DataGridView>("gridLicensesServers");
                Func<List<string>> shown = () => servers.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Server Name"].Value).ToList();
                Assert.Empty(types.SelectedRows.Cast<DataGridViewRow>());
                Assert.Equal(CMDal.Instance.GetServers().Count, shown().Count);

                types.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["License Type"].Value == chosen).Selected = true;
                Assert.Equal(new[] { first.Name }, shown());
                form.Call("RenderLicenses");
                Assert.Equal(CMDal.Instance.GetServers().Count, shown().Count);
                form.Close();
            }
        }
    }
}
