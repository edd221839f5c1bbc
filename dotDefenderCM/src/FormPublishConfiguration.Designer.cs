namespace dotDefenderCM
{
    partial class FormPublishConfiguration
    {
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn4 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn5 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn6 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn7 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn8 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.groupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.checkBoxDestination = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.listViewDestination = new Infragistics.Win.UltraWinListView.UltraListView();
            this.groupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.listViewSource = new Infragistics.Win.UltraWinListView.UltraListView();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(554, 476);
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
            this.buttonCancel.Location = new System.Drawing.Point(647, 476);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "&Cancel";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxDestination);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.listViewDestination);
            this.groupBox2.Location = new System.Drawing.Point(12, 232);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(722, 233);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.Text = "Destination";
            // 
            // checkBoxDestination
            // 
            this.checkBoxDestination.BackColor = System.Drawing.Color.Transparent;
            this.checkBoxDestination.BackColorInternal = System.Drawing.Color.Transparent;
            this.checkBoxDestination.Location = new System.Drawing.Point(13, 44);
            this.checkBoxDestination.Name = "checkBoxDestination";
            this.checkBoxDestination.Size = new System.Drawing.Size(70, 17);
            this.checkBoxDestination.TabIndex = 1;
            this.checkBoxDestination.Text = "Select All";
            this.checkBoxDestination.CheckedChanged += new System.EventHandler(this.checkBoxDestination_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(148, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "Select Destination Server(s):";
            // 
            // listViewDestination
            // 
            this.listViewDestination.Location = new System.Drawing.Point(13, 67);
            appearance1.ForeColor = System.Drawing.Color.White;
            this.listViewDestination.MainColumn.HeaderAppearance = appearance1;
            this.listViewDestination.MainColumn.Width = 1;
            this.listViewDestination.Name = "listViewDestination";
            this.listViewDestination.Size = new System.Drawing.Size(694, 154);
            appearance2.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn1.HeaderAppearance = appearance2;
            ultraListViewSubItemColumn1.Text = "Server name";
            ultraListViewSubItemColumn1.Width = 160;
            appearance3.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn2.HeaderAppearance = appearance3;
            ultraListViewSubItemColumn2.Text = "Server Hostname";
            ultraListViewSubItemColumn2.Width = 170;
            appearance4.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn3.HeaderAppearance = appearance4;
            ultraListViewSubItemColumn3.Text = "Security Profile Name";
            ultraListViewSubItemColumn3.Width = 300;
            appearance5.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn4.HeaderAppearance = appearance5;
            ultraListViewSubItemColumn4.Text = "Version";
            this.listViewDestination.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3,
            ultraListViewSubItemColumn4});
            this.listViewDestination.TabIndex = 2;
            this.listViewDestination.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewDestination.ViewSettingsDetails.AllowColumnMoving = false;
            this.listViewDestination.ViewSettingsDetails.AllowColumnSizing = false;
            this.listViewDestination.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.listViewDestination.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.listViewDestination.ViewSettingsDetails.FullRowSelect = true;
            this.listViewDestination.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.listViewSource);
            this.groupBox1.Location = new System.Drawing.Point(12, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(722, 211);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.Text = "Source";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(114, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Source Server:";
            // 
            // listViewSource
            // 
            this.listViewSource.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.listViewSource.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.listViewSource.Location = new System.Drawing.Point(13, 42);
            appearance6.ForeColor = System.Drawing.Color.White;
            this.listViewSource.MainColumn.HeaderAppearance = appearance6;
            this.listViewSource.MainColumn.VisiblePositionInDetailsView = 0;
            this.listViewSource.MainColumn.Width = 1;
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.Size = new System.Drawing.Size(694, 154);
            appearance7.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn5.HeaderAppearance = appearance7;
            ultraListViewSubItemColumn5.Text = "Server name";
            ultraListViewSubItemColumn5.Width = 160;
            appearance8.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn6.HeaderAppearance = appearance8;
            ultraListViewSubItemColumn6.Text = "Server Hostname";
            ultraListViewSubItemColumn6.Width = 170;
            appearance9.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn7.HeaderAppearance = appearance9;
            ultraListViewSubItemColumn7.Text = "Security Profile Name";
            ultraListViewSubItemColumn7.Width = 300;
            appearance10.ForeColor = System.Drawing.Color.White;
            ultraListViewSubItemColumn8.HeaderAppearance = appearance10;
            ultraListViewSubItemColumn8.Text = "Version";
            this.listViewSource.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn5,
            ultraListViewSubItemColumn6,
            ultraListViewSubItemColumn7,
            ultraListViewSubItemColumn8});
            this.listViewSource.TabIndex = 1;
            this.listViewSource.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewSource.ViewSettingsDetails.AllowColumnMoving = false;
            this.listViewSource.ViewSettingsDetails.AllowColumnSizing = false;
            this.listViewSource.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.listViewSource.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
            this.listViewSource.ViewSettingsDetails.FullRowSelect = true;
            this.listViewSource.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            this.listViewSource.ItemCheckStateChanging += new Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventHandler(this.listViewSource_ItemCheckStateChanging);
            this.listViewSource.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.listViewSource_ItemSelectionChanged);
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.groupBox1);
            this.grpBackground.Controls.Add(this.groupBox2);
            this.grpBackground.Controls.Add(this.buttonOK);
            this.grpBackground.Controls.Add(this.buttonCancel);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(750, 511);
            this.grpBackground.TabIndex = 4;
            // 
            // FormPublishConfiguration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 511);
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPublishConfiguration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish Security Profile";
            this.Load += new System.EventHandler(this.PublishConfigurationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraGroupBox groupBox2;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.UltraWinListView.UltraListView listViewDestination;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerNameColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerLocationColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SecurityProfileNameColumnHeader;
        private Infragistics.Win.Misc.UltraGroupBox groupBox1;
        private System.Text.StringBuilder error_;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinListView.UltraListView listViewSource;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader1;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader2;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn columnHeader3;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxDestination;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn VersionDstServerClumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn VersioncolumnHeader;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
    }
}
