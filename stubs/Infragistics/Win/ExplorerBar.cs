// Stand-in for Infragistics Win explorer bar: groups as header buttons over their items as flat buttons in a FlowLayoutPanel.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public class AppearancesHolder
    {
        public Appearance Appearance { get; set; }
    }

    public class UltraExplorerBarItemSettings
    {
        readonly AppearancesHolder large_ = new AppearancesHolder();
        readonly AppearancesHolder small_ = new AppearancesHolder();

        public AppearancesHolder AppearancesLarge { get { return large_; } }
        public AppearancesHolder AppearancesSmall { get { return small_; } }
        public int MaxLines { get; set; }
    }

    public class UltraExplorerBarItem
    {
        readonly UltraExplorerBarItemSettings settings_ = new UltraExplorerBarItemSettings();
        bool visible_ = true;
        internal Button Button;
        internal UltraExplorerBarGroup Group;

        public string Text { get; set; }
        public UltraExplorerBarItemSettings Settings { get { return settings_; } }

        public bool Visible
        {
            get { return visible_; }
            set { visible_ = value; if (Group != null) Group.ShowItems(); }
        }
    }

    public class UltraExplorerBarGroup
    {
        readonly ItemsCollection items_;
        bool expanded_ = true;
        internal Button Header;

        public UltraExplorerBarGroup()
        {
            items_ = new ItemsCollection(this);
        }

        public string Text { get; set; }
        public ItemsCollection Items { get { return items_; } }

        public bool Expanded
        {
            get { return expanded_; }
            set { expanded_ = value; ShowItems(); }
        }

        internal void ShowItems()
        {
            foreach (UltraExplorerBarItem item in items_.List)
            {
                if (item.Button != null) item.Button.Visible = expanded_ && item.Visible;
            }
        }
    }

    public class ItemsCollection
    {
        readonly UltraExplorerBarGroup group_;
        internal readonly List<UltraExplorerBarItem> List = new List<UltraExplorerBarItem>();

        internal ItemsCollection(UltraExplorerBarGroup group) { group_ = group; }

        public void AddRange(UltraExplorerBarItem[] items)
        {
            foreach (UltraExplorerBarItem i in items)
            {
                i.Group = group_;
                List.Add(i);
            }
        }
    }

    public class GroupsCollection
    {
        readonly UltraExplorerBar owner_;

        internal GroupsCollection(UltraExplorerBar owner) { owner_ = owner; }

        public void AddRange(UltraExplorerBarGroup[] groups)
        {
            foreach (UltraExplorerBarGroup g in groups) owner_.AddGroup(g);
        }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; private set; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);

    public class UltraExplorerBar : FlowLayoutPanel, ISupportInitialize
    {
        readonly GroupsCollection groups_;
        readonly UltraExplorerBarItemSettings itemSettings_ = new UltraExplorerBarItemSettings();

        public UltraExplorerBar()
        {
            groups_ = new GroupsCollection(this);
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            AutoScroll = true;
        }

        public event ItemClickEventHandler ItemClick;

        public GroupsCollection Groups { get { return groups_; } }
        /// <summary>
        /// The bar-wide item settings are only stored here and never applied to any item, unlike
        /// Infragistics, where they serve as the defaults of the items.
        /// </summary>
        public UltraExplorerBarItemSettings ItemSettings { get { return itemSettings_; } }

        internal void AddGroup(UltraExplorerBarGroup group)
        {
            Button header = new Button();
            header.Text = group.Text;
            header.Font = new Font(Font, FontStyle.Bold);
            header.FlatStyle = FlatStyle.Flat;
            header.TextAlign = ContentAlignment.MiddleLeft;
            header.BackColor = SystemColors.ActiveCaption;
            header.ForeColor = SystemColors.ActiveCaptionText;
            header.Click += delegate(object s, EventArgs e) { group.Expanded = !group.Expanded; };
            group.Header = header;
            Controls.Add(header);

            // Buttons are made only for the items the group holds at this point, so items added to
            // its Items later get no button and never show, unlike the Infragistics explorer bar,
            // which displays them.
            foreach (UltraExplorerBarItem item in group.Items.List)
            {
                Button b = new Button();
                b.Text = item.Text;
                b.FlatStyle = FlatStyle.Flat;
                b.FlatAppearance.BorderSize = 0;
                b.TextAlign = ContentAlignment.MiddleLeft;
                // Only the appearance image is used, shrunk to 16 by 16, with the small appearance
                // ahead of the large one; its colours and the item's MaxLines are not applied,
                // unlike Infragistics.
                Appearance a = item.Settings.AppearancesSmall.Appearance ?? item.Settings.AppearancesLarge.Appearance;
                if (a != null && a.GetImage() != null)
                {
                    b.Image = new Bitmap(a.GetImage(), new Size(16, 16));
                    b.ImageAlign = ContentAlignment.MiddleLeft;
                    b.TextImageRelation = TextImageRelation.ImageBeforeText;
                }
                UltraExplorerBarItem clicked = item;
                b.Click += delegate(object s, EventArgs e) { if (ItemClick != null) ItemClick(this, new ItemEventArgs(clicked)); };
                item.Button = b;
                Controls.Add(b);
            }
            group.ShowItems();
            FitWidths();
        }

        void FitWidths()
        {
            int w = Math.Max(0, ClientSize.Width - Padding.Horizontal - 8);
            foreach (Control c in Controls) c.Width = w;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            FitWidths();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
