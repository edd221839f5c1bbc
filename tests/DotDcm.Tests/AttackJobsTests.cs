/*
 * Tests the console's attack-log features against the shared test database. The constructor gives
 * every test its own server and one attack event, marked with a random tag so that tests sharing
 * the database don't see each other's rows. Each test then drives a form through helpers that
 * reach its fields and handlers by name. It checks either the HTML or PDF file the console writes
 * into the program's temp folder, or the rows the data layer reads back. Pages are deleted before
 * the action that writes them, so only a freshly written file can pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmDal;
using Xunit;
using static DotDcm.Tests.Dialogs;

namespace DotDcm.Tests
{
    /// <summary>
    /// The console's jobs on stored attack events behind its checks: the log viewer's pages and
    /// search, the report dialog, and the reports tab with its recipient properties.
    /// </summary>
    [Collection("Database")]
    public class AttackJobsTests : IClassFixture<XDisplay>
    {
        /// <summary>
        /// The server added for this test; its Id keys the tree nodes and the links below.
        /// </summary>
        private readonly Server server_;
        private readonly string site_;
        /// <summary>
        /// Reference id of the seeded event; later events reuse it with a suffix so they stay
        /// distinct.
        /// </summary>
        private readonly string reference_;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs before every test and each
        /// one gets its own server, site and event.
        /// </summary>
        public AttackJobsTests(SqlStandIn sql)
        {
            // the program's folder as Program finds it when the console runs (not the test host's)
            dotDefenderCM.Program.CurrentDirectoryPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            CMDal dal = sql.OpenDal();
            ConsoleBehindChecks.UseDatabase(sql);
            // the console's database, opened as its main window does before any dialog
            dotDefenderCM.Helper.Instance.InitDB();
            // Eight hex digits of a Guid, e.g. 3f9a0c12, keep the names unique across tests. Hex
            // never holds the letters of "shop", which the report test relies on.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            server_ = new Server();
            server_.Name = "Attack web " + tag;
            server_.HostName = "attack-" + tag + ".test";
            dal.AddServer(server_);
            site_ = "shop" + tag + ".test";
            reference_ = "attack-" + tag;
            AttackEvent attack = new AttackEvent();
            // Read after AddServer, so the event takes the Id the server has once it is stored.
            attack.ServerId = server_.Id;
            attack.Date = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow.AddMinutes(-5));
            attack.HostName = site_;
            attack.Category = "Path Traversal";
            attack.ClientIPAddress = "10.7.7.7";
            attack.ReferenceId = reference_;
            attack.DestUrl = "/files/" + tag;
            // The date search test filters on this severity.
            attack.Severity = 4;
            dal.AddAttackEvents(server_, new List<AttackEvent> { attack });
        }

        /// <summary>Follows a link of a log viewer page as the browser hands it over.</summary>
        private static string Follow(ConsoleBehindChecks form, string link, string page)
        {
            // Deleting first means the read below only succeeds on a page this navigation wrote;
            // two links in the log test write the same file.
            File.Delete(TestData.ProgramTemp(page));
            // Calls the browser's Navigating handler directly with the link and an empty target
            // frame, as a click in the page would raise it.
            form.Call("webBrowserLog_Navigating", form.Field<WebBrowser>("webBrowserLog"), new WebBrowserNavigatingEventArgs(new Uri(link), ""));
            return File.ReadAllText(TestData.ProgramTemp(page));
        }

        [Fact]
        public void LogViewerLinksWritePagesOfTheStoredEvents()
        {
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                File.Delete(TestData.ProgramTemp("SearchResults.html"));
                Call(form, "ProduceLogViewerSummaryReport", true);
                Assert.Contains(site_, File.ReadAllText(TestData.ProgramTemp("SearchResults.html")));

                Assert.Contains(site_, Follow(form, "http://ServerSummary/Server=" + server_.Id, "serversummary.html"));
                Assert.Contains(reference_, Follow(form, "http://AllSitesSummary/Server=" + server_.Id, "allsitessummary.html"));
                Assert.Contains("Path Traversal", Follow(form, "http://SiteSummary/Server=" + server_.Id + "&Site=" + site_, "sitesummary.html"));
                // The category is URL-encoded as in a real link, its space becoming %20.
                Assert.Contains(reference_, Follow(form, "http://AttacksCategorizedSummary/Category=Path%20Traversal", "attackscategorizedsummary.html"));
                // Writes the same page file as the category link above; Follow deletes it first,
                // so this check sees the page filtered by client IP.
                Assert.Contains(reference_, Follow(form, "http://AttacksIPCategorizedSummary/Server=" + server_.Id + "&Site=" + site_ + "&Client=10.7.7.7", "attackscategorizedsummary.html"));
                string attack = Follow(form, "http://AttackEvent/ref=" + reference_, "attackevent.html");
                Assert.Contains("10.7.7.7", attack);
                Assert.Contains("/files/", attack);
                // an afternoon event's time on the 24-hour clock
                DateTime afternoon = DateTime.Today.AddHours(-9);
                CMDal.Instance.AddAttackEvents(server_, new List<AttackEvent> { TestData.Event(server_, DotDcmLib.Utility.DateTime2LongTimeUtc_Long(afternoon.ToUniversalTime()), site_, "Path Traversal", "10.7.7.7", reference_ + "-pm") });
                Assert.Contains("15:00:00", Follow(form, "http://AttackEvent/ref=" + reference_ + "-pm", "attackevent.html"));
                form.Close();
            }
        }

        [Fact]
        public void SearchByReferenceIdFindsTheEvent()
        {
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                File.Delete(TestData.ProgramTemp("attackevent.html"));

                // Run clicks the log viewer's search button while the On handler fills in and
                // submits the FormLogViewerSearch the click opens.
                Run(() => Call(form, "btnLogVwrSearch_Click", form, EventArgs.Empty), On<dotDefenderCM.FormLogViewerSearch>(search =>
                {
                    // Search by reference id, whose result goes to attackevent.html, read below.
                    Field<Infragistics.Win.UltraWinEditors.UltraOptionSet>(search, "optSearchType").Value = "refid";
                    Field<Infragistics.Win.UltraWinEditors.UltraTextEditor>(search, "txtRefId").Text = reference_;
                    Call(search, "btnSearch_Click", search, EventArgs.Empty);
                }));

                string page = File.ReadAllText(TestData.ProgramTemp("attackevent.html"));
                Assert.Contains("10.7.7.7", page);
                Assert.Contains("Path Traversal", page);
                form.Close();
            }
        }

        [Fact]
        public void SearchByDatesWithSitesClientIpsAndSeverityWritesTheSearchPage()
        {
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                File.Delete(TestData.ProgramTemp("SearchResults.html"));

                Run(() => Call(form, "btnLogVwrSearch_Click", form, EventArgs.Empty), On<dotDefenderCM.FormLogViewerSearch>(search =>
                {
                    // Single fails the test if the server's node is missing or appears twice; node
                    // keys are server Ids as text.
                    Field<Infragistics.Win.UltraWinTree.UltraTree>(search, "treeSites").Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()
                        .Single(n => n.Key == server_.Id.ToString()).CheckedState = CheckState.Checked;
                    Field<Infragistics.Win.UltraWinListView.UltraListView>(search, "listAttackersIPs").Items.Cast<Infragistics.Win.UltraWinListView.UltraListViewItem>()
                        .Single(i => i.Text == "10.7.7.7").CheckState = CheckState.Checked;
                    // Severity 4 matches the seeded event, so the filtered search still finds it.
                    Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(search, "checkSeverity").Checked = true;
                    Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(search, "numSeverity").Value = 4;
                    Call(search, "btnSearch_Click", search, EventArgs.Empty);
                }));

                string page = File.ReadAllText(TestData.ProgramTemp("SearchResults.html"));
                Assert.Contains(site_, page);
                Assert.Contains(server_.Name, page);
                form.Close();
            }
        }

        [Fact]
        public void ReportDialogWritesTheHtmlAndThePdfReportOfTheChosenSites()
        {
            // a second site of the server, unchecked below
            string other = site_.Replace("shop", "blog");
            // The other site, e.g. blog3f9a0c12.test from shop3f9a0c12.test, gets its own event
            // and IP, so only the tree selection keeps it out of the report.
            CMDal.Instance.AddAttackEvents(server_, new List<AttackEvent> { TestData.Event(server_, DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow.AddMinutes(-5)), other, "Path Traversal", "10.7.7.8", reference_ + "-blog") });
            using (dotDefenderCM.FormHtmlReport dialog = new dotDefenderCM.FormHtmlReport())
            {
                dialog.Show();
                Application.DoEvents();
                Infragistics.Win.UltraWinTree.UltraTreeNode serverNode = Field<Infragistics.Win.UltraWinTree.UltraTree>(dialog, "treeSites").Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()
                    .Single(n => n.Key == server_.Id.ToString());
                // The server is checked before the other site is unchecked, so the report covers
                // the seeded site alone.
                serverNode.CheckedState = CheckState.Checked;
                serverNode.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Single(n => n.Text == other).CheckedState = CheckState.Unchecked;
                // The asserts below expect a Technical report to have the Events Listing section
                // and no Detailed View.
                Field<Infragistics.Win.UltraWinGrid.UltraCombo>(dialog, "comboReportType").Value = "Technical";
                Infragistics.Win.UltraWinGrid.UltraCombo display = Field<Infragistics.Win.UltraWinGrid.UltraCombo>(dialog, "ComboDisplayT");
                File.Delete(TestData.ProgramTemp("HtmlReport.html"));
                File.Delete(TestData.ProgramTemp("PDFReport.pdf"));

                // The same button writes HtmlReport.html or PDFReport.pdf depending on this
                // choice, so both formats come from one set of selections.
                display.Value = "HTML Report";
                Call(dialog, "btnSearch_Click", dialog, EventArgs.Empty);
                display.Value = "PDF Report";
                Call(dialog, "btnSearch_Click", dialog, EventArgs.Empty);

                string html = File.ReadAllText(TestData.ProgramTemp("HtmlReport.html"));
                Assert.Contains(site_, html);
                Assert.DoesNotContain(other, html);
                Assert.Contains(">Events Listing<", html);
                Assert.DoesNotContain(">Detailed View<", html);
                iTextSharp.text.pdf.PdfReader pdf = new iTextSharp.text.pdf.PdfReader(TestData.ProgramTemp("PDFReport.pdf"));
                // Passes if any page's raw content holds the site as a PDF literal string in
                // parentheses; the name is plain ASCII, so Windows-1252 decoding keeps it intact.
                Assert.Contains(Enumerable.Range(1, pdf.NumberOfPages), page => System.Text.Encoding.GetEncoding(1252).GetString(pdf.GetPageContent(page)).Contains("(" + site_ + ")"));
                dialog.Close();
            }
        }

        [Fact]
        public void AccountSavedFromTheReportsTabReadsBackWithItsSitesAndRecipientTypes()
        {
            using (ConsoleBehindChecks form = ConsoleBehindChecks.Open())
            {
                Infragistics.Win.UltraWinTabControl.UltraTabControl tabs = Field<Infragistics.Win.UltraWinTabControl.UltraTabControl>(form, "ultraTabControl1");
                // The fourth tab; DoEvents lets it load before its controls are used.
                tabs.SelectedTab = tabs.Tabs[3];
                Application.DoEvents();

                Call(form, "reportsNewButton_Click", form, EventArgs.Empty);
                // The server name is "Attack web " (eleven characters) plus the tag, so this gives
                // e.g. "Account 3f9a0c12".
                string name = "Account " + server_.Name.Substring(11);
                Field<Infragistics.Win.UltraWinEditors.UltraTextEditor>(form, "reportsAccountNameText").Text = name;
                Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(form, "reportsSchedulingText").Value = 12;
                // In this test the server's only site is site_, its first child node, so the saved
                // account should hold that one site.
                Field<Infragistics.Win.UltraWinTree.UltraTree>(form, "reportsSitesTree").Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>()
                    .Single(n => n.Key == server_.Id.ToString()).Nodes.First().CheckedState = CheckState.Checked;
                DataGridView recipients = Field<DataGridView>(form, "recipientsGrid");
                string[][] rows = { new[] { "boss@example.test", "Executive" }, new[] { "gone@example.test", "Full" }, new[] { "ops@example.test", "Technical" } };
                foreach (string[] row in rows)
                {
                    Call(form, "reportsAddRecipientButton_Click", form, EventArgs.Empty);
                    // Each click appends a row; the last row is the one just added.
                    DataGridViewRow added = recipients.Rows[recipients.Rows.Count - 1];
                    added.Cells["Email Address"].Value = row[0];
                    added.Cells["Report Type"].Value = row[1];
                }
                // the activated row shows its recipient in the preview, logo included
                recipients.CurrentCell = recipients.Rows[1].Cells[0];
                Call(form, "reportsRemoveRecipientButton_Click", form, EventArgs.Empty);
                Call(form, "reportsSaveButton_Click", form, EventArgs.Empty);

                Account account = CMDal.Instance.GetAccounts().Single(a => a.Name == name);
                Assert.Equal(12, account.SchedulingTime);
                Assert.Equal(new[] { site_ }, account.Sites.Select(s => s.Name));
                // Ordered so the check doesn't depend on the order recipients are stored in.
                Assert.Equal(new[] { "boss@example.test Executive", "ops@example.test Technical" },
                    account.Recipients.Select(r => r.Address + " " + r.reportType).OrderBy(r => r));
                form.Close();
            }
        }

        [Fact]
        public void TemplateSavedFromThePropertiesFormReadsBackAndIsUpdatedAndDeleted()
        {
            string name = "Template " + server_.Name.Substring(11);
            // A path under the test output folder, compared verbatim with the saved value.
            string logo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "lib", "resources", "images", "ddlogo_top.gif");
            // Uses the CurrentDirectoryPath the constructor set.
            using (dotDefenderCM.PropertiesForm form = new dotDefenderCM.PropertiesForm(new Recipient(), dotDefenderCM.Program.CurrentDirectoryPath))
            {
                form.Show();
                Application.DoEvents();
                Field<Infragistics.Win.UltraWinGrid.UltraCombo>(form, "reportTemplateCombo").Text = name;
                // the colours the colour dialogs gave
                SetField(form, "tempMajorBgColor", System.Drawing.Color.FromArgb(10, 20, 30));
                SetField(form, "tempMinorBgColor", System.Drawing.Color.FromArgb(200, 210, 220));
                Field<Infragistics.Win.UltraWinGrid.UltraCombo>(form, "LogoCombo").Text = logo;
                Field<Infragistics.Win.UltraWinEditors.UltraTextEditor>(form, "EventsText").Text = "120";
                Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(form, "checkSeverity").Checked = true;
                Field<Infragistics.Win.UltraWinEditors.UltraNumericEditor>(form, "numSeverity").Value = 3;
                Call(form, "SaveTemplateButton_Click", form, EventArgs.Empty);

                Template saved = CMDal.Instance.GetTemplates().Single(t => t.Name == name);
                // Compared as ARGB integers, since Color equality also weighs whether a colour is
                // named, which a read-back value may not match.
                Assert.Equal(System.Drawing.Color.FromArgb(10, 20, 30).ToArgb(), saved.Header1.ToArgb());
                Assert.Equal(System.Drawing.Color.FromArgb(200, 210, 220).ToArgb(), saved.Header2.ToArgb());
                Assert.Equal(logo, saved.Logo);
                Assert.Equal(120, saved.Events);
                Assert.Equal(3, saved.Severity);

                Field<Infragistics.Win.UltraWinEditors.UltraCheckEditor>(form, "checkSeverity").Checked = false;
                // Saving again under the same name must update the template: the Id stays and the
                // unchecked severity is stored as -1.
                Call(form, "SaveTemplateButton_Click", form, EventArgs.Empty);
                Template updated = CMDal.Instance.GetTemplates().Single(t => t.Name == name);
                Assert.Equal(saved.Id, updated.Id);
                Assert.Equal(-1, updated.Severity);

                // Deletes the template named in the combo; it must then be gone from the list.
                Call(form, "DeleteTemplateButton_Click", form, EventArgs.Empty);
                Assert.DoesNotContain(CMDal.Instance.GetTemplates(), t => t.Name == name);
                form.Close();
            }
        }
    }
}
