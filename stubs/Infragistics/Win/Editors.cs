// Stand-in for Infragistics Win editors: text, numeric, combo, check, date and option-set editors and the picture box on the Windows Forms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode { Raw }
}

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        readonly AppearanceHolder appearance_;

        public UltraTextEditor()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            appearance_ = new AppearanceHolder(delegate(Appearance a) { AppearanceHolder.ApplyColors(a, this); });
            TextChanged += delegate(object s, EventArgs e) { if (ValueChanged != null) ValueChanged(this, e); };
        }

        public event EventHandler ValueChanged;

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        public bool UseAppStyling { get; set; }

        public object Value { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }

        public ScrollBars Scrollbars { get { return ScrollBars; } set { ScrollBars = value; } }

        /// <summary>
        /// Any style other than None draws the Fixed3D border and reads back as Default, so Solid,
        /// Dotted and Rounded4 are not kept, unlike Infragistics, which stores and draws the style
        /// that is set.
        /// </summary>
        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Default; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraNumericEditor : NumericUpDown
    {
        readonly AppearanceHolder appearance_;

        public UltraNumericEditor()
        {
            appearance_ = new AppearanceHolder(delegate(Appearance a) { AppearanceHolder.ApplyColors(a, this); });
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        /// <summary>
        /// AlwaysInEditMode, the mask modes, PromptChar, SpinButtonDisplayStyle and UseOsThemes are
        /// only stored in this stub, while in Infragistics they change how the editor edits and
        /// looks.
        /// </summary>
        public bool AlwaysInEditMode { get; set; }
        public UltraWinMaskedEdit.MaskMode MaskClipMode { get; set; }
        public UltraWinMaskedEdit.MaskMode MaskDisplayMode { get; set; }
        public char PromptChar { get; set; }
        public ButtonDisplayStyle SpinButtonDisplayStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }

        public object MaxValue { get { return (int)Maximum; } set { Maximum = Convert.ToDecimal(value); } }
        public object MinValue { get { return (int)Minimum; } set { Minimum = Convert.ToDecimal(value); } }

        /// <summary>The number as an int.</summary>
        public new object Value { get { return (int)base.Value; } set { base.Value = Math.Min(Maximum, Math.Max(Minimum, Convert.ToDecimal(value))); } }
    }

    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        public new DropDownStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
            set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UltraCheckEditor : CheckBox
    {
        readonly AppearanceHolder appearance_;

        public UltraCheckEditor()
        {
            appearance_ = new AppearanceHolder(delegate(Appearance a) { AppearanceHolder.ApplyColors(a, this); });
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
    }

    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public UltraDateTimeEditor()
        {
            Format = DateTimePickerFormat.Custom;
        }

        public bool AlwaysInEditMode { get; set; }
        public IFormatProvider FormatProvider { get; set; }
        /// <summary>
        /// FormatProvider and MaskInput are only stored here, while Infragistics uses MaskInput as
        /// the input mask; this stub edits through the picker's custom format instead.
        /// </summary>
        public string MaskInput { get; set; }

        public string FormatString { get { return CustomFormat; } set { CustomFormat = value; } }

        public DateTime DateTime { get { return base.Value; } set { base.Value = value; } }

        public new object Value { get { return base.Value; } set { base.Value = Convert.ToDateTime(value); } }

        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>Radio buttons, one per item; Value is the DataValue of the checked one.</summary>
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        readonly ValueListItemsCollection items_;
        readonly List<RadioButton> buttons_ = new List<RadioButton>();
        object value_;

        public UltraOptionSet()
        {
            items_ = new ValueListItemsCollection(this);
        }

        public event EventHandler ValueChanged;

        public ValueListItemsCollection Items { get { return items_; } }
        public int ItemSpacingVertical { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
        public new UIElementBorderStyle BorderStyle { get; set; }

        public object Value
        {
            get { return value_; }
            set
            {
                for (int i = 0; i < buttons_.Count; i++)
                {
                    buttons_[i].Checked = Equals(items_[i].DataValue, value);
                }
                SetValue(value);
            }
        }

        void SetValue(object value)
        {
            if (Equals(value_, value)) return;
            value_ = value;
            if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
        }

        internal void AddButton(ValueListItem item)
        {
            RadioButton rb = new RadioButton();
            rb.Text = item.DisplayText;
            rb.AutoSize = true;
            rb.BackColor = Color.Transparent;
            // ItemSpacingVertical acts here as the row pitch rather than an added gap: each button
            // goes at its index times the larger of that value and the button height, and it
            // counts only for items added after it is set.
            rb.Location = new Point(0, buttons_.Count * Math.Max(ItemSpacingVertical, rb.PreferredSize.Height));
            rb.CheckedChanged += delegate(object s, EventArgs e) { if (rb.Checked) SetValue(item.DataValue); };
            buttons_.Add(rb);
            Controls.Add(rb);
        }

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ValueListItemsCollection
    {
        readonly UltraOptionSet owner_;
        readonly List<ValueListItem> items_ = new List<ValueListItem>();

        internal ValueListItemsCollection(UltraOptionSet owner) { owner_ = owner; }

        public ValueListItem this[int index] { get { return items_[index]; } }

        public void AddRange(ValueListItem[] items)
        {
            foreach (ValueListItem item in items)
            {
                items_.Add(item);
                owner_.AddButton(item);
            }
        }
    }

    public class UltraPictureBox : PictureBox
    {
        readonly AppearanceHolder appearance_;

        public UltraPictureBox()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
            appearance_ = new AppearanceHolder(delegate(Appearance a) { AppearanceHolder.ApplyColors(a, this); });
        }

        public Appearance Appearance { get { return appearance_.Value; } set { appearance_.Value = value; } }
        public AlphaBlendMode AlphaBlendMode { get; set; }
        public Color BorderShadowColor { get; set; }
        public Color ImageTransparentColor { get; set; }
        public bool UseAppStyling { get; set; }
    }
}
