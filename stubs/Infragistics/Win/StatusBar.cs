// Stand-in for Infragistics Win status bar and progress bar: panels on a StatusStrip, the progress bar on ProgressBar.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    /// <summary>
    /// Builds the status bar on a StatusStrip. Each panel is a ToolStripStatusLabel, or a
    /// ToolStripProgressBar once its style is Progress. The bar's own text fills the first text
    /// panel whose Text was never set.
    /// </summary>
    public enum PanelSizingMode { Automatic, Spring }
    public enum PanelStyle { Text, Progress }

    /// <summary>A status strip whose panels are labels, or progress bars for PanelStyle.Progress.</summary>
    public class UltraStatusBar : StatusStrip
    {
        readonly StatusPanelsCollection panels_;

        public UltraStatusBar()
        {
            panels_ = new StatusPanelsCollection(this);
            SizingGrip = false;
        }

        public StatusPanelsCollection Panels { get { return panels_; } }

        /// <summary>The bar's text, shown in the first text panel that has no text of its own.</summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                foreach (UltraStatusPanel p in panels_)
                {
                    if (p.Style == PanelStyle.Text && p.Text == null)
                    {
                        p.Item.Text = value;
                        break;
                    }
                }
            }
        }
    }

    public class StatusPanelsCollection : IEnumerable<UltraStatusPanel>
    {
        readonly UltraStatusBar owner_;
        readonly List<UltraStatusPanel> panels_ = new List<UltraStatusPanel>();

        internal StatusPanelsCollection(UltraStatusBar owner) { owner_ = owner; }

        public UltraStatusPanel this[int index] { get { return panels_[index]; } }

        public UltraStatusPanel this[string key]
        {
            get
            {
                foreach (UltraStatusPanel p in panels_)
                {
                    if (p.Key == key) return p;
                }
                throw new ArgumentException("No panel with key " + key);
            }
        }

        public void AddRange(UltraStatusPanel[] panels)
        {
            foreach (UltraStatusPanel p in panels)
            {
                panels_.Add(p);
                owner_.Items.Add(p.Item);
                if (p.Text == null && p.Style == PanelStyle.Text && !String.IsNullOrEmpty(owner_.Text)) p.Item.Text = owner_.Text;
            }
        }

        public IEnumerator<UltraStatusPanel> GetEnumerator() { return panels_.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return panels_.GetEnumerator(); }
    }

    public class UltraStatusPanel
    {
        ToolStripStatusLabel label_ = new ToolStripStatusLabel();
        ToolStripProgressBar progress_;
        PanelStyle style_;
        PanelSizingMode sizingMode_;
        string text_;
        readonly AppearanceHolder appearance_;

        public UltraStatusPanel()
        {
            label_.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label_.BorderSides = ToolStripStatusLabelBorderSides.Right;
            appearance_ = new AppearanceHolder(delegate(Appearance a)
            {
                if (a.BackColor != System.Drawing.Color.Empty) Item.BackColor = a.BackColor;
                if (a.ForeColor != System.Drawing.Color.Empty) Item.ForeColor = a.ForeColor;
            });
        }

        internal ToolStripItem Item { get { return progress_ != null ? (ToolStripItem)progress_ : label_; } }

        public string Key { get; set; }
        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }

        /// <summary>The panel's own text; null until set.</summary>
        public string Text
        {
            get { return text_; }
            set { text_ = value; label_.Text = value; }
        }

        public string ToolTipText
        {
            get { return label_.ToolTipText ?? ""; }
            set { label_.ToolTipText = value; }
        }

        public PanelSizingMode SizingMode
        {
            get { return sizingMode_; }
            set { sizingMode_ = value; label_.Spring = value == PanelSizingMode.Spring; }
        }

        public PanelStyle Style
        {
            get { return style_; }
            set
            {
                style_ = value;
                progress_ = value == PanelStyle.Progress ? new ToolStripProgressBar() : null;
            }
        }

        public ProgressBarInfo ProgressBarInfo
        {
            get { return new ProgressBarInfo(progress_); }
        }
    }

    /// <summary>The progress bar of a PanelStyle.Progress panel.</summary>
    public class ProgressBarInfo
    {
        readonly ToolStripProgressBar bar_;

        internal ProgressBarInfo(ToolStripProgressBar bar) { bar_ = bar; }

        public int Minimum { get { return bar_.Minimum; } set { bar_.Minimum = value; } }
        public int Maximum { get { return bar_.Maximum; } set { bar_.Maximum = value; } }
        public int Value { get { return bar_.Value; } set { bar_.Value = Math.Min(bar_.Maximum, value); } }
    }
}

namespace Infragistics.Win.UltraWinProgressBar
{
    public class UltraProgressBar : ProgressBar
    {
    }
}
