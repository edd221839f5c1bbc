// Stand-in for Infragistics UltraChart style enumerations: the values the reports set.
namespace Infragistics.UltraChart.Shared.Styles
{
    /// <summary>
    /// Only three types here; Infragistics also has LineChart, AreaChart and others.
    /// </summary>
    public enum ChartType
    {
        ColumnChart,
        BarChart,
        PieChart
    }

    public enum ColorModels
    {
        CustomLinear,
        CustomRandom,
        CustomSkin,
        CustomFill,
        LinearGradient,
        LinearRange50,
        PureRandom
    }

    public enum LegendLocation
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum AxisLabelLayoutBehaviors
    {
        Auto
    }

    public enum TextOrientation
    {
        Horizontal,
        VerticalLeftFacing,
        VerticalRightFacing,
        VerticalTopFaceLeft
    }

    public enum LineDrawStyle
    {
        Solid,
        Dot
    }

    public enum AxisTickStyle
    {
        Smart
    }
}
