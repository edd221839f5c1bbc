namespace dotDefenderCM
{
    partial class FormStatus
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
            this.components = new System.ComponentModel.Container();
            this.buttonClose = new Infragistics.Win.Misc.UltraButton();
            this.groupBoxService = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxDBUsageByService = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.buttonServiceStop = new Infragistics.Win.Misc.UltraButton();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.buttonServiceStart = new Infragistics.Win.Misc.UltraButton();
            this.textBoxServiceStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.labelServiceStatus = new Infragistics.Win.Misc.UltraLabel();
            this.groupBoxDatabase = new Infragistics.Win.Misc.UltraGroupBox();
            this.textBoxSqlServerStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.textBoxDatabaseStatus = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.groupBoxService.SuspendLayout();
            this.groupBoxDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonClose.Location = new System.Drawing.Point(461, 350);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            // 
            // groupBoxService
            // 
            this.groupBoxService.Controls.Add(this.textBoxDBUsageByService);
            this.groupBoxService.Controls.Add(this.buttonServiceStop);
            this.groupBoxService.Controls.Add(this.label3);
            this.groupBoxService.Controls.Add(this.buttonServiceStart);
            this.groupBoxService.Controls.Add(this.textBoxServiceStatus);
            this.groupBoxService.Controls.Add(this.labelServiceStatus);
            this.groupBoxService.Location = new System.Drawing.Point(13, 13);
            this.groupBoxService.Name = "groupBoxService";
            this.groupBoxService.Size = new System.Drawing.Size(523, 138);
            this.groupBoxService.TabIndex = 0;
            this.groupBoxService.TabStop = false;
            this.groupBoxService.Text = "dotDefender CM Service";
            // 
            // textBoxDBUsageByService
            // 
            this.textBoxDBUsageByService.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxDBUsageByService.Location = new System.Drawing.Point(110, 45);
            this.textBoxDBUsageByService.Name = "textBoxDBUsageByService";
            this.textBoxDBUsageByService.ReadOnly = true;
            this.textBoxDBUsageByService.Size = new System.Drawing.Size(117, 20);
            this.textBoxDBUsageByService.TabIndex = 3;
            this.textBoxDBUsageByService.TabStop = false;
            this.textBoxDBUsageByService.Text = "Running";
            // 
            // buttonServiceStop
            // 
            this.buttonServiceStop.Location = new System.Drawing.Point(261, 92);
            this.buttonServiceStop.Name = "buttonServiceStop";
            this.buttonServiceStop.Size = new System.Drawing.Size(75, 23);
            this.buttonServiceStop.TabIndex = 5;
            this.buttonServiceStop.Text = "Stop";
            this.buttonServiceStop.Click += new System.EventHandler(this.buttonServiceStop_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Database Status:";
            // 
            // buttonServiceStart
            // 
            this.buttonServiceStart.Location = new System.Drawing.Point(180, 92);
            this.buttonServiceStart.Name = "buttonServiceStart";
            this.buttonServiceStart.Size = new System.Drawing.Size(75, 23);
            this.buttonServiceStart.TabIndex = 4;
            this.buttonServiceStart.Text = "Start";
            this.buttonServiceStart.Click += new System.EventHandler(this.buttonServiceStart_Click);
            // 
            // textBoxServiceStatus
            // 
            this.textBoxServiceStatus.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxServiceStatus.Location = new System.Drawing.Point(110, 19);
            this.textBoxServiceStatus.Name = "textBoxServiceStatus";
            this.textBoxServiceStatus.ReadOnly = true;
            this.textBoxServiceStatus.Size = new System.Drawing.Size(117, 20);
            this.textBoxServiceStatus.TabIndex = 1;
            this.textBoxServiceStatus.TabStop = false;
            this.textBoxServiceStatus.Text = "Running";
            // 
            // labelServiceStatus
            // 
            this.labelServiceStatus.AutoSize = true;
            this.labelServiceStatus.Location = new System.Drawing.Point(6, 23);
            this.labelServiceStatus.Name = "labelServiceStatus";
            this.labelServiceStatus.Size = new System.Drawing.Size(40, 13);
            this.labelServiceStatus.TabIndex = 0;
            this.labelServiceStatus.Text = "Status:";
            // 
            // groupBoxDatabase
            // 
            this.groupBoxDatabase.Controls.Add(this.textBoxSqlServerStatus);
            this.groupBoxDatabase.Controls.Add(this.label2);
            this.groupBoxDatabase.Controls.Add(this.textBoxDatabaseStatus);
            this.groupBoxDatabase.Controls.Add(this.label1);
            this.groupBoxDatabase.Location = new System.Drawing.Point(13, 165);
            this.groupBoxDatabase.Name = "groupBoxDatabase";
            this.groupBoxDatabase.Size = new System.Drawing.Size(523, 100);
            this.groupBoxDatabase.TabIndex = 1;
            this.groupBoxDatabase.TabStop = false;
            this.groupBoxDatabase.Text = "dotDefender CM Database";
            // 
            // textBoxSqlServerStatus
            // 
            this.textBoxSqlServerStatus.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxSqlServerStatus.Location = new System.Drawing.Point(110, 19);
            this.textBoxSqlServerStatus.Name = "textBoxSqlServerStatus";
            this.textBoxSqlServerStatus.ReadOnly = true;
            this.textBoxSqlServerStatus.Size = new System.Drawing.Size(117, 20);
            this.textBoxSqlServerStatus.TabIndex = 1;
            this.textBoxSqlServerStatus.TabStop = false;
            this.textBoxSqlServerStatus.Text = "Running";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "SQL Server Status:";
            // 
            // textBoxDatabaseStatus
            // 
            this.textBoxDatabaseStatus.BackColor = System.Drawing.SystemColors.ControlLight;
            this.textBoxDatabaseStatus.Location = new System.Drawing.Point(110, 45);
            this.textBoxDatabaseStatus.Name = "textBoxDatabaseStatus";
            this.textBoxDatabaseStatus.ReadOnly = true;
            this.textBoxDatabaseStatus.Size = new System.Drawing.Size(117, 20);
            this.textBoxDatabaseStatus.TabIndex = 3;
            this.textBoxDatabaseStatus.TabStop = false;
            this.textBoxDatabaseStatus.Text = "Running";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Database Status:";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 5000;
            this.toolTip.InitialDelay = 50;
            this.toolTip.ReshowDelay = 100;
            this.toolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip.UseAnimation = false;
            // 
            // grpBackground
            // 
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(548, 385);
            this.grpBackground.TabIndex = 3;
            this.grpBackground.Controls.Add(this.groupBoxDatabase);
            this.grpBackground.Controls.Add(this.groupBoxService);
            this.grpBackground.Controls.Add(this.buttonClose);
            // 
            // FormStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(548, 385);
            this.ControlBox = false;
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Status";
            this.groupBoxService.ResumeLayout(false);
            this.groupBoxService.PerformLayout();
            this.groupBoxDatabase.ResumeLayout(false);
            this.groupBoxDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraButton buttonClose;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxService;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxServiceStatus;
        private Infragistics.Win.Misc.UltraLabel labelServiceStatus;
        private Infragistics.Win.Misc.UltraButton buttonServiceStart;
        private Infragistics.Win.Misc.UltraButton buttonServiceStop;
        private Infragistics.Win.Misc.UltraGroupBox groupBoxDatabase;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxDatabaseStatus;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxSqlServerStatus;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor textBoxDBUsageByService;
        private Infragistics.Win.Misc.UltraLabel label3;
        private System.Windows.Forms.ToolTip toolTip;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
    }
}
