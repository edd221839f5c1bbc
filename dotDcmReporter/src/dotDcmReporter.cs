using System;
using DotDcmBusinessObjects;
using DotDcmLib;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Text;
using Page = Infragistics.Documents.Report.Section;
using Infragistics.Documents.Graphics;
using Infragistics.Win;
using System.Collections.Generic;
using Bravinia.Logger;

namespace dotDcmReporter
{
    #region report type

    /// <summary>
    /// dcm report type
    /// </summary>
    public enum ReportType
    {
        ExecutiveOnly = 0,
        Detailed = 1,
        ExecutiveReport = ExecutiveOnly,
        DetailedReport = Detailed,
        MostActiveLicenses = 2,
    }

    #endregion report type

    #region DspStatusIcon
    /// <summary>
    /// Defines the possible icons for the DSP Info in the left tree
    /// </summary>
    public enum DspStatusIcon
    {
        /// <summary>
        /// DSP is inctive or has state unknown,  Resource can be id 30005
        /// </summary>
        Stopped = 0
        /// <summary>
        /// if the service is running but not in protecting mode,  Resource can be id 30004
        /// </summary>
        , RunningDisable = 1
        /// <summary>
        /// if the service is running but only in monitoring mode,  Resource can be id 30003
        /// </summary>
        , RunningMonitor = 2
        /// <summary>
        /// if the service is running in protecting mode,  Resource can be id 30002
        /// </summary>
        , RunningProtection = 3
        /// <summary>
        /// DSP is uninstalled or stopped, operators state is unknown.  Resource can be id 30001
        /// </summary>
        , NA = 4
        /// <summary>
        /// should not be used - temporary sate when the service was reported to be stopped and no action was taken
        /// </summary>
        , RunningUnknown = 5
    }
    #endregion

    #region DatabaseAuthenticationType

    /// <summary>
    /// SQL Authentication Mode
    /// </summary>
    public enum DatabaseAuthenticationType
    {
        /// <summary>
        /// Windows authentication
        /// </summary>
        Windows = 0,
        /// <summary>
        /// SQL authentication
        /// </summary>
        Sql = 1
    }
    #endregion DataBaseAuthenticationType


}

#region PDF Reporter

namespace dotDcmReporter
{
    /// <summary>
    /// Reports manager
    /// </summary>
    public partial class PdfReporter
    {
        #region Variables

        /// <summary>
        /// attack categories styles
        /// </summary>
        private static Style TextStyle = new Style(new Font("Arial", 8), Brushes.Black);

        /// <summary>
        /// attack categories styles
        /// </summary>
        private static Style TextStyleRed = new Style(new Font("Arial", 8), Brushes.Red);

        /// <summary>
        /// attack categories styles
        /// </summary>
        private static Style LinkStyle = new Style(new Font("Arial", 8), Brushes.DarkSlateBlue);

        /// <summary>
        /// These styles are static and shared by every PdfReporter, so changing one changes it for
        /// all reports.
        /// </summary>
        private static Style SubStyleBlack = new Style(new Font("Arial", 10), Brushes.Black);

        private static Style SubStyleWhite = new Style(new Font("Arial", 10), Brushes.White);

        /// <summary>
        /// Attack categories' style
        /// </summary>
        private static Style CategoryStyleWhite = new Style(new Font("Arial", 12), Brushes.White);

        /// <summary>
        /// Attack categories' style
        /// </summary>
        private static Style CategoryStyleBlack = new Style(new Font("Arial", 12), Brushes.Black);

        /// <summary>
        /// Attack categories' style
        /// </summary>
        private static Style HeaderStyleBlack = new Style(new Font("Arial", 14), Brushes.Black);

        /// <summary>
        /// Attack categories' style
        /// </summary>
        private static Style HeaderStyleWhite = new Style(new Font("Arial", 14), Brushes.White);

        /// <summary>
        /// holds sorted attack categories
        /// </summary>
        public struct AttacksL
        {
            
            /// <summary>
            /// AttackSourcePerServerList also puts IP addresses in this field, not just category
            /// names.
            /// </summary>
            public string CategoryName;
            public long Amount;
        }
        /// <summary>
        /// holds source of attack
        /// </summary>
        public struct SourceAttackL
        {
            public string AttackerIp;
            public long Amount;
        }


        #endregion

