/*
 * Renders the detailed-view section of the HTML security report as one string. It walks every
 * server summary in mServersSummariesList and every site under each. For each site it empties the
 * shared SiteAttacks list, calls CreateSortattackSiteList with the site name, and then renders the
 * list's events, stopping once NumberOfEvents of them are written. Each event becomes a field
 * table, a block of HTTP headers, and a two-cell row that sets a line-wrapped hex dump of its text
 * data beside the matched text with highlight spans. Placeholder tokens let line breaks and
 * highlight markup survive HtmlEncode.
 */
using System;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmLib;
using Utility = DotDcmLib.Utility;


namespace dotDcmReporter
{
    /// <summary>
    /// A class that produces a security report in form of HTML page.
    /// </summary>
    public partial class HtmlReporter
    {
        #region Methods
         /// <summary>
        /// Generates the detailed view report portion.
        /// </summary>
        /// <returns>
        /// The produced detailed view report portion.
        /// </returns>
        private String Detail_View()
        {
            // One builder collects the whole section across all servers, sites and events, and its
            // text is returned at the end; nothing is written out before then.
            StringBuilder chronologicalView_HTML = new StringBuilder();

            // Generate the header of the chronological view report portion.
            chronologicalView_HTML.AppendLine("<div style=\"background-color: #efefef;\">");
            // The anchor named elDetailed makes this header a fragment target (#elDetailed) within
            // the page.
            chronologicalView_HTML.AppendLine("<div class=\"header1\"><a class=\"titleAnchor\" name=\"elDetailed\"><span class=\"h1\">Detailed View</span></a></div>");
            chronologicalView_HTML.AppendLine("</div>");

            // These working variables live outside the loops and are reset where each site or
            // event starts: i counts the events written for the current site, while _hexDump, c
            // and the two loop counters serve the hex-dump layout of the current event.
            int i = 0;
            String _hexDump;
            int outerLoopCounter = 0;
            int innerLoopCounter = 0;
            char c;
            String matchedString;



            // Servers are walked in list order, and within each server its sites in the order
            // SitesSummaries yields them, so every site gets its own header and event block even
            // when several share a server.
            foreach (ServerAttacksDetailedSummary serverSummmary in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary siteSummary in serverSummmary.SitesSummaries)
                {
                    chronologicalView_HTML.AppendLine("<div style=\"background-color: #efefef;\">");

                    // A null ServerName is shown as the literal Unknown; an empty but non-null
                    // name passes through and leaves the label blank.
                    if (serverSummmary.ServerName != null)
                    {
                        chronologicalView_HTML.AppendLine(String.Format("<div class=\"header2\"><span class=\"h2\">Server: {0} <i>(Site : {1})</i></span></div><br/>", serverSummmary.ServerName, siteSummary.SiteName));
                    }
                    else
                    {
                        chronologicalView_HTML.AppendLine(String.Format("<div class=\"header2\"><span class=\"h2\">Server: Unknown <i>(Site : {0})</i></span></div><br/>", siteSummary.SiteName));
                    }

                    chronologicalView_HTML.AppendLine("</div>");

                    // The wrapper opened here (div, table, row, cell) stays open for all of this
                    // site's events and is closed after the event loop.
                    chronologicalView_HTML.AppendLine("<div class=\"content1\">");
                    chronologicalView_HTML.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #efefef; width: 650px;\">");
                    chronologicalView_HTML.AppendLine("<tr>");
                    chronologicalView_HTML.AppendLine("<td style=\"padding: 5px;\">");
                    chronologicalView_HTML.AppendLine("<div class=\"secTitle\"><span class=\"h3\" style=\"padding: none;\">Event Details</span></div>");

                    // SiteAttacks is shared across sites, so it is emptied before
                    // CreateSortattackSiteList is called with this site's name; the loop below
                    // then renders whatever that call left in the list.
                    SiteAttacks.Clear();

                    CreateSortattackSiteList(siteSummary.SiteName);

                    // Reset for each site so that the NumberOfEvents cap applies to every site
                    // separately rather than to the whole report.
                    i = 0;

                    // Generate the chronological view report portion.
                    foreach (AttackEvent eve in SiteAttacks)
                    {
                        // i is raised before the event is rendered, so at the check after the
                        // block it equals the number of events written for this site, this one
                        // included.
                        i++;
                        chronologicalView_HTML.AppendLine("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" style=\"background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%\">");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Date</td>");
                        // The same conversion of eve.Date runs three times, once per part, and the
                        // parts are joined as day/month/year with no zero padding, so the fifth
                        // day of the third month shows as 5/3/ followed by the year.
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}/{1}/{2}&nbsp;</td>", Utility.DateTimeLocalFromLongTimeT_Long(eve.Date).Day, Utility.DateTimeLocalFromLongTimeT_Long(eve.Date).Month, Utility.DateTimeLocalFromLongTimeT_Long(eve.Date).Year));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Time</td>");
                        // TimeOfDay is a TimeSpan, so its default text is hours:minutes:seconds,
                        // with a fraction appended only when the value has sub-second parts.
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}</td>", Utility.DateTimeLocalFromLongTimeT_Long(eve.Date).TimeOfDay));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Rule Category</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0} \\ {1}&nbsp;</td>", HtmlEncode(eve.Category), HtmlEncode(eve.SubCategory)));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Severity</td>");

                        // A negative severity is shown as Not Available; zero and above print as
                        // the number.
                        if (eve.Severity < 0)
                        {
                            chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Not Available</td>");
                        }
                        else
                        {
                            chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", eve.Severity));
                        }
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">More Info</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", HtmlEncode(eve.MatchedPattern)));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Applied Policy</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", eve.Policy));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">IP Address</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", eve.ClientIPAddress));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Client Port</td>");

                        // A port of zero prints an empty cell holding just a non-breaking space
                        // instead of 0.
                        if (eve.ClientPort != 0)
                        {
                            chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", eve.ClientPort));
                        }
                        else
                        {
                            chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">&nbsp;</td>");
                        }

                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Destination URL</td>");
                        // The destination URL is passed through FixUrlDest rather than HtmlEncode
                        // before it is placed in the cell.
                        String destURL = eve.DestUrl;
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", FixUrlDest(destURL)));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Request Method</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", HtmlEncode(eve.RequestMethod.ToString())));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Site Profile</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #eff6fe; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", HtmlEncode(eve.DspName)));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("<tr>");
                        chronologicalView_HTML.AppendLine("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">Reference ID</td>");
                        chronologicalView_HTML.AppendLine(String.Format("<td style=\"background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; width: 50%;\">{0}&nbsp;</td>", eve.ReferenceId));
                        chronologicalView_HTML.AppendLine("</tr>");
                        chronologicalView_HTML.AppendLine("</table><br/>");

                        chronologicalView_HTML.AppendLine("<div style=\"width: 99%; background-color: #eff6fe; border: solid 5px #FFFFFF; padding: 5px;\">");
                        // Headers are encoded in three steps: CRLF pairs become a placeholder
                        // token, the text is HTML-encoded, and the token becomes <br>. Line breaks
                        // therefore render as breaks without the <br> itself being escaped. A lone
                        // CR or LF is not matched and stays as plain whitespace. The result is
                        // written back into eve.HttpHeaders, so the event keeps the encoded form
                        // after this method, and a null HttpHeaders throws here.
                        eve.HttpHeaders = eve.HttpHeaders.Replace("\r\n", "DDCMLINEBREAKER");
                        eve.HttpHeaders = HtmlEncode(eve.HttpHeaders);
                        eve.HttpHeaders = eve.HttpHeaders.Replace("DDCMLINEBREAKER", "<br>");
                        chronologicalView_HTML.AppendLine(String.Format("{0}&nbsp;", eve.HttpHeaders));
                        chronologicalView_HTML.AppendLine("</div><br/>");

                        // The hex dump and the matched text sit side by side as two cells of one
                        // table row.
                        chronologicalView_HTML.AppendLine("<Table><tr><td><div style=\"width: 49%; background-color: #eff6fe; border: solid 5px #FFFFFF; padding: 5px;\">");
                        // The dump is built from eve.TextData by StringToHexstring and is then
                        // wrapped into labelled lines inside a pre block, which keeps its spacing.
                        _hexDump = StringToHexstring(eve.TextData);
                        outerLoopCounter = 0;
                        innerLoopCounter = 0;
                        chronologicalView_HTML.AppendLine("<pre>");
                        // The first line's label is built from innerLoopCounter, which counts
                        // lines rather than loop depth; at 0 it reads 000 followed by a colon and
                        // a space.
                        chronologicalView_HTML.Append(String.Format("0{0}0: ", innerLoopCounter));

                        foreach (char cc in _hexDump)
                        {
                            c = cc;
                            if (outerLoopCounter == 47)
                            {
                                innerLoopCounter++;
                                chronologicalView_HTML.AppendLine("");
                                chronologicalView_HTML.Append(String.Format("0{0}0:", innerLoopCounter));
                                outerLoopCounter = -1;
                            }
                            chronologicalView_HTML.Append(String.Format("{0}", c));
                            outerLoopCounter++;
                        }
                        // GetMatchingString gets the match bounds and the event's raw text. The
                        // replacements below treat its result as text that may already contain
                        // <br> and yellow highlight spans.
                        matchedString = GetMatchingString(eve.MatchStart, eve.MatchEnd, eve.TextData);

                        // Only three markup forms are kept. <br>, the yellow opening span and
                        // </span> are swapped for placeholder tokens, everything is HTML-encoded,
                        // and then the tokens are turned back into the same markup. The restore
                        // steps must follow HtmlEncode, or the restored tags would be escaped as
                        // well. Any other angle brackets or ampersands end up escaped and show as
                        // characters.
                        matchedString = matchedString.Replace("<br>", "DDCMLINEBREAKER");
                        matchedString = matchedString.Replace("<span style=\"background-color: yellow;\">", "DDCMSTARTMARK");
                        matchedString = matchedString.Replace("</span>", "DDCMENDMARK");
                        matchedString = HtmlEncode(matchedString);
                        matchedString = matchedString.Replace("DDCMSTARTMARK", "<span style=\"background-color: yellow;\">");
                        matchedString = matchedString.Replace("DDCMENDMARK", "</span>");
                        matchedString = matchedString.Replace("DDCMLINEBREAKER", "<br>");

                        // The pre block and first cell of the hex dump close only now, after the
                        // matched text is prepared. That preparation writes nothing to the
                        // builder, so this order does not change the output.
                        chronologicalView_HTML.AppendLine("</pre>");
                        chronologicalView_HTML.AppendLine("</td></div>");

                        chronologicalView_HTML.AppendLine("<td><div style=\"width: 49%; background-color: #eff6fe; border: solid 5px #FFFFFF; padding: 5px;\"><pre>");
                        // The matched text, already encoded and with its highlight spans restored,
                        // fills the second cell of the side-by-side row.
                        chronologicalView_HTML.AppendLine(String.Format("{0}<br></pre></div></td><tr></table>", matchedString));
                        chronologicalView_HTML.AppendLine("</div><br/>");
                        chronologicalView_HTML.AppendLine("<!-- End HEX Data -->");
                        // Ends the site's event list once i reaches NumberOfEvents: with
                        // NumberOfEvents 3 and five events, blocks 1 to 3 are written and the loop
                        // breaks. Because i is at least 1 when checked, a NumberOfEvents of zero
                        // or less never matches, and every event is written.
                        if (i == NumberOfEvents)
                        {
                            i = 0;
                            break;
                        }
                    }

                    // These closing tags end the per-site wrapper opened before the event loop,
                    // and the trailing breaks add space before the next site.
                    chronologicalView_HTML.AppendLine("</div>");
                    chronologicalView_HTML.AppendLine("</td>");
                    chronologicalView_HTML.AppendLine("</tr>");
                    chronologicalView_HTML.AppendLine("</table>");
                    chronologicalView_HTML.AppendLine("<br/>");
                    chronologicalView_HTML.AppendLine("</div>");
                    chronologicalView_HTML.AppendLine("<br/><br/>");
                    
                }
            }

            // Return the produced chronological view report portion.
            return chronologicalView_HTML.ToString();
        }
        #endregion
    }
}
