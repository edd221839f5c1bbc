// Stand-in for Infragistics Win tool tips: the tips go to a Windows Forms ToolTip.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>
    /// Tip text goes to one Windows Forms ToolTip; title, image and appearance are dropped, unlike
    /// Infragistics, which shows them.
    /// </summary>
    public enum ToolTipDisplayStyle { UltraTip }

    public class UltraToolTipInfo
    {
        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            ToolTipText = toolTipText;
            Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public DefaultableBoolean Enabled { get; set; }
    }

    public class UltraToolTipManager : Component
    {
        readonly ToolTip toolTip_;
        readonly Appearance appearance_ = new Appearance();

        public UltraToolTipManager(IContainer container)
        {
            toolTip_ = new ToolTip(container);
            container.Add(this);
        }

        public Appearance Appearance { get { return appearance_; } }
        public ToolTipDisplayStyle DisplayStyle { get; set; }
        public ContainerControl ContainingControl { get; set; }

        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            toolTip_.SetToolTip(control, info.Enabled == DefaultableBoolean.False ? null : info.ToolTipText);
        }
    }
}
