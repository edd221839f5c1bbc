/*
 * Draws a pie chart of per-category counts for one server with the Infragistics UltraChart control
 * and writes it to disk as a BMP image. The single method sets up the chart entirely in code and
 * fills a two-column DataTable from the shared SourceAttackerPerServer list, but only when the
 * requested server name appears in mServersSummariesList. It then binds the table and saves the
 * bitmap into a temp folder beside mOutputDirectory. It shares state with the rest of PdfReporter
 * through those fields and through imagesDirPath, which it leaves holding the saved file's full
 * path. The chart shows whatever SourceAttackerPerServer holds at call time, so that list must
 * already describe the requested server.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using DotDcmBusinessObjects;
using DotDcmLib;
using System.Xml.Serialization;
using DotDcmDal;
using Infragistics.UltraChart.Shared.Styles;
namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        /// <summary>
        /// Builds, binds and saves the pie chart for one server. Server_Name decides whether any
        /// rows are added and also names the output file. gridheight becomes the final chart height
        /// in pixels, while the width is fixed at 367. Nothing is returned: the result is the BMP
        /// on disk and the path left in imagesDirPath.
        /// </summary>
        private void CreateServerSourceAttackerPie(string Server_Name,int gridheight)
        {
            // Create an ultra chart and set its type to Pie Chart
            Infragistics.Win.UltraWinChart.UltraChart ultraChart1 = new Infragistics.Win.UltraWinChart.UltraChart();
            // The gradient effect is added to the chart's Effects collection further down, after
            // the rest of the appearance settings.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.PieChartAppearance pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();
            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).BeginInit();

            // The chart type and every appearance setting below sit between BeginInit and EndInit,
            // so the control receives them as one batched initialization rather than reacting to
            // each property change.
            ultraChart1.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // The axis background is an opaque light cream built from the RGB bytes 255, 248 and
            // 220.
            ultraChart1.Axis.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(248)), ((System.Byte)(220)));
            ultraChart1.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // <ITEM_LABEL> is a chart token that is replaced by each item's label when the X
            // labels are drawn.
            ultraChart1.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ultraChart1.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.LineThickness = 1;
            ultraChart1.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.X.MajorGridLines.Visible = true;
            ultraChart1.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.X.MinorGridLines.Visible = false;
            ultraChart1.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.X.Visible = true;
            // The X2 axis, like Y2, Z and Z2 below, gets the same styling but is set Visible =
            // false, so of all the axes only X and Y are switched on.
            ultraChart1.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.ItemFormatString = "";
            ultraChart1.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.X2.Labels.Visible = false;
            ultraChart1.Axis.X2.LineThickness = 1;
            ultraChart1.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.X2.MajorGridLines.Visible = true;
            ultraChart1.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.X2.MinorGridLines.Visible = false;
            ultraChart1.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.X2.Visible = false;
            ultraChart1.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The text after the colon is a .NET custom numeric format with at least two integer
            // digits and up to two decimals, so 7 renders as "07" and 12.5 as "12.5".
            ultraChart1.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ultraChart1.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.LineThickness = 1;
            ultraChart1.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Y.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Y.MinorGridLines.Visible = false;
            // Y ticks are spaced 10 data units apart; Y2 gets the same interval further down but
            // stays hidden.
            ultraChart1.Axis.Y.TickmarkInterval = 10D;
            ultraChart1.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Y.Visible = true;
            ultraChart1.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.Visible = false;
            ultraChart1.Axis.Y2.LineThickness = 1;
            ultraChart1.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Y2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Y2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Y2.TickmarkInterval = 10D;
            ultraChart1.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Y2.Visible = false;
            ultraChart1.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.Visible = false;
            ultraChart1.Axis.Z.LineThickness = 1;
            ultraChart1.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Z.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Z.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Z.Visible = false;
            ultraChart1.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.Visible = false;
            ultraChart1.Axis.Z2.LineThickness = 1;
            ultraChart1.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Z2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart1.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart1.Axis.Z2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart1.Axis.Z2.Visible = false;
            ultraChart1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // An alpha of 150 out of 255 leaves the fills about 59 percent opaque (150 / 255 ≈
            // 0.59), so the background shows through slightly.
            ultraChart1.ColorModel.AlphaLevel = ((byte)(150));
            ultraChart1.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            ultraChart1.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // The CustomSkin model works with the Pink and DarkRed begin and end colors set just
            // above.
            ultraChart1.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomSkin;
            ultraChart1.Effects.Effects.Add(gradientEffect1);
            ultraChart1.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Left;
            ultraChart1.Legend.Visible = true;
            // Location and TabIndex only matter when the control sits on a form, and this method
            // never adds it to one; only the size and appearance reach the saved image.
            ultraChart1.Location = new System.Drawing.Point(230, 80);
            ultraChart1.Name = "ultraChart1";
            // This is an interim size: it is replaced by 367 x gridheight before binding, so 290 x
            // 142 never reaches the output.
            ultraChart1.Size = new System.Drawing.Size(290, 142);
            ultraChart1.TabIndex = 0;
            ultraChart1.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ultraChart1.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ultraChart1.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            ultraChart1.Tooltips.TooltipControl = null;
            // The legend sits on the left and takes 45 percent of the chart's span, leaving the
            // rest for the pie. At the final width of 367 pixels that is roughly 165 pixels for
            // the legend (367 × 0.45 ≈ 165).
            ultraChart1.Legend.SpanPercentage = 45;

            // This is declared outside the loop, so when FixLegend throws, the row reuses the
            // previous category's label, or an empty label if the failure is on the very first
            // row.
            string categoryname = "";
            // Rows are added by position as (label, Amount), so the column order here matters.
            // Amount must also be convertible to int, or Rows.Add throws and the whole method
            // fails.
            DataTable dataSource = new DataTable();
            dataSource.Columns.Add("Site_Name", typeof(string));
            dataSource.Columns.Add("Attack_Count", typeof(int));
            // The outer loop only acts as a gate: serSummery is read for nothing but its
            // ServerName. Each matching entry appends the full SourceAttackerPerServer list again.
            // When nothing matches, the table stays empty and an image is still saved.
            foreach (ServerAttacksDetailedSummary serSummery in mServersSummariesList)
            {
                // This is an ordinal, case-sensitive string comparison, so "Web01" and "web01" do
                // not match.
                if (serSummery.ServerName == Server_Name)
                {

                    // The list is not keyed by server, so the charted rows are whatever it holds
                    // at this moment, whatever Server_Name is.
                    foreach (AttacksL CategorycSummary in SourceAttackerPerServer)
                    {
                        // FixLegend's result replaces the raw category name as the legend label. A
                        // throw is caught here, so one bad name does not abort the chart.
                        try
                        {
                            categoryname = FixLegend(CategorycSummary.CategoryName);
                        }
                        catch (Exception exc)
                        {
                            // The failure is logged at Info severity with the offending name and
                            // the exception. Execution then falls through, and the row is still
                            // added with the stale label.
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info,
                                 String.Format("FixLegend function, the value(CategoryName): {0}", CategorycSummary.CategoryName), exc);
                        }
                        // One row is added per category, label first, to match the column order
                        // declared above.
                        dataSource.Rows.Add(categoryname, CategorycSummary.Amount);
                    }
                }
            }

            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).EndInit();
            // The data source is attached only after EndInit, and DataBind below then makes the
            // chart read the table.
            ultraChart1.DataSource = dataSource;
            // This is the final size: a fixed 367-pixel width and a height taken from gridheight.
            // It is set before DataBind and before the image is saved, so the saved bitmap uses
            // these dimensions.
            ultraChart1.Size = new System.Drawing.Size(367, gridheight);
            ultraChart1.DataBind();


            // The temp folder is a sibling of the output directory. For example, if
            // mOutputDirectory is C:\reports\out, GetFullPath collapses "..\" and yields
            // C:\reports\temp. The hard-coded backslashes assume Windows-style paths.
            string savingPath = Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));
            if (!Directory.Exists(savingPath))
            {
                Directory.CreateDirectory(savingPath);
            }
            // imagesDirPath is reset to the directory here because the end of this method leaves
            // it holding a file path, possibly from an earlier call. After saving, it is
            // overwritten with the image's full path, for example
            // C:\reports\temp\Web01_source_attack.bmp. Code that reads the field after this call
            // therefore gets a file path, not a folder.
            imagesDirPath = savingPath;
            // Directory.CreateDirectory does nothing if the folder already exists, so re-running
            // the method for the same or another server reuses the same temp folder.
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }

            //Saving the image
            ultraChart1.SaveTo(String.Format("{0}\\{1}_source_attack.bmp", imagesDirPath, Server_Name), System.Drawing.Imaging.ImageFormat.Bmp);

            // Keeping the full path of the saved image
            imagesDirPath = String.Format("{0}\\{1}_source_attack.bmp", imagesDirPath, Server_Name);
        }
    }
}
