using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Bravinia.Logger;

namespace dotDefenderCM
{
    public class FormServerInfo : Form
    {
        readonly List<DotDcmBusinessObjects.Server> mServerList;
        int mCurrentServerIndex;

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonPrevious;
        private Infragistics.Win.Misc.UltraButton buttonNext;
        private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
        private Infragistics.Win.Misc.UltraGroupBox groupBox4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxOS;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxIIS;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxHostname;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor richTextBoxServerDescription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxName;
        private Infragistics.Win.Misc.UltraLabel label15;
        private Infragistics.Win.Misc.UltraLabel label27;
        private Infragistics.Win.Misc.UltraLabel label28;
        private Infragistics.Win.Misc.UltraLabel label29;
        private Infragistics.Win.Misc.UltraLabel label30;
        private Infragistics.Win.Misc.UltraGroupBox groupBox6;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxdotDefenderLicense;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxdotDefenderVersion;
        private Infragistics.Win.Misc.UltraLabel label31;
        private Infragistics.Win.Misc.UltraLabel label32;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxdotDefenderStatus;
        private Infragistics.Win.Misc.UltraLabel label33;
        private Infragistics.Win.Misc.UltraGroupBox groupBox8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastConfigurationCheck;
        private Infragistics.Win.Misc.UltraLabel label34;
        private Infragistics.Win.Misc.UltraLabel labelConfigLastCheck;
        private Infragistics.Win.Misc.UltraLabel label36;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastStatusCheck;
        private Infragistics.Win.Misc.UltraLabel label37;
        private Infragistics.Win.Misc.UltraLabel labelStatusLastCheck;
        private Infragistics.Win.Misc.UltraLabel label39;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxConfigurationEmail;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxStatusEmail;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
        private Infragistics.Win.Misc.UltraGroupBox groupBox9;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateCheckFailureDescription;
        private Infragistics.Win.Misc.UltraLabel label40;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateCheckResult;
        private Infragistics.Win.Misc.UltraLabel label41;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateCheckDate;
        private Infragistics.Win.Misc.UltraLabel label42;
        private Infragistics.Win.Misc.UltraGroupBox groupBox10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateFailureDescription;
        private Infragistics.Win.Misc.UltraLabel label43;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateResult;
        private Infragistics.Win.Misc.UltraLabel label44;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxLastUpdateDate;
        private Infragistics.Win.Misc.UltraLabel label45;
        private Infragistics.Win.Misc.UltraGroupBox groupBox11;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxDownloadUrl;
        private Infragistics.Win.Misc.UltraLabel label46;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxPerformCheckUpdate;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxRetries;
        private Infragistics.Win.Misc.UltraLabel label47;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxUpdateInterval;
        private Infragistics.Win.Misc.UltraLabel label48;
        private Infragistics.Win.Misc.UltraGroupBox groupBox12;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxUpdateDescription;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxUpdateTitle;
        private Infragistics.Win.Misc.UltraLabel label49;
        private Infragistics.Win.Misc.UltraLabel label50;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxNextUpdateCheckDate;
        private Infragistics.Win.Misc.UltraLabel label51;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxUpdateAvailable;
        private Infragistics.Win.Misc.UltraLabel label52;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;

        public FormServerInfo(List<DotDcmBusinessObjects.Server> servers)
        {
            InitializeComponent();

            mServerList = servers;
            mCurrentServerIndex = 0;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetTexts();
        }

