/*
 * Builds the HTML head and body of an application-level attacks report as strings. GenerateHead
 * emits meta, title and an inline stylesheet. GenerateBodyExecutive writes a banner and headings,
 * then appends section builders from other parts of the class in a fixed order, each guarded so
 * that one failing section is logged and skipped while the rest are still written. The report type
 * decides which optional sections follow the common ones. Two small structs pair a category or
 * source address with a count, and the static comparers sort such records in descending order for
 * use with List.Sort.
 */
using System;
using System.Text;
using DotDcmDal;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report;
using Infragistics.Win.UltraWinChart;
using System.Collections.Generic;
using DotDcmBusinessObjects;


namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        #region Head

        /// <summary>
        /// Returns head markup only; the caller must wrap it in a head element. The style element
        /// is always opened and closed, so a failed resource read leaves an empty stylesheet rather
        /// than broken markup.
        /// </summary>
        private string GenerateHead()
        {
            StringBuilder str = new StringBuilder();
            str.AppendLine(@"<meta http-equiv=""content-type"" content=""text/html; charset=UTF-8"">");
            str.AppendLine(@"<title>Application Level Attacks Report</title>");
            str.AppendLine(@"<style type=""text/css"">");
            // Reading the embedded style resource can throw; the error is logged as a warning and
            // the report is produced unstyled instead of aborting.
            try
            {
                str.Append(Resource1.Style);
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Get style file failed.",ex);
            }
            str.AppendLine(@"</style>");
            return str.ToString();


        }

        #endregion

        #region Body

        /// <summary>
        /// Appends sections in report order: info table for the FromDate to ToDate range, table of
        /// contents, top servers, websites and attack types, overview, server and website views,
        /// then the optional sections and the glossary.
        /// </summary>
        private string GenerateBodyExecutive(long FromDate,long ToDate,string Reporttype,string logo)
        {
            #region General

            StringBuilder str = new StringBuilder();
            str.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""width: 100%;"">");
            str.AppendLine(@"<tr>");
            // Only the exact empty string selects the two default images under the output
            // directory's sibling lib folder. Any other value, null included, produces a single
            // stretched image cell whose source is that value.
            if (logo == "")
            {
                str.AppendLine(string.Format(@"<td style=""width: 100%;""><img src=""{0}\..\lib\resources\images\barbg.gif"" style=""width: 100%;"" height=""39"" /></td>", mOutputDirectory));
                str.AppendLine(string.Format(@"<td style=""width: 198px;""><img src=""{0}\..\lib\resources\images\ddlogo_top.gif"" /></td>", mOutputDirectory));
            }else{
                str.AppendLine(string.Format(@"<td style=""width: 100%;""><img src=""{0}"" style=""width: 100%;"" height=""39"" /></td>", logo));
            }
                
            str.AppendLine(@"</tr>");
            str.AppendLine(@"</table>");
            str.AppendLine(@"<br/><br/>");
            str.AppendLine(@"<div class=""header1""><span class=""h1"">Application Level Attacks Report</span></div>");
            str.AppendLine(@"<div class=""header2""><span class=""h2"">This report provides detailed information about Application Level Attacks</span></div>");
            str.AppendLine(@"<div class=""content1"">");
            str.AppendLine(@"<br/>");
            #endregion
            // Each section gets its own try/catch. An exception adds nothing for that section, is
            // logged at Warn with the section name, and generation moves on to the next section.
            try
            {
                str.AppendLine(ReportInfoTable(FromDate, ToDate));

            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create report info table part failed",ex);
            }
            try
            {
                str.AppendLine(GenerateTableContent(Reporttype));
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Table Content part failed.",ex);
            }
            try
            {
                str.AppendLine(GenerateMostAttackedServersTable());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Most attacked servers part Failed",ex);
            }
            try
            {
                str.AppendLine(GenerateMostAttackedWebsiteTable());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Most Attacked WebSite Table part failed",ex);
            }
            try
            {
                str.AppendLine(GenerateMostCommonAttacksTable());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Most Common Attacks Table part failed",ex);
            }
            try
            {
                str.AppendLine(GenerateOverview());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Overview Part Failed", ex);
            }
            try
            {
                str.AppendLine(ServerView());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Server View part failed",ex);
            }
            try
            {
                 str.AppendLine(WebsiteView());
            }
            catch (Exception ex)
            {
                 Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create WebSite View part failed",ex);
            }
            // The comparison is exact and case-sensitive. "Full" gets both the event list and the
            // detail view, "Technical" gets only the event list, and any other value gets neither.
            if (Reporttype == "Full" || Reporttype == "Technical")
            {
                try
                {
                    str.AppendLine(StartEventList());
                }
                catch (Exception ex)
                {
                     Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Start Event List part failed",ex);
                }
                if (Reporttype == "Full")
                {
                    try
                    {
                        str.AppendLine(Detail_View());
                    }
                    catch (Exception ex)
                    {
                         Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Create Detail View part failed", ex);
                    }
                }
            }
            
                // Unlike the other sections, the glossary has no try/catch, so an exception here
                // propagates out of this method and no body string is returned.
                str.AppendLine(Glossary());


            
            return str.ToString();
        }
        #endregion

        #region Content

        /// <summary>
        /// Pairs a category name with its attack count; the comparers below sort lists of it by
        /// count.
        /// </summary>
        public struct AttacksL
        {
            public string CategoryName;
            public long Amount;
        }
        public struct SourceAttackL
        {
            public string AttackerIp;
            public long Amount;
        }


        #endregion

        #region Sorts

        /// <summary>
        /// Arguments are swapped relative to an ascending compare, so larger amounts come first.
        /// For amounts 5 and 9, 9.CompareTo(5) is positive, which places the record with 9 before
        /// the one with 5. The next three comparers follow the same pattern.
        /// </summary>
        static int AttackorderByDesc(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        static int ServerAttacksorderByDesc(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        static int SrcAttackorderByDesc(SourceAttackL a1, SourceAttackL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        static int CategoryAttacksorderByDesc(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        #region Detailed Reports
        
        /// <summary>
        /// Sorts events newest first by comparing the second event's Date against the first.
        /// </summary>
        static int orderByDesc(AttackEvent a1, AttackEvent a2)
        {
            return a2.Date.CompareTo(a1.Date);
        }
        static int orderByDesc(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        static int orderByDesc(ServerAttacksDetailedSummary a1, ServerAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        static int ServerDetailedorderByDesc(ServerAttacksDetailedSummary a1, ServerAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }
        /// <summary>
        /// Site summaries are ranked by AttacksAmount rather than an Amount field, still in
        /// descending order.
        /// </summary>
        static int orderByDesc(SiteAttacksDetailedSummary a1, SiteAttacksDetailedSummary a2)
        {
            return a2.AttacksAmount.CompareTo(a1.AttacksAmount);
        }
        static int orderByDesc(CategoryAttacksDetailedSummary a1, CategoryAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }



        #endregion

        #endregion

    }
}
