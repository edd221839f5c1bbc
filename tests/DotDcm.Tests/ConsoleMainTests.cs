using System;
using System.Collections.Generic;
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
        /// <summary>
        /// xUnit builds a new instance for every test, so this setup runs before each one, while
        /// the XDisplay fixture is created once for the class.
        /// </summary>
        public ConsoleMainTests(SqlStandIn sql)
        {
            // the database as the service opens it, and the console's connection string pointing at it
            sql.OpenDal();
            ConsoleBehindChecks.UseDatabase(sql);
        }

        private static List<string> LatestAttacks(ConsoleBehindChecks form)
        {
            // Each item's Tag holds the reference id that StoreAttack returns, so this list in
            // display order lets tests check membership and order without parsing item text.
            return form.Field<ListView>("listRecentAttacks").Items.Cast<ListViewItem>().Select(i => (string)i.Tag).ToList();
        }

        private static string StoreAttack(Server server, long secondsFromNow, string category)
        {
            AttackEvent attack = new AttackEvent();
            attack.ServerId = server.Id;
            // The date is in the library's long UTC form shifted by secondsFromNow, so -60 places
            // the event a minute before now and 5 places it five seconds ahead; the tests use
            // these offsets to order events.
            attack.Date = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow) + secondsFromNow;
            attack.HostName = "www.console.test";
            attack.Category = category;
            attack.ClientIPAddress = "10.1.1.1";
            // A new GUID on every call keeps the reference unique across tests sharing the
            // database, so a Single lookup by Tag finds exactly this event.
            attack.ReferenceId = "console-" + Guid.NewGuid().ToString("N");
            attack.DestUrl = "/";
            CMDal.Instance.AddAttackEvents(server, new List<AttackEvent> { attack });
            return attack.ReferenceId;
        }

        [Fact]
        public void MainWindowShowsStoredServersAndLatestAttacks()
        {
            Server web = TestData.StoreServer("console-web.test");
            web.Status = ServerStatus.running; // as the service's status check stores it
            web.DspID = DspIDType.Monitoring;
            // Status and profile mode are set on the object and written with UpdateServerStatuses;
            // the grid shows what this call stores, not what StoreServer wrote.
            CMDal.Instance.UpdateServerStatuses(web);
            string reference = StoreAttack(web, -60, "SQL Injection");

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {

                DataGridView grid = form.Field<DataGridView>("gridServers");
                List<string> names = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Server Name"].Value as string).ToList();
                // Other tests in the collection share the database, so the grid is compared with
                // every stored server, sorted on both sides because grid order isn't asserted.
                Assert.Equal(CMDal.Instance.GetServers().Select(s => s.Name).OrderBy(n => n), names.OrderBy(n => n));
                Assert.Contains(web.Name, names);
                // a Monitoring server's mode shown by its name
                DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["Server Name"].Value == web.Name);
                Assert.Equal("Monitoring", row.Cells["Security Profile Mode"].Value);

                // Single by Tag also proves the event is listed once.
                ListViewItem item = form.Field<ListView>("listRecentAttacks").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == reference);
                Assert.EndsWith(" - SQL Injection", item.Text);

                // a refresh that fails on the database leaves the grid's layout running
                string connection = Dialogs.Field<string>(CMDal.Instance, "m_ConnectionString");
                Dialogs.SetField(CMDal.Instance, "m_ConnectionString", "Server=127.0.0.1,1;Database=none;UID=sa;PWD=none;Connection timeout=1");
                form.Call("RenderServers");
                Dialogs.SetField(CMDal.Instance, "m_ConnectionString", connection);
                // layout_suspended is the grid's private suspend counter; 0 means the failed
                // refresh left no SuspendLayout without its matching resume.
                Assert.Equal(0, Dialogs.Field<int>(grid, "layout_suspended"));
                form.Close();
            }
        }

        [Fact]
        public void LatestAttacksRefreshAddsOnlyNewerEventsNewestOnTop()
        {
            Server web = TestData.StoreServer("console-web.test");
            string older = StoreAttack(web, -20, "Probing");
            // Both events lie in the past and are loaded when the window opens.
            string newer = StoreAttack(web, -10, "Probing");

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                // Stored after the window opened, so only the explicit RenderLastAttacks call
                // below can bring it in.
                string newest = StoreAttack(web, 5, "Paranoid");
                form.Call("RenderLastAttacks");

                List<string> shown = LatestAttacks(form);
                // No duplicates means the refresh skipped the events already shown instead of
                // adding them again.
                Assert.Equal(shown.Count, shown.Distinct().Count());
                Assert.Equal(newest, shown[0]);
                // Newest at index 0, then newer before older: -10 seconds ranks above -20.
                Assert.True(shown.IndexOf(newer) < shown.IndexOf(older));
                form.Close();
            }
        }

        [Fact]
        public void LicencesTabListsEveryServerUntilALicenceTypeIsChosen()
        {
            // A type name unique per run, so only the first server carries it.
            string chosen = "Type " + Guid.NewGuid().ToString("N");
            Server first = TestData.StoreServer("console-web.test");
            first.DotDefenderLicenseType = chosen;
            CMDal.Instance.UpdateServerStatuses(first);
            TestData.StoreServer("console-web.test");

            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                DataGridView types = form.Field<DataGridView>("gridLicensesTypes");
                DataGridView servers = form.Field<DataGridView>("gridLicensesServers");
                Func<List<string>> shown = () => servers.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Server Name"].Value).ToList();
                // Nothing is selected after load, which is what makes the server grid show every
                // server.
                Assert.Empty(types.SelectedRows.Cast<DataGridViewRow>());
                Assert.Equal(CMDal.Instance.GetServers().Count, shown().Count);

                // Selecting the type's row filters the server grid through the grid's selection
                // handling, leaving only the server that has that type.
                types.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["License Type"].Value == chosen).Selected = true;
                Assert.Equal(new[] { first.Name }, shown());
                // Rendering the licences again shows every server once more, so a re-render drops
                // the filter.
                form.Call("RenderLicenses");
                Assert.Equal(CMDal.Instance.GetServers().Count, shown().Count);
                form.Close();
            }
        }
    }
}