        private void SetTexts()
        {
            DotDcmBusinessObjects.Server server;
            try
            {
                server = mServerList[mCurrentServerIndex];
            }
            catch (System.Exception ex)
            {
                Helper.Instance.Log.Report(LogSeverity.Fatal, ex.Message);
                server = null;
            }

            SetEnables();

            if (server != null)
            {
                textBoxdotDefenderLicense.Text = server.DotDefenderLicense;
                if (server.Status == DotDcmBusinessObjects.Enums.ServerStatus.NA)
                {
                    textBoxdotDefenderStatus.Text = server.LastStatus == DotDcmBusinessObjects.Enums.ServerStatus.NA ? server.Status.ToString() : string.Format("{0}({1})", server.Status.ToString(), server.LastStatus.ToString());
                }
                else
                {
                    textBoxdotDefenderStatus.Text = server.Status.ToString();
                }
                textBoxdotDefenderVersion.Text = server.DotDefenderVersion;
                textBoxHostname.Text = server.HostName;
                textBoxIIS.Text = server.IISVersion;
                textBoxName.Text = server.Name;
                if (server.Os != null)
                    textBoxOS.Text = server.Os;
                else
                    textBoxOS.Text = "NA";

                var configurationCheck = server.Tasks[DotDcmBusinessObjects.Enums.TaskType.ConfigurationChanges];
                if (configurationCheck != null)
                {
                    if (configurationCheck.Enabled)
                        labelConfigLastCheck.Text = string.Format("Last Check: (Every: {0} min)", configurationCheck.SchedlueEvery);
                    else
                        labelConfigLastCheck.Text = string.Format("Last Check:");

                    if (configurationCheck.NotificationDate > 0)
                        textBoxConfigurationEmail.Text = configurationCheck.NotificationStatus + "(" +
                            DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(configurationCheck.NotificationDate) + ")";
                    else
                        textBoxConfigurationEmail.Text = configurationCheck.NotificationStatus.ToString();

                    if (0 != configurationCheck.LastRun && configurationCheck.Enabled)
                        textBoxLastConfigurationCheck.Text = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(configurationCheck.LastRun).ToString();
                    else
                        textBoxLastConfigurationCheck.Text = "";
                }


                var statsCheck = server.Tasks[DotDcmBusinessObjects.Enums.TaskType.Status];
                if (statsCheck != null)
                {
                    if (statsCheck.Enabled)
                        labelStatusLastCheck.Text = string.Format("Last Check: (Every: {0} min)", statsCheck.SchedlueEvery);
                    else
                        labelStatusLastCheck.Text = string.Format("Last Check:");

                    if (statsCheck.NotificationDate > 0)
                        textBoxStatusEmail.Text = statsCheck.NotificationStatus + "(" +
                            DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(
                            statsCheck.NotificationDate) + ")";
                    else
                        textBoxStatusEmail.Text = statsCheck.NotificationStatus.ToString();

                    if (0 != statsCheck.LastRun && statsCheck.Enabled)
                        textBoxLastStatusCheck.Text = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(statsCheck.LastRun).ToString();
                    else
                        textBoxLastStatusCheck.Text = "";
                }

                richTextBoxServerDescription.Text = server.Description;

                #region Update info
                if (DotDcmBusinessObjects.Enums.ServerType.Updates == server.ServerType)
                {
                    //update was enabled by the server
                    this.checkBoxPerformCheckUpdate.Checked = true;
                    if (null != server.UpdateDownloadUrl)
                        textBoxDownloadUrl.Text = server.UpdateDownloadUrl;

                    if (0 != server.LastUpdateCheckDate)
                        textBoxLastUpdateCheckDate.Text = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(server.LastUpdateCheckDate).ToString();

                    if (null != server.LastUpdateCheckFailureDescription)
                        textBoxLastUpdateCheckFailureDescription.Text = server.LastUpdateCheckFailureDescription;

                    if (server.LastUpdateCheckResult != null)
                        textBoxLastUpdateCheckResult.Text = (bool)server.LastUpdateCheckResult ? "Succeeded" : "Failed";
                    else
                        textBoxLastUpdateCheckResult.Text = Strings.NotAvailable;

                    if (0 != server.UpdateInstallDate)
                        textBoxLastUpdateDate.Text = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(server.UpdateInstallDate).ToString();

                    textBoxLastUpdateFailureDescription.Text = string.Empty;
                    if (server.UpdateInstallStatus != null)
                        if (!(bool)server.UpdateInstallStatus)
                            if (null != server.UpdateInstallFailureDescription)
                                textBoxLastUpdateFailureDescription.Text = server.UpdateInstallFailureDescription;
                            else
                                textBoxLastUpdateFailureDescription.Text = Strings.NotAvailable;

                    if (server.UpdateInstallStatus != null)
                        textBoxLastUpdateResult.Text = (bool)server.UpdateInstallStatus ? "Succeeded" : "Failed";
                    else
                        textBoxLastUpdateResult.Text = Strings.NotAvailable;

                    if (0 != server.NextUpdateCheckDate)
                        textBoxNextUpdateCheckDate.Text = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(server.NextUpdateCheckDate).ToString();

                    textBoxRetries.Text = DotDcmBusinessObjects.Server.DEFAULT_UPDATE_CHECK_RETRIES.ToString();

                    if (server.UpdateIsAvailable != null)
                        textBoxUpdateAvailable.Text = (bool)server.UpdateIsAvailable ? "Yes" : "No";
                    else
                        textBoxUpdateAvailable.Text = Strings.NotAvailable;

                    if (null != server.UpdateDescription)
                        textBoxUpdateDescription.Text = server.UpdateDescription;

                    textBoxUpdateInterval.Text = 24.ToString();

                    if (null != server.UpdateTitle)
                        textBoxUpdateTitle.Text = server.UpdateTitle;
                }
                else
                {
                    this.checkBoxPerformCheckUpdate.Checked = false;
                    this.textBoxDownloadUrl.Text = string.Empty;
                    this.textBoxLastUpdateCheckDate.Text = string.Empty;
                    this.textBoxLastUpdateCheckFailureDescription.Text = string.Empty;
                    this.textBoxLastUpdateCheckResult.Text = string.Empty;
                    this.textBoxLastUpdateDate.Text = string.Empty;
                    this.textBoxLastUpdateFailureDescription.Text = string.Empty;
                    this.textBoxLastUpdateResult.Text = string.Empty;
                    this.textBoxNextUpdateCheckDate.Text = string.Empty;
                    this.textBoxRetries.Text = string.Empty;
                    this.textBoxUpdateAvailable.Text = string.Empty;
                    this.textBoxUpdateAvailable.Text = string.Empty;
                    this.textBoxUpdateDescription.Text = string.Empty;
                    this.textBoxUpdateInterval.Text = string.Empty;
                    this.textBoxUpdateTitle.Text = string.Empty;
                }

                #endregion
            }
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            mCurrentServerIndex--;
            SetTexts();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            mCurrentServerIndex++;
            SetTexts();
        }

