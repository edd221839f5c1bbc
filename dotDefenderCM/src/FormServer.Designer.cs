namespace dotDefenderCM
{
    partial class FormServer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.chkboxUseSsl = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.serverTypeComboBox = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.testConnectionButton = new Infragistics.Win.Misc.UltraButton();
            this.cancelButton = new Infragistics.Win.Misc.UltraButton();
            this.okButton = new Infragistics.Win.Misc.UltraButton();
            this.monitorCfgButton = new Infragistics.Win.Misc.UltraButton();
            this.label10 = new Infragistics.Win.Misc.UltraLabel();
            this.usernameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label8 = new Infragistics.Win.Misc.UltraLabel();
            this.passwordTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label4 = new Infragistics.Win.Misc.UltraLabel();
            this.serverDescriptionTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.serverHostnameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.serverNameTextBox = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label3 = new Infragistics.Win.Misc.UltraLabel();
            this.label2 = new Infragistics.Win.Misc.UltraLabel();
            this.label1 = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverTypeComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverDescriptionTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverHostnameTextBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverNameTextBox)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.chkboxUseSsl);
            this.ultraGroupBox1.Controls.Add(this.serverTypeComboBox);
            this.ultraGroupBox1.Controls.Add(this.testConnectionButton);
            this.ultraGroupBox1.Controls.Add(this.cancelButton);
            this.ultraGroupBox1.Controls.Add(this.okButton);
            this.ultraGroupBox1.Controls.Add(this.monitorCfgButton);
            this.ultraGroupBox1.Controls.Add(this.label10);
            this.ultraGroupBox1.Controls.Add(this.usernameTextBox);
            this.ultraGroupBox1.Controls.Add(this.label8);
            this.ultraGroupBox1.Controls.Add(this.passwordTextBox);
            this.ultraGroupBox1.Controls.Add(this.label4);
            this.ultraGroupBox1.Controls.Add(this.serverDescriptionTextBox);
            this.ultraGroupBox1.Controls.Add(this.serverHostnameTextBox);
            this.ultraGroupBox1.Controls.Add(this.serverNameTextBox);
            this.ultraGroupBox1.Controls.Add(this.label3);
            this.ultraGroupBox1.Controls.Add(this.label2);
            this.ultraGroupBox1.Controls.Add(this.label1);
            this.ultraGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(457, 263);
            this.ultraGroupBox1.TabIndex = 17;
            // 
            // chkboxUseSsl
            // 
            appearance1.BackColor = System.Drawing.Color.Transparent;
            this.chkboxUseSsl.Appearance = appearance1;
            this.chkboxUseSsl.BackColor = System.Drawing.Color.Transparent;
            this.chkboxUseSsl.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkboxUseSsl.Location = new System.Drawing.Point(90, 205);
            this.chkboxUseSsl.Name = "chkboxUseSsl";
            this.chkboxUseSsl.Size = new System.Drawing.Size(120, 20);
            this.chkboxUseSsl.TabIndex = 35;
            this.chkboxUseSsl.Text = "Use SSL";
            // 
            // serverTypeComboBox
            // 
            this.serverTypeComboBox.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            this.serverTypeComboBox.Location = new System.Drawing.Point(90, 39);
            this.serverTypeComboBox.Name = "serverTypeComboBox";
            this.serverTypeComboBox.Size = new System.Drawing.Size(353, 21);
            this.serverTypeComboBox.TabIndex = 21;
            this.serverTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.serverTypeComboBox_SelectedIndexChanged);
            // 
            // testConnectionButton
            // 
            this.testConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.testConnectionButton.Location = new System.Drawing.Point(74, 234);
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Size = new System.Drawing.Size(97, 23);
            this.testConnectionButton.TabIndex = 31;
            this.testConnectionButton.Text = "Test Connection";
            this.testConnectionButton.Click += new System.EventHandler(this.testConnectionButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(371, 234);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 34;
            this.cancelButton.Text = "Cancel";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(290, 234);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 33;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // monitorCfgButton
            // 
            this.monitorCfgButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.monitorCfgButton.Location = new System.Drawing.Point(177, 234);
            this.monitorCfgButton.Name = "monitorCfgButton";
            this.monitorCfgButton.Size = new System.Drawing.Size(107, 23);
            this.monitorCfgButton.TabIndex = 32;
            this.monitorCfgButton.Text = "Monitoring Tasks";
            this.monitorCfgButton.Click += new System.EventHandler(this.monitorCfgButton_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(13, 182);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 14);
            this.label10.TabIndex = 28;
            this.label10.Text = "&Password:";
            // 
            // usernameTextBox
            // 
            this.usernameTextBox.Location = new System.Drawing.Point(90, 152);
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.Size = new System.Drawing.Size(353, 21);
            this.usernameTextBox.TabIndex = 27;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 156);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 14);
            this.label8.TabIndex = 26;
            this.label8.Text = "&User Name:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Location = new System.Drawing.Point(90, 178);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.PasswordChar = '*';
            this.passwordTextBox.Size = new System.Drawing.Size(353, 21);
            this.passwordTextBox.TabIndex = 29;
            this.passwordTextBox.Text = "123";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(69, 14);
            this.label4.TabIndex = 20;
            this.label4.Text = "Server Type:";
            // 
            // serverDescriptionTextBox
            // 
            this.serverDescriptionTextBox.Location = new System.Drawing.Point(90, 92);
            this.serverDescriptionTextBox.Multiline = true;
            this.serverDescriptionTextBox.Name = "serverDescriptionTextBox";
            this.serverDescriptionTextBox.Scrollbars = System.Windows.Forms.ScrollBars.Both;
            this.serverDescriptionTextBox.Size = new System.Drawing.Size(353, 54);
            this.serverDescriptionTextBox.TabIndex = 25;
            // 
            // serverHostnameTextBox
            // 
            this.serverHostnameTextBox.Location = new System.Drawing.Point(90, 66);
            this.serverHostnameTextBox.Name = "serverHostnameTextBox";
            this.serverHostnameTextBox.Size = new System.Drawing.Size(354, 21);
            this.serverHostnameTextBox.TabIndex = 23;
            this.serverHostnameTextBox.ValueChanged += new System.EventHandler(this.serverHostnameTextBox_ValueChanged);
            // 
            // serverNameTextBox
            // 
            this.serverNameTextBox.Location = new System.Drawing.Point(90, 13);
            this.serverNameTextBox.Name = "serverNameTextBox";
            this.serverNameTextBox.Size = new System.Drawing.Size(353, 21);
            this.serverNameTextBox.TabIndex = 19;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 14);
            this.label3.TabIndex = 24;
            this.label3.Text = "&Description:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 14);
            this.label2.TabIndex = 22;
            this.label2.Text = "&Hostname/IP:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 14);
            this.label1.TabIndex = 18;
            this.label1.Text = "&Name:";
            // 
            // FormServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(457, 263);
            this.Controls.Add(this.ultraGroupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormServer";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormServer";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.serverTypeComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usernameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.passwordTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverDescriptionTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverHostnameTextBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.serverNameTextBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor serverTypeComboBox;
        private Infragistics.Win.Misc.UltraButton testConnectionButton;
        private Infragistics.Win.Misc.UltraButton cancelButton;
        private Infragistics.Win.Misc.UltraButton okButton;
        private Infragistics.Win.Misc.UltraButton monitorCfgButton;
        private Infragistics.Win.Misc.UltraLabel label10;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor usernameTextBox;
        private Infragistics.Win.Misc.UltraLabel label8;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor passwordTextBox;
        private Infragistics.Win.Misc.UltraLabel label4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor serverDescriptionTextBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor serverHostnameTextBox;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor serverNameTextBox;
        private Infragistics.Win.Misc.UltraLabel label3;
        private Infragistics.Win.Misc.UltraLabel label2;
        private Infragistics.Win.Misc.UltraLabel label1;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkboxUseSsl;
    }
}
