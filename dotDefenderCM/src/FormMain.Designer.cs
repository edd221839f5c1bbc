using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;

namespace dotDefenderCM
{
	public partial class FormMain : Form
	{
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem5 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem6 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem7 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem8 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem9 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem10 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem11 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem12 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup3 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem13 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem14 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup4 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem15 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem ultraExplorerBarItem16 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem();
            Infragistics.Win.Appearance appearance14_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.UltraChart.Resources.Appearance.PaintElement paintElement99 = new Infragistics.UltraChart.Resources.Appearance.PaintElement();
            Infragistics.UltraChart.Resources.Appearance.ColumnChartAppearance columnChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ColumnChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance97 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect97 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.View3DAppearance view3DAppearance97 = new Infragistics.UltraChart.Resources.Appearance.View3DAppearance();
            Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6_1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override _reportsSitesTree_Override = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Add Recipient", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Edit Account", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Add Account", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo4 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Delete Recipient", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo5 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Delete Account", Infragistics.Win.ToolTipImage.Default, "", Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo6 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Save Account", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusBarElementSQLServer = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusBarElementDatabase = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusBarElementService = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusBarElementDbUsage = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel statusBarElementAvailableServers = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTabDashboard = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTabLogViewer = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Column 0");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Column 1");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn3 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Column 2");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn ultraDataColumn4 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Column 3");
            this.ultraTabPageDashboard = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.ultraTabPageDashboard_Fill_Panel = new System.Windows.Forms.Panel();
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel = new System.Windows.Forms.Panel();
            this.grpDashboard = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpDashboardNav = new Infragistics.Win.Misc.UltraGroupBox();
            this.explorerMainNavigator = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar();
            this.grpLastAttacks = new Infragistics.Win.Misc.UltraGroupBox();
            this.listRecentAttacks = new Infragistics.Win.UltraWinListView.UltraListView();
            this.grpStats = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraChartStats = new Infragistics.Win.UltraWinChart.UltraChart();
            this.grpServers = new Infragistics.Win.Misc.UltraGroupBox();
            this.gridServers = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.detailsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ultraTabPageLogViewer = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpLogViewer = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpLogVwrNav = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnLogViewerRefresh = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrReport = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrSearch = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrPrint = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrHome = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrNext = new Infragistics.Win.Misc.UltraButton();
            this.btnLogVwrBack = new Infragistics.Win.Misc.UltraButton();
            this.grpAttackEvents = new Infragistics.Win.Misc.UltraGroupBox();
            this.webBrowserLog = new System.Windows.Forms.WebBrowser();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpLicenses = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpLicensesServers = new Infragistics.Win.Misc.UltraGroupBox();
            this.gridLicensesServers = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpLicensesTypes = new Infragistics.Win.Misc.UltraGroupBox();
            this.gridLicensesTypes = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.ultraTabPageControl3 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.grpReports = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpReportsAccountInformation = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportsInHoursLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsAccountNameText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.reportsSitesAlertLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsSchedulingText = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.grpMainReportExample = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpReportsPreviewContent = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportsPreviewContentText = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.reportsPreviewContents = new Infragistics.Win.Misc.UltraLabel();
            this.reportsPreviewLogo = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.reportsPreviewDataLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportspreviewServerLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsPreviewSummeryLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsPreviewDetailsTitleLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsPreviewSecondApplicationLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsPreviewApplicationLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsSchedulingTimeAlertLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsAccountNameAlertLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsSchedulingTimeLabel = new Infragistics.Win.Misc.UltraLabel();
            this.reportsAccountNameLabel = new Infragistics.Win.Misc.UltraLabel();
            this.grpReportsSitesTree = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportsSitesTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.reportsRecipientEmailAlertLabel = new Infragistics.Win.Misc.UltraLabel();
            this.grpReportsRecipientsGrid = new Infragistics.Win.Misc.UltraGroupBox();
            this.recipientsGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.grpReportsAccountsList = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportsAccountsTree = new Infragistics.Win.UltraWinTree.UltraTree();
            this.reportsToolBarGrp = new Infragistics.Win.Misc.UltraGroupBox();
            this.reportsAddRecipientButton = new Infragistics.Win.Misc.UltraButton();
            this.reportsEditButton = new Infragistics.Win.Misc.UltraButton();
            this.reportsNewButton = new Infragistics.Win.Misc.UltraButton();
            this.reportsRemoveRecipientButton = new Infragistics.Win.Misc.UltraButton();
            this.reportsDeleteButton = new Infragistics.Win.Misc.UltraButton();
            this.reportsSaveButton = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.dtServers = new System.Data.DataTable();
            this.dtChart = new System.Data.DataTable();
            this.statusStripFormMain = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.statusImageList = new System.Windows.Forms.ImageList(this.components);
            this.timerRenderServers = new System.Windows.Forms.Timer(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.appStylistRuntime1 = new Infragistics.Win.AppStyling.Runtime.AppStylistRuntime(this.components);
            this.ultraDataSource1 = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            this.ultraGridBagLayoutPanel1 = new Infragistics.Win.Misc.UltraGridBagLayoutPanel();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.ultraTabPageDashboard.SuspendLayout();
            this.ultraTabPageDashboard_Fill_Panel.SuspendLayout();
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDashboard)).BeginInit();
            this.grpDashboard.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpDashboardNav)).BeginInit();
            this.grpDashboardNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.explorerMainNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLastAttacks)).BeginInit();
            this.grpLastAttacks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listRecentAttacks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStats)).BeginInit();
            this.grpStats.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraChartStats)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpServers)).BeginInit();
            this.grpServers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridServers)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.ultraTabPageLogViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogViewer)).BeginInit();
            this.grpLogViewer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLogVwrNav)).BeginInit();
            this.grpLogVwrNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpAttackEvents)).BeginInit();
            this.grpAttackEvents.SuspendLayout();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicenses)).BeginInit();
            this.grpLicenses.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicensesServers)).BeginInit();
            this.grpLicensesServers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicensesServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicensesTypes)).BeginInit();
            this.grpLicensesTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicensesTypes)).BeginInit();
            this.ultraTabPageControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpReports)).BeginInit();
            this.grpReports.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsAccountInformation)).BeginInit();
            this.grpReportsAccountInformation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsAccountNameText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsSchedulingText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMainReportExample)).BeginInit();
            this.grpMainReportExample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsPreviewContent)).BeginInit();
            this.grpReportsPreviewContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsPreviewContentText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsSitesTree)).BeginInit();
            this.grpReportsSitesTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsSitesTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsRecipientsGrid)).BeginInit();
            this.grpReportsRecipientsGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.recipientsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsAccountsList)).BeginInit();
            this.grpReportsAccountsList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsAccountsTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsToolBarGrp)).BeginInit();
            this.reportsToolBarGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtServers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageDashboard
            // 
            this.ultraTabPageDashboard.Controls.Add(this.ultraTabPageDashboard_Fill_Panel);
            this.ultraTabPageDashboard.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageDashboard.Name = "ultraTabPageDashboard";
            this.ultraTabPageDashboard.Size = new System.Drawing.Size(1020, 544);
            // 
            // ultraTabPageDashboard_Fill_Panel
            // 
            this.ultraTabPageDashboard_Fill_Panel.Controls.Add(this.ultraTabPageDashboard_Fill_Panel_Fill_Panel);
            this.ultraTabPageDashboard_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ultraTabPageDashboard_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabPageDashboard_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageDashboard_Fill_Panel.Name = "ultraTabPageDashboard_Fill_Panel";
            this.ultraTabPageDashboard_Fill_Panel.Size = new System.Drawing.Size(1020, 544);
            this.ultraTabPageDashboard_Fill_Panel.TabIndex = 0;
            // 
            // ultraTabPageDashboard_Fill_Panel_Fill_Panel
            // 
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Controls.Add(this.grpDashboard);
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Name = "ultraTabPageDashboard_Fill_Panel_Fill_Panel";
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.Size = new System.Drawing.Size(1020, 544);
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.TabIndex = 0;
            // 
            // grpDashboard
            // 
            this.grpDashboard.Controls.Add(this.grpDashboardNav);
            this.grpDashboard.Controls.Add(this.grpLastAttacks);
            this.grpDashboard.Controls.Add(this.grpStats);
            this.grpDashboard.Controls.Add(this.grpServers);
            this.grpDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpDashboard.Location = new System.Drawing.Point(0, 0);
            this.grpDashboard.Name = "grpDashboard";
            this.grpDashboard.Size = new System.Drawing.Size(1020, 544);
            this.grpDashboard.TabIndex = 0;
            this.grpDashboard.Resize += new System.EventHandler(this.grpDashboard_Resize);
            // 
            // grpDashboardNav
            // 
            this.grpDashboardNav.Controls.Add(this.explorerMainNavigator);
            this.grpDashboardNav.Location = new System.Drawing.Point(6, 10);
            this.grpDashboardNav.Name = "grpDashboardNav";
            this.grpDashboardNav.Size = new System.Drawing.Size(181, 548);
            this.grpDashboardNav.TabIndex = 7;
            this.grpDashboardNav.Resize += new System.EventHandler(this.grpDashboardNav_Resize);
            // 
            // explorerMainNavigator
            // 
            appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
            ultraExplorerBarItem1.Settings.AppearancesLarge.Appearance = appearance13;
            appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            ultraExplorerBarItem1.Settings.AppearancesSmall.Appearance = appearance14;
            ultraExplorerBarItem1.Text = "Add";
            appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            ultraExplorerBarItem2.Settings.AppearancesLarge.Appearance = appearance15;
            appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            ultraExplorerBarItem2.Settings.AppearancesSmall.Appearance = appearance16;
            ultraExplorerBarItem2.Text = "Edit";
            appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            ultraExplorerBarItem3.Settings.AppearancesLarge.Appearance = appearance22;
            appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            ultraExplorerBarItem3.Settings.AppearancesSmall.Appearance = appearance17;
            ultraExplorerBarItem3.Text = "Delete";
            appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            ultraExplorerBarItem4.Settings.AppearancesLarge.Appearance = appearance21;
            appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            ultraExplorerBarItem4.Settings.AppearancesSmall.Appearance = appearance18;
            ultraExplorerBarItem4.Text = "Details";
            appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            ultraExplorerBarItem5.Settings.AppearancesLarge.Appearance = appearance20;
            appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            ultraExplorerBarItem5.Settings.AppearancesSmall.Appearance = appearance19;
            ultraExplorerBarItem5.Text = "Set License";
            ultraExplorerBarGroup1.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem1,
            ultraExplorerBarItem2,
            ultraExplorerBarItem3,
            ultraExplorerBarItem4,
            ultraExplorerBarItem5});
            ultraExplorerBarGroup1.Text = "Servers";
            ultraExplorerBarGroup2.Expanded = false;
            appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
            ultraExplorerBarItem6.Settings.AppearancesSmall.Appearance = appearance7;
            ultraExplorerBarItem6.Settings.MaxLines = 3;
            ultraExplorerBarItem6.Text = "Security Profile Publishing";
            appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            ultraExplorerBarItem7.Settings.AppearancesSmall.Appearance = appearance8;
            ultraExplorerBarItem7.Text = "Set Operation Mode";
            appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            ultraExplorerBarItem8.Settings.AppearancesSmall.Appearance = appearance9;
            ultraExplorerBarItem8.Text = "Settings Wizard";
            appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            ultraExplorerBarItem9.Settings.AppearancesSmall.Appearance = appearance10;
            ultraExplorerBarItem9.Text = "Status";
            appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
            ultraExplorerBarItem10.Settings.AppearancesSmall.Appearance = appearance11;
            ultraExplorerBarItem10.Text = "Update Rules";
            appearance38.Image = global::dotDefenderCM.Properties.Resources.database_process;
            ultraExplorerBarItem11.Settings.AppearancesLarge.Appearance = appearance38;
            appearance12.Image = global::dotDefenderCM.Properties.Resources.database_process;
            ultraExplorerBarItem11.Settings.AppearancesSmall.Appearance = appearance12;
            ultraExplorerBarItem11.Text = "Database Configuration";
            ultraExplorerBarItem11.Visible = false;
            appearance6.Image = global::dotDefenderCM.Properties.Resources.icon_key;
            ultraExplorerBarItem12.Settings.AppearancesSmall.Appearance = appearance6;
            ultraExplorerBarItem12.Text = "Configure License";
            ultraExplorerBarGroup2.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem6,
            ultraExplorerBarItem7,
            ultraExplorerBarItem8,
            ultraExplorerBarItem9,
            ultraExplorerBarItem10,
            ultraExplorerBarItem11,
            ultraExplorerBarItem12});
            ultraExplorerBarGroup2.Text = "Tools";
            ultraExplorerBarGroup3.Expanded = false;
            appearance37.Image = ((object)(resources.GetObject("appearance38.Image")));
            ultraExplorerBarItem13.Settings.AppearancesSmall.Appearance = appearance37;
            ultraExplorerBarItem13.Text = "Executive Report";
            appearance39.Image = ((object)(resources.GetObject("appearance39.Image")));
            ultraExplorerBarItem14.Settings.AppearancesSmall.Appearance = appearance39;
            ultraExplorerBarItem14.Text = "Detailed Report";
            ultraExplorerBarGroup3.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem13,
            ultraExplorerBarItem14});
            ultraExplorerBarGroup3.Text = "Export License Reports";
            appearance5.Image = ((object)(resources.GetObject("appearance12.Image")));
            ultraExplorerBarItem15.Settings.AppearancesSmall.Appearance = appearance5;
            ultraExplorerBarItem15.Text = "How Do I";
            appearance14_1.Image = ((object)(resources.GetObject("appearance37.Image")));
            ultraExplorerBarItem16.Settings.AppearancesSmall.Appearance = appearance14_1;
            ultraExplorerBarItem16.Text = "About";
            ultraExplorerBarGroup4.Items.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarItem[] {
            ultraExplorerBarItem15,
            ultraExplorerBarItem16});
            ultraExplorerBarGroup4.Text = "Help";
            this.explorerMainNavigator.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            ultraExplorerBarGroup1,
            ultraExplorerBarGroup2,
            ultraExplorerBarGroup3,
            ultraExplorerBarGroup4});
            appearance36.TextTrimming = Infragistics.Win.TextTrimming.Default;
            this.explorerMainNavigator.ItemSettings.AppearancesLarge.Appearance = appearance36;
            this.explorerMainNavigator.ItemSettings.MaxLines = 2;
            this.explorerMainNavigator.Location = new System.Drawing.Point(4, 9);
            this.explorerMainNavigator.Name = "explorerMainNavigator";
            this.explorerMainNavigator.Size = new System.Drawing.Size(180, 545);
            this.explorerMainNavigator.TabIndex = 7;
            this.explorerMainNavigator.ItemClick += new Infragistics.Win.UltraWinExplorerBar.ItemClickEventHandler(this.explorerMainNavigator_ItemClick);
            // 
            // grpLastAttacks
            // 
            this.grpLastAttacks.Controls.Add(this.listRecentAttacks);
            this.grpLastAttacks.Location = new System.Drawing.Point(687, 3);
            this.grpLastAttacks.Name = "grpLastAttacks";
            this.grpLastAttacks.Size = new System.Drawing.Size(306, 160);
            this.grpLastAttacks.TabIndex = 5;
            this.grpLastAttacks.Text = "Latest Attacks";
            // 
            // listRecentAttacks
            // 
            this.listRecentAttacks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listRecentAttacks.Location = new System.Drawing.Point(3, 16);
            this.listRecentAttacks.MainColumn.VisiblePositionInDetailsView = 0;
            this.listRecentAttacks.Name = "listRecentAttacks";
            this.listRecentAttacks.Size = new System.Drawing.Size(300, 141);
            this.listRecentAttacks.TabIndex = 0;
            this.listRecentAttacks.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
            this.listRecentAttacks.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ClearItemCacheAndResizeToFitData;
            this.listRecentAttacks.ItemDoubleClick += new Infragistics.Win.UltraWinListView.ItemDoubleClickEventHandler(this.listRecentAttacks_ItemDoubleClick);
            // 
            // grpStats
            // 
            this.grpStats.Controls.Add(this.ultraChartStats);
            this.grpStats.Location = new System.Drawing.Point(193, 3);
            this.grpStats.Name = "grpStats";
            this.grpStats.Size = new System.Drawing.Size(485, 163);
            this.grpStats.TabIndex = 4;
            this.grpStats.Text = "Statistics";
            // 
            // ultraChartStats
            // 
            this.ultraChartStats.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            paintElement99.ElementType = Infragistics.UltraChart.Shared.Styles.PaintElementType.None;
            paintElement99.Fill = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            this.ultraChartStats.Axis.PE = paintElement99;
            this.ultraChartStats.Axis.X.Extent = 47;
            this.ultraChartStats.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.ultraChartStats.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X.Labels.Visible = false;
            this.ultraChartStats.Axis.X.LineThickness = 1;
            this.ultraChartStats.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.X.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.X.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.X.TickmarkIntervalType = Infragistics.UltraChart.Shared.Styles.AxisIntervalType.Automatic;
            this.ultraChartStats.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.X.Visible = false;
            this.ultraChartStats.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ultraChartStats.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.ultraChartStats.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.X2.Labels.Visible = false;
            this.ultraChartStats.Axis.X2.LineThickness = 1;
            this.ultraChartStats.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.X2.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.X2.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.X2.TickmarkIntervalType = Infragistics.UltraChart.Shared.Styles.AxisIntervalType.Automatic;
            this.ultraChartStats.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.X2.Visible = false;
            this.ultraChartStats.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ultraChartStats.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            this.ultraChartStats.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Far;
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChartStats.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Y.LineThickness = 1;
            this.ultraChartStats.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Y.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Y.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.Y.TickmarkInterval = 40;
            this.ultraChartStats.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.Y.Visible = true;
            this.ultraChartStats.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            this.ultraChartStats.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            this.ultraChartStats.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Y2.Labels.Visible = false;
            this.ultraChartStats.Axis.Y2.LineThickness = 1;
            this.ultraChartStats.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Y2.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Y2.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.Y2.TickmarkInterval = 40;
            this.ultraChartStats.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.Y2.Visible = false;
            this.ultraChartStats.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Z.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.ultraChartStats.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Z.Labels.Visible = false;
            this.ultraChartStats.Axis.Z.LineThickness = 1;
            this.ultraChartStats.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Z.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Z.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.Z.Visible = false;
            this.ultraChartStats.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Z2.Labels.ItemFormatString = "";
            this.ultraChartStats.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.ultraChartStats.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.ultraChartStats.Axis.Z2.Labels.Visible = false;
            this.ultraChartStats.Axis.Z2.LineThickness = 1;
            this.ultraChartStats.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            this.ultraChartStats.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Z2.MajorGridLines.Visible = true;
            this.ultraChartStats.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            this.ultraChartStats.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            this.ultraChartStats.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            this.ultraChartStats.Axis.Z2.MinorGridLines.Visible = false;
            this.ultraChartStats.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            this.ultraChartStats.Axis.Z2.Visible = false;
            this.ultraChartStats.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ultraChartStats.ColorModel.AlphaLevel = ((byte)(150));
            this.ultraChartStats.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            this.ultraChartStats.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            this.ultraChartStats.ColorModel.Scaling = Infragistics.UltraChart.Shared.Styles.ColorScaling.None;
            chartTextAppearance97.ChartTextFont = new System.Drawing.Font("Arial", 7F);
            chartTextAppearance97.Column = -2;
            chartTextAppearance97.ItemFormatString = "<DATA_VALUE:00.00>";
            chartTextAppearance97.Row = -2;
            chartTextAppearance97.Visible = true;
            columnChartAppearance1.ChartText.Add(chartTextAppearance97);
            this.ultraChartStats.ColumnChart = columnChartAppearance1;
            this.ultraChartStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraChartStats.Effects.Effects.Add(gradientEffect97);
            this.ultraChartStats.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Top;
            this.ultraChartStats.Legend.MoreIndicatorText = "      ";
            this.ultraChartStats.Legend.SpanPercentage = 35;
            this.ultraChartStats.Legend.Visible = true;
            this.ultraChartStats.Location = new System.Drawing.Point(3, 16);
            this.ultraChartStats.Name = "ultraChartStats";
            this.ultraChartStats.Size = new System.Drawing.Size(479, 144);
            this.ultraChartStats.TabIndex = 0;
            this.ultraChartStats.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            this.ultraChartStats.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            view3DAppearance97.XRotation = 28F;
            this.ultraChartStats.Transform3D = view3DAppearance97;
            this.ultraChartStats.ChartDataClicked += new Infragistics.UltraChart.Shared.Events.ChartDataClickedEventHandler(this.ultraChartStats_ChartDataClicked);
            // 
            // grpServers
            // 
            this.grpServers.Controls.Add(this.gridServers);
            this.grpServers.Location = new System.Drawing.Point(196, 183);
            this.grpServers.Name = "grpServers";
            this.grpServers.Size = new System.Drawing.Size(797, 370);
            this.grpServers.TabIndex = 3;
            this.grpServers.Text = "Servers";
            // 
            // gridServers
            // 
            this.gridServers.ContextMenuStrip = this.contextMenuStrip;
            appearance98.BackColor = System.Drawing.SystemColors.Window;
            appearance98.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridServers.DisplayLayout.Appearance = appearance98;
            this.gridServers.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridServers.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance97.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance97.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance97.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance97.BorderColor = System.Drawing.SystemColors.Window;
            this.gridServers.DisplayLayout.GroupByBox.Appearance = appearance97;
            appearance71.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridServers.DisplayLayout.GroupByBox.BandLabelAppearance = appearance71;
            this.gridServers.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance72.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance72.BackColor2 = System.Drawing.SystemColors.Control;
            appearance72.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance72.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridServers.DisplayLayout.GroupByBox.PromptAppearance = appearance72;
            this.gridServers.DisplayLayout.MaxColScrollRegions = 1;
            this.gridServers.DisplayLayout.MaxRowScrollRegions = 1;
            appearance73.BackColor = System.Drawing.SystemColors.Window;
            appearance73.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridServers.DisplayLayout.Override.ActiveCellAppearance = appearance73;
            appearance74.BackColor = System.Drawing.SystemColors.Highlight;
            appearance74.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridServers.DisplayLayout.Override.ActiveRowAppearance = appearance74;
            this.gridServers.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridServers.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridServers.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance75.BackColor = System.Drawing.SystemColors.Window;
            this.gridServers.DisplayLayout.Override.CardAreaAppearance = appearance75;
            appearance76.BorderColor = System.Drawing.Color.Silver;
            appearance76.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridServers.DisplayLayout.Override.CellAppearance = appearance76;
            this.gridServers.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridServers.DisplayLayout.Override.CellPadding = 0;
            appearance77.BackColor = System.Drawing.SystemColors.Control;
            appearance77.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance77.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance77.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance77.BorderColor = System.Drawing.SystemColors.Window;
            this.gridServers.DisplayLayout.Override.GroupByRowAppearance = appearance77;
            appearance78.TextHAlignAsString = "Left";
            this.gridServers.DisplayLayout.Override.HeaderAppearance = appearance78;
            this.gridServers.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridServers.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance79.BackColor = System.Drawing.SystemColors.Window;
            appearance79.BorderColor = System.Drawing.Color.Silver;
            this.gridServers.DisplayLayout.Override.RowAppearance = appearance79;
            this.gridServers.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance80.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridServers.DisplayLayout.Override.TemplateAddRowAppearance = appearance80;
            this.gridServers.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridServers.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Deferred;
            this.gridServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridServers.Location = new System.Drawing.Point(3, 16);
            this.gridServers.Name = "gridServers";
            this.gridServers.Size = new System.Drawing.Size(791, 351);
            this.gridServers.TabIndex = 0;
            this.gridServers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridServers_KeyDown);
            this.gridServers.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.gridServers_DoubleClickRow);
            this.gridServers.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.gridServers_BeforeRowsDeleted);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator3,
            this.detailsToolStripMenuItem1});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(107, 98);
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.addToolStripMenuItem.Text = "&Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.deleteToolStripMenuItem.Text = "&Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(103, 6);
            // 
            // detailsToolStripMenuItem1
            // 
            this.detailsToolStripMenuItem1.Name = "detailsToolStripMenuItem1";
            this.detailsToolStripMenuItem1.Size = new System.Drawing.Size(106, 22);
            this.detailsToolStripMenuItem1.Text = "De&tails";
            this.detailsToolStripMenuItem1.Click += new System.EventHandler(this.detailsToolStripMenuItem_Click);
            // 
            // ultraTabPageLogViewer
            // 
            this.ultraTabPageLogViewer.Controls.Add(this.grpLogViewer);
            this.ultraTabPageLogViewer.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageLogViewer.Name = "ultraTabPageLogViewer";
            this.ultraTabPageLogViewer.Size = new System.Drawing.Size(1020, 551);
            // 
            // grpLogViewer
            // 
            this.grpLogViewer.Controls.Add(this.grpLogVwrNav);
            this.grpLogViewer.Controls.Add(this.grpAttackEvents);
            this.grpLogViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLogViewer.Location = new System.Drawing.Point(0, 0);
            this.grpLogViewer.Name = "grpLogViewer";
            this.grpLogViewer.Size = new System.Drawing.Size(1020, 551);
            this.grpLogViewer.TabIndex = 0;
            this.grpLogViewer.Resize += new System.EventHandler(this.grpLogViewer_Resize);
            // 
            // grpLogVwrNav
            // 
            this.grpLogVwrNav.Controls.Add(this.btnLogViewerRefresh);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrReport);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrSearch);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrPrint);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrHome);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrNext);
            this.grpLogVwrNav.Controls.Add(this.btnLogVwrBack);
            this.grpLogVwrNav.Location = new System.Drawing.Point(12, 6);
            this.grpLogVwrNav.Name = "grpLogVwrNav";
            this.grpLogVwrNav.Size = new System.Drawing.Size(1007, 41);
            this.grpLogVwrNav.TabIndex = 2;
            // 
            // btnLogViewerRefresh
            // 
            appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
            this.btnLogViewerRefresh.Appearance = appearance33;
            this.btnLogViewerRefresh.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogViewerRefresh.Location = new System.Drawing.Point(114, 9);
            this.btnLogViewerRefresh.Name = "btnLogViewerRefresh";
            this.btnLogViewerRefresh.Size = new System.Drawing.Size(32, 32);
            this.btnLogViewerRefresh.TabIndex = 6;
            this.btnLogViewerRefresh.UseAppStyling = false;
            this.btnLogViewerRefresh.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogViewerRefresh.Click += new System.EventHandler(this.btnLogViewerRefresh_Click);
            // 
            // btnLogVwrReport
            // 
            appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            this.btnLogVwrReport.Appearance = appearance1;
            this.btnLogVwrReport.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrReport.Location = new System.Drawing.Point(204, 9);
            this.btnLogVwrReport.Name = "btnLogVwrReport";
            this.btnLogVwrReport.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrReport.TabIndex = 5;
            this.btnLogVwrReport.UseAppStyling = false;
            this.btnLogVwrReport.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrReport.Click += new System.EventHandler(this.btnLogVwrReport_Click);
            // 
            // btnLogVwrSearch
            // 
            appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            this.btnLogVwrSearch.Appearance = appearance4;
            this.btnLogVwrSearch.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrSearch.Location = new System.Drawing.Point(175, 9);
            this.btnLogVwrSearch.Name = "btnLogVwrSearch";
            this.btnLogVwrSearch.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrSearch.TabIndex = 4;
            this.btnLogVwrSearch.UseAppStyling = false;
            this.btnLogVwrSearch.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrSearch.Click += new System.EventHandler(this.btnLogVwrSearch_Click);
            // 
            // btnLogVwrPrint
            // 
            appearance5_1.Image = ((object)(resources.GetObject("appearance5.Image")));
            this.btnLogVwrPrint.Appearance = appearance5_1;
            this.btnLogVwrPrint.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrPrint.ImageSize = new System.Drawing.Size(22, 22);
            this.btnLogVwrPrint.Location = new System.Drawing.Point(143, 9);
            this.btnLogVwrPrint.Name = "btnLogVwrPrint";
            this.btnLogVwrPrint.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrPrint.TabIndex = 3;
            this.btnLogVwrPrint.UseAppStyling = false;
            this.btnLogVwrPrint.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrPrint.Click += new System.EventHandler(this.btnLogVwrPrint_Click);
            // 
            // btnLogVwrHome
            // 
            appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
            this.btnLogVwrHome.Appearance = appearance40;
            this.btnLogVwrHome.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrHome.Location = new System.Drawing.Point(83, 9);
            this.btnLogVwrHome.Name = "btnLogVwrHome";
            this.btnLogVwrHome.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrHome.TabIndex = 2;
            this.btnLogVwrHome.UseAppStyling = false;
            this.btnLogVwrHome.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrHome.Click += new System.EventHandler(this.btnLogVwrHome_Click);
            // 
            // btnLogVwrNext
            // 
            appearance6_1.Image = ((object)(resources.GetObject("appearance6.Image")));
            this.btnLogVwrNext.Appearance = appearance6_1;
            this.btnLogVwrNext.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrNext.Location = new System.Drawing.Point(52, 9);
            this.btnLogVwrNext.Name = "btnLogVwrNext";
            this.btnLogVwrNext.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrNext.TabIndex = 1;
            this.btnLogVwrNext.UseAppStyling = false;
            this.btnLogVwrNext.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrNext.Click += new System.EventHandler(this.btnLogVwrNext_Click);
            // 
            // btnLogVwrBack
            // 
            appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            this.btnLogVwrBack.Appearance = appearance3;
            this.btnLogVwrBack.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.btnLogVwrBack.Location = new System.Drawing.Point(14, 9);
            this.btnLogVwrBack.Name = "btnLogVwrBack";
            this.btnLogVwrBack.Size = new System.Drawing.Size(32, 32);
            this.btnLogVwrBack.TabIndex = 0;
            this.btnLogVwrBack.UseAppStyling = false;
            this.btnLogVwrBack.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.btnLogVwrBack.Click += new System.EventHandler(this.btnLogVwrBack_Click);
            // 
            // grpAttackEvents
            // 
            this.grpAttackEvents.Controls.Add(this.webBrowserLog);
            this.grpAttackEvents.Location = new System.Drawing.Point(9, 51);
            this.grpAttackEvents.Name = "grpAttackEvents";
            this.grpAttackEvents.Size = new System.Drawing.Size(900, 461);
            this.grpAttackEvents.TabIndex = 1;
            this.grpAttackEvents.Text = "Attack Events";
            // 
            // webBrowserLog
            // 
            this.webBrowserLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserLog.Location = new System.Drawing.Point(3, 16);
            this.webBrowserLog.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserLog.Name = "webBrowserLog";
            this.webBrowserLog.Size = new System.Drawing.Size(894, 442);
            this.webBrowserLog.TabIndex = 0;
            this.webBrowserLog.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowserLog_Navigating);
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.grpLicenses);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(1020, 551);
            // 
            // grpLicenses
            // 
            this.grpLicenses.Controls.Add(this.grpLicensesServers);
            this.grpLicenses.Controls.Add(this.grpLicensesTypes);
            this.grpLicenses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLicenses.Location = new System.Drawing.Point(0, 0);
            this.grpLicenses.Margin = new System.Windows.Forms.Padding(13);
            this.grpLicenses.Name = "grpLicenses";
            this.grpLicenses.Size = new System.Drawing.Size(1020, 551);
            this.grpLicenses.TabIndex = 0;
            this.grpLicenses.Resize += new System.EventHandler(this.grpLicenses_Resize);
            // 
            // grpLicensesServers
            // 
            this.grpLicensesServers.Controls.Add(this.gridLicensesServers);
            this.grpLicensesServers.Location = new System.Drawing.Point(9, 270);
            this.grpLicensesServers.Name = "grpLicensesServers";
            this.grpLicensesServers.Size = new System.Drawing.Size(959, 256);
            this.grpLicensesServers.TabIndex = 1;
            this.grpLicensesServers.Text = "Servers:";
            // 
            // gridLicensesServers
            // 
            this.gridLicensesServers.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.gridLicensesServers.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridLicensesServers.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridLicensesServers.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.gridLicensesServers.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridLicensesServers.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesServers.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesServers.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesServers.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.gridLicensesServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLicensesServers.Location = new System.Drawing.Point(3, 16);
            this.gridLicensesServers.Name = "gridLicensesServers";
            this.gridLicensesServers.Size = new System.Drawing.Size(953, 237);
            this.gridLicensesServers.TabIndex = 0;
            // 
            // grpLicensesTypes
            // 
            this.grpLicensesTypes.Controls.Add(this.gridLicensesTypes);
            this.grpLicensesTypes.Location = new System.Drawing.Point(7, 4);
            this.grpLicensesTypes.Name = "grpLicensesTypes";
            this.grpLicensesTypes.Size = new System.Drawing.Size(961, 260);
            this.grpLicensesTypes.TabIndex = 0;
            this.grpLicensesTypes.Text = "Licenses Types Executive Summary:";
            // 
            // gridLicensesTypes
            // 
            this.gridLicensesTypes.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.gridLicensesTypes.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.gridLicensesTypes.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.gridLicensesTypes.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.gridLicensesTypes.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.gridLicensesTypes.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesTypes.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesTypes.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
            this.gridLicensesTypes.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridLicensesTypes.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
            this.gridLicensesTypes.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridLicensesTypes.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridLicensesTypes.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.gridLicensesTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridLicensesTypes.Location = new System.Drawing.Point(3, 16);
            this.gridLicensesTypes.Name = "gridLicensesTypes";
            this.gridLicensesTypes.Size = new System.Drawing.Size(955, 241);
            this.gridLicensesTypes.TabIndex = 0;
            this.gridLicensesTypes.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridLicensesTypes_BeforeSelectChange);
            // 
            // ultraTabPageControl3
            // 
            this.ultraTabPageControl3.Controls.Add(this.grpReports);
            this.ultraTabPageControl3.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl3.Name = "ultraTabPageControl3";
            this.helpProvider.SetShowHelp(this.ultraTabPageControl3, true);
            this.ultraTabPageControl3.Size = new System.Drawing.Size(1020, 551);
            // 
            // grpReports
            // 
            this.grpReports.Controls.Add(this.grpReportsAccountInformation);
            this.grpReports.Controls.Add(this.grpReportsAccountsList);
            this.grpReports.Controls.Add(this.reportsToolBarGrp);
            this.grpReports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpReports.Location = new System.Drawing.Point(0, 0);
            this.grpReports.Name = "grpReports";
            this.grpReports.Size = new System.Drawing.Size(1020, 551);
            this.grpReports.TabIndex = 0;
            this.grpReports.Resize += new System.EventHandler(this.grpReports_Resize);
            // 
            // grpReportsAccountInformation
            // 
            this.grpReportsAccountInformation.Controls.Add(this.reportsInHoursLabel);
            this.grpReportsAccountInformation.Controls.Add(this.reportsAccountNameText);
            this.grpReportsAccountInformation.Controls.Add(this.reportsSitesAlertLabel);
            this.grpReportsAccountInformation.Controls.Add(this.reportsSchedulingText);
            this.grpReportsAccountInformation.Controls.Add(this.grpMainReportExample);
            this.grpReportsAccountInformation.Controls.Add(this.reportsSchedulingTimeAlertLabel);
            this.grpReportsAccountInformation.Controls.Add(this.reportsAccountNameAlertLabel);
            this.grpReportsAccountInformation.Controls.Add(this.reportsSchedulingTimeLabel);
            this.grpReportsAccountInformation.Controls.Add(this.reportsAccountNameLabel);
            this.grpReportsAccountInformation.Controls.Add(this.grpReportsSitesTree);
            this.grpReportsAccountInformation.Controls.Add(this.reportsRecipientEmailAlertLabel);
            this.grpReportsAccountInformation.Controls.Add(this.grpReportsRecipientsGrid);
            this.grpReportsAccountInformation.Location = new System.Drawing.Point(329, 57);
            this.grpReportsAccountInformation.Name = "grpReportsAccountInformation";
            this.grpReportsAccountInformation.Size = new System.Drawing.Size(673, 488);
            this.grpReportsAccountInformation.TabIndex = 1;
            this.grpReportsAccountInformation.Text = "Account Information";
            this.grpReportsAccountInformation.Resize += new System.EventHandler(this.grpReportsAccountInformation_Resize);
            // 
            // reportsInHoursLabel
            // 
            appearance41.TextHAlignAsString = "Center";
            appearance41.TextVAlignAsString = "Middle";
            this.reportsInHoursLabel.Appearance = appearance41;
            this.reportsInHoursLabel.Location = new System.Drawing.Point(381, 33);
            this.reportsInHoursLabel.Name = "reportsInHoursLabel";
            this.reportsInHoursLabel.Size = new System.Drawing.Size(46, 21);
            this.reportsInHoursLabel.TabIndex = 25;
            this.reportsInHoursLabel.Text = "hours.";
            // 
            // reportsAccountNameText
            // 
            this.reportsAccountNameText.Location = new System.Drawing.Point(113, 32);
            this.reportsAccountNameText.Name = "reportsAccountNameText";
            this.reportsAccountNameText.Size = new System.Drawing.Size(92, 21);
            this.reportsAccountNameText.TabIndex = 24;
            this.reportsAccountNameText.Text = "Account Name";
            this.reportsAccountNameText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.reportsAccountNameText_KeyPress);
            // 
            // reportsSitesAlertLabel
            // 
            appearance42.BackColor = System.Drawing.Color.Transparent;
            appearance42.ForeColor = System.Drawing.Color.Red;
            this.reportsSitesAlertLabel.Appearance = appearance42;
            this.reportsSitesAlertLabel.Location = new System.Drawing.Point(28, 282);
            this.reportsSitesAlertLabel.Name = "reportsSitesAlertLabel";
            this.reportsSitesAlertLabel.Size = new System.Drawing.Size(230, 15);
            this.reportsSitesAlertLabel.TabIndex = 14;
            this.reportsSitesAlertLabel.Text = "You must select at least one site.";
            this.reportsSitesAlertLabel.UseAppStyling = false;
            // 
            // reportsSchedulingText
            // 
            this.reportsSchedulingText.AlwaysInEditMode = true;
            appearance43.ForeColor = System.Drawing.Color.Black;
            appearance43.ForeColorDisabled = System.Drawing.Color.Black;
            this.reportsSchedulingText.Appearance = appearance43;
            this.reportsSchedulingText.Location = new System.Drawing.Point(324, 33);
            this.reportsSchedulingText.MaxValue = 3000;
            this.reportsSchedulingText.MinValue = 1;
            this.reportsSchedulingText.Name = "reportsSchedulingText";
            this.reportsSchedulingText.PromptChar = ' ';
            this.reportsSchedulingText.Size = new System.Drawing.Size(51, 21);
            this.reportsSchedulingText.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.reportsSchedulingText.TabIndex = 23;
            this.reportsSchedulingText.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.reportsSchedulingText.Value = 24;
            // 
            // grpMainReportExample
            // 
            this.grpMainReportExample.Controls.Add(this.grpReportsPreviewContent);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewLogo);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewDataLabel);
            this.grpMainReportExample.Controls.Add(this.reportspreviewServerLabel);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewSummeryLabel);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewDetailsTitleLabel);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewSecondApplicationLabel);
            this.grpMainReportExample.Controls.Add(this.reportsPreviewApplicationLabel);
            this.grpMainReportExample.Location = new System.Drawing.Point(422, 29);
            this.grpMainReportExample.Name = "grpMainReportExample";
            this.grpMainReportExample.Size = new System.Drawing.Size(223, 434);
            this.grpMainReportExample.TabIndex = 22;
            this.grpMainReportExample.Text = "Report Preview";
            this.grpMainReportExample.Resize += new System.EventHandler(this.grpMainReportExample_Resize);
            // 
            // grpReportsPreviewContent
            // 
            this.grpReportsPreviewContent.Controls.Add(this.reportsPreviewContentText);
            this.grpReportsPreviewContent.Controls.Add(this.reportsPreviewContents);
            this.grpReportsPreviewContent.Location = new System.Drawing.Point(11, 226);
            this.grpReportsPreviewContent.Name = "grpReportsPreviewContent";
            this.grpReportsPreviewContent.Size = new System.Drawing.Size(199, 202);
            this.grpReportsPreviewContent.TabIndex = 6;
            this.grpReportsPreviewContent.Resize += new System.EventHandler(this.grpReportsPreviewContent_Resize);
            // 
            // reportsPreviewContentText
            // 
            appearance44.BackColor = System.Drawing.Color.Transparent;
            appearance44.BackColorDisabled = System.Drawing.Color.Transparent;
            appearance44.BackColorDisabled2 = System.Drawing.Color.Transparent;
            appearance44.ForeColorDisabled = System.Drawing.Color.Black;
            this.reportsPreviewContentText.Appearance = appearance44;
            this.reportsPreviewContentText.BackColor = System.Drawing.Color.Transparent;
            this.reportsPreviewContentText.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewContentText.Enabled = false;
            this.reportsPreviewContentText.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportsPreviewContentText.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.reportsPreviewContentText.Location = new System.Drawing.Point(6, 30);
            this.reportsPreviewContentText.Multiline = true;
            this.reportsPreviewContentText.Name = "reportsPreviewContentText";
            this.reportsPreviewContentText.ReadOnly = true;
            this.reportsPreviewContentText.Size = new System.Drawing.Size(187, 166);
            this.reportsPreviewContentText.TabIndex = 8;
            this.reportsPreviewContentText.Text = "-Executive";
            this.reportsPreviewContentText.UseAppStyling = false;
            // 
            // reportsPreviewContents
            // 
            appearance45.BackColor = System.Drawing.SystemColors.Desktop;
            appearance45.ForeColor = System.Drawing.Color.White;
            appearance45.TextHAlignAsString = "Left";
            appearance45.TextVAlignAsString = "Middle";
            this.reportsPreviewContents.Appearance = appearance45;
            this.reportsPreviewContents.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.Rounded4;
            this.reportsPreviewContents.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewContents.Location = new System.Drawing.Point(2, 2);
            this.reportsPreviewContents.Name = "reportsPreviewContents";
            this.reportsPreviewContents.Size = new System.Drawing.Size(197, 22);
            this.reportsPreviewContents.TabIndex = 7;
            this.reportsPreviewContents.Text = "Table of Content";
            this.reportsPreviewContents.UseAppStyling = false;
            // 
            // reportsPreviewLogo
            // 
            this.reportsPreviewLogo.AlphaBlendMode = Infragistics.Win.AlphaBlendMode.Disabled;
            appearance46.BackColor = System.Drawing.Color.Transparent;
            appearance46.BackColor2 = System.Drawing.Color.Transparent;
            appearance46.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance46.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance46.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsPreviewLogo.Appearance = appearance46;
            this.reportsPreviewLogo.BackColor = System.Drawing.Color.White;
            this.reportsPreviewLogo.BorderShadowColor = System.Drawing.Color.Empty;
            this.reportsPreviewLogo.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.reportsPreviewLogo.Location = new System.Drawing.Point(11, 19);
            this.reportsPreviewLogo.Name = "reportsPreviewLogo";
            this.reportsPreviewLogo.Size = new System.Drawing.Size(200, 47);
            this.reportsPreviewLogo.TabIndex = 5;
            this.reportsPreviewLogo.UseAppStyling = false;
            // 
            // reportsPreviewDataLabel
            // 
            appearance47.BackColor = System.Drawing.Color.Silver;
            appearance47.TextHAlignAsString = "Left";
            appearance47.TextVAlignAsString = "Middle";
            this.reportsPreviewDataLabel.Appearance = appearance47;
            this.reportsPreviewDataLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewDataLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewDataLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportsPreviewDataLabel.Location = new System.Drawing.Point(12, 196);
            this.reportsPreviewDataLabel.Name = "reportsPreviewDataLabel";
            this.reportsPreviewDataLabel.Size = new System.Drawing.Size(200, 10);
            this.reportsPreviewDataLabel.TabIndex = 4;
            this.reportsPreviewDataLabel.Text = "Data was collected from 1\\1\\2009 through 1\\1\\2010";
            this.reportsPreviewDataLabel.UseAppStyling = false;
            // 
            // reportspreviewServerLabel
            // 
            appearance48.BackColor = System.Drawing.Color.White;
            appearance48.TextHAlignAsString = "Left";
            appearance48.TextVAlignAsString = "Middle";
            this.reportspreviewServerLabel.Appearance = appearance48;
            this.reportspreviewServerLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportspreviewServerLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportspreviewServerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportspreviewServerLabel.Location = new System.Drawing.Point(12, 184);
            this.reportspreviewServerLabel.Name = "reportspreviewServerLabel";
            this.reportspreviewServerLabel.Size = new System.Drawing.Size(200, 10);
            this.reportspreviewServerLabel.TabIndex = 3;
            this.reportspreviewServerLabel.Text = "Server #1";
            this.reportspreviewServerLabel.UseAppStyling = false;
            // 
            // reportsPreviewSummeryLabel
            // 
            appearance49.BackColor = System.Drawing.Color.LightGray;
            appearance49.TextHAlignAsString = "Left";
            appearance49.TextVAlignAsString = "Middle";
            this.reportsPreviewSummeryLabel.Appearance = appearance49;
            this.reportsPreviewSummeryLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewSummeryLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewSummeryLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportsPreviewSummeryLabel.Location = new System.Drawing.Point(11, 174);
            this.reportsPreviewSummeryLabel.Name = "reportsPreviewSummeryLabel";
            this.reportsPreviewSummeryLabel.Size = new System.Drawing.Size(200, 10);
            this.reportsPreviewSummeryLabel.TabIndex = 1;
            this.reportsPreviewSummeryLabel.Text = "This is a summary of the Application Level Attacks on:";
            this.reportsPreviewSummeryLabel.UseAppStyling = false;
            // 
            // reportsPreviewDetailsTitleLabel
            // 
            appearance50.BackColor = System.Drawing.SystemColors.Desktop;
            appearance50.ForeColor = System.Drawing.Color.White;
            appearance50.TextHAlignAsString = "Center";
            appearance50.TextVAlignAsString = "Middle";
            this.reportsPreviewDetailsTitleLabel.Appearance = appearance50;
            this.reportsPreviewDetailsTitleLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewDetailsTitleLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewDetailsTitleLabel.Location = new System.Drawing.Point(11, 150);
            this.reportsPreviewDetailsTitleLabel.Name = "reportsPreviewDetailsTitleLabel";
            this.reportsPreviewDetailsTitleLabel.Size = new System.Drawing.Size(200, 22);
            this.reportsPreviewDetailsTitleLabel.TabIndex = 2;
            this.reportsPreviewDetailsTitleLabel.Text = "Reports Details";
            this.reportsPreviewDetailsTitleLabel.UseAppStyling = false;
            // 
            // reportsPreviewSecondApplicationLabel
            // 
            appearance51.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            appearance51.ForeColor = System.Drawing.Color.Black;
            appearance51.TextHAlignAsString = "Center";
            appearance51.TextVAlignAsString = "Middle";
            this.reportsPreviewSecondApplicationLabel.Appearance = appearance51;
            this.reportsPreviewSecondApplicationLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewSecondApplicationLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewSecondApplicationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportsPreviewSecondApplicationLabel.Location = new System.Drawing.Point(12, 110);
            this.reportsPreviewSecondApplicationLabel.Name = "reportsPreviewSecondApplicationLabel";
            this.reportsPreviewSecondApplicationLabel.Size = new System.Drawing.Size(200, 22);
            this.reportsPreviewSecondApplicationLabel.TabIndex = 1;
            this.reportsPreviewSecondApplicationLabel.Text = "This report provides detailed information about application level attacks";
            this.reportsPreviewSecondApplicationLabel.UseAppStyling = false;
            // 
            // reportsPreviewApplicationLabel
            // 
            appearance52.BackColor = System.Drawing.SystemColors.Desktop;
            appearance52.ForeColor = System.Drawing.Color.White;
            appearance52.TextHAlignAsString = "Center";
            appearance52.TextVAlignAsString = "Middle";
            this.reportsPreviewApplicationLabel.Appearance = appearance52;
            this.reportsPreviewApplicationLabel.BorderStyleInner = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewApplicationLabel.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.None;
            this.reportsPreviewApplicationLabel.Location = new System.Drawing.Point(12, 88);
            this.reportsPreviewApplicationLabel.Name = "reportsPreviewApplicationLabel";
            this.reportsPreviewApplicationLabel.Size = new System.Drawing.Size(200, 22);
            this.reportsPreviewApplicationLabel.TabIndex = 0;
            this.reportsPreviewApplicationLabel.Text = "Application Level Attacks Report";
            this.reportsPreviewApplicationLabel.UseAppStyling = false;
            // 
            // reportsSchedulingTimeAlertLabel
            // 
            appearance53.ForeColor = System.Drawing.Color.Red;
            this.reportsSchedulingTimeAlertLabel.Appearance = appearance53;
            this.reportsSchedulingTimeAlertLabel.Location = new System.Drawing.Point(251, 58);
            this.reportsSchedulingTimeAlertLabel.Name = "reportsSchedulingTimeAlertLabel";
            this.reportsSchedulingTimeAlertLabel.Size = new System.Drawing.Size(156, 11);
            this.reportsSchedulingTimeAlertLabel.TabIndex = 9;
            this.reportsSchedulingTimeAlertLabel.Text = "You must enter validate Time";
            this.reportsSchedulingTimeAlertLabel.UseAppStyling = false;
            // 
            // reportsAccountNameAlertLabel
            // 
            appearance54.BackColor = System.Drawing.Color.Transparent;
            appearance54.ForeColor = System.Drawing.Color.Red;
            this.reportsAccountNameAlertLabel.Appearance = appearance54;
            this.reportsAccountNameAlertLabel.Location = new System.Drawing.Point(25, 57);
            this.reportsAccountNameAlertLabel.Name = "reportsAccountNameAlertLabel";
            this.reportsAccountNameAlertLabel.Size = new System.Drawing.Size(180, 12);
            this.reportsAccountNameAlertLabel.TabIndex = 6;
            this.reportsAccountNameAlertLabel.Text = "You must enter account name.";
            this.reportsAccountNameAlertLabel.UseAppStyling = false;
            // 
            // reportsSchedulingTimeLabel
            // 
            appearance55.TextHAlignAsString = "Center";
            appearance55.TextVAlignAsString = "Middle";
            this.reportsSchedulingTimeLabel.Appearance = appearance55;
            this.reportsSchedulingTimeLabel.Location = new System.Drawing.Point(211, 33);
            this.reportsSchedulingTimeLabel.Name = "reportsSchedulingTimeLabel";
            this.reportsSchedulingTimeLabel.Size = new System.Drawing.Size(107, 19);
            this.reportsSchedulingTimeLabel.TabIndex = 21;
            this.reportsSchedulingTimeLabel.Text = "Send report every";
            // 
            // reportsAccountNameLabel
            // 
            appearance56.TextHAlignAsString = "Left";
            appearance56.TextVAlignAsString = "Middle";
            this.reportsAccountNameLabel.Appearance = appearance56;
            this.reportsAccountNameLabel.Location = new System.Drawing.Point(25, 32);
            this.reportsAccountNameLabel.Name = "reportsAccountNameLabel";
            this.reportsAccountNameLabel.Size = new System.Drawing.Size(93, 19);
            this.reportsAccountNameLabel.TabIndex = 20;
            this.reportsAccountNameLabel.Text = "Account Name:";
            // 
            // grpReportsSitesTree
            // 
            this.grpReportsSitesTree.Controls.Add(this.reportsSitesTree);
            this.grpReportsSitesTree.Location = new System.Drawing.Point(28, 82);
            this.grpReportsSitesTree.Name = "grpReportsSitesTree";
            this.grpReportsSitesTree.Size = new System.Drawing.Size(364, 197);
            this.grpReportsSitesTree.TabIndex = 15;
            this.grpReportsSitesTree.Text = "Select Servers\\Sites:";
            this.grpReportsSitesTree.Resize += new System.EventHandler(this.grpReportsSitesTree_Resize);
            // 
            // reportsSitesTree
            // 
            this.reportsSitesTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportsSitesTree.Location = new System.Drawing.Point(3, 16);
            this.reportsSitesTree.Name = "reportsSitesTree";
            _reportsSitesTree_Override.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            this.reportsSitesTree.Override = _reportsSitesTree_Override;
            this.reportsSitesTree.Size = new System.Drawing.Size(358, 178);
            this.reportsSitesTree.TabIndex = 13;
            this.reportsSitesTree.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.reportsSitesTree_AfterCheck);
            // 
            // reportsRecipientEmailAlertLabel
            // 
            appearance89.BackColor = System.Drawing.Color.Transparent;
            appearance89.ForeColor = System.Drawing.Color.Red;
            this.reportsRecipientEmailAlertLabel.Appearance = appearance89;
            this.reportsRecipientEmailAlertLabel.Location = new System.Drawing.Point(31, 467);
            this.reportsRecipientEmailAlertLabel.Name = "reportsRecipientEmailAlertLabel";
            this.reportsRecipientEmailAlertLabel.Size = new System.Drawing.Size(190, 15);
            this.reportsRecipientEmailAlertLabel.TabIndex = 7;
            this.reportsRecipientEmailAlertLabel.Text = "Please enter a valid email.";
            this.reportsRecipientEmailAlertLabel.UseAppStyling = false;
            // 
            // grpReportsRecipientsGrid
            // 
            this.grpReportsRecipientsGrid.Controls.Add(this.recipientsGrid);
            this.grpReportsRecipientsGrid.Location = new System.Drawing.Point(28, 292);
            this.grpReportsRecipientsGrid.Name = "grpReportsRecipientsGrid";
            this.grpReportsRecipientsGrid.Size = new System.Drawing.Size(364, 174);
            this.grpReportsRecipientsGrid.TabIndex = 17;
            // 
            // recipientsGrid
            // 
            this.recipientsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.recipientsGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
            this.recipientsGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.None;
            this.recipientsGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
            this.recipientsGrid.DisplayLayout.UseFixedHeaders = true;
            this.recipientsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.recipientsGrid.Location = new System.Drawing.Point(3, 0);
            this.recipientsGrid.Name = "recipientsGrid";
            this.recipientsGrid.Size = new System.Drawing.Size(358, 171);
            this.recipientsGrid.TabIndex = 16;
            this.recipientsGrid.ClickCellButton += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.recipientsGrid_ClickCellButton);
            this.recipientsGrid.CellListSelect += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.recipientsGrid_CellListSelect);
            this.recipientsGrid.AfterRowActivate += new System.EventHandler(this.recipientsGrid_AfterRowActivate);
            // 
            // grpReportsAccountsList
            // 
            this.grpReportsAccountsList.Controls.Add(this.reportsAccountsTree);
            this.grpReportsAccountsList.Location = new System.Drawing.Point(37, 57);
            this.grpReportsAccountsList.Name = "grpReportsAccountsList";
            this.grpReportsAccountsList.Size = new System.Drawing.Size(246, 488);
            this.grpReportsAccountsList.TabIndex = 0;
            this.grpReportsAccountsList.Text = "Accounts";
            this.grpReportsAccountsList.Resize += new System.EventHandler(this.grpReportsAccountsList_Resize);
            // 
            // reportsAccountsTree
            // 
            this.reportsAccountsTree.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.reportsAccountsTree.Location = new System.Drawing.Point(6, 25);
            this.reportsAccountsTree.Name = "reportsAccountsTree";
            this.reportsAccountsTree.Size = new System.Drawing.Size(223, 374);
            this.reportsAccountsTree.TabIndex = 0;
            this.reportsAccountsTree.DoubleClick += new System.EventHandler(this.reportsAccountsTree_DoubleClick);
            // 
            // reportsToolBarGrp
            // 
            this.reportsToolBarGrp.Controls.Add(this.reportsAddRecipientButton);
            this.reportsToolBarGrp.Controls.Add(this.reportsEditButton);
            this.reportsToolBarGrp.Controls.Add(this.reportsNewButton);
            this.reportsToolBarGrp.Controls.Add(this.reportsRemoveRecipientButton);
            this.reportsToolBarGrp.Controls.Add(this.reportsDeleteButton);
            this.reportsToolBarGrp.Controls.Add(this.reportsSaveButton);
            this.reportsToolBarGrp.Location = new System.Drawing.Point(6, 5);
            this.reportsToolBarGrp.Name = "reportsToolBarGrp";
            this.reportsToolBarGrp.Size = new System.Drawing.Size(1016, 50);
            this.reportsToolBarGrp.TabIndex = 2;
            // 
            // reportsAddRecipientButton
            // 
            appearance90.BackColor = System.Drawing.Color.Transparent;
            appearance90.Image = ((object)(dotDefenderCM.Resource1.mail_add));
            appearance90.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance90.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsAddRecipientButton.Appearance = appearance90;
            this.reportsAddRecipientButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsAddRecipientButton.Location = new System.Drawing.Point(153, 12);
            this.reportsAddRecipientButton.Name = "reportsAddRecipientButton";
            this.reportsAddRecipientButton.Size = new System.Drawing.Size(26, 26);
            this.reportsAddRecipientButton.TabIndex = 2;
            ultraToolTipInfo1.ToolTipText = "Add Recipient";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsAddRecipientButton, ultraToolTipInfo1);
            this.reportsAddRecipientButton.UseAppStyling = false;
            this.reportsAddRecipientButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsAddRecipientButton.Click += new System.EventHandler(this.reportsAddRecipientButton_Click);
            // 
            // reportsEditButton
            // 
            appearance91.BackColor = System.Drawing.Color.Transparent;
            appearance91.Image = ((object)(dotDefenderCM.Resource1.page_edit));
            appearance91.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance91.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsEditButton.Appearance = appearance91;
            this.reportsEditButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsEditButton.Location = new System.Drawing.Point(126, 12);
            this.reportsEditButton.Name = "reportsEditButton";
            this.reportsEditButton.Size = new System.Drawing.Size(26, 26);
            this.reportsEditButton.TabIndex = 1;
            ultraToolTipInfo2.ToolTipText = "Edit Account";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsEditButton, ultraToolTipInfo2);
            this.reportsEditButton.UseAppStyling = false;
            this.reportsEditButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsEditButton.Click += new System.EventHandler(this.reportsEditButton_Click);
            // 
            // reportsNewButton
            // 
            appearance92.BackColor = System.Drawing.Color.Transparent;
            appearance92.Image = ((object)(dotDefenderCM.Resource1.user_add));
            appearance92.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance92.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance92.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsNewButton.Appearance = appearance92;
            this.reportsNewButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsNewButton.Location = new System.Drawing.Point(27, 12);
            this.reportsNewButton.Name = "reportsNewButton";
            this.reportsNewButton.Size = new System.Drawing.Size(26, 26);
            this.reportsNewButton.TabIndex = 3;
            ultraToolTipInfo3.ToolTipText = "Add Account";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsNewButton, ultraToolTipInfo3);
            this.reportsNewButton.UseAppStyling = false;
            this.reportsNewButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsNewButton.Click += new System.EventHandler(this.reportsNewButton_Click);
            // 
            // reportsRemoveRecipientButton
            // 
            appearance93.BackColor = System.Drawing.Color.Transparent;
            appearance93.Image = ((object)(dotDefenderCM.Resource1.mail_remove));
            appearance93.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance93.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsRemoveRecipientButton.Appearance = appearance93;
            this.reportsRemoveRecipientButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsRemoveRecipientButton.Location = new System.Drawing.Point(181, 12);
            this.reportsRemoveRecipientButton.Name = "reportsRemoveRecipientButton";
            this.reportsRemoveRecipientButton.Size = new System.Drawing.Size(26, 26);
            this.reportsRemoveRecipientButton.TabIndex = 18;
            ultraToolTipInfo4.ToolTipText = "Delete Recipient";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsRemoveRecipientButton, ultraToolTipInfo4);
            this.reportsRemoveRecipientButton.UseAppStyling = false;
            this.reportsRemoveRecipientButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsRemoveRecipientButton.Click += new System.EventHandler(this.reportsRemoveRecipientButton_Click);
            // 
            // reportsDeleteButton
            // 
            appearance94.BackColor = System.Drawing.Color.Transparent;
            appearance94.Image = ((object)(dotDefenderCM.Resource1.user_remove));
            appearance94.ImageBackgroundStyle = Infragistics.Win.ImageBackgroundStyle.Stretched;
            appearance94.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance94.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.reportsDeleteButton.Appearance = appearance94;
            this.reportsDeleteButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsDeleteButton.Location = new System.Drawing.Point(59, 12);
            this.reportsDeleteButton.Name = "reportsDeleteButton";
            this.reportsDeleteButton.Size = new System.Drawing.Size(26, 26);
            this.reportsDeleteButton.TabIndex = 2;
            ultraToolTipInfo5.ToolTipText = "Delete Account";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsDeleteButton, ultraToolTipInfo5);
            this.reportsDeleteButton.UseAppStyling = false;
            this.reportsDeleteButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsDeleteButton.Click += new System.EventHandler(this.reportsDeleteButton_Click);
            // 
            // reportsSaveButton
            // 
            appearance95.BackColor = System.Drawing.Color.Transparent;
            appearance95.Image = ((object)(dotDefenderCM.Resource1.user_accept));
            this.reportsSaveButton.Appearance = appearance95;
            this.reportsSaveButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.reportsSaveButton.Location = new System.Drawing.Point(94, 12);
            this.reportsSaveButton.Name = "reportsSaveButton";
            this.reportsSaveButton.Size = new System.Drawing.Size(26, 26);
            this.reportsSaveButton.TabIndex = 16;
            ultraToolTipInfo6.ToolTipText = "Save Account";
            this.ultraToolTipManager1.SetUltraToolTip(this.reportsSaveButton, ultraToolTipInfo6);
            this.reportsSaveButton.UseAppStyling = false;
            this.reportsSaveButton.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.reportsSaveButton.Click += new System.EventHandler(this.reportsSaveButton_Click);
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(1022, 546);
            // 
            // dtChart
            // 
            this.dtChart.TableName = "AttackEvents";
            // 
            // statusStripFormMain
            // 
            this.statusStripFormMain.Location = new System.Drawing.Point(0, 632);
            this.statusStripFormMain.Name = "statusStripFormMain";
            statusBarElementSQLServer.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            statusBarElementSQLServer.Text = "SQL Server: Undefined";
            statusBarElementDatabase.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            statusBarElementDatabase.Text = "Database: Undefined";
            statusBarElementService.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            statusBarElementService.Text = "Service: Undefined";
            statusBarElementDbUsage.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            statusBarElementDbUsage.Text = "DB Utilization:";
            statusBarElementAvailableServers.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Automatic;
            statusBarElementAvailableServers.Text = "Available Servers: 0 / 0";
            this.statusStripFormMain.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            statusBarElementSQLServer,
            statusBarElementDatabase,
            statusBarElementService,
            statusBarElementDbUsage,
            statusBarElementAvailableServers});
            this.statusStripFormMain.Size = new System.Drawing.Size(1026, 22);
            this.statusStripFormMain.TabIndex = 0;
            // 
            // statusImageList
            // 
            this.statusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("statusImageList.ImageStream")));
            this.statusImageList.TransparentColor = System.Drawing.Color.White;
            this.statusImageList.Images.SetKeyName(0, "Images\\stop.GIF");
            this.statusImageList.Images.SetKeyName(1, "Images\\disable.GIF");
            this.statusImageList.Images.SetKeyName(2, "Images\\monitor.GIF");
            this.statusImageList.Images.SetKeyName(3, "Images\\protection.GIF");
            this.statusImageList.Images.SetKeyName(4, "Images\\unknown.gif");
            this.statusImageList.Images.SetKeyName(5, "Images\\run.GIF");
            // 
            // timerRenderServers
            // 
            this.timerRenderServers.Interval = 60000;
            this.timerRenderServers.Tick += new System.EventHandler(this.timerRenderServers_Tick);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "C:\\doc\\index.html";
            // 
            // ultraTabControl1
            // 
            appearance96.BackColor = System.Drawing.Color.Transparent;
            this.ultraTabControl1.Appearance = appearance96;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageDashboard);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageLogViewer);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl3);
            this.ultraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraTabControl1.Location = new System.Drawing.Point(1, 61);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(1024, 570);
            this.ultraTabControl1.TabIndex = 3;
            ultraTabDashboard.Key = "Dashboard";
            ultraTabDashboard.TabPage = this.ultraTabPageDashboard;
            ultraTabDashboard.Text = "Dashboard";
            ultraTabLogViewer.Key = "Log Viewer";
            ultraTabLogViewer.TabPage = this.ultraTabPageLogViewer;
            ultraTabLogViewer.Text = "Log Viewer";
            ultraTab1.Key = "Licenses";
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Licenses";
            ultraTab2.Key = "Reports";
            ultraTab2.TabPage = this.ultraTabPageControl3;
            ultraTab2.Text = "Reports";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTabDashboard,
            ultraTabLogViewer,
            ultraTab1,
            ultraTab2});
            this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(1020, 544);
            // 
            // ultraDataSource1
            // 
            this.ultraDataSource1.Band.Columns.AddRange(new object[] {
            ultraDataColumn1,
            ultraDataColumn2,
            ultraDataColumn3,
            ultraDataColumn4});
            // 
            // ultraGridBagLayoutPanel1
            // 
            this.ultraGridBagLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.ultraGridBagLayoutPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ultraGridBagLayoutPanel1.BackgroundImage")));
            this.ultraGridBagLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ultraGridBagLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ultraGridBagLayoutPanel1.Location = new System.Drawing.Point(1, 0);
            this.ultraGridBagLayoutPanel1.Name = "ultraGridBagLayoutPanel1";
            this.ultraGridBagLayoutPanel1.Size = new System.Drawing.Size(1024, 61);
            this.ultraGridBagLayoutPanel1.TabIndex = 4;
            // 
            // grpBackground
            // 
            this.grpBackground.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rounded2;
            this.grpBackground.Controls.Add(this.ultraTabControl1);
            this.grpBackground.Controls.Add(this.ultraGridBagLayoutPanel1);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(1026, 632);
            this.grpBackground.TabIndex = 0;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1026, 654);
            this.Controls.Add(this.grpBackground);
            this.Controls.Add(this.statusStripFormMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "dotDefender Central Management ";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ultraTabPageDashboard.ResumeLayout(false);
            this.ultraTabPageDashboard_Fill_Panel.ResumeLayout(false);
            this.ultraTabPageDashboard_Fill_Panel_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDashboard)).EndInit();
            this.grpDashboard.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpDashboardNav)).EndInit();
            this.grpDashboardNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.explorerMainNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLastAttacks)).EndInit();
            this.grpLastAttacks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listRecentAttacks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStats)).EndInit();
            this.grpStats.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraChartStats)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpServers)).EndInit();
            this.grpServers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridServers)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ultraTabPageLogViewer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLogViewer)).EndInit();
            this.grpLogViewer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLogVwrNav)).EndInit();
            this.grpLogVwrNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpAttackEvents)).EndInit();
            this.grpAttackEvents.ResumeLayout(false);
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLicenses)).EndInit();
            this.grpLicenses.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpLicensesServers)).EndInit();
            this.grpLicensesServers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLicensesServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpLicensesTypes)).EndInit();
            this.grpLicensesTypes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLicensesTypes)).EndInit();
            this.ultraTabPageControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpReports)).EndInit();
            this.grpReports.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsAccountInformation)).EndInit();
            this.grpReportsAccountInformation.ResumeLayout(false);
            this.grpReportsAccountInformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsAccountNameText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsSchedulingText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMainReportExample)).EndInit();
            this.grpMainReportExample.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsPreviewContent)).EndInit();
            this.grpReportsPreviewContent.ResumeLayout(false);
            this.grpReportsPreviewContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.reportsPreviewContentText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsSitesTree)).EndInit();
            this.grpReportsSitesTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportsSitesTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsRecipientsGrid)).EndInit();
            this.grpReportsRecipientsGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.recipientsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpReportsAccountsList)).EndInit();
            this.grpReportsAccountsList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.reportsAccountsTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.reportsToolBarGrp)).EndInit();
            this.reportsToolBarGrp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtServers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridBagLayoutPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.ResumeLayout(false);

		}

	}
}