        #region Methods

        /// <summary>
        /// Method to sort the attackers
        /// </summary>
        private void AttackSourcePerServerList(string Server_Name)
        {
            // Keyed by client IP address, not by category. Each attack adds one, so an address
            // seen in three attacks ends with a count of 3. A null address throws, because
            // Dictionary keys cannot be null.
            Dictionary<string, long> categoryList = new Dictionary<string, long>();
            // AttacksL is a struct, so each Add stores a copy and reusing this one variable does
            // not change rows already added.
            AttacksL newRow;

            // Every summary whose ServerName matches is included, so two summaries with the same
            // name have their counts merged. If no name matches, nothing is added.
            foreach (ServerAttacksDetailedSummary serverAttacksDetailedSummary in mServersSummariesList)
                if (serverAttacksDetailedSummary.ServerName == Server_Name)
                {
                    foreach (SiteAttacksDetailedSummary site in serverAttacksDetailedSummary.SitesSummaries)
                    {
                       
                        foreach (CategoryAttacksDetailedSummary categoryAttacksDetailedSummary in  site.AttacksCategories)
                            for (int i = 0; i < categoryAttacksDetailedSummary.Attacks.Count; i++)
                                if (categoryList.ContainsKey(categoryAttacksDetailedSummary.Attacks[i].ClientIPAddress))
                                    categoryList[categoryAttacksDetailedSummary.Attacks[i].ClientIPAddress]++;
                                else
                                    categoryList[categoryAttacksDetailedSummary.Attacks[i].ClientIPAddress] = 1;

                    }
                }
            foreach (KeyValuePair<string, long> category in categoryList)
            {
                // CategoryName holds the attacker's IP address here, not a category.
                newRow.CategoryName = category.Key;
                newRow.Amount = (int)category.Value;
                SourceAttackerPerServer.Add(newRow);
            }

            // Sorts in descending order by swapping a1 and a2 in the comparison. For example,
            // counts 3, 7, 5 become 7, 5, 3. List.Sort is unstable, so addresses with equal counts
            // have no fixed order.
            SourceAttackerPerServer.Sort((a1, a2) => a2.Amount.CompareTo(a1.Amount));

        }


        /// <summary>
        /// Method to sort the attack
        /// </summary>
        private void CreateSortattackSiteList(string site_Name)
        {
            // Matches by site name across all servers, so sites with the same name on different
            // servers are pooled into one list.
            foreach (ServerAttacksDetailedSummary serverAttacksDetailedSummary in mServersSummariesList)
                foreach (SiteAttacksDetailedSummary sts in serverAttacksDetailedSummary.SitesSummaries)
                    if (sts.SiteName == site_Name)
                        foreach (CategoryAttacksDetailedSummary categoryAttacksDetailedSummary in sts.AttacksCategories)
                            SiteAttacks.AddRange(categoryAttacksDetailedSummary.Attacks); // get all attacks

            // Sorts in descending order by Date, so the largest Date comes first. Entries with
            // equal dates may come out in any order.
            SiteAttacks.Sort((a1, a2) => a2.Date.CompareTo(a1.Date));
        }
        #endregion

        #region Sort Delegate

        /// <summary>
        /// Every comparer below compares a2 to a1, which sorts in descending order. For example,
        /// amounts 2, 9, 4 become 9, 4, 2. Swapping the arguments would sort in ascending order.
        /// </summary>
        private static int ServerSourceAttackSort(ServerAttacksDetailedSummary a1, ServerAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        private static int ServerTargetAttackSort(ServerAttacksDetailedSummary a1, ServerAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        private static int SiteAttackSort(SiteAttacksDetailedSummary a1, SiteAttacksDetailedSummary a2)
        {
            return a2.AttacksAmount.CompareTo(a1.AttacksAmount);
        }

        private static int CategoriesAttackSort(CategoryAttacksDetailedSummary a1, CategoryAttacksDetailedSummary a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }


        private static int CategoriesAmountSort(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        private static int CategoriesAmountSortServer(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        private static int SourceAttackerPerServerSort(SourceAttackL a1, SourceAttackL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        private static int CategoriesAmountSortAgentServer(AttacksL a1, AttacksL a2)
        {
            return a2.Amount.CompareTo(a1.Amount);
        }

        #endregion

        
    }
   
}

#endregion
