/*
 * Builds three HTML fragments of the report as strings: a per-server view, a per-site view and an
 * events listing, each walking mServersSummariesList server by server and site by site. For each
 * server, ServerView writes three tables, by website, by attack type and by attack source, and
 * each table sits next to a pie chart. WebsiteView writes one table of attack categories for each
 * site, and StartEventList writes up to NumberOfEvents event rows for each site. The attack-type,
 * attack-source and event lists are shared members, and each is cleared and then refilled by a
 * helper just before it is read. The chart helpers are called before the img tag that points at
 * imagesDirPath is written. Free text passes through EncodeHtmlValue before it enters the markup,
 * while counts are written as they are.
 */
#region Using

using System;
using System.Text;
using System.Linq;
using System.Net;

using Bravinia.Logger;

using DotDcmLib;

using DotDcmDal;
using DotDcmBusinessObjects;

using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Text;

using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;

#endregion

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// creates the server view report with child data 
        /// </summary>        
        private string ServerView()
        {
            // Accumulates the whole server view; the caller receives it as one string, with each
            // fragment on its own line because every fragment goes through AppendLine.
            StringBuilder TempString = new StringBuilder();

            // Holds the percentage currently being printed, in the range 0 to 100 for normal
            // counts. It is shared by the three tables of every server and is overwritten by each
            // division before it is formatted.
            float deviceIterations1 = 0;

            //creates the titel and the invisible anchor
            TempString.AppendLine("<br/><br/>");
            TempString.AppendLine("<div style=\"background-color: #e1e1e1;\">");
            // The anchor name appLevelServerview is a named link target, so other parts of the
            // report can link here with #appLevelServerview.
            TempString.AppendLine("<div class=\"header1\"><a class=\"titleAnchor\" name=\"appLevelServerview\"><span class=\"h1\">Server View</span></a></div>");
            TempString.AppendLine("</div>");

            //for each server in the server summery list
            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                TempString.AppendLine("<div  style=\"background-color: #E1E1E1;\">");

                // A null server name is given an explicit "Unknown" branch because EncodeHtmlValue
                // returns null for null, and string.Format would then print an empty name.
                if (server.ServerName != null)
                {
                    TempString.AppendLine(string.Format(@"<div class=""header2""><span class=""h2"">Server : {0}</span></div><br/>", EncodeHtmlValue(server.ServerName)));
                }
                else
                {
                    TempString.AppendLine(@"<div class=""header2""><span class=""h2"">Server : Unknown</span></div><br/>");
                }

                TempString.AppendLine("</div>");
                TempString.AppendLine("<div class=\"content2\">");
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"padding: 5px;\">");
                TempString.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Website:</a></span></div>");
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
                //creates the table columns title and set there parameters
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
                TempString.AppendLine("</tr>");

                //sort all sites in current server by amount (from greater to less)
                server.SitesSummaries.Sort(delegate(SiteAttacksDetailedSummary p1, SiteAttacksDetailedSummary p2)
                {
                    // Compares p2 to p1 rather than p1 to p2, so the sort is descending: sites
                    // with 40, 7 and 15 attacks come out as 40, 15, 7. List.Sort reorders
                    // server.SitesSummaries in place, so any later loop over the same list, such
                    // as those in WebsiteView and StartEventList, sees this order when ServerView
                    // runs first.
                    return p2.AttacksAmount.CompareTo(p1.AttacksAmount);
                });

                //for each site in current server:
                //creates the report and calculte held many % have the site from the server
                foreach (SiteAttacksDetailedSummary siteAttack in server.SitesSummaries)
                {
                    TempString.AppendLine("<tr>");
                    TempString.AppendLine("<a href=#dbdada></a>");
                    // Site names are HTML-encoded because they come from the data and could
                    // contain characters such as < or &. The attack count in the next cell is a
                    // number and is written without encoding.
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; "">{0}</td>", EncodeHtmlValue(siteAttack.SiteName)));
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;"">{0}</td>", siteAttack.AttacksAmount));
                    TempString.AppendLine("<a href=490></a>");

                    // Reset for each site row, so that if the division below throws, the cell
                    // shows 0.00 rather than the previous site's value.
                    deviceIterations1 = 0;

                    // A site with zero attacks takes the else branch and prints a literal 0%,
                    // without dividing.
                    if (siteAttack.AttacksAmount != 0)
                    {
                        //creates the amount precent column value
                        try
                        {
                            // The site's share of the server total is computed in float. Example:
                            // 25 site attacks out of a server Amount of 200 gives 25 / 200 * 100 =
                            // 12.5.
                            deviceIterations1 = ((float)siteAttack.AttacksAmount / (float)server.Amount) * 100;

                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Create site attack amount percent failed. site name: {0}, value: {1}", siteAttack.SiteName, siteAttack.AttacksAmount), ex);
                        }
                        // The "N2" format prints two decimals with group separators in the current
                        // culture, so 12.5 becomes 12.50 and 1234.5 becomes 1,234.50 under an
                        // English culture.
                        TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">{0}%</td>", deviceIterations1.ToString("N2")));
                    }

                    else
                    {
                        //prints 0 precent when sitesAttack amount is 0 (to avoid dividing by 0)
                        TempString.AppendLine(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">0%</td>");
                    }
                    TempString.AppendLine("</tr>");

                }

                //creats the total values in the table                
                TempString.AppendLine("<tr>");
                // The Total row repeats server.Amount, not a sum of the rows above. The
                // distribution cell is fixed text reading 100% and is not computed.
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
                TempString.AppendLine(string.Format(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;""><b>{0}</b></td>", server.Amount));
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
                TempString.AppendLine("</tr>");
                TempString.AppendLine("</table>");
                TempString.AppendLine("<br/>");
                TempString.AppendLine("</td>");

                // The chart is only requested when the server has attacks. When Amount is zero no
                // chart call is made, but the img tag below is still written.
                if (server.Amount != 0)
                {
                    // A chart failure is logged and swallowed, so a single broken image never
                    // stops the rest of the report from being generated.
                    try
                    {
                        //creates the pie chart image for the websites section in each server                        
                        CreateWebSitesPie(server.ServerName);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, "Create websites Pie image failed", ex);
                    }
                }

                // Every chart cell in this file uses the same imagesDirPath as its src. The chart
                // helper called just before this line therefore decides which image that path
                // shows at this point.
                TempString.AppendLine(string.Format(@"<td style=""vertical-align: top; padding-top: 6px;""><br/><br/><img src=""{0}""  /></td>", imagesDirPath));
                TempString.AppendLine("</tr></table>");
                TempString.AppendLine("<br/>");

                //creates the table titles 
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
                // This second table lists the server's attack categories. Its rows come from
                // WebMostCommonAttackList rather than from the summary objects.
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"padding: 5px;\">");
                TempString.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Attack Type:</a></span></div>");
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
                TempString.AppendLine("</tr>");

                //clear the web most common attacks list
                WebMostCommonAttackList.Clear();

                //update the list 
                MostCommonWebAttacks(server.ServerID);

                //for each attack category in current server:
                foreach (AttacksL attack in WebMostCommonAttackList)
                {
                    // WebMostCommonAttackList was cleared and then refilled by
                    // MostCommonWebAttacks for this server's ServerID just above. The order of
                    // those two calls keeps one server's categories from appearing under the next
                    // server.
                    TempString.AppendLine("<tr>");
                    TempString.AppendLine("<a href=#dbdada></a>");
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; "">{0}</td>", EncodeHtmlValue(attack.CategoryName)));
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;"">{0}</td>", attack.Amount));
                    TempString.AppendLine("<a href=500></a>");

                    //update the attack names and amount per attacker
                    if (attack.Amount != 0)
                    {
                        try
                        {
                            // The percentages here are also taken against server.Amount, the
                            // server's total attack count. Example: a category with 30 attacks on
                            // a server with Amount 120 prints 25.00%.
                            deviceIterations1 = ((float)attack.Amount / (float)server.Amount) * 100;

                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Create attack category failed. attack category: {0}, value: {1}", attack.CategoryName, attack.Amount), ex);
                        }
                        // Same N2 formatting as the website table, so the values from both tables
                        // line up with two decimals.
                        TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">{0}%</td>", deviceIterations1.ToString("N2")));
                    }

                    else
                    {
                        TempString.AppendLine(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">0%</td>");
                    }
                    TempString.AppendLine("</tr>");
                }

                //creats the total values in the table
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
                // The Total count is the same server.Amount as in the website table, so the two
                // tables report one shared total.
                TempString.AppendLine(string.Format(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;""><b>{0}</b></td>", server.Amount));
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
                TempString.AppendLine("</tr></table><br/></td>");

                //creates a pie chart describing attack type in the server                
                if (server.Amount != 0)
                {
                    try
                    {
                        // The attack-type pie is keyed by server name here, while the list above
                        // was filled by server ID. Both identify the same server entry.
                        CreateWebSiteCommonAttackPie(server.ServerName);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, "Create website common attack pie failed", ex);
                    }
                }

                // Written whether or not a chart was requested above, following the same pattern
                // as the website table.
                TempString.AppendLine(string.Format(@"<td style=""vertical-align: top; padding-top: 6px;""><br/><br/><img src=""{0}""  /></td>", imagesDirPath));
                TempString.AppendLine("</tr></table>");
                TempString.AppendLine("<br/>");

                // Starts the third section, which breaks down the server's attacks by source.
                TempString.AppendLine("</tr> <td>");
                //creates tables
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"padding: 5px;\">");
                // This third table lists attack sources. SourceAttackerPerServer is cleared and
                // then refilled by AttackSourcePerServerList, using the server name, just before
                // the loop reads it.
                TempString.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Attack Source:</a></span></div>");
                TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");

                //creates the table entry title 
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
                TempString.AppendLine("</tr>");

                //clear the source attached per server list
                SourceAttackerPerServer.Clear();

                //update the list
                AttackSourcePerServerList(server.ServerName);

                //for each source attach in current server:
                foreach (AttacksL attackerSource in SourceAttackerPerServer)
                {
                    // Each source row reuses the AttacksL shape. CategoryName holds the source
                    // label and Amount holds its attack count.
                    TempString.AppendLine("<tr>");
                    TempString.AppendLine("<a href=#dbdada></a>");
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; "">{0}</td>", EncodeHtmlValue(attackerSource.CategoryName)));
                    TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF; "">{0}</td>", attackerSource.Amount));
                    TempString.AppendLine("<a href=500></a>");

                    //update the attack names and amount per attacker
                    if (attackerSource.Amount != 0)
                    {
                        try
                        {
                            // The share is again taken against server.Amount. Example: 9 attacks
                            // from one source out of 36 gives 25.00%.
                            deviceIterations1 = ((float)attackerSource.Amount / (float)server.Amount) * 100;
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Create source attack amount failed. source name: {0}, value: {1}", attackerSource.CategoryName, attackerSource.Amount), ex);

                        }
                        TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">{0}%</td>", deviceIterations1.ToString("N2")));
                    }
                    else
                    {
                        TempString.AppendLine(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">0%</td>");
                    }
                    TempString.AppendLine("</tr>");
                }
                //creats the total values in the table
                TempString.AppendLine("<tr>");
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF;\"><b>Total</td>");
                // The source table's Total also repeats server.Amount, so all three tables of a
                // server show the same total.
                TempString.AppendLine(string.Format(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left;""><b>{0}</b></td>", server.Amount));
                TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF;\" colspan=\"2\">100%</td>");
                TempString.AppendLine("</tr></table><br/></td>");

                //creates a pie chart describing attack source in the server
                if (server.Amount != 0)
                {
                    try
                    {
                        // Produces the source-attacker pie for this server. A failure is logged
                        // and the report continues.
                        CreateServerSourceAttackerPie(server.ServerName);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error, "Create server source attacker pie failed.", ex);
                    }
                }

                TempString.AppendLine(string.Format(@"<td style=""vertical-align: top; padding-top: 6px;""><br/><br/><img src=""{0}""  /></td>", imagesDirPath));
                TempString.AppendLine("</tr></table>");
                TempString.AppendLine("<br/>");
                // Closes the content block opened for this server, so each server's three tables
                // form one block.
                TempString.AppendLine("</div>");
            }

            // The fragment holds one block per entry in mServersSummariesList. An empty list
            // yields only the view title.
            return TempString.ToString();
        }

        /// <summary>
        /// creates the site view report
        /// </summary>
        /// <returns>the site report page</returns>
        private string WebsiteView()
        {
            // Accumulates the per-site view. It walks the same server and site summaries as
            // ServerView but writes one section per site.
            StringBuilder TempString = new StringBuilder();

            // Carries the percentage for the current category row. It is not reset between rows,
            // so each row's value comes from its own division.
            float deviceIterations1 = 0;

            //creates the titel and the invisible anchor
            TempString.AppendLine("<div style=\"background-color: #efefef;\">");
            // The appLevelSiteview anchor is the link target for this section.
            TempString.AppendLine("<div class=\"header1\"><a class=\"titleAnchor\" name=\"appLevelSiteview\"><span class=\"h1\">Web Site View</span></a></div>");
            TempString.AppendLine("</div>");

            //for each server in the server summery list
            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                //for each site in the site list of the current server
                foreach (SiteAttacksDetailedSummary site in server.SitesSummaries)
                {
                    // The nested loops emit the sites server by server, in the order the
                    // SitesSummaries lists hold at call time.
                    TempString.AppendLine("<div style=\"background-color: #efefef;\">");

                    //creates the site header with the server name
                    if (server.ServerName != null)
                    {
                        // Both names are encoded. A null server name takes the else branch so the
                        // header reads Unknown instead of leaving the name empty.
                        TempString.AppendLine(string.Format(@"<div class=""header2""><span class=""h2"">Site : {0} <i>(Server : {1})</i></span></div><br/>", EncodeHtmlValue(site.SiteName), EncodeHtmlValue(server.ServerName)));
                    }
                    else
                    {
                        TempString.AppendLine(string.Format(@"<div class=""header2""><span class=""h2"">Site : {0} <i>(Server : Unknown)</i></span></div><br/>", EncodeHtmlValue(site.SiteName)));
                    }

                    TempString.AppendLine("</div>");

                    //creats the tables sheme and titles
                    TempString.AppendLine("<div class=\"content1\">");
                    TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"width: 650px;\">");
                    TempString.AppendLine("<tr>");
                    TempString.AppendLine("<td style=\"padding: 5px;\">");
                    TempString.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\"><a class=\"titleAnchor\" name=\"executiveSum\" style=\"text-decoration: none;\">By Attack Type:</a></span></div>");
                    TempString.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 300px;\">");
                    TempString.AppendLine("<tr>");
                    TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">Item</td>");
                    TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 33%;\">No. of Attacks</td>");
                    TempString.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 33%;\" colspan=\"2\">distribution</td>");
                    TempString.AppendLine("</tr>");

                    //sort all attack categories in current site by amount (from greater to less)
                    site.AttacksCategories.Sort(delegate(CategoryAttacksDetailedSummary p1, CategoryAttacksDetailedSummary p2)
                    {
                        // Sorts the site's attack categories in descending order of Amount. The
                        // sort happens in place, so the site's AttacksCategories list keeps this
                        // order afterwards.
                        return p2.Amount.CompareTo(p1.Amount);
                    });

                    //for each attack category in current site:
                    foreach (CategoryAttacksDetailedSummary categorySummary in site.AttacksCategories)
                    {
                        TempString.AppendLine("<tr>");
                        TempString.AppendLine("<a href=#dbdada></a>");
                        // Category text is encoded because it comes from stored attack data.
                        TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; "">{0}</td>", EncodeHtmlValue(categorySummary.Category)));
                        TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;"">{0}</td>", categorySummary.Amount));
                        TempString.AppendLine("<a href=2821></a>");

                        //add new line to the report with the precent value
                        if (categorySummary.Amount != 0)
                        {
                            try
                            {
                                // Here the denominator is site.AttacksAmount, the site total, not
                                // the server total. Example: 6 attacks of one category on a site
                                // with 24 prints 25.00%.
                                deviceIterations1 = ((float)categorySummary.Amount / (float)site.AttacksAmount) * 100;
                            }
                            catch (System.Exception ex)
                            {
                                Helper.Instance.Log.Report(LogSeverity.Error, string.Format("Create site attack category failed. attack name: {0}, value: {1}", categorySummary.Category, categorySummary.Amount), ex);

                            }
                            TempString.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">{0}%</td>", deviceIterations1.ToString("N2")));
                        }

                        else
                        {
                            // A zero-count category prints 0% directly, without a division.
                            TempString.AppendLine(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF;"">0%</td>");
                        }

                        TempString.AppendLine("</tr>");
                    }
                    // Unlike the server tables, this table has no Total row. It closes right after
                    // the category rows.
                    TempString.AppendLine("</table>");

                    //creates a pie chart with all attack categories in the current site
                    if (site.AttacksAmount != 0)
                    {
                        try
                        {
                            // The site pie is requested with the server ID and the site name. It
                            // is skipped when the site has no attacks.
                            CreateSiteAttackImg(server.ServerID, site.SiteName);
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(LogSeverity.Error, "Create site attack pie image failed", ex);
                        }
                    }

                    TempString.AppendLine("<br/>");
                    TempString.AppendLine("</td>");
                    // The image cell points at imagesDirPath, which is the file the site chart
                    // helper was called to produce just before.
                    TempString.AppendLine(string.Format(@"<td style=""vertical-align: top; padding-top: 6px;""><br/><br/><img src=""{0}""  /></td>", imagesDirPath));
                    TempString.AppendLine("</tr>");
                    TempString.AppendLine("</table>");
                    TempString.AppendLine("<br/>");
                    TempString.AppendLine("</tr>");
                    TempString.AppendLine("</div>");
                }
            }
            // Closes the outer wrapper that was written before the server loop.
            TempString.AppendLine("</div>");

            // With no servers or no sites, only the title block is returned.
            return TempString.ToString();
        }

        /// <summary>
        /// Builds the events listing: a summary header per server, then one event table per site.
        /// Rows come from SiteAttacks, which CreateSortattackSiteList fills for each site.
        /// </summary>
        private string StartEventList()
        {
            //create string builder instance and needed params
            StringBuilder HtmlText = new StringBuilder();
            // Counts the rows written for the current site, so the loop can stop at
            // NumberOfEvents.
            int param = 0;
            // Holds the converted timestamp of the current event, from which the date and time
            // cells are formatted.
            DateTime timeformated;

            HtmlText.AppendLine("<div  style=\"background-color: #E1E1E1;\">");
            HtmlText.AppendLine("<div class=\"header1\">");
            HtmlText.AppendLine("<a class=\"titleAnchor\" name=\"eventsListing\"><span class=\"h1\">Events Listing</span></a></div> ");
            HtmlText.AppendLine("</div>");

            //for each server in the server summery list
            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                // Each server gets its own grey header block, with Unknown used when the server
                // name is null.
                HtmlText.AppendLine("<div  style=\"background-color: #E1E1E1;\">");

                if (server.ServerName != null)
                {
                    HtmlText.AppendLine(string.Format(@"<div class=""header2""><a class=""titleAnchor"" name=""elSummary""><span class=""h2"">Summary (Server : {0})</span></a></div><br/>", EncodeHtmlValue(server.ServerName)));
                }
                else
                {
                    HtmlText.AppendLine(@"<div class=""header2""><a class=""titleAnchor"" name=""elSummary""><span class=""h2"">Summary (Server : Unknown)</span></a></div><br/>");
                }

                HtmlText.AppendLine("</div>");

                //for each site is server current list
                foreach (SiteAttacksDetailedSummary site in server.SitesSummaries)
                {
                    //set the events table position
                    HtmlText.AppendLine("<div class=\"content2\">");
                    HtmlText.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #e1e1e1; width: 650px;\">");
                    HtmlText.AppendLine("<tr>");
                    HtmlText.AppendLine("<td style=\"padding: 5px;\">");
                    // The site name in the section title is encoded like every other piece of text
                    // in the data.
                    HtmlText.AppendLine(string.Format(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;"">Site: {0}</span></div>", EncodeHtmlValue(site.SiteName)));
                    HtmlText.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%\">");

                    //set the events table columns and titles
                    HtmlText.AppendLine("<tr>");
                    HtmlText.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 50%;\">Type</td>");
                    HtmlText.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 25%;\">Date</td>");
                    HtmlText.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: center; width: 25%;\">Time</td>");
                    HtmlText.AppendLine("</tr>");


                    //clear the site attack list
                    SiteAttacks.Clear();

                    //create sorted attack site list
                    CreateSortattackSiteList(site.SiteName);

                    // Reset per site, so the cap applies to each site separately rather than to
                    // the whole server.
                    param = 0;
                    //for each event in current SiteAttacks
                    for (int siteAttacksIndex = 0; siteAttacksIndex < SiteAttacks.Count; siteAttacksIndex++)
                    {
                        // Incremented before the row is written, so the check below runs after the
                        // row is emitted. Example: with NumberOfEvents at 10 and 25 events in
                        // SiteAttacks, exactly 10 rows are written.
                        param++;

                        //create time of the event
                        timeformated = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(SiteAttacks[siteAttacksIndex].Date);

                        //create event of a new row in the event table with event time and event name
                        HtmlText.AppendLine("<tr>");
                        // SiteAttacks was cleared and then refilled by CreateSortattackSiteList
                        // for this site name just before the loop. The index therefore runs only
                        // over this site's events.
                        HtmlText.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: left; "">{0}</td>", EncodeHtmlValue(SiteAttacks[siteAttacksIndex].Category)));
                        // The date is written as day/month/year from the integer parts, so there
                        // is no zero padding and no culture formatting.
                        HtmlText.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; border-right: solid 5px #FFFFFF;"">{0}/{1}/{2}</td>", timeformated.Day, timeformated.Month, timeformated.Year));
                        // TimeOfDay is a TimeSpan, so it prints as hours:minutes:seconds. A
                        // fractional part is appended when the timestamp has one.
                        HtmlText.AppendLine(string.Format(@"<td style=""padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left;"">{0}</td>", timeformated.TimeOfDay));
                        HtmlText.AppendLine("</tr>");

                        // Equality is tested rather than greater-or-equal. Since param starts at 1
                        // after the first row, a NumberOfEvents of zero or below never matches and
                        // every event of the site is listed.
                        if (param == NumberOfEvents)
                        {
                            param = 0;
                            break;
                        }
                    }

                    HtmlText.AppendLine("</table>");
                    HtmlText.AppendLine("<br/>");
                    HtmlText.AppendLine("<br/>");
                    HtmlText.AppendLine("</td>");
                    HtmlText.AppendLine("</tr>");
                    HtmlText.AppendLine("</table><br/>");
                    HtmlText.AppendLine("</div>");
                }
            }
            // Returns every server's headers and site tables as one string. A site with no events
            // still gets an empty table with its column titles.
            return HtmlText.ToString();
        }

        /// <summary>
        /// html-encodes a value for output as text in the report
        /// </summary>
        private static string EncodeHtmlValue(object value)
        {
            // Returns null for null input, which string.Format then renders as nothing. Anything
            // else is turned into text with ToString and HTML-encoded, so a character such as < or
            // & is written as an entity.
            return value == null ? null : WebUtility.HtmlEncode(value.ToString());
        }
    }
}
