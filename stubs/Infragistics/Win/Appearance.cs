// Stand-in for Infragistics Win (shared types): the appearance object and the enums the forms set.
using System.Drawing;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }
    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Rounded4 }
    public enum UIElementButtonStyle { WindowsVista, FlatBorderless }
    public enum HAlign { Default, Left, Center, Right }
    public enum VAlign { Default, Middle, Bottom }
    public enum GradientStyle { Vertical, Horizontal }
    public enum GradientAlignment { Element }
    public enum EmbeddableElementDisplayStyle { Default }
    public enum ToolTipImage { Default, Info }
    public enum ImageBackgroundStyle { Stretched }
    public enum TextTrimming { Default, EllipsisCharacter }
    public enum HeaderStyle { WindowsXPCommand }
    public enum ButtonDisplayStyle { Always, OnMouseEnter }
    public enum AlphaBlendMode { Disabled }
    public enum Alpha { Opaque }
    public enum DropDownStyle { DropDown, DropDownList }

    /// <summary>
    /// Look of an element. The controls of this stand-in read colours, alignment and image from
    /// it when they apply it; the other values are kept only.
    /// </summary>
    /// <summary>
    /// Look of an element. The controls of this stand-in apply its colours, text alignment and
    /// image, again whenever one of them changes; the other values are kept only.
    /// </summary>
    public class Appearance
    {
        internal event System.EventHandler Changed;
        Color backColor_ = Color.Empty;
        Color backColor2_ = Color.Empty;
        Color borderColor_ = Color.Empty;
        Color foreColor_ = Color.Empty;
        Color foreColorDisabled_ = Color.Empty;
        Color borderColor2_ = Color.Empty;
        Color backColorDisabled_ = Color.Empty;
        Color backColorDisabled2_ = Color.Empty;
        GradientStyle backGradientStyle_;
        GradientAlignment backGradientAlignment_;
        HAlign textHAlign_;
        VAlign textVAlign_;
        HAlign imageHAlign_;
        VAlign imageVAlign_;
        Alpha borderAlpha_;
        TextTrimming textTrimming_;
        ImageBackgroundStyle imageBackgroundStyle_;
        object image_;

        public Color BackColor { get { return backColor_; } set { backColor_ = value; OnChanged(); } }
        public Color BackColor2 { get { return backColor2_; } set { backColor2_ = value; OnChanged(); } }
        public Color BorderColor { get { return borderColor_; } set { borderColor_ = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor_; } set { foreColor_ = value; OnChanged(); } }
        public Color ForeColorDisabled { get { return foreColorDisabled_; } set { foreColorDisabled_ = value; OnChanged(); } }
        public Color BorderColor2 { get { return borderColor2_; } set { borderColor2_ = value; OnChanged(); } }
        public Color BackColorDisabled { get { return backColorDisabled_; } set { backColorDisabled_ = value; OnChanged(); } }
        public Color BackColorDisabled2 { get { return backColorDisabled2_; } set { backColorDisabled2_ = value; OnChanged(); } }
        public GradientStyle BackGradientStyle { get { return backGradientStyle_; } set { backGradientStyle_ = value; OnChanged(); } }
        public GradientAlignment BackGradientAlignment { get { return backGradientAlignment_; } set { backGradientAlignment_ = value; OnChanged(); } }
        public HAlign TextHAlign { get { return textHAlign_; } set { textHAlign_ = value; OnChanged(); } }
        public VAlign TextVAlign { get { return textVAlign_; } set { textVAlign_ = value; OnChanged(); } }
        public HAlign ImageHAlign { get { return imageHAlign_; } set { imageHAlign_ = value; OnChanged(); } }
        public VAlign ImageVAlign { get { return imageVAlign_; } set { imageVAlign_ = value; OnChanged(); } }
        public Alpha BorderAlpha { get { return borderAlpha_; } set { borderAlpha_ = value; OnChanged(); } }
        public TextTrimming TextTrimming { get { return textTrimming_; } set { textTrimming_ = value; OnChanged(); } }
        public ImageBackgroundStyle ImageBackgroundStyle { get { return imageBackgroundStyle_; } set { imageBackgroundStyle_ = value; OnChanged(); } }
        public object Image { get { return image_; } set { image_ = value; OnChanged(); } }

        /// <summary>The horizontal text alignment by name ("Left", "Center", "Right").</summary>
        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value, true); }
        }

        /// <summary>The vertical text alignment by name ("Middle", "Bottom").</summary>
        public string TextVAlignAsString
        {
            get { return TextVAlign.ToString(); }
            set { TextVAlign = (VAlign)System.Enum.Parse(typeof(VAlign), value, true); }
        }

        public Appearance() { }

        void OnChanged()
        {
            if (Changed != null) Changed(this, System.EventArgs.Empty);
        }

        /// <summary>The image, when Image holds one (an index into an image list gives null).</summary>
        internal Image GetImage()
        {
            return Image as Image;
        }
    }

    public class ValueListItem
    {
        public object DataValue;
        public string DisplayText;

        public ValueListItem() { }

        public override string ToString() { return DisplayText; }
    }

    /// <summary>
    /// Keeps a control's appearance object and applies it to the control at once and after
    /// every change of one of its values.
    /// </summary>
    internal sealed class AppearanceHolder
    {
        Appearance value_;
        readonly System.Action<Appearance> apply_;

        internal AppearanceHolder(System.Action<Appearance> apply)
        {
            apply_ = apply;
            Value = new Appearance();
        }

        internal Appearance Value
        {
            get { return value_; }
            set
            {
                if (value_ != null) value_.Changed -= OnChanged;
                value_ = value ?? new Appearance();
                value_.Changed += OnChanged;
                apply_(value_);
            }
        }

        void OnChanged(object sender, System.EventArgs e)
        {
            apply_(value_);
        }

        /// <summary>Back and fore colours of the appearance on a control (colours the control refuses are left).</summary>
        internal static void ApplyColors(Appearance a, System.Windows.Forms.Control c)
        {
            try
            {
                if (a.BackColor != Color.Empty) c.BackColor = a.BackColor;
            }
            catch (System.ArgumentException) { } // a control without transparent back colour support
            if (a.ForeColor != Color.Empty) c.ForeColor = a.ForeColor;
        }

        internal static ContentAlignment Align(HAlign h, VAlign v, ContentAlignment dflt)
        {
            if (h == HAlign.Default && v == VAlign.Default) return dflt;
            int col = h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : 0;
            int row = v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : 0;
            ContentAlignment[] all = {
                ContentAlignment.TopLeft, ContentAlignment.TopCenter, ContentAlignment.TopRight,
                ContentAlignment.MiddleLeft, ContentAlignment.MiddleCenter, ContentAlignment.MiddleRight,
                ContentAlignment.BottomLeft, ContentAlignment.BottomCenter, ContentAlignment.BottomRight };
            return all[row * 3 + col];
        }
    }
}
