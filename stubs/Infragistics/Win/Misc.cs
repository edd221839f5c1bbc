// Stand-in for Infragistics Win Misc: label, button, group box and layout panel on the Windows Forms controls.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Wraps Label, Button, GroupBox and Panel, applying an appearance's colors, image and
    /// alignment to the label and button, while the border, style and group box settings are only
    /// stored.
    /// </summary>
    public enum GroupBoxBorderStyle { Rounded2 }

    public class UltraLabel : Label
    {
        readonly AppearanceHolder appearance_;

        public UltraLabel()
        {
            appearance_ = new AppearanceHolder(delegate(Appearance a)
            {
                AppearanceHolder.ApplyColors(a, this);
                Image = a.GetImage();
                TextAlign = AppearanceHolder.Align(a.TextHAlign, a.TextVAlign, ContentAlignment.TopLeft);
            });
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        public UIElementBorderStyle BorderStyleInner { get; set; }
        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public bool UseAppStyling { get; set; }
    }

    public class UltraButton : Button
    {
        readonly AppearanceHolder appearance_;

        public UltraButton()
        {
            appearance_ = new AppearanceHolder(delegate(Appearance a)
            {
                AppearanceHolder.ApplyColors(a, this);
                Image = a.GetImage();
                if (Image != null) TextImageRelation = TextImageRelation.ImageBeforeText;
            });
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public Size ImageSize { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseFlatMode
        {
            get { return FlatStyle == FlatStyle.Flat ? DefaultableBoolean.True : DefaultableBoolean.Default; }
            set { FlatStyle = value == DefaultableBoolean.True ? FlatStyle.Flat : FlatStyle.Standard; }
        }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public new GroupBoxBorderStyle BorderStyle { get; set; }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraGridBagLayoutPanel : Panel, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}
