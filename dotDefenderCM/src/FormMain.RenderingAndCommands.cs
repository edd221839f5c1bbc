/*
 * Refreshes the main console's dashboard, license and server views and carries out the server
 * commands behind its menus. RenderDashboardTab drives RenderServers, which merges the server list
 * from the data layer into dtServers and keeps _servers plus the licensed-server counters. It also
 * drives RenderLastAttacks, which redraws the seven-day category chart and puts newer attack
 * events at the top of the recent list. RenderLicenses rebuilds its two tables from the _servers
 * list left by the last server refresh. Add, edit, delete and status commands write through
 * Helper.Instance.Dal, and edits and mode changes then start UpdateChangedRows on a worker thread,
 * which flags status checks and rewrites the matching grid rows on the UI thread through Invoke.
 * ServerToObjectArray fixes the value order that both the table merge and that row rewrite index
 * by position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinStatusBar;
using Microsoft.Win32;
using Bravinia.Logger;
using DotDcmBusinessObjects.Enums;
using DotDcmLib;
using Utility = DotDcmLib.Utility;

namespace dotDefenderCM {
    public partial class FormMain : Form {

        #region Constructors

        #endregion

        #region Support

        /// <summary>
        /// Redraws the category chart from the last seven days of totals and adds newer attack
        /// events to the top of the recent list, keeping at most 300 items. Any exception is
        /// logged, and the controls stay as far as they had been changed.
        /// </summary>
        private void RenderLastAttacks() {
            // get data - only filtered stuff !!!
            System.DateTime now = System.DateTime.Now;
            // The window start is seven days before now in UTC, converted to the long time value
            // the data layer queries by. When the recent list already has items, this start is
            // later replaced by the date of the newest listed event.
            System.DateTime nowTimeT = now.ToUniversalTime();
            long attcksLongTimeT = Utility.DateTime2LongTimeT_long(nowTimeT.Subtract(new System.TimeSpan(7, 0, 0, 0)));
            try {
                // With no servers, the recent list is emptied and the chart gets a single
                // placeholder column with value 1, so it shows a message instead of old data.
                if (0 == Helper.Instance.Dal.GetServers().Count) {
                    Helper.Instance.Log.Report(LogSeverity.Warn, "Helper.Instance.Dal.GetServers - returned zero servers");

                    listRecentAttacks.Items.Clear();
                    ultraChartStats.SuspendLayout();
                    // Chart table changes happen under a lock on the chart object, so they are
                    // serialized with any other code that locks the same object.
                    lock (ultraChartStats) {
                        dtChart.Rows.Clear();
                        dtChart.Columns.Clear();
                        dtChart.Columns.AddRange(new[] { new DataColumn("Category", typeof(string)), new DataColumn("No servers were found", typeof(long)) });
                        dtChart.Rows.Add("No servers were found", 1);
                    }
                    ultraChartStats.ResumeLayout();
                }
                else {
                    List<CategoryAttacksSummary> l = Helper.Instance.Dal.GetTotalAttacksCategorySummary(attcksLongTimeT);
                    // Category totals are sorted by name, so the chart columns come out in
                    // alphabetical order on every refresh.
                    l.Sort(delegate(CategoryAttacksSummary cs1, CategoryAttacksSummary cs2) { return cs1.Category.CompareTo(cs2.Category); });
                    // dt only gathers one int column per category and a single row of amounts.
                    // That row is never added to dt; only its ItemArray is copied into the chart
                    // table below.
                    System.Data.DataTable dt = new DataTable();
                    foreach (CategoryAttacksSummary cs in l) {
                        dt.Columns.Add(new DataColumn(cs.Category, typeof(int)));
                    }
                    DataRow dr = dt.NewRow();
                    foreach (CategoryAttacksSummary cs in l) {
                        dr[cs.Category] = cs.Amount;
                    }
                    l.Clear();

                    // draw
                    ultraChartStats.SuspendLayout();
                    lock (ultraChartStats) {
                        // The chart table is rebuilt from scratch, columns included, because the
                        // set of categories can differ between refreshes.
                        dtChart.Rows.Clear();
                        dtChart.Columns.Clear();
                        // No category totals means the window holds no events, which is shown as
                        // one placeholder column, as in the no-servers case.
                        if (0 == dt.Columns.Count) {
                            dtChart.Columns.AddRange(new[] { new DataColumn("Category", typeof(string)), new DataColumn("No attacks were found", typeof(long)) });
                            dtChart.Rows.Add("No attacks were found", 1);
                        }
                        else {
                            // Columns are copied in the same sorted order as dt, so the values of
                            // dr.ItemArray line up with them by position.
                            foreach (DataColumn dc in dt.Columns) {
                                dtChart.Columns.Add(new DataColumn(dc.Caption, typeof(int)));
                            }
                            dtChart.Rows.Add(dr.ItemArray);
                        }
                    } // lock
                    ultraChartStats.ResumeLayout();

                    // The top item is the newest one shown, so its date becomes the query start
                    // and only events from then on are fetched. If its reference id no longer
                    // resolves to an event, the seven-day start stays.
                    if (0 != listRecentAttacks.Items.Count) {
                        AttackEvent e = Helper.Instance.Dal.GetAttackEvent(listRecentAttacks.Items[0].Tag as String);
                        if (null != e) {
                            attcksLongTimeT = e.Date;
                        }
                    }

                    // render last attacks
                    List<AttackEvent> attacks = Helper.Instance.Dal.GetAttackEvents(attcksLongTimeT, 300);
                    // When no events come back, nothing is touched, so an idle refresh keeps the
                    // current list and selection.
                    if (0 != attacks.Count) {
                        // Events are sorted oldest first and each one is inserted at the front of
                        // the list, so the newest ends at the top, where the next refresh starts.
                        attacks.Sort(delegate(AttackEvent e1, AttackEvent e2) { return e1.Date.CompareTo(e2.Date); });
                        lock (listRecentAttacks) {
                            // Only whether anything was selected is remembered, not which item was
                            // selected.
                            bool selected = false;
                            if (0 < listRecentAttacks.SelectedItems.Count) {
                                selected = true;
                            }
                            foreach (AttackEvent ae in attacks) {
                                UltraListViewItem itm = new UltraListViewItem();
                                // The Tag holds the event's reference id, which the next refresh
                                // resolves back to an event to find its start date.
                                itm.Tag = ae.ReferenceId;
                                itm.Appearance.Image = Helper.Instance.GetAttackIcon(ae.Category);
                                // The label is the event's local time in day/month/year 24-hour
                                // form, a dash, then the category.
                                itm.Value = String.Format("{0} - {1}", Utility.DateTimeLocalFromLongTimeT_Long(ae.Date).ToString("dd/MM/yyyy HH:mm:ss"), ae.Category);
                                listRecentAttacks.Items.Insert(0, itm);
                            }
                            attacks.Clear();
                            // When an item was selected, the selection moves to the newest item at
                            // the top instead of staying on the old item.
                            if (selected) {
                                listRecentAttacks.SelectedItems.Clear();
                                listRecentAttacks.SelectedItems.Add(listRecentAttacks.Items[0]);
                            }
                            // Trims from the bottom, where the oldest items are, down to 300. For
                            // example, with 350 items i runs from 50 down to 1, so the last 50
                            // items are removed and 300 remain.
                            if (300 < listRecentAttacks.Items.Count) {
                                for (int i = listRecentAttacks.Items.Count - 300; 0 < i; i--) {
                                    listRecentAttacks.Items.RemoveAt(listRecentAttacks.Items.Count - 1);
                                }
                            }
                        }
                    } // if

                } // else
            }
            catch (Exception ex) {
                Helper.Instance.Log.Report(LogSeverity.Error, "failed to render last attacks", ex);
            }
        }

        /// <summary>
        /// Merges the current server list into dtServers in place, so existing rows are updated
        /// rather than rebuilt. It also refreshes _servers and the licensed-server counts shown in
        /// the status bar.
        /// </summary>
        private void RenderServers() {
            try {
                // Before the data layer is ready, this only starts database initialization and
                // returns; the grid is drawn on a later refresh.
                if (false == Helper.Instance.Dal.Initialized) {
                    Helper.Instance.Log.Debug3("!Helper.Instance.Dal.Initialized");
                    Helper.Instance.InitDB();
                    return;
                }

                // Both counters restart at zero because they are recounted from the servers on
                // every call. With no servers they stay zero, and the status panel keeps its
                // previous text.
                totalLicensedServers_ = 0;
                availableLicensedServers_ = 0;
                // Painting, row synchronization and layout are suspended while the table changes,
                // so the many row edits below show up as one update.
                gridServers.BeginUpdate();
                gridServers.SuspendRowSynchronization();
                gridServers.SuspendLayout();

                // The grid is resumed even when the refresh fails, so it goes on drawing.
                try {
                    lock (gridServers) {
                        // _servers is the cached list that RenderLicenses and EditServer read
                        // later, so it is replaced on every successful refresh.
                        _servers = Helper.Instance.Dal.GetServers();
                        if (0 == _servers.Count) {
                            (gridServers.DataSource as DataTable).Rows.Clear();
                            Helper.Instance.Log.Report(LogSeverity.Warn, "Helper.Instance.Dal.GetServers - returned zero servers");
                        }
                        else {
                            // Selected rows are remembered by Server ID because rows may be
                            // removed or re-added during the merge.
                            List<int> selectedServers = new List<int>();
                            foreach (UltraGridRow r in gridServers.Selected.Rows) {
                                selectedServers.Add((int)r.Cells["Server ID"].Value);
                            }

                            // Update data source
                            foreach (DataRow dr in dtServers.Select()) {
                                int c = int.Parse(dr["Server ID"].ToString());
                                bool found = false;
                                foreach (Server s in _servers) {
                                    if (s.Id == c) {
                                        found = true;
                                        break;
                                    }
                                }
                                if (false == found) {
                                    dtServers.Rows.Remove(dr);
                                }
                            }

                            foreach (Server s in _servers) {
                                object[] os = ServerToObjectArray(s);
                                // Rows.Contains and Rows.Find look rows up by the table's primary
                                // key, so dtServers must be keyed on Server ID. A server without a
                                // row is added, and one that has a row is updated in place.
                                if (false == dtServers.Rows.Contains(s.Id) && null != os) {
                                    dtServers.Rows.Add(os);
                                }
                                else {
                                    DataRow dr = dtServers.Rows.Find(s.Id);
                                    if (null != dr) {
                                        // Only cells whose value differs are written, so an
                                        // unchanged server leaves its row untouched.
                                        for (int i = 0; i < os.Length; i++) {
                                            if (false == dr[i].Equals(os[i])) {
                                                dr[i] = os[i];
                                            }
                                        }
                                    }
                                } // if-else

                                // A server counts as licensed when its license text is exactly
                                // "Licensed". It also counts as available when it is in Monitoring
                                // or Protection mode. For example, three licensed servers with one
                                // disabled give "Available Servers: 2 / 3".
                                if (s.DotDefenderLicense == "Licensed") {
                                    ++totalLicensedServers_;
                                    if (s.DspID == DspIDType.Monitoring || s.DspID == DspIDType.Protection) {
                                        ++availableLicensedServers_;
                                    }
                                }
                            } // foreach

                            // Selection is restored by id. A remembered server that was removed
                            // has no row left to select.
                            foreach (UltraGridRow r in gridServers.Rows) {
                                int serverId = (int)r.Cells["Server ID"].Value;
                                if (selectedServers.Contains(serverId)) {
                                    r.Selected = true;
                                }
                            }

                            statusStripFormMain.Panels[4].Text = String.Format("Available Servers: {0} / {1}", availableLicensedServers_, totalLicensedServers_);

                            // Every row is restyled after the merge, since its status, mode or
                            // license text may have changed.
                            foreach (UltraGridRow r in gridServers.Rows) {
                                r.Appearance = ChangeRowAppearance(r);
                            }
                        }
                    } // lock
                }
                finally {
                    gridServers.ResumeLayout();
                    gridServers.ResumeRowSynchronization();
                    gridServers.EndUpdate();
                }
            }
            catch (Exception ex) {
                // Only the exception message is logged here, without the exception itself.
                Helper.Instance.Log.Report(LogSeverity.Error, ex.Message);
            }
        }

        /// <summary>
        /// Builds one grid row's values in the column order of dtServers. RenderServers adds and
        /// compares these values by position, and UpdateChangedRows writes them into cells by
        /// index, so any value added or moved here must match the table's columns.
        /// </summary>
        private object[] ServerToObjectArray(Server server) {
            List<Object> ret = new List<object>();
            ret.Add(server.Id);
            ret.Add(server.Name);
            ret.Add(server.HostName);
            ret.Add(Server.GetServerTypeName(server.ServerType));
            // A status task LastRun of 0 shows as "NA"; otherwise only the local date of the last
            // run is shown, without the time.
            if (0 != server.Tasks[TaskType.Status].LastRun) {
                ret.Add(Utility.DateTimeLocalFromLongTimeT_Long(server.Tasks[TaskType.Status].LastRun).ToString("dd/MM/yyyy"));
            }
            else {
                ret.Add("NA");
            }
            // A server that is running now but was not before is shown as, for example,
            // "running(stopped)", keeping its previous status visible.
            if (ServerStatus.running == server.Status) {
                // cache last status 
                ret.Add(ServerStatus.running == server.LastStatus ? server.Status.ToString() : String.Format("{0}({1})", server.Status.ToString(), server.LastStatus.ToString()));
            }
            else {
                // A server that is not running shows only its current status, without the previous
                // one.
                ret.Add(server.Status.ToString());
            }
            ret.Add(server.DspID.ToString());
            ret.Add(server.DspName);
            // A missing version or update flag shows "NA"; otherwise the update flag becomes "Yes"
            // or "No".
            ret.Add(null == server.DotDefenderVersion ? "NA" : server.DotDefenderVersion.ToString());
            ret.Add(null == server.UpdateIsAvailable ? "NA" : server.UpdateIsAvailable.Value ? "Yes" : "No");
            ret.Add(server.DotDefenderLicense);
            ret.Add(Utility.GetLicenseType(server.DotDefenderLicenseType));
            return ret.ToArray();
        }

        /// <summary>
        /// Picks row colours from the cell texts in a fixed order. An expired license wins over a
        /// stopped or Disabled status, which wins over running Protection, and Monitoring comes
        /// last. The row's own appearance object is changed and returned, so a row matching no case
        /// keeps whatever colours that object already had.
        /// </summary>
        private Infragistics.Win.Appearance ChangeRowAppearance(UltraGridRow row) {
            Infragistics.Win.Appearance app = row.Appearance;
            {
                // Any license text that contains "Expired" greys the row out.
                if ((row.Cells["License"].Value as string).Contains("Expired")) {
                    app.ForeColor = Color.Gray;
                    app.BackColor = Color.White;
                }
                else if ((row.Cells["dotDefender Status"].Value as string) == "stopped" || (row.Cells["dotDefender Status"].Value as string) == "Disabled") {
                    // Black at alpha 70 gives faded text on a white background.
                    app.ForeColor = Color.FromArgb(70, Color.Black);
                    app.BackColor = Color.White;
                }
                else if ((row.Cells["Security Profile Mode"].Value as string) == "Protection" && (row.Cells["dotDefender Status"].Value as string) == "running") {
                    // Low-alpha green and blue give light tints behind black text for Protection
                    // and Monitoring rows.
                    app.BackColor = Color.FromArgb(40, Color.Green);
                    app.ForeColor = Color.Black;
                }
                else if ((row.Cells["Security Profile Mode"].Value as string) == "Monitoring") {
                    app.BackColor = Color.FromArgb(50, Color.Blue);
                    app.ForeColor = Color.Black;
                }
            }
            return app;
        }

        /// <summary>
        /// Refreshes only while the Dashboard tab is selected. The tab is matched by its caption
        /// text.
        /// </summary>
        private void RenderDashboardTab() {
            if (ultraTabControl1.SelectedTab.Text == "Dashboard") {
                RenderServers();
                RenderLastAttacks();
            }
        }

        private void RenderLogViewTab() {
            if (ultraTabControl1.SelectedTab.Text == "Log Viewer") {
                // The report is produced only while the browser has no URL, so later visits keep
                // the page already loaded.
                if (null == webBrowserLog.Url) {
                    ProduceLogViewerSummaryReport(true);
                }
            }
        }

        private void RenderLicensesTab() {
            if (ultraTabControl1.SelectedTab.Text == "Licenses") {
                RenderLicenses();
            }
        }

        /// <summary>
        /// Rebuilds both license tables from scratch out of the cached _servers list filled by
        /// RenderServers. It therefore shows the server set of the last server refresh and does not
        /// query again.
        /// </summary>
        private void RenderLicenses() {
            Dictionary<string, LicenseTypeServersSummary> licensesTypesSummaries = new Dictionary<string, LicenseTypeServersSummary>();
            gridLicensesServers.SuspendRowSynchronization();
            gridLicensesServers.SuspendLayout();
            gridLicensesTypes.SuspendRowSynchronization();
            gridLicensesTypes.SuspendLayout();

            dtLicensesTypesSummary.Rows.Clear();
            dtLicensesServers.Rows.Clear();

            foreach (Server s in _servers) {
                // One summary per license type string is created the first time a server of that
                // type is seen.
                if (!licensesTypesSummaries.ContainsKey(s.DotDefenderLicenseType)) {
                    licensesTypesSummaries.Add(s.DotDefenderLicenseType, new LicenseTypeServersSummary(s.DotDefenderLicenseType));
                }

                LicenseTypeServersSummary lsummary = licensesTypesSummaries[s.DotDefenderLicenseType];
                // Each server adds one to its type's Protection, Monitoring or Disabled count, and
                // any other mode adds to Other.
                switch (s.DspID) {
                    case DspIDType.Protection: {
                            lsummary.IncreaseProtection();
                            break;
                        }
                    case DspIDType.Monitoring: {
                            lsummary.IncreaseMonitoring();
                            break;
                        }
                    case DspIDType.Disabled: {
                            lsummary.IncreaseDisabled();
                            break;
                        }
                    default: {
                            lsummary.IncreaseOther();
                            break;
                        }
                }
                // Stores the summary back under its key, so the dictionary holds the updated
                // counts whether the summary type is a class or a struct.
                licensesTypesSummaries[s.DotDefenderLicenseType] = lsummary;

                // render servers table
                string lic = "Never Expires";
                // The expiry text is "NA" for -999 and "Never Expires" for 0. Any other value is
                // turned into days left by CheckLicenseDays, with 0 or fewer shown as "License
                // Expired". For example, 12 days gives "12 Days Left".
                if (-999 == s.DotDefenderExpire) {
                    lic = "NA";
                }
                else if (0 != s.DotDefenderExpire) {
                    int d = Utility.CheckLicenseDays(s.DotDefenderExpire);
                    if (0 < d) {
                        lic = String.Format("{0} Days Left", d);
                    }
                    else {
                        lic = "License Expired";
                    }
                }
                dtLicensesServers.Rows.Add(s.Name, s.HostName, s.Port, s.DotDefenderLicense, Utility.GetLicenseType(s.DotDefenderLicenseType), lic);
            }

            // Summary rows are added only after all servers are counted, one row per license type.
            foreach (LicenseTypeServersSummary ltss in licensesTypesSummaries.Values) {
                dtLicensesTypesSummary.Rows.Add(Utility.GetLicenseType(ltss.LicenseType), ltss.Total, ltss.Protection, ltss.Monitoring, ltss.Disabled, ltss.Other);
            }

            // Both grids are rebound to their refilled tables before layout and synchronization
            // resume.
            gridLicensesTypes.DataSource = dtLicensesTypesSummary;
            gridLicensesTypes.DataBind();
            gridLicensesServers.DataSource = dtLicensesServers;
            gridLicensesServers.DataBind();

            gridLicensesServers.ResumeRowSynchronization();
            gridLicensesServers.ResumeLayout();
            gridLicensesTypes.ResumeRowSynchronization();
            gridLicensesTypes.ResumeLayout();
        }

        /// <summary>
        /// Collects a new server through the Add dialog, starting from blank fields, no SSL and
        /// Apache as the type. The server is stored only when the dialog returns OK.
        /// </summary>
        private void AddServer() {
            Server s = new Server();
            try {
                FormServer fs = new FormServer("Add", s);
                fs.Description = "";
                fs.Hostname = "";
                fs.Password = "";
                fs.ServerName = "";
                fs.UserName = "";
                fs.UseSsl = false;
                fs.ServerType = ServerType.Apache;
                if (DialogResult.OK == fs.ShowDialog()) {
                    try {
                        StoreServerData(fs, s);
                        // A newly added server has no operation mode yet, so its mode and mode
                        // name are set to NA.
                        s.DspID = DspIDType.NA;
                        s.DspName = "NA";

                        int id = 0;
                        // When ServerWasCached returns true, id names an earlier entry, and the
                        // deleted server with that id is restored with the new data instead of a
                        // second entry being added. If no deleted server is found under that id,
                        // nothing is stored.
                        if (Helper.Instance.Dal.ServerWasCached(s, ref id)) {
                            Server ds = Helper.Instance.Dal.GetDeletedServer(id);
                            if (null != ds) {
                                Helper.Instance.Dal.RestoreServer(ds.Id, s);
                            }
                        }
                        else {
                            Helper.Instance.Dal.AddServer(s);
                        }
                    }
                    catch (System.Exception ex) {
                        DotDcmBusinessObjects.Utility.Trace(String.Format(Constants.MsgFailedToAddRemoteInformation, ex.Message), s);
                        Helper.Instance.Log.Report(LogSeverity.Error, ex.Message, ex);
                        MessageBox.Show(Strings.FailedToAddServer, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // The dashboard is redrawn after OK whether storing succeeded or failed.
                    RenderDashboardTab();
                }
            }
            catch (Exception e) {
                // Failures outside the store step are traced and logged without a message box;
                // this includes creating or showing the dialog.
                DotDcmBusinessObjects.Utility.Trace(String.Format(Constants.MsgFailedToAddRemoteInformation, e.Message), s);
                Helper.Instance.Log.Report(LogSeverity.Error, e.Message);
            }
        }

        /// <summary>
        /// Edits exactly one selected server. Zero or several selected rows only show a message.
        /// </summary>
        private void EditServer() {
            SelectedRowsCollection rows = gridServers.Selected.Rows;
            if (rows.Count < 1) {
                MessageBox.Show(Strings.NoItemWasSelectedFromTheList, Strings.Title, MessageBoxButtons.OK);
                return;
            }
            else if (rows.Count > 1) {
                MessageBox.Show(Strings.OnlyOneItemShouldBeSelectedFromTheList, Strings.Title, MessageBoxButtons.OK);
                return;
            }
            Server s = null;
            // The server is taken from _servers, the list of the last refresh, so a server missing
            // from that list leads to the warning below.
            int id = Convert.ToInt32(rows[0].Cells["Server ID"].Value);
            foreach (Server ss in _servers) {
                if (ss.Id == id) {
                    s = ss;
                    break;
                }
            }
            try {
                if (null == s) {
                    MessageBox.Show(Strings.FailToReadServerInfo, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                FormServer fs = new FormServer("Edit", s);
                // Fills the dialog from the server before it is shown.
                RestoreServerData(fs, s);

                if (DialogResult.OK == fs.ShowDialog()) {
                    try {
                        StoreServerData(fs, s);
                        Helper.Instance.Dal.UpdateServerData(s);
                    }
                    catch (System.Exception ex) {
                        DotDcmBusinessObjects.Utility.Trace(String.Format(Constants.MsgFailedToEditRemoteInformation, ex.Message), s);
                        Helper.Instance.Log.Report(LogSeverity.Error, ex.Message, ex);
                        MessageBox.Show(Strings.FailedToUpdateServer, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // update status for that server
                    List<int> ids = new List<int>();
                    // After OK, even when saving failed, the server's id is handed to
                    // UpdateChangedRows on a new thread. That thread flags a status check and
                    // rewrites the grid row without blocking the UI.
                    ids.Add(s.Id);
                    Thread th = new Thread(UpdateChangedRows);
                    th.Start(ids);
                }
            }
            catch (System.Exception e) {
                DotDcmBusinessObjects.Utility.Trace(String.Format(Constants.MsgFailedToEditRemoteInformation, e.Message), s);
                Helper.Instance.Log.Report(LogSeverity.Error, e.Message);
            }
        }

        /// <summary>
        /// Removes the selected servers after a Yes/No confirmation. It returns true when the user
        /// confirmed, even if a removal failed, and false when they declined.
        /// </summary>
        private bool DeleteServer() {
            DialogResult result = MessageBox.Show(Strings.AreYouSureYouWantRemoveTheServerFromTheList, Strings.Title, MessageBoxButtons.YesNo);
            if (DialogResult.Yes == result) {
                Server s;
                // Servers are removed one by one in selection order, from a copy of the selection,
                // which each removed row leaves. The first failure stops the loop, and servers
                // already removed stay removed.
                foreach (UltraGridRow dr in new List<UltraGridRow>(gridServers.Selected.Rows)) {
                    // Each server is read fresh by its row's Server ID. If it no longer exists,
                    // the row is skipped and stays in the grid.
                    s = Helper.Instance.Dal.GetServer(Convert.ToInt32(dr.Cells["Server ID"].Value));
                    if (null != s) {
                        try {
                            Helper.Instance.Dal.RemoveServer(s.Id);
                            // The data layer removal runs first, so the grid row is deleted only
                            // when that removal succeeded. The false argument suppresses the
                            // grid's own delete prompt.
                            dr.Delete(false);
                        }
                        catch (System.Exception e) {
                            DotDcmBusinessObjects.Utility.Trace(String.Format(Constants.MsgFailedToRemoveRemoteInformation, e.Message), s);
                            Helper.Instance.Log.Report(LogSeverity.Error, "failed to remove", e);
                            MessageBox.Show(Strings.FailToRemoveServer, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            break;
                        }
                    }
                }
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Shows details for the selected servers. A row whose server cannot be read is logged and
        /// left out, so the dialog may list fewer servers than were selected.
        /// </summary>
        private void ServersDetails() {
            if (0 == gridServers.Selected.Rows.Count) {
                MessageBox.Show(Strings.NoItemWasSelectedFromTheList, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<Server> servers = new List<Server>();
            Server s;
            foreach (UltraGridRow r in gridServers.Selected.Rows) {
                try {
                    s = Helper.Instance.Dal.GetServer((int)r.Cells["Server ID"].Value);
                    if (null != s) {
                        servers.Add(s);
                    }
                }
                catch (System.Exception e) {
                    Helper.Instance.Log.Report(LogSeverity.Error, e.Message);
                }
            }
            FormServerInfo new_info = new FormServerInfo(servers);
            new_info.ShowDialog();
        }

        /// <summary>
        /// Enables and saves the status task of each selected server, which requests a new status
        /// check. The wait cursor shows during the loop, and the previous cursor is put back
        /// afterwards.
        /// </summary>
        private void CheckStatus() {
            Cursor currentCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            if (0 == gridServers.Selected.Rows.Count) {
                MessageBox.Show(Strings.NoItemWasSelectedFromTheList, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else {
                foreach (UltraGridRow r in gridServers.Selected.Rows) {
                    Server s = Helper.Instance.Dal.GetServer((int)r.Cells["Server ID"].Value);
                    //trigger server check
                    s.Tasks[TaskType.Status].Enabled = true;
                    Helper.Instance.Dal.UpdateServerData(s);
                }
            }
            this.Cursor = currentCursor;
        }

        private void SecurityProfilePublishing() {
            SuggestRefreshAndShowForm(Strings.PublishingDefaultSecurityProfile, new FormPublishConfiguration());
        }

        /// <summary>
        /// ChangedServersIdentifiers is read from the form once SuggestRefreshAndShowForm returns.
        /// The ids are handed to UpdateChangedRows on a new thread so the affected rows get a fresh
        /// status.
        /// </summary>
        private void SettingOperationMode() {
            FormSetOperationMode fsom = new FormSetOperationMode();
            SuggestRefreshAndShowForm(Strings.SettingOperationMode, fsom);
            // update status for those servers
            Thread th = new Thread(UpdateChangedRows);
            th.Start(fsom.ChangedServersIdentifiers);
        }

        /// <summary>
        /// This runs on a worker thread started by EditServer or SettingOperationMode and rewrites the
        /// rows on the UI thread. Its argument must be a List&lt;int&gt; of server ids.
        /// </summary>
        private void UpdateChangedRows(Object objChangedServersIdentifierList) {
            // Thread.Start passes a single object, so the argument is cast back to the list of ids
            // here.
            List<int> changedServersIdentifiers = objChangedServersIdentifierList as List<int>;
            Server server;
            foreach (int ss in changedServersIdentifiers) {
                // Each changed server has its status task enabled and is saved, which requests a
                // new status check.
                server = Helper.Instance.Dal.GetServer(ss);
                //trigger server check
                server.Tasks[TaskType.Status].Enabled = true;
                Helper.Instance.Dal.UpdateServerData(server);
            }
            // Waits three seconds before the servers are read back for display.
            Thread.Sleep(3000);
            // The rows belong to the UI thread, so they are rewritten there; a console closed in the
            // meantime has no rows left to rewrite.
            try {
                // Invoke runs the delegate on the UI thread and blocks this worker thread until
                // the delegate finishes.
                Invoke((MethodInvoker)delegate {
                    foreach (UltraGridRow r in gridServers.Rows) {
                        if (changedServersIdentifiers.Contains(Convert.ToInt32(r.Cells["Server ID"].Value))) {
                            // The row is rebuilt from the server as it is now stored and written
                            // cell by cell by index, which relies on the grid columns following
                            // ServerToObjectArray's order. The row is then restyled.
                            object[] os = ServerToObjectArray(Helper.Instance.Dal.GetServer(Convert.ToInt32(r.Cells["Server ID"].Value)));
                            for (int i = 0; i < os.Length; i++) {
                                r.Cells[i].Value = os[i];
                            }
                            r.Appearance = ChangeRowAppearance(r);
                        }
                    }
                });
            }
            catch (InvalidOperationException) {
            }
        }

        /// <summary>
        /// Shows the status dialog modally; the same dialog is opened by
        /// statusToolStripMenuItem_Click.
        /// </summary>
        private void CentralManagementStatus() {
            FormStatus fs = new FormStatus();
            fs.ShowDialog();
        }

        private void UpdateRules() {
            SuggestRefreshAndShowForm(Strings.UpdatingRules, new FormUpdateRules());
        }

        private void DatabaseConfiguration() {
            FormDatabaseConfig fdc = new FormDatabaseConfig();
            // Database settings are edited in a modal dialog, and nothing here refreshes the views
            // afterwards.
            fdc.ShowDialog();
        }

        #endregion

        #region Event Handlers
        #endregion Event Handlers

        #region ToolStripMenu Event Handlers

        #region Server
        private void addToolStripMenuItem_Click(object sender, EventArgs e) {
            AddServer();
        }

        private void editToolStripMenuItem_Click(object sender, EventArgs e) {
            EditServer();
        }

        #endregion

        #region Tools
        private void securityProfileConfigurationToolStripMenuItem_Click(object sender, EventArgs e) {
            SecurityProfilePublishing();
        }

        /// <summary>
        /// Opens the publish-update dialog directly, without SuggestRefreshAndShowForm.
        /// </summary>
        private void updateToolStripMenuItem_Click(object sender, EventArgs e) {
            FormPublishUpdate fpu = new FormPublishUpdate();
            fpu.ShowDialog();
        }
        #endregion

        #region Help
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e) {
            FormAbout fa = new FormAbout();
            fa.ShowDialog();
        }

        /// <summary>
        /// Refresh redraws the dashboard only while it is the selected tab.
        /// </summary>
        private void toolStripMenuItemRefresh_Click(object sender, EventArgs e) {
            RenderDashboardTab();
        }

        private void toolStripMenuItemHowDoI_Click(object sender, EventArgs e) {
            // Opens the help file named by the form's help provider.
            Help.ShowHelp(this, this.helpProvider.HelpNamespace);
        }
        #endregion

        private void settingwizardToolStripMenuItem_Click(object sender, EventArgs e) {
            OptionsWizard fw = new OptionsWizard();
            fw.ShowDialog();
        }

        private void statusToolStripMenuItem_Click(object sender, EventArgs e) {
            FormStatus fs = new FormStatus();
            fs.ShowDialog();
        }

        private void detailsToolStripMenuItem_Click(object sender, EventArgs e) {
            ServersDetails();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
            this.Close();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
            // The confirmation, the removal and the grid update all happen inside DeleteServer.
            DeleteServer();
        }

        /// <summary>
        /// Edit is enabled only for exactly one selected row, while details and delete need one or
        /// more.
        /// </summary>
        private void contextMenuStrip_Opening(object sender, CancelEventArgs e) {
            this.editToolStripMenuItem.Enabled = (1 == this.gridServers.Selected.Rows.Count);
            this.detailsToolStripMenuItem1.Enabled = (0 < this.gridServers.Selected.Rows.Count);
            this.deleteToolStripMenuItem.Enabled = (0 < this.gridServers.Selected.Rows.Count);
        }
        #endregion ToolStripMenu Event Handlers
    }
}
