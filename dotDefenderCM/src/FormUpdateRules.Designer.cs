using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DotDcmBusinessObjects;

namespace dotDefenderCM
{
    public class FormUpdateRules : System.Windows.Forms.Form
    {
        #region Members

        private System.Text.StringBuilder error_;

        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.UltraWinListView.UltraListView listViewSource;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader1;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader2;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader3;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader4;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader6;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader7;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;

        #endregion //Members

        public FormUpdateRules()
        {
            InitializeComponent();
        }

        private void LoadSrcSercerList()
        {
            Helper.Instance.Log.MethodEntrance();

            List<Server> serverList = null;

            try
            {
                serverList = Helper.Instance.Dal.GetServers();

                if (serverList.Count == 0)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Warn, "Helper.Instance.Dal.GetServers - returned zero servers");
                    return;
                }

                foreach (Server srv in serverList)
                {
                    //skip unlicensed servers and apps
                    if ((!"Licensed".Equals(srv.DotDefenderLicense)) || 
                        (DotDcmBusinessObjects.Enums.ServerType.App == srv.ServerType))
                    {
                        continue;
                    }

                    try
                    {
                        string[] listViewRow = new string[6];

                        listViewRow[0] = srv.Name;
                        listViewRow[1] = srv.HostName;
                        listViewRow[2] = srv.DotDefenderVersion;

                        if (!srv.UpdateIsAvailable.HasValue)
                        {
                            listViewRow[3] = "NA";
                        }
                        else if (false == srv.UpdateIsAvailable.Value)
                        {
                            listViewRow[3] = "No";
                        }
                        else
                        {
                            listViewRow[3] = "Yes";
                        }

                        listViewRow[4] = DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(srv.LastUpdateCheckDate).ToString();

                        listViewRow[5] = srv.UpdateTitle;

                        Infragistics.Win.UltraWinListView.UltraListViewItem listViewItem = new Infragistics.Win.UltraWinListView.UltraListViewItem(srv.Id, listViewRow);

                        listViewItem.Tag = srv;
                        listViewSource.Items.Add(listViewItem);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, ex.Message);
            }

            Helper.Instance.Log.MethodExit();
        }

        private void PublishConfigurationForm_Load(object sender, EventArgs e)
        {
            LoadSrcSercerList();
        }

        private bool ValidateData()
        {
            bool retVal = true;

            error_ = new StringBuilder();

            if (listViewSource.CheckedItems.Count == 0)
            {
                //There is no checked items in the src list
                retVal = false;
                error_.Append(dotDefenderCM.Strings.NoItemWasSelectedFromTheListSrc);
                error_.Append(Environment.NewLine);
            }

            return retVal;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (ValidateData())
            {
                List<Server> serverList = new List<Server>(listViewSource.CheckedItems.Count);

                foreach (Infragistics.Win.UltraWinListView.UltraListViewItem listViewItem in listViewSource.CheckedItems)
                {
                    Server srv = listViewItem.Tag as Server;                    
                    serverList.Add(srv);
                }

                FormUpdateRulesProgress configurationProgress = new FormUpdateRulesProgress(serverList);
                // Mono runs OnLoad, which starts the jobs, while it makes the handle of the shown dialog, before
                // the dialog knows its UI thread, so the jobs' Invoke would run on their own threads: the
                // handle is made first.
                IntPtr handle = configurationProgress.Handle;

                DialogResult = configurationProgress.ShowDialog();
            }
            else
            {
                MessageBox.Show(error_.ToString(), dotDefenderCM.Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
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
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn4 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn5 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn6 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.listViewSource = new Infragistics.Win.UltraWinListView.UltraListView();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(444, 500);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(87, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "&OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(542, 500);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            // 
            // listViewSource
            // 
            this.listViewSource.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.listViewSource.Location = new System.Drawing.Point(10, 4);
            appearance17.ForeColor = System.Drawing.Color.Transparent;
            this.listViewSource.MainColumn.ItemAppearance = appearance17;
            this.listViewSource.MainColumn.Width = 4;
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.Size = new System.Drawing.Size(619, 488);
            ultraListViewSubItemColumn1.Text = "Server Name";
            ultraListViewSubItemColumn1.Width = 80;
            ultraListViewSubItemColumn2.Text = "Hostname/IP";
            ultraListViewSubItemColumn2.Width = 82;
            ultraListViewSubItemColumn3.Text = "dotDefender Version";
            ultraListViewSubItemColumn3.Width = 112;
            ultraListViewSubItemColumn4.Text = "Update Available";
            ultraListViewSubItemColumn4.Width = 97;
            ultraListViewSubItemColumn5.Text = "Last Checked";
            ultraListViewSubItemColumn5.Width = 87;
            ultraListViewSubItemColumn6.Text = "Title";
            ultraListViewSubItemColumn6.Width = 150;
            this.listViewSource.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3,
            ultraListViewSubItemColumn4,
            ultraListViewSubItemColumn5,
            ultraListViewSubItemColumn6});
            this.listViewSource.TabIndex = 1;
            this.listViewSource.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewSource.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.listViewSource.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            appearance18.ForeColor = System.Drawing.Color.White;
            this.listViewSource.ViewSettingsDetails.ColumnHeaderAppearance = appearance18;
            this.listViewSource.ViewSettingsDetails.FullRowSelect = true;
            this.listViewSource.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.listViewSource);
            this.grpBackground.Controls.Add(this.buttonOK);
            this.grpBackground.Controls.Add(this.buttonCancel);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(641, 535);
            this.grpBackground.TabIndex = 4;
            // 
            // FormUpdateRules
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(641, 535);
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(697, 567);
            this.MinimizeBox = false;
            this.Name = "FormUpdateRules";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update Rules";
            this.Load += new System.EventHandler(this.PublishConfigurationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listViewSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
