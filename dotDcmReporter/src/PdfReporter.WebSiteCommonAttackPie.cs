/*
 * Draws a pie chart of attack category counts for one server, writes it as a bitmap, and leaves
 * that bitmap's path in the imagesDirPath field. A chart control is configured between BeginInit
 * and EndInit. A two-column table is then filled from WebMostCommonAttackList for each entry in
 * mServersSummariesList whose ServerName matches, bound to the chart, and saved into a temp folder
 * derived from mOutputDirectory. Category labels go through FixLegend, and a failure there is
 * logged through Helper.Instance.Log rather than raised. Both lists must be filled before the
 * call, and imagesDirPath is only meaningful after the method returns, since it is overwritten
 * twice inside it.
 */
using System;
using DotDcmDal;
using DotDcmBusinessObjects;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared;
using System.Drawing;
using Infragistics.UltraChart.Resources;
using System.Data.SqlClient;
using System.IO;
using Bravinia.Logger;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        #region Startup Web sites Chart

        /// <summary>
        /// Builds a pie chart of the categories in WebMostCommonAttackList for the server named
        /// Server_Name. It saves the chart as "&lt;Server_Name&gt;_web_attack.bmp" in the temp
        /// folder next to mOutputDirectory. gridHeight sets the chart height, and imagesDirPath
        /// ends up holding the bitmap path.
        /// </summary>
        private void CreateWebSiteCommonAttackPie(string Server_Name, int gridHeight)
        {

            // A new chart control is created on every call and is referenced only by this local
            // variable. No parent is assigned, so the bitmap written by SaveTo at the end is the
            // only thing this method produces from it.
            Infragistics.Win.UltraWinChart.UltraChart mUltraChartPie = new Infragistics.Win.UltraWinChart.UltraChart();

            // This effect object is created before BeginInit but is attached only near the end of
            // the setup block, through the chart's Effects collection.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect7 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            PieChartAppearance splineAreaChartAppearance21 = new PieChartAppearance();
            ChartTextAppearance chartTextAppearance21 = new ChartTextAppearance();
            #region Setup Chart
            // Begin Init
            ((System.ComponentModel.ISupportInitialize)(mUltraChartPie)).BeginInit();
            // 
            // ultraChart1
            // 

            mUltraChartPie.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // 
            // X Axis
            // 

            mUltraChartPie.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            // X and Y are the only visible axes; X2, Y2, Z and Z2 are switched off further down.
            // Every label set and series label set in the setup uses Verdana at 7 points, so a
            // change to the look of one axis has to be repeated in each block.
            mUltraChartPie.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The <ITEM_LABEL> token is a chart placeholder that is replaced by each item's label
            // text. The hidden axes below set an empty item format instead.
            mUltraChartPie.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            mUltraChartPie.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            // All label sets in this method use the VerticalTopFaceLeft orientation, the Auto
            // layout behaviour and centred vertical alignment.
            mUltraChartPie.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            // An empty series label format is set on X, X2, Y and Y2, while Z and Z2 leave that
            // property untouched.
            mUltraChartPie.Axis.X.Labels.SeriesLabels.FormatString = "";
            mUltraChartPie.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.X.LineThickness = 1;
            // An alpha of 255 draws the major grid lines fully opaque, unlike the slices, which
            // use 150. Every axis block follows the same pattern: Gainsboro major lines turned on
            // and LightGray minor lines turned off.
            mUltraChartPie.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.X.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.X.MinorGridLines.Visible = false;
            mUltraChartPie.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            mUltraChartPie.Axis.X.Visible = true;

            // 
            // X Axis 2
            //

            mUltraChartPie.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            // The secondary axes X2, Y2 and Z2 use Gray for their label text, while the primary
            // axes X, Y and Z use DimGray.
            mUltraChartPie.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.X2.Labels.ItemFormatString = "";
            mUltraChartPie.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.FormatString = "";
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // X2 hides its labels here and hides the whole axis with Visible at the end of the
            // block. Y2, Z and Z2 do the same, whereas X and Y never set Labels.Visible at all.
            mUltraChartPie.Axis.X2.Labels.Visible = false;
            mUltraChartPie.Axis.X2.LineThickness = 1;
            mUltraChartPie.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.X2.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.X2.MinorGridLines.Visible = false;
            mUltraChartPie.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            mUltraChartPie.Axis.X2.Visible = false;
            // 
            // Y Axis
            // 

            mUltraChartPie.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The "00.##" format forces at least two integer digits and at most two decimals: 7
            // shows as "07" and 12.345 as "12.35".
            mUltraChartPie.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            mUltraChartPie.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.FormatString = "";
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Y.LineThickness = 1;
            mUltraChartPie.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Y.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Y.MinorGridLines.Visible = false;
            // Only Y and Y2 set a TickmarkInterval, both to 10. X, Z and the remaining secondary
            // axes keep the control's default.
            mUltraChartPie.Axis.Y.TickmarkInterval = 10;
            mUltraChartPie.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // Y is the last axis left visible. Every axis block after this one ends with Visible
            // set to false.
            mUltraChartPie.Axis.Y.Visible = true;
            // 
            // Y Axis 2
            //

            mUltraChartPie.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Y2.Labels.ItemFormatString = "";
            mUltraChartPie.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Y2.Labels.Visible = false;
            mUltraChartPie.Axis.Y2.LineThickness = 1;
            mUltraChartPie.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Y2.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Y2.MinorGridLines.Visible = false;
            mUltraChartPie.Axis.Y2.TickmarkInterval = 10;
            mUltraChartPie.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // Y2 copies the Y settings, including the interval of 10, but is hidden, so none of
            // these values show in the saved image.
            mUltraChartPie.Axis.Y2.Visible = false;
            // 
            // Z Axis
            // 

            mUltraChartPie.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            // Z uses the primary DimGray label colour but is hidden like X2 and Y2, and it sets no
            // series label format string.
            mUltraChartPie.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Z.Labels.ItemFormatString = "";
            mUltraChartPie.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Z.Labels.Visible = false;
            mUltraChartPie.Axis.Z.LineThickness = 1;
            mUltraChartPie.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Z.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Z.MinorGridLines.Visible = false;
            mUltraChartPie.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            mUltraChartPie.Axis.Z.Visible = false;
            // 
            // Z Axis 2
            //

            mUltraChartPie.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            // Z2 closes the axis setup with the same hidden configuration as Z, only with the
            // secondary Gray label colour.
            mUltraChartPie.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Z2.Labels.ItemFormatString = "";
            mUltraChartPie.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalTopFaceLeft;
            mUltraChartPie.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            mUltraChartPie.Axis.Z2.Labels.Visible = false;
            mUltraChartPie.Axis.Z2.LineThickness = 1;
            mUltraChartPie.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            mUltraChartPie.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Z2.MajorGridLines.Visible = true;
            mUltraChartPie.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            mUltraChartPie.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            mUltraChartPie.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            mUltraChartPie.Axis.Z2.MinorGridLines.Visible = false;
            mUltraChartPie.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            mUltraChartPie.Axis.Z2.Visible = false;
            // No background image is assigned in this method, so this centering setting has
            // nothing to place.
            mUltraChartPie.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Slices are drawn at alpha 150 out of 255, which is about 59 percent opaque.
            mUltraChartPie.ColorModel.AlphaLevel = ((byte)(150));
            mUltraChartPie.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            mUltraChartPie.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // CustomLinear takes the slice colours from the range between ColorBegin (Pink) and
            // ColorEnd (DarkRed).
            mUltraChartPie.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            // gradientEffect7 keeps the default settings it was created with at the top of the
            // method.
            mUltraChartPie.Effects.Effects.Add(gradientEffect7);
            // The legend sits to the right of the pie. Its share of the width is set by
            // SpanPercentage at the end of the setup block.
            mUltraChartPie.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            mUltraChartPie.Legend.Visible = true;
            // Location, Name and TabIndex only position and identify the control inside a parent
            // form, and no parent is assigned in this method.
            mUltraChartPie.Location = new System.Drawing.Point(230, 80);
            mUltraChartPie.Name = "ultraChart1";
            mUltraChartPie.Size = new System.Drawing.Size(290, 142);
            mUltraChartPie.TabIndex = 0;
            // A font is set for the top title, but no title text is assigned in this method.
            mUltraChartPie.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            // Tooltip highlight colours only apply while a pointer hovers over a displayed
            // control, so they do not affect the saved bitmap.
            mUltraChartPie.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            mUltraChartPie.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            mUltraChartPie.Tooltips.TooltipControl = null;
            // The legend takes 45 percent of the chart width. At 367 pixels that is about 165,
            // which leaves roughly 202 for the pie.
            mUltraChartPie.Legend.SpanPercentage = 45;
            #endregion         
            // This is declared outside the loops so that a failed FixLegend falls back to the last
            // label that was set.
            string currCategory = "";

            // The table is local and new on every call, so rows gathered for one server never
            // reach the chart of another. Its columns are typed, so each value is converted when
            // its row is added.
            System.Data.DataTable dt = new System.Data.DataTable();

            // Each category gets one row: its label text, then its attack count.
            dt.Columns.Add("Site_Name", typeof(String));
            // Slice sizes come from this column as shares of the column total. Counts of 30, 10
            // and 60 give 30, 10 and 60 percent of the pie, which is 108, 36 and 216 degrees.
            dt.Columns.Add("Attack_Count", typeof(System.Int32));

            // mServersSummariesList must be filled before the call. If it is null, the foreach
            // throws a NullReferenceException before any row is added or any file is written.
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {

                // Rows are added once for each summary whose ServerName equals Server_Name,
                // compared ordinally and case-sensitively. The inner list does not depend on
                // serverSummary, so two matching summaries add every category twice, and no match
                // leaves the table empty.
                if (serverSummary.ServerName == Server_Name)
                {
                    // Rows follow the order of WebMostCommonAttackList, and that order sets the
                    // order of the slices and the legend entries. A category listed twice, or two
                    // names that FixLegend turns into the same text, produce separate slices with
                    // the same label. If this list is null, the exception is raised only when some
                    // summary matches Server_Name.
                    foreach (AttacksL attackClass in WebMostCommonAttackList)
                    {
                        //add the catagory name!!
                        try
                        {
                            // If FixLegend throws, currCategory keeps the label from the previous
                            // row, or "" for the first row, and the row is still added below, so
                            // that category's count is drawn under the previous label.
                            currCategory = FixLegend(attackClass.CategoryName);
                        }
                        catch (Exception ex)
                        {
                            // The raw category name is logged so the value FixLegend failed on can
                            // be traced. The exception is not rethrown, so one bad name does not
                            // stop the chart.
                            Helper.Instance.Log.Report(LogSeverity.Error, String.Format("FixLegend function, the value(AttackCategory): {0}", attackClass.CategoryName), ex);

                        }
                        // Adding the row converts Amount to the Int32 column. A value that cannot
                        // convert throws here, outside the try block, and ends the method before
                        // anything is saved.
                        dt.Rows.Add(currCategory, attackClass.Amount);
                    }
                }
            }


            ((System.ComponentModel.ISupportInitialize)(mUltraChartPie)).EndInit();
            // If no summary matched, this table has its columns but no rows. It is still bound and
            // saved below, so a bitmap file is written even though the pie has no slices.
            mUltraChartPie.DataSource = dt;
            // This replaces the 290 x 142 size from the setup. The width is fixed at 367 pixels
            // and the caller's gridHeight sets the height.
            mUltraChartPie.Size = new System.Drawing.Size(367, gridHeight);

            // DataBind runs after DataSource and Size are set and before SaveTo, so the exported
            // image is drawn from these rows at this size.
            mUltraChartPie.DataBind();

            // Set temporary path for images in .NET application.
            string path = System.IO.Path.GetFullPath(string.Format(@"{0}\..\temp", mOutputDirectory));
            // path is a folder named temp beside the output folder, not inside it. For
            // mOutputDirectory C:\Reports\Out, GetFullPath resolves the .. and yields
            // C:\Reports\temp. The separators are written as backslashes, in the Windows path
            // form.
            if (!System.IO.Directory.Exists(path))
            {
                // CreateDirectory also creates any missing parent folders, so the save below does
                // not depend on the parent of mOutputDirectory already existing.
                System.IO.Directory.CreateDirectory(path);
            }
            // imagesDirPath is reset to the folder on every call, so a second call builds its file
            // name from the folder rather than from the previous call's bitmap path.
            imagesDirPath = path;
            // The bitmap name is built from Server_Name alone. For web01 in the example above the
            // file is C:\Reports\temp\web01_web_attack.bmp, so a repeat call for the same server
            // targets the same file. Names that differ only in letter case, such as Web01 and
            // web01, are distinct to the case-sensitive server match but map to one file on a
            // case-insensitive Windows file system.
            if (!System.IO.Directory.Exists(imagesDirPath))
            {
                System.IO.Directory.CreateDirectory(imagesDirPath);
            }

            // Export chart. Save as temporary file name.
            mUltraChartPie.SaveTo(string.Format(@"{0}\{1}_web_attack.bmp", imagesDirPath, Server_Name), System.Drawing.Imaging.ImageFormat.Bmp);
            // From here on imagesDirPath holds the full path of the saved bitmap, not the folder,
            // and later code that reads it gets the file.
            imagesDirPath = String.Format(@"{0}\{1}_web_attack.bmp", imagesDirPath, Server_Name);
        }
        #endregion

    }
}
