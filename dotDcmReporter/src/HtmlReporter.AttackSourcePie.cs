/*
 * Draws a pie chart of attack counts per attacking address and saves it as a bitmap for the
 * report. CreateByAttackSourceImg builds a standalone UltraChart in code and never places it on a
 * form, so it is only used to render an image. It fills a two-column DataTable from the shared
 * MostAttackedSource collection, binds it to the chart, and writes ByAttackSource.bmp into a temp
 * folder that sits beside mOutputDirectory. On return, the imagesDirPath field holds the full path
 * of that bitmap file rather than the folder, so code that embeds the image should read the field
 * after this method runs.
 */
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Bravinia.Logger;
using DotDcmBusinessObjects;
using DotDcmDal;
using DotDcmLib;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Graphics;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using Image=System.Drawing.Image;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        #region mechanisms to create temp images using Infragistics.Win.UltraWinChart.UltraChart

        /// <summary>
        /// Renders the attack-source pie chart to disk. It reads MostAttackedSource and
        /// mOutputDirectory, so both must be set before the call. Each call builds a new chart and
        /// writes to the same file name, then leaves imagesDirPath pointing at that file.
        /// </summary>
        private void CreateByAttackSourceImg()
        {
            #region chartSetting
            // A fresh control is created on every call. BeginInit and EndInit wrap the property
            // setup so the chart can apply the settings as one batch.
            UltraChart ultraChart1 = new UltraChart();
            // The gradient effect is attached to the chart later through Effects.Add, which gives
            // the slices a gradient shading in the saved image.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.PieChartAppearance pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();
            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).BeginInit();
            // ultraChart1
            ultraChart1.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // The axis background is RGB 255, 248, 220 at full alpha. Each byte is cast to int to
            // match the FromArgb overload that takes four ints.
            ultraChart1.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            ultraChart1.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The <ITEM_LABEL> token is filled in per item with its label, which here is the
            // Attack_Name text of each row.
            ultraChart1.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ultraChart1.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            // An empty format string leaves the X-axis series labels with no text.
            ultraChart1.Axis.X.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.LineThickness = 1;
            ultraChart1.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.X.MajorGridLines.Visible = true;
            ultraChart1.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.X.MinorGridLines.Visible = false;
            ultraChart1.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.X.Visible = true;
            ultraChart1.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.ItemFormatString = "";
            ultraChart1.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // The secondary X axis and its labels are hidden, as are Y2, Z and Z2 below. Only X
            // and Y are set visible.
            ultraChart1.Axis.X2.Labels.Visible = false;
            ultraChart1.Axis.X2.LineThickness = 1;
            ultraChart1.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.X2.MajorGridLines.Visible = true;
            ultraChart1.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.X2.MinorGridLines.Visible = false;
            ultraChart1.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.X2.Visible = false;
            ultraChart1.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The Y labels show each data value with the .NET custom format 00.##. For example, 5
            // shows as 05, 12.345 shows as 12.35, and 120 shows as 120.
            ultraChart1.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ultraChart1.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.LineThickness = 1;
            ultraChart1.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Y.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Y.MinorGridLines.Visible = false;
            // Y-axis tick marks are set at an interval of 10 units, combined with the Smart tick
            // style on the next line.
            ultraChart1.Axis.Y.TickmarkInterval = 10;
            ultraChart1.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Y.Visible = true;
            ultraChart1.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.Visible = false;
            ultraChart1.Axis.Y2.LineThickness = 1;
            ultraChart1.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Y2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Y2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Y2.TickmarkInterval = 10;
            ultraChart1.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Y2.Visible = false;
            ultraChart1.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.Visible = false;
            ultraChart1.Axis.Z.LineThickness = 1;
            ultraChart1.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Z.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Z.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Z.Visible = false;
            ultraChart1.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalRightFacing;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.Visible = false;
            ultraChart1.Axis.Z2.LineThickness = 1;
            ultraChart1.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Z2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ultraChart1.Axis.Z2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Z2.Visible = false;
            ultraChart1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Slice fills use an alpha of 150 out of 255, so they are about 59 percent opaque over
            // the background.
            ultraChart1.ColorModel.AlphaLevel = ((byte)(150));
            ultraChart1.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            ultraChart1.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // CustomLinear makes the slice colours step between ColorBegin (Pink) and ColorEnd
            // (DarkRed) set just above, rather than using a built-in palette.
            ultraChart1.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            ultraChart1.Effects.Effects.Add(gradientEffect1);
            // The legend goes on the right edge. It lists the slice labels, which are the strings
            // produced by FixLegend.
            ultraChart1.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            ultraChart1.Legend.Visible = true;
            // Location, Name and TabIndex are the usual control properties. The chart is never
            // added to a parent control, so they do not affect the saved image.
            ultraChart1.Location = new System.Drawing.Point(230, 80);
            ultraChart1.Name = "ultraChart1";
            // This starting size is replaced by 530 by 150 before binding, so the image is always
            // rendered at the later size.
            ultraChart1.Size = new System.Drawing.Size(290, 142);
            ultraChart1.TabIndex = 0;
            ultraChart1.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ultraChart1.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ultraChart1.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            ultraChart1.Tooltips.TooltipControl = null;
            // The legend takes 35 percent of the chart width. At the final width of 530 pixels,
            // that is about 185 pixels, leaving roughly 345 for the pie.
            ultraChart1.Legend.SpanPercentage = 35;

            #endregion
            
            // Holds the legend label for the current row. It is overwritten on each iteration.
            string ip = "";
            // The table is the chart's only data source. Column order matters: the string column
            // gives each slice its label and the integer column gives its size.
            DataTable dt = new DataTable();
            dt.Columns.Add("Attack_Name", typeof(string));
            // Amount is stored in an int column. DataTable converts the value on Rows.Add and
            // throws if it cannot be converted to int.
            dt.Columns.Add("Attack_Count", typeof(int));
            // Each entry becomes one row and therefore one slice, in the collection's enumeration
            // order. An empty collection leaves the table with no rows. Two entries with the same
            // address produce two separate slices, not one merged slice.
            foreach (SourceAttackL attack in MostAttackedSource)
            {
                // The label comes from AttackerIp after it passes through FixLegend, so the legend
                // shows FixLegend's result rather than the raw address.
                ip = FixLegend(attack.AttackerIp);
                dt.Rows.Add(new object[] {ip, attack.Amount});
            }
            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).EndInit();
            // Assigning DataSource alone does not load the rows; the DataBind call below does
            // that, after the final size is set.
            ultraChart1.DataSource = dt;
            // This replaces the designer-style size of 290 by 142. It is set before DataBind and
            // SaveTo, so the layout and the written bitmap use 530 by 150.
            ultraChart1.Size = new Size(530, 150);
            ultraChart1.DataBind();

            // Builds the temp folder as a sibling of the output directory and resolves the ".."
            // segment with GetFullPath. For example, an output directory of C:\Reports\out gives
            // C:\Reports\temp. A relative mOutputDirectory is resolved against the process's
            // current directory.
            string imagesDirPath = Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));
            // Directory.CreateDirectory also creates any missing parent folders. The Exists check
            // only avoids the call when the folder is already there.
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }
            // For now the field holds the folder path, because the SaveTo target below is built
            // from it. It is changed to the file path right after saving.
            this.imagesDirPath = imagesDirPath;
            if (!Directory.Exists(this.imagesDirPath))
            {
                Directory.CreateDirectory(this.imagesDirPath);
            }
            // Writes the chart as a Windows bitmap with the fixed name ByAttackSource.bmp. Every
            // call targets the same file in the temp folder.
            ultraChart1.SaveTo(string.Format("{0}\\ByAttackSource.bmp", this.imagesDirPath), ImageFormat.Bmp);
            // After this line the field names the image file, for example
            // C:\Reports\temp\ByAttackSource.bmp, which is the value code reading the chart image
            // uses.
            this.imagesDirPath = string.Format("{0}\\ByAttackSource.bmp", this.imagesDirPath);
        }
        #endregion
    }
}
