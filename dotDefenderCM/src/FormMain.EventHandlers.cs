/*
 * Event handlers of the main console form for its Log Viewer, Licenses, statistics chart and
 * Reports tabs. Log viewer pages are HTML strings from m_htmlGen, written into a temp folder and
 * loaded into webBrowserLog. Requests for further pages arrive as http URLs whose host names the
 * page kind and whose path carries &-separated key=value pairs, for example those built by the
 * recent-events list and the statistics chart. webBrowserLog_Navigating turns each such URL into a
 * generated file. The shared _searchFields hold the current search: ProduceLogViewerSummaryReport
 * resets them, the search form sets them, and every generated page reads them. Failures are logged
 * rather than shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;


using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinTabControl;
using WebBrowser = System.Windows.Forms.WebBrowser;
using Infragistics.Win.UltraWinTree;

namespace dotDefenderCM
{
    partial class FormMain
    {
        #region Event Handlers

        #region Log Viewer

        /// <summary>
        /// Navigation interceptor by the Log Viewer navigator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowserLog_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            // Any failure while parsing the URL, querying the DAL or writing the file is logged by
            // the catch below. The navigation buttons are still updated afterwards.
            try
            {
                // Only http URLs are treated as page requests. Navigating to a generated file
                // raises this event again with a file URL, which falls to the else branch.
                if (e.Url.ToString().StartsWith("http://"))
                {
                    // Pages go to a "temp" folder that is a sibling of CurrentDirectoryPath. The
                    // folder is created on first use.
                    string path = System.IO.Path.GetFullPath(
                        Program.CurrentDirectoryPath + "\\..\\temp"
                    );

                    if (!System.IO.Directory.Exists(path))
                        System.IO.Directory.CreateDirectory(path);

                    // The URL's host picks the page kind. Lowering it lets "AttackEvent" and
                    // "attackevent" both match. A host that matches no case builds nothing.
                    switch (e.Url.Host.ToLower())
                    {
                        case "attackevent":
                            {
                                e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                string[] all = e.Url.Segments[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                                Hashtable args = new Hashtable();
                                foreach (string curr in all)
                                {
                                    string[] kv = curr.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                    // A pair without a value leaves kv one entry long, so kv[1]
                                    // throws and the outer catch logs the failure.
                                    args[kv[0]] = kv[1];
                                }

                                // The event is looked up by its reference string. If no "ref" pair
                                // was given, the lookup receives null.
                                AttackEvent a = Helper.Instance.Dal.GetAttackEvent(args["ref"] as string);

                                string html = m_htmlGen.GenerateReportAttackEvent(a, "");

                                // Each page kind writes one fixed file name, so every request
                                // overwrites that kind's previous page.
                                string fname = string.Format("{0}\\attackevent.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(html);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                        case "allsitessummary":
                            {
                                List<Site> servers = new List<Site>();
                                bool serverSpecific = false;
                                try
                                {
                                    if (e.Url.Segments.Length == 2)
                                    {
                                        e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                        // "server=3" splits into "server" and "3". A bare "server"
                                        // gives one element and falls to the all-sites branch.
                                        string[] serverArg = e.Url.Segments[1].Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                        Hashtable serverArgs = new Hashtable();

                                        if (serverArg.Length > 1)
                                        {
                                            servers = Helper.Instance.Dal.GetServerSites(int.Parse(serverArg[1]));
                                            // serverSpecific is set only after the fetch succeeds.
                                            // If the parse or the DAL throws, it stays false and
                                            // the report falls back to _searchFields.Sites.
                                            serverSpecific = true;
                                        }
                                        else
                                        {
                                            servers = Helper.Instance.Dal.GetServerSites();
                                        }
                                    }
                                    else
                                    {
                                        servers = Helper.Instance.Dal.GetServerSites();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The failure is only logged, and a page is still generated
                                    // from the fallback sites.
                                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Unable to create all sites page", ex);
                                }
                                string all = "";

                                // In both branches the dates, categories, client IPs and minimum
                                // severity come from the current search; only the site list
                                // differs.
                                if (serverSpecific)
                                {
                                    all = m_htmlGen.GenerateReportSiteResults(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        servers.ToArray(),
                                        _searchFields.AttackCategories,
                                        _searchFields.ClientIPs,
                                        _searchFields.MinSeverity
                                    );
                                }
                                else
                                {
                                    all = m_htmlGen.GenerateReportSiteResults(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        _searchFields.Sites,
                                        _searchFields.AttackCategories,
                                        _searchFields.ClientIPs,
                                        _searchFields.MinSeverity
                                    );
                                }

                                string fname = string.Format("{0}\\allsitessummary.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(all);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                        // Expects a Server pair and a Site pair, for example "Server=2&Site=shop".
                        // A missing Server key makes ToString throw on null, which the outer catch
                        // logs.
                        case "sitesummary":
                            {
                                e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                string[] site = e.Url.Segments[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                                Hashtable args = new Hashtable();
                                foreach (string curr in site)
                                {
                                    string[] kv = curr.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                    args[kv[0]] = kv[1];
                                }

                                DotDcmBusinessObjects.Site site1 = new DotDcmBusinessObjects.Site();
                                site1.ServerID = int.Parse(args["Server"].ToString());
                                site1.Name = args["Site"] as string;
                                // The host name is copied from the server's DAL record, so the
                                // report shows the host rather than the bare server ID.
                                site1.Hostname = Helper.Instance.Dal.GetServer(site1.ServerID).HostName;
                                string all = m_htmlGen.GenerateReportSiteResults(
                                    _searchFields.Date_From,
                                    _searchFields.Date_To,
                                    site1,
                                    _searchFields.AttackCategories,
                                    _searchFields.ClientIPs,
                                    _searchFields.MinSeverity
                                );

                                string fname = string.Format("{0}\\sitesummary.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(all);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                        // The chart sends only Category. Requests carrying Server and Site as well
                        // narrow the list to that one site.
                        case "attackscategorizedsummary":
                            {
                                e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                string[] all = e.Url.Segments[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                                Hashtable args = new Hashtable();

                                foreach (string curr in all)
                                {
                                    string[] kv = curr.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                    args[kv[0]] = kv[1];
                                }

                                string report = "";

                                // Any second pair selects the single-site branch, which then needs
                                // Server, Site and Category all present. Only a lone pair leads to
                                // the all-sites branch.
                                if (args.Count > 1)
                                {
                                    DotDcmBusinessObjects.Site site1 = new DotDcmBusinessObjects.Site();
                                    site1.ServerID = int.Parse(args["Server"].ToString());
                                    site1.Name = args["Site"] as string;
                                    site1.Hostname = Helper.Instance.Dal.GetServer(site1.ServerID).HostName;

                                    AttackCategory cat1 = new AttackCategory();
                                    cat1.CategoryName = args["Category"] as string;
                                    // Path segments keep their escaping, so "SQL Injection"
                                    // arrives as "SQL%20Injection". Only %20 is turned back into a
                                    // space here; other escapes stay as they are.
                                    cat1.CategoryName = cat1.CategoryName.Replace("%20", " ");
                                    // The last text argument is the page title, a breadcrumb such
                                    // as "host → shop → SQL Injection".
                                    report = m_htmlGen.GenerateReportEventList(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        new DotDcmBusinessObjects.Site[] { site1 },
                                        new AttackCategory[] { cat1 },
                                        _searchFields.ClientIPs,
                                        string.Format("{0} → {1} → {2}", site1.Hostname, site1.Name, cat1.CategoryName),
                                        _searchFields.MinSeverity
                                    );
                                }
                                else
                                {
                                    // Without a site, the list covers every site of the current
                                    // search for this one category, titled "All Sites → category".
                                    AttackCategory cat = new AttackCategory();
                                    cat.CategoryName = args["Category"] as string;
                                    cat.CategoryName = cat.CategoryName.Replace("%20", " ");
                                    report = m_htmlGen.GenerateReportEventList(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        _searchFields.Sites,
                                        new AttackCategory[] { cat },
                                        _searchFields.ClientIPs,
                                        string.Format("{0} → {1}", "All Sites", cat.CategoryName),
                                        _searchFields.MinSeverity
                                    );
                                }

                                string fname = string.Format("{0}\\attackscategorizedsummary.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(report);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                        // Same request shape as the categorized summary, but keyed by a Client IP
                        // instead of a Category. The categories come from the current search.
                        case "attacksipcategorizedsummary":
                            {
                                e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                string[] all = e.Url.Segments[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                                Hashtable args = new Hashtable();

                                foreach (string curr in all)
                                {
                                    string[] kv = curr.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                    args[kv[0]] = kv[1];
                                }

                                string report = "";

                                if (args.Count > 1)
                                {
                                    DotDcmBusinessObjects.Site site1 = new DotDcmBusinessObjects.Site();
                                    site1.ServerID = int.Parse(args["Server"].ToString());
                                    site1.Name = args["Site"] as string;
                                    site1.Hostname = Helper.Instance.Dal.GetServer(site1.ServerID).HostName;

                                    // The single IP from the URL replaces the search's client IP
                                    // filter for this list only. _searchFields itself is not
                                    // changed.
                                    string attackerIP = args["Client"] as string;
                                    report = m_htmlGen.GenerateReportEventList(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        new DotDcmBusinessObjects.Site[] { site1 },
                                        _searchFields.AttackCategories,
                                        new string[] { attackerIP },
                                        string.Format("{0} → {1} → Attacker IP: {2}", site1.Hostname, site1.Name, attackerIP),
                                        _searchFields.MinSeverity
                                    );
                                    
                                }
                                else
                                {
                                    string attackerIP = args["Client"] as string;
                                    report = m_htmlGen.GenerateReportEventList(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        _searchFields.Sites,
                                        _searchFields.AttackCategories,
                                        new string[] { attackerIP },
                                        string.Format("{0} → Attacker IP: {1}", "All Sites", attackerIP),
                                        _searchFields.MinSeverity
                                    );
                                }

                                string fname = string.Format("{0}\\attackscategorizedsummary.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(report);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                        // The optional path may carry Server=<id>. Unlike the other summaries, the
                        // site list here always comes from the DAL, never from
                        // _searchFields.Sites.
                        case "serversummary":
                            {
                                string report = "";

                                if (e.Url.Segments.Length > 1)
                                {
                                    e.Url.Segments[1] = e.Url.Segments[1].ToLower();
                                    string[] serverStr = e.Url.Segments[1].Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
                                    Hashtable args = new Hashtable();
                                    foreach (string idpair in serverStr)
                                    {
                                        string[] kv = idpair.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                                        args[kv[0]] = kv[1];
                                    }

                                    if (args.ContainsKey("Server"))
                                    {
                                        // Only that server's sites are summarised. A non-numeric
                                        // ID makes int.Parse throw, which the outer catch logs.
                                        report = m_htmlGen.GenerateReportServerSummary(
                                            _searchFields.Date_From,
                                            _searchFields.Date_To,
                                            Helper.Instance.Dal.GetServerSites(int.Parse(args["Server"] as string)).ToArray(),
                                            _searchFields.AttackCategories,
                                            _searchFields.ClientIPs,
                                            _searchFields.MinSeverity
                                        );
                                    }
                                    else
                                    {
                                        report = m_htmlGen.GenerateReportServerSummary(
                                            _searchFields.Date_From,
                                            _searchFields.Date_To,
                                            Helper.Instance.Dal.GetServerSites().ToArray(),
                                            _searchFields.AttackCategories,
                                            _searchFields.ClientIPs,
                                            _searchFields.MinSeverity
                                        );
                                    }
                                }
                                else
                                {
                                    report = m_htmlGen.GenerateReportServerSummary(
                                        _searchFields.Date_From,
                                        _searchFields.Date_To,
                                        Helper.Instance.Dal.GetServerSites().ToArray(),
                                        _searchFields.AttackCategories,
                                        _searchFields.ClientIPs,
                                        _searchFields.MinSeverity
                                    );
                                }

                                string fname = string.Format("{0}\\serversummary.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(report);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);

                                break;
                            }
                    }
                }
                else
                {
                    // Only non-http URLs are recorded. After a generated page loads, Refresh
                    // therefore reloads that local file rather than rebuilding it.
                    mLogVwrLastUrl = e.Url.ToString(); // store last url in order to enable refresh
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "failed to navigate", ex);
            }

            // Runs whether or not a page was built, so Back and Next match the browser's history
            // after each navigation attempt.
            SetLogVwrNavEnables();
        }

        private void ultraTabControl1_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            // The weekly summary is built only the first time the Log Viewer tab is shown, while
            // the browser has no URL yet. Later visits keep the page the user left.
            if (e.Tab.Text == "Log Viewer" && webBrowserLog.Url == null)
            {
                ProduceLogViewerSummaryReport(true);
            }
            // Each visit to the Reports tab reloads both trees and starts a new, unsaved account
            // with upgrade mode off. A failure leaves the tab as it was and is logged.
            if (e.Tab.Text == "Reports")
            {
                try
                {
                    RefreshAccountsTree();
                    RefreshSitesTree();
                    NewAccount();
                    IsUpgradeMode = false;
                    InitializePreviewReport();
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Can't display reports tab", ex);
                }                
            }
        }

        /// <summary>
        /// event is fired when there's an attempt to delete one or more rows from
        /// the grid. We need to disable the confirmation dialog.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridServers_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            // Turning the grid's own prompt off here lets the Delete key handler below do the
            // deleting through DeleteServer.
            e.DisplayPromptMsg = false;
        }

        /// <summary>  
        /// event is fired for keyboard events. Handle a delete event to perform servers delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridServers_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key is handled; every other key passes through unchanged.
            if (e.KeyValue == (int)Keys.Delete)
            {               
                DeleteServer();
            }
        }

        private void btnLogVwrBack_Click(object sender, EventArgs e)
        {
            // Going back loads the previous file URL, which this form's Navigating handler records
            // for Refresh.
            webBrowserLog.GoBack();
            SetLogVwrNavEnables();
        }

        private void btnLogVwrNext_Click(object sender, EventArgs e)
        {
            webBrowserLog.GoForward();
            SetLogVwrNavEnables();
        }

        /// <summary>
        /// Produces the search-results page for _searchFields. With resetSearchParameters true, it
        /// first resets the search to every named site over the last seven days. It does nothing
        /// while the DAL is uninitialised or no servers are loaded, and the browser keeps its page.
        /// </summary>
        private void ProduceLogViewerSummaryReport(bool resetSearchParameters)
        {
            try
            {
                if (Helper.Instance.Dal.Initialized)
                {
                    if (_servers.Count > 0)
                    {
                        List<Site> sites = new List<Site>();
                        string html = string.Empty;

                        // With false, the fields set by the search form are used as they stand.
                        if (resetSearchParameters)
                        {
                            //
                            // Go over all the servers and their sites and place everything in one big list
                            //
                            foreach (Server svr in _servers)
                            {
                                List<Site> svrSites = Helper.Instance.Dal.GetServerSites(svr.Id);

                                foreach (Site site in svrSites)
                                {
                                    // Sites with an empty name are left out of the search.
                                    if (site.Name != "")
                                    {
                                        sites.Add(site);
                                    }
                                }
                            }

                            // If no server has a named site, one placeholder site with ServerID -1
                            // and empty names is used, so the report still gets a non-empty site
                            // array.
                            if (sites.Count == 0)
                            {
                                Site default_site = new Site();
                                default_site.ServerID = -1;
                                default_site.Name = "";
                                default_site.Hostname = "";
                                sites.Add(default_site);
                            }

                            // Both ends are in seconds since 1970 UTC. If now is 1,000,000,000 s,
                            // the range runs from 999,395,200 (now minus 7 × 86,400) to
                            // 1,000,000,000.
                            _searchFields.Date_From = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime().Subtract(new TimeSpan(7, 0, 0, 0)));
                            _searchFields.Date_To = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime());
                            _searchFields.Sites = sites.ToArray();
                            _searchFields.AttackCategories = null;
                            // -1 serves as "no minimum severity", as in the search handler below.
                            // ClientIPs and UseSeverity are not reset here, which is why the Home
                            // button clears ClientIPs itself.
                            _searchFields.MinSeverity = -1;
                        }

                        html = m_htmlGen.GenerateReportSearchResults(
                            _searchFields.Date_From,
                            _searchFields.Date_To,
                            _searchFields.Sites,
                            _searchFields.AttackCategories,
                            _searchFields.ClientIPs,
                            _searchFields.MinSeverity
                        );

                        string path = System.IO.Path.GetFullPath(
                            Program.CurrentDirectoryPath + "\\..\\temp"
                        );

                        if (!System.IO.Directory.Exists(path))
                        {
                            System.IO.Directory.CreateDirectory(path);
                        }

                        string fname = string.Format("{0}\\SearchResults.html", path);
                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                        {
                            sw.Write(html);
                            sw.Flush();
                            sw.Close();
                        }

                        // The page is written to a file and loaded from disk, so this navigation
                        // reaches the Navigating handler as a file URL and becomes the Refresh
                        // target.
                        webBrowserLog.Navigate(fname);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the exception itself.
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Summary button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogVwrHome_Click(object sender, EventArgs e)
        {
            // ClientIPs is cleared here because the reset in ProduceLogViewerSummaryReport leaves
            // it untouched.
            _searchFields.ClientIPs = new string[] { };
            ProduceLogViewerSummaryReport(true);
        }

        /// <summary>
        /// Print current html page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogVwrPrint_Click(object sender, EventArgs e)
        {
            webBrowserLog.ShowPrintDialog();
        }

        /// <summary>
        /// Search button - shows the Search Form For a log viewer search
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogVwrSearch_Click(object sender, EventArgs e)
        {
            try
            {
                if (Helper.Instance.Dal.Initialized)
                {
                    FormLogViewerSearch frm = new FormLogViewerSearch();
                    // The search form is modal; closing it with anything but OK leaves the search
                    // and the page unchanged.
                    if (frm.ShowDialog(Owner) == System.Windows.Forms.DialogResult.OK)
                    {
                        // A Normal search replaces every search field and regenerates the results
                        // page. A reference ID search shows one event and leaves _searchFields
                        // untouched.
                        if (frm.SearchBy == dotDcmLogViewer.SearchType.Normal)
                        {
                            _searchFields.Date_From = frm.FromDate;
                            _searchFields.Date_To = frm.ToDate;
                            _searchFields.Sites = frm.Sites;
                            _searchFields.ClientIPs = frm.AttackersIPsList;
                            _searchFields.AttackCategories = frm.AttackCategories;
                            _searchFields.UseSeverity = frm.UseSeverity;
                            if (frm.UseSeverity)
                            {
                                _searchFields.MinSeverity = frm.MinSeverity;
                            }
                            else
                            {
                                // Without severity filtering, MinSeverity is set to the same -1
                                // the reset uses, rather than keeping a stale value.
                                _searchFields.MinSeverity = -1;
                            }

                            // Passing false keeps the fields just copied from the form instead of
                            // resetting them.
                            ProduceLogViewerSummaryReport(false);
                        }
                        else
                        {
                            // A null result means no event has this reference ID, and a message
                            // box is shown instead of a page.
                            AttackEvent att = Helper.Instance.Dal.GetAttackEvent(frm.ReferenceID);
                            if (att != null)
                            {
                                string html = m_htmlGen.GenerateReportAttackEvent(att, "");

                                string path = System.IO.Path.GetFullPath(
                                    Program.CurrentDirectoryPath + "\\..\\temp"
                                );

                                if (!System.IO.Directory.Exists(path))
                                    System.IO.Directory.CreateDirectory(path);

                                string fname = string.Format("{0}\\attackevent.html", path);
                                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fname))
                                {
                                    sw.Write(html);
                                    sw.Flush();
                                    sw.Close();
                                }

                                webBrowserLog.Navigate(fname);
                            }
                            else
                            {
                                MessageBox.Show(
                                    Owner,
                                    "Log viewer didn't matched any result for the given Reference ID",
                                    "Attack was not found!",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk
                                );
                            }
                        }
                    }
                }
                else
                {
                    // Search needs the DAL. While it is uninitialised the user is told to check
                    // the service and the database settings.
                    MessageBox.Show(
                        this.Owner,
                        "Please verify that dotDefender CM service is started and the database settings are correct.",
                        "dotDefenderCM database is not available",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Report button - shows the HTML Report Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogVwrReport_Click(object sender, EventArgs e)
        {
            try
            {
                if (Helper.Instance.Dal.Initialized)
                {
                    FormHtmlReport rptFrm = new FormHtmlReport();
                    // The report form is modal and only opens while the DAL is initialised.
                    rptFrm.ShowDialog(Owner);    
                }
                else
                {
                    MessageBox.Show(
                        this.Owner,
                        "Please verify that dotDefender CM service is started and the database settings are correct.",
                        "dotDefenderCM database is not available",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
            }
        }

        private void SetLogVwrNavEnables()
        {
            // Blocks the UI thread for 50 ms before the history state is read into the button
            // states.
            System.Threading.Thread.Sleep(50);
            btnLogVwrBack.Enabled = webBrowserLog.CanGoBack;
            btnLogVwrNext.Enabled = webBrowserLog.CanGoForward;
        }

        private void btnLogViewerRefresh_Click(object sender, EventArgs e)
        {
            // Reloads the last recorded non-http URL, normally the last generated page file. The
            // page is not regenerated.
            webBrowserLog.Navigate(mLogVwrLastUrl);
        }

        #endregion // Log Viewer

        #region Licenses

        /// <summary>
        /// Automatically recenter subpanels inside licences panel when resizing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grpLicenses_Resize(object sender, EventArgs e)
        {
            // With a 600 × 400 panel, the types box sits at (8, 8) with size 584 × 184 (400 / 2 −
            // 16). The servers box sits at (8, 200) with the same size.
            Size margin = new Size(8, 8);
            grpLicensesTypes.Location = new Point(margin.Width, margin.Height);
            grpLicensesTypes.Size = new Size(grpLicenses.Width - 2 * margin.Width, grpLicenses.Height / 2 - 2 * margin.Height);
            grpLicensesServers.Location = new Point(margin.Width, grpLicensesTypes.Height + 2*margin.Height);
            grpLicensesServers.Size = new Size(grpLicenses.Width - 2 * margin.Width, grpLicenses.Height / 2 - 2 * margin.Height);
        }

        private void gridLicensesTypes_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            // The licence type is read from the first cell of the first selected row. Nothing is
            // refreshed while no row is selected.
            if (gridLicensesTypes.Selected.Rows.Count > 0)
            {
                string licType = gridLicensesTypes.Selected.Rows[0].Cells[0].Value as string;

                //update the servers grid
                gridLicensesServers.SuspendRowSynchronization();
                // Row synchronisation and layout are suspended while the table is rebuilt, and
                // resumed after DataBind.
                gridLicensesServers.SuspendLayout();
                dtLicensesServers.Rows.Clear();

                //iterate over the servers list and add lines for each server
                foreach (Server server in _servers)
                {
                    // The match is an ordinal, case-sensitive comparison against the selected type
                    // text.
                    if (server.DotDefenderLicenseType.Equals(licType))
                    {
                        string license_string = "Never Expires";
                        // The same rule as the licence report: -999 means unknown and 0 means no
                        // expiry. Otherwise days are rounded up, so 12 hours past expiry gives 0
                        // and reads "License Expired".
                        if (server.DotDefenderExpire == -999)
                        {
                            license_string = "NA";
                        }
                        else if (server.DotDefenderExpire != 0)
                        {
                            int days = DotDcmLib.Utility.CheckLicenseDays(server.DotDefenderExpire);
                            if (days > 0)
                            {
                                license_string = string.Format("{0} Days Left", days);
                            }
                            else
                            {
                                license_string = "License Expired";
                            }
                        }

                        dtLicensesServers.Rows.Add(server.Name, server.HostName, server.Port,
                            server.DotDefenderLicense,
                            server.DotDefenderLicenseType,
                            license_string);
                    }
                }
                // The table is rebound so the grid shows only the servers of the selected type.
                gridLicensesServers.DataSource = dtLicensesServers;
                gridLicensesServers.DataBind();

                gridLicensesServers.ResumeRowSynchronization();
                gridLicensesServers.ResumeLayout();
            }
        }
        #endregion // Licenses

        #region Site Selection

        private void listRecentAttacks_ItemDoubleClick(object sender, Infragistics.Win.UltraWinListView.ItemDoubleClickEventArgs e)
        {
            // Switches to the tab at index 1 and asks the browser for an AttackEvent URL.
            // webBrowserLog_Navigating catches that URL and builds the event page from the item's
            // tag, its reference ID.
            this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];

            webBrowserLog.Navigate(String.Format("http://AttackEvent/ref={0}", (e.Item.Tag as string)));
        }

        #endregion // Site Selection

        #region Event Handlers - Statistics

        private void ultraChartStats_ChartDataClicked(object sender, Infragistics.UltraChart.Shared.Events.ChartDataEventArgs e)
        {
            // Empty labels and labels starting with "No" (case-sensitive) open no page.
            if (e.ColumnLabel != null && e.ColumnLabel != "" && e.ColumnLabel.StartsWith("No") == false)
            {
                this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];

                // Only Category is passed, so the categorized summary lists this category across
                // all sites of the current search. Spaces in the label reach the handler as %20.
                webBrowserLog.Navigate(String.Format("http://AttacksCategorizedSummary/Category={0}", e.ColumnLabel));
            }
        }

        #endregion // Event Handlers - Statistics
        #endregion // Event Handlers

        #region Helper Methods

        #region Reports Tab Events
        private void grpReports_Resize(object sender, EventArgs e)
        {
            // With an 800 × 600 panel, the toolbar sits at (8, 8) and is 50 high. The accounts
            // list is 184 × 534 at (8, 58), and the information box is 584 × 534 at (208, 58).
            Point margin = new Point(8, 8);
            reportsToolBarGrp.Location = margin;
            reportsToolBarGrp.Height = 50;

            //left account list and right account report
            grpReportsAccountsList.Height = grpReports.Height - reportsToolBarGrp.Height - margin.Y * 2;
            // Integer division is applied before multiplying: 800 / 4 * 3 gives 600, so the two
            // boxes split the width one quarter to three quarters.
            grpReportsAccountsList.Width = grpReports.Width / 4 - 2 * margin.X;
            grpReportsAccountsList.Location = new Point(margin.X, reportsToolBarGrp.Bottom);

            grpReportsAccountInformation.Height = grpReports.Height - reportsToolBarGrp.Height - margin.Y * 2;
            grpReportsAccountInformation.Width = grpReports.Width / 4 * 3 - 2 * margin.X;
            grpReportsAccountInformation.Location = new Point(grpReportsAccountsList.Width + margin.X*3, reportsToolBarGrp.Bottom);

            // The toolbar is stretched to end 8 pixels left of the information box's right edge,
            // 784 in the example above.
            reportsToolBarGrp.Width = grpReportsAccountInformation.Right - margin.X;
        }

        private void reportsDeleteButton_Click(object sender, EventArgs e)
        {
            if (reportsAccountsTree.ActiveNode != null)
            {
                // The account is deleted only after the user confirms with Yes.
                DialogResult result = MessageBox.Show(String.Format("Are you sure you want to delete \"{0}\" account?",
                    reportsAccountsTree.ActiveNode.Text), "Confirm Account Delete", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    if (reportsAccountsTree.Nodes.Count > 0)
                    {
                        try
                        {
                            // Node keys hold the AccountID as text, as the rebuild loop below sets
                            // them. A failed parse or delete is logged, and the tree stays as it
                            // was.
                            DotDcmDal.CMDal.Instance.DeleteAccount(Int32.Parse(reportsAccountsTree.ActiveNode.Key));
                            AccountList = new List<Account>();
                            // The whole tree is rebuilt from a fresh account list, so it matches
                            // the database after the delete.
                            AccountList.AddRange(DotDcmDal.CMDal.Instance.GetAccounts());
                            reportsAccountsTree.Nodes.Clear();
                            foreach (Account a in AccountList)
                            {
                                reportsAccountsTree.Nodes.Add(a.AccountID.ToString(), a.Name);
                            }
                            reportsAccountsTree.Refresh();

                            // The form then shows a new, empty account, and upgrade mode is
                            // switched off.
                            NewAccount();
                            HideAlertLabels();
                            IsUpgradeMode = false;
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Delete Account failed", ex);
                        }
                    }
                }
            }
        }
        #endregion // Reports Tab Events
        #endregion // Helper Methods
    }
}
