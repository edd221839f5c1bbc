// Stand-in for Infragistics UltraWinChart: a chart control that draws its bound DataTable as a pie or bar chart through ZedGraph.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using ZedGraph;

namespace Infragistics.Win.UltraWinChart
{
    public partial class UltraChart : Control, ISupportInitialize
    {
        private readonly AxisAppearance axis_ = new AxisAppearance();
        private readonly ColorAppearance colorModel_ = new ColorAppearance();
        private readonly EffectsAppearance effects_ = new EffectsAppearance();
        private readonly LegendAppearance legend_ = new LegendAppearance();
        private readonly TitleAppearance titleTop_ = new TitleAppearance();
        private readonly TooltipsAppearance tooltips_ = new TooltipsAppearance();
        private readonly List<string> labels_ = new List<string>();
        private readonly List<double> values_ = new List<double>();

        public ChartType ChartType { get; set; }
        public AxisAppearance Axis { get { return axis_; } }
        public ColorAppearance ColorModel { get { return colorModel_; } }
        public EffectsAppearance Effects { get { return effects_; } }
        public LegendAppearance Legend { get { return legend_; } }
        public TitleAppearance TitleTop { get { return titleTop_; } }
        public TooltipsAppearance Tooltips { get { return tooltips_; } }
        public object DataSource
        {
            get { return dataSource_; }
            set { SetDataSource(value); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Reads the DataSource table: each row is one slice or bar, labelled by the first text
        /// column, valued by the first numeric column.
        /// </summary>
        public void DataBind()
        {
            labels_.Clear();
            values_.Clear();
            DataTable table = DataSource as DataTable;
            if (table == null)
                return;
            // Only the first numeric column is charted, one item per row, whereas an Infragistics
            // column or bar chart plots every numeric column as its own series.
            int label = -1;
            int value = -1;
            foreach (DataColumn column in table.Columns)
            {
                if (label < 0 && column.DataType == typeof(string))
                    label = column.Ordinal;
                else if (value < 0 && column.DataType != typeof(string))
                    value = column.Ordinal;
            }
            if (value < 0)
                return;
            if (label < 0 && table.Rows.Count > 0)
            {
                // Without a label column, the numeric columns of the first row are the items, each
                // labelled by its column name.
                foreach (DataColumn column in table.Columns)
                {
                    labels_.Add(column.ColumnName);
                    values_.Add(table.Rows[0].IsNull(column) ? 0 : Convert.ToDouble(table.Rows[0][column]));
                }
                Invalidate();
                return;
            }
            foreach (DataRow row in table.Rows)
            {
                labels_.Add(label < 0 || row.IsNull(label) ? "" : row[label].ToString());
                values_.Add(row.IsNull(value) ? 0 : Convert.ToDouble(row[value]));
            }
            Invalidate();
        }

        /// <summary>
        /// Applies a preset: an XML element whose attributes name the settings (ChartType,
        /// ColorBegin, ColorEnd, AlphaLevel, Legend).
        /// </summary>
        public void LoadPreset(Stream stream, bool propertiesOnly)
        {
            XmlDocument preset = new XmlDocument();
            preset.XmlResolver = null;
            preset.Load(stream);
            XmlElement root = preset.DocumentElement;
            if (root.HasAttribute("ChartType"))
                ChartType = (ChartType)Enum.Parse(typeof(ChartType), root.GetAttribute("ChartType"));
            if (root.HasAttribute("ColorBegin"))
                ColorModel.ColorBegin = ColorTranslator.FromHtml(root.GetAttribute("ColorBegin"));
            if (root.HasAttribute("ColorEnd"))
                ColorModel.ColorEnd = ColorTranslator.FromHtml(root.GetAttribute("ColorEnd"));
            if (root.HasAttribute("AlphaLevel"))
                ColorModel.AlphaLevel = byte.Parse(root.GetAttribute("AlphaLevel"));
            if (root.HasAttribute("Legend"))
                Legend.Visible = bool.Parse(root.GetAttribute("Legend"));
        }

        /// <summary>Draws the chart at its Size and saves it as an image file.</summary>
        public void SaveTo(string fileName, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(Width, Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    Draw(graphics, new RectangleF(0, 0, Width, Height));
                // Through a FileStream, so the runtime's path mapping applies to the name.
                using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    bitmap.Save(stream, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>
        /// Of the axis settings only BackColor is drawn: labels, formats, grid lines and tick marks
        /// are not used, and no tooltips appear, unlike Infragistics, which draws and shows them
        /// from these settings.
        /// </summary>
        private void Draw(Graphics graphics, RectangleF area)
        {
            graphics.Clear(Color.White);
            GraphPane pane = new GraphPane(area, "", "", "");
            pane.IsFontsScaled = false;
            pane.Margin.All = 2;
            pane.Title.IsVisible = false;
            pane.Border.IsVisible = false;
            pane.XAxis.Title.IsVisible = false;
            pane.YAxis.Title.IsVisible = false;
            pane.Chart.Fill = new Fill(Axis.BackColor);
            pane.Legend.IsVisible = Legend.Visible;
            pane.Legend.FontSpec.Size = 8;
            pane.Legend.Position = Legend.Location == LegendLocation.Left ? LegendPos.Left
                : Legend.Location == LegendLocation.Top ? LegendPos.Top
                : Legend.Location == LegendLocation.Bottom ? LegendPos.Bottom : LegendPos.Right;
            Color[] colors = Colors(values_.Count);
            if (ChartType == ChartType.PieChart)
            {
                for (int i = 0; i < values_.Count; i++)
                {
                    PieItem slice = pane.AddPieSlice(values_[i], colors[i], 0, labels_[i]);
                    slice.LabelType = Legend.Visible ? PieLabelType.None : PieLabelType.Name_Percent;
                }
            }
            else if (values_.Count > 0)
            {
                // One bar per row against an axis of the row labels.
                PointPairList points = new PointPairList();
                for (int i = 0; i < values_.Count; i++)
                    points.Add(ChartType == ChartType.BarChart ? new PointPair(values_[i], i + 1) : new PointPair(i + 1, values_[i]));
                BarItem bars = pane.AddBar("", points, colors[0]);
                bars.Bar.Fill = new Fill(colors[0]);
                bars.Label.IsVisible = false;
                Axis labelAxis = ChartType == ChartType.BarChart ? (Axis)pane.YAxis : pane.XAxis;
                pane.BarSettings.Base = ChartType == ChartType.BarChart ? BarBase.Y : BarBase.X;
                labelAxis.Type = AxisType.Text;
                labelAxis.Scale.TextLabels = labels_.ToArray();
                labelAxis.Scale.FontSpec.Size = 8;
                (labelAxis == pane.XAxis ? (Axis)pane.YAxis : pane.XAxis).Scale.FontSpec.Size = 8;
            }
            lastPane_ = pane;
            pane.AxisChange(graphics);
            pane.Draw(graphics);
        }

        /// <summary>
        /// ModelStyle and Scaling are ignored here, so colours always run linearly from ColorBegin
        /// to ColorEnd, while Infragistics picks them by ModelStyle; PureRandom, for one, gives
        /// random colours there.
        /// </summary>
        private Color[] Colors(int count)
        {
            Color[] colors = new Color[Math.Max(1, count)];
            Color begin = ColorModel.ColorBegin;
            Color end = ColorModel.ColorEnd;
            for (int i = 0; i < colors.Length; i++)
            {
                float f = colors.Length == 1 ? 0 : (float)i / (colors.Length - 1);
                colors[i] = Color.FromArgb(ColorModel.AlphaLevel,
                    (int)(begin.R + (end.R - begin.R) * f),
                    (int)(begin.G + (end.G - begin.G) * f),
                    (int)(begin.B + (end.B - begin.B) * f));
            }
            return colors;
        }
    }
}
