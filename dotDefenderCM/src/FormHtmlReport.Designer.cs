namespace dotDefenderCM
{
    partial class FormHtmlReport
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

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            this.btnCancel = new Infragistics.Win.Misc.UltraButton();
            this.btnReport = new Infragistics.Win.Misc.UltraButton();
            this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
            this.grpSeverity = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this.numSeverity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.checkSeverity = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
            this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ComboDisplayT = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this.btnGetLogo = new Infragistics.Win.Misc.UltraButton();
            this.comboLogo = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this.txtEventsNo = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.comboReportType = new Infragistics.Win.UltraWinGrid.UltraCombo();
            this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.treeSites = new Infragistics.Win.UltraWinTree.UltraTree();
            this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this.dateStartTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.dateEndTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.grpBackground.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
            this.ultraGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).BeginInit();
            this.grpSeverity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSeverity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
            this.ultraGroupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ComboDisplayT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventsNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReportType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
            this.ultraGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeSites)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
            this.ultraGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateStartTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBackground
            // 
            this.grpBackground.Controls.Add(this.btnCancel);
            this.grpBackground.Controls.Add(this.btnReport);
            this.grpBackground.Controls.Add(this.ultraGroupBox2);
            this.grpBackground.Controls.Add(this.ultraGroupBox1);
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(535, 535);
            this.grpBackground.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(280, 502);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(204, 502);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(75, 23);
            this.btnReport.TabIndex = 2;
            this.btnReport.Text = "Report";
            this.btnReport.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // ultraGroupBox2
            // 
            this.ultraGroupBox2.Controls.Add(this.grpSeverity);
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBox4);
            this.ultraGroupBox2.Controls.Add(this.ultraGroupBox3);
            this.ultraGroupBox2.Location = new System.Drawing.Point(7, 107);
            this.ultraGroupBox2.Name = "ultraGroupBox2";
            this.ultraGroupBox2.Size = new System.Drawing.Size(522, 389);
            this.ultraGroupBox2.TabIndex = 1;
            this.ultraGroupBox2.Text = "Advanced Options:";
            // 
            // grpSeverity
            // 
            this.grpSeverity.Controls.Add(this.ultraLabel8);
            this.grpSeverity.Controls.Add(this.numSeverity);
            this.grpSeverity.Controls.Add(this.checkSeverity);
            this.grpSeverity.Location = new System.Drawing.Point(6, 309);
            this.grpSeverity.Name = "grpSeverity";
            this.grpSeverity.Size = new System.Drawing.Size(510, 73);
            this.grpSeverity.TabIndex = 4;
            this.grpSeverity.Text = "Severity Filter";
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(11, 50);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(106, 17);
            this.ultraLabel8.TabIndex = 2;
            this.ultraLabel8.Text = "Minimum severity:";
            // 
            // numSeverity
            // 
            this.numSeverity.Location = new System.Drawing.Point(174, 43);
            this.numSeverity.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.numSeverity.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
            this.numSeverity.MaxValue = 100;
            this.numSeverity.MinValue = 0;
            this.numSeverity.Name = "numSeverity";
            this.numSeverity.PromptChar = ' ';
            this.numSeverity.Size = new System.Drawing.Size(66, 21);
            this.numSeverity.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.numSeverity.TabIndex = 1;
            // 
            // checkSeverity
            // 
            this.checkSeverity.Location = new System.Drawing.Point(8, 24);
            this.checkSeverity.Name = "checkSeverity";
            this.checkSeverity.Size = new System.Drawing.Size(69, 20);
            this.checkSeverity.TabIndex = 0;
            this.checkSeverity.Text = "Enabled";
            this.checkSeverity.CheckedChanged += new System.EventHandler(this.checkSeverity_CheckedChanged);
            // 
            // ultraGroupBox4
            // 
            this.ultraGroupBox4.Controls.Add(this.ComboDisplayT);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel7);
            this.ultraGroupBox4.Controls.Add(this.btnGetLogo);
            this.ultraGroupBox4.Controls.Add(this.comboLogo);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel6);
            this.ultraGroupBox4.Controls.Add(this.txtEventsNo);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel3);
            this.ultraGroupBox4.Controls.Add(this.ultraLabel2);
            this.ultraGroupBox4.Controls.Add(this.comboReportType);
            this.ultraGroupBox4.Location = new System.Drawing.Point(6, 140);
            this.ultraGroupBox4.Name = "ultraGroupBox4";
            this.ultraGroupBox4.Size = new System.Drawing.Size(510, 163);
            this.ultraGroupBox4.TabIndex = 1;
            // 
            // ComboDisplayT
            // 
            this.ComboDisplayT.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this.ComboDisplayT.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ComboDisplayT.DisplayLayout.UseFixedHeaders = true;
            this.ComboDisplayT.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.ComboDisplayT.Location = new System.Drawing.Point(222, 132);
            this.ComboDisplayT.Name = "ComboDisplayT";
            this.ComboDisplayT.Size = new System.Drawing.Size(243, 22);
            this.ComboDisplayT.TabIndex = 8;
            this.ComboDisplayT.Leave += new System.EventHandler(this.ComboDisplayT_Leave);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(48, 131);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel7.TabIndex = 7;
            this.ultraLabel7.Text = "Report Format:";
            // 
            // btnGetLogo
            // 
            this.btnGetLogo.Location = new System.Drawing.Point(471, 96);
            this.btnGetLogo.Name = "btnGetLogo";
            this.btnGetLogo.Size = new System.Drawing.Size(29, 23);
            this.btnGetLogo.TabIndex = 6;
            this.btnGetLogo.Text = "...";
            this.btnGetLogo.Click += new System.EventHandler(this.btnGetLogo_Click);
            // 
            // comboLogo
            // 
            this.comboLogo.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.comboLogo.DisplayLayout.Appearance = appearance1;
            this.comboLogo.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.comboLogo.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.comboLogo.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboLogo.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.comboLogo.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboLogo.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.comboLogo.DisplayLayout.MaxColScrollRegions = 1;
            this.comboLogo.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboLogo.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboLogo.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.comboLogo.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.comboLogo.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.comboLogo.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.comboLogo.DisplayLayout.Override.CellAppearance = appearance8;
            this.comboLogo.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.comboLogo.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.comboLogo.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.comboLogo.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.comboLogo.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.comboLogo.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.comboLogo.DisplayLayout.Override.RowAppearance = appearance11;
            this.comboLogo.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboLogo.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.comboLogo.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.comboLogo.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.comboLogo.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.comboLogo.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.comboLogo.Location = new System.Drawing.Point(222, 96);
            this.comboLogo.Name = "comboLogo";
            this.comboLogo.Size = new System.Drawing.Size(242, 22);
            this.comboLogo.TabIndex = 5;
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(48, 97);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(121, 28);
            this.ultraLabel6.TabIndex = 4;
            this.ultraLabel6.Text = "Report logo image:";
            // 
            // txtEventsNo
            // 
            this.txtEventsNo.Location = new System.Drawing.Point(222, 59);
            this.txtEventsNo.Name = "txtEventsNo";
            this.txtEventsNo.Size = new System.Drawing.Size(46, 21);
            this.txtEventsNo.TabIndex = 3;
            this.txtEventsNo.ValueChanged += new System.EventHandler(this.txtEventsNo_ValueChanged);
            this.txtEventsNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtEventsNo_KeyPress);
            this.txtEventsNo.Leave += new System.EventHandler(this.txtEventsNo_Leave);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(48, 59);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.Size = new System.Drawing.Size(121, 23);
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "Max number of events:";
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(48, 14);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel2.TabIndex = 1;
            this.ultraLabel2.Text = "Report Type:";
            // 
            // comboReportType
            // 
            this.comboReportType.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.comboReportType.DisplayLayout.Appearance = appearance13;
            this.comboReportType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.comboReportType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.comboReportType.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboReportType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.comboReportType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.comboReportType.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.comboReportType.DisplayLayout.MaxColScrollRegions = 1;
            this.comboReportType.DisplayLayout.MaxRowScrollRegions = 1;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            appearance17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.comboReportType.DisplayLayout.Override.ActiveCellAppearance = appearance17;
            appearance18.BackColor = System.Drawing.SystemColors.Highlight;
            appearance18.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.comboReportType.DisplayLayout.Override.ActiveRowAppearance = appearance18;
            this.comboReportType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.comboReportType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            this.comboReportType.DisplayLayout.Override.CardAreaAppearance = appearance19;
            appearance20.BorderColor = System.Drawing.Color.Silver;
            appearance20.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.comboReportType.DisplayLayout.Override.CellAppearance = appearance20;
            this.comboReportType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.comboReportType.DisplayLayout.Override.CellPadding = 0;
            appearance21.BackColor = System.Drawing.SystemColors.Control;
            appearance21.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance21.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance21.BorderColor = System.Drawing.SystemColors.Window;
            this.comboReportType.DisplayLayout.Override.GroupByRowAppearance = appearance21;
            appearance22.TextHAlignAsString = "Left";
            this.comboReportType.DisplayLayout.Override.HeaderAppearance = appearance22;
            this.comboReportType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.comboReportType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance23.BackColor = System.Drawing.SystemColors.Window;
            appearance23.BorderColor = System.Drawing.Color.Silver;
            this.comboReportType.DisplayLayout.Override.RowAppearance = appearance23;
            this.comboReportType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.comboReportType.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.comboReportType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.comboReportType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.comboReportType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.comboReportType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
            this.comboReportType.Location = new System.Drawing.Point(222, 14);
            this.comboReportType.Name = "comboReportType";
            this.comboReportType.Size = new System.Drawing.Size(241, 22);
            this.comboReportType.TabIndex = 0;
            this.comboReportType.Leave += new System.EventHandler(this.comboReportType_Leave);
            this.comboReportType.ValueChanged += new System.EventHandler(this.comboReportType_ValueChanged);
            // 
            // ultraGroupBox3
            // 
            this.ultraGroupBox3.Controls.Add(this.ultraLabel1);
            this.ultraGroupBox3.Controls.Add(this.treeSites);
            this.ultraGroupBox3.Location = new System.Drawing.Point(6, 19);
            this.ultraGroupBox3.Name = "ultraGroupBox3";
            this.ultraGroupBox3.Size = new System.Drawing.Size(510, 115);
            this.ultraGroupBox3.TabIndex = 0;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(11, 13);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(158, 23);
            this.ultraLabel1.TabIndex = 1;
            this.ultraLabel1.Text = "Web Server(s) / Web Site(s):";
            // 
            // treeSites
            // 
            this.treeSites.Location = new System.Drawing.Point(174, 5);
            this.treeSites.Name = "treeSites";
            override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
            this.treeSites.Override = override1;
            this.treeSites.Size = new System.Drawing.Size(326, 104);
            this.treeSites.TabIndex = 0;
            this.treeSites.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treeSites_AfterCheck);
            // 
            // ultraGroupBox1
            // 
            this.ultraGroupBox1.Controls.Add(this.ultraLabel5);
            this.ultraGroupBox1.Controls.Add(this.ultraLabel4);
            this.ultraGroupBox1.Controls.Add(this.dateStartTime);
            this.ultraGroupBox1.Controls.Add(this.dateEndTime);
            this.ultraGroupBox1.Location = new System.Drawing.Point(6, 9);
            this.ultraGroupBox1.Name = "ultraGroupBox1";
            this.ultraGroupBox1.Size = new System.Drawing.Size(523, 91);
            this.ultraGroupBox1.TabIndex = 0;
            this.ultraGroupBox1.Text = "Period";
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(322, 20);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel5.TabIndex = 5;
            this.ultraLabel5.Text = "To:";
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(55, 20);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.Size = new System.Drawing.Size(100, 23);
            this.ultraLabel4.TabIndex = 4;
            this.ultraLabel4.Text = "From:";
            // 
            // dateStartTime
            // 
            this.dateStartTime.AlwaysInEditMode = true;
            this.dateStartTime.DateTime = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
            this.dateStartTime.FormatProvider = new System.Globalization.CultureInfo("en-US");
            this.dateStartTime.FormatString = "dd/MM/yyyy hh:mm:ss";
            this.dateStartTime.Location = new System.Drawing.Point(55, 47);
            this.dateStartTime.MaskInput = "{date} {time}";
            this.dateStartTime.Name = "dateStartTime";
            this.dateStartTime.Size = new System.Drawing.Size(144, 21);
            this.dateStartTime.TabIndex = 3;
            this.dateStartTime.Value = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
            // 
            // dateEndTime
            // 
            this.dateEndTime.AlwaysInEditMode = true;
            this.dateEndTime.DateTime = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
            this.dateEndTime.FormatProvider = new System.Globalization.CultureInfo("en-US");
            this.dateEndTime.FormatString = "dd/MM/yyyy hh:mm:ss";
            this.dateEndTime.Location = new System.Drawing.Point(322, 47);
            this.dateEndTime.MaskInput = "{date} {time}";
            this.dateEndTime.Name = "dateEndTime";
            this.dateEndTime.Size = new System.Drawing.Size(150, 21);
            this.dateEndTime.TabIndex = 2;
            this.dateEndTime.Value = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
            // 
            // FormHtmlReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 535);
            this.Controls.Add(this.grpBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "FormHtmlReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Log Viewer Reporter";
            this.Load += new System.EventHandler(this.FormHtmlReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.grpBackground.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
            this.ultraGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).EndInit();
            this.grpSeverity.ResumeLayout(false);
            this.grpSeverity.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numSeverity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
            this.ultraGroupBox4.ResumeLayout(false);
            this.ultraGroupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ComboDisplayT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEventsNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboReportType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
            this.ultraGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeSites)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
            this.ultraGroupBox1.ResumeLayout(false);
            this.ultraGroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateStartTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEndTime)).EndInit();
            this.ResumeLayout(false);

        }

        private Infragistics.Win.Misc.UltraGroupBox grpBackground;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateStartTime;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateEndTime;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
        private Infragistics.Win.Misc.UltraButton btnCancel;
        private Infragistics.Win.Misc.UltraButton btnReport;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
        private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
        private Infragistics.Win.UltraWinTree.UltraTree treeSites;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtEventsNo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinGrid.UltraCombo comboReportType;
        private Infragistics.Win.Misc.UltraButton btnGetLogo;
        private Infragistics.Win.UltraWinGrid.UltraCombo comboLogo;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.UltraWinGrid.UltraCombo ComboDisplayT;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraGroupBox grpSeverity;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor numSeverity;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkSeverity;
    }
}
