/*
 * Collects search criteria for the log viewer in a modal dialog. Searches are either by reference
 * ID or by a date range with filters for sites, attack category, source addresses and minimum
 * severity. The constructor fills the category combo and the address list from the data layer. The
 * Load handler selects date mode, sets a seven-day range and builds the server and site tree.
 * After Search sets DialogResult.OK, the caller reads the public properties, which compute their
 * values from the controls at the moment they are read. Tree keys written in Load are parsed back
 * in Sites, and the "Any" entries are recognised by their text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DotDcmBusinessObjects;

using DotDcmLib;
using Utility = DotDcmLib.Utility;

using dotDcmLogViewer;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;

namespace dotDefenderCM
{
	public class FormLogViewerSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// One column of category names with "Any" in the first row, bound to comboAttackType. The
		/// combo's Value is therefore the plain text that AttackCategories compares. It is created
		/// only when the data layer is initialized.
		/// </summary>
		DataTable dtAttackTypes;
		/// <summary>
		/// Set to Normal in the constructor and changed only by optSearchType_ValueChanged.
		/// </summary>
		SearchType mSearchType;
		private System.ComponentModel.IContainer components = null;
		private Infragistics.Win.Misc.UltraGroupBox grpBackground;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optSearchType;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateStartTime;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor dateEndTime;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtRefId;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;
		private Infragistics.Win.Misc.UltraButton btnCancel;
		private Infragistics.Win.Misc.UltraButton btnSearch;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox4;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;
		private Infragistics.Win.UltraWinTree.UltraTree treeSites;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinGrid.UltraCombo comboAttackType;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinListView.UltraListView listAttackersIPs;
		private Infragistics.Win.Misc.UltraGroupBox grpSeverity;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor numSeverity;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor checkSeverity;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;

		/// <summary>
		/// In RefID mode the date, site, category and severity controls are disabled. Their
		/// properties still return values when read.
		/// </summary>
		public SearchType SearchBy
		{
			get { return mSearchType; }
		}

		/// <summary>
		/// Gets the Reference ID to search.
		/// </summary>
		public string ReferenceID
		{
			// Returned as typed, with no trimming or check for empty text.
			get {return this.txtRefId.Text;}
		}

		/// <summary>
		/// Gets the time to search from.
		/// </summary>
		public long FromDate
		{
			// The editor holds local time and is converted to UTC first. On a machine at UTC+2,
			// 10:00 in the editor is passed on as 08:00 UTC.
			get { return Utility.DateTime2LongTimeUtc_Long(dateStartTime.DateTime.ToUniversalTime()); }
		}
		
		/// <summary>
		/// Gets the time to search until.
		/// </summary>
		public long ToDate
		{
			// Converted to UTC the same way as FromDate, so both ends of the range are on the same
			// clock.
			get { return Utility.DateTime2LongTimeUtc_Long(dateEndTime.DateTime.ToUniversalTime()); }
		}

		/// <summary>
		/// Gets the attack categories to search on, null = any.
		/// </summary>
		public AttackCategory[] AttackCategories
		{
			get
			{
				// Null means any category. Any other value gives a single category that carries
				// only its name.
				if ((comboAttackType.Value as string) == "Any") return null;

				AttackCategory[] result = new AttackCategory[] { new AttackCategory() { CategoryName = (comboAttackType.Value as string) } };

                return result;
			}
		}

		/// <summary>
		/// Read separately from MinSeverity, so a caller must test this before using the number.
		/// </summary>
		public bool UseSeverity
		{
			get { return this.checkSeverity.Checked; }
		}

		public int MinSeverity
		{
			get
			{
                // The designer limits the editor to 0 to 100. This value is returned whether or
                // not UseSeverity is set.
                return (int)this.numSeverity.Value;
			}
		}

		/// <summary>
		/// Gets the sites to search in.
		/// </summary>
		public Site[] Sites
		{
			get
            {
                // Filled from two sources: whole servers whose root node is checked, and single
                // site nodes checked under an unchecked server.
                List<Site> sitesList = new List<Site>();
				
				// Root node keys are server ids (see FormLogViewerSearch_Load). A checked server
				// takes all its sites from the data layer, whatever state its child nodes are in.
				foreach (UltraTreeNode rootNode in treeSites.Nodes)
				{
					//First, check if the root node is checked, in which case all the subnodes are checked
					if (rootNode.CheckedState == CheckState.Checked)
                        sitesList.AddRange(DotDcmDal.CMDal.Instance.GetServerSites(int.Parse(rootNode.Key)));
					
						//Otherwise, loop through subnodes and look for checked ones
					else
					{
						foreach (UltraTreeNode siteNode in rootNode.Nodes)
						{
                            if (siteNode.CheckedState == CheckState.Checked)
                            {
                                // data == <ServerID>_ddcmsite_<Sitename>
                                string data = siteNode.Key;
                                // Keys have the form "<ServerID>_ddcmsite_<Sitename>". A site name
                                // that itself contains the separator splits into more than two
                                // parts, so that site is skipped.
                                string[] split = data.Split(new string[] { "_ddcmsite_" }, StringSplitOptions.None);
                                if (split.Length == 2)
                                {
                                    Site site = new Site();
                                    // The id part was written from server.Id in Load, so it parses
                                    // back to the same number.
                                    site.ServerID = Int32.Parse(split[0]);
                                    site.Name = split[1];
                                    // One server lookup is made for each checked site.
                                    site.Hostname = DotDcmDal.CMDal.Instance.GetServer(site.ServerID).HostName;
                                    sitesList.Add(site);
                                }
                            }
						}
					
					}
				}

                // A checked server that has no sites adds nothing here. If it is the only thing
                // checked, the count stays 0 and the fallback below returns every site.
                int numResult = sitesList.Count;

                //If numResult = 0, it means no sites were selected in the tree
                //So we need to go over all sites
                List<Server> servers = new List<Server>();
                // The server list is fetched on each read; only the empty-selection branch below
                // uses it.
                servers.AddRange(Helper.Instance.Dal.GetServers());

                // An empty selection returns every named site on every server, not an empty
                // filter.
                if (numResult == 0)
                {
                    foreach (Server server in servers)
                    {
                        // Sites with an empty name are dropped, the same filter Load applies when
                        // it builds the tree.
                        List<Site> sites = DotDcmDal.CMDal.Instance.GetServerSites(server.Id);
                        foreach (Site site in sites)
                            if (site.Name != "")
                                sitesList.Add(site);
                    }
                }
                // Each read queries the data layer again, so a caller should read Sites once and
                // keep the array.
                return sitesList.ToArray();
			}
		}

		public string[] AttackersIPsList
		{
			get
			{
                List<string> attackersIPs = new List<string>();

				// "Any" is tested on the selected item, while the addresses are read from the
				// check boxes. An empty array means the search has no address filter.
				if (this.listAttackersIPs.SelectedItems.Count == 1 && this.listAttackersIPs.SelectedItems[0].Text == "Any")
                    // "Any" means no filter
					return attackersIPs.ToArray();

				// The "Any" item is never returned. If no address is checked, the result is an
				// empty array, which also means no filter.
				foreach (UltraListViewItem item in this.listAttackersIPs.Items)
                    if (item.CheckState == CheckState.Checked && item.Text != "Any")
                        attackersIPs.Add(item.Text);

                return attackersIPs.ToArray();
			}
		}

		/// <summary>
		/// "Default" constructor for your regular purposes
		/// </summary>
		public FormLogViewerSearch()
		{
			// Must run first, because the steps below fill the controls it creates.
			InitializeComponent();

			// This matches the first option, "date", which FormLogViewerSearch_Load selects.
			this.mSearchType = SearchType.Normal;	//Default
			// When the data layer is not initialized, the combo and address list stay empty and
			// dtAttackTypes stays null.
			if (Helper.Instance.Dal.Initialized)
				{
					/*Init attack types*/
					this.dtAttackTypes = new DataTable();
					this.dtAttackTypes.Columns.Add("AttackType");
					this.dtAttackTypes.Rows.Add(new object[1] {"Any"});
					// Category rows follow "Any" in the order the data layer returns them.
					List<AttackCategory> atcategories = Helper.Instance.Dal.GetAttackCategories();
					foreach (AttackCategory att in atcategories)
						this.dtAttackTypes.Rows.Add(new object[1] {att.CategoryName});
					// "Any" is the first row of the table, so the combo starts with no category
					// filter.
					this.comboAttackType.Value = "Any";
                    this.comboAttackType.DataSource = this.dtAttackTypes;
					this.comboAttackType.DataBind();

                    // attakers IPs
                    List<string> IPsList = DotDcmDal.CMDal.Instance.GetAttackersSourceIPList();
                    this.listAttackersIPs.View = UltraListViewStyle.Details;
                    // The check boxes, not the selection, decide which addresses AttackersIPsList
                    // returns.
                    this.listAttackersIPs.ViewSettingsDetails.CheckBoxStyle = CheckBoxStyle.CheckBox;

                    // add an option "Any"
                    UltraListViewItem anyItem = new UltraListViewItem();
                    // Other code finds this entry by the text "Any". Checking it clears every
                    // address, and checking an address clears it.
                    anyItem.Value = "Any";
                    anyItem.Appearance.ForeColor = Color.Black;
                    this.listAttackersIPs.Items.Add(anyItem);
                    // Each address becomes one checkable item after "Any", so "Any" is always the
                    // first item.
                    foreach (string ip in IPsList)
                    {
                        UltraListViewItem item = new UltraListViewItem();
                        item.Value = ip;
                        item.Appearance.ForeColor = Color.Black;
						this.listAttackersIPs.Items.Add(item);
                    }

				}

		}

		/// <summary>
		/// No check is made here that the end time follows the start time or that a reference ID
		/// was typed.
		/// </summary>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes a modal dialog, and the caller reads the properties
			// afterwards.
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// The address list is not among the controls toggled here, so it stays enabled in both
		/// modes.
		/// </summary>
		private void optSearchType_ValueChanged(object sender, EventArgs e)
		{
			// Any value other than "refid", including no value, selects the date search.
			if (optSearchType.Value as string != "refid")
			{
				this.mSearchType = SearchType.Normal;
				comboAttackType.Enabled = true;
				dateStartTime.Enabled = true;
                checkSeverity.Enabled = true;
                dateEndTime.Enabled = true;
                numSeverity.Enabled = true;
                treeSites.Enabled = true;
				this.txtRefId.Enabled = false;
			}else
			{
				this.mSearchType = SearchType.RefID;
				comboAttackType.Enabled = false;
				dateStartTime.Enabled = false;
                checkSeverity.Enabled = false;
				dateEndTime.Enabled = false;
                numSeverity.Enabled = false;
                treeSites.Enabled = false;
				this.txtRefId.Enabled = true;
			}
		}

		/// <summary>
		/// Runs after the constructor. The tree is filled here, while the combo and address list
		/// were filled earlier.
		/// </summary>
		private void FormLogViewerSearch_Load(object sender, System.EventArgs e)
		{
            // Setting the value raises optSearchType_ValueChanged, which sets the search type and
            // the enabled controls for the date search.
            this.optSearchType.Value = this.optSearchType.Items[0].DataValue;
			// The default range is the last seven days in local time. For example, 8 Mar 10:00
			// gives 1 Mar 10:00 to 8 Mar 10:00.
			this.dateStartTime.DateTime = DateTime.Now.Subtract(new TimeSpan(7,0,0,0));
			// Both ends are local times. FromDate and ToDate convert them to UTC only when they
			// are read.
			this.dateEndTime.DateTime = DateTime.Now;

			/*Add the servers and sites to the tree*/
			if (Helper.Instance.Dal.Initialized)
			{
                List<Server> servers = Helper.Instance.Dal.GetServers();
                // With zero servers the tree stays empty and an error is logged. Sites then falls
                // back to all servers, which is also empty.
                if (servers.Count != 0)
				{
                    foreach (Server server in servers)
                    {
                        // The key is the server id as text. Sites parses it back with int.Parse.
                        UltraTreeNode serverNode = this.treeSites.Nodes.Add("" + server.Id);
                        serverNode.Text = server.HostName;
                        // Only named sites get a node, so a server whose sites all have empty
                        // names shows no children.
                        List<Site> sites = DotDcmDal.CMDal.Instance.GetServerSites(server.Id);
                        foreach (Site site in sites)
                            if (site.Name != "")
                            {
                                // For server 3 and site "shop", the key is "3_ddcmsite_shop".
                                // Sites splits it on the same separator.
                                UltraTreeNode siteNode = serverNode.Nodes.Add(String.Format("{0}_ddcmsite_{1}", server.Id, site.Name));
                                siteNode.Text = site.Name;
                            }
                    }
				}
				else
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Helper.Instance.Dal.GetServers - returned zero servers");
			}
		}

		/// <summary>
		/// Checking a node checks only its direct children. Unchecking a node clears all its
		/// descendants. Changing a child does not change its parent.
		/// </summary>
		private void treeSites_AfterCheck(object sender, NodeEventArgs e)
		{
			//Check / uncheck the site(s) recursively
			if (e.TreeNode.CheckedState == CheckState.Checked)
				foreach (UltraTreeNode node in e.TreeNode.Nodes)
					node.CheckedState = CheckState.Checked;
			else if (e.TreeNode.CheckedState == CheckState.Unchecked) 
				UncheckNodes(e.TreeNode);
		}

		/// <summary>
		/// Walks every descendant depth first, unchecking each node before visiting its own
		/// children. The recursion is as deep as the tree, which Load builds two levels deep.
		/// </summary>
		private void UncheckNodes(UltraTreeNode rootNode)
		{
			foreach (UltraTreeNode node in rootNode.Nodes)
			{
				// This is done for every child whatever its current state, so a partly checked
				// branch ends fully cleared.
				node.CheckedState = CheckState.Unchecked;
				UncheckNodes(node);
			}
		}

		private void listAttackersIPs_ItemCheckStateChanged(object sender, ItemCheckStateChangedEventArgs e)
		{
		}

		/// <summary>
		/// This runs before the item's new state is applied. Only checking triggers any action, and
		/// unchecking leaves the other items as they are.
		/// </summary>
		private void listAttackersIPs_ItemCheckStateChanging(object sender, ItemCheckStateChangingEventArgs e)
		{
            // single checking behavior for the "Any" option
            if (e.Item.Text == "Any")
            {
                // Checking "Any" unchecks every other item. If those changes raise this handler
                // again, their Unchecked value takes no action, so the handler does not loop.
                if (e.NewValue == CheckState.Checked)
                {
                    foreach (UltraListViewItem item in this.listAttackersIPs.Items)
                        if (item != e.Item)
                            item.CheckState = CheckState.Unchecked;
                }
            }
            else  // unchecke the "Any" option
            {
                if (e.NewValue == CheckState.Checked)
                {
                    // Every item whose text is "Any" is matched, which in this list is the single
                    // item added in the constructor.
                    foreach (UltraListViewItem item in this.listAttackersIPs.Items)
                        if (item.Text == "Any")
                            item.CheckState = CheckState.Unchecked;
                }
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the component container only on an explicit Dispose. The base class then
			// releases the form and its child controls.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
			Infragistics.Win.UltraWinTree.Override _override1 = new Infragistics.Win.UltraWinTree.Override();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnCancel = new Infragistics.Win.Misc.UltraButton();
			this.btnSearch = new Infragistics.Win.Misc.UltraButton();
			this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraGroupBox4 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.listAttackersIPs = new Infragistics.Win.UltraWinListView.UltraListView();
			this.comboAttackType = new Infragistics.Win.UltraWinGrid.UltraCombo();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.treeSites = new Infragistics.Win.UltraWinTree.UltraTree();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.dateStartTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.dateEndTime = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.txtRefId = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.optSearchType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.grpSeverity = new Infragistics.Win.Misc.UltraGroupBox();
			this.checkSeverity = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.numSeverity = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
			this.grpBackground.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).BeginInit();
			this.ultraGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).BeginInit();
			this.ultraGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.listAttackersIPs)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comboAttackType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).BeginInit();
			this.ultraGroupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeSites)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateStartTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEndTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRefId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.optSearchType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).BeginInit();
			this.grpSeverity.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSeverity)).BeginInit();
			this.SuspendLayout();
			// 
			// grpBackground
			// 
			this.grpBackground.Controls.Add(this.btnCancel);
			this.grpBackground.Controls.Add(this.btnSearch);
			this.grpBackground.Controls.Add(this.ultraGroupBox2);
			this.grpBackground.Controls.Add(this.ultraGroupBox1);
			this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpBackground.Location = new System.Drawing.Point(0, 0);
			this.grpBackground.Name = "grpBackground";
			this.grpBackground.Size = new System.Drawing.Size(535, 511);
			this.grpBackground.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(269, 482);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnSearch
			// 
			this.btnSearch.Location = new System.Drawing.Point(193, 482);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(75, 23);
			this.btnSearch.TabIndex = 2;
			this.btnSearch.Text = "Search";
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// ultraGroupBox2
			// 
			this.ultraGroupBox2.Controls.Add(this.grpSeverity);
			this.ultraGroupBox2.Controls.Add(this.ultraGroupBox4);
			this.ultraGroupBox2.Controls.Add(this.ultraGroupBox3);
			this.ultraGroupBox2.Location = new System.Drawing.Point(7, 100);
			this.ultraGroupBox2.Name = "ultraGroupBox2";
			this.ultraGroupBox2.Size = new System.Drawing.Size(522, 376);
			this.ultraGroupBox2.TabIndex = 1;
			this.ultraGroupBox2.Text = "Advanced Options:";
			// 
			// ultraGroupBox4
			// 
			this.ultraGroupBox4.Controls.Add(this.ultraLabel3);
			this.ultraGroupBox4.Controls.Add(this.listAttackersIPs);
			this.ultraGroupBox4.Controls.Add(this.comboAttackType);
			this.ultraGroupBox4.Controls.Add(this.ultraLabel2);
			this.ultraGroupBox4.Location = new System.Drawing.Point(6, 140);
			this.ultraGroupBox4.Name = "ultraGroupBox4";
			this.ultraGroupBox4.Size = new System.Drawing.Size(510, 151);
			this.ultraGroupBox4.TabIndex = 1;
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Location = new System.Drawing.Point(11, 51);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(100, 23);
			this.ultraLabel3.TabIndex = 3;
			this.ultraLabel3.Text = "Attack Source IPs:";
			// 
			// listAttackersIPs
			// 
			appearance1.ForeColor = System.Drawing.Color.Black;
			this.listAttackersIPs.ItemSettings.Appearance = appearance1;
			this.listAttackersIPs.Location = new System.Drawing.Point(174, 50);
			appearance2.ForeColor = System.Drawing.Color.Transparent;
			this.listAttackersIPs.MainColumn.ItemAppearance = appearance2;
			this.listAttackersIPs.Name = "listAttackersIPs";
			this.listAttackersIPs.Size = new System.Drawing.Size(326, 95);
			this.listAttackersIPs.TabIndex = 2;
			this.listAttackersIPs.ViewSettingsDetails.AllowColumnMoving = false;
			this.listAttackersIPs.ViewSettingsDetails.AllowColumnSizing = false;
			this.listAttackersIPs.ViewSettingsDetails.CheckBoxStyle = Infragistics.Win.UltraWinListView.CheckBoxStyle.CheckBox;
			this.listAttackersIPs.ViewSettingsDetails.ColumnHeaderImageSize = new System.Drawing.Size(0, 0);
			this.listAttackersIPs.ViewSettingsDetails.FullRowSelect = true;
			this.listAttackersIPs.ViewSettingsDetails.ImageSize = new System.Drawing.Size(0, 0);
			appearance3.ForeColor = System.Drawing.Color.Black;
			this.listAttackersIPs.ViewSettingsDetails.SubItemAppearance = appearance3;
			this.listAttackersIPs.ViewSettingsIcons.ImageSize = new System.Drawing.Size(0, 0);
			this.listAttackersIPs.ItemCheckStateChanged += new Infragistics.Win.UltraWinListView.ItemCheckStateChangedEventHandler(this.listAttackersIPs_ItemCheckStateChanged);
			this.listAttackersIPs.ItemCheckStateChanging += new Infragistics.Win.UltraWinListView.ItemCheckStateChangingEventHandler(this.listAttackersIPs_ItemCheckStateChanging);
			// 
			// comboAttackType
			// 
			this.comboAttackType.AutoSize = false;
			this.comboAttackType.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			appearance4.BackColor = System.Drawing.SystemColors.Window;
			appearance4.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.comboAttackType.DisplayLayout.Appearance = appearance4;
			this.comboAttackType.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			this.comboAttackType.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.comboAttackType.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance5.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance5.BorderColor = System.Drawing.SystemColors.Window;
			this.comboAttackType.DisplayLayout.GroupByBox.Appearance = appearance5;
			appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
			this.comboAttackType.DisplayLayout.GroupByBox.BandLabelAppearance = appearance6;
			this.comboAttackType.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance7.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance7.BackColor2 = System.Drawing.SystemColors.Control;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.ForeColor = System.Drawing.SystemColors.GrayText;
			this.comboAttackType.DisplayLayout.GroupByBox.PromptAppearance = appearance7;
			this.comboAttackType.DisplayLayout.MaxColScrollRegions = 1;
			this.comboAttackType.DisplayLayout.MaxRowScrollRegions = 1;
			appearance8.BackColor = System.Drawing.SystemColors.Window;
			appearance8.ForeColor = System.Drawing.SystemColors.ControlText;
			this.comboAttackType.DisplayLayout.Override.ActiveCellAppearance = appearance8;
			appearance9.BackColor = System.Drawing.SystemColors.Highlight;
			appearance9.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.comboAttackType.DisplayLayout.Override.ActiveRowAppearance = appearance9;
			this.comboAttackType.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.comboAttackType.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance10.BackColor = System.Drawing.SystemColors.Window;
			this.comboAttackType.DisplayLayout.Override.CardAreaAppearance = appearance10;
			appearance11.BorderColor = System.Drawing.Color.Silver;
			appearance11.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.comboAttackType.DisplayLayout.Override.CellAppearance = appearance11;
			this.comboAttackType.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			this.comboAttackType.DisplayLayout.Override.CellPadding = 0;
			appearance12.BackColor = System.Drawing.SystemColors.Control;
			appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance12.BorderColor = System.Drawing.SystemColors.Window;
			this.comboAttackType.DisplayLayout.Override.GroupByRowAppearance = appearance12;
			appearance13.TextHAlignAsString = "Left";
			this.comboAttackType.DisplayLayout.Override.HeaderAppearance = appearance13;
			this.comboAttackType.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.comboAttackType.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance14.BackColor = System.Drawing.SystemColors.Window;
			appearance14.BorderColor = System.Drawing.Color.Silver;
			this.comboAttackType.DisplayLayout.Override.RowAppearance = appearance14;
			this.comboAttackType.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.comboAttackType.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			appearance15.BackColor = System.Drawing.SystemColors.ControlLight;
			this.comboAttackType.DisplayLayout.Override.TemplateAddRowAppearance = appearance15;
			this.comboAttackType.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.comboAttackType.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.comboAttackType.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.comboAttackType.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Default;
			this.comboAttackType.Location = new System.Drawing.Point(174, 18);
			this.comboAttackType.Name = "comboAttackType";
			this.comboAttackType.Size = new System.Drawing.Size(326, 22);
			this.comboAttackType.TabIndex = 1;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Location = new System.Drawing.Point(11, 22);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(100, 23);
			this.ultraLabel2.TabIndex = 0;
			this.ultraLabel2.Text = "Attack Type:";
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
			_override1.NodeStyle = Infragistics.Win.UltraWinTree.NodeStyle.CheckBox;
			this.treeSites.Override = _override1;
			this.treeSites.Size = new System.Drawing.Size(326, 104);
			this.treeSites.TabIndex = 0;
			this.treeSites.AfterCheck += new Infragistics.Win.UltraWinTree.AfterNodeChangedEventHandler(this.treeSites_AfterCheck);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Controls.Add(this.dateStartTime);
			this.ultraGroupBox1.Controls.Add(this.dateEndTime);
			this.ultraGroupBox1.Controls.Add(this.txtRefId);
			this.ultraGroupBox1.Controls.Add(this.optSearchType);
			this.ultraGroupBox1.Location = new System.Drawing.Point(6, 9);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(523, 91);
			this.ultraGroupBox1.TabIndex = 0;
			// 
			// dateStartTime
			// 
			this.dateStartTime.AlwaysInEditMode = true;
			this.dateStartTime.DateTime = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
			this.dateStartTime.FormatProvider = new System.Globalization.CultureInfo("en-US");
			this.dateStartTime.FormatString = "dd/MM/yyyy hh:mm:ss";
			this.dateStartTime.Location = new System.Drawing.Point(143, 15);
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
			this.dateEndTime.Location = new System.Drawing.Point(357, 15);
			this.dateEndTime.MaskInput = "{date} {time}";
			this.dateEndTime.Name = "dateEndTime";
			this.dateEndTime.Size = new System.Drawing.Size(150, 21);
			this.dateEndTime.TabIndex = 2;
			this.dateEndTime.Value = new System.DateTime(2008, 12, 15, 0, 0, 0, 0);
			// 
			// txtRefId
			// 
			this.txtRefId.Location = new System.Drawing.Point(143, 54);
			this.txtRefId.Name = "txtRefId";
			this.txtRefId.Size = new System.Drawing.Size(364, 21);
			this.txtRefId.TabIndex = 1;
			// 
			// optSearchType
			// 
			this.optSearchType.BackColor = System.Drawing.Color.Transparent;
			this.optSearchType.BackColorInternal = System.Drawing.Color.Transparent;
			this.optSearchType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.DataValue = "date";
			valueListItem1.DisplayText = "Date";
			valueListItem2.DataValue = "refid";
			valueListItem2.DisplayText = "Reference ID";
			this.optSearchType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
			this.optSearchType.ItemSpacingVertical = 20;
			this.optSearchType.Location = new System.Drawing.Point(15, 10);
			this.optSearchType.Name = "optSearchType";
			this.optSearchType.Size = new System.Drawing.Size(91, 71);
			this.optSearchType.TabIndex = 0;
			this.optSearchType.ValueChanged += new System.EventHandler(this.optSearchType_ValueChanged);
			// 
			// grpSeverity
			// 
			this.grpSeverity.Controls.Add(this.ultraLabel4);
			this.grpSeverity.Controls.Add(this.numSeverity);
			this.grpSeverity.Controls.Add(this.checkSeverity);
			this.grpSeverity.Location = new System.Drawing.Point(6, 297);
			this.grpSeverity.Name = "grpSeverity";
			this.grpSeverity.Size = new System.Drawing.Size(510, 73);
			this.grpSeverity.TabIndex = 2;
			this.grpSeverity.Text = "Severity Filter";
			// 
			// checkSeverity
			// 
			this.checkSeverity.Location = new System.Drawing.Point(8, 24);
			this.checkSeverity.Name = "checkSeverity";
			this.checkSeverity.Size = new System.Drawing.Size(69, 20);
			this.checkSeverity.TabIndex = 0;
			this.checkSeverity.Text = "Enabled";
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
			// ultraLabel4
			// 
			this.ultraLabel4.Location = new System.Drawing.Point(11, 50);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(106, 17);
			this.ultraLabel4.TabIndex = 2;
			this.ultraLabel4.Text = "Minimum severity:";
			// 
			// FormLogViewerSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(535, 511);
			this.Controls.Add(this.grpBackground);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.Name = "FormLogViewerSearch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Log Viewer Search";
			this.Load += new System.EventHandler(this.FormLogViewerSearch_Load);
			((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
			this.grpBackground.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox2)).EndInit();
			this.ultraGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox4)).EndInit();
			this.ultraGroupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.listAttackersIPs)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comboAttackType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox3)).EndInit();
			this.ultraGroupBox3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeSites)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ultraGroupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dateStartTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dateEndTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtRefId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.optSearchType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpSeverity)).EndInit();
			this.grpSeverity.ResumeLayout(false);
			this.grpSeverity.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numSeverity)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
