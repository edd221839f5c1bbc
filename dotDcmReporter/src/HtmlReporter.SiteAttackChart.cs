/*
 * Renders a pie chart of attack counts per category for one site on one server and saves it as a
 * bitmap in a temp folder beside the report output directory. The method builds an Infragistics
 * chart in code and styles it, then fills a two-column DataTable by walking mServersSummariesList
 * down to the matching server, site and its attack categories. It binds that table to the chart
 * and writes the image to disk. On return, imagesDirPath holds the full path of the new image and
 * ImageWebSiteNameCounter has moved on by one, so each call names its file differently from the
 * last.
 */
using System.IO;
using System.Web;
using System.Data;
using System.Drawing;
using Bravinia.Logger;
using DotDcmDal;
using DotDcmBusinessObjects;
using DotDcmLib;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Builds and saves the chart for the site named SiteName under the server whose ServerID
        /// equals serverID. The site name is compared with ==, so the match is ordinal and
        /// case-sensitive. The result is a file on disk plus updated class fields, not a return
        /// value. Callers read imagesDirPath right after the call to find the image.
        /// </summary>
        private void CreateSiteAttackImg(int serverID, string SiteName)
        {
            // The chart is created in memory and is never placed on a form. It exists only to be
            // rendered to a file by SaveTo further down.
            Infragistics.Win.UltraWinChart.UltraChart ultraChart1 = new Infragistics.Win.UltraWinChart.UltraChart();
            // A gradient effect with default settings. It is added to the chart's effects list
            // after the colour model is set, so the pie slices are drawn with shading.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.PieChartAppearance pie_pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance pieDataLabelFormat1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();
            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).BeginInit();

            // Pie chart type, so the axis settings below mostly shape the label text. The data for
            // the slices comes from the bound table.
            ultraChart1.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // Fills the axis area with a pale cream colour, RGB 255, 248, 220.
            ultraChart1.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            ultraChart1.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Labels each X item with its item label, which for this chart is the category text
            // taken from the table's string column.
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
            // The secondary X axis is configured but hidden, and so are its labels. The same holds
            // for Y2, Z and Z2 below; only the X and Y axes are visible.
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
            // Y labels use dim grey 7-point Verdana to match the X axis. The hidden secondary axes
            // use plain grey.
            ultraChart1.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Formats Y values with at least two integer digits and up to two decimals. For
            // example, 5 shows as "05" and 12.345 shows as "12.35".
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
            // Y ticks every 10 units. Y2 gets the same interval below, though that axis is hidden.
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
            // The Z axis is hidden along with its labels. A two-dimensional pie has no depth to
            // show.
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
            // Alpha 150 out of 255 makes the slice colours partly transparent over the background.
            ultraChart1.ColorModel.AlphaLevel = ((byte)(150));
            ultraChart1.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            ultraChart1.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // Slice colours are spread over a linear range from pink (ColorBegin) to dark red
            // (ColorEnd).
            ultraChart1.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.LinearRange50;
            ultraChart1.Effects.Effects.Add(gradientEffect1);
            // The legend sits on the right and lists one entry per category row. With
            // SpanPercentage 35 below, it takes about a third of the chart's width, which leaves
            // the rest for the pie.
            ultraChart1.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            ultraChart1.Legend.Visible = true;
            // Location, Name and TabIndex are control layout properties. They have no effect on
            // the saved image because the chart is never shown on a form.
            ultraChart1.Location = new System.Drawing.Point(230, 80);
            ultraChart1.Name = "ultraChart1";
            // This is a starting size only. It is replaced by 530 by 150 just before binding, and
            // that later size is the one the image is rendered at.
            ultraChart1.Size = new System.Drawing.Size(290, 142);
            ultraChart1.TabIndex = 0;
            ultraChart1.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ultraChart1.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ultraChart1.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            ultraChart1.Tooltips.TooltipControl = null;
            ultraChart1.Legend.SpanPercentage = 35;
            // Holds the label for the current category row. It is overwritten on each pass of the
            // innermost loop.
            string LengendValue = "";

            // The chart data is one row per attack category: a string column for the label and an
            // int column for the count. Column order matters, because the text column supplies the
            // slice names and the numeric column the slice sizes.
            DataTable dt = new DataTable();
            dt.Columns.Add("Server_Name", typeof(string));
            dt.Columns.Add("Attack_Count", typeof(int));
            // Filters the nested summaries by server ID, then by site name. If no server or no
            // site matches, the table stays empty and the chart is bound with no rows. If several
            // servers or sites match, all of their categories are appended to the same table.
            foreach (ServerAttacksDetailedSummary objServer in mServersSummariesList)
            {
                if (serverID == objServer.ServerID)
                {
                    foreach (SiteAttacksDetailedSummary objSite in objServer.SitesSummaries)
                    {
                        if (objSite.SiteName == SiteName)
                        {
                            // Each category adds one row. Categories are not merged by name, so
                            // two entries whose labels come out the same after FixLegend become
                            // two separate slices.
                            foreach (CategoryAttacksDetailedSummary objAttack in objSite.AttacksCategories)
                            {
                                // The legend text is the result of FixLegend applied to the
                                // category name, not the raw category string.
                                LengendValue = FixLegend(objAttack.Category);
                                // Amount is stored in the int column, so it must convert to int
                                // when the row is added, or DataTable raises an exception.
                                dt.Rows.Add(LengendValue, objAttack.Amount);
                            }

                        }
                    }
                }
            }

            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).EndInit();
            // The data source is assigned after EndInit, so binding happens on a fully initialised
            // chart.
            ultraChart1.DataSource = dt;


            // Sets the final render size, wider than the designer size, before the chart binds and
            // lays itself out.
            ultraChart1.Size = new Size(530, 150);
            // Pulls the rows from the table into the chart. This must run before SaveTo, or the
            // saved image would not reflect the site's data.
            ultraChart1.DataBind();

            {
                // Resolves ".." so the folder is a sibling of the output directory. For example,
                // an output directory of C:\out\report gives C:\out\temp. The path is joined with
                // a backslash, so it assumes Windows separators.
                string mSectionChartPath = Path.GetFullPath(mOutputDirectory + "\\..\\temp");
                if (!Directory.Exists(mSectionChartPath))
                {
                    Directory.CreateDirectory(mSectionChartPath);
                }
                // For now imagesDirPath holds the folder. It is reassigned to the full file path
                // after the image is saved.
                imagesDirPath = mSectionChartPath;


                // At this point imagesDirPath is the folder just checked and created above.
                if (!Directory.Exists(imagesDirPath))
                {
                    Directory.CreateDirectory(imagesDirPath);
                }

                // Names the file "Site" followed by the counter and then the server ID, with no
                // separator between them. For example, counter 3 and server 12 give "Site312.bmp".
                // The image is written as an uncompressed bitmap.
                ultraChart1.SaveTo(string.Format("{0}\\Site{1}{2}.bmp", imagesDirPath, ImageWebSiteNameCounter, serverID), System.Drawing.Imaging.ImageFormat.Bmp);
                // Rebuilds the same path string passed to SaveTo and stores it in imagesDirPath.
                // Code that runs after this method reads the field to find the image just written.
                imagesDirPath = string.Format("{0}\\Site{1}{2}.bmp", imagesDirPath, ImageWebSiteNameCounter, serverID);
                // Advances the counter only after the save, so the next call writes a file with a
                // new counter prefix.
                ImageWebSiteNameCounter++;
            }
        }
    }
}
