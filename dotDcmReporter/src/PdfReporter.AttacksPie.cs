/*
 * Renders the server's most common attacks as a pie chart bitmap on disk for the PDF report.
 * CreateAttackImg builds an Infragistics chart entirely in code, without placing it on a form,
 * styles it, and fills a two-column DataTable from ServerMostCommonAttackList, passing each legend
 * name through FixLegend. It then binds the table and saves the chart as AttacksPie.bmp in a temp
 * folder beside mOutputDirectory. It reads mOutputDirectory and ServerMostCommonAttackList and
 * leaves the saved image's full path in imagesDirPath, so those fields must be set before the call
 * and imagesDirPath names a file, not a folder, once it returns. Errors from FixLegend are logged
 * and passed over; errors from creating the folder or saving the image reach the caller.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using Bravinia.Logger;

using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Graphics;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

using DotDcmDal;
using DotDcmLib;
using DotDcmBusinessObjects;

namespace dotDcmReporter
{
    /// <summary>
    /// The Pdf reporting class, wraps the Infragistics PDF generation library with appropriate methods to report
    /// all of the DotDCM system's status to the desired PDF.
    /// </summary>
    public partial class PdfReporter
    {
        #region Create porta-attack amount pie image
        /// <summary>
        /// Create porta-attack amount pie
        /// </summary>
        /// <param name="gridHeight"></param>
        private void CreateAttackImg(int gridHeight)
        {
            // The chart is never added to a form or other parent, so it is configured and rendered
            // off-screen, and its only output is the image file written at the end.
            UltraChart cUltraChart1 = new UltraChart();
            // The gradient effect is created with default settings and only acts on the chart once
            // it is added to the Effects collection further down.
            GradientEffect cGradientEffect1 = new GradientEffect();
            PieChartAppearance cPieChartAppearance1 = new PieChartAppearance();
            ChartTextAppearance cChartTextAppearance1 = new ChartTextAppearance();

            ((System.ComponentModel.ISupportInitialize)(cUltraChart1)).BeginInit();
            // Pie chart: each row of the bound table becomes one slice sized by its share of the
            // total, so counts of 30, 10 and 10 give slices of 60, 20 and 20 percent.
            cUltraChart1.ChartType = ChartType.PieChart;

            // Background for the axis area, an opaque color given as red 255, green 248, blue 220;
            // the nested casts only turn byte literals into the int arguments FromArgb expects.
            cUltraChart1.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))),
                                                                        ((int)(((byte)(248)))),
                                                                        ((int)(((byte)(220)))));

            // The X, X2, Y, Y2, Z and Z2 blocks below follow one pattern: 7-point Verdana labels,
            // dotted Gainsboro major grid lines shown, light gray minor grid lines hidden, and an
            // alpha level of 255, which draws the lines fully opaque. Only X and Y are made
            // visible.
            cUltraChart1.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The ITEM_LABEL token prints each item's own label text on the X axis.
            cUltraChart1.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            cUltraChart1.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.X.Labels.SeriesLabels.FormatString = "";
            cUltraChart1.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.X.LineThickness = 1;
            cUltraChart1.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.X.MajorGridLines.Visible = true;
            cUltraChart1.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.X.MinorGridLines.Visible = false;
            cUltraChart1.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.X.Visible = true;
            // X2 uses gray rather than dim gray labels, and both its labels and the axis itself
            // are hidden, so these settings only show if the axis is switched on.
            cUltraChart1.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.X2.Labels.ItemFormatString = "";
            cUltraChart1.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.X2.Labels.SeriesLabels.FormatString = "";
            cUltraChart1.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.X2.Labels.Visible = false;
            cUltraChart1.Axis.X2.LineThickness = 1;
            cUltraChart1.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.X2.MajorGridLines.Visible = true;
            cUltraChart1.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.X2.MinorGridLines.Visible = false;
            cUltraChart1.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.X2.Visible = false;
            cUltraChart1.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Formats each value with at least two integer digits and up to two decimals, so 7
            // prints as 07 and 3.5 as 03.5.
            cUltraChart1.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            cUltraChart1.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.Y.Labels.SeriesLabels.FormatString = "";
            cUltraChart1.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Y.LineThickness = 1;
            cUltraChart1.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Y.MajorGridLines.Visible = true;
            cUltraChart1.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Y.MinorGridLines.Visible = false;
            // Requests ticks every 10 data units on the Y axis; Y2 gets the same interval below
            // but stays hidden.
            cUltraChart1.Axis.Y.TickmarkInterval = 10;
            cUltraChart1.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.Y.Visible = true;
            cUltraChart1.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Y2.Labels.ItemFormatString = "";
            cUltraChart1.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Y2.Labels.Visible = false;
            cUltraChart1.Axis.Y2.LineThickness = 1;
            cUltraChart1.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Y2.MajorGridLines.Visible = true;
            cUltraChart1.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Y2.MinorGridLines.Visible = false;
            cUltraChart1.Axis.Y2.TickmarkInterval = 10;
            cUltraChart1.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.Y2.Visible = false;
            // Z and Z2 are styled like the other axes but hidden along with their labels.
            cUltraChart1.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Z.Labels.ItemFormatString = "";
            cUltraChart1.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            cUltraChart1.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Z.Labels.Visible = false;
            cUltraChart1.Axis.Z.LineThickness = 1;
            cUltraChart1.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Z.MajorGridLines.Visible = true;
            cUltraChart1.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Z.MinorGridLines.Visible = false;
            cUltraChart1.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.Z.Visible = false;
            cUltraChart1.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Z2.Labels.ItemFormatString = "";
            cUltraChart1.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            cUltraChart1.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            cUltraChart1.Axis.Z2.Labels.Visible = false;
            cUltraChart1.Axis.Z2.LineThickness = 1;
            cUltraChart1.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            cUltraChart1.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Z2.MajorGridLines.Visible = true;
            cUltraChart1.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            cUltraChart1.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            cUltraChart1.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            cUltraChart1.Axis.Z2.MinorGridLines.Visible = false;
            cUltraChart1.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            cUltraChart1.Axis.Z2.Visible = false;
            cUltraChart1.BackgroundImageLayout = ImageLayout.Center;
            // Slice colors come from a custom skin shading from pink to dark red; an alpha level
            // of 150 out of 255 makes each fill partly transparent.
            cUltraChart1.ColorModel.AlphaLevel = ((byte)(150));
            cUltraChart1.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            cUltraChart1.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            cUltraChart1.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomSkin;
            cUltraChart1.Effects.Effects.Add(cGradientEffect1);
            // The legend sits to the right of the pie, and its entries are drawn from the names
            // produced by FixLegend below.
            cUltraChart1.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            cUltraChart1.Legend.Visible = true;
            // Location has no parent to place the chart in, and the 290 by 142 size is replaced
            // before binding, so neither shapes the saved image.
            cUltraChart1.Location = new System.Drawing.Point(230, 80);
            cUltraChart1.Name = "ultraChart1";
            cUltraChart1.Size = new System.Drawing.Size(290, 142);
            cUltraChart1.TabIndex = 0;
            cUltraChart1.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            // Tooltip colors and the null tooltip control only concern interactive display, not
            // the bitmap written to disk.
            cUltraChart1.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            cUltraChart1.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            cUltraChart1.Tooltips.TooltipControl = null;
            // The legend takes 45 percent of the chart width; at the final width of 367 pixels
            // that is about 165 pixels, leaving roughly 202 for the pie.
            cUltraChart1.Legend.SpanPercentage = 45;
            // Holds the legend text for the current row. It is declared outside the loop, so when
            // FixLegend throws, the row reuses the previous attack's name, or an empty string for
            // the first attack.
            string categoryName = "";

            // One row per attack: a text column for the slice name and an integer column for the
            // count that sizes the slice. Rows are never merged, so two attacks whose names
            // FixLegend maps to the same text become two slices with the same label.
            DataTable attackAmounttbl = new DataTable();
            attackAmounttbl.Columns.Add("Attack_Name", typeof(String));
            attackAmounttbl.Columns.Add("Attack_Count", typeof(int));
            // Iterates in list order, which fixes the order of the rows and so of the slices and
            // legend entries; an empty list leaves the table with no rows.
            foreach (AttacksL att in ServerMostCommonAttackList)
            {
                try
                {
                    // FixLegend turns the raw category name into legend text; the call is wrapped
                    // per attack so that one bad name does not abort the whole chart.
                    categoryName = FixLegend(att.CategoryName);
                }
                catch (Exception ex)
                {
                    // The log entry records the raw category name that FixLegend failed on, then
                    // execution falls through and the row is still added.
                    Helper.Instance.Log.Report(LogSeverity.Error, string.Format("FixLegend function, The value(CategoryName): {0}",
                            att.CategoryName), ex);
                }

                // The row is added whether or not FixLegend succeeded, so the attack's count
                // always stays in the chart and only its label may be stale.
                attackAmounttbl.Rows.Add(categoryName, att.Amount);
            }

            ((System.ComponentModel.ISupportInitialize)(cUltraChart1)).EndInit();
            // Binding happens after EndInit, so the chart receives the data with its whole
            // configuration already applied.
            cUltraChart1.DataSource = attackAmounttbl;
            // Width is fixed at 367 pixels while the height comes from the caller's gridHeight;
            // for example, gridHeight 200 yields a 367 by 200 chart.
            cUltraChart1.Size = new System.Drawing.Size(367, gridHeight);
            // DataBind has to run before SaveTo, otherwise the saved image is drawn without the
            // table's rows.
            cUltraChart1.DataBind();

            {
                // Resolves a temp folder beside the output folder: with mOutputDirectory set to
                // C:\Reports\Out, the string C:\Reports\Out\..\temp normalizes to C:\Reports\temp.
                string blobsDirPath = Path.GetFullPath(String.Format(@"{0}\..\temp" , mOutputDirectory));
                // The folder is created on first use; CreateDirectory also builds any missing
                // parent folders.
                if (!Directory.Exists(blobsDirPath))
                    Directory.CreateDirectory(blobsDirPath);

                // imagesDirPath is a field shared with the rest of the class, so this assignment
                // and the one after saving change what other code reading it sees.
                imagesDirPath = blobsDirPath;

                if (!Directory.Exists(imagesDirPath))
                    Directory.CreateDirectory(imagesDirPath);
                

                // Saves a bitmap under a fixed file name, so each call overwrites the previous
                // AttacksPie.bmp in that folder; exceptions from the save are not caught here and
                // reach the caller.
                cUltraChart1.SaveTo(string.Format(@"{0}\AttacksPie.bmp", imagesDirPath), System.Drawing.Imaging.ImageFormat.Bmp);
                // From here on imagesDirPath holds the full path of the image file rather than the
                // folder, for example C:\Reports\temp\AttacksPie.bmp, and that is its value when
                // the method returns.
                imagesDirPath = string.Format(@"{0}\AttacksPie.bmp", imagesDirPath);
            }
        } 
        #endregion
    }
}
