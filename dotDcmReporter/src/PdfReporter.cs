/*
 * Builds a PDF report of application-level attacks from an XML parameter string and returns it as
 * a MemoryStream. GeneratePdfReport reads the parameters: dates, event count, report type, two
 * header colours, logo path, severity and a list of sites. It queries the data layer once per site
 * and groups the site summaries by server in a Hashtable, then converts that table into
 * mServersSummariesList. BuildReportDetailed lays out a single section with the logo, title bars,
 * server list, date range and table of contents, then calls the section builders one after
 * another. Last, it clears the shared lists, publishes the PDF to a temp folder beside the program
 * folder and reads that file back into memory. Parse and build failures are logged rather than
 * thrown, so a bad input still yields a report, possibly an empty one, or null when publishing
 * fails.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using DotDcmBusinessObjects;
using DotDcmDal;
using DotDcmLib;
using Utility = DotDcmLib.Utility;
using Bravinia.Logger;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Grid;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using System.Drawing;
using System.Xml;
using System.Xml.XPath;
using System.IO;

using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Graphics;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report;


using System.Windows.Forms;
using Infragistics.Documents.Report.Grid;
namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        /// <summary>
        /// Set from the Events element of the parameter XML. It is a field rather than a local so
        /// the value outlives the parse in GeneratePdfReport.
        /// </summary>
        private int NumberOfEvents = 0;
        /// <summary>
        /// Program folder with no trailing separator, so appending "\..\temp" gives a single
        /// separator. Example: "C:\App\bin\" becomes "C:\App\bin", and "C:\App\bin\..\temp"
        /// resolves to "C:\App\temp".
        /// </summary>
        private string mOutputDirectory;
        /// <summary>
        /// This list and the other lists and dictionaries declared here are instance state.
        /// BuildReportDetailed clears them after every builder has run, so the next report on the
        /// same instance starts with them empty.
        /// </summary>
        private List<AttacksL> ServerMostCommonAttackList = new List<AttacksL>();
        /// <summary>
        /// Opaque colour built from colors/Header1 R, G and B. It is the background of the title
        /// bar, the "Report Details" bar and the contents heading.
        /// </summary>
        private System.Drawing.Color Header1;
        /// <summary>
        /// Built from colors/Header2. It is used only as the background of the subtitle bar under
        /// the main title.
        /// </summary>
        private System.Drawing.Color Header2;
        private string imagesDirPath;
        /// <summary>
        /// Holds one entry per distinct server id. It is filled by enumerating a Hashtable, so its
        /// order, and therefore the "Server #n" numbering, need not follow the order of the sites
        /// in the XML.
        /// </summary>
        List<ServerAttacksDetailedSummary> mServersSummariesList;
        /// <summary>
        /// Holds every site summary whose SiteName came back non-null, in the order the sites
        /// appear in the XML.
        /// </summary>
        List<SiteAttacksDetailedSummary> mSitesSummariesList;
        private List<SourceAttackL> MostAttackedSource = new List<SourceAttackL>();
        private List<AttacksL> WebMostCommonAttackList = new List<AttacksL>();
        private List<AttacksL> SourceAttackerPerServer = new List<AttacksL>();
        private List<AttackEvent> SiteAttacks = new List<AttackEvent>();
        /// <summary>
        /// Sum of AttacksAmount over every site added to mSitesSummariesList. It is reset to 0 at
        /// the start of each GeneratePdfReport call.
        /// </summary>
        private long totalAttacks;
        /// <summary>
        /// Set to zero only in the constructor, not at the start of each report.
        /// </summary>
        private int ImageWebSiteNameCounter;
        /// <summary>
        /// A new Report is created by each GeneratePdfReport call. BuildReportDetailed adds its
        /// section to this object, so it must run only after GeneratePdfReport has replaced it.
        /// </summary>
        private Report report;
        private Dictionary<string, long> serversAttacks = new Dictionary<string, long>();
        private Dictionary<int, string> serversDicA = new Dictionary<int, string>();

        /// <summary>
        /// Connects the CMDal singleton once. The connection string is read decrypted from the
        /// registry, and the step is skipped when the singleton is already initialized. It must run
        /// before any CMDal query in GeneratePdfReport.
        /// </summary>
        private void InitializeDatabase()
        {
            if (!CMDal.Instance.Initialized)
            {
                string connectionString = RegUtil.GetStringValueDecrypted(DotDcmLib.Constants.DATABASE_REG_PATH, DotDcmLib.Constants.DATABASE_REG_KEY_CONNECTIONSTRING);
                CMDal.Instance.Init(connectionString);
            }
        }

        public PdfReporter()
        {
            // The base directory is the program's folder (the application base: under Mono the
            // process's main module is the runtime itself), not that of this assembly. Both the
            // bundled logo path and the temp output folder are resolved from there with "..\".
            mOutputDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            ImageWebSiteNameCounter = 0;
        }
        /// <summary>
        /// Runs the Reporter and Returns the PDF report as a memory stream
        /// </summary>
        public MemoryStream GeneratePdfReport(string xml, bool isServiceReport)
        {
            // All parameter reading sits in one try block. The first missing element or failed
            // parse logs a Fatal entry and skips every later step, and the report is then built
            // from whatever was read up to that point.
            report = new Report();

            // Keyed by ServerID, with a ServerAttacksDetailedSummary as each value. It gathers
            // per-server totals before they are flattened into mServersSummariesList.
            Hashtable tempServerAttackList = new Hashtable();

            totalAttacks = 0;
            // Must come before GetSiteAttacksDetailedSummary and GetServer, which run inside the
            // site loop below.
            InitializeDatabase();
            // These defaults stand when parsing stops early. Dates stay 0 and severity stays -1.
            // An empty logo path selects the bundled logo, and an empty report type leaves out the
            // events sections.
            long dateTo = 0;
            long dateFrom = 0;
            int severity = -1;
            string logoPath = "";
            string ReportT = "";
            try
            {
                XmlDocument reportPar = new XmlDocument();
                // With no resolver, LoadXml fetches no external DTDs or entities referenced by the
                // parameter string.
                reportPar.XmlResolver = null;
                reportPar.LoadXml(xml);
                XPathNavigator nav = reportPar.CreateNavigator();

                #region General
                {
                    //Get dateFrom
                    XPathExpression expr = nav.Compile("/ReportParameters/dates/from");
                    XPathNodeIterator iterator = nav.Select(expr);
                    iterator.MoveNext();
                    XPathNavigator nav2 = iterator.Current.Clone();
                    // Both dates are kept as long numbers. BuildReportDetailed turns them into
                    // DateTime with Utility.DateTimeFromLongTimeT_Long.
                    dateFrom =  Int64.Parse(nav2.Value);

                    expr = nav.Compile("/ReportParameters/dates/to");
                    iterator = nav.Select(expr);
                    iterator.MoveNext();
                    nav2 = iterator.Current.Clone();
                    dateTo = Int64.Parse(nav2.Value);

                    expr = nav.Compile("/ReportParameters/Events");
                    iterator = nav.Select(expr);
                    iterator.MoveNext();
                    XPathNavigator nav3 = iterator.Current.Clone();
                    NumberOfEvents = Int32.Parse(nav3.Value);

                    // The report type is later compared with "Full" and "Technical" using ordinary
                    // case-sensitive ==. Any other value, such as "full", gives the shortest
                    // report.
                    ReportT = "";
                    expr = nav.Compile("/ReportParameters/report");
                    iterator = nav.Select(expr);
                    iterator.MoveNext();
                    XPathNavigator nav4 = iterator.Current.Clone();
                    ReportT = nav4.Value;
                }
                #endregion
                
                #region Colors
                {
                    // Each component goes through Convert.ToInt32, so non-numeric text throws
                    // FormatException. Color.FromArgb with three arguments makes the colour fully
                    // opaque and throws ArgumentException for any component outside 0–255. Either
                    // exception ends the parse here, so the logo, severity and sites are never
                    // read.
                    Header1 = new Color();
                    {
                        XPathExpression expr = nav.Compile("/ReportParameters/colors/Header1/R");
                        XPathNodeIterator iterator = nav.Select(expr);
                        iterator.MoveNext();
                        XPathNavigator nav2 = iterator.Current.Clone();
                        string r = nav2.Value;

                        expr = nav.Compile("/ReportParameters/colors/Header1/G");
                        iterator = nav.Select(expr);
                        iterator.MoveNext();
                        nav2 = iterator.Current.Clone();
                        string g = nav2.Value;

                        expr = nav.Compile("/ReportParameters/colors/Header1/B");
                        iterator = nav.Select(expr);
                        iterator.MoveNext();
                        nav2 = iterator.Current.Clone();
                        string b = nav2.Value;
                        // Example: R=0, G=51, B=102 gives an opaque colour with those channels.
                        Header1 = Color.FromArgb(Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b));
                    }
                    Header2 = new Color();
                    {
                        XPathExpression expr = nav.Compile("/ReportParameters/colors/Header2/R");
                        XPathNodeIterator iterator = nav.Select(expr);
                        iterator.MoveNext();
                        XPathNavigator nav2 = iterator.Current.Clone();
                        string r = nav2.Value;

                        expr = nav.Compile("/ReportParameters/colors/Header2/G");
                        iterator = nav.Select(expr);
                        iterator.MoveNext();
                        nav2 = iterator.Current.Clone();
                        string g = nav2.Value;

                        expr = nav.Compile("/ReportParameters/colors/Header2/B");
                        iterator = nav.Select(expr);
                        iterator.MoveNext();
                        nav2 = iterator.Current.Clone();
                        string b = nav2.Value;

                        Header2 = Color.FromArgb(Convert.ToInt32(r), Convert.ToInt32(g), Convert.ToInt32(b));
                    }
                }
                #endregion

                #region Logo path
                // An empty value here makes BuildReportDetailed use the bundled logo from the
                // program's lib folder.
                logoPath = "";
                {
                    XPathExpression expr = nav.Compile("/ReportParameters/logo");
                    XPathNodeIterator iterator = nav.Select(expr);
                    iterator.MoveNext();
                    XPathNavigator nav2 = iterator.Current.Clone();
                    logoPath = nav2.Value;
                }
                #endregion

                #region Severity
                {
                    XPathExpression expr = nav.Compile("/ReportParameters/severity");
                    XPathNodeIterator iterator = nav.Select(expr);
                    iterator.MoveNext();
                    XPathNavigator nav2 = iterator.Current.Clone();
                    // The severity is passed unchanged to every site query below.
                    severity = Int32.Parse(nav2.Value);
                }
                #endregion

                #region Sites
                // The three element lists are read by three separate iterators and advanced
                // together, so the i-th Server_id, Site_name and hostname are paired by position
                // alone. If one site lacks an element, the pairing shifts for every later site,
                // and the loop stops at the end of the shortest list.
                XPathExpression expr2 = nav.Compile("/ReportParameters/sites/site/Server_id");
                XPathNodeIterator selectedSiteServerIdIterator = nav.Select(expr2);

                expr2 = nav.Compile("/ReportParameters/sites/site/Site_name");
                XPathNodeIterator selectedSiteSiteNameIterator = nav.Select(expr2);

                expr2 = nav.Compile("/ReportParameters/sites/site/hostname");
                XPathNodeIterator selectedSiteHostNameIterator = nav.Select(expr2);

                mSitesSummariesList = new List<SiteAttacksDetailedSummary>();
                ServerAttacksDetailedSummary tempSAS = new ServerAttacksDetailedSummary();
                while (selectedSiteServerIdIterator.MoveNext() == true && selectedSiteSiteNameIterator.MoveNext() == true && selectedSiteHostNameIterator.MoveNext() ==true)
                {
                    XPathNavigator selectedSiteServerId = selectedSiteServerIdIterator.Current.Clone();
                    XPathNavigator selectedSiteSiteName = selectedSiteSiteNameIterator.Current.Clone();
                    XPathNavigator selectedSiteHostName = selectedSiteHostNameIterator.Current.Clone();

                    // A non-numeric Server_id throws here, which ends the loop and drops this site
                    // and every site after it.
                    int serverId = Int32.Parse(selectedSiteServerId.Value);
                    
                    // One query per site, filtered by the date range and severity.
                    SiteAttacksDetailedSummary siteSum = CMDal.Instance.GetSiteAttacksDetailedSummary(serverId,
                        selectedSiteSiteName.Value,
                        dateFrom,
                        dateTo,
                        null,
                        severity);

                    //check if site dont appear on database result.
                    if(siteSum.SiteName !=null)
                    {
                        //mSitesSummariesList contain all sites attacks summeruy by dates server and severity
                        mSitesSummariesList.Add(siteSum);
                        // When the server is already in the table, the site is appended and its
                        // count is added to both the server Amount and totalAttacks. Example:
                        // sites with 5 and 7 attacks on the same server give Amount 12 and add 12
                        // to totalAttacks.
                        if (tempServerAttackList.Contains(siteSum.ServerID))
                        {
                            tempSAS = (ServerAttacksDetailedSummary)tempServerAttackList[siteSum.ServerID];
                            tempSAS.SitesSummaries.Add(siteSum);
                            tempSAS.Amount = tempSAS.Amount + siteSum.AttacksAmount;

                            tempServerAttackList[siteSum.ServerID] = tempSAS;
                            this.totalAttacks += siteSum.AttacksAmount;
                        }
                        else
                        {
                            tempSAS.ServerID = siteSum.ServerID;
                            // The server name is looked up only the first time a server id is
                            // seen.
                            tempSAS.ServerName = CMDal.Instance.GetServer(siteSum.ServerID).Name;
                            tempSAS.SitesSummaries = new List<SiteAttacksDetailedSummary>();
                            tempSAS.SitesSummaries.Add(siteSum);
                            tempSAS.Amount = siteSum.AttacksAmount;

                            tempServerAttackList[siteSum.ServerID] = tempSAS;
                            this.totalAttacks += siteSum.AttacksAmount;
                        }
                    }
                }

                #endregion

            }
            catch (Exception e)
            {
                // Nothing is rethrown, so execution continues with the empty or partial data
                // gathered so far.
                Helper.Instance.Log.Report(LogSeverity.Fatal, "Read xml string Failed. (Pdf Report)", e);
            }

            //Deserialize server summaries HashTable ---> List
            mServersSummariesList = new List<ServerAttacksDetailedSummary>();
            
            {
                //Read serverSummaries hash table
                foreach (DictionaryEntry h in tempServerAttackList)
                {
                    //Create list form sites summaries
                    mServersSummariesList.Add((ServerAttacksDetailedSummary)h.Value);
                }
            }
            tempServerAttackList.Clear();
            // The dates are passed to-then-from, matching BuildReportDetailed's parameter order.
            return BuildReportDetailed(dateTo, dateFrom, ReportT, logoPath, isServiceReport);
        }
        /// <summary>
        /// Writes everything into one section in a fixed order: logo, title bars, server list, date
        /// range, contents, data sections, then publishing. Each data builder sits in its own try
        /// block, so one that throws is logged and the remaining ones still run. The method returns
        /// null when the PDF cannot be published.
        /// </summary>
        private MemoryStream BuildReportDetailed(long dateTo, long dateFrom, string ReportT,string logoPath, bool isServiceReport)
        {
            ISection section1 = this.report.AddSection();

            section1.PageMargins.Left = 30;
            section1.PageMargins.Top = 20;
            section1.PageMargins.Bottom = 20;
            section1.PageMargins.Right = 30;

            try
            {
                // An empty path selects the bundled TIFF relative to the program folder. A given
                // path is used only if the file exists. In either failing case the text "Logo Not
                // Found" is written, followed by three line breaks with spaces.
                if (logoPath == "")
                {
                    if (System.IO.File.Exists(string.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory)))
                    {
                        IImage ii = section1.AddImage(new Infragistics.Documents.Graphics.Image(string.Format("{0}\\..\\lib\\resources\\images\\DD_logo600.tif", mOutputDirectory)));
                        // The image is always drawn at a fixed 450 by 100 with a left margin of
                        // 65, whatever the source proportions are.
                        ii.Height = new FixedHeight(100);
                        ii.Width = new FixedWidth(450);
                        ii.Margins.Left = 65;
                    }
                    else
                    {
                        Infragistics.Documents.Report.Text.IText t = section1.AddText();

                        t.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
                        t.Style = HeaderStyleBlack;
                        t.AddContent("Logo Not Found");
                        t.AddLineBreak();
                        t.AddContent(" ");
                        t.AddLineBreak();
                        t.AddContent(" ");
                        t.AddLineBreak();
                        t.AddContent(" ");
                    }

                }
                else
                {
                    if (File.Exists(logoPath))
                    {
                        IImage ii = section1.AddImage(new Infragistics.Documents.Graphics.Image(string.Format("{0}",logoPath)));
                        ii.Height = new FixedHeight(100);
                        ii.Width = new FixedWidth(450);
                        ii.Margins.Left = 65;
                    }
                    else
                    {
                        Infragistics.Documents.Report.Text.IText t = section1.AddText();

                        t.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
                        t.Style = HeaderStyleBlack;
                        t.AddContent("Logo Not Found");
                        t.AddLineBreak();
                        t.AddContent(" ");
                        t.AddLineBreak();
                        t.AddContent(" ");
                        t.AddLineBreak();
                        t.AddContent(" ");
                    }

                }
            }
            catch (Exception ex)
            {
                // A logo that fails to load is logged, and the report continues without it.
                Helper.Instance.Log.Report(LogSeverity.Fatal, String.Format("Load logo failed. Logo path: {0}", logoPath), ex);
            }
            #region Report Header
            {
                // Two full-width bars: the title on the Header1 colour and the subtitle on
                // Header2. An empty text block after them adds spacing.
                Infragistics.Documents.Report.Text.IText t = section1.AddText();
                t.Paddings.All = 3;
                t.Width = new RelativeWidth(100);
                t.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
                t.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
                t.Style = CategoryStyleWhite;
                t.AddContent("Application Level Attacks Report");
                t = section1.AddText();
                t.Paddings.All = 3;
                t.Width = new RelativeWidth(100);
                t.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                t.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                t.Style = SubStyleBlack;
                t.AddContent("This report provides detailed information about Application Level Attacks");
                t = section1.AddText();
                t.AddContent(" ");
            }
            #endregion

            #region Report Details
            {
                Infragistics.Documents.Report.Text.IText t = section1.AddText();
                t.Width = new RelativeWidth(100);
                t.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
                t.Paddings.All = 3;
                t.Style = CategoryStyleWhite;
                t.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
                t.Alignment.Vertical = Alignment.Middle;
                t.AddContent("Report Details");
                t = section1.AddText();
                t.Width = new RelativeWidth(100);
                // This fixed RGB background is reused for the detail lines and every contents row.
                t.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                t.Style = SubStyleBlack;
                t.Paddings.All = 2;
                t.Alignment = TextAlignment.Left;
                t.AddContent("This is a summary of the Application Level Attacks on:");

                // Two equal columns, with one 15-high row per server holding "Server #n" and the
                // server name.
                Infragistics.Documents.Report.Grid.IGrid grid1 = section1.AddGrid();
                IGridColumn column;
                column = grid1.AddColumn();
                column.Width = new RelativeWidth(50);
                column = grid1.AddColumn();
                column.Width = new RelativeWidth(50);

                // Numbering starts at 1 and follows the list order, which comes from Hashtable
                // enumeration rather than from the XML.
                int sysNum = 1;
                foreach (ServerAttacksDetailedSummary serverSum in mServersSummariesList)
                {
                    IGridRow row = grid1.AddRow();
                    row.Height = new FixedHeight(15);
                    IGridCell cell = row.AddCell();
                    cell.Borders.Bottom = new Infragistics.Documents.Report.Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    cell.Alignment.Vertical = Alignment.Middle;
                    t = cell.AddText();
                    t.Style = TextStyle;
                    t.AddContent("Server #" + sysNum);
                    cell = row.AddCell();
                    cell.Borders.Bottom = new Infragistics.Documents.Report.Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    cell.Alignment.Vertical = Alignment.Middle;
                    t = cell.AddText();

                    t.Style = TextStyle;
                    // A server whose name came back null is shown as "Unknown".
                    if(serverSum.ServerName != null)
                        t.AddContent(string.Format("{0}", serverSum.ServerName));
                    else
                        t.AddContent("Unknown");

                    sysNum++;
                }

                t = section1.AddText();
                t.Width = new RelativeWidth(100);
                t.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                t.Paddings.All = 2;
                t.Style = SubStyleBlack;
                // Both dates are appended to the same text block. If converting the from-date
                // throws, the "Data was collected from … through" part is missing and only the
                // to-date appears.
                DateTime tempTime;
                try
                {
                    tempTime = Utility.DateTimeFromLongTimeT_Long(dateFrom);
                    // Prints day, month and year separated by backslashes, without zero padding.
                    // Example: day 5 of month 3 prints as "5\3\" followed by the year.
                    t.AddContent(string.Format("Data was collected from {0}\\{1}\\{2} through ", tempTime.Day, tempTime.Month, tempTime.Year));
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Date To Error", ex);
                }


                try
                {
                    tempTime = Utility.DateTimeFromLongTimeT_Long(dateTo);
                    t.AddContent(string.Format("{0}\\{1}\\{2}", tempTime.Day, tempTime.Month, tempTime.Year));
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Date From Error", ex);
                }
            

                #region Contents
                // Two text blocks of spaces separate the details from the contents table.
                t = section1.AddText();
                t.AddContent("          ");
                t = section1.AddText();
                t.AddContent("          ");
                // Single-column contents grid at 60% width with a black border of width 5.
                grid1 = section1.AddGrid();
                grid1.Width = new RelativeWidth(60);
                grid1.Borders = new Infragistics.Documents.Report.Borders(Infragistics.Documents.Graphics.Pens.Black, 5);
                column = grid1.AddColumn();
                column.Width = new RelativeWidth(100);
                {
                    IGridRow row = grid1.AddRow();
                    {
                        IGridCell cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
                        t = cell.AddText();
                        t.Paddings.All = 5;
                        t.Style = CategoryStyleWhite;
                        t.AddContent("Table of Contents");
                        row = grid1.AddRow();

                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.All = 5;
                        t.Style = LinkStyle;
                        // Each "#..." link leads somewhere only if a target with that exact name
                        // exists in the report, so renaming one here means renaming its target as
                        // well.
                        t.AddContent("- Executive Summary", new Hyperlink("#ExecutiveSummary"));
                        row = grid1.AddRow();

                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.All = 5;
                        t.Style = TextStyle;
                        // A plain heading, not a link. Its sub-entries are indented by a left
                        // padding of 20.
                        t.AddContent("- Application Level Attacks Summary");
                        row = grid1.AddRow();

                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.Top = 5;
                        t.Paddings.Bottom = 5;
                        t.Paddings.Left = 20;
                        t.Style = LinkStyle;
                        t.AddContent("- Overview", new Hyperlink("#Overview"));
                        row = grid1.AddRow();
                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.Top = 5;
                        t.Paddings.Bottom = 5;
                        t.Paddings.Left = 20;
                        t.Style = LinkStyle;
                        t.AddContent("- Server View", new Hyperlink("#Server"));
                        row = grid1.AddRow();
                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.Top = 5;
                        t.Paddings.Bottom = 5;
                        t.Paddings.Left = 20;
                        t.Style = LinkStyle;
                        t.AddContent("- Website View", new Hyperlink("#Website"));
                        // These entries mirror the section selection further down. Full and
                        // Technical add "Events Listing" and "Summary", and only Full adds
                        // "Detailed". The two places must be changed together.
                        if (ReportT == "Full" || ReportT == "Technical")
                        {
                            row = grid1.AddRow();

                            cell = row.AddCell();
                            cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                            t = cell.AddText();
                            t.Paddings.All = 5;
                            t.Style = TextStyle;
                            t.AddContent("- Events Listing ");
                            row = grid1.AddRow();
                            cell = row.AddCell();
                            cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                            t = cell.AddText();
                            t.Paddings.Top = 5;
                            t.Paddings.Bottom = 5;
                            t.Paddings.Left = 20;
                            t.Style = LinkStyle;
                            t.AddContent("- Summary ", new Hyperlink("#EventList"));

                            if (ReportT == "Full")
                            {
                                row = grid1.AddRow();
                                cell = row.AddCell();
                                cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                                t = cell.AddText();
                                t.Paddings.Top = 5;
                                t.Paddings.Bottom = 5;
                                t.Paddings.Left = 20;
                                t.Style = LinkStyle;
                                t.AddContent("- Detailed ", new Hyperlink("#Detailed"));
                            }
                        }
                        // The glossary entry is added for every report type and is always the last
                        // row.
                        row = grid1.AddRow();

                        cell = row.AddCell();
                        cell.Background = new Background(new Infragistics.Documents.Graphics.Color((byte)0xF5, (byte)0xF5, (byte)0xF5));
                        t = cell.AddText();
                        t.Paddings.All = 5;
                        t.Style = LinkStyle;
                        t.AddContent("- Glossary ", new Hyperlink("#Glossary"));
                    }
                }
                #endregion
                #endregion

                #region Build Report Data
                // The order of these calls sets the order of the sections in the PDF.
                try
                {
                    BuildExecutiveSummary();
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Build executive summery part Failed", ex);
                }

                try
                {
                    BuildAppliLevelAttackSummary();
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Build Application level attack summery part Failed", ex);
                }

                try
                {
                    BuildServerView();
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Build server view part Failed", ex);
                }

                try
                {
                    BuildWebSiteView();
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(LogSeverity.Fatal, "Build website view part Failed", ex);
                }


                // Same conditions as the contents table: the events listing for Full or Technical,
                // the detailed view for Full only.
                if (ReportT == "Full" || ReportT == "Technical")
                {
                    try
                    {
                        BuildEventsListing();
                    }
                    catch (System.Exception ex)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Fatal, "Build event list part Failed", ex);
                    }

                    if (ReportT == "Full")
                    {
                        try
                        {
                            BuildDetailedView();
                        }
                        catch (System.Exception ex)
                        {
                            Helper.Instance.Log.Report(LogSeverity.Fatal, "Build detailed view part Failed", ex);
                        }
                    }
                }


                {
                    try
                    {
                        BuildGlossary();
                    }
                    catch (System.Exception ex)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Fatal, "Build Glossary part Failed", ex);
                    }
                }
                #endregion

                #region Create report pdf file & return it
                // tempDir becomes the full path of the temp folder beside the program folder,
                // created if missing.
                string tempDir = "";
                try
                {
                    tempDir = System.IO.Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));

                    if (!Directory.Exists(tempDir))
                    {
                        Directory.CreateDirectory(tempDir);
                    }
                    // Clearing here, after every builder has run, means these lists are needed
                    // only during this call.
                    serversAttacks.Clear();
                    serversDicA.Clear();
                    ServerMostCommonAttackList.Clear();
                    MostAttackedSource.Clear();
                    WebMostCommonAttackList.Clear();
                    SourceAttackerPerServer.Clear();
                    SiteAttacks.Clear();
                    mServersSummariesList.Clear();
                }
                catch (System.Exception ex)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Unable to create temp folder", ex);

                }

                

                // Service reports go to temp\ServiceReports\ServicePDFReport.pdf, and all others
                // go to temp\PDFReport.pdf. Both names are fixed, so every run writes to the same
                // path.
                if (isServiceReport)
                {
                    try
                    {
                        // Check if the servicrReports Dir exists, if not - create it.
                        tempDir = tempDir + "\\ServiceReports";
                        if (Directory.Exists(tempDir) == false)
                            Directory.CreateDirectory(tempDir);

                        this.report.Publish(string.Format("{0}\\ServicePDFReport.pdf", tempDir), FileFormat.PDF);
                        return GetPdfReportMS(string.Format("{0}\\ServicePDFReport.pdf", tempDir));
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged as Error and returns null, with no dialog.
                        Helper.Instance.Log.Report(LogSeverity.Error, "Unable to create service report pdf file", ex);
                        return null;
                    }
                }
                try
                {
                    this.report.Publish(string.Format("{0}\\PDFReport.pdf", tempDir), FileFormat.PDF);
                    return GetPdfReportMS(string.Format("{0}\\PDFReport.pdf", tempDir));
                }
                catch (Exception e)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Creating pdf file failed.", e);
                    // The file path is fixed, so the message asks the user to close the previous
                    // report. Callers receive null.
                    System.Windows.Forms.MessageBox.Show("Please close old pdf report and try again.");
                    return null;
                }
                #endregion
            }
        }
        /// <summary>
        /// Reads the whole published file into a new MemoryStream. The stream is sized to the file
        /// length, and the file is read straight into its internal buffer. Position stays at 0, so
        /// a caller reads from the start. On failure the stream is still returned instead of null,
        /// possibly empty. The PDF file stays on disk.
        /// </summary>
        private MemoryStream GetPdfReportMS(string filePath)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                using (System.IO.FileStream sourceStream = File.OpenRead(filePath))
                {
                    // SetLength grows the internal buffer first, so GetBuffer below holds at least
                    // Length bytes. The cast to int limits this to files under 2 GB.
                    ms.SetLength(sourceStream.Length);
                    sourceStream.Read(ms.GetBuffer(), 0, (int)sourceStream.Length);
                }

            }
            catch (System.Exception ex)
            {
                Helper.Instance.Log.Report(LogSeverity.Fatal, "Get report Memory Stream Failed.", ex);
            }
            return ms;
        }
    }
}
