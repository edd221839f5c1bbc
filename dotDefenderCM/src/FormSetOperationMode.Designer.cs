namespace dotDefenderCM {
    public partial class FormSetOperationMode {
        private System.ComponentModel.IContainer components;

        private Infragistics.Win.Misc.UltraButton buttonOK;
        private Infragistics.Win.Misc.UltraButton buttonCancel;
        private Infragistics.Win.Misc.UltraGroupBox groupBox2;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.UltraWinListView.UltraListView listViewDestination;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerNameColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ServerLocationColumnHeader;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn SecurityProfileNameColumnHeader;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkBoxDestination;
        private Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn OperationModeColumnHeader;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinGrid.UltraCombo comboBoxOperationMode;
        private Infragistics.Win.Misc.UltraLabel labelNote;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn4 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.buttonOK = new Infragistics.Win.Misc.UltraButton();
            this.buttonCancel = new Infragistics.Win.Misc.UltraButton();
            this.groupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.checkBoxDestination = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.listViewDestination = new Infragistics.Win.UltraWinListView.UltraListView();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.comboBoxOperationMode = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.labelNote = new Infragistics.Win.Misc.UltraLabel();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxOperationMode)).BeginInit();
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
            this.groupBox2.Location = new System.Drawing.Point(12, 137);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(722, 328);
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
            this.listViewDestination.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.listViewDestination.Location = new System.Drawing.Point(13, 67);
            this.listViewDestination.MainColumn.Width = 1;
            this.listViewDestination.Name = "listViewDestination";
            this.listViewDestination.Size = new System.Drawing.Size(694, 243);
            ultraListViewSubItemColumn1.Text = "Server name";
            ultraListViewSubItemColumn1.Width = 160;
            ultraListViewSubItemColumn2.Text = "Server Hostname";
            ultraListViewSubItemColumn2.Width = 170;
            ultraListViewSubItemColumn3.Text = "Operation Mode";
            ultraListViewSubItemColumn3.Width = 98;
            ultraListViewSubItemColumn4.Text = "Security Profile Name";
            ultraListViewSubItemColumn4.Width = 300;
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
            appearance3.ForeColor = System.Drawing.Color.White;
            this.listViewDestination.ViewSettingsDetails.ColumnHeaderAppearance = appearance3;
            this.listViewDestination.ViewSettingsDetails.FullRowSelect = true;
            this.listViewDestination.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select Operation Mode:";
            // 
            // comboBoxOperationMode
            // 
            this.comboBoxOperationMode.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.comboBoxOperationMode.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.comboBoxOperationMode.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.comboBoxOperationMode.Location = new System.Drawing.Point(42, 52);
            this.comboBoxOperationMode.Name = "comboBoxOperationMode";
            this.comboBoxOperationMode.Size = new System.Drawing.Size(128, 22);
            this.comboBoxOperationMode.TabIndex = 4;
            // 
            // labelNote
            // 
            this.labelNote.Location = new System.Drawing.Point(10, 96);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(724, 22);
            this.labelNote.TabIndex = 5;
            this.labelNote.Text = "Note: The Operation Mode of the Default-Security-Profile is the only one that wil" +
                "l be changed.";
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.labelNote);
            this.grpBackground.Controls.Add(this.comboBoxOperationMode);
            this.grpBackground.Controls.Add(this.label1);
            this.grpBackground.Controls.Add(this.groupBox2);
            this.grpBackground.Controls.Add(this.buttonOK);
            this.grpBackground.Controls.Add(this.buttonCancel);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(750, 511);
            this.grpBackground.TabIndex = 6;
            // 
            // FormSetOperationMode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(750, 511);
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetOperationMode";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Set Operation Mode";
            this.Load += new System.EventHandler(this.SetOperationModeForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxOperationMode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            this.grpBackground.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
