/*
 * Runs the HTML and PDF attack reporters over events stored through CMDal. The constructor stores
 * one server's four events once per database fixture. ReportXml turns an account over that
 * server's two sites into report parameters for a chosen report kind, logo and severity. Each test
 * then generates a report and looks for sections, names and figures in it. HTML is read from the
 * file the reporter writes, and PDF text is read from the raw page content streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using dotDcmReporter;
using Xunit;

namespace DotDcm.Tests
{
    // The attack reporters (007) on data stored through CMDal in the SQL Server stand-in; charts
    // need an X display (XDisplay).
    [Collection("Database")]
    public class ReporterTests : IClassFixture<XDisplay>
    {
        /// <summary>
        /// Static, so the data outlives the new test-class instance xUnit creates for each test; it
        /// records which SqlStandIn the data was stored in.
        /// </summary>
        private static SqlStandIn stored_;
        private static Server server_;

        public ReporterTests(SqlStandIn sql)
        {
            // Runs for every test, before the early return, so the DAL is opened on this database
            // even when the data is already stored.
            sql.OpenDal();
            if (stored_ == sql)
                return;
            // One server with two sites: shop has 2 SQL Injection from 10.1.1.1 and 1 Cross Site
            // Scripting from 10.1.1.2, blog has 1 Path Traversal from 10.1.1.1; all in the last hour.
            server_ = new Server();
            server_.Name = "Report Web";
            server_.HostName = "report.test";
            CMDal.Instance.AddServer(server_);
            // AddServer stores the server first so it has an Id; its status and profile are then
            // written separately through UpdateServerStatuses.
            server_.Status = ServerStatus.running;
            server_.DspID = DspIDType.Protection;
            CMDal.Instance.UpdateServerStatuses(server_);
            long t = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.UtcNow.AddMinutes(-30));
            AttackEvent injection = TestData.Event(server_, t, "shop.report.test", "SQL Injection", "10.1.1.1", "rep-1");
            // The quotes in this URL let the Full report check show how the detailed view encodes
            // them.
            injection.DestUrl = "/cart?id=1' OR '1'='1";
            CMDal.Instance.AddAttackEvents(server_, new List<AttackEvent>
            {
                injection,
                TestData.Event(server_, t + 1, "shop.report.test", "SQL Injection", "10.1.1.1", "rep-2"),
                TestData.Event(server_, t + 2, "shop.report.test", "Cross Site Scripting", "10.1.1.2", "rep-3"),
                TestData.Event(server_, t + 3, "blog.report.test", "Path Traversal", "10.1.1.1", "rep-4"),
            });
            // Set last, so a failure while storing leaves stored_ unchanged and the next test's
            // instance stores the data again.
            stored_ = sql;
        }

        // the report parameters as the service builds them for an account's recipient
        private static string ReportXml(ReportTemplate kind, string logo, int severity = -1)
        {
            // Both sites belong to server_ and use the same host names the stored events carry.
            Account account = new Account();
            foreach (string name in new[] { "shop.report.test", "blog.report.test" })
            {
                Site site = new Site();
                site.ServerID = server_.Id;
                site.Name = name;
                site.Hostname = name;
                account.Sites.Add(site);
            }
            Recipient recipient = new Recipient();
            recipient.ReportType = kind;
            recipient.Logo = logo;
            // -1 unless given; the severity test passes 4 to leave out events below it.
            recipient.Severity = severity;
            account.Recipients.Add(recipient);
            return Account.CreatePdfReportXml(account, 0);
        }

        [Theory]
        [InlineData(ReportTemplate.Executive)]
        [InlineData(ReportTemplate.Technical)]
        [InlineData(ReportTemplate.Full)]
        public void HtmlReportHoldsTheSectionsOfItsKindAndTheFigures(ReportTemplate kind)
        {
            // The test expects 0 from Generate, then reads the HtmlReport.html it wrote to the
            // program's temp folder.
            Assert.Equal(0, new HtmlReporter().Generate(ReportXml(kind, "")));

            string html = File.ReadAllText(TestData.ProgramTemp("HtmlReport.html"));
            Assert.Contains("Executive Summary", html);
            Assert.Contains(">Server View<", html);
            Assert.Contains(">Web Site View<", html);
            Assert.Contains(">Glossary<", html);
            // Executive has neither the events listing nor the detailed view, Technical has only
            // the listing, and Full has both.
            Assert.Equal(kind != ReportTemplate.Executive, html.Contains(">Events Listing<"));
            Assert.Equal(kind == ReportTemplate.Full, html.Contains(">Detailed View<"));
            // the detailed view's destination URL, encoded once
            Assert.Equal(kind == ReportTemplate.Full, html.Contains("/cart?id=1&#39; OR &#39;1&#39;=&#39;1&nbsp;"));
            Assert.Contains("Report Web", html);
            Assert.Contains("shop.report.test", html);
            Assert.Contains("10.1.1.1", html);
        }

        [Fact]
        public void HtmlReportLeavesOutEventsBelowTheRecipientsSeverity()
        {
            // Every stored event is below severity 4, so the summary heading remains but no site
            // row names shop.report.test.
            new HtmlReporter().Generate(ReportXml(ReportTemplate.Executive, "", 4));

            string html = File.ReadAllText(TestData.ProgramTemp("HtmlReport.html"));
            Assert.Contains("Executive Summary", html);
            Assert.DoesNotContain("shop.report.test", html);
        }

        [Fact]
        public void PdfReportIsAPdfHoldingTheReport()
        {
            // The logo is a TIFF file found relative to the test's base directory; the Logo Not
            // Found check below shows that it was loaded.
            string logo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "lib", "resources", "images", "DD_logo600.tif"));
            // The PDF comes back in memory; the reporter also writes PDFReport.pdf, which is
            // checked at the end.
            MemoryStream pdf = new PdfReporter().GeneratePdfReport(ReportXml(ReportTemplate.Full, logo), false);

            // A PDF file begins with the %PDF header.
            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf.ToArray(), 0, 4));
            string text = PdfText(pdf.ToArray());
            // Drawn strings appear as parenthesised operands, so each expected text is searched
            // for with its brackets.
            foreach (string part in new[] { "(Application Level Attacks Report)", "(Executive Summary)", "(Report Web)", "(shop.report.test)", "(SQL Injection)", "(10.1.1.1)", "(Glossary)" })
                Assert.Contains(part, text);
            Assert.DoesNotContain("(Logo Not Found)", text);
            Assert.True(File.Exists(TestData.ProgramTemp("PDFReport.pdf")));
        }

        // the text drawn on all pages, as the PDF's content streams hold it: (string) Tj
        private static string PdfText(byte[] pdf)
        {
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(pdf);
            StringBuilder text = new StringBuilder();
            // PdfReader numbers pages from 1; each page's content stream is decoded as
            // Windows-1252 so single-byte text comes through unchanged.
            for (int page = 1; page <= reader.NumberOfPages; page++)
                text.Append(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(page)));
            return text.ToString();
        }
    }
}
