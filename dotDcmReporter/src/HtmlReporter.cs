/*
 * Builds an HTML attack report from an XML parameter string and writes it to a fixed file in a
 * temp folder next to the program folder. Generate first makes sure the database layer is
 * initialized. It then reads the date range, event count, report name, logo path and severity from
 * the XML, fetches a summary from CMDal for each listed site, and groups these into per-server
 * summaries while keeping a running total. The page is assembled from GenerateHead and
 * GenerateBodyExecutive after those lists are filled, and all per-report collections are cleared
 * before the file is written. FixUrlDest and FixLegend break long text into shorter lines.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Text;
using DotDcmDal;
using DotDcmLib;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinChart;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Working collections of the partial class; Generate clears every one of them after the
        /// body is rendered, so they hold data for one report at a time.
        /// </summary>
        private List<AttacksL> ServerMostCommonAttackList = new List<AttacksL>();
        private List<SourceAttackL> MostAttackedSource = new List<SourceAttackL>();
        private List<AttacksL> WebMostCommonAttackList = new List<AttacksL>();
        private List<AttacksL> SourceAttackerPerServer = new List<AttacksL>();
        private List<AttackEvent> SiteAttacks = new List<AttackEvent>();
        private Dictionary<string, long> serversAttacks = new Dictionary<string, long>();
        private Dictionary<int, string> serversDicA = new Dictionary<int, string>();
        /// <summary>
        /// Set from /ReportParameters/Events on each Generate call.
        /// </summary>
        private int NumberOfEvents;
        private string mOutputDirectory;
        private string imagesDirPath;
        /// <summary>
        /// Rebuilt by Generate from the server-ID grouping of site summaries, then cleared after
        /// rendering.
        /// </summary>
        private List<ServerAttacksDetailedSummary> mServersSummariesList;
        private List<SiteAttacksDetailedSummary> mSitesSummariesList;
        /// <summary>
        /// Set to zero only in the constructor; Generate does not reset it between reports.
        /// </summary>
        private int ImageWebSiteNameCounter;
        /// <summary>
        /// Reset at the start of each Generate and summed only over site summaries that have a
        /// non-null SiteName.
        /// </summary>
        private long totalAttacks;


        /// <summary>
        /// Initializing members
        /// </summary>
        public HtmlReporter()
        {
            try
            {
                // The program's folder is used rather than the working directory (the application
                // base: under Mono the process's main module is the runtime itself).
                // If this fails the error is only logged and mOutputDirectory stays null.
                mOutputDirectory = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar);
            }
            catch (Exception e)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Get directory name info failed.", e);
            }
            ImageWebSiteNameCounter = 0;
        }

        /// <summary>
        /// Reads the encrypted connection string from the registry and initializes the CMDal
        /// singleton; once CMDal reports Initialized, later calls do nothing.
        /// </summary>
        private void InitializeDatabase()
        {
            if (!CMDal.Instance.Initialized)
            {
                string connectStr = RegUtil.GetStringValueDecrypted
                    (Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING);
                CMDal.Instance.Init(connectStr);
            }
        }
        /// <summary>
        /// Generating the html file of a report.
        /// </summary>
        /// <param name="xml">Xml string of the report parameters.</param>
        /// <returns>0 if success.</returns>
        public int Generate(string xml)
        {
            

            StringBuilder htmlFile = new StringBuilder();
            Hashtable tmp = new Hashtable();
            totalAttacks = 0;
            // Must run before the site loop, which calls CMDal for every site and server lookup.
            InitializeDatabase();

            long toDate = 0;
            long fromDate = 0;
            // These defaults reach GenerateBodyExecutive unchanged if reading the XML fails before
            // they are assigned.
            string path = "";
            string report = "";
            int severity = -1;
            mSitesSummariesList = new List<SiteAttacksDetailedSummary>();
            // Any exception while reading parameters or querying summaries is only logged, and
            // rendering continues with whatever was collected up to that point.
            try
            {
                //Load XML string and gets the relevant nodes.
                XmlDocument reportParamsXMLDoc = new XmlDocument();
                reportParamsXMLDoc.LoadXml(xml);
                XPathNavigator reportParamsXMLNavigator = reportParamsXMLDoc.CreateNavigator();
                XPathExpression expr = reportParamsXMLNavigator.Compile("/ReportParameters/dates/from");
                XPathNodeIterator resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator fromNode = resultIterator1.Current.Clone();
                // Dates are parsed as plain long values and passed to the DAL as they are.
                fromDate = long.Parse(fromNode.Value);
                expr = reportParamsXMLNavigator.Compile("/ReportParameters/dates/to");
                resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator toNode = resultIterator1.Current.Clone();
                toDate = long.Parse(toNode.Value);
                expr = reportParamsXMLNavigator.Compile("/ReportParameters/Events");
                resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator numberOfEventsNode = resultIterator1.Current.Clone();
                NumberOfEvents = int.Parse(numberOfEventsNode.Value);

                report = "";
                expr = reportParamsXMLNavigator.Compile("/ReportParameters/report");
                resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator typeNode = resultIterator1.Current.Clone();
                report = typeNode.Value;

                path = "";
                expr = reportParamsXMLNavigator.Compile("/ReportParameters/logo");
                resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator pathNode = resultIterator1.Current.Clone();
                path = pathNode.Value;

                expr = reportParamsXMLNavigator.Compile("/ReportParameters/severity");
                resultIterator1 = reportParamsXMLNavigator.Select(expr);
                resultIterator1.MoveNext();
                XPathNavigator severityNode = resultIterator1.Current.Clone();
                severity = int.Parse(severityNode.Value);

                // Server IDs, site names and host names are read as three separate node sets and
                // paired by position. This relies on each site element holding exactly one of
                // each, and the loop stops as soon as any set runs out.
                expr = reportParamsXMLNavigator.Compile("/ReportParameters/sites/site/Server_id");
                XPathNodeIterator resultIterator2 = reportParamsXMLNavigator.Select(expr);

                expr = reportParamsXMLNavigator.Compile("/ReportParameters/sites/site/Site_name");
                XPathNodeIterator resultIterator3 = reportParamsXMLNavigator.Select(expr);

                expr = reportParamsXMLNavigator.Compile("/ReportParameters/sites/site/hostname");
                XPathNodeIterator resultIterator4 = reportParamsXMLNavigator.Select(expr);
                mSitesSummariesList = new List<SiteAttacksDetailedSummary>();
                while (resultIterator2.MoveNext() && resultIterator3.MoveNext() && resultIterator4.MoveNext())
                {
                    XPathNavigator serverIDNavigator = resultIterator2.Current.Clone();
                    XPathNavigator siteNameNavigator = resultIterator3.Current.Clone();
                    XPathNavigator siteHostNameNavigator = resultIterator4.Current.Clone();
                    int serverID = int.Parse(serverIDNavigator.Value);
                    // The DAL is queried per site with the report's date range and severity
                    // filter.
                    SiteAttacksDetailedSummary siteSummary = CMDal.Instance.GetSiteAttacksDetailedSummary(serverID, siteNameNavigator.Value, fromDate, toDate, null, severity);
                    // A summary with a null SiteName is skipped entirely: it is not listed,
                    // grouped, or added to totalAttacks.
                    if (siteSummary.SiteName != null)
                    {   
                        mSitesSummariesList.Add(siteSummary);
                        // The Hashtable groups sites by ServerID. For example, sites of server 3
                        // with 10 and 5 attacks produce one server summary with Amount 15 and add
                        // 15 to totalAttacks.
                        if (tmp.Contains(siteSummary.ServerID))
                        {
                            ServerAttacksDetailedSummary serverSummary = (ServerAttacksDetailedSummary)tmp[siteSummary.ServerID];
                            serverSummary.SitesSummaries.Add(siteSummary);
                            serverSummary.Amount = serverSummary.Amount + siteSummary.AttacksAmount;
                            tmp[siteSummary.ServerID] = serverSummary;
                            totalAttacks += siteSummary.AttacksAmount;
                        }
                        else
                        {
                            ServerAttacksDetailedSummary serverSummary = new ServerAttacksDetailedSummary();
                            serverSummary.ServerID = siteSummary.ServerID;
                            // The server name is looked up only once per distinct server ID, when
                            // its first site is seen.
                            serverSummary.ServerName = CMDal.Instance.GetServer(siteSummary.ServerID).Name;
                            serverSummary.SitesSummaries = new List<SiteAttacksDetailedSummary>();
                            serverSummary.SitesSummaries.Add(siteSummary);
                            serverSummary.Amount = siteSummary.AttacksAmount;
                            tmp[siteSummary.ServerID] = serverSummary;
                            totalAttacks += siteSummary.AttacksAmount;
                        }
                    }

                } //while

            }// try
            catch (Exception e)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Read xml string failed. (html report)", e);
            }
            // Servers are taken in Hashtable enumeration order, which does not follow the order of
            // sites in the XML.
            mServersSummariesList = new List<ServerAttacksDetailedSummary>();
            foreach (DictionaryEntry kvp in tmp)
            {
                mServersSummariesList.Add((ServerAttacksDetailedSummary)kvp.Value);
            }
            tmp.Clear();
            // Rendering happens here, after both summary lists are complete and before the shared
            // collections are cleared below.
            htmlFile.AppendLine("<html>");
            htmlFile.AppendLine(string.Format("\t<head>{0}</head>", this.GenerateHead()));
            htmlFile.AppendLine(string.Format("\t<body>{0}</body>", this.GenerateBodyExecutive(fromDate, toDate, report, path)));
            htmlFile.AppendLine("</html>");
            serversAttacks.Clear();
            serversDicA.Clear();
            ServerMostCommonAttackList.Clear();
            MostAttackedSource.Clear();
            WebMostCommonAttackList.Clear();
            SourceAttackerPerServer.Clear();
            SiteAttacks.Clear();
            mServersSummariesList.Clear();
            mSitesSummariesList.Clear();
            //save html to temp folder
            String tempPath=System.IO.Path.GetFullPath(mOutputDirectory + "\\..\\temp");
            try
            {
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                // The file name is fixed, so each call overwrites the previous report.
                string file = String.Format("{0}\\HtmlReport.html", tempPath);
                using (StreamWriter writ = new StreamWriter(file))
                {
                    writ.Write(htmlFile.ToString());
                    writ.Flush();
                    writ.Close();
                }
            }
            catch (Exception e)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, "Create html file failed", e);
            }
            // Empties the builder so its content is not kept after the file is written.
            htmlFile.Remove(0, htmlFile.Length);
            // Returns 0 even when parsing or writing failed, because those errors are only logged.
            return 0;
        }
        /// <summary>
        /// Fix the url so it will show better in a report.
        /// </summary>
        /// <param name="DestUrl">Url to fix.</param>
        /// <returns>Fixed url string</returns>
        private string FixUrlDest(string DestUrl)
        {
            // Splits the URL into runs of 50 raw characters, HTML-encodes each run separately and
            // joins them with <br>. Because encoding happens after splitting, an entity such as
            // &amp; is never cut in half and the inserted <br> is not escaped.
            StringBuilder Destination = new StringBuilder();
            StringBuilder segment = new StringBuilder();
            int counter = 0;
            foreach (char c in DestUrl)
            {
                // The counter counts characters in the current run. When it reaches 50, the run is
                // flushed and c starts the next run, so the counter ends at 1 after the increment.
                // A 120-character URL gives runs of 50, 50 and 20 with two breaks, and an empty
                // URL gives an empty string.
                if (counter == 50)
                {
                    Destination.Append(WebUtility.HtmlEncode(segment.ToString()));
                    Destination.Append("<br>");
                    segment.Clear();
                    segment.Append(c);
                    counter = 0;
                }
                else
                {
                    segment.Append(c);
                }
                counter++;
            }
            Destination.Append(WebUtility.HtmlEncode(segment.ToString()));
            return Destination.ToString();
        }
        /// <summary>
        /// Fix the legend string so it will show better in a report.
        /// </summary>
        /// <param name="legend">legend data to fix.</param>
        /// <returns>Fixed legend string</returns>
        private string FixLegend(string legend)
        {
            // Wraps legend text with a plain newline after at most 30 characters, breaking earlier
            // after a space found at positions 27 to 29 of the current line.
            int counter = 0;
            string newLegend = "";
            if (legend != null)
            {
                foreach (char c in legend)
                {
                    counter++;
                    // The counter is incremented before testing, so the 30th character is appended
                    // and then followed by a newline. For example, 40 characters with no spaces
                    // become a 30-character line and a 10-character line.
                    if (counter == 30)
                    {
                        newLegend += c;
                        newLegend += "\n";
                        counter = 0;
                    }
                    else if (counter < 30 && counter > 26 && c == Convert.ToChar(" "))
                    {
                        newLegend += c;
                        newLegend += "\n";
                        counter = 0;
                    }
                    else if (counter < 30)
                    {
                        newLegend += c;
                    }

                }
            }
            else
            {
                // A null legend is shown as "Unknown", while an empty string stays empty.
                newLegend = "Unknown";
            }
            return newLegend;
        }
    }
}
