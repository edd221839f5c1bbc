// Stand-in for Infragistics Win list view: items, sub-items and check boxes on a Windows Forms ListView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
    /// Maps the list view onto a Windows Forms ListView. Items and sub-items are ListViewItems, and
    /// the column and check box settings rebuild the ListView's columns or set its properties. An
    /// item's appearance sets its colors and picks an image from one shared small image list. The
    /// WinForms check, selection and double-click events are raised again as this library's events.
    /// </summary>
    public enum UltraListViewStyle { Details, List, Icons, Tiles }
    public enum AutoFitColumns { ResizeAllColumns, HeaderSize, ClearItemCacheAndResizeToFitData }
    public enum CheckBoxStyle { None, CheckBox }
    public enum SelectionType { Single }

    public class UltraListViewItem : ListViewItem
    {
        object value_;
        readonly AppearanceHolder appearance_;

        public UltraListViewItem()
        {
            appearance_ = new AppearanceHolder(delegate(Appearance a) { ApplyAppearance(); });
        }

        public UltraListViewItem(object value, object[] subItemValues) : this()
        {
            Value = value;
            foreach (object v in subItemValues)
            {
                base.SubItems.Add(v == null ? "" : v.ToString());
            }
        }

        /// <summary>The value of the main column; its text is what the item shows.</summary>
        public object Value
        {
            get { return value_; }
            set { value_ = value; Text = value == null ? "" : value.ToString(); }
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }

        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value == CheckState.Checked; }
        }

        public new SubItemsCollection SubItems { get { return new SubItemsCollection(base.SubItems); } }

        internal void ApplyAppearance()
        {
            if (appearance_ == null) return; // still being made
            Appearance a = Appearance;
            if (a.ForeColor != Color.Empty) ForeColor = a.ForeColor;
            if (a.BackColor != Color.Empty) BackColor = a.BackColor;
            UltraListView lv = ListView as UltraListView;
            Image image = a.GetImage();
            if (lv != null && image != null) ImageKey = lv.KeyOfImage(image);
        }
    }

    public class UltraListViewSubItem
    {
        readonly ListViewItem.ListViewSubItem subItem_;

        internal UltraListViewSubItem(ListViewItem.ListViewSubItem subItem) { subItem_ = subItem; }

        public string Text { get { return subItem_.Text; } set { subItem_.Text = value; } }
    }

    /// <summary>The sub-items of an item (the main column not counted).</summary>
    public class SubItemsCollection : IEnumerable<UltraListViewSubItem>
    {
        readonly ListViewItem.ListViewSubItemCollection subItems_;

        internal SubItemsCollection(ListViewItem.ListViewSubItemCollection subItems) { subItems_ = subItems; }

        public int Count { get { return subItems_.Count - 1; } }
        public UltraListViewSubItem this[int index] { get { return new UltraListViewSubItem(subItems_[index + 1]); } }

        public IEnumerator<UltraListViewSubItem> GetEnumerator()
        {
            for (int i = 0; i < Count; i++) yield return this[i];
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraListViewColumnBase
    {
        string text_ = "";
        int width_ = 100;
        internal UltraListView Owner;

        public string Text { get { return text_; } set { text_ = value; Changed(); } }
        public int Width { get { return width_; } set { width_ = value; Changed(); } }
        public Appearance HeaderAppearance { get; set; }

        void Changed()
        {
            if (Owner != null) Owner.ShowColumns();
        }
    }

    public class UltraListViewMainColumn : UltraListViewColumnBase
    {
        public DefaultableBoolean AllowMoving { get; set; }
        public DefaultableBoolean AllowSizing { get; set; }
        public Appearance ItemAppearance { get; set; }
        public int VisiblePositionInDetailsView { get; set; }
    }

    public class UltraListViewSubItemColumn : UltraListViewColumnBase
    {
        public UltraListViewSubItemColumn(string key) { Key = key; }

        public string Key { get; private set; }
    }

    public class SubItemColumnsCollection
    {
        readonly UltraListView owner_;
        internal readonly List<UltraListViewSubItemColumn> Columns = new List<UltraListViewSubItemColumn>();

        internal SubItemColumnsCollection(UltraListView owner) { owner_ = owner; }

        public void AddRange(UltraListViewSubItemColumn[] columns)
        {
            foreach (UltraListViewSubItemColumn c in columns)
            {
                c.Owner = owner_;
                Columns.Add(c);
            }
            owner_.ShowColumns();
        }
    }

    public class ItemSettings
    {
        /// <summary>
        /// Stored only, so items are never edited in place in this stub, unlike Infragistics, which
        /// allows editing when this is True.
        /// </summary>
        public DefaultableBoolean AllowEdit { get; set; }
        public Appearance Appearance { get; set; }
        /// <summary>
        /// Stored only: the ListView's MultiSelect stays at its default of true, so several items
        /// can be selected at once, unlike Infragistics, where Single allows just one.
        /// </summary>
        public SelectionType SelectionType { get; set; }
    }

    public class ViewSettingsDetails
    {
        readonly UltraListView owner_;
        CheckBoxStyle checkBoxStyle_;

        internal ViewSettingsDetails(UltraListView owner) { owner_ = owner; }

        /// <summary>
        /// Stored only, as is AllowColumnSizing: the ListView's column reordering stays off and its
        /// columns can always be resized, so neither setting changes anything here, unlike
        /// Infragistics.
        /// </summary>
        public bool AllowColumnMoving { get; set; }
        public bool AllowColumnSizing { get; set; }
        /// <summary>
        /// Stored only, so columns are never resized to fit in this stub, unlike Infragistics,
        /// which resizes them as the value says.
        /// </summary>
        public AutoFitColumns AutoFitColumns { get; set; }
        public Appearance ColumnHeaderAppearance { get; set; }
        public Size ColumnHeaderImageSize { get; set; }
        public Appearance SubItemAppearance { get; set; }
        /// <summary>
        /// Stored only, as is the icons view's ImageSize: item images show at the small image
        /// list's default size of 16 by 16 pixels, unlike Infragistics, which draws them at the
        /// size set here.
        /// </summary>
        public Size ImageSize { get; set; }

        public bool FullRowSelect { get { return owner_.FullRowSelect; } set { owner_.FullRowSelect = value; } }

        public CheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle_; }
            set { checkBoxStyle_ = value; owner_.CheckBoxes = value != CheckBoxStyle.None; owner_.ShowColumns(); }
        }
    }

    public class ViewSettingsIcons
    {
        public Size ImageSize { get; set; }
    }

    public class ItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly ListView.ListViewItemCollection items_;

        internal ItemsCollection(ListView.ListViewItemCollection items) { items_ = items; }

        public int Count { get { return items_.Count; } }
        public UltraListViewItem this[int index] { get { return (UltraListViewItem)items_[index]; } }

        public void Add(UltraListViewItem item)
        {
            items_.Add(item);
            item.ApplyAppearance();
        }

        public void Insert(int index, UltraListViewItem item)
        {
            items_.Insert(index, item);
            item.ApplyAppearance();
        }

        public void RemoveAt(int index) { items_.RemoveAt(index); }
        public void Clear() { items_.Clear(); }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem i in items_) yield return (UltraListViewItem)i;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly ListView owner_;

        internal SelectedItemsCollection(ListView owner) { owner_ = owner; }

        public int Count { get { return owner_.SelectedItems.Count; } }
        public UltraListViewItem this[int index] { get { return (UltraListViewItem)owner_.SelectedItems[index]; } }

        public void Add(UltraListViewItem item) { item.Selected = true; }

        /// <summary>Selects the item; with clearExisting the others are deselected first (the item itself stays selected, so selecting it again changes nothing).</summary>
        public void Add(UltraListViewItem item, bool clearExisting)
        {
            if (clearExisting)
            {
                foreach (UltraListViewItem i in new List<UltraListViewItem>(this)) if (i != item) i.Selected = false;
            }
            item.Selected = true;
        }

        public void Clear()
        {
            List<ListViewItem> selected = new List<ListViewItem>();
            foreach (ListViewItem i in owner_.SelectedItems) selected.Add(i);
            foreach (ListViewItem i in selected) i.Selected = false;
        }

        public IEnumerator<UltraListViewItem> GetEnumerator()
        {
            foreach (ListViewItem i in owner_.SelectedItems) yield return (UltraListViewItem)i;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class CheckedItemsCollection : IEnumerable<UltraListViewItem>
    {
        readonly ListView owner_;

        internal CheckedItemsCollection(ListView owner) { owner_ = owner; }

        List<UltraListViewItem> Items()
        {
            List<UltraListViewItem> l = new List<UltraListViewItem>();
            foreach (ListViewItem i in owner_.Items)
            {
                if (i.Checked) l.Add((UltraListViewItem)i);
            }
            return l;
        }

        public int Count { get { return Items().Count; } }
        public UltraListViewItem this[int index] { get { return Items()[index]; } }

        public IEnumerator<UltraListViewItem> GetEnumerator() { return Items().GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraListViewItem item) { Item = item; }
        public UltraListViewItem Item { get; private set; }
    }

    public class ItemDoubleClickEventArgs : ItemEventArgs
    {
        public ItemDoubleClickEventArgs(UltraListViewItem item) : base(item) { }
    }

    public class ItemCheckStateChangingEventArgs : ItemEventArgs
    {
        public ItemCheckStateChangingEventArgs(UltraListViewItem item, CheckState newValue) : base(item) { NewValue = newValue; }
        public CheckState NewValue { get; set; }
    }

    public class ItemCheckStateChangedEventArgs : ItemEventArgs
    {
        public ItemCheckStateChangedEventArgs(UltraListViewItem item) : base(item) { }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public ItemSelectionChangedEventArgs(SelectedItemsCollection selectedItems) { SelectedItems = selectedItems; }
        public SelectedItemsCollection SelectedItems { get; private set; }
    }

    public delegate void ItemDoubleClickEventHandler(object sender, ItemDoubleClickEventArgs e);
    public delegate void ItemCheckStateChangingEventHandler(object sender, ItemCheckStateChangingEventArgs e);
    public delegate void ItemCheckStateChangedEventHandler(object sender, ItemCheckStateChangedEventArgs e);
    public delegate void ItemSelectionChangedEventHandler(object sender, ItemSelectionChangedEventArgs e);

    public class UltraListView : ListView, ISupportInitialize
    {
        readonly UltraListViewMainColumn mainColumn_ = new UltraListViewMainColumn();
        readonly SubItemColumnsCollection subItemColumns_;
        readonly ViewSettingsDetails viewSettingsDetails_;
        readonly ItemSettings itemSettings_ = new ItemSettings();
        readonly ViewSettingsIcons viewSettingsIcons_ = new ViewSettingsIcons();
        readonly Dictionary<Image, string> imageKeys_ = new Dictionary<Image, string>();
        UltraListViewStyle view_;

        public UltraListView()
        {
            mainColumn_.Owner = this;
            subItemColumns_ = new SubItemColumnsCollection(this);
            viewSettingsDetails_ = new ViewSettingsDetails(this);
            HideSelection = false;
            View = UltraListViewStyle.Details;
        }

        public new event ItemSelectionChangedEventHandler ItemSelectionChanged;
        public event ItemDoubleClickEventHandler ItemDoubleClick;
        public event ItemCheckStateChangingEventHandler ItemCheckStateChanging;
        public event ItemCheckStateChangedEventHandler ItemCheckStateChanged;

        public UltraListViewMainColumn MainColumn { get { return mainColumn_; } }
        public SubItemColumnsCollection SubItemColumns { get { return subItemColumns_; } }
        public ViewSettingsDetails ViewSettingsDetails { get { return viewSettingsDetails_; } }
        public ViewSettingsIcons ViewSettingsIcons { get { return viewSettingsIcons_; } }
        public ItemSettings ItemSettings { get { return itemSettings_; } }

        public new ItemsCollection Items { get { return new ItemsCollection(base.Items); } }
        public new SelectedItemsCollection SelectedItems { get { return new SelectedItemsCollection(this); } }
        public new CheckedItemsCollection CheckedItems { get { return new CheckedItemsCollection(this); } }

        public new UltraListViewStyle View
        {
            get { return view_; }
            set
            {
                view_ = value;
                base.View = value == UltraListViewStyle.List ? System.Windows.Forms.View.List
                    : value == UltraListViewStyle.Icons ? System.Windows.Forms.View.LargeIcon
                    : value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile
                    : System.Windows.Forms.View.Details;
            }
        }

        /// <summary>The main column, then the sub-item columns; a check box column keeps room for the box.</summary>
        internal void ShowColumns()
        {
            Columns.Clear();
            int mainWidth = CheckBoxes ? Math.Max(mainColumn_.Width, 24) : mainColumn_.Width;
            Columns.Add(mainColumn_.Text, mainWidth);
            foreach (UltraListViewSubItemColumn c in subItemColumns_.Columns)
            {
                Columns.Add(c.Text, c.Width);
            }
        }

        /// <summary>Key of the image in the small image list, adding it on first use.</summary>
        internal string KeyOfImage(Image image)
        {
            string key;
            if (!imageKeys_.TryGetValue(image, out key))
            {
                if (SmallImageList == null)
                {
                    SmallImageList = new ImageList();
                    SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
                }
                key = "img" + imageKeys_.Count;
                SmallImageList.Images.Add(key, image);
                imageKeys_.Add(image, key);
            }
            return key;
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            if (ItemCheckStateChanging != null)
            {
                ItemCheckStateChangingEventArgs e = new ItemCheckStateChangingEventArgs((UltraListViewItem)base.Items[ice.Index], ice.NewValue);
                ItemCheckStateChanging(this, e);
                ice.NewValue = e.NewValue;
            }
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            if (ItemCheckStateChanged != null) ItemCheckStateChanged(this, new ItemCheckStateChangedEventArgs((UltraListViewItem)e.Item));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (ItemSelectionChanged != null && base.SelectedItems.Count > 0) ItemSelectionChanged(this, new ItemSelectionChangedEventArgs(SelectedItems));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (item != null && ItemDoubleClick != null) ItemDoubleClick(this, new ItemDoubleClickEventArgs((UltraListViewItem)item));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
