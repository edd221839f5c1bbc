/*
 * Builds the HTML fragments of an attack report from the shared server summary list
 * mServersSummariesList, where each server holds sites, each site holds attack categories, and
 * each category holds an amount and individual attack records. The Calculate Attacks methods walk
 * that hierarchy and append aggregated rows to shared lists, which are sorted in place and never
 * cleared here. The Generate methods each build one HTML section with a StringBuilder and return
 * it as a string, encoding server names, category names and addresses with WebUtility.HtmlEncode.
 * Several of them depend on call order. Two of them sort mServersSummariesList in place.
 * ServerMostCommonAttackList is filled by GenerateMostCommonAttacksTable and later read and
 * cleared by GenerateOverview.
 */
namespace dotDcmReporter {
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;

    using DotDcmBusinessObjects;

    using DotDcmDal;

    using DotDcmLib;
    using Utility = DotDcmLib.Utility;

    using Infragistics.Documents.Report.Text;
    using Infragistics.Documents.Report;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinChart;
    using Bravinia.Logger;

    #endregion // Using Directives

    public partial class HtmlReporter {

        #region Calculate Attacks
        //*******************************| Calculate Attacks |*********************************//

        void MostCommonWebAttacks(int server_id)
        {//For Web

            // Sums category amounts across every site of the server whose ServerID equals
            // server_id, keyed by category name. For example, site A has SQL 4 and XSS 1, and site
            // B has SQL 2; this gives SQL 6 and XSS 1.
            Dictionary<string, long> dictionary = new Dictionary<string, long>();

            foreach (ServerAttacksDetailedSummary serverISS in mServersSummariesList)
            {
                // Every summary entry with a matching ID contributes, so duplicate entries for one
                // server are added together rather than skipped.
                if (serverISS.ServerID == server_id)
                {
                    foreach (SiteAttacksDetailedSummary item in serverISS.SitesSummaries)
                    {
                        foreach (CategoryAttacksDetailedSummary CatISS in item.AttacksCategories)
                        {
                            // A category name that is null would make the dictionary lookup throw
                            // ArgumentNullException.
                            if (dictionary.ContainsKey(CatISS.Category))
                            {
                                dictionary[CatISS.Category] += CatISS.Amount;
                            }
                            else
                            {
                                dictionary[CatISS.Category] = CatISS.Amount;
                            }
                        }
                    }
                }
            }

            // The local is filled field by field with no constructor call, which the language
            // allows only for a struct value, so each Add stores its own copy and the one local
            // can be reused.
            AttacksL AttacksListVar;
            foreach (KeyValuePair<string, long> item in dictionary)
            {
                AttacksListVar.CategoryName = item.Key;
                // The long sum is narrowed to the int Amount field by an explicit cast.
                AttacksListVar.Amount = (int)item.Value;
                // Rows are appended to the shared list without clearing it first, so a second call
                // for the same server adds a second set of rows.
                WebMostCommonAttackList.Add(AttacksListVar);
            }
            // Sorts the whole shared list by Amount, largest first, so the example above lists SQL
            // 6 before XSS 1.
            WebMostCommonAttackList.Sort((x, y) => y.Amount.CompareTo(x.Amount));
        }

