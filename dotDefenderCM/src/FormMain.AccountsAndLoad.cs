/*
 * Handles the report-account editor, form startup, server dialog data, dashboard layout and the
 * navigator menu for the main window. RefreshSitesTree and RefreshAccountsTree rebuild the two
 * report trees from the data layer. ExtractAccountSites and CheckIfAccountNameExists then read
 * those trees and the cached AccountList, so the refresh methods must run first.
 * ValidateAccountFields checks the edited tAccount and writes recipient addresses back into it.
 * OnLoad checks the license, sets the help path and initialises the database, then starts a timer
 * whose ticks repaint the tabs and status bar. Menu clicks are dispatched by item text, and the
 * Set License path sends a validated license file to each qualifying server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmComm;
using DotDcmDal;
using DotDcmLib;
using Infragistics.Win.UltraWinDataSource;
using dotDcmReporter;


namespace dotDefenderCM
{
    /// <summary>
    /// Dot Defender CM main form class
    /// </summary>
    public partial class FormMain : Form
    {
        #region Reports
        /// <summary>
        /// Hides the four alert labels that ValidateAccountFields can show, so no error from an
        /// earlier validation stays on screen.
        /// </summary>
        private void HideAlertLabels()
        {
            reportsSitesAlertLabel.Visible = false;
            reportsRecipientEmailAlertLabel.Visible = false;
            reportsAccountNameAlertLabel.Visible = false;
            reportsSchedulingTimeAlertLabel.Visible = false;
        }

        /// <summary>
        /// Copies tAccount.Sites onto the sites tree by key. It clears every check, then checks
        /// each matching site node and expands its server. A server is checked only when all of its
        /// site nodes matched. For example, if a server has sites A and B and the account holds
        /// only A, then A is checked and the server is expanded but stays unchecked.
        /// </summary>
        private void ExtractAccountSites()
        {
            // Turn off the checkboxes of all the sites
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode ServerNode in this.reportsSitesTree.Nodes)
            {
                ServerNode.CheckedState = CheckState.Unchecked;
                ServerNode.Expanded = false;
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode SiteNode in ServerNode.Nodes)
                {
                    SiteNode.CheckedState = CheckState.Unchecked;
                }
            }

            // This second pass runs after the reset, so checks left over from a previously shown
            // account cannot remain.
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode ServerNode in this.reportsSitesTree.Nodes)
            {
                // Starts true and is cleared by any unmatched site node. A server with no site
                // nodes therefore keeps true and ends up checked.
                bool AllSitesWithinServerAreSelectedAccordingToTheAccountDal = true; 
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode SiteNode in ServerNode.Nodes)
                {
                    bool SiteNodeCorrespondsWithASiteContainedByTheAccountDalCurrent = false;
                    // Every account site is compared with no break, so a duplicate entry only
                    // checks the same node again.
                    foreach (Site SiteCurrent in tAccount.Sites)
                    {
                        // the site node key is [Site Server ID]_ddcmsite_[SiteName]
                        if (SiteNode.Cells.Node.Key.ToString() == SiteCurrent.ServerID.ToString() + "_ddcmsite_" + SiteCurrent.Name)
                        {
                            SiteNode.CheckedState = CheckState.Checked;
                            // The parent server is expanded for any selected site, even when it is
                            // not fully selected, so the selection is visible.
                            SiteNode.Parent.Expanded = true;
                            SiteNodeCorrespondsWithASiteContainedByTheAccountDalCurrent = true;
                        }
                    }
                    // One unmatched site node is enough to keep the server node unchecked.
                    if (!SiteNodeCorrespondsWithASiteContainedByTheAccountDalCurrent)
                        AllSitesWithinServerAreSelectedAccordingToTheAccountDal = false;

                }

                if (AllSitesWithinServerAreSelectedAccordingToTheAccountDal)
                    ServerNode.CheckedState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Resets the editor to a blank Account with a placeholder name, a scheduling value of 24
        /// and no recipients, then rebuilds both trees. An exception is logged rather than thrown,
        /// which can leave the form only partly reset.
        /// </summary>
        private void NewAccount()
        {
            try
            {
                tAccount = new Account();

                reportsAccountNameText.Text = "Account Name";
                this.reportsSchedulingText.Value = 24;
                mRecipient.Clear();

                // Rebuilding the sites tree replaces its nodes, which drops the previous account's
                // selection.
                RefreshSitesTree();
                RefreshAccountsTree();
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "run New Account raise an exception", ex);
            }
        }		//end private void NewAccount()

        /// <summary>
        /// Builds one top-level node per server, keyed by its Id and showing its host name. Each
        /// named site gets a child keyed "&lt;Id&gt;_ddcmsite_&lt;Name&gt;", the exact form
        /// ExtractAccountSites compares against. For example, server 7 with site "shop" gives the
        /// key "7_ddcmsite_shop". If a site lookup throws partway through, the tree is left holding
        /// only the servers added so far.
        /// </summary>
        private void RefreshSitesTree()
        {
            try
            {
                List<Server> services = CMDal.Instance.GetServers();
                // The tree is cleared only after GetServers succeeds, so a failed server lookup
                // leaves the old tree in place.
                this.reportsSitesTree.Nodes.Clear();
 
                foreach (Server dotDefender in services)
                {
                    Infragistics.Win.UltraWinTree.UltraTreeNode node = this.reportsSitesTree.Nodes.Add(String.Format("{0}", dotDefender.Id)); //key
                    node.Text = dotDefender.HostName;
                    List<Site> sites = CMDal.Instance.GetServerSites(dotDefender.Id);
                    foreach (Site site in sites)
                    {
                        // A site with an empty name gets no node, so it can never be selected for
                        // an account.
                        if (site.Name != "")
                        {
                            Infragistics.Win.UltraWinTree.UltraTreeNode node1 = node.Nodes.Add(String.Format("{0}_ddcmsite_{1}", dotDefender.Id, site.Name)); //key
                            node1.Text = site.Name; 
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Refresh sites tree failed", ex);
            }
        }

        /// <summary>
        /// Replaces AccountList with a fresh copy from the data layer and rebuilds the accounts
        /// tree. Each node is keyed by the AccountID text and labelled with the account name.
        /// CheckIfAccountNameExists searches this list, so the duplicate-name check is only as
        /// current as the last call here.
        /// </summary>
        private void RefreshAccountsTree()
        {
            try
            {
                // A new empty list is assigned before the fetch, so if GetAccounts throws, the
                // name check sees no existing accounts.
                AccountList = new List<Account>();
                AccountList.AddRange(CMDal.Instance.GetAccounts());

                this.reportsAccountsTree.Nodes.Clear();
                foreach (Account account in AccountList)
                {
                    this.reportsAccountsTree.Nodes.Add(account.AccountID.ToString(), account.Name);
                }
                this.reportsAccountsTree.Refresh();
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Refresh Accounts tree failed", ex);
            }
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, so each alert label reflects the
        /// current input. It returns true only if all checks pass. The name must be non-empty, pass
        /// IsValidAccountNameString, be at most 256 characters and be unused unless IsUpgradeMode
        /// is set. There must be at least one site, at least one recipient with a valid email, and
        /// a non-empty scheduling field.
        /// </summary>
        private bool ValidateAccountFields()
        {
            bool res = true;

            if (this.reportsAccountNameText.Text == "" || !IsValidAccountNameString(this.reportsAccountNameText.Text) || reportsAccountNameText.Text.Length > 256)   
            {
                res = false;
                this.reportsAccountNameAlertLabel.Text = "You must enter valid account name.";

                this.reportsAccountNameAlertLabel.Visible = true;
            }
            else
            {
                // CheckIfAccountNameExists is evaluated first and shows the label on a clash. In
                // upgrade mode the else branch hides the label again, so a clash neither fails
                // validation nor stays visible.
                if (CheckIfAccountNameExists() == false && IsUpgradeMode == false)
                    res = false;
                else
                    this.reportsAccountNameAlertLabel.Visible = false;
            }

            // An account with no selected sites is rejected.
            if (Sites.Length < 1)
            {
                res = false;
                this.reportsSitesAlertLabel.Visible = true;
            }
            else
            {
                this.reportsSitesAlertLabel.Visible = false;
            }

            if (mRecipient.Rows.Count < 1)
            {
                res = false;
                this.reportsRecipientEmailAlertLabel.Visible = true;
            }
            else
            {
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in this.recipientsGrid.Rows)
                {
                    if (!DotDcmLib.Utility.IsEmail(row.Cells[0].Text))
                    {
                        this.reportsRecipientEmailAlertLabel.Visible = true;
                        res = false;
                        break;
                    }

                    tAccount.Recipients[row.Index].Address = row.Cells[0].Text;

                    // The label is hidden after each valid row; a later invalid row shows it again
                    // before breaking.
                    this.reportsRecipientEmailAlertLabel.Visible = false;
                }
            }

            // Only emptiness is checked here; no range is applied to the scheduling value.
            if (this.reportsSchedulingText.Text == "")
            {
                res = false;
                this.reportsSchedulingTimeAlertLabel.Visible = true;
            }
            else
            {
                this.reportsSchedulingTimeAlertLabel.Visible = false;
            }

            return res;
        }

        /// <summary>
        /// Returns false when the entered name exactly matches, case-sensitively, an account in
        /// AccountList, and true when it is free. On a match it also sets and shows the alert text.
        /// </summary>
        private bool CheckIfAccountNameExists()
        {
            foreach (Account account in AccountList)
            {
                if (account.Name == this.reportsAccountNameText.Text)
                {
                    this.reportsAccountNameAlertLabel.Text = "Account name already exists";
                    this.reportsAccountNameAlertLabel.Visible = true;
                    return false;
                }
            }
            return true;
        }
        #endregion

        private void SuggestRefresh(string beforeWhat)
        {
        }

        /// <summary>
        /// Shows frm modally, so the call blocks until the dialog closes.
        /// </summary>
        private void SuggestRefreshAndShowForm(string beforeWhat, Form frm)
        {
            SuggestRefresh(beforeWhat);
            frm.ShowDialog();
        }

        /// <summary>
        /// The timer is disabled for the whole render pass, so no tick can fire while the tabs are
        /// being repainted. If a render method throws, the timer stays disabled.
        /// </summary>
        private void timerRenderServers_Tick(object sender, EventArgs e)
        {
            timerRenderServers.Enabled = false;
            RenderDashboardTab();
            RenderLogViewTab();
            RenderLicensesTab();
            SetStatusBar();
            timerRenderServers.Enabled = true;
        }

        /// <summary>
        /// Fills four status panels: SQL server state, database state, service state, and database
        /// use by the service. The last panel shows the "normal" text when InUse is true and the
        /// "abnormal" text otherwise. Only NullReferenceException is caught here; any other
        /// exception reaches the caller.
        /// </summary>
        private void SetStatusBar()
        {
            try
            {
                statusStripFormMain.Panels[0].Text = String.Format("SQL Server: {0}", CMDal.GetDatabaseServerStatus(Helper.Instance.GetConnectionString()));
                statusStripFormMain.Panels[1].Text = String.Format("Database: {0}", CMDal.GetDatabaseStatus(Helper.Instance.GetConnectionString()));
                statusStripFormMain.Panels[2].Text = String.Format("Service: {0}", GetServiceStatus());
                if (DotDcmLib.Utility.GetDBUtilizationInfo().InUse)
                {
                    statusStripFormMain.Panels[3].Text = String.Format(Strings.DBUsageByService, Strings.ServiceUsesDBNormally);
                }
                else
                {
                    statusStripFormMain.Panels[3].Text = String.Format(Strings.DBUsageByService, Strings.ServiceUsesDBAbnormally);
                }
            }
            catch (NullReferenceException) { }
        }

        /// <summary>
        /// Returns the text of the status of the service named by Constants.DcmServiceName. Any
        /// exception, not only a missing service, is reported as "Uninstalled".
        /// </summary>
        private string GetServiceStatus()
        {
            string res = null;
            try
            {
                res = ServiceManager.GetServiceStatus(Constants.DcmServiceName).ToString();
            }
            catch (Exception)
            {
                res = "Uninstalled";
            }

            return res;
        }
        /// <summary>
        /// Called after constructor.
        /// </summary>
        /// <param name="e"></param>
        override protected void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            string path = Application.StartupPath;
            int i = 0;
            
            // A failed license check calls Application.Exit. Otherwise the settings wizard opens
            // only on the first start, because IsFirstStart clears its flag as it reads it.
            if (!CheckForLicense())
            {
                Application.Exit();
            }
            else if( IsFirstStart() )
            {
                this.settingwizardToolStripMenuItem_Click(this, e);
            }

            // Strips the last two path segments from the startup folder. For example,
            // C:\App\bin\libs becomes C:\App after both passes. The second pass only runs if the
            // first one found a separator that was not at index 0.
            for (int j = 1; j <= 2; j++)
            {
                if (1 == j)
                {
                    i = path.LastIndexOf(Path.DirectorySeparatorChar);
                }
                else
                {
                    if (0 < i)
                    {
                        i = path.LastIndexOf(Path.DirectorySeparatorChar);
                    }
                }

                if (0 <= i)
                {
                    path = path.Substring(0, i); //remove "libs" and "bin" from path
                }
            }

            // If i is 0 or negative, a separator was missing or sat at index 0. In that case the
            // help path is left unset and only an error is logged. The File.Exists check below
            // still runs on whatever HelpNamespace already held.
            if (0 == i || 0 > i)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, String.Format("Incorrect path to application: {0}", path));
            }
            else
            {
                // The trimmed path and HelpFileName are joined directly, with no separator
                // inserted between them.
                helpProvider.HelpNamespace = String.Format(@"{0}{1}", path, HelpFileName);
            }

            // A missing help file is only logged and does not stop startup; the "How Do I" item
            // logs its own failure later.
            if (!File.Exists(helpProvider.HelpNamespace))
            {
                Helper.Instance.Log.Error(String.Format("Incorrect path to application help: {0}", helpProvider.HelpNamespace));
            }

            // The interval is read from configuration before the timer is started further down.
            timerRenderServers.Interval = GuiConfig.Instance.RenderServersInterval;

            SetStatusBar();

            // This preset result stays in place if InitDB throws, and the exception is logged
            // instead of stopping the load.
            ActionResult ar = new ActionResult(false, "", "");

            try
            {
                ar = Helper.Instance.InitDB();
                if (!ar.IsOk)
                {
                    Helper.Instance.Log.Error(Strings.FailedToConnectToDb);
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "init db", ex);
            }

            // Called a second time so the panels reflect the result of database initialisation,
            // not the state before it.
            SetStatusBar();

            // The timer starts before the direct render calls below, which draw the first view
            // without waiting one interval.
            timerRenderServers.Start();

            RenderServers();

            RenderLastAttacks();

            RenderLicenses();
        }	//end protected override void OnLoad(EventArgs e)

        /// <summary>
        /// Returns the stored first-run flag. When it is true, the flag is cleared and saved at
        /// once, so a later call returns false even if the wizard was cancelled.
        /// </summary>
        private bool IsFirstStart()
        {
            bool res = GuiConfig.Instance.FirstTime;
            if( true == res )
            {
                GuiConfig.Instance.FirstTime = false;
                GuiConfig.Instance.Save();
            }
            return res;
        }
        /// <summary>
        /// A double-click does the same as the Details menu item.
        /// </summary>
        private void listViewServer_DoubleClick(object sender, EventArgs e)
        {
            detailsToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Copies the server dialog fields into server. The domain is reset to empty first, then
        /// the user name is split on backslashes. Exactly one backslash splits it: "CORP\admin"
        /// gives domain "CORP" and user "admin". No backslash, or more than one as in "a\b\c",
        /// stores the whole text as the user name with an empty domain.
        /// </summary>
        private void StoreServerData(FormServer form, Server server)
        {
            server.Name = form.ServerName;
            server.HostName = form.Server.HostName;
            server.Port = form.Port;
            server.Description = form.Description;
            server.DotDefenderDomain = "";
            server.DotDefenderPassword = form.Password;
            if (form.UserName.Contains("\\"))
            {
                string userName = form.UserName;
                string[] tempStrArr = userName.Split(new string[] { "\\" }, System.StringSplitOptions.None);
                if (2 == tempStrArr.Length)
                {
                    server.DotDefenderDomain = tempStrArr[0];
                    server.DotDefenderUserName = tempStrArr[1];
                }
                else
                {
                    server.DotDefenderUserName = form.UserName;
                }
            }
            else
            {
                server.DotDefenderUserName = form.UserName;
            }
            server.UseSSL = form.UseSsl;
            server.ServerType = form.ServerType;
        }

        /// <summary>
        /// Does the reverse of StoreServerData. A non-empty domain is joined back to the user name
        /// with a backslash, so "CORP" and "admin" show as "CORP\admin" again.
        /// </summary>
        private void RestoreServerData(FormServer form, Server server)
        {
            form.ServerName = server.Name;
            form.Hostname = server.HostName;
            form.Port = server.Port;
            form.Description = server.Description;
            form.Password = server.DotDefenderPassword;
            if( "" == server.DotDefenderDomain)
            {
                form.UserName = server.DotDefenderUserName;
            }
            else
            {
                form.UserName = String.Format("{0}\\{1}", server.DotDefenderDomain, server.DotDefenderUserName);
            }
            form.UseSsl = server.UseSSL;
            form.ServerType = server.ServerType;
        }	//end private void RestoreServerData(FormServer form, Server server)


        /// <summary>
        /// A message box opens only when the tooltip has text to show.
        /// </summary>
        private void statusDBUtilization_Click(object sender, EventArgs e)
        {
            if( 0 < statusDBUtilization.ToolTipText.Length)
            {
                MessageBox.Show(statusDBUtilization.ToolTipText, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void setOperationModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingOperationMode();
        }

        #region Statistic
        //change the report type and save to file path that the user decides
        private void CreateCMReport(ReportType reportType)
        {
            // Only .xls files are offered, and the report is built only if the user confirms a
            // file name; cancelling does nothing.
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Excel Files (*.xls)|*.xls";
            
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                LicensesReporter.Instance.BuildReport(reportType, saveFileDialog1.FileName);
            }
        }

        #endregion


        //move all panels accordingly when grpDashboard Size change
        private void grpDashboard_Resize( object sender, EventArgs e)
        {
            // The navigator takes the full height minus an 8 px margin at top and bottom. The
            // width it leaves is split between the stats group (4/6) and the last-attacks group
            // (2/6) across the top 2/5 of the height, with servers filling the lower 3/5.
            Size gap = new Size( 0, 0 );
            Size offset = new Size( 8, 8 );

            //set navigator group
            grpDashboardNav.Size = new Size( grpDashboardNav.Width, grpDashboard.Height - 2 * offset.Height );
            grpDashboardNav.Location = new Point( grpDashboardNav.Left, offset.Height );

            //all other groups must fit offset from navigator group
            gap.Width = grpDashboard.Width - grpDashboardNav.Width;
            // For example, a 1000x500 group with a 200-wide navigator gives a gap of 800x500.
            gap.Height = grpDashboard.Height;

            //set servers group
            grpServers.Width = gap.Width - 2 * offset.Width;
            // Division runs before multiplication and truncates. With a 500 height, 500/5*3 = 300,
            // and 300-8-3 = 289 high, placed at y = 200+4 = 204.
            grpServers.Height = gap.Height / 5 * 3 - offset.Height - ( offset.Height / 2 - 1 );
            grpServers.Location = new Point( grpDashboardNav.Width + offset.Width, gap.Height / 5 * 2 + offset.Height / 2 );

            //set statistic group
            grpStats.Width = gap.Width / 6 * 4 - offset.Width;
            // With an 800 gap, the stats width is 800/6*4 = 532, minus 8 = 524, and the height is
            // 200-16 = 184.
            grpStats.Height = gap.Height / 5 * 2 - 2 * offset.Height;
            grpStats.Location = new Point( grpDashboardNav.Width + offset.Width, offset.Height );

            //set attacks group
            grpLastAttacks.Width = gap.Width / 6 * 2 - 2 * offset.Width;
            grpLastAttacks.Height = gap.Height / 5 * 2 - 2 * offset.Height;
            // The group is right-aligned. The width is 800/6*2-16 = 250, so x = 200+800-250-8 =
            // 742, leaving a 10 px space after stats, which ends at 732.
            grpLastAttacks.Location = new Point( grpDashboardNav.Width + gap.Width - grpLastAttacks.Width - offset.Width, offset.Height );
        }

        #region Event Viewer
        //move all panels accordingly when grpLogViev Size change
        private void grpLogViewer_Resize( object sender, EventArgs e)
        {
            // A 50 px navigation bar sits at the top with 8 px margins, and the attack events fill
            // the rest. For example, a 600x400 viewer gives a 584x50 bar at (8,8) and a 584x334
            // events group at (8,58), ending 8 px above the bottom.
            Size offset = new Size( 8, 8 );                

            grpLogVwrNav.Width = grpLogViewer.Width - 2 * offset.Width;
            grpLogVwrNav.Height = 50;
            grpLogVwrNav.Location = new Point( offset.Width, offset.Height );

            grpAttackEvents.Width = grpLogViewer.Width - 2 * offset.Width;
            grpAttackEvents.Height = grpLogViewer.Height - 2 * offset.Height - grpLogVwrNav.Height;
            grpAttackEvents.Location = new Point( offset.Width, offset.Height + grpLogVwrNav.Height );
        }
        #endregion

        private void grpDashboardNav_Resize( object sender, EventArgs e)
        {
            // The navigator is inset 2 px on every side of its group.
            explorerMainNavigator.Location = new Point( 2, 2 );
            explorerMainNavigator.Size = new Size( grpDashboardNav.Width - 4, grpDashboardNav.Height - 4);
        }

        private void gridServers_DoubleClickRow(object sender, Infragistics.Win.UltraWinGrid.DoubleClickRowEventArgs e)
        {
            ServersDetails();
        }

        /// <summary>
        /// Dispatches on the item's displayed text. The case strings must match the item texts
        /// exactly, and any text without a case is ignored.
        /// </summary>
        private void explorerMainNavigator_ItemClick(object sender, Infragistics.Win.UltraWinExplorerBar.ItemEventArgs e)
        {
            switch (e.Item.Text)
            {
                case "Add":
                    AddServer();
                    break;
                case "Edit":
                    EditServer();
                    break;
                case "Delete":
                    DeleteServer();
                    break;
                case "Details":
                    ServersDetails();
                    break;

                case "Set License":
                    // A blank Server is preset so the catch below always has an object to trace,
                    // even before any lookup has run.
                    Server server = new Server();
                    try
                    {
                        // Together with the next check, exactly one selected row gets past this
                        // point, although the loop below is written for several.
                        if (gridServers.Selected.Rows.Count > 1)
                        {
                            MessageBox.Show(Owner, "Please select just one server for setting a license", "Set License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        if (gridServers.Selected.Rows.Count == 0)
                        {
                            MessageBox.Show(Owner, "Please select at least one server for setting a license", "Set License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }

                        List<Server> serversToSetLicense = new List<Server>();
                        float version = 0;

                        foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in gridServers.Selected.Rows)
                        {
                            // The "Server ID" cell is cast to int. A row whose server is not found
                            // is skipped without a message.
                            server = Helper.Instance.Dal.GetServer((int)row.Cells["Server ID"].Value);
                            if (server != null)
                            {
                                version = 0;
                                // Hyphens are removed before parsing. The version must exceed
                                // 3.83, so "3.84" passes and "3.83" gets the error box. An
                                // unparsable version is skipped with no message.
                                if (float.TryParse(server.DotDefenderVersion.Replace("-", ""), out version))
                                {
                                    if (version > 3.83)
                                    {
                                        serversToSetLicense.Add(server);
                                    }
                                    else
                                    {
                                        MessageBox.Show(Owner, "\"Set License\" feature is supported by version 3.84 and above.", String.Format("Can not set license for {0}", server.Name), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                        }
                        // SetLicense runs only when at least one server qualified.
                        if (serversToSetLicense.Count > 0)
                        {
                            SetLicense(serversToSetLicense.ToArray());
                        }
                    }
                    catch (Exception ex)
                    {
                        // server is either the last server looked up or the blank preset.
                        DotDcmBusinessObjects.Utility.Trace(String.Format("Failed to set License, exception: {0}", ex.Message), server);
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
                    }

                    break;

                case "Security Profile Publishing":
                    SecurityProfilePublishing();
                    break;

                case "Set Operation Mode":
                    SettingOperationMode();
                    break;

                case "Settings Wizard":
                    OptionsWizard optionsWizard = new OptionsWizard();
                    optionsWizard.ShowDialog();
                    break;

                case "Status":
                    CentralManagementStatus();
                    break;

                case "Update Rules":
                    UpdateRules();
                    break;
                case "Database Configuration":
                    DatabaseConfiguration();
                    break;
                case "Configure License":
                    LicenseConfigure();
                    break;

                case "Executive Report":
                    CreateCMReport(ReportType.ExecutiveReport);
                    break;

                case "Detailed Report":
                    CreateCMReport(ReportType.DetailedReport);
                    break;
                case "How Do I":
                    try
                    {
                        // Uses the help path set in OnLoad; any failure to open it is logged.
                        Help.ShowHelp(this, helpProvider.HelpNamespace);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Run help file Failed", ex);
                    }
                    break;
                case "About":
                    FormAbout formAbout = new FormAbout();
                    formAbout.ShowDialog();
                    break;
            }
        }

        private void LicenseConfigure()
        {
            // Opens the license dialog modally on the path returned by GetLicensePath.
            FormLicense formLicense = new FormLicense(GetLicensePath());
            formLicense.ShowDialog();
        }

        /// <summary>
        /// Asks for a license file, reads its text and validates it by file name. ValidationOk and
        /// ValidationFailed both lead to sending; Expired gets its own message, and any other
        /// result gets the "corrupted" message. One summary box lists a result line for each
        /// server.
        /// </summary>
        private void SetLicense(Server[] servers)
        {
            StringBuilder statusBuilder = new StringBuilder();
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Title = "Choose license file";
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = "License Text File (*.txt)|*.txt|All Files(*.*)|*.*";
            openFileDialog.FilterIndex = 0;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string licenseBody;
                // The whole file is read through the dialog's stream before validation runs.
                using (StreamReader sr = new StreamReader(openFileDialog.OpenFile()))
                {
                    licenseBody = sr.ReadToEnd();
                }
                // Preset so that a check which throws falls through to the "corrupted" message.
                ValidationResult result = ValidationResult.CheckFailed;
                try
                {
                    result = dotDefenderLicense.CheckLicenseFile(openFileDialog.FileName);
                }
                catch (Exception ex)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Unable to check license file", ex);
                }
                if ((result == ValidationResult.ValidationOk) || (result == ValidationResult.ValidationFailed))
                {
                    // Carriage returns are stripped, so the body is sent with "\n" line endings
                    // only.
                    licenseBody = licenseBody.Replace("\r", "");
                    foreach (Server server in servers)
                    {
                        // A separate communicator is built for each server, using HTTPS when
                        // UseSSL is set. Its domain may be empty, as StoreServerData leaves it.
                        Communicator communicator = new Communicator(server.HostName, server.Port, server.UseSSL ? Transport.TransportProtocol.Https : Transport.TransportProtocol.Http);
                        communicator.SetCredentional(server.DotDefenderUserName, server.DotDefenderPassword, server.DotDefenderDomain);
                        string setLicenseResult = null;
                        try
                        {
                            setLicenseResult = communicator.SetLicense(licenseBody);
                            // A non-null reply counts as success and null as failure. An exception
                            // adds a "Check params" line, and the loop goes on to the next server.
                            if (setLicenseResult != null)
                            {
                                statusBuilder.AppendFormat("{0}: Set license succeded.\n", server.Name);
                            }
                            else
                            {
                                statusBuilder.AppendFormat("{0}: Set license failed.\n", server.Name);
                            }
                        }
                        catch (Exception)
                        {
                            statusBuilder.AppendFormat("{0}: Check params.\n", server.Name);
                        }


                    }
                    MessageBox.Show(Owner, statusBuilder.ToString(), "Set License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else if (result == ValidationResult.Expired)
                {
                    MessageBox.Show
                        (
                            Owner,
                            String.Format("Set license failed, License has expired."),
                            "Set License",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk
                        );
                }
                else
                {
                    MessageBox.Show(Owner, String.Format("Set license failed, License may be corrupted."), "Set License", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

    }	//end public class FormMain : Form
}
