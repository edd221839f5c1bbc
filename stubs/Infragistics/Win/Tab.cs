// Stand-in for Infragistics Win tab control: tabs on a Windows Forms TabControl, pages as TabPages.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
    /// <summary>
    /// Puts each tab's page into a TabControl in the tabs' order, maps the TabControl's selected
    /// page back to its tab to raise SelectedTabChanged, and keeps the shared controls page out of
    /// the TabControl.
    /// </summary>
    public class UltraTabPageControl : TabPage
    {
    }

    /// <summary>Holds controls shared by all tabs; this stand-in shows it in no tab.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    public class UltraTab
    {
        string text_;
        UltraTabPageControl page_;

        public string Key { get; set; }

        public string Text
        {
            get { return text_; }
            set { text_ = value; if (page_ != null) page_.Text = value; }
        }

        public UltraTabPageControl TabPage
        {
            get { return page_; }
            set { page_ = value; if (page_ != null && text_ != null) page_.Text = text_; }
        }
    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab tab) { Tab = tab; }
        public UltraTab Tab { get; private set; }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class UltraTabControl : TabControl, ISupportInitialize
    {
        readonly TabsCollection tabs_;
        readonly AppearanceHolder appearance_;

        public UltraTabControl()
        {
            tabs_ = new TabsCollection(this);
            // The appearance is stored but never applied to the control in this stub, unlike
            // Infragistics, which draws the tabs with it.
            appearance_ = new AppearanceHolder(delegate(Appearance a) { });
        }

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public TabsCollection Tabs { get { return tabs_; } }
        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }

        public new UltraTab SelectedTab
        {
            get { return tabs_.ForPage(base.SelectedTab); }
            set { base.SelectedTab = value == null ? null : value.TabPage; }
        }

        /// <summary>Shows exactly the pages of the tabs, in their order.</summary>
        internal void ShowTabPages()
        {
            TabPages.Clear();
            foreach (UltraTab t in tabs_)
            {
                TabPages.Add(t.TabPage);
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            UltraTab t = SelectedTab;
            if (t != null && SelectedTabChanged != null) SelectedTabChanged(this, new SelectedTabChangedEventArgs(t));
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class TabsCollection : IEnumerable<UltraTab>
    {
        readonly UltraTabControl owner_;
        readonly List<UltraTab> tabs_ = new List<UltraTab>();

        internal TabsCollection(UltraTabControl owner) { owner_ = owner; }

        public UltraTab this[int index] { get { return tabs_[index]; } }

        public void AddRange(UltraTab[] tabs)
        {
            tabs_.AddRange(tabs);
            owner_.ShowTabPages();
        }

        internal UltraTab ForPage(TabPage page)
        {
            return page == null ? null : tabs_.Find(delegate(UltraTab t) { return t.TabPage == page; });
        }

        public IEnumerator<UltraTab> GetEnumerator() { return tabs_.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return tabs_.GetEnumerator(); }
    }
}