        void CreateSortattackSiteList(string site_Name)
        {
            // Collects every attack record of every category for each site whose name equals
            // site_Name, into the shared SiteAttacks list.
            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary site in server.SitesSummaries)
                {
                    // The comparison is exact and case-sensitive and ignores the server. A site
                    // name that appears under two servers has the records of both merged into one
                    // list.
                    if (site.SiteName == site_Name)
                    {

                        foreach (CategoryAttacksDetailedSummary cat in site.AttacksCategories)
                        {
                            // Records are added category by category, and the sort below orders
                            // them afterwards.
                            SiteAttacks.AddRange(cat.Attacks);
                        }
                    }
                }
            }
            // Orders records by Date, newest first. List.Sort is not stable, so records with equal
            // dates may come out in any relative order.
            SiteAttacks.Sort((x, y) => y.Date.CompareTo(x.Date));
        }

        public void AttackSourcePerServerList(string Server_Name)
        {
            // Counts attack records per client address for each server whose name equals
            // Server_Name. Each record counts as one, regardless of its category or its category's
            // Amount.
            Dictionary<string, long> dictionary = new Dictionary<string, long>();

            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                if (server.ServerName == Server_Name)
                {
                    foreach (SiteAttacksDetailedSummary site in server.SitesSummaries)
                    {
                        foreach (CategoryAttacksDetailedSummary cat in site.AttacksCategories)
                        {
                            // For example, three records from one address and one record from
                            // another give counts of 3 and 1.
                            for (int i = 0; i < cat.Attacks.Count; i++)
                            {
                                // A null ClientIPAddress would make this dictionary lookup throw
                                // ArgumentNullException.
                                if (dictionary.ContainsKey(cat.Attacks[i].ClientIPAddress))
                                {
                                    dictionary[cat.Attacks[i].ClientIPAddress] = dictionary[cat.Attacks[i].ClientIPAddress] + 1;
                                }
                                else
                                {
                                    dictionary[cat.Attacks[i].ClientIPAddress] = 1;
                                }
                            }
                        }
                    }
                }
            }

            // The address is stored in the CategoryName field of the AttacksL struct, so readers
            // of SourceAttackerPerServer must treat that field as an address.
            AttacksL AttacksListVar;
            foreach (KeyValuePair<string, long> item in dictionary)
            {
                AttacksListVar.CategoryName = item.Key;
                AttacksListVar.Amount = (int)item.Value;
                // Appends without clearing, so repeated calls accumulate rows in
                // SourceAttackerPerServer.
                SourceAttackerPerServer.Add(AttacksListVar);
            }
            // Sorts the whole list by count, highest first.
            SourceAttackerPerServer.Sort((x, y) => y.Amount.CompareTo(x.Amount));
        }

        #endregion

        #region Create Content For Every DIV
        //*********************| Create Content For Every DIV |*********************//

        #region Table Of Contents
        private string GenerateTableContent(string Reporttype)
        {
            // Builds the table-of-contents block, whose links point at anchor names such as
            // executiveSum, appLevelSum and appLevelOverview. GenerateMostAttackedServersTable and
            // GenerateOverview emit those anchors.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #EFEFEF; width: 650px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\">Table of Contents</div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none;\">");
            sb.AppendLine("<tr><td colspan=\"2\" style=\"padding: 5px; background-color: #eff6fe; border-bottom: solid 5px #FFFFFF;\">");
            sb.AppendLine("<ul style=\"list-style-image: url(lstArrow.gif); padding-left: 15px; margin: 0px;\">");
            sb.AppendLine("\t<li><a href=\"#executiveSum\">Executive Summary</a></li>");
            sb.AppendLine("<li>");
            sb.AppendLine("\t<a href=\"#appLevelSum\">Application Level Attacks Summary</a>");
            sb.AppendLine("<ul style=\"list-style-image: url(lstCircle.gif); padding-left: 15px;\">");
            sb.AppendLine("<li><a href=\"#appLevelOverview\">Overview</a></li>");
            sb.AppendLine("<li><a href=\"#appLevelServerview\">Server View</a></li>");
            sb.AppendLine("<li><a href=\"#appLevelSiteview\">Website View</li>");
            sb.AppendLine("</ul>");
            sb.AppendLine("</li>");
            // The comparison is exact and case-sensitive. "Full" adds Events Listing with Summary
            // and Detailed, "Technical" adds it with Summary only, and any other value leaves
            // Events Listing out entirely.
            if (Reporttype == "Full" || Reporttype == "Technical")
            {
                sb.AppendLine("<li>");
                sb.AppendLine("<a href=\"#eventsListing\">Events Listing</a>");
                sb.AppendLine("<ul style=\"list-style-image: url(lstCircle.gif); padding-left: 15px;\">");
                sb.AppendLine("<li><a href=\"#elSummary\">Summary</a></li>");
                if (Reporttype == "Full")
                {
                    sb.AppendLine("<li><a href=\"#elDetailed\">Detailed</a></li>");
                }
                sb.AppendLine("</ul>");
                sb.AppendLine("</li>");
            }
            // The Glossary entry is written for every report type.
            sb.AppendLine("<li><a href=\"#glossary\">Glossary</a></li>");
            sb.AppendLine("</ul>");
            sb.AppendLine("</td>");
            sb.AppendLine("</tr>");
            sb.AppendLine("</table>");
            sb.AppendLine("</td>");
            sb.AppendLine("</tr>");
            sb.AppendLine("</table>");
            return sb.ToString();
        }
        #endregion //Table Of Contents

        #region Report Information
        private string ReportInfoTable(long FromDate, long ToDate)
        {
            // Builds the report information block: one numbered row per server followed by the
            // data collection date range.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"padding-left: background-color: #EFEFEF; width: 650px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\">Report Information</div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none;\">");
            sb.AppendLine("<tr><td colspan=\"2\" style=\"padding: 5px; background-color: #f6eee1; border-bottom: solid 5px #FFFFFF;\"><p>This is a summary of the Application Level Attacks ");
            sb.AppendLine("on:</p></td></tr>");
            // Numbering starts at 1 and follows the current order of mServersSummariesList. That
            // order is by Amount only if a sorting generator ran before this method.
            int i = 1;
            foreach (ServerAttacksDetailedSummary serverISS in mServersSummariesList)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine(string.Format("<td style=\"width: 50%; padding: 5px; border-bottom: solid 5px #FFFFFF;\"><b>Server #{0}</b></td>", i));
                // A server with no name is shown as Unknown instead of an empty cell.
                if (serverISS.ServerName != null)
                {
                    sb.AppendLine(string.Format("<td style=\"width: 50%; text-align: center; padding: 5px; border-bottom: solid 5px #FFFFFF;\">{0}&nbsp;</td>", WebUtility.HtmlEncode(serverISS.ServerName)));
                }
                else
                {
                    sb.AppendLine("<td style=\"width: 50%; text-align: center; padding: 5px; border-bottom: solid 5px #FFFFFF;\">Unknown</td>");
                }
                sb.AppendLine("</tr>");
                i++;
            }
            // Dates are written day first with no zero padding. For example, the fifth of March
            // 2021 becomes 5/3/2021.
            DateTime dt = Utility.DateTimeFromLongTimeT_Long(FromDate);
            sb.AppendLine(string.Format("<tr><td colspan=\"2\" style=\"padding: 5px; background-color: #f6eee1; border-bottom: solid 5px #FFFFFF;\">Data was collected from <b>{0}/{1}/{2}</b> through <b>", dt.Day, dt.Month, dt.Year));
            dt = Utility.DateTimeFromLongTimeT_Long(ToDate);
            // Append is used instead of AppendLine, so the end date continues the same table cell
            // that the previous line opened.
            sb.Append(string.Format("{0}/{1}/{2}</b></b></td></tr>", dt.Day, dt.Month, dt.Year));
            sb.AppendLine("</table>");
            sb.AppendLine("<br/>");
            sb.AppendLine("</td>");
            sb.AppendLine("</tr>");
            sb.AppendLine("</table>");
            sb.AppendLine("<br/><br/>");
            return sb.ToString();
        }
        #endregion //Report Information

        #region Most Attacked Server
        //Top Summary
        private string GenerateMostAttackedServersTable()
        {
            // Builds the Executive Summary header, which shows the totalAttacks field, and a
            // two-column table of servers with their attack amounts.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("</div>");
            sb.AppendLine("<br><br>");
            sb.AppendLine("<div style=\"background-color: #e1e1e1;\">");
            sb.AppendLine("<div class=\"header1\"><a class=\"titleAnchor\" name=\"executiveSum\"><span class=\"h1\">Executive Summary</span></a></div>");
            sb.AppendLine(string.Format("<div class=\"header2\"><a class=\"titleAnchor\" name=\"executiveSum\"><span class=\"h2\">Total number of attacks:&nbsp;&nbsp;<font style=\"color: #000000\">{0}</font> Application Level Attacks</span></a></div>",
                                        totalAttacks));
            sb.AppendLine("<br/>");
            sb.AppendLine("</div>");
            sb.AppendLine("<div class=\"content2\">");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #E1E1E1; width: 650px;\">");
            sb.AppendLine("<tr><td style=\"border-bottom: solid 5px #FFFFFF; padding-left: 5px;\"></td></tr>");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\">Most attacked server(s)</span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>Server</b></td>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>No. of Attacks</b></td>");
            sb.AppendLine("</tr>");
            // This sort reorders the shared mServersSummariesList itself, so any later method that
            // iterates it sees servers by Amount, largest first.
            mServersSummariesList.Sort((x, y) => y.Amount.CompareTo(x.Amount));
            foreach (ServerAttacksDetailedSummary serverISS in mServersSummariesList)
            {
                sb.AppendLine("<tr>");
                // A null server name prints Unknown. Non-null names are HTML-encoded before
                // insertion.
                if (serverISS.ServerName != null)
                {
                    sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", WebUtility.HtmlEncode(serverISS.ServerName)));
                }
                else
                {
                    sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">Unknown</td>");
                }
                // Amount is written unencoded because it is a number, not free text.
                sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", serverISS.Amount));
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table>");
            sb.AppendLine("</td></tr></table>");
            return sb.ToString();
        }
        #endregion //Most Attacked Server

        #region Most Attacked Website
        private string GenerateMostAttackedWebsiteTable()
        {
            // Builds the most-attacked websites table from WebMostCommonAttackList, one row per
            // entry in list order.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #E1E1E1; width: 650px;\">");
            sb.AppendLine("<tr><td style=\"border-bottom: solid 5px #FFFFFF; padding-left: 5px;\"></td></tr>");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\">Most attacked Web site(s)</span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>Web site Name</b></td>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>No. of Attacks</b></td>");
            sb.AppendLine("</tr>");

            // The rows below come from WebMostCommonAttackList as it stands after this call.
            // MostCommonWebAttacks also appends to that list without clearing it.
            AllMostCommonWebAttacks();

            foreach (AttacksL item in WebMostCommonAttackList)
            {
                sb.AppendLine("<tr>");
                // The row's name comes from the CategoryName field of each AttacksL entry and is
                // HTML-encoded.
                sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", WebUtility.HtmlEncode(item.CategoryName)));
                sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", item.Amount));
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table></td></tr></table>");
            return sb.ToString();
        }
        #endregion //Most Attacked Website

        #region Most Common Attacks
        private string GenerateMostCommonAttacksTable()
        {
            // Builds the most common attack types table from ServerMostCommonAttackList and closes
            // the surrounding div with trailing breaks.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #E1E1E1; width: 650px;\">");
            sb.AppendLine("<tr><td style=\"border-bottom: solid 5px #FFFFFF; padding-left: 5px;\"></td></tr>");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\">Most common Attack Type(s)</span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>Attack Name</b></td>");
            sb.AppendLine("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px; background-color: #f6eee1;\"><b>No. of Attacks</b></td>");
            sb.AppendLine("</tr>");
            // Clears the shared list before MostCommonAttackTypeList refills it, so rows from an
            // earlier call do not repeat.
            ServerMostCommonAttackList.Clear();
            MostCommonAttackTypeList();
            // The list is left filled after this method returns. GenerateOverview reads it for its
            // By Attack Type table and clears it afterwards, so this method must run before
            // GenerateOverview.
            foreach (AttacksL item in ServerMostCommonAttackList)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", WebUtility.HtmlEncode(item.CategoryName)));
                sb.AppendLine(string.Format("<td style=\"width: 50%; border-bottom: solid 5px #FFFFFF; padding: 5px;\">{0}&nbsp;</td>", item.Amount));
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("</table>");
            sb.AppendLine("</td></tr></table>");
            sb.AppendLine("<br/><br/></div>");
            return sb.ToString();
        }
        #endregion //Most Common Attacks

        #region Application Level Attacks
        private string GenerateOverview()
        {
            // Builds the Overview section, which has three tables (by server, by attack type and
            // by attack source). Each table has a count column, a percentage of totalAttacks and a
            // chart image beside it.
            StringBuilder sb = new StringBuilder();
            float percent = 0;
            sb.AppendLine("<div style=\"background-color: #efefef;\">");
            sb.AppendLine("<div class=\"header1\"><a class=\"titleAnchor\" name=\"appLevelSum\"><span class=\"h1\">Application Level Attack Summary</span></a></div>");
            sb.AppendLine("<div class=\"header2\"><a class=\"titleAnchor\" name=\"appLevelOverview\"><span class=\"h2\">Overview</span></a></div>");
            sb.AppendLine("<br />");
            sb.AppendLine("</div>");
            sb.AppendLine("<div class=\"content1\">");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Server:</a></span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
            sb.AppendLine("</tr>");
            // Sorts the shared server list in place again, largest Amount first, so the table rows
            // follow that order whatever the earlier callers did.
            mServersSummariesList.Sort((x, y) => y.Amount.CompareTo(x.Amount));
            foreach (ServerAttacksDetailedSummary serverISS in mServersSummariesList)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine("<a href=#dbdada></a>");
                if (serverISS.ServerName != null)
                {
                    sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; \">{0}&nbsp;</td>", WebUtility.HtmlEncode(serverISS.ServerName)));
                }
                else
                {
                    sb.AppendLine("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; \">Unknown</td>");
                }
                sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;\">{0}&nbsp;</td>", serverISS.Amount));
                sb.AppendLine("<a href=500></a>");
                // Resets percent for each row so that, if the division below throws, the row
                // prints 0.00% instead of the previous row's value.
                percent = 0;
                // A zero amount skips the division and prints a plain 0%.
                if (serverISS.Amount != 0)
                {
                    try
                    {
                        // The division is done in float. For example, 37 attacks out of a total of
                        // 200 gives 18.5, printed as 18.50 with N2. A zero totalAttacks gives an
                        // infinite value, not an exception.
                        percent = (((float)serverISS.Amount / totalAttacks) * 100);
                    }
                    catch (Exception exc)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Get server amount percent failed. for {0} server, value {1}",serverISS.ServerName, serverISS.Amount), exc);
                    }
                    // N2 formats with two decimals and group separators from the current culture.
                    sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">{0}%</td>", percent.ToString("N2")));
                }
                else
                {
                    sb.AppendLine("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">0%</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
            sb.AppendLine(string.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;\"><b>{0}&nbsp;</b></td>", totalAttacks));
            // The footer prints a fixed 100% rather than the sum of the row percentages.
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
            sb.AppendLine("</tr></table><br/></td>");

            // The chart is drawn only when there are attacks. Any exception is logged and
            // swallowed, so report generation continues without a new image.
            if (totalAttacks != 0)
            {
                try
                {
                    CreateServerImg();
                }
                catch (Exception exc)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error, "Create server image failed", exc);
                }
            }
            // The img tag is written whether or not the chart call ran or succeeded, using
            // imagesDirPath as it stands after that call.
            sb.AppendLine(string.Format("<td style=\"vertical-align: top; padding-top: 6px;\"><br/><br/><img src=\"{0}\"  width=\"530\" height = \"150\" \"/></td>", imagesDirPath));
            sb.AppendLine("</tr></table>");
            sb.AppendLine("<br/>");

            //By Attack Type
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Attack Type:</a></span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
            sb.AppendLine("</tr>");

            // Reads ServerMostCommonAttackList without refilling it, relying on
            // GenerateMostCommonAttacksTable having filled it earlier.
            foreach (AttacksL attack in ServerMostCommonAttackList)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine("<a href=#dbdada></a>");
                sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; \">{0}&nbsp;</td>", WebUtility.HtmlEncode(attack.CategoryName)));
                sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;\">{0}&nbsp;</td>", attack.Amount));
                sb.AppendLine("<a href=500></a>");
                percent = 0;
                if (attack.Amount != 0)
                {
                    try
                    {
                        // Same float percentage as the server table: the attack type's Amount
                        // divided by totalAttacks, times 100.
                        percent = (((float)attack.Amount / totalAttacks) * 100);
                    }
                    catch (Exception exc)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Get most attack amount percent failed. from {0} attack, value: {1}",attack.CategoryName, attack.Amount), exc);
                    }
                    sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">{0}%</td>", percent.ToString("N2")));
                }
                else
                {
                    sb.AppendLine("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">0%</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
            sb.AppendLine(string.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;\"><b>{0}</b></td>", totalAttacks));
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
            sb.AppendLine("</tr></table><br/></td>");
            if (totalAttacks != 0)
            {
                try
                {
                    // Runs while ServerMostCommonAttackList is still filled, because the clear
                    // follows the chart call.
                    CreateAttackImg();
                }
                catch (Exception exc)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error, "create Attack image pie failed", exc);
                }
            }
            // Empties the list after its table and chart are done, so a later
            // GenerateMostCommonAttacksTable starts from an empty list.
            ServerMostCommonAttackList.Clear();
            sb.AppendLine(string.Format("<td style=\"vertical-align: top; padding-top: 6px;\"><br/><br/><img src=\"{0}\" width=\"530\" height = \"150\" /></td>", imagesDirPath));
            sb.AppendLine("</tr></table>");
            sb.AppendLine("<br/>");

            //By Attack Source
            sb.AppendLine("</tr> <td>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"padding: 5px;\">");
            sb.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Attack Source:</a></span></div>");
            sb.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
            sb.AppendLine("</tr>");
            // Clears MostAttackedSource and then refills it through MostAttackedSourceList, so
            // this table shows only this call's data.
            MostAttackedSource.Clear();
            MostAttackedSourceList();
            foreach (SourceAttackL attack in MostAttackedSource)
            {
                sb.AppendLine("<tr>");
                sb.AppendLine("<a href=#dbdada></a>");
                // The address is converted with Convert.ToString and then HTML-encoded before
                // insertion.
                sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; \">{0}</td>", WebUtility.HtmlEncode(Convert.ToString(attack.AttackerIp))));
                sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;\">{0}</td>", attack.Amount));
                sb.AppendLine("<a href=500></a>");
                percent = 0;
                if (attack.Amount != 0)
                {
                    try
                    {
                        // Both operands are cast to float, so 15 attacks out of 60 gives 25,
                        // printed as 25.00.
                        percent = (((float)attack.Amount / (float)totalAttacks) * 100);
                    }
                    catch (Exception exc)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Create most attacked source percent failed. for {0} client, value: {1}",attack.AttackerIp, attack.Amount), exc);
                    }
                    sb.AppendLine(string.Format("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">{0}%</td>", percent.ToString("N2")));
                }
                else
                {
                    sb.AppendLine("<td style=\"padding: 5px; border-bottom: solid 5px #FFFFFF;\">0%</td>");
                }
                sb.AppendLine("</tr>");
            }
            sb.AppendLine("<tr>");
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
            sb.AppendLine(string.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;\"><b>{0}</b></td>", totalAttacks));
            sb.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
            sb.AppendLine("</tr></table><br/></td>");
            if (totalAttacks != 0)
            {
                try
                {
                    // Runs before MostAttackedSource is cleared, so the list is still filled
                    // during the chart call.
                    CreateByAttackSourceImg();
                }
                catch (Exception exc)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error, "Create By attack source image failed", exc);
                }
            }
            // Clears the source list after its chart call, leaving it empty for the next user.
            MostAttackedSource.Clear();
            sb.AppendLine(string.Format("<td style=\"vertical-align: top; padding-top: 6px;\"><br/><br/><img src=\"{0}\" width=\"530\" height = \"150\" /></td>", imagesDirPath));
            sb.AppendLine("</tr></table>");
            sb.AppendLine("<br/>");
            // The returned string ends after the third table and its chart cell.
            return sb.ToString();
        }
        #endregion //Application Level Attacks
        #endregion
    }
}
