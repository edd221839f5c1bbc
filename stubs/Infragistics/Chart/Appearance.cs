// Stand-in for Infragistics UltraChart appearance settings: plain stored settings of the chart stand-in.
using System.Collections.Generic;
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Resources.Appearance
{
    public interface IEffect
    {
    }

    public class GradientEffect : IEffect
    {
    }

    /// <summary>
    /// Empty in this stub, so no pie layout or label setting can be made; Infragistics gives this
    /// class pie settings such as RadiusFactor and OthersCategoryPercent.
    /// </summary>
    public class PieChartAppearance
    {
    }

    public class ChartTextAppearance
    {
        public Font ChartTextFont { get; set; }
        public int Column { get; set; }
        public int Row { get; set; }
        public string ItemFormatString { get; set; }
        public bool Visible { get; set; }
    }

    public class EffectsAppearance
    {
        private readonly List<IEffect> effects_ = new List<IEffect>();

        /// <summary>
        /// Effects added here are never drawn by this stub's chart, unlike Infragistics, which
        /// applies a GradientEffect to the chart's fills.
        /// </summary>
        public List<IEffect> Effects { get { return effects_; } }
    }

    /// <summary>Slice and bar colours run evenly from ColorBegin to ColorEnd, at AlphaLevel.</summary>
    public class ColorAppearance
    {
        public ColorAppearance()
        {
            AlphaLevel = 255;
            ColorBegin = Color.DarkGoldenrod;
            ColorEnd = Color.Navy;
        }

        public byte AlphaLevel { get; set; }
        public Color ColorBegin { get; set; }
        public Color ColorEnd { get; set; }
        public ColorModels ModelStyle { get; set; }
        public ColorScaling Scaling { get; set; }
    }

    public class LegendAppearance
    {
        public LegendAppearance()
        {
            Location = LegendLocation.Right;
            SpanPercentage = 25;
        }

        public LegendLocation Location { get; set; }
        public bool Visible { get; set; }
        /// <summary>
        /// SpanPercentage and MoreIndicatorText are only stored, since the stub's Draw does not
        /// size the legend by them; Infragistics gives the legend that percent of the chart.
        /// </summary>
        public int SpanPercentage { get; set; }
        public string MoreIndicatorText { get; set; }
    }

    public class TitleAppearance
    {
        public Font Font { get; set; }
    }

    public class TooltipsAppearance
    {
        public Color HighlightFillColor { get; set; }
        public Color HighlightOutlineColor { get; set; }
        public object TooltipControl { get; set; }
    }

    public class AxisAppearance
    {
        private readonly AxisItem x_ = new AxisItem();
        private readonly AxisItem x2_ = new AxisItem();
        private readonly AxisItem y_ = new AxisItem();
        private readonly AxisItem y2_ = new AxisItem();
        private readonly AxisItem z_ = new AxisItem();
        private readonly AxisItem z2_ = new AxisItem();

        public AxisAppearance()
        {
            BackColor = Color.White;
        }

        public Color BackColor { get; set; }
        public PaintElement PE { get; set; }
        public AxisItem X { get { return x_; } }
        public AxisItem X2 { get { return x2_; } }
        public AxisItem Y { get { return y_; } }
        public AxisItem Y2 { get { return y2_; } }
        public AxisItem Z { get { return z_; } }
        public AxisItem Z2 { get { return z2_; } }
    }

    public class AxisItem
    {
        private readonly AxisLabels labels_ = new AxisLabels();
        private readonly GridLines major_ = new GridLines();
        private readonly GridLines minor_ = new GridLines();

        public AxisLabels Labels { get { return labels_; } }
        public GridLines MajorGridLines { get { return major_; } }
        public GridLines MinorGridLines { get { return minor_; } }
        public int LineThickness { get; set; }
        public double TickmarkInterval { get; set; }
        public AxisTickStyle TickmarkStyle { get; set; }
        public AxisIntervalType TickmarkIntervalType { get; set; }
        public int Extent { get; set; }
        public bool Visible { get; set; }
    }

    public class AxisLabelsBase
    {
        private readonly LabelLayout layout_ = new LabelLayout();

        public Font Font { get; set; }
        public Color FontColor { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public LabelLayout Layout { get { return layout_; } }
        public TextOrientation Orientation { get; set; }
        public bool Visible { get; set; }
    }

    public class AxisLabels : AxisLabelsBase
    {
        private readonly AxisSeriesLabels seriesLabels_ = new AxisSeriesLabels();

        public string ItemFormatString { get; set; }
        public AxisSeriesLabels SeriesLabels { get { return seriesLabels_; } }
    }

    public class AxisSeriesLabels : AxisLabelsBase
    {
        public string FormatString { get; set; }
    }

    public class LabelLayout
    {
        public AxisLabelLayoutBehaviors Behavior { get; set; }
    }

    public class GridLines
    {
        public byte AlphaLevel { get; set; }
        public Color Color { get; set; }
        public LineDrawStyle DrawStyle { get; set; }
        public bool Visible { get; set; }
    }
}