        private void SetEnables()
        {
            buttonPrevious.Enabled = 0 < mCurrentServerIndex;
            buttonNext.Enabled = (mServerList.Count - 1) > mCurrentServerIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
            this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxOS = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxIIS = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxHostname = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.richTextBoxServerDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label15 = new Infragistics.Win.Misc.UltraLabel();
            this.label27 = new Infragistics.Win.Misc.UltraLabel();
            this.label28 = new Infragistics.Win.Misc.UltraLabel();
            this.label29 = new Infragistics.Win.Misc.UltraLabel();
            this.label30 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox6 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxdotDefenderLicense = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxdotDefenderVersion = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label31 = new Infragistics.Win.Misc.UltraLabel();
            this.label32 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxdotDefenderStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label33 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox8 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxLastConfigurationCheck = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label34 = new Infragistics.Win.Misc.UltraLabel();
            this.labelConfigLastCheck = new Infragistics.Win.Misc.UltraLabel();
            this.label36 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxLastStatusCheck = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label37 = new Infragistics.Win.Misc.UltraLabel();
            this.labelStatusLastCheck = new Infragistics.Win.Misc.UltraLabel();
            this.label39 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxConfigurationEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxStatusEmail = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            this.groupBox9 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxLastUpdateCheckFailureDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label40 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxLastUpdateCheckResult = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label41 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxLastUpdateCheckDate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label42 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox10 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxLastUpdateFailureDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label43 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxLastUpdateResult = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label44 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxLastUpdateDate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label45 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox11 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxDownloadUrl = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label46 = new Infragistics.Win.Misc.UltraLabel();
            this.checkBoxPerformCheckUpdate = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.textBoxRetries = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label47 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxUpdateInterval = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label48 = new Infragistics.Win.Misc.UltraLabel();
            this.groupBox12 = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxUpdateDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.textBoxUpdateTitle = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label49 = new Infragistics.Win.Misc.UltraLabel();
            this.label50 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxNextUpdateCheckDate = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label51 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxUpdateAvailable = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label52 = new Infragistics.Win.Misc.UltraLabel();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.buttonPrevious = new Infragistics.Win.Misc.UltraButton();
            this.buttonNext = new Infragistics.Win.Misc.UltraButton();
            this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraTabPageControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIIS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHostname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.richTextBoxServerDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox6)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderLicense)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderVersion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox8)).BeginInit();
            this.groupBox8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastConfigurationCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastStatusCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxConfigurationEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStatusEmail)).BeginInit();
            this.ultraTabPageControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox9)).BeginInit();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckFailureDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox10)).BeginInit();
            this.groupBox10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateFailureDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox11)).BeginInit();
            this.groupBox11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDownloadUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRetries)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox12)).BeginInit();
            this.groupBox12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNextUpdateCheckDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateAvailable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
            this.ultraTabControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraTabPageControl1
            // 
            this.ultraTabPageControl1.Controls.Add(this.groupBox4);
            this.ultraTabPageControl1.Controls.Add(this.groupBox6);
            this.ultraTabPageControl1.Controls.Add(this.groupBox8);
            this.ultraTabPageControl1.Location = new System.Drawing.Point(2, 24);
            this.ultraTabPageControl1.Name = "ultraTabPageControl1";
            this.ultraTabPageControl1.Size = new System.Drawing.Size(764, 371);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.textBoxOS);
            this.groupBox4.Controls.Add(this.textBoxIIS);
            this.groupBox4.Controls.Add(this.textBoxHostname);
            this.groupBox4.Controls.Add(this.richTextBoxServerDescription);
            this.groupBox4.Controls.Add(this.textBoxName);
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.label27);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.label29);
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Location = new System.Drawing.Point(4, 3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(289, 197);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.Text = "Server";
            // 
            // textBoxOS
            // 
            this.textBoxOS.Location = new System.Drawing.Point(111, 159);
            this.textBoxOS.Name = "textBoxOS";
            this.textBoxOS.ReadOnly = true;
            this.textBoxOS.Size = new System.Drawing.Size(153, 21);
            this.textBoxOS.TabIndex = 9;
            this.textBoxOS.TabStop = false;
            // 
            // textBoxIIS
            // 
            this.textBoxIIS.Location = new System.Drawing.Point(111, 128);
            this.textBoxIIS.Name = "textBoxIIS";
            this.textBoxIIS.ReadOnly = true;
            this.textBoxIIS.Size = new System.Drawing.Size(153, 21);
            this.textBoxIIS.TabIndex = 7;
            this.textBoxIIS.TabStop = false;
            // 
            // textBoxHostname
            // 
            this.textBoxHostname.Location = new System.Drawing.Point(111, 98);
            this.textBoxHostname.Name = "textBoxHostname";
            this.textBoxHostname.ReadOnly = true;
            this.textBoxHostname.Size = new System.Drawing.Size(153, 21);
            this.textBoxHostname.TabIndex = 5;
            this.textBoxHostname.TabStop = false;
            // 
            // richTextBoxServerDescription
            // 
            this.richTextBoxServerDescription.Location = new System.Drawing.Point(111, 48);
            this.richTextBoxServerDescription.Name = "richTextBoxServerDescription";
            this.richTextBoxServerDescription.ReadOnly = true;
            this.richTextBoxServerDescription.Size = new System.Drawing.Size(153, 21);
            this.richTextBoxServerDescription.TabIndex = 3;
            this.richTextBoxServerDescription.TabStop = false;
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(111, 20);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.ReadOnly = true;
            this.textBoxName.Size = new System.Drawing.Size(153, 21);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label15.Location = new System.Drawing.Point(8, 46);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(64, 14);
            this.label15.TabIndex = 2;
            this.label15.Text = "Description:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label27.Location = new System.Drawing.Point(7, 23);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(38, 14);
            this.label27.TabIndex = 0;
            this.label27.Text = "Name:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label28.Location = new System.Drawing.Point(8, 102);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(73, 14);
            this.label28.TabIndex = 4;
            this.label28.Text = "Hostname/IP:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label29.Location = new System.Drawing.Point(8, 133);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(82, 14);
            this.label29.TabIndex = 6;
            this.label29.Text = "Server Version:";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label30.Location = new System.Drawing.Point(9, 162);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(24, 14);
            this.label30.TabIndex = 8;
            this.label30.Text = "OS:";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.textBoxdotDefenderLicense);
            this.groupBox6.Controls.Add(this.textBoxdotDefenderVersion);
            this.groupBox6.Controls.Add(this.label31);
            this.groupBox6.Controls.Add(this.label32);
            this.groupBox6.Controls.Add(this.textBoxdotDefenderStatus);
            this.groupBox6.Controls.Add(this.label33);
            this.groupBox6.Location = new System.Drawing.Point(299, 3);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(461, 112);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.Text = "dotDefender";
            // 
            // textBoxdotDefenderLicense
            // 
            this.textBoxdotDefenderLicense.Location = new System.Drawing.Point(136, 82);
            this.textBoxdotDefenderLicense.Name = "textBoxdotDefenderLicense";
            this.textBoxdotDefenderLicense.ReadOnly = true;
            this.textBoxdotDefenderLicense.Size = new System.Drawing.Size(153, 21);
            this.textBoxdotDefenderLicense.TabIndex = 5;
            this.textBoxdotDefenderLicense.TabStop = false;
            // 
            // textBoxdotDefenderVersion
            // 
            this.textBoxdotDefenderVersion.Location = new System.Drawing.Point(136, 53);
            this.textBoxdotDefenderVersion.Name = "textBoxdotDefenderVersion";
            this.textBoxdotDefenderVersion.ReadOnly = true;
            this.textBoxdotDefenderVersion.Size = new System.Drawing.Size(153, 21);
            this.textBoxdotDefenderVersion.TabIndex = 3;
            this.textBoxdotDefenderVersion.TabStop = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label31.Location = new System.Drawing.Point(7, 86);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(46, 14);
            this.label31.TabIndex = 4;
            this.label31.Text = "License:";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label32.Location = new System.Drawing.Point(7, 57);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(46, 14);
            this.label32.TabIndex = 2;
            this.label32.Text = "Version:";
            // 
            // textBoxdotDefenderStatus
            // 
            this.textBoxdotDefenderStatus.Location = new System.Drawing.Point(136, 23);
            this.textBoxdotDefenderStatus.Name = "textBoxdotDefenderStatus";
            this.textBoxdotDefenderStatus.ReadOnly = true;
            this.textBoxdotDefenderStatus.Size = new System.Drawing.Size(153, 21);
            this.textBoxdotDefenderStatus.TabIndex = 1;
            this.textBoxdotDefenderStatus.TabStop = false;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label33.Location = new System.Drawing.Point(7, 27);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(105, 14);
            this.label33.TabIndex = 0;
            this.label33.Text = "dotDefender Status:";
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.textBoxLastConfigurationCheck);
            this.groupBox8.Controls.Add(this.label34);
            this.groupBox8.Controls.Add(this.labelConfigLastCheck);
            this.groupBox8.Controls.Add(this.label36);
            this.groupBox8.Controls.Add(this.textBoxLastStatusCheck);
            this.groupBox8.Controls.Add(this.label37);
            this.groupBox8.Controls.Add(this.labelStatusLastCheck);
            this.groupBox8.Controls.Add(this.label39);
            this.groupBox8.Controls.Add(this.textBoxConfigurationEmail);
            this.groupBox8.Controls.Add(this.textBoxStatusEmail);
            this.groupBox8.Location = new System.Drawing.Point(2, 236);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(758, 131);
            this.groupBox8.TabIndex = 5;
            this.groupBox8.Text = "Status";
            // 
            // textBoxLastConfigurationCheck
            // 
            this.textBoxLastConfigurationCheck.Location = new System.Drawing.Point(546, 49);
            this.textBoxLastConfigurationCheck.Name = "textBoxLastConfigurationCheck";
            this.textBoxLastConfigurationCheck.ReadOnly = true;
            this.textBoxLastConfigurationCheck.Size = new System.Drawing.Size(153, 21);
            this.textBoxLastConfigurationCheck.TabIndex = 7;
            this.textBoxLastConfigurationCheck.TabStop = false;
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(367, 81);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(62, 14);
            this.label34.TabIndex = 8;
            this.label34.Text = "Sent Email:";
            // 
            // labelConfigLastCheck
            // 
            this.labelConfigLastCheck.AutoSize = true;
            this.labelConfigLastCheck.Location = new System.Drawing.Point(367, 52);
            this.labelConfigLastCheck.Name = "labelConfigLastCheck";
            this.labelConfigLastCheck.Size = new System.Drawing.Size(64, 14);
            this.labelConfigLastCheck.TabIndex = 6;
            this.labelConfigLastCheck.Text = "Last Check:";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(361, 28);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(178, 14);
            this.label36.TabIndex = 5;
            this.label36.Text = "dotDefender Configuration Monitor";
            // 
            // textBoxLastStatusCheck
            // 
            this.textBoxLastStatusCheck.Location = new System.Drawing.Point(147, 46);
            this.textBoxLastStatusCheck.Name = "textBoxLastStatusCheck";
            this.textBoxLastStatusCheck.ReadOnly = true;
            this.textBoxLastStatusCheck.Size = new System.Drawing.Size(153, 21);
            this.textBoxLastStatusCheck.TabIndex = 2;
            this.textBoxLastStatusCheck.TabStop = false;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(8, 81);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(62, 14);
            this.label37.TabIndex = 3;
            this.label37.Text = "Sent Email:";
            // 
            // labelStatusLastCheck
            // 
            this.labelStatusLastCheck.AutoSize = true;
            this.labelStatusLastCheck.Location = new System.Drawing.Point(8, 49);
            this.labelStatusLastCheck.Name = "labelStatusLastCheck";
            this.labelStatusLastCheck.Size = new System.Drawing.Size(64, 14);
            this.labelStatusLastCheck.TabIndex = 1;
            this.labelStatusLastCheck.Text = "Last Check:";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(5, 27);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(142, 14);
            this.label39.TabIndex = 0;
            this.label39.Text = "dotDefender Status Monitor";
            // 
            // textBoxConfigurationEmail
            // 
            this.textBoxConfigurationEmail.Location = new System.Drawing.Point(546, 78);
            this.textBoxConfigurationEmail.Name = "textBoxConfigurationEmail";
            this.textBoxConfigurationEmail.ReadOnly = true;
            this.textBoxConfigurationEmail.Size = new System.Drawing.Size(153, 21);
            this.textBoxConfigurationEmail.TabIndex = 9;
            this.textBoxConfigurationEmail.TabStop = false;
            // 
            // textBoxStatusEmail
            // 
            this.textBoxStatusEmail.Location = new System.Drawing.Point(147, 78);
            this.textBoxStatusEmail.Name = "textBoxStatusEmail";
            this.textBoxStatusEmail.ReadOnly = true;
            this.textBoxStatusEmail.Size = new System.Drawing.Size(153, 21);
            this.textBoxStatusEmail.TabIndex = 4;
            this.textBoxStatusEmail.TabStop = false;
            // 
            // ultraTabPageControl2
            // 
            this.ultraTabPageControl2.Controls.Add(this.groupBox9);
            this.ultraTabPageControl2.Controls.Add(this.groupBox10);
            this.ultraTabPageControl2.Controls.Add(this.groupBox11);
            this.ultraTabPageControl2.Controls.Add(this.groupBox12);
            this.ultraTabPageControl2.Controls.Add(this.textBoxNextUpdateCheckDate);
            this.ultraTabPageControl2.Controls.Add(this.label51);
            this.ultraTabPageControl2.Controls.Add(this.textBoxUpdateAvailable);
            this.ultraTabPageControl2.Controls.Add(this.label52);
            this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabPageControl2.Name = "ultraTabPageControl2";
            this.ultraTabPageControl2.Size = new System.Drawing.Size(764, 371);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.textBoxLastUpdateCheckFailureDescription);
            this.groupBox9.Controls.Add(this.label40);
            this.groupBox9.Controls.Add(this.textBoxLastUpdateCheckResult);
            this.groupBox9.Controls.Add(this.label41);
            this.groupBox9.Controls.Add(this.textBoxLastUpdateCheckDate);
            this.groupBox9.Controls.Add(this.label42);
            this.groupBox9.Location = new System.Drawing.Point(384, 188);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(374, 179);
            this.groupBox9.TabIndex = 19;
            this.groupBox9.Text = "Last Update Check Status:";
            // 
            // textBoxLastUpdateCheckFailureDescription
            // 
            this.textBoxLastUpdateCheckFailureDescription.Location = new System.Drawing.Point(110, 41);
            this.textBoxLastUpdateCheckFailureDescription.Multiline = true;
            this.textBoxLastUpdateCheckFailureDescription.Name = "textBoxLastUpdateCheckFailureDescription";
            this.textBoxLastUpdateCheckFailureDescription.ReadOnly = true;
            this.textBoxLastUpdateCheckFailureDescription.Size = new System.Drawing.Size(252, 132);
            this.textBoxLastUpdateCheckFailureDescription.TabIndex = 11;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(8, 41);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(100, 14);
            this.label40.TabIndex = 10;
            this.label40.Text = "Failure description:";
            // 
            // textBoxLastUpdateCheckResult
            // 
            this.textBoxLastUpdateCheckResult.Location = new System.Drawing.Point(287, 15);
            this.textBoxLastUpdateCheckResult.Name = "textBoxLastUpdateCheckResult";
            this.textBoxLastUpdateCheckResult.ReadOnly = true;
            this.textBoxLastUpdateCheckResult.Size = new System.Drawing.Size(75, 21);
            this.textBoxLastUpdateCheckResult.TabIndex = 9;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(243, 19);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(39, 14);
            this.label41.TabIndex = 8;
            this.label41.Text = "Result:";
            // 
            // textBoxLastUpdateCheckDate
            // 
            this.textBoxLastUpdateCheckDate.Location = new System.Drawing.Point(110, 15);
            this.textBoxLastUpdateCheckDate.Name = "textBoxLastUpdateCheckDate";
            this.textBoxLastUpdateCheckDate.ReadOnly = true;
            this.textBoxLastUpdateCheckDate.Size = new System.Drawing.Size(128, 21);
            this.textBoxLastUpdateCheckDate.TabIndex = 7;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(8, 19);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(31, 14);
            this.label42.TabIndex = 6;
            this.label42.Text = "Date:";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.textBoxLastUpdateFailureDescription);
            this.groupBox10.Controls.Add(this.label43);
            this.groupBox10.Controls.Add(this.textBoxLastUpdateResult);
            this.groupBox10.Controls.Add(this.label44);
            this.groupBox10.Controls.Add(this.textBoxLastUpdateDate);
            this.groupBox10.Controls.Add(this.label45);
            this.groupBox10.Location = new System.Drawing.Point(3, 188);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(373, 179);
            this.groupBox10.TabIndex = 18;
            this.groupBox10.Text = "Last Update Status:";
            // 
            // textBoxLastUpdateFailureDescription
            // 
            this.textBoxLastUpdateFailureDescription.Location = new System.Drawing.Point(108, 45);
            this.textBoxLastUpdateFailureDescription.Multiline = true;
            this.textBoxLastUpdateFailureDescription.Name = "textBoxLastUpdateFailureDescription";
            this.textBoxLastUpdateFailureDescription.ReadOnly = true;
            this.textBoxLastUpdateFailureDescription.Size = new System.Drawing.Size(252, 128);
            this.textBoxLastUpdateFailureDescription.TabIndex = 5;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(6, 45);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(100, 14);
            this.label43.TabIndex = 4;
            this.label43.Text = "Failure description:";
            // 
            // textBoxLastUpdateResult
            // 
            this.textBoxLastUpdateResult.Location = new System.Drawing.Point(285, 19);
            this.textBoxLastUpdateResult.Name = "textBoxLastUpdateResult";
            this.textBoxLastUpdateResult.ReadOnly = true;
            this.textBoxLastUpdateResult.Size = new System.Drawing.Size(75, 21);
            this.textBoxLastUpdateResult.TabIndex = 3;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new System.Drawing.Point(240, 23);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(39, 14);
            this.label44.TabIndex = 2;
            this.label44.Text = "Result:";
            // 
            // textBoxLastUpdateDate
            // 
            this.textBoxLastUpdateDate.Location = new System.Drawing.Point(108, 19);
            this.textBoxLastUpdateDate.Name = "textBoxLastUpdateDate";
            this.textBoxLastUpdateDate.ReadOnly = true;
            this.textBoxLastUpdateDate.Size = new System.Drawing.Size(128, 21);
            this.textBoxLastUpdateDate.TabIndex = 1;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(6, 23);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(31, 14);
            this.label45.TabIndex = 0;
            this.label45.Text = "Date:";
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.textBoxDownloadUrl);
            this.groupBox11.Controls.Add(this.label46);
            this.groupBox11.Controls.Add(this.checkBoxPerformCheckUpdate);
            this.groupBox11.Controls.Add(this.textBoxRetries);
            this.groupBox11.Controls.Add(this.label47);
            this.groupBox11.Controls.Add(this.textBoxUpdateInterval);
            this.groupBox11.Controls.Add(this.label48);
            this.groupBox11.Location = new System.Drawing.Point(385, 36);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(374, 147);
            this.groupBox11.TabIndex = 17;
            this.groupBox11.Text = "Update configuration:";
            // 
            // textBoxDownloadUrl
            // 
            this.textBoxDownloadUrl.Location = new System.Drawing.Point(123, 97);
            this.textBoxDownloadUrl.Name = "textBoxDownloadUrl";
            this.textBoxDownloadUrl.ReadOnly = true;
            this.textBoxDownloadUrl.Size = new System.Drawing.Size(242, 21);
            this.textBoxDownloadUrl.TabIndex = 6;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(27, 100);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(83, 14);
            this.label46.TabIndex = 5;
            this.label46.Text = "Download URL:";
            // 
            // checkBoxPerformCheckUpdate
            // 
            this.checkBoxPerformCheckUpdate.Checked = true;
            this.checkBoxPerformCheckUpdate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxPerformCheckUpdate.Enabled = false;
            this.checkBoxPerformCheckUpdate.Location = new System.Drawing.Point(10, 24);
            this.checkBoxPerformCheckUpdate.Name = "checkBoxPerformCheckUpdate";
            this.checkBoxPerformCheckUpdate.Size = new System.Drawing.Size(150, 17);
            this.checkBoxPerformCheckUpdate.TabIndex = 4;
            this.checkBoxPerformCheckUpdate.Text = "Perform check update";
            // 
            // textBoxRetries
            // 
            this.textBoxRetries.Location = new System.Drawing.Point(123, 71);
            this.textBoxRetries.Name = "textBoxRetries";
            this.textBoxRetries.ReadOnly = true;
            this.textBoxRetries.Size = new System.Drawing.Size(53, 21);
            this.textBoxRetries.TabIndex = 3;
            this.textBoxRetries.Tag = "3";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(27, 75);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(43, 14);
            this.label47.TabIndex = 2;
            this.label47.Text = "Retries:";
            // 
            // textBoxUpdateInterval
            // 
            this.textBoxUpdateInterval.Location = new System.Drawing.Point(123, 43);
            this.textBoxUpdateInterval.Name = "textBoxUpdateInterval";
            this.textBoxUpdateInterval.ReadOnly = true;
            this.textBoxUpdateInterval.Size = new System.Drawing.Size(53, 21);
            this.textBoxUpdateInterval.TabIndex = 1;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(27, 43);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(95, 14);
            this.label48.TabIndex = 0;
            this.label48.Text = "Interval (in hours):";
            // 
            // groupBox12
            // 
            this.groupBox12.Controls.Add(this.textBoxUpdateDescription);
            this.groupBox12.Controls.Add(this.textBoxUpdateTitle);
            this.groupBox12.Controls.Add(this.label49);
            this.groupBox12.Controls.Add(this.label50);
            this.groupBox12.Location = new System.Drawing.Point(4, 36);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(374, 147);
            this.groupBox12.TabIndex = 16;
            this.groupBox12.Text = "Update details:";
            // 
            // textBoxUpdateDescription
            // 
            this.textBoxUpdateDescription.Location = new System.Drawing.Point(71, 74);
            this.textBoxUpdateDescription.Multiline = true;
            this.textBoxUpdateDescription.Name = "textBoxUpdateDescription";
            this.textBoxUpdateDescription.ReadOnly = true;
            this.textBoxUpdateDescription.Size = new System.Drawing.Size(293, 62);
            this.textBoxUpdateDescription.TabIndex = 10;
            // 
            // textBoxUpdateTitle
            // 
            this.textBoxUpdateTitle.Location = new System.Drawing.Point(71, 18);
            this.textBoxUpdateTitle.Multiline = true;
            this.textBoxUpdateTitle.Name = "textBoxUpdateTitle";
            this.textBoxUpdateTitle.ReadOnly = true;
            this.textBoxUpdateTitle.Size = new System.Drawing.Size(293, 50);
            this.textBoxUpdateTitle.TabIndex = 8;
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(6, 74);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(64, 14);
            this.label49.TabIndex = 7;
            this.label49.Text = "Description:";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(6, 18);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(29, 14);
            this.label50.TabIndex = 5;
            this.label50.Text = "Title:";
            // 
            // textBoxNextUpdateCheckDate
            // 
            this.textBoxNextUpdateCheckDate.Location = new System.Drawing.Point(294, 10);
            this.textBoxNextUpdateCheckDate.Name = "textBoxNextUpdateCheckDate";
            this.textBoxNextUpdateCheckDate.ReadOnly = true;
            this.textBoxNextUpdateCheckDate.Size = new System.Drawing.Size(128, 21);
            this.textBoxNextUpdateCheckDate.TabIndex = 15;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(191, 12);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(101, 14);
            this.label51.TabIndex = 14;
            this.label51.Text = "Next update check:";
            // 
            // textBoxUpdateAvailable
            // 
            this.textBoxUpdateAvailable.Location = new System.Drawing.Point(110, 10);
            this.textBoxUpdateAvailable.Name = "textBoxUpdateAvailable";
            this.textBoxUpdateAvailable.ReadOnly = true;
            this.textBoxUpdateAvailable.Size = new System.Drawing.Size(71, 21);
            this.textBoxUpdateAvailable.TabIndex = 13;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(2, 12);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(106, 14);
            this.label52.TabIndex = 12;
            this.label52.Text = "Update is availlable:";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(686, 415);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "&OK";
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPrevious.Location = new System.Drawing.Point(524, 415);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPrevious.TabIndex = 3;
            this.buttonPrevious.Text = "&Previous";
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonNext.Location = new System.Drawing.Point(605, 415);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 4;
            this.buttonNext.Text = "&Next";
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // ultraTabControl1
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.ultraTabControl1.Appearance = appearance1;
            this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
            this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
            this.ultraTabControl1.Location = new System.Drawing.Point(7, 11);
            this.ultraTabControl1.Name = "ultraTabControl1";
            this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
            this.ultraTabControl1.Size = new System.Drawing.Size(768, 397);
            this.ultraTabControl1.TabIndex = 7;
            ultraTab1.TabPage = this.ultraTabPageControl1;
            ultraTab1.Text = "Status";
            ultraTab2.TabPage = this.ultraTabPageControl2;
            ultraTab2.Text = "Update";
            this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
            // 
            // ultraTabSharedControlsPage1
            // 
            this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
            this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(764, 371);
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.buttonNext);
            this.grpBackground.Controls.Add(this.buttonPrevious);
            this.grpBackground.Controls.Add(this.buttonOK);
            this.grpBackground.Controls.Add(this.ultraTabControl1);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(782, 444);
            this.grpBackground.TabIndex = 8;
            // 
            // FormServerInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(782, 444);
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServerInfo";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Server Info";
            this.ultraTabPageControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox4)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxOS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxIIS)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxHostname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.richTextBoxServerDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox6)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderLicense)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderVersion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxdotDefenderStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox8)).EndInit();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastConfigurationCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastStatusCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxConfigurationEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStatusEmail)).EndInit();
            this.ultraTabPageControl2.ResumeLayout(false);
            this.ultraTabPageControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox9)).EndInit();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckFailureDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateCheckDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox10)).EndInit();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateFailureDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLastUpdateDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox11)).EndInit();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDownloadUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRetries)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox12)).EndInit();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxNextUpdateCheckDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxUpdateAvailable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
            this.ultraTabControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
