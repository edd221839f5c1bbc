/*
 * Turns attack data from the CMDal.Instance data layer into complete HTML pages, one public method
 * per report, each returned as a single string. Most reports follow the same path: write the head
 * with the shared style, query the data layer, write a title bar with the date range, then nested
 * fieldset tables of rows, and for some sections a JPEG bar chart that CreateChartImage draws into
 * the temp folder and the page references by file path. All methods share _tabCounter through
 * GetTabs for indentation and mOutputDirectory for image paths, so one instance carries
 * indentation state from one call to the next.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using DotDcmDal;
using DotDcmBusinessObjects;
using System.IO;
using System.Drawing.Imaging;
using Infragistics.Win.UltraWinChart;
using System.Data;
using DotDcmLib;
using Utility = DotDcmLib.Utility;


namespace dotDcmLogViewer
{
    /// <summary>
    /// Builds the viewer's report pages as HTML strings. One instance keeps a running indentation
    /// depth in _tabCounter. Each page links to further reports through pseudo-URLs, where the host
    /// part names the report and the path carries its parameters. Bar charts are written as JPEG
    /// files into a "temp" folder beside the output directory, and the pages point at them by full
    /// file path.
    /// </summary>
    public class HtmlGenerator
    {
        /// <summary>
        /// A shared style block injected into every page's head. It gives tables marked class
        /// "attacktable" a top rule only, with no side or bottom borders.
        /// </summary>
        private static string sHtmlDocumentStyle = "<style>table.attacktable td {border-right: 0px; border-left: 0px;" +
                                                   "border-top: #d0d0d0 1px solid; border-bottom: 0px;}</style>";
        
        /// <summary>
        /// Current indentation depth in tabs. The report methods raise it before writing a child
        /// element and lower it before writing the matching closing tag, and GetTabs turns it into
        /// leading whitespace. It is instance state, so every report built on the same object reads
        /// and changes the same value.
        /// </summary>
        private int _tabCounter;
        /// <summary>
        /// Base folder for every image path in the pages. It is concatenated as a raw string with
        /// backslash-separated suffixes such as "\..\lib\resources\images\barLeft.gif", so it is
        /// expected to be a Windows-style directory path without a trailing separator.
        /// </summary>
        private string mOutputDirectory;
       
        /// <summary>
        /// outputDirectory is used both as the base for image links
        /// (outputDirectory\..\lib\resources\images) and for the sibling temp folder that holds
        /// charts.
        /// </summary>
        public HtmlGenerator(string outputDirectory)
        {
            // The counter is set only here and is not reset at the start of each report. Any
            // imbalance left by one report shifts the indentation of the next one built on the
            // same instance.
            _tabCounter = 0; 
            // Stored unchanged. The image links keep the unresolved "..", while the chart folder
            // is passed through Path.GetFullPath before use.
            mOutputDirectory = outputDirectory;
        }

        #region generate report
        /// <summary>
        /// Builds the per-site attack totals for one server, with a bar chart of the sites that had
        /// attacks.
        /// </summary>
        public string GenerateReportServerSummary(long dateFrom, long dateTo, Site[] sites, AttackCategory[] categories,  string[] clientIPs, int severity)
        {
            // longDate is computed in each report but is used only by the search report's
            // open-ended queries.
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());
            // The entire page is built in memory in this builder and returned at the end. Apart
            // from the chart image, nothing is written to disk by this method.
            StringBuilder res = new StringBuilder();
            // AppendLine ends the line with Environment.NewLine, while the AppendFormat calls
            // below end theirs with a literal "\n". On Windows the page therefore mixes CRLF and
            // LF endings, which browsers accept.
            res.AppendLine("<html>");
            // Depth 1 indents the head element one tab under html.
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            // All reports share this title text. Only the body content tells them apart.
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>\n",GetTabs());
            // The meta tag only declares the charset. The returned string is UTF-16 in memory, so
            // whoever writes it to a file decides the actual bytes, and they need to match this
            // declaration for non-ASCII names to display correctly.
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            // Injects the style block so that cells in the innermost tables marked class
            // "attacktable" get their top rule.
            res.AppendFormat("{0}{1}\n",GetTabs(),  sHtmlDocumentStyle);
            
            // Lowered before the closing tag so that </head> lines up with <head>.
            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            // The body is written at the same depth as head, so the page content starts one tab
            // in.
            res.AppendFormat("{0}<body>\n", GetTabs());
            //================================
            Queue sitesQueue = new Queue();
            // Sum of the Amount of every named summary. It feeds the All Sites and Total rows and
            // is the denominator for each percentage.
            long totalAmount = 0;
            SiteAttacksSummary summary;
            // Chart source table. CreateChartImage binds it as it stands, so column order matters:
            // first the label string, then the integer value.
            DataTable chartData = new DataTable();
            chartData.Columns.Add("Site", typeof(string));
            chartData.Columns.Add("Attacks Amount", typeof(int));
            // Issues one data-layer query per site. Ten sites mean ten summary calls before any
            // HTML for the list is written.
            foreach (Site site in sites)
            {
                // long.MaxValue in dateTo marks an open-ended range and selects the overload
                // without an end date. The header still formats dateTo as a date.
                if (dateTo == long.MaxValue)
                    summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom,categories, clientIPs, severity);
                else
                     summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, dateTo,categories, clientIPs, severity);
                // Summaries with a null SiteName are left out of the table and the total. If they
                // have attacks, they still feed the chart under a blank label.
                if (summary.SiteName != null)
                {
                    // Only named summaries are queued for the table. The queue is drained when the
                    // rows are written further down.
                    sitesQueue.Enqueue(summary);
                    totalAmount += summary.Amount;
                }
                // A single space stands in for the missing name so the chart row gets a non-null
                // label.
                if (summary.SiteName == null)
                    summary.SiteName = " ";
                // Sites with zero attacks get a table row but no bar. If every site is at zero,
                // chartData stays empty and no image is produced.
                if (summary.Amount > 0)
                    chartData.Rows.Add(new object[] { summary.SiteName, summary.Amount});
            }
            // Opens the title bar table one level deeper than body.
            _tabCounter++;
            // The title bar is a fixed-width three-cell strip: left cap image, gradient middle
            // with the text, and right cap image.
            res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The image path is the output directory followed by "\..\lib\resources\images". It is
            // not resolved here, so the browser resolves the ".." against the output directory
            // when it loads the background.
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            // The middle cell tiles barGrad.gif horizontally behind the date text.
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
            // Converts the stored long time value through Utility, then formats it with
            // ToLongDateString, which follows the current culture's long date pattern.
            string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
            string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();
          
            _tabCounter++;
            // The span is the only visible text in the title bar. It is one level deeper than the
            // gradient cell.
            res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">Results from {1} to {2}</span>\n", GetTabs(), dateFromString,dateToString);
            _tabCounter--;
            // Closes the gradient cell at the same depth as the cap cells around it.
            res.AppendFormat("{0}</td>\n", GetTabs());
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            // A line break separates the title bar from the content table below it.
            res.AppendFormat("{0}<br>\n", GetTabs());
            // The outer 835-wide content table has two columns: the site list on the left and the
            // chart on the right.
            res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The left column is fixed at 409 pixels, matching the inner table width, so the chart
            // column starts at the same place on every page.
            res.AppendFormat("{0}<td width=\"409\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"409\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            // The fieldset draws the grey frame, and its legend labels the box "Sites".
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Sites</font></legend>\n", GetTabs());
            // This table sits inside the fieldset at 99% width so its edges do not touch the
            // frame.
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            // The padded div keeps the row backgrounds 3 pixels away from the fieldset edge.
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            // The innermost table has class attacktable, so sHtmlDocumentStyle gives each of its
            // cells a light top rule and no other border.
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            // This grey header row has no text. Its colspan-3 cell plus one 25-pixel cell span the
            // same four columns that each data row writes.
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // Drains the queue. It is empty afterwards, so the loop cannot be rerun on the same
            // queue.
            while (sitesQueue.Count > 0)
            {
                summary = (SiteAttacksSummary)sitesQueue.Dequeue();
                    // Each site row uses the light yellow background, while the header and Total
                    // rows use grey.
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The link host SiteSummary names the target report, and the path carries
                    // Server and Site. The site name is HTML-encoded for both the href and the
                    // text. That escapes characters such as & and < but leaves spaces, so the
                    // browser sees the raw name in the decoded href.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://SiteSummary/Server={1}&Site={2}\">{2}</a></td>\n", GetTabs(), summary.ServerID, System.Web.HttpUtility.HtmlEncode(summary.SiteName));
                    // The no-break space after the number keeps the cell from collapsing and
                    // spaces the figure from the next column.
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.Amount);
                    // totalAmount > 0 prevents division by zero. The long is routed through string
                    // to reach float. The cast truncates, so 1 of 3 attacks shows 33%.
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), totalAmount > 0 ? (int)(((float)summary.Amount / float.Parse(totalAmount.ToString())) * 100f) : 0);
                    // An empty fourth cell keeps the row aligned with the 25-pixel header cell.
                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
            }
            // The "All Sites" link uses the first site's ServerID. This assumes every site passed
            // in belongs to one server.
            if (sites.Length > 0)
            {
                // The All Sites row appears only when at least one site was passed in, because it
                // needs sites[0] for its Server parameter.
                res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                _tabCounter++;
                // This link names the AllSitesSummary report and passes only a server, with no
                // site.
                res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AllSitesSummary/Server={1}\">All Sites</a></td>\n", GetTabs(), sites[0].ServerID);
                // Shows the same totalAmount as the Total row below it.
                res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(),totalAmount);
                res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
            }
            // The grey Total row closes the list. It appears even when sites is empty, in which
            // case it shows 0.
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(),totalAmount);
            res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // An empty full-width row at the bottom gives the list some space before the fieldset
            // frame.
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // From here each decrement is followed by the closing tag for the element opened at
            // that depth. This walks back out through tbody, table, div, td, tr, tbody, table,
            // fieldset, td, tr, tbody, table and finally the left column cell.
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            //=============================
            // the chart part
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            // The right column holds a small borderless table. Its first row is a spacer and its
            // second row holds the chart.
            _tabCounter++;
             res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
             res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // spacer.gif at a height of 7 pixels pushes the chart down so its top lines up roughly
            // with the fieldset legend on the left.
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The temp folder is a sibling of the output directory. GetFullPath resolves the "..",
            // so the img src is an absolute path.
            string outputPath = Path.GetFullPath(mOutputDirectory + @"\..\temp");
            // The chart is drawn only when at least one site had attacks. Otherwise the row still
            // gets two cells, so the table shape stays the same.
            if (chartData.Rows.Count > 0)
            {
                // The temp folder is created on first use. Directory.CreateDirectory also creates
                // any missing parent folders.
                if (!Directory.Exists(outputPath))
                    Directory.CreateDirectory(outputPath);
                // The file name depends only on the ServerID, so rerunning the report overwrites
                // the same image.
                string chartImageFileName = string.Format("{0}\\serverSum_{1}.jpg", outputPath, sites[0].ServerID);
                // 74 pixels is the fixed base height before the per-site increment is added.
                int chartHeight = 74;
                // The height is 74 px plus 12 px per site, so 5 sites give 134 px. This counts
                // every site passed in, including those left out of the chart.
                chartHeight += sites.Length * 12;
                // The chart is always 300 pixels wide. Only the height grows with the number of
                // sites.
                CreateChartImage(chartData, chartImageFileName, 300, chartHeight);
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
            }
            else
            {
                // With no chart, this writes an empty cell in the place of the image.
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"></td>\n", GetTabs());
            }
            // Unwinds the chart table and then the outer content table, reversing the increments
            // made when they were opened.
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            //=======================================
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());

            // Lowers the depth before </body> so it lines up with <body>.
            _tabCounter--;
            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            // The final decrement has no matching tag. </html> is written with AppendLine and no
            // indentation.
            res.AppendLine("</html>");
            // The returned string is the whole page. The chart file, if any, has already been
            // written to disk by this point.
            return res.ToString();
            
        }
        /// <summary>
        /// Builds a combined report over several sites: recent events, per-category totals and
        /// per-IP totals merged across the sites.
        /// </summary>
        public string GenerateReportSiteResults(long dateFrom, long dateTo, Site[] sites, AttackCategory[] categories, string[] clientIPs, int severity)
        {
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());

            StringBuilder res = new StringBuilder();
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            // This title has no trailing "\n", so the meta tag that follows lands on the same line
            // of the output.
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>", GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n", GetTabs(), sHtmlDocumentStyle);
            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());
            res.AppendFormat("{0}<body>\n", GetTabs());

            //================================
            long totalAmount = 0;
            // The merged per-IP totals across all sites. It is filled from ipSummaryTable and then
            // sorted.
            List<ClientIPAttacksSummary> ipSummaryList = new List<ClientIPAttacksSummary>();
            // Assigned in both branches below, so it is never null when the rows are written.
            List<AttackEvent> recentEvents;
            List<CategoryAttacksSummary> attacksByCategory;
            // With no sites, all lists stay empty and totalAmount stays 0.
            if (sites.Length > 0)
            {
                // Keyed by the IP string with the default comparer, which is ordinal and
                // case-sensitive. Two spellings of the same address therefore count as separate
                // clients.
                Dictionary<string, long> ipSummaryTable = new Dictionary<string, long>();
                // For each site this makes one summary call, plus either one client call or one
                // call per filtered IP.
                foreach (Site site in sites)
                {

                    // This report always calls the dated overload with dateTo. It has no
                    // long.MaxValue branch like the summary and search reports.
                    totalAmount += CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, dateTo,categories, clientIPs, severity).Amount;

                    // A fresh list per site. The empty-filter branch replaces it with the list the
                    // data layer returns.
                    List<ClientIPAttacksSummary> tempSummary = new List<ClientIPAttacksSummary>();
                    // An empty IP filter fetches every client for the site. Otherwise each IP is
                    // queried separately, and a null IP in the reply means there is no row for
                    // that address.
                    if (clientIPs.Length == 0)
                        tempSummary = CMDal.Instance.GetClientIPAttacksSummary(site.ServerID, site.Name, categories, dateFrom, dateTo, severity);
                    else
                    {
                        // Costs one query per IP per site, so 3 sites with 4 filtered IPs make 12
                        // calls here.
                        foreach (string ip in clientIPs)
                        {
                            ClientIPAttacksSummary summary = CMDal.Instance.GetClientIPAttacksSummary(site.ServerID, site.Name, categories, dateFrom, dateTo,severity, ip);
                            if (summary.IP != null)
                                tempSummary.Add(summary);
                        }
                    }
                    // Merges this site's clients into the dictionary. After the last site, each
                    // key holds the sum over every site where that IP appeared.
                    foreach (ClientIPAttacksSummary summary in tempSummary)
                    {
                        // The same IP seen on several sites is summed into one entry, so the table
                        // is per IP across all selected sites.
                        if (ipSummaryTable.ContainsKey(summary.IP))
                            ipSummaryTable[summary.IP] += summary.AttacksAmount;
                        else
                            ipSummaryTable.Add(summary.IP, summary.AttacksAmount);
                    }
                    // Empties the per-site list after merging. The next iteration creates a new
                    // list anyway.
                    tempSummary.Clear();

                }
                // Copies the merged totals into new summary objects that carry only IP and
                // AttacksAmount. Dictionary enumeration order is not defined, but the sort that
                // follows fixes the final order.
                foreach (KeyValuePair<string, long> pair in ipSummaryTable)
                {
                    // These objects are built here rather than taken from the data layer, so any
                    // other fields keep their default values.
                    ClientIPAttacksSummary item = new ClientIPAttacksSummary();
                    item.IP = pair.Key;
                    item.AttacksAmount = pair.Value;
                    ipSummaryList.Add(item);
                }
                // Sorted by descending attack count, so the heaviest client is listed first.
                ipSummaryList.Sort(delegate(ClientIPAttacksSummary obj1, ClientIPAttacksSummary obj2) { return obj2.AttacksAmount.CompareTo(obj1.AttacksAmount); });
               

                // A single call covers all selected sites for the event list, instead of one call
                // per site.
                recentEvents = CMDal.Instance.GetAttackEvents(sites, categories, clientIPs, dateFrom, dateTo, severity);
                // Category totals also come from one multi-site call. The sort below orders them
                // by count, with the largest first.
                attacksByCategory = CMDal.Instance.GetCategoryAttacksSummaries(sites, dateFrom, dateTo, categories, clientIPs, severity);
                // Categories are sorted by descending count.
                attacksByCategory.Sort(delegate(CategoryAttacksSummary obj1, CategoryAttacksSummary obj2) { return obj2.Amount.CompareTo(obj1.Amount); });
            }
            else
            {
                // Empty lists let the writing code below run unchanged. It then produces the
                // section frames with no data rows.
                recentEvents = new List<AttackEvent>();
                attacksByCategory = new List<CategoryAttacksSummary>();
            }
                // The HTML writing starts only after every query has finished, so a failing query
                // leaves no partial page.
                _tabCounter++;
                
                res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
                string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
                string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();
                
                _tabCounter++;
                res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">Results from {1} to {2}</span>\n", GetTabs(), dateFromString, dateToString);
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                res.AppendFormat("{0}<br>\n", GetTabs());
                res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                // The left cell is 659 pixels wide for the event list, wider than the 409 used by
                // the summary report.
                res.AppendFormat("{0}<td width=\"659\" valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                _tabCounter++;
                // The legend labels the box "Recent Events" for all selected sites together.
                res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Recent Events</font></legend>\n", GetTabs());
                res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                // Counts the event rows written so far, for the 500-row cap below.
                int count = 0;
                foreach (AttackEvent evt in recentEvents)
                {
                    // The limit is checked before writing, so at most 500 event rows appear
                    // however many events are returned.
                    if(count == 500)
                        break; 
                        // Each event row has its own yellow background, like the summary rows.
                        res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                        _tabCounter++;
                        // Links to the AttackEvent report with the event's ReferenceId, and shows
                        // the encoded category as the link text.
                        res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttackEvent/ref={1}\">{2}</a></td>\n", GetTabs(), evt.ReferenceId, System.Web.HttpUtility.HtmlEncode(evt.Category));
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        // The client address is encoded because it comes from stored request data.
                        res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(evt.ClientIPAddress));
                        // The stored long value is converted once, and both the date cell and the
                        // time cell below use it.
                        DateTime evtDate = Utility.DateTimeLocalFromLongTimeT_Long(evt.Date);
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        // In a .NET custom format, "/" is the culture's date separator rather than
                        // a literal slash. A culture whose separator is a dot prints dots here,
                        // even though the day, month and year order is fixed.
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}\u00A0</td>\n", GetTabs(),evtDate.ToString("dd/MM/yyyy"));
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        // ToShortTimeString follows the culture's short time pattern, so seconds
                        // are usually omitted. The event list report uses an explicit hh:mm:ss
                        // instead.
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1} </td>\n", GetTabs(),evtDate.ToShortTimeString());
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                        // Incremented only after a full row is written. The check at the top of
                        // the loop therefore stops after exactly 500 rows.
                        count++;
                }
                // A trailing spacer row after the events, kept even when there are none.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                // Unwinds the recent events section back out to the left content cell.
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</div>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
            //--
                // the chart part
                res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
                // The right-hand cell of the events section keeps the same spacer layout as the
                // chart sections, but it holds no image.
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                // This row contains only the 20-pixel spacer cell. No chart is produced for
                // events.
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                ///-----------------
                _tabCounter--;
                // Ends the first outer row. The category and IP sections follow as further rows of
                // the same outer content table.
                res.AppendFormat("{0}</tr>\n", GetTabs());

                //Category----------------------------------------------
                res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
                // A new outer row for the category section.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                // The category section is 759 wide, which is wider than the 659 used by the events
                // section above it.
                res.AppendFormat("{0}<td width=\"759\" valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                _tabCounter++;
                // The legend labels the box "Event By Category", across all selected sites.
                res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Event By Category</font></legend>\n", GetTabs());
                res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                // A fresh chart table for categories, separate from the IP chart table built
                // later.
                DataTable chartData = new DataTable();
                // The columns are unnamed. The chart uses the first column as labels and the
                // second as values.
                chartData.Columns.Add("");
                chartData.Columns.Add("", typeof(int));
                // attacksByCategory was sorted above, so the rows and the chart bars both run from
                // the largest count to the smallest.
                foreach (CategoryAttacksSummary summary in attacksByCategory)
                {
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The link carries only the category, with no server or site. The single-site
                    // report adds both Server and Site to the same link.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttacksCategorizedSummary/Category={1}\">{1}</a></td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(summary.Category));
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.Amount);
                    // The percentage divides by totalAmount, which is the site total computed
                    // above, and truncates to a whole number.
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.Amount / float.Parse(totalAmount.ToString())) * 100f));
                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // Every category gets a chart row, including any with a zero count. The IP
                    // section filters out zero counts.
                    chartData.Rows.Add(new object[] { summary.Category, summary.Amount});
                }
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
                // The Total shown is the site total from the summary queries, not the sum of the
                // category rows above.
                res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
                res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</div>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                // An empty 50-pixel cell sits between the category list and its chart.
                res.AppendFormat("{0}<td width=\"50\"></td>\n", GetTabs());
                //=====================
                // the chart part
                string outputPath = Path.GetFullPath(mOutputDirectory + @"\..\temp");
                // The chart is drawn only when the data layer returned at least one category.
                if (chartData.Rows.Count > 0)
                {
                    if (!Directory.Exists(outputPath))
                        Directory.CreateDirectory(outputPath);
                    // This uses a fixed file name, which the single-site report also writes. Each
                    // run overwrites the previous image.
                    string chartImageFileName = string.Format("{0}\\chartCategories.jpg", outputPath);
                    // With 5 categories the height is 74 + 5 * 12 = 134 pixels. Unlike the summary
                    // report, the increment counts the chart rows rather than the sites.
                    int chartHeight = 74;
                    chartHeight += chartData.Rows.Count * 12;
                    // The image file is rewritten on every call, so the page shows whatever was
                    // drawn last at that path.
                    CreateChartImage(chartData, chartImageFileName, 300, chartHeight);
                    // The img src points at the absolute path inside the temp folder.
                    res.AppendFormat("{0}<td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
                }
                else
                    res.AppendFormat("{0}<td valign=\"top\"></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());


                // Another spacer column follows the chart. It has the same shape as the one in the
                // events section.
                res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"bottom\"></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
            //---------------------
                _tabCounter--;
                // Ends the category outer row.
                res.AppendFormat("{0}</tr>\n", GetTabs());

                //Ip Address
                res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
                // A new outer row for the IP section.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"759\" valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                _tabCounter++;
                // The legend labels the box "Events By Client IP", merged across sites.
                res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Events By Client IP</font></legend>\n", GetTabs());
                res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
               // temp table
                DataTable chartData2 = new DataTable();
                // The columns are named "IP" and "Amount", but CreateChartImage still relies on
                // their order rather than these names.
                chartData2.Columns.Add("IP");
                chartData2.Columns.Add("Amount", typeof(int)); 
                // ipSummaryList is sorted by count, largest first, so the busiest client is the
                // top row and the first bar.
                foreach (ClientIPAttacksSummary summary in ipSummaryList)
                {
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The link carries only the client address. The single-site report also passes
                    // Server and Site.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttacksIPCategorizedSummary/Client={1}\">{1}</a></td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(summary.IP));
                    // The per-IP amount is the sum across sites built in the merge loop above.
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.AttacksAmount);
                    // Each IP's share is truncated the same way as the summary percentages. For
                    // example, 2 attacks out of a total of 3 shows 66%.
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.AttacksAmount / float.Parse(totalAmount.ToString())) * 100f));
                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // IPs with zero attacks stay in the table but get no bar.
                    if (summary.AttacksAmount > 0)
                        chartData2.Rows.Add(new object[] { summary.IP, summary.AttacksAmount});
                }
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
                // Again shows the site total, not the sum of the per-IP rows.
                res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
                res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</div>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                // A 50-pixel gap cell between the IP list and its chart.
                res.AppendFormat("{0}<td width=\"50\"></td>\n", GetTabs());
                //=======
                // the chart part
                if (chartData2.Rows.Count > 0)
                {
                    // Checked again because the category branch may have skipped creating the
                    // folder when it had no rows.
                    if (!Directory.Exists(outputPath))
                        Directory.CreateDirectory(outputPath);
                    // This is a fixed file name shared with the single-site report.
                    string chartImageFileName = string.Format("{0}\\chartAttackers.jpg", outputPath);
                    // For example, 8 clients with attacks give a height of 74 + 8 * 12 = 170
                    // pixels.
                    int chartHeight = 74;
                    chartHeight += chartData2.Rows.Count * 12;
                    // The chart is written to the shared attackers file and replaces any earlier
                    // image at that path.
                    CreateChartImage(chartData2, chartImageFileName, 300, chartHeight);
                    res.AppendFormat("{0}<td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
                }
                else
                    res.AppendFormat("{0}<td valign=\"top\"></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());

                // A trailing spacer column after the IP chart, matching the other sections.
                res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"bottom\"></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                //---------------------
                _tabCounter--;
                // Ends the IP outer row, which is the last section of this report.
                res.AppendFormat("{0}</tr>\n", GetTabs());
           

            // Closes the outer content table, then body. The final decrement has no matching tag.
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            // The returned page refers to up to two chart files in the temp folder.
            return res.ToString();
        }
        /// <summary>
        /// Builds the same layout for one site, using that site's queries for events, categories
        /// and clients.
        /// </summary>
        public string GenerateReportSiteResults(long dateFrom, long dateTo, Site site, AttackCategory[] categories, string[] clientIPs, int severity)
        {
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());

            StringBuilder res = new StringBuilder();
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            // This title also has no trailing newline, so the meta tag follows on the same line.
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>",GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n",GetTabs(), sHtmlDocumentStyle);
            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            res.AppendFormat("{0}<body>\n", GetTabs());
            //================================
            long totalAmount = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, dateTo, categories,clientIPs, severity).Amount;
            // The data layer is asked for 10 events, so this list has no row limit of its own.
            List<AttackEvent> recentEvents = CMDal.Instance.GetServerAttackEvents(site.ServerID, site.Name, categories, dateFrom, dateTo, 10,severity,clientIPs );
            // This is the site-specific overload. It takes severity before clientIPs, which is the
            // reverse of the multi-site overload's order.
            List<CategoryAttacksSummary> siteCategories = CMDal.Instance.GetCategoryAttacksSummaries(site.ServerID, site.Name, dateFrom, dateTo, categories, severity, clientIPs);
            // The whole clientIPs array goes to the data layer in one call. The multi-site report
            // instead loops over the IPs itself.
            List<ClientIPAttacksSummary> attackersList = CMDal.Instance.GetClientIPAttacksSummary(site.ServerID, site.Name, categories, dateFrom, dateTo,severity, clientIPs);
                 // Writing starts only after all four queries above have returned.
                 _tabCounter++;
                res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
                string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
                string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();
               
                _tabCounter++;
                res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">Results from {1} to {2}</span>\n", GetTabs(), dateFromString, dateToString);
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                res.AppendFormat("{0}<br>\n", GetTabs());
                res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                // The event column is 659 pixels wide, the same as in the multi-site layout.
                res.AppendFormat("{0}<td width=\"659\" valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                _tabCounter++;
                // The legend names the site. The name is encoded because it goes into markup.
                res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Recent Events: {1}</font></legend>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(site.Name));
                res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                // Every returned event is written, because no 500-row counter is applied here.
                foreach (AttackEvent evt in recentEvents)
                {
                        res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                        _tabCounter++;
                        // The same AttackEvent link format as the multi-site report, keyed by
                        // ReferenceId.
                        res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttackEvent/ref={1}\">{2}</a></td>\n", GetTabs(), evt.ReferenceId, System.Web.HttpUtility.HtmlEncode(evt.Category));
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(evt.ClientIPAddress));
                        // Converted once for the date and time cells below.
                        DateTime evtDate = Utility.DateTimeLocalFromLongTimeT_Long(evt.Date);
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        // The "/" is again the culture's date separator.
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), evtDate.ToString("dd/MM/yyyy"));
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        // Uses the culture's short time pattern, as in the multi-site report.
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), evtDate.ToShortTimeString());
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                    
                }
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</div>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
            //--
                // the chart part
                res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                // The second row holds only the 20-pixel cell.
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td></td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tbody>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                ///-----------------
                _tabCounter--;
                // Ends the events outer row before the category section.
                res.AppendFormat("{0}</tr>\n", GetTabs());

                //Category----------------------------------------------
                res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
                // A new outer row for this site's categories.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"759\" valign=\"top\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                _tabCounter++;
                // The legend appends the encoded site name.
                res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Event By Category: {1}</font></legend>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(site.Name));
                // This table is a fixed 409 pixels wide, where the multi-site version uses 99%.
                res.AppendFormat("{0}<table width=\"409\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tbody>\n", GetTabs());
                _tabCounter++;

                res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                
                    // Unnamed columns again. The chart reads labels from the first column and
                    // values from the second.
                    DataTable chartData = new DataTable();
                    chartData.Columns.Add("");
                    chartData.Columns.Add("", typeof(int));
                    // siteCategories is used in the order the data layer returned it. This method
                    // does not sort it.
                    foreach (CategoryAttacksSummary summary in siteCategories)
                    {
                            res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                            _tabCounter++;
                            // The link carries Server, Site and Category, so the category report
                            // can be limited to this one site.
                            res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttacksCategorizedSummary/Server={1}&Site={2}&Category={3}\">{3}</a></td>\n", GetTabs(), site.ServerID, System.Web.HttpUtility.HtmlEncode(site.Name), System.Web.HttpUtility.HtmlEncode(summary.Category));
                            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.Amount);
                            // Each category's share is taken against this site's total from the
                            // summary query. For example, 1 attack out of 4 shows 25%.
                            res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.Amount / float.Parse(totalAmount.ToString())) * 100f));
                            res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                            _tabCounter--;
                            res.AppendFormat("{0}</tr>\n", GetTabs());
                            // Every category is added to the chart, including those with zero
                            // attacks.
                            chartData.Rows.Add(new object[] { summary.Category, summary.Amount});
                    }
                    res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
                    // The site total from GetSiteAttacksSummary.
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                    res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tbody>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</table>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</div>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tbody>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</table>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</fieldset>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</td>\n", GetTabs());
                    // An empty 50-pixel gap cell before the category chart.
                    res.AppendFormat("{0}<td width=\"50\"></td>\n", GetTabs());
                    //=====================
                    // the chart part
                    string outputPath = Path.GetFullPath(mOutputDirectory + @"\..\temp");
                    // The chart is drawn only when the site had at least one category row.
                    if (chartData.Rows.Count > 0)
                    {
                        if (!Directory.Exists(outputPath))
                            Directory.CreateDirectory(outputPath);
                        // Writes to the same chartCategories.jpg used by the multi-site report.
                        string chartImageFileName = string.Format("{0}\\chartCategories.jpg", outputPath);
                        int chartHeight = 74;
                        // For example, 3 categories give 74 + 36 = 110 pixels.
                        chartHeight += chartData.Rows.Count * 12;
                        CreateChartImage(chartData, chartImageFileName, 300, chartHeight);
                        // The img src is the absolute path of the file written just above.
                        res.AppendFormat("{0}<td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
                    }
                    else
                        res.AppendFormat("{0}<td valign=\"top\"></td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tbody>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</table>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</td>\n", GetTabs());


                    // A trailing spacer column after the category chart.
                    res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tbody>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"bottom\"></td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tbody>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</table>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</td>\n", GetTabs());
                    //---------------------
                    _tabCounter--;
                    // Ends the category outer row.
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    //Ip Address
                    res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
                    // A new outer row for this site's clients.
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td width=\"759\" valign=\"top\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tbody>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
                    _tabCounter++;
                    // The legend names the site, encoded.
                    res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Events By Client IP: {1}</font></legend>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(site.Name));
                    res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tbody>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tr>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tbody>\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
                    res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // temp table
                        DataTable chartData2 = new DataTable();
                        chartData2.Columns.Add("IP");
                        chartData2.Columns.Add("Amount", typeof(int));
                        // attackersList is kept in the data layer's order with no sort here.
                        foreach (ClientIPAttacksSummary summary in attackersList)
                        {
                            res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                            _tabCounter++;
                            // The link carries Server, Site and Client, so the follow-up report
                            // can be limited to this site.
                            res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttacksIPCategorizedSummary/Server={1}&Site={2}&Client={3}\">{3}</a></td>\n", GetTabs(), site.ServerID, System.Web.HttpUtility.HtmlEncode(site.Name), System.Web.HttpUtility.HtmlEncode(summary.IP));
                            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.AttacksAmount);
                            // The share is taken against this site's total. For example, 5 out of
                            // 20 shows 25%.
                            res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.AttacksAmount / float.Parse(totalAmount.ToString())) * 100f));
                            res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                            _tabCounter--;
                            res.AppendFormat("{0}</tr>\n", GetTabs());
                            // Only positive counts become bars, so zero-count IPs appear only in
                            // the table.
                            if (summary.AttacksAmount > 0)
                                chartData2.Rows.Add(new object[] { summary.IP, summary.AttacksAmount});
                        }
                        res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
                        _tabCounter++;
                        res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
                        // Shows the site total, not the sum of the listed IPs.
                        res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                        res.AppendFormat("{0}<tr>\n", GetTabs());
                        _tabCounter++;
                        res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tbody>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</table>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</div>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tbody>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</table>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</fieldset>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</td>\n", GetTabs());
                        // A 50-pixel gap before the IP chart.
                        res.AppendFormat("{0}<td width=\"50\"></td>\n", GetTabs());
                        //=======
                        // the chart part
                        if (chartData2.Rows.Count > 0)
                        {
                            // Checked again in case the category section had no rows and did not
                            // create the folder.
                            if (!Directory.Exists(outputPath))
                                Directory.CreateDirectory(outputPath);
                            // Writes to the same chartAttackers.jpg used by the multi-site report.
                            string chartImageFileName = string.Format("{0}\\chartAttackers.jpg", outputPath);
                            int chartHeight = 74;
                            // For example, 4 IPs with attacks give 74 + 48 = 122 pixels.
                            chartHeight += chartData2.Rows.Count * 12;
                            CreateChartImage(chartData2, chartImageFileName, 300, chartHeight);
                            res.AppendFormat("{0}<td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
                        }
                        else
                            res.AppendFormat("{0}<td valign=\"top\"></td>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tr>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</tbody>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</table>\n", GetTabs());
                        _tabCounter--;
                        res.AppendFormat("{0}</td>\n", GetTabs());
            // A trailing spacer column after the IP chart, as in the other sections.
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"bottom\"></td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
                    //---------------------
                    _tabCounter--;
                    // Ends the IP outer row.
                    res.AppendFormat("{0}</tr>\n", GetTabs());

            // Closes the content table and then body. The final decrement has no tag.
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            return res.ToString();
        }
        /// <summary>
        /// Builds the search report: per-site and per-server totals, each with its own chart.
        /// </summary>
        public string GenerateReportSearchResults(long dateFrom, long dateTo, Site[] sites ,AttackCategory[] categories, string[] clientIPs, int severity)
        {
            // Here longDate is used as the end time when the range is open-ended and no category
            // filter is given.
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());
            StringBuilder res = new StringBuilder();
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            // No newline after the title, as in the other reports.
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>", GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n", GetTabs(), sHtmlDocumentStyle);

            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            res.AppendFormat("{0}<body>\n", GetTabs());
            //================================
            List<SiteAttacksSummary> summaryList = new List<SiteAttacksSummary>();
            // Counts only the named positive summaries. It is the denominator for both the site
            // and the server percentages.
            long totalAmount = 0;
            
            // A non-generic Hashtable keyed by the boxed ServerID. Lookups compare keys with
            // Equals, so matching requires the same numeric type and value.
            Hashtable serverSummaryTable = new Hashtable();
            
            // Makes one summary query per site. First-seen servers also trigger a GetServer call
            // for their name.
            foreach (Site site in sites)
            {
               
                // Assigned in every branch below before it is read.
                SiteAttacksSummary summary;

                // A null category array selects the overloads without a category filter. For an
                // open-ended range, the current UTC time (longDate) is used as the end.
                if (categories == null)
                {
                    // long.MaxValue in dateTo marks an open-ended range. In the category branch
                    // below, that selects the overload that takes no end date.
                    if (dateTo == long.MaxValue)
                        summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, longDate, clientIPs, severity);
                    else
                        summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, dateTo, clientIPs, severity);
                }
                else
                {
                    // With a category filter, an open-ended range uses the overload that takes no
                    // end date instead of substituting longDate.
                    if (dateTo == long.MaxValue)
                        summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, categories,clientIPs, severity);
                    else
                        summary = CMDal.Instance.GetSiteAttacksSummary(site.ServerID, site.Name, dateFrom, dateTo , categories,clientIPs, severity);
                }

                // Only sites with attacks are kept. Of those, only named ones count toward the
                // total and the server groups.
                if (summary.Amount > 0)
                {
                    // Added before the name check, so null-named sites still get a table row and a
                    // chart bar further down.
                    summaryList.Add(summary);


                    if (summary.SiteName != null)
                    {
                        // A running total of the named sites only.
                        totalAmount += summary.Amount;

                        // The entry is written back after updating. This keeps the table correct
                        // even if ServerAttacksSummary is a value type, where the cast would give
                        // a copy.
                        if (serverSummaryTable.Contains(summary.ServerID))
                        {
                            // Fetches the running per-server entry to add this site's amount to
                            // it.
                            ServerAttacksSummary serverSummary = (ServerAttacksSummary)serverSummaryTable[summary.ServerID];
                            serverSummary.Amount = serverSummary.Amount + summary.Amount;
                            // Stores the updated entry back under the same key.
                            serverSummaryTable[summary.ServerID] = serverSummary;
                        }
                        else
                        {
                            // The first time a server is seen, a new entry is started.
                            ServerAttacksSummary serverSummary = new ServerAttacksSummary();
                            serverSummary.ServerID = summary.ServerID;
                            // The server name is fetched once, when a server is first seen.
                            serverSummary.ServerName = CMDal.Instance.GetServer(summary.ServerID).Name;
                            // Starts the server total at this site's amount. Later sites on the
                            // same server add to it.
                            serverSummary.Amount = summary.Amount; 
                            // The indexer adds the key because it is not present yet.
                            serverSummaryTable[summary.ServerID] = serverSummary;
                        }
                    }
                }
            }
            //Server Summary
            
            _tabCounter++;
            res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
            string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
            string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();

            _tabCounter++;
            res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">Results from {1} to {2}</span>\n", GetTabs(), dateFromString, dateToString);
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            res.AppendFormat("{0}<br>\n", GetTabs());

            // The site chart table, with columns Site and Attacks Amount in that order.
            DataTable chartData = new DataTable();
            chartData.Columns.Add("Site", typeof(string));
            chartData.Columns.Add("Attacks Amount", typeof(int));

            // The same two-column layout as the summary report: the list on the left and the chart
            // on the right.
            res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"409\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"409\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            // The first fieldset lists the sites, and the Servers fieldset follows in a later row.
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Sites</font></legend>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // summaryList holds only positive amounts, so every entry is listed. A null-named site
            // still gets a row even though it was not added to the total.
            foreach (SiteAttacksSummary summary in summaryList)
            {
                if (summary.Amount > 0)
                {

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The same SiteSummary link format as the summary report, with Server and the
                    // encoded site name.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://SiteSummary/Server={1}&Site={2}\">{2}</a></td>\n", GetTabs(), summary.ServerID, System.Web.HttpUtility.HtmlEncode(summary.SiteName));
                    // The attack count for this site.
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.Amount);

                    if (summary.Amount > 0)
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.Amount / float.Parse(totalAmount.ToString())) * 100f));
                    else
                        res.AppendFormat("{0}<td align=\"right\" width=\"50\">0%\u00A0</td>\n", GetTabs());

                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // Adds this site's bar. Each listed site gets a bar because summaryList holds
                    // only positive amounts.
                    chartData.Rows.Add(new object[] { summary.SiteName, summary.Amount});
                }
            }
            res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
            _tabCounter++;
            // This All Sites link has no parameters at all, unlike the summary report's version,
            // which passes the first server.
            res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AllSitesSummary\">All Sites</a></td>\n", GetTabs());
            // Shows the total of named sites.
            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
            res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // The Total row repeats the same figure.
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
            res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            //=============================
            // the chart part
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The temp folder is created here even when no chart is drawn.
            string outputPath = Path.GetFullPath(mOutputDirectory + @"\..\temp");
            if (!Directory.Exists(outputPath))
                Directory.CreateDirectory(outputPath);
            // The site chart is drawn only if any site had attacks.
            if (chartData.Rows.Count > 0)
            {
                // A fixed file, chartSites.jpg, rewritten on every search report.
                string chartImageFileName = string.Format("{0}\\chartSites.jpg", outputPath);
                int chartHeight = 74;
                // For example, 6 sites give 74 + 72 = 146 pixels.
                chartHeight += chartData.Rows.Count * 12;
                CreateChartImage(chartData, chartImageFileName, 300, chartHeight);
                // The spacer cell comes first, then the image by absolute path.
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
            }
            else
            {
                // With no sites to chart, an empty cell keeps the two-cell shape of the row.
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"></td>\n", GetTabs());
            }
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            // Ends the site outer row. The server section follows in the same outer table.
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // The site rows are not used after this point. The server chart uses its own table.
            chartData.Rows.Clear();

            // An empty spacer row between the site and server sections.
            res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
            // The server chart table, with columns Server and Attacks Amount.
            DataTable chartData2 = new DataTable();
            chartData2.Columns.Add("Server", typeof(string));
            chartData2.Columns.Add("Attacks Amount", typeof(int));
            
            // A new outer row for servers.
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"409\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"409\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            // The legend labels the box "Servers".
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Servers</font></legend>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // Hashtable enumeration order is unspecified, so the server rows have no fixed order.
            foreach (DictionaryEntry pair in serverSummaryTable)
            {
                // Unboxes or casts each Hashtable value back to its summary type.
                ServerAttacksSummary summary = (ServerAttacksSummary)pair.Value;
                // Only servers with attacks and a positive ID are listed. The non-short-circuit &
                // still evaluates both sides.
                if (summary.Amount > 0 & summary.ServerID > 0)
                {
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The ServerSummary link passes the server ID and shows the encoded server
                    // name.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://ServerSummary/Server={1}\">{2}</a></td>\n", GetTabs(), summary.ServerID, System.Web.HttpUtility.HtmlEncode(summary.ServerName));
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), summary.Amount);
                    // The server's share of the named-site total. Because the server totals are
                    // built from the same named sites, the server shares sum to about 100% before
                    // truncation.
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">{1}%\u00A0</td>\n", GetTabs(), (int)(((float)summary.Amount / float.Parse(totalAmount.ToString())) * 100f));
                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // Each listed server becomes one bar, labelled with its name.
                    chartData2.Rows.Add(new object[] { summary.ServerName, summary.Amount});

                }
            }
            res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
            _tabCounter++;
            // URI host names are case-insensitive, so "serversummary" and "ServerSummary" name the
            // same host. This link differs from the per-server links in carrying no Server
            // parameter.
            res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://serversummary\">All Servers</a></td>\n", GetTabs());
            // All Servers shows the same total as All Sites.
            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
            res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"300\">Total</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), totalAmount);
            res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"right\">&nbsp;\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());






            // The right-hand column of the server row holds the server chart.
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            // The extra indent is added only when a chart is drawn, so the closing tags below
            // indent differently in the two cases.
            if (chartData2.Rows.Count > 0)
            {
                // This is a fixed file name, overwritten on every search report.
                string chartImageFileName = string.Format("{0}\\chartServers.jpg", outputPath);
                int chartHeight = 74;
                // For example, 2 servers give 74 + 24 = 98 pixels.
                chartHeight += chartData2.Rows.Count * 12;
                // Uses the same 300-pixel width as the other charts.
                CreateChartImage(chartData2, chartImageFileName, 300, chartHeight);
                _tabCounter++;
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"><img src=\"{1}\"/></td>\n", GetTabs(), chartImageFileName);
            }
            else
            {
                res.AppendFormat("{0}<td width=\"20\">\u00A0</td><td valign=\"top\"></td>\n", GetTabs());
            }
            // The closing sequence is shared by both branches, so the chart branch's extra level
            // is carried through the rest of the page.
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            // Lowers the depth before </body>. The last decrement below has no tag.
            _tabCounter--;

            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            // The page refers to up to two chart images, chartSites.jpg and chartServers.jpg.
            return res.ToString();
        }
        #region other report
        /// <summary>
        /// Lists events for the given filters. Each row links to the event detail report by
        /// reference ID.
        /// </summary>
        public string GenerateReportEventList(long dateFrom, long dateTo, Site[] sites, AttackCategory[] categories, string[] clientIps, string headerCaption, int severity)
        {
            // The caption is encoded once here, so the format call below can insert it as-is.
            headerCaption = System.Web.HttpUtility.HtmlEncode(headerCaption);
            // longDate is computed but not passed to the event query in this method.
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());
            StringBuilder res = new StringBuilder();
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>", GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n", GetTabs(), sHtmlDocumentStyle);

            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            res.AppendFormat("{0}<body>\n", GetTabs());
            //================================

            List<AttackEvent> recentEvents = CMDal.Instance.GetAttackEvents(sites, categories, clientIps, dateFrom, dateTo,severity);

            //================================
            _tabCounter++;
            res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
            string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
            string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();
           
            _tabCounter++;
            // The title bar shows the caller's caption before the date range, separated by " - ".
            res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">{1} - Results from {2} to {3}</span>\n", GetTabs(), headerCaption, dateFromString, dateToString);
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            res.AppendFormat("{0}<br>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"659\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            // The legend is fixed as "Event List". The caption in the title bar is what tells one
            // list from another.
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Event List</font></legend>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            // Counts the rows written, for the cap checked after each row.
            int count = 0;
            foreach (AttackEvent evt in recentEvents)
            {
                
                res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                _tabCounter++;
                // Links each event to its detail report by ReferenceId.
                res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttackEvent/ref={1}\">{2}</a></td>\n", GetTabs(), evt.ReferenceId, System.Web.HttpUtility.HtmlEncode(evt.Category));
                res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                // The encoded client address.
                res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(evt.ClientIPAddress));
                // The date and time are converted once and used in both cells.
                DateTime evtDate = Utility.DateTimeLocalFromLongTimeT_Long(evt.Date);
                res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                // The date and time cells are 70 pixels wide here, wider than the 50 used by the
                // other reports.
                res.AppendFormat("{0}<td align=\"right\" width=\"70\">{1}\u00A0</td>\n", GetTabs(), evtDate.ToString("dd/MM/yyyy"));
                res.AppendFormat("{0}<td align=\"right\" width=\"30\">\u00A0</td>\n", GetTabs());
                // "hh" is the 12-hour clock, and the pattern has no AM/PM designator. For example,
                // 13:05:09 and 01:05:09 both print as 01:05:09.
                res.AppendFormat("{0}<td align=\"right\" width=\"70\">{1}\u00A0</td>\n", GetTabs(), evtDate.ToString("hh:mm:ss"));
                res.AppendFormat("{0}<td align=\"right\" width=\"30\">\u00A0</td>\n", GetTabs());
                res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                // The limit is checked after the row is written, so up to 501 rows are emitted.
                if (count == 500)
                    break; 
                // Incremented after the cap check, so count reaches 500 only once 501 rows are
                // written.
                count++;
                
            }
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            // The right-hand cell holds only the spacer, because event lists have no chart.
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"20\">\u00A0</td></td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());

            // </tbody> is written at the depth left by the previous decrement.
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;

            // </body> uses the depth after the table close.
            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            // Returns the page. This report writes no files.
            return res.ToString();
        }
        /// <summary>
        /// The same list, filtered by a single client IP with no category filter.
        /// </summary>
        public string GenerateReportEventList(long dateFrom, long dateTo, Site[] sites, string clientIP, string headerCaption, int severity)
        {
            // The caption is encoded once before it is used, so the format call inserts it as-is.
            headerCaption = System.Web.HttpUtility.HtmlEncode(headerCaption);
            long longDate = Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());
            StringBuilder res = new StringBuilder();
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>", GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n", GetTabs(), sHtmlDocumentStyle);

            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            res.AppendFormat("{0}<body>\n", GetTabs());
            //================================

            List<AttackEvent> recentEvents = CMDal.Instance.GetAttackEvents(sites, clientIP, dateFrom, dateTo, severity);

            //================================
            _tabCounter++;
            res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
            string dateFromString = Utility.DateTimeFromLongTimeT_Long(dateFrom).ToLongDateString();
            string dateToString = Utility.DateTimeFromLongTimeT_Long(dateTo).ToLongDateString();
            
            _tabCounter++;
            res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">{1} - Results from {2} to {3}</span>\n", GetTabs(), headerCaption, dateFromString, dateToString);
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            res.AppendFormat("{0}<br>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"659\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The event list table nests the same way as in the other list overload.
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Event List</font></legend>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            res.AppendFormat("{0}<td width=\"25\">&nbsp;</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            int count = 0;
            // The rows come from the per-IP query, in the order the data layer returned them.
            foreach (AttackEvent evt in recentEvents)
            {
                // The limit is checked before writing, so at most 500 rows are written.
                if(count == 500)
                    break; 
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The AttackEvent link is keyed by ReferenceId.
                    res.AppendFormat("{0}<td width=\"300\"><a style=\"text-decoration: underline; font-size: 11px; font-family: tahoma; color: rgb(0, 0, 0);\" href=\"http://AttackEvent/ref={1}\">{2}</a></td>\n", GetTabs(), evt.ReferenceId, System.Web.HttpUtility.HtmlEncode(evt.Category));
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                    res.AppendFormat("{0}<td align=\"left\" width=\"50\">{1}\u00A0</td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(evt.ClientIPAddress));
                    DateTime evtDate = Utility.DateTimeLocalFromLongTimeT_Long(evt.Date);
                    res.AppendFormat("{0}<td align=\"right\" width=\"50\">\u00A0</td>\n", GetTabs());
                    // Culture date separator applies, as in the other reports.
                    res.AppendFormat("{0}<td align=\"right\" width=\"70\">{1}\u00A0</td>\n", GetTabs(),evtDate.ToString("dd/MM/yyyy"));
                    res.AppendFormat("{0}<td align=\"right\" width=\"30\">\u00A0</td>\n", GetTabs());
                    // 12-hour time with no AM/PM designator, as in the other list overload.
                    res.AppendFormat("{0}<td align=\"right\" width=\"70\">{1}\u00A0</td>\n", GetTabs(), evtDate.ToString("hh:mm:ss"));
                    res.AppendFormat("{0}<td align=\"right\" width=\"30\">\u00A0</td>\n", GetTabs());
                    res.AppendFormat("{0}<td align=\"right\">\u00A0</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
                    // Counted after writing, so the check at the top of the loop caps the rows at
                    // 500.
                    count++;
            }
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            // The right-hand spacer cell is kept for the same layout as the chart reports.
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"20\">\u00A0</td></td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            
            // </tbody> is written at the current depth, without a decrement first.
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());

            
            _tabCounter--;

            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            // Returns the page. No chart or file is produced.
            return res.ToString();
        }
        /// <summary>
        /// Builds the detail page for one event: the field table, the raw HTTP headers, and a hex
        /// dump of the request text with the matched pattern highlighted.
        /// </summary>
        public string GenerateReportAttackEvent(AttackEvent attackEvent, string headerCaption)
        {
            //================================
            StringBuilder res = new StringBuilder();
            // This report takes an already-loaded event and does not call the data layer.
            res.AppendLine("<html>");
            _tabCounter++;
            res.AppendFormat("{0}<head>\n", GetTabs());
            _tabCounter++;
            // No newline after the title, as in the other reports.
            res.AppendFormat("{0}<title>dotDefender Event Viewer - Host List</title>", GetTabs());
            res.AppendFormat("{0}<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n", GetTabs());
            res.AppendFormat("{0}{1}\n", GetTabs(), sHtmlDocumentStyle);

            _tabCounter--;
            res.AppendFormat("{0}</head>\n", GetTabs());

            // The body starts here. The title table below is opened without first raising the
            // depth.
            res.AppendFormat("{0}<body>\n", GetTabs());
            
            //================================
            res.AppendFormat("{0}<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=811px>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barLeft.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barGrad.gif'); text-align: left; width:409px height: 24px; background-repeat: repeat-x; padding-top: 2px;\">\n", GetTabs(), mOutputDirectory);
            
            _tabCounter++;
            // Both names are encoded separately. The arrows are literal characters and rely on the
            // utf-8 meta tag declared in the head.
            res.AppendFormat("{0}<span style=\"font-size: 11px;font-family: tahoma;color: #000000;\">{1}</span>\n", GetTabs(), string.Format("{0} → {1} → Details", System.Web.HttpUtility.HtmlEncode(attackEvent.HostName), System.Web.HttpUtility.HtmlEncode(attackEvent.Category)));
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            res.AppendFormat("{0}<td style=\"background-image: url('{1}\\..\\lib\\resources\\images\\barRight.gif'); width: 12px; height: 24px;\"></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            res.AppendFormat("{0}<br>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"835\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            // The details column is 580 pixels wide, and the header and hex blocks below match
            // that width.
            res.AppendFormat("{0}<td width=\"580\" valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"left\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<fieldset style=\"border: 1px solid rgb(153, 153, 153);\">\n", GetTabs());
            _tabCounter++;
            // The legend labels the field box "Event Details".
            res.AppendFormat("{0}<legend><font style=\"color: rgb(221, 102, 0);\">Event Details</font></legend>\n", GetTabs());
            res.AppendFormat("{0}<table width=\"99%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" align=\"center\" style=\"font-size: 11px; font-family: tahoma;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<div style=\"padding: 3px;\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table width=\"100%\" cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px; font-family: tahoma;\" class=\"attacktable\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr bgcolor=\"#efefef\">\n", GetTabs());
            _tabCounter++;
            
            // The grey header row here has a single colspan-3 cell above the two-column label and
            // value rows.
            res.AppendFormat("{0}<td colspan=\"3\">&nbsp;</td>\n", GetTabs());
            
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
         
                    // Each field gets its own two-cell row: a label cell 100 pixels wide and a
                    // value cell.
                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // The date uses a fixed dd/MM/yyyy pattern rather than the culture's format.
                    res.AppendFormat("{0}<td align=left width=\"100\">Date </td>\n", GetTabs());
                    // The "/" in the pattern is the culture's date separator.
                    res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), Utility.DateTimeLocalFromLongTimeT_Long(attackEvent.Date).ToString("dd/MM/yyyy"));
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Time </td>\n", GetTabs());
                    // "HH" is the 24-hour clock. The date and time shown
                    // are local time.
                    res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), Utility.DateTimeLocalFromLongTimeT_Long(attackEvent.Date).ToString("HH:mm:ss"));
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                //---
                    StringBuilder sb = new StringBuilder();
                    // The category is encoded before anything is appended, so the finished builder
                    // can be inserted as-is.
                    sb.Append(System.Web.HttpUtility.HtmlEncode(attackEvent.Category));
                    // The subcategory is added only when it is non-null and non-empty, e.g.
                    // "Category \ Sub".
                    if (attackEvent.SubCategory != null && attackEvent.SubCategory != "")
                    {
                        // The C# literal " \\ " produces space, backslash, space between the
                        // category and subcategory.
                        sb.AppendFormat(" \\ {0}", System.Web.HttpUtility.HtmlEncode(attackEvent.SubCategory));
                    }
               //---
                    res.AppendFormat("{0}<td align=left width=\"100\">Rule Category </td>\n", GetTabs());
                    // Both parts were encoded above, so the joined value is inserted without
                    // further encoding.
                    res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), sb.ToString());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Severity </td>\n", GetTabs());
                    // A severity of -1 means no value was recorded and is shown as "Not
                    // Available".
                    if (attackEvent.Severity != -1)
                        res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), attackEvent.Severity);
                    else
                        res.AppendFormat("{0}<td align=left>Not Available</td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    // Null and empty MatchedPattern both produce a blank cell. Only non-empty text
                    // is encoded and shown.
                    if (attackEvent.MatchedPattern == null)
                    {
                        res.AppendFormat("{0}<td align=left width=\"100\">More Info </td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=left>&nbsp; </td>\n", GetTabs());
                    }
                    else if (attackEvent.MatchedPattern == "")
                    {
                        res.AppendFormat("{0}<td align=left width=\"100\">More Info </td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=left>&nbsp; </td>\n", GetTabs());
                    }
                    else {
                        res.AppendFormat("{0}<td align=left width=\"100\">More Info </td>\n", GetTabs());
                        res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(attackEvent.MatchedPattern));
                    }
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Applied Policy </td>\n", GetTabs());
                    // The policy is printed through ToString with no HTML encoding.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), attackEvent.Policy.ToString());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">IP Address </td>\n", GetTabs());
                    // The encoded client address.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(attackEvent.ClientIPAddress));
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Client Port </td>\n", GetTabs());
                    // Port 0 is treated as unknown and shown blank.
                    if (attackEvent.ClientPort != 0)
                        res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), attackEvent.ClientPort);
                    else
                        res.AppendFormat("{0}<td align=left>&nbsp; </td>\n", GetTabs());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Destination URL </td>\n", GetTabs());
                    // The destination URL comes from the request, so it is encoded before being
                    // inserted.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(attackEvent.DestUrl));
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Request Method </td>\n", GetTabs());
                    // The request method is printed through ToString with no HTML encoding.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), attackEvent.RequestMethod.ToString());
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Site Profile </td>\n", GetTabs());
                    // The site profile name, encoded.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), System.Web.HttpUtility.HtmlEncode(attackEvent.DspName));
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());

                    res.AppendFormat("{0}<tr bgcolor=\"#ffffef\">\n", GetTabs());
                    _tabCounter++;
                    res.AppendFormat("{0}<td align=left width=\"100\">Reference ID </td>\n", GetTabs());
                    // The reference ID, which is the same value the list pages pass in their
                    // AttackEvent links.
                    res.AppendFormat("{0}<td align=left>{1} </td>\n", GetTabs(), attackEvent.ReferenceId);
                    _tabCounter--;
                    res.AppendFormat("{0}</tr>\n", GetTabs());
              
            // Ends the field table and unwinds back out to the details column cell.
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            res.AppendFormat("{0}<td align=\"left\" colspan=\"4\">\u00A0</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</div>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</fieldset>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            // The right-hand spacer column mirrors the layout of the other reports, with no chart.
            res.AppendFormat("{0}<td valign=\"top\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tbody>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td><img height=\"7\" border=\"0\" src=\"{1}\\..\\lib\\resources\\images\\spacer.gif\"/></td>\n", GetTabs(), mOutputDirectory);
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            res.AppendFormat("{0}<tr>\n", GetTabs());
            _tabCounter++;
            res.AppendFormat("{0}<td width=\"20\">\u00A0</td></td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</td>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</tr>\n", GetTabs());

            //http header
            res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
            // The block is skipped only for an empty string. A null HttpHeaders passes this test.
            if (attackEvent.HttpHeaders != "")
            {
                // The headers box is a 580-wide framed table holding a single cell of text.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" width=\"580\" align=left border=\"0\" style=\"font-size: 11px;font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border-right: #999999 1px solid; border-left: #999999 1px solid;border-top: #999999 1px solid; border-bottom: #999999 1px solid;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" width=\"574\" align=center border=\"0\" style=\"font-size: 11px;font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;

                res.AppendFormat("{0}<tr bgcolor=\"#ffffff\">\n", GetTabs());
                _tabCounter++;
                // The raw header block, which is rewritten through the three steps below.
                string str = attackEvent.HttpHeaders;
                // The CR/LF pairs are swapped for a plain-letter placeholder before encoding.
                // HtmlEncode leaves letters untouched, so after encoding the placeholder can
                // become a real <br>. If <br> were inserted before encoding, it would be escaped
                // and show up as literal text.
                str = str.Replace("\r\n", "DDCMLINEBREAKER");
                str = System.Web.HttpUtility.HtmlEncode(str);
                // Only CR LF pairs become <br>. A lone "\n" stays a newline character, which the
                // browser renders as a space.
                str = str.Replace("DDCMLINEBREAKER", "<br>");
                // The prepared headers go into one left-aligned cell.
                res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), str);
             
                _tabCounter--;
             
                res.AppendFormat("{0}</tr>\n", GetTabs());

                // A spacer row below the headers.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=left colspan=\"2\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());

                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
            }
            //====
            res.AppendFormat("{0}<tr><td><br></td></tr>\n", GetTabs());
            // As with the headers, only an empty TextData suppresses the hex dump.
            if (attackEvent.TextData != "")
            {
                // The hex dump uses the same framed 580-wide box as the headers.
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" width=\"580\" align=left border=\"0\" style=\"font-size: 11px;font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<fieldset style=\"border-right: #999999 1px solid; border-left: #999999 1px solid;border-top: #999999 1px solid; border-bottom: #999999 1px solid;\">\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<table cellspacing=\"0\" cellpadding=\"0\" width=\"574\" align=center border=\"0\" style=\"font-size: 11px;font-family: tahoma;\">\n", GetTabs());
                _tabCounter++;

                res.AppendFormat("{0}<tr bgcolor=\"#ffffff\">\n", GetTabs());
                _tabCounter++;
                // sb1 builds the text column with placeholder markers. sb2 builds the hex column
                // with real <br> tags, since it holds only hex digits.
                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();

                // Each character is ASCII-encoded to exactly one byte, so sbytes[i] lines up with
                // TextData[i] for the hex column. Characters outside ASCII come out as '?' (0x3F)
                // in the hex column, while the text column shows the original character.
                byte[] sbytes = System.Text.Encoding.ASCII.GetBytes(attackEvent.TextData);
                // Counts the dump lines. It sets how many offset labels are written in the side
                // column.
                int row = 0;
                // Walks the text one character at a time, keeping the text and hex columns in
                // step.
                for (int i = 0; i < attackEvent.TextData.Length; i++)
                {
                    // A marker is placed just before the character at its index. Because of the
                    // else-if, only the start marker is written when MatchStart equals MatchEnd. A
                    // marker whose index is at or beyond the data length is never written.
                    if (i == attackEvent.MatchStart)
                        sb1.Append("DDCMSTARTMARK");
                    else if (i == attackEvent.MatchEnd)
                        sb1.Append("DDCMENDMARK");
                    // A line break goes before index 0 and before every 16th character after it,
                    // so both columns start with a break. row counts the lines: 40 characters give
                    // breaks at 0, 16 and 32, so row = 3.
                    if (i % 16 == 0)
                    {
                        // A line placeholder in the text column, which becomes <br> after
                        // encoding.
                        sb1.Append("DDCMENDOFLINE");
                        // The hex column gets a real <br> at the same point, so both columns break
                        // together.
                        sb2.Append("<br>");
                        row++;
                    }
                    // The raw character. It is encoded later, together with the whole builder.
                    sb1.Append(attackEvent.TextData[i]);
                    // "{0:X}" does not pad, so byte 0x0A prints as "A" and 0x41 as "41". Hex cells
                    // can therefore be one or two characters wide.
                    sb2.AppendFormat("{0:X} ", sbytes[i]);
                }
               
                // The placeholders are plain letters, so they survive HtmlEncode unchanged. They
                // are only replaced with tags after encoding, so the request text itself can never
                // inject markup.
                string test = System.Web.HttpUtility.HtmlEncode(sb1.ToString());
                
                // The hex column holds only hex digits, spaces and <br>, so it is inserted without
                // encoding.
                string test2 = sb2.ToString();
                // The offset column, with one "<br>label :" entry per dump row.
                StringBuilder side = new StringBuilder();
                for (int i = 0; i < row; i++)
                {

                    // There is one offset label per dump row, computed as i * 10. Rows 0, 1, 2 are
                    // labeled 0, 10, 20.
                    side.AppendFormat("<br>{0}\t\t:", i * 10);
                }
                
                if (test.IndexOf("DDCMENDMARK") == -1)
                    sb1.Append("DDCMENDMARK");
                // The line placeholder is replaced after encoding for the same reason as in the
                // header block: <br> must not be escaped.
                test = test.Replace("DDCMENDOFLINE", "<br>");

                // The match span is inserted after encoding so the highlight tags stay live. The
                // start and end markers pair up only when both were written inside the loop.
                test = test.Replace("DDCMSTARTMARK", "<span style=\"background-color: yellow;\">");
                // The end marker closes the highlight span opened by the start marker.
                test = test.Replace("DDCMENDMARK", "</span>");

                // This is a three-column layout: offsets, hex bytes, then the text with the
                // matched region highlighted.
                res.AppendFormat("{0}<td align=left>{1}</td>\n", GetTabs(), string.Format("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" style=\"font-size: 11px;font-family: tahoma;\"><tr><td width=\"10%\" align=left valign=top>{0}</td><td width=\"50%\" align=left valign=top>{1}</td><td width=\"10%\"></td><td width=\"30%\" align=left valign=top>{2}</td></tr></table>", side.ToString(), test2, test));

                // Ends the dump row and unwinds back out through the framed box.
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());

                res.AppendFormat("{0}<tr>\n", GetTabs());
                _tabCounter++;
                res.AppendFormat("{0}<td align=left colspan=\"2\">&nbsp;</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());

                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</fieldset>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</table>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</td>\n", GetTabs());
                _tabCounter--;
                res.AppendFormat("{0}</tr>\n", GetTabs());
            }
            // Closes the outer content table and then body.
            _tabCounter--;
            res.AppendFormat("{0}</tbody>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</table>\n", GetTabs());
            _tabCounter--;
            res.AppendFormat("{0}</body>\n", GetTabs());
            _tabCounter--;
            res.AppendLine("</html>");
            // Returns the detail page. No files are written for this report.
            return res.ToString();
        }
        //REPORTS
        #endregion

        private string GetTabs()
        {
            // Returns one tab per indentation level. A zero or negative counter yields an empty
            // string.
            StringBuilder res = new StringBuilder("");
            // Builds a new string on each call by appending one tab per level. Depth 3 gives three
            // tabs.
            for (int i = 0; i < _tabCounter; i++)
                res.Append("\t");
            return res.ToString();
        }

        #region Chart Part
        /// <summary>
        /// Renders a bar chart from chartData and saves it as a JPEG. The first column gives the
        /// labels and the second the values. The style comes from a preset stored as a resource.
        /// </summary>
        private void CreateChartImage(DataTable chartData, string filePath, int width, int height)
        {
            // Wraps the chart preset resource bytes in a MemoryStream, which the using block
            // disposes once the image is saved.
            using (MemoryStream ms = new MemoryStream(Resource1.chart_p))
            {
                // A new chart control is created for each image, so no state carries over between
                // charts.
                UltraChart ultraChart1 = new UltraChart();
                // The preset is read from a stream that is disposed when the using block ends.
                // Width, height and data are set after loading so the preset does not override
                // them.
                ultraChart1.LoadPreset(ms, true);
                // The caller's size overrides whatever size the preset specifies.
                ultraChart1.Width = width;
                ultraChart1.Height = height;
                // The DataTable is bound directly. The first column supplies the bar labels and
                // the second the values.
                ultraChart1.DataSource = chartData;
                // DataBind pulls the rows into the chart before the image is rendered.
                ultraChart1.DataBind();
                // SaveTo overwrites any existing file at filePath. The folder must already exist,
                // which the callers ensure.
                ultraChart1.SaveTo(filePath, ImageFormat.Jpeg);
            }
        }
        #endregion
        #endregion

    }
}
