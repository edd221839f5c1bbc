namespace dotDefenderCM
{
    partial class FormSettingOperationModeProgress
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.listViewProgress = new Infragistics.Win.UltraWinListView.UltraListView();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.buttonCopyToClipboard = new Infragistics.Win.Misc.UltraButton();
            this.buttonCloseCancel = new Infragistics.Win.Misc.UltraButton();
            this.statusStrip = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.textBoxDspName = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.listViewProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDspName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewProgress
            // 
            this.listViewProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.listViewProgress.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.listViewProgress.Location = new System.Drawing.Point(13, 83);
            appearance1.ForeColor = System.Drawing.Color.Transparent;
            this.listViewProgress.MainColumn.ItemAppearance = appearance1;
            this.listViewProgress.MainColumn.Width = 1;
            this.listViewProgress.Name = "listViewProgress";
            this.listViewProgress.Size = new System.Drawing.Size(639, 246);
            ultraListViewSubItemColumn1.Text = "Server Name";
            ultraListViewSubItemColumn1.Width = 160;
            ultraListViewSubItemColumn2.Text = "Server Hostname";
            ultraListViewSubItemColumn2.Width = 170;
            ultraListViewSubItemColumn3.Text = "Status";
            ultraListViewSubItemColumn3.Width = 300;
            this.listViewProgress.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3});
            this.listViewProgress.TabIndex = 4;
            this.listViewProgress.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewProgress.ViewSettingsDetails.AllowColumnMoving = false;
            this.listViewProgress.ViewSettingsDetails.AllowColumnSizing = false;
            this.listViewProgress.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.ResizeAllColumns;
            this.listViewProgress.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Setting Operation Mode: ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(181, 14);
            this.label2.TabIndex = 2;
            this.label2.Text = "To the listed dotDefender Server(s)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(427, 14);
            this.label3.TabIndex = 3;
            this.label3.Text = "Note: This may take a while depending on the amount of servers and Network traffic.";
            // 
            // buttonCopyToClipboard
            // 
            this.buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCopyToClipboard.AutoSize = true;
            this.buttonCopyToClipboard.Location = new System.Drawing.Point(463, 335);
            this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
            this.buttonCopyToClipboard.Size = new System.Drawing.Size(111, 24);
            this.buttonCopyToClipboard.TabIndex = 5;
            this.buttonCopyToClipboard.Text = "&Copy  To Clipboard";
            this.buttonCopyToClipboard.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
            // 
            // buttonCloseCancel
            // 
            this.buttonCloseCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCloseCancel.Location = new System.Drawing.Point(577, 335);
            this.buttonCloseCancel.Name = "buttonCloseCancel";
            this.buttonCloseCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCloseCancel.TabIndex = 6;
            this.buttonCloseCancel.Text = "C&lose";
            this.buttonCloseCancel.Click += new System.EventHandler(this.buttonCloseCancel_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 363);
            this.statusStrip.Name = "statusStrip";
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Middle";
            ultraStatusPanel1.Appearance = appearance2;
            ultraStatusPanel1.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel1.Text = "Ready";
            ultraStatusPanel2.Key = "Progress";
            ultraStatusPanel2.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            this.statusStrip.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.statusStrip.Size = new System.Drawing.Size(666, 22);
            this.statusStrip.TabIndex = 8;
            this.statusStrip.Text = "Ready";
            // 
            // textBoxDspName
            // 
            appearance3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxDspName.Appearance = appearance3;
            this.textBoxDspName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxDspName.Location = new System.Drawing.Point(164, 10);
            this.textBoxDspName.Name = "textBoxDspName";
            this.textBoxDspName.ReadOnly = true;
            this.textBoxDspName.Size = new System.Drawing.Size(488, 21);
            this.textBoxDspName.TabIndex = 1;
            this.textBoxDspName.TabStop = false;
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.textBoxDspName);
            this.grpBackground.Controls.Add(this.buttonCloseCancel);
            this.grpBackground.Controls.Add(this.buttonCopyToClipboard);
            this.grpBackground.Controls.Add(this.label3);
            this.grpBackground.Controls.Add(this.label2);
            this.grpBackground.Controls.Add(this.listViewProgress);
            this.grpBackground.Controls.Add(this.label1);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(666, 363);
            this.grpBackground.TabIndex = 9;
            // 
            // FormSettingOperationModeProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 385);
            this.ControlBox = false;
            this.Controls.Add(this.grpBackground);
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSettingOperationModeProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Setting Operation Mode...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSettingOperationModeProgress_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.listViewProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDspName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.grpBackground.PerformLayout();
            this.ResumeLayout(false);
        }

        private Infragistics.Win.UltraWinListView.UltraListView listViewProgress;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerNameColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerLocationColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SecurityProfileNameColumnHeader;
        private Infragistics.Win.Misc.UltraLabel label3;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.Misc.UltraButton buttonCopyToClipboard;
        private Infragistics.Win.Misc.UltraButton buttonCloseCancel;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxDspName;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusStrip;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripStatusLabel;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusPanel toolStripProgressBar;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
    }
}
