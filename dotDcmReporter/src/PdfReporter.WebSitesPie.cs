/*
 * Renders a pie chart of per-site attack counts for one named server and saves it as a bitmap in a
 * temp folder next to the output directory. The single method builds and styles an Infragistics
 * UltraChart in code. It fills a two-column DataTable from the shared mServersSummariesList for
 * the matching server, then binds the table and sizes the chart to the caller's height. It ends by
 * writing the image. The shared imagesDirPath field is overwritten twice: first with the folder,
 * then with the full path of the saved bitmap, which is what callers see afterwards.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Resources;
using System.Xml.XPath;
using Bravinia.Logger;
using DotDcmBusinessObjects;
using DotDcmDal;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        /// <summary>
        /// Server_Name is compared to each summary's ServerName with ==, so the match is exact and
        /// case-sensitive, and the same string is reused in the image file name. gridHeight becomes
        /// the final chart height, while the width is fixed at 367 pixels. Nothing is returned; the
        /// result is the file on disk and the path left in imagesDirPath.
        /// </summary>
        private void CreateWebSitesPie(string Server_Name, int gridHeight)
        {
            //UltraChart
            Infragistics.Win.UltraWinChart.UltraChart ultraChart = new Infragistics.Win.UltraWinChart.UltraChart();
            // This gradient is the only effect put on the chart: it is added to ultraChart.Effects
            // further down, after the colour model is set.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            PieChartAppearance pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();

            ((System.ComponentModel.ISupportInitialize)(ultraChart)).BeginInit();
            // All six axes below follow one pattern. X and Y are visible with DimGray Verdana 7pt
            // labels and dotted Gainsboro major grid lines. X2, Y2, Z and Z2 are hidden with Gray
            // labels. Minor grid lines are off on every axis.
            ultraChart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // The three-argument FromArgb builds an opaque colour from red 255, green 248 and blue
            // 220, so alpha is 255.
            ultraChart.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            ultraChart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // <ITEM_LABEL> is a chart format token that is replaced with each item's label text,
            // here the Site_Name column value.
            ultraChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ultraChart.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            ultraChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.X.LineThickness = 1;
            ultraChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.X.MajorGridLines.Visible = true;
            ultraChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.X.MinorGridLines.Visible = false;
            ultraChart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.X.Visible = true;
            ultraChart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.X2.Labels.ItemFormatString = "";
            ultraChart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ultraChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // X2 is switched off twice, once through its labels here and once through Visible
            // further down. Both must change before a secondary X axis would appear.
            ultraChart.Axis.X2.Labels.Visible = false;
            ultraChart.Axis.X2.LineThickness = 1;
            ultraChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.X2.MajorGridLines.Visible = true;
            ultraChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.X2.MinorGridLines.Visible = false;
            ultraChart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.X2.Visible = false;
            
            ultraChart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // <DATA_VALUE:00.##> shows each value with at least two integer digits and up to two
            // decimals; for example, 7.5 prints as 07.5 and 12 prints as 12.
            ultraChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ultraChart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ultraChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Y.LineThickness = 1;
            ultraChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Y.MajorGridLines.Visible = true;
            ultraChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Y.MinorGridLines.Visible = false;
            // The same interval of 10 is set on Y and on the hidden Y2, so the two stay consistent
            // if Y2 is ever made visible.
            ultraChart.Axis.Y.TickmarkInterval = 10;
            ultraChart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.Y.Visible = true;
            ultraChart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Y2.Labels.ItemFormatString = "";
            ultraChart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ultraChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Y2.Labels.Visible = false;
            ultraChart.Axis.Y2.LineThickness = 1;
            ultraChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Y2.MajorGridLines.Visible = true;
            ultraChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Y2.MinorGridLines.Visible = false;
            ultraChart.Axis.Y2.TickmarkInterval = 10;
            ultraChart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.Y2.Visible = false;
            ultraChart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Z.Labels.ItemFormatString = "";
            ultraChart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ultraChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // Z and Z2 are hidden both at label level and axis level; the Z axis keeps DimGray
            // like the primary axes while Z2 uses Gray like the other secondaries.
            ultraChart.Axis.Z.Labels.Visible = false;
            ultraChart.Axis.Z.LineThickness = 1;
            ultraChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Z.MajorGridLines.Visible = true;
            ultraChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Z.MinorGridLines.Visible = false;
            ultraChart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.Z.Visible = false;
            ultraChart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Z2.Labels.ItemFormatString = "";
            ultraChart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ultraChart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            ultraChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ultraChart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ultraChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            ultraChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ultraChart.Axis.Z2.Labels.Visible = false;
            ultraChart.Axis.Z2.LineThickness = 1;
            ultraChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ultraChart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Z2.MajorGridLines.Visible = true;
            ultraChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ultraChart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ultraChart.Axis.Z2.MinorGridLines.Visible = false;
            ultraChart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ultraChart.Axis.Z2.Visible = false;
            ultraChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // AlphaLevel 150 of 255 makes slices partly transparent. CustomLinear spreads the
            // colours evenly from Pink for the first slice to DarkRed for the last, so shading
            // follows row order, not value size.
            ultraChart.ColorModel.AlphaLevel = 150;
            ultraChart.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            ultraChart.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            ultraChart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            ultraChart.Effects.Effects.Add(gradientEffect1);
            // The legend sits on the right and lists the site names, which is why the label text
            // from FixLegend matters for the picture.
            ultraChart.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            ultraChart.Legend.Visible = true;
            // Position, name and tab index are control-layout settings. The 290 by 142 size here
            // is temporary and is replaced by 367 by gridHeight before the chart is bound and
            // saved.
            ultraChart.Location = new System.Drawing.Point(230, 80);
            ultraChart.Name = "ultraChart1";
            ultraChart.Size = new System.Drawing.Size(290, 142);
            ultraChart.TabIndex = 0;
            ultraChart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ultraChart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ultraChart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            ultraChart.Tooltips.TooltipControl = null;

            // SpanPercentage 45 gives the right-hand legend 45 percent of the chart's width. At
            // the final width of 367 pixels that is about 165 pixels, leaving the rest for the
            // pie.
            ultraChart.Legend.SpanPercentage = 45;

            // Site_Name is declared outside the loops and is only reassigned on success. If
            // FixLegend throws, the row reuses the previous site's label, or the initial value for
            // the first row.
            string Site_Name = "";
            // The table has one string column for slice labels and one int column for slice sizes,
            // and it gets one row per site of the matching server.
            DataTable gridTable = new DataTable();
            gridTable.Columns.Add("Site_Name", typeof(string));
            gridTable.Columns.Add("Attack_Count", typeof(int));

            // Every server summary is scanned with no early exit. If two summaries share the name,
            // the sites of both go into one pie. If none match, the table stays empty and an empty
            // chart is still bound and saved.
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                if (serverSummary.ServerName == Server_Name)
                {
                    // Sites are added in the order SitesSummaries yields them, and that order
                    // decides both the legend order and the colour each slice gets from the linear
                    // model.
                    foreach (SiteAttacksDetailedSummary sitesSummary in serverSummary.SitesSummaries)
                    {
                        // The try covers only the label clean-up, so one bad site name is logged
                        // and skipped over without losing that site's attack count or aborting the
                        // chart.
                        try
                        {
                            Site_Name = FixLegend(sitesSummary.SiteName);
                        }
                        catch (Exception ex)
                        {
                            // The log entry carries the raw SiteName that failed plus the
                            // exception, at Error severity, through the shared Helper logger.
                            Helper.Instance.Log.Report(LogSeverity.Error, string.Format("FixLegend function, The value(SiteName): {0}",sitesSummary.SiteName), ex);
                        }
                        // AttacksAmount goes into an int column, so its value must convert to int
                        // when the row is added, or the whole method fails at this line.
                        gridTable.Rows.Add(new object[] { Site_Name, sitesSummary.AttacksAmount });
                    }
                }
            }
            ((System.ComponentModel.ISupportInitialize)(ultraChart)).EndInit();
            // The data source is set after EndInit, and the final size is applied before DataBind,
            // so the chart lays out the slices and legend at 367 by gridHeight.
            ultraChart.DataSource = gridTable;
            ultraChart.Size = new System.Drawing.Size(367, gridHeight);
            ultraChart.DataBind();
            string ImgPath;


            // The temp folder is a sibling of the output folder: with mOutputDirectory
            // C:\out\reports, the string C:\out\reports\..\temp is resolved by GetFullPath to
            // C:\out\temp. The separators are backslashes written into the format string.
            ImgPath = Path.GetFullPath(string.Format(@"{0}\..\temp", mOutputDirectory));
            // CreateDirectory also makes any missing parent folders, and the Exists check means an
            // existing temp folder and its files are left in place.
            if (!Directory.Exists(ImgPath))
            {
                Directory.CreateDirectory(ImgPath);
            }
            // imagesDirPath is reset to the folder on every call. This reset matters because the
            // end of the method leaves it holding a file path, and a second call would otherwise
            // build a path under a .bmp name.
            imagesDirPath = ImgPath;



            // This check repeats the one above on the same path, since imagesDirPath was just set
            // to ImgPath, so it only creates the folder if something removed it in between.
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }

            // The image is named after the server with Web.bmp appended; for example, server SRV1
            // gives C:\out\temp\SRV1Web.bmp. Each call for the same server targets the same file
            // name.
            ultraChart.SaveTo(string.Format(@"{0}\{1}Web.bmp", imagesDirPath, Server_Name), System.Drawing.Imaging.ImageFormat.Bmp);
            // After this line the shared field holds the bitmap's full path rather than the
            // folder, and that file path is what later code reading imagesDirPath receives.
            imagesDirPath = string.Format(@"{0}\{1}Web.bmp", imagesDirPath, Server_Name);
        }
       
    }

}
