/*
 * Renders a pie chart of web attack counts for one server and writes it as a bitmap into a temp
 * folder beside the report output directory. The single private method of this part of the partial
 * HtmlReporter builds an Infragistics UltraChart in code and styles it. It fills a two-column
 * DataTable from the shared WebMostCommonAttackList once the named server is found in
 * mServersSummariesList, then binds the table and saves the image. It reads mOutputDirectory,
 * mServersSummariesList and WebMostCommonAttackList, and leaves imagesDirPath holding the full
 * path of the written file, so any code that embeds that image must run after this call.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using Bravinia.Logger;

using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;

using DotDcmBusinessObjects;
using DotDcmLib;

using DotDcmDal;



namespace dotDcmReporter
{
    /// <summary>
    /// HtmlReporter
    /// </summary>
    public partial class HtmlReporter
    {
        /// <summary>
        /// CreateWebSiteCommonAttackPie
        /// </summary>
        /// <param name="Server_Name"></param>
        private void CreateWebSiteCommonAttackPie(string Server_Name)
        {

            // The chart is built in memory and never placed on a form; it exists only long enough
            // to be configured, bound and rendered to a file.
            UltraChart chartUlt = new UltraChart();
            // This gradient only takes effect once it is added to the chart's effects collection
            // further down.
            GradientEffect gradEffect = new GradientEffect();
            PieChartAppearance pAppearance = new PieChartAppearance();
            ChartTextAppearance noDataAppearance = new ChartTextAppearance();
            ((System.ComponentModel.ISupportInitialize)(chartUlt)).BeginInit();
            // ultraChart1
            chartUlt.ChartType = ChartType.PieChart;
            //
            // UltraChart Axis
            //
            chartUlt.Axis.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(248)), ((System.Byte)(220)));
            // The axis block sets fonts, alignment, tick style and dotted grid lines for all six
            // axes X, X2, Y, Y2, Z and Z2. Only X and Y end up with Visible set to true; the X2,
            // Y2, Z and Z2 axes are switched off by their own Visible flags.
            chartUlt.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // "<ITEM_LABEL>" is an UltraChart token that is replaced by each item's label text
            // when the chart renders.
            chartUlt.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            chartUlt.Axis.X.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.X.Labels.SeriesLabels.FormatString = "";
            chartUlt.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.X.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.X.LineThickness = 1;
            chartUlt.Axis.X.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.X.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.X.MajorGridLines.Visible = true;
            chartUlt.Axis.X.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.X.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.X.MinorGridLines.Visible = false;
            chartUlt.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.X.Visible = true;
            chartUlt.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.X2.Labels.ItemFormatString = "";
            chartUlt.Axis.X2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.X2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.X2.Labels.SeriesLabels.FormatString = "";
            chartUlt.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.X2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.X2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.X2.Labels.Visible = false;
            chartUlt.Axis.X2.LineThickness = 1;
            chartUlt.Axis.X2.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.X2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.X2.MajorGridLines.Visible = true;
            chartUlt.Axis.X2.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.X2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.X2.MinorGridLines.Visible = false;
            chartUlt.Axis.X2.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.X2.Visible = false;
            chartUlt.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The "00.##" pattern gives at least two integer digits and at most two decimals, so
            // 7.5 shows as "07.5" and 12.346 as "12.35".
            chartUlt.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            chartUlt.Axis.Y.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Y.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.Y.Labels.SeriesLabels.FormatString = "";
            chartUlt.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Y.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Y.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Y.LineThickness = 1;
            chartUlt.Axis.Y.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.Y.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Y.MajorGridLines.Visible = true;
            chartUlt.Axis.Y.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.Y.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Y.MinorGridLines.Visible = false;
            chartUlt.Axis.Y.TickmarkInterval = 10D;
            chartUlt.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.Y.Visible = true;
            chartUlt.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Y2.Labels.ItemFormatString = "";
            chartUlt.Axis.Y2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Y2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            chartUlt.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Y2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Y2.Labels.Visible = false;
            chartUlt.Axis.Y2.LineThickness = 1;
            chartUlt.Axis.Y2.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.Y2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Y2.MajorGridLines.Visible = true;
            chartUlt.Axis.Y2.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.Y2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Y2.MinorGridLines.Visible = false;
            chartUlt.Axis.Y2.TickmarkInterval = 10D;
            chartUlt.Axis.Y2.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.Y2.Visible = false;
            chartUlt.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Z.Labels.ItemFormatString = "";
            chartUlt.Axis.Z.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Z.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chartUlt.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Z.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Z.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Z.Labels.Visible = false;
            chartUlt.Axis.Z.LineThickness = 1;
            chartUlt.Axis.Z.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.Z.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Z.MajorGridLines.Visible = true;
            chartUlt.Axis.Z.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.Z.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Z.MinorGridLines.Visible = false;
            chartUlt.Axis.Z.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.Z.Visible = false;
            chartUlt.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Z2.Labels.ItemFormatString = "";
            chartUlt.Axis.Z2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Z2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chartUlt.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chartUlt.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            chartUlt.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chartUlt.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chartUlt.Axis.Z2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chartUlt.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chartUlt.Axis.Z2.Labels.Visible = false;
            chartUlt.Axis.Z2.LineThickness = 1;
            chartUlt.Axis.Z2.MajorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chartUlt.Axis.Z2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Z2.MajorGridLines.Visible = true;
            chartUlt.Axis.Z2.MinorGridLines.AlphaLevel = ((System.Byte)(255));
            chartUlt.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chartUlt.Axis.Z2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chartUlt.Axis.Z2.MinorGridLines.Visible = false;
            chartUlt.Axis.Z2.TickmarkStyle = AxisTickStyle.Smart;
            chartUlt.Axis.Z2.Visible = false;
            chartUlt.BackgroundImageLayout = ImageLayout.Center;
            // An alpha of 150 out of 255 draws the fills at roughly 59 percent opacity.
            chartUlt.ColorModel.AlphaLevel = ((byte)(150));
            chartUlt.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            chartUlt.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // The color model uses the custom fill style together with the Pink begin and DarkRed
            // end colors set just above.
            chartUlt.ColorModel.ModelStyle = ColorModels.CustomFill;
            // The gradient object created at the top of the method is attached here; until this
            // point it had no effect on the chart.
            chartUlt.Effects.Effects.Add((IEffect)gradEffect);
            // The legend sits to the left of the pie; its share of the chart's space is set by
            // SpanPercentage below.
            chartUlt.Legend.Location = LegendLocation.Left;
            chartUlt.Legend.Visible = true;
            // Location, Name and TabIndex are control-hosting properties, and this method never
            // hosts the chart on a form.
            chartUlt.Location = new Point(230, 80);
            chartUlt.Name = "ultraChart1";
            // This size is overwritten before binding, so the saved image uses 530 by 150, not 290
            // by 142.
            chartUlt.Size = new Size(290, 142);
            chartUlt.TabIndex = 0;
            chartUlt.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            chartUlt.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            chartUlt.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            chartUlt.Tooltips.TooltipControl = null;
            // The legend takes about 35 percent of the chart, which is roughly 185 pixels once the
            // width becomes 530.
            chartUlt.Legend.SpanPercentage = 35;
            // Holds the legend text for the row currently being added.
            string x = "";
            // The table has a text label column and an integer count column; it is bound to the
            // chart as its data source.
            System.Data.DataTable dtTable = new System.Data.DataTable();
            dtTable.Columns.Add("Site_Name", typeof(string));
            dtTable.Columns.Add("Attack_Count", typeof(int));
            // The outer loop only tests whether Server_Name is present, using case-sensitive
            // string equality. If no summary matches, the table stays empty and an image is still
            // saved. If two summaries share the name, the attack list is appended twice.
            foreach (ServerAttacksDetailedSummary serAtt in mServersSummariesList)
            {
                if (serAtt.ServerName == Server_Name)
                {
                    // The rows come from the shared WebMostCommonAttackList, not from serAtt, so
                    // every matching server receives the same set of rows.
                    foreach (AttacksL attL in WebMostCommonAttackList)
                    {
                        // The category name goes through FixLegend before it becomes the row's
                        // label.
                        x = FixLegend(attL.CategoryName);
                        // Rows are added in list order, which is the order the slices and legend
                        // entries follow.
                        dtTable.Rows.Add(new object[] { x,attL.Amount});
                    }

                }
            }
            ((System.ComponentModel.ISupportInitialize)(chartUlt)).EndInit();
            // The data source is assigned only after EndInit, so the batched property changes
            // above are applied before the data is bound.
            chartUlt.DataSource = dtTable;
     
            // This final size is the one the bitmap is rendered at.
            chartUlt.Size = new System.Drawing.Size(530, 150);
            // DataBind pulls the table's rows into the chart; without it, SaveTo would render no
            // data.
            chartUlt.DataBind();
            // GetFullPath collapses the "..", so a sibling folder named temp is used. For example,
            // "C:\Reports\Out" becomes "C:\Reports\temp". A relative mOutputDirectory is resolved
            // against the process's current directory.
            String tempPath = Path.GetFullPath(String.Format(@"{0}\..\temp", mOutputDirectory));
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(tempPath))
            {
                Directory.CreateDirectory(tempPath);
            }
            // The shared imagesDirPath is rebuilt from mOutputDirectory on every call. Because of
            // this, the file path stored in it at the end of an earlier call does not carry over
            // into the next one.
            imagesDirPath = tempPath;

            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }
            // Server_Name is used unchanged in the file name, so "web01" yields
            // "C:\Reports\temp\web01_web_attack.bmp" in the example above. A name containing
            // characters that are not allowed in file names makes this save throw.
            chartUlt.SaveTo(String.Format(@"{0}\{1}_web_attack.bmp", imagesDirPath, Server_Name), ImageFormat.Bmp);
            // From here on, imagesDirPath holds the bitmap's full file path rather than a folder,
            // and that file path is what later readers of the field get.
            imagesDirPath = String.Format(@"{0}\{1}_web_attack.bmp", imagesDirPath, Server_Name);

        }

    }
}
