namespace dotDefenderCM
{
    partial class FormUpdateRulesProgress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			updateManager_.DelServerUpdateHandler(updateHandler_);
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
			Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
			Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.listViewProgress = new Infragistics.Win.UltraWinListView.UltraListView();
            this.buttonCopyToClipboard = new Infragistics.Win.Misc.UltraButton();
            this.buttonCloseCancel = new Infragistics.Win.Misc.UltraButton();
			this.statusStrip = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
			this.ultraProgressBar1 = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
			this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.listViewProgress)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewProgress
			// 
			this.listViewProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            appearance1.ForeColor = System.Drawing.Color.Transparent;
            this.listViewProgress.MainColumn.ItemAppearance = appearance1;
            this.listViewProgress.MainColumn.Width = 1;
            this.listViewProgress.Location = new System.Drawing.Point(13, 12);
            this.listViewProgress.Name = "listViewProgress";
            this.listViewProgress.Size = new System.Drawing.Size(639, 341);
            this.listViewProgress.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3});
            this.listViewProgress.TabIndex = 4;
            this.listViewProgress.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewProgress.ViewSettingsDetails.AllowColumnMoving = false;
            this.listViewProgress.ViewSettingsDetails.AllowColumnSizing = false;
			this.listViewProgress.ViewSettingsDetails.AutoFitColumns = Infragistics.Win.UltraWinListView.AutoFitColumns.HeaderSize;
			appearance2.ForeColor = System.Drawing.Color.White;
			this.listViewProgress.ViewSettingsDetails.ColumnHeaderAppearance = appearance2;
			this.listViewProgress.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // ultraListViewSubItemColumn1
            // 
            ultraListViewSubItemColumn1.Text = "Server Name";
            ultraListViewSubItemColumn1.Width = 160;
            // 
            // ultraListViewSubItemColumn2
            // 
            ultraListViewSubItemColumn2.Text = "Server Hostname";
            ultraListViewSubItemColumn2.Width = 170;
            // 
            // ultraListViewSubItemColumn3
            // 
            ultraListViewSubItemColumn3.Text = "Status";
            ultraListViewSubItemColumn3.Width = 300;
			// 
			// buttonCopyToClipboard
			// 
			this.buttonCopyToClipboard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonCopyToClipboard.AutoSize = true;
			this.buttonCopyToClipboard.Location = new System.Drawing.Point(463, 359);
			this.buttonCopyToClipboard.Name = "buttonCopyToClipboard";
			this.buttonCopyToClipboard.Size = new System.Drawing.Size(111, 24);
			this.buttonCopyToClipboard.TabIndex = 5;
			this.buttonCopyToClipboard.Text = "&Copy  To Clipboard";
			this.buttonCopyToClipboard.Click += new System.EventHandler(this.buttonCopyToClipboard_Click);
            // 
            // buttonCloseCancel
            // 
			this.buttonCloseCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCloseCancel.Location = new System.Drawing.Point(577, 359);
            this.buttonCloseCancel.Name = "buttonCloseCancel";
            this.buttonCloseCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCloseCancel.TabIndex = 6;
            this.buttonCloseCancel.Text = "C&lose";
			this.buttonCloseCancel.Click += new System.EventHandler(this.buttonCloseCancel_Click);
			// 
			// statusStrip
			// 
			this.statusStrip.Location = new System.Drawing.Point(3, 360);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(660, 22);
			this.statusStrip.TabIndex = 8;
			this.statusStrip.Text = "Ready";
			// 
			// ultraProgressBar1
			// 
			this.ultraProgressBar1.Location = new System.Drawing.Point(88, 362);
			this.ultraProgressBar1.Name = "ultraProgressBar1";
			this.ultraProgressBar1.Size = new System.Drawing.Size(564, 17);
			this.ultraProgressBar1.TabIndex = 9;
			this.ultraProgressBar1.Text = "[Formatted]";
			// 
			// grpBackground
			// 
			this.grpBackground.Controls.Add(this.ultraProgressBar1);
			this.grpBackground.Controls.Add(this.statusStrip);
			this.grpBackground.Controls.Add(this.buttonCloseCancel);
			this.grpBackground.Controls.Add(this.buttonCopyToClipboard);
			this.grpBackground.Controls.Add(this.listViewProgress);
			this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBackground.Location = new System.Drawing.Point(0, 0);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(666, 385);
			this.grpBackground.TabIndex = 10;
			// 
			// FormUpdateRulesProgress
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 385);
			this.ControlBox = false;
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormUpdateRulesProgress";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Updating...";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormUpdateRulesProgress_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.listViewProgress)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			this.grpBackground.PerformLayout();
			this.ResumeLayout(false);

        }

        private Infragistics.Win.UltraWinListView.UltraListView listViewProgress;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerNameColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerLocationColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SecurityProfileNameColumnHeader;
        private Infragistics.Win.Misc.UltraButton buttonCopyToClipboard;
        private Infragistics.Win.Misc.UltraButton buttonCloseCancel;
		private Infragistics.Win.UltraWinStatusBar.UltraStatusBar statusStrip;
		private Infragistics.Win.UltraWinProgressBar.UltraProgressBar ultraProgressBar1;
		private Infragistics.Win.Misc.UltraGroupBox grpBackground;


        #endregion
    }
}
