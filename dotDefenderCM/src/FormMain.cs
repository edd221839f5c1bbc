/*
 * Builds the main console window. The constructor loads a style set and sets up the in-memory
 * DataTables behind the servers grid, the license grids, the statistics chart and the report
 * recipients grid. It also prepares the log viewer buttons and their tooltips. The Sites property
 * turns the check state of the report sites tree into Site objects, looking servers and sites up
 * through the data access singleton. CheckForLicense checks the license file located by
 * GetLicensePath and, for an invalid, missing or expired license, opens the license import dialog
 * and reports whether the user completed it. Both license methods log a fatal entry and ask the
 * application to exit when an exception escapes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using ListView = Infragistics.Win.UltraWinListView.UltraListView;
using System.Data;
using Infragistics.Win.UltraWinTree;
using System.Security.Principal;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Xml.Schema;
using Microsoft.Win32;
using Bravinia.Logger;
using dotDcmLogViewer;
using System.ComponentModel.Design;
using DotDcmLib;
using DotDcmComm;

namespace dotDefenderCM
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Starts with a backslash, so it can be appended directly to a folder path that has no
        /// trailing separator.
        /// </summary>
        const string HelpFileName = @"\dotDefender CM\doc\dotDefenderQuickStartCM.pdf";

	    /// <summary>
	    /// Three report outline texts, each a superset of the one before. The executive outline
	    /// lists summary sections only, the technical one adds an Events Listing with a Summary,
	    /// and the full one adds a Detailed entry under it. Entries are separated by CRLF pairs, so
	    /// each is followed by a blank line, and tabs plus spaces indent the sub-entries.
	    /// </summary>
	    const string ReportPreviewExecutiveContent = "- Executive Summary\r\n\r\n" +
		    "- Application Level Attacks Summary\r\n\r\n    - Overview\r\n\r\n" +
		    "\t    - Server View\r\n\r\n\t    - Website View\r\n\r\n" +
		    "- Glossary";

	    const string ReportPreviewTechnicalContent = "- Executive Summary\r\n\r\n" +
		    "- Application Level Attacks Summary\r\n\r\n    - Overview\r\n\r\n" +
		    "\t    - Server View\r\n\r\n\t    - Website View\r\n\r\n" +
		    "- Events Listing\r\n\r\n\t    - Summary\r\n\r\n- Glossary";

	    /// <summary>
	    /// Differs from the technical outline only by the extra Detailed entry before the Glossary.
	    /// </summary>
	    const string ReportPreviewFullContent = "- Executive Summary\r\n\r\n" +
		    "- Application Level Attacks Summary\r\n\r\n    - Overview\r\n\r\n" +
		    "\t    - Server View\r\n\r\n\t    - Website View\r\n\r\n" +
		    "- Events Listing\r\n\r\n\t    - Summary\r\n\r\n\t    - Detailed\r\n\r\n- Glossary";

        /// <summary>
        /// Backs gridServers and is keyed on the hidden Server ID column, so each server appears at
        /// most once; adding a second row with the same ID throws a ConstraintException.
        /// </summary>
        DataTable dtServers;
        /// <summary>
        /// Feeds ultraChartStats as a table of category and value pairs, and starts with a single
        /// placeholder row.
        /// </summary>
        DataTable dtChart;
        /// <summary>
        /// Per license type counts of servers, split into Total, Protection, Monitoring, Disabled
        /// and Other columns.
        /// </summary>
        DataTable dtLicensesTypesSummary;
        /// <summary>
        /// One row per server, holding its port, license, license type and expiration text.
        /// </summary>
        DataTable dtLicensesServers;

        int totalLicensedServers_;
        int availableLicensedServers_;

        #region Fields

        List<Server> _servers;
        /// <summary>
        /// Its ClientIPs member starts as an empty array rather than null.
        /// </summary>
        SearchFields _searchFields;
        HtmlGenerator m_htmlGen;
        String mLogVwrLastUrl;

        //added for Report Tab view
        private DataTable mRecipient;
        /// <summary>
        /// Single-column list of the report types that reportTypeCombo offers in the recipients
        /// grid.
        /// </summary>
        private DataTable mReportTypeComboData;
        /// <summary>
        /// Created at field initialization, so it already exists when the constructor binds it as
        /// the Report Type value list.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraCombo reportTypeCombo = new Infragistics.Win.UltraWinGrid.UltraCombo();
        private Account tAccount;
        private List<Account> AccountList;
        private bool IsUpgradeMode;
        private int fixCheckBoxFlag;

        private string mOutputDirectory;
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusStripFormMain;
        private System.Windows.Forms.ImageList statusImageList;
        private System.Windows.Forms.Timer timerRenderServers;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem1;
        private System.Windows.Forms.HelpProvider helpProvider;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageDashboard;
        private Infragistics.Win.AppStyling.Runtime.AppStylistRuntime appStylistRuntime1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageLogViewer;
        private System.Windows.Forms.Panel ultraTabPageDashboard_Fill_Panel;
        private System.Windows.Forms.Panel ultraTabPageDashboard_Fill_Panel_Fill_Panel;
        private Infragistics.Win.Misc.UltraGroupBox grpDashboard;
        private Infragistics.Win.Misc.UltraGroupBox grpLastAttacks;
        private Infragistics.Win.Misc.UltraGroupBox grpStats;
        private Infragistics.Win.Misc.UltraGroupBox grpServers;
        private Infragistics.Win.UltraWinChart.UltraChart ultraChartStats;
        private Infragistics.Win.UltraWinListView.UltraListView listRecentAttacks;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource ultraDataSource1;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridServers;
        private Infragistics.Win.Misc.UltraGroupBox grpLogViewer;
        private Infragistics.Win.Misc.UltraGroupBox grpAttackEvents;
        private Infragistics.Win.Misc.UltraGroupBox grpDashboardNav;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar explorerMainNavigator;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraGridBagLayoutPanel ultraGridBagLayoutPanel1;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
        private System.Windows.Forms.WebBrowser webBrowserLog;
        private Infragistics.Win.Misc.UltraGroupBox grpLogVwrNav;
        private Infragistics.Win.Misc.UltraButton btnLogVwrBack;
        private Infragistics.Win.Misc.UltraButton btnLogVwrHome;
        private Infragistics.Win.Misc.UltraButton btnLogVwrNext;
        private Infragistics.Win.Misc.UltraButton btnLogVwrReport;
        private Infragistics.Win.Misc.UltraButton btnLogVwrSearch;
        private Infragistics.Win.Misc.UltraButton btnLogVwrPrint;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
        private Infragistics.Win.Misc.UltraButton btnLogViewerRefresh;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraGroupBox grpLicenses;
        private Infragistics.Win.Misc.UltraGroupBox grpLicensesServers;
        private Infragistics.Win.Misc.UltraGroupBox grpLicensesTypes;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridLicensesServers;
        private Infragistics.Win.UltraWinGrid.UltraGrid gridLicensesTypes;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl3;
        private Infragistics.Win.Misc.UltraGroupBox grpReports;
        private Infragistics.Win.Misc.UltraGroupBox grpReportsAccountInformation;
        private Infragistics.Win.Misc.UltraGroupBox grpReportsAccountsList;
        private Infragistics.Win.Misc.UltraButton reportsDeleteButton;
        private Infragistics.Win.Misc.UltraButton reportsEditButton;
        private Infragistics.Win.UltraWinTree.UltraTree reportsAccountsTree;
        private Infragistics.Win.Misc.UltraLabel reportsRecipientEmailAlertLabel;
        private Infragistics.Win.Misc.UltraLabel reportsAccountNameAlertLabel;
        private Infragistics.Win.Misc.UltraLabel reportsSchedulingTimeAlertLabel;
        private Infragistics.Win.UltraWinTree.UltraTree reportsSitesTree;
        private Infragistics.Win.Misc.UltraGroupBox grpReportsSitesTree;
        private Infragistics.Win.Misc.UltraLabel reportsSitesAlertLabel;
        private Infragistics.Win.Misc.UltraButton reportsSaveButton;
        private Infragistics.Win.Misc.UltraButton reportsNewButton;
        private Infragistics.Win.Misc.UltraButton reportsAddRecipientButton;
        private Infragistics.Win.UltraWinGrid.UltraGrid recipientsGrid;
        private Infragistics.Win.Misc.UltraGroupBox grpReportsRecipientsGrid;
        private Infragistics.Win.Misc.UltraButton reportsRemoveRecipientButton;
        private Infragistics.Win.Misc.UltraLabel reportsSchedulingTimeLabel;
        private Infragistics.Win.Misc.UltraLabel reportsAccountNameLabel;
        private Infragistics.Win.Misc.UltraGroupBox reportsToolBarGrp;
        private Infragistics.Win.Misc.UltraGroupBox grpMainReportExample;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewApplicationLabel;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewSummeryLabel;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewDetailsTitleLabel;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewSecondApplicationLabel;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewDataLabel;
        private Infragistics.Win.Misc.UltraLabel reportspreviewServerLabel;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox reportsPreviewLogo;
        private Infragistics.Win.Misc.UltraGroupBox grpReportsPreviewContent;
        private Infragistics.Win.Misc.UltraLabel reportsPreviewContents;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor reportsPreviewContentText;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor reportsSchedulingText;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor reportsAccountNameText;
        private Infragistics.Win.Misc.UltraLabel reportsInHoursLabel;

        /// <summary>
        /// These panels are created by field initializers, which run before the constructor body,
        /// so they already exist when the constructor starts.
        /// </summary>
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripStatusLabelDatabaseStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripStatusLabelServiceStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripStatusLabelSqlStatus = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripAvailableServers = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusDBUtilization = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();

        #endregion

        /// <summary>
        /// Builds a new array on every read from the check state of reportsSitesTree. The tree is
        /// treated as two levels: top-level nodes keyed by a numeric server ID, and child nodes
        /// keyed by a server ID plus a site name. When nothing is checked, the result is an empty
        /// array.
        /// </summary>
        public Site[] Sites
        {
            get
            {
                List<Site> sites = new List<Site>();
                // Only top-level nodes and their direct children are visited; any deeper nodes are
                // ignored.
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in this.reportsSitesTree.Nodes)
                {
                    // A fully checked server contributes every site the data layer returns for it,
                    // and its children are not read, so the same site is not added twice. The node
                    // key must parse as an integer, or int.Parse throws a FormatException.
                    if (node.CheckedState == CheckState.Checked)
                    {
                        sites.AddRange(DotDcmDal.CMDal.Instance.GetServerSites(int.Parse(node.Key)));
                    }
                    else
                    {
                        // Reached for unchecked and indeterminate servers, so a partially checked
                        // server contributes only its checked children.
                        foreach (Infragistics.Win.UltraWinTree.UltraTreeNode child in node.Nodes)
                        {
                            if (child.CheckedState == CheckState.Checked)
                            {
                                // A child key is the server ID, then the marker _ddcmsite_, then
                                // the site name; for example, 7_ddcmsite_Default Web Site splits
                                // into 7 and Default Web Site.
                                string[] keyParts = child.Key.Split(new String[] { "_ddcmsite_" }, StringSplitOptions.None);
                                // A key without the marker gives one part, and a site name that
                                // itself contains the marker gives three parts; both cases are
                                // skipped without any error.
                                if (keyParts.Length == 2)
                                {
                                    Site currSite = new Site();
                                    // The server ID part must be numeric, or int.Parse throws a
                                    // FormatException out of the property getter.
                                    currSite.ServerID = int.Parse(keyParts[0]);
                                    currSite.Name = keyParts[1];
                                    // The host name comes from a server lookup made once per
                                    // checked child, so several checked sites of one server repeat
                                    // the same lookup.
                                    currSite.Hostname = DotDcmDal.CMDal.Instance.GetServer(currSite.ServerID).HostName;
                                    sites.Add(currSite);
                                }
                            }
                        }
                    }
                }
                return sites.ToArray();
            }
        }

        /// <summary>
        /// The order of steps matters here. InitializeComponent creates the controls that the rest
        /// of the constructor configures. The recipients grid is also bound to mRecipient before
        /// its band columns are styled by index, because the band takes its columns from the bound
        /// table.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();
            // The style set is read from resource bytes, and the stream is disposed as soon as
            // StyleManager.Load returns.
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(Properties.Resources.StyleSet))
            {
                Infragistics.Win.AppStyling.StyleManager.Load(stream, true);
            }
            _servers = new List<Server>();
            _searchFields.ClientIPs = new string[0];

            // Columns are added to the existing dtServers table, which this constructor does not
            // create. The Hidden column mapping keeps Server ID out of the bound columns, while
            // the column stays available as the key.
            dtServers.Columns.AddRange(new DataColumn[] {
				new DataColumn("Server ID", typeof(Int32), "", MappingType.Hidden),
				new DataColumn("Server Name", typeof(String)),
				new DataColumn("Hostname/IP", typeof(String)),
				new DataColumn("Server Type", typeof(String)),
				new DataColumn("Last Checked", typeof(String)),
				new DataColumn("dotDefender Status", typeof(String)),
				new DataColumn("Security Profile Mode", typeof(String)),
				new DataColumn("Security Profile Name", typeof(String)),
				new DataColumn("Version", typeof(String)),
				new DataColumn("Update Available", typeof(String)),
				new DataColumn("License", typeof(String)),
                new DataColumn("License Type", typeof(String))
			});
            // The single-column primary key lets a server's row be found by ID with Rows.Find, and
            // it rejects duplicate IDs.
            dtServers.PrimaryKey = new DataColumn[] { dtServers.Columns[0] };
            this.gridServers.DataSource = this.dtServers;

            // Summary
            dtLicensesTypesSummary = new DataTable();
            dtLicensesTypesSummary.Columns.AddRange(new DataColumn[] {
                new DataColumn("License Type", typeof(String)),
                new DataColumn("Total", typeof(Int32)),
                new DataColumn("Protection", typeof(Int32)),
                new DataColumn("Monitoring", typeof(Int32)),
                new DataColumn("Disabled", typeof(Int32)),
                new DataColumn("Other", typeof(Int32))
            });

            // Servers
            dtLicensesServers = new DataTable();
            dtLicensesServers.Columns.AddRange(new DataColumn[] {
                new DataColumn("Server Name", typeof(String)),
                new DataColumn("Hostname", typeof(String)),
                new DataColumn("Port", typeof(Int32)),
                new DataColumn("License", typeof(String)),
                new DataColumn("License Type", typeof(String)),
                new DataColumn("Expiration", typeof(String))
            });

            dtChart.Columns.AddRange(new DataColumn[] {
				new DataColumn("Category", typeof(String)),
				new DataColumn(" ", typeof(Int64))
			});

            // A placeholder row with an empty category and a value of zero gives the chart one
            // data point to bind to before any statistics are loaded.
            dtChart.Rows.Add(new Object[] { "", 0 });

            // The chart's data settings are replaced with a fresh DataAppearance before dtChart is
            // attached and bound.
            this.ultraChartStats.Data = new Infragistics.UltraChart.Resources.Appearance.DataAppearance();
            this.ultraChartStats.DataSource = this.dtChart;
            this.ultraChartStats.DataBind();

            // Both gradient colors are cleared on each log viewer button, so neither end of the
            // background gradient is drawn.
            btnLogVwrBack.Appearance.BackColor = Color.Transparent;
            btnLogVwrBack.Appearance.BackColor2 = Color.Transparent;
            btnLogVwrNext.Appearance.BackColor = Color.Transparent;
            btnLogVwrNext.Appearance.BackColor2 = Color.Transparent;
            btnLogVwrHome.Appearance.BackColor = Color.Transparent;
            btnLogVwrHome.Appearance.BackColor2 = Color.Transparent;
            btnLogVwrPrint.Appearance.BackColor = Color.Transparent;
            btnLogVwrPrint.Appearance.BackColor2 = Color.Transparent;
            btnLogVwrSearch.Appearance.BackColor = Color.Transparent;
            btnLogVwrSearch.Appearance.BackColor2 = Color.Transparent;
            btnLogVwrReport.Appearance.BackColor = Color.Transparent;
            btnLogVwrReport.Appearance.BackColor2 = Color.Transparent;
            btnLogViewerRefresh.Appearance.BackColor = Color.Transparent;
            btnLogViewerRefresh.Appearance.BackColor2 = Color.Transparent;

            // Tooltips are set for six navigation buttons; the refresh button gets a transparent
            // background but no tooltip here.
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrBack,
                            new UltraToolTipInfo("Back", ToolTipImage.Info, "", DefaultableBoolean.Default));
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrHome,
                            new UltraToolTipInfo("Home", ToolTipImage.Info, "", DefaultableBoolean.Default));
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrNext,
                            new UltraToolTipInfo("Forward", ToolTipImage.Info, "", DefaultableBoolean.Default));
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrPrint,
                            new UltraToolTipInfo("Print", ToolTipImage.Info, "", DefaultableBoolean.Default));
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrReport,
                            new UltraToolTipInfo("Report", ToolTipImage.Info, "", DefaultableBoolean.Default));
            ultraToolTipManager1.SetUltraToolTip(btnLogVwrSearch,
                            new UltraToolTipInfo("Search", ToolTipImage.Info, "", DefaultableBoolean.Default));

            // These appearance settings apply to every tooltip shown through this manager.
            ultraToolTipManager1.Appearance.BorderAlpha = Alpha.Opaque;
            ultraToolTipManager1.Appearance.BorderColor = Color.Black;
            ultraToolTipManager1.Appearance.BackColor = Color.White;
            ultraToolTipManager1.Appearance.ForeColor = Color.SkyBlue;
            ultraToolTipManager1.DisplayStyle = ToolTipDisplayStyle.UltraTip;

            this.m_htmlGen = new HtmlGenerator(dotDefenderCM.Program.CurrentDirectoryPath);
            // Added for Report Tab View
            fixCheckBoxFlag = 0;

            // Columns added by name only are of type string, so every recipient cell holds text.
            mRecipient = new DataTable();
            mRecipient.Columns.Add("Email Address");
            mRecipient.Columns.Add("Report Type");
            mRecipient.Columns.Add("Properties");

            mReportTypeComboData = new DataTable();
            mReportTypeComboData.Columns.Add("ReportType");
            // The row order sets the dropdown order: Full, then Technical, then Executive.
            mReportTypeComboData.Rows.Add(new Object[] { "Full" });
            mReportTypeComboData.Rows.Add(new Object[] { "Technical" });
            mReportTypeComboData.Rows.Add(new Object[] { "Executive" });

            this.reportTypeCombo.DataSource = this.mReportTypeComboData;
            this.recipientsGrid.DataSource = this.mRecipient;

            // The indexes follow the order of mRecipient's columns. Index 2 is Properties, shown
            // as an always-visible button, and index 1 is Report Type, a dropdown list drawn from
            // reportTypeCombo. Reordering the columns of mRecipient would apply these styles to
            // the wrong columns.
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[2].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[2].CellButtonAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[2].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[2].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[1].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[1].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[1].ValueList = this.reportTypeCombo;
            this.recipientsGrid.DisplayLayout.Bands[0].Columns[1].Layout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
            // The combo's only column is set to a third of the grid width; for a 600-pixel grid it
            // is 200 pixels wide. The width is taken once here, so resizing the grid later does
            // not change it.
            this.reportTypeCombo.DisplayLayout.Bands[0].Columns[0].Width = this.recipientsGrid.Width / 3;
            this.recipientsGrid.DataBind();

            HideAlertLabels();

            this.reportsSitesAlertLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.reportsRecipientEmailAlertLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.reportsAccountNameAlertLabel.Appearance.ForeColor = System.Drawing.Color.Red;
            this.reportsSchedulingTimeAlertLabel.Appearance.ForeColor = System.Drawing.Color.Red;

            this.IsUpgradeMode = false;

            // Output goes next to the executable, taken from the executable's path, so it does
            // not depend on the working directory the console was started from.
            FileInfo fi = new FileInfo(Application.ExecutablePath);
            mOutputDirectory = fi.DirectoryName;
        }

        /// <summary>
        /// Returns true when the license is valid or all licensed servers are in use. It also
        /// returns true when the user closes the import dialog with OK after an error, missing or
        /// expired result. A cancelled dialog, any result the switch does not handle, or an
        /// exception leaves the result false.
        /// </summary>
        private bool CheckForLicense()
        {
            bool licenseExists = false;
            string filePath = GetLicensePath();

            try
            {
                // The path may be empty or relative when GetLicensePath failed or found no AppRoot
                // value; CheckLicense receives it unchanged.
                DotDcmLib.ValidationResult result = DotDcmLib.CmLicense.CheckLicense(filePath);

                switch (result)
                {
                    case ValidationResult.ERROR:
                        // The three failure cases differ only in their message text. Each one
                        // opens the import dialog on the same path and accepts an OK result
                        // without checking the license again.
                        System.Windows.Forms.MessageBox.Show("License is invalid, the file may be corrupted.\n" +
                                        "Click OK to open the License Import dialog.\n\n",
                                            "Information",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                        FormLicense licForm = new FormLicense(filePath);
                        if (licForm.ShowDialog() == DialogResult.OK)
                        {
                            licenseExists = true;
                        }

                        break;
                    case ValidationResult.NO_LICENSE:
                        System.Windows.Forms.MessageBox.Show("License not found.\n" +
                                        "Click OK to open the License Import dialog.\n\n",
                                            "Information",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                        FormLicense licForm1 = new FormLicense(filePath);
                        if (licForm1.ShowDialog() == DialogResult.OK)
                        {
                            licenseExists = true;
                        }

                        break;
                    case ValidationResult.OUT_OF_DATE:
                        System.Windows.Forms.MessageBox.Show("License has expired.\n" +
                                        "Click OK to open the License Import dialog.\n\n",
                                            "Information",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);

                        FormLicense licForm2 = new FormLicense(filePath);
                        if (licForm2.ShowDialog() == DialogResult.OK)
                        {
                            licenseExists = true;
                        }
                        break;
                    case ValidationResult.VALID:
                        licenseExists = true;
                        break;
                    // Treated as licensed, so having no free server slot does not stop the console
                    // from continuing.
                    case ValidationResult.ALL_SERVERS_IN_USE:
                        licenseExists = true;
                        break;                        
                }
            }
            catch (Exception c)
            {
                // Application.Exit only asks the message loops to close; execution continues here
                // and the method still returns false.
                Helper.Instance.Log.Report(LogSeverity.Fatal, "Failed to check license", c);
                System.Windows.Forms.Application.Exit();
            }
            return licenseExists;
        }

        /// <summary>
        /// Builds the license file path from the AppRoot value under a local machine registry key.
        /// AppRoot is used as a prefix with no separator added, so it has to end in a backslash;
        /// for example, C:\App\ gives C:\App\etc\license.dat.
        /// </summary>
        private string GetLicensePath()
        {
            string dir = "";
            try
            {
                // CreateSubKey opens the key for writing and creates it when it is absent, so it
                // needs write access to HKLM; without that access, the exception it raises sends
                // control to the catch block.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Bravinia\dotDefender CM\Central Log\aclogsvc");
                
                // A missing value gives null, and appending to null yields just etc\license.dat, a
                // path relative to the working directory. A non-string value throws an
                // InvalidCastException before dir changes.
                dir  = (string)key.GetValue("AppRoot");//Location of application (bin).
                dir += @"etc\license.dat";
            }
            catch (Exception f)
            {
                // Every exception here happens before dir is assigned, so the caller receives an
                // empty path while the exit is pending.
                Helper.Instance.Log.Report(LogSeverity.Fatal, "Unable to get AppRoot value from registry", f);
                System.Windows.Forms.Application.Exit();
                return dir;

            }
            return dir;
        }
    }
}
