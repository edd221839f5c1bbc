/*
 * Draws a pie chart of attack counts per site for one named server and saves it as a bitmap in a
 * temp folder next to the report output folder. CreateWebSitesPie builds an Infragistics
 * UltraChart in code and styles it. It then fills a two-column DataTable from
 * mServersSummariesList, adding one row per site of every summary whose ServerName equals the
 * argument. After binding the table, it works out the temp folder from mOutputDirectory, creates
 * the folder when absent and writes the image there. It reads mServersSummariesList and
 * mOutputDirectory, and it leaves imagesDirPath holding the full path of the written bitmap, so
 * code that reads that field after this call gets a file path, not a folder.
 */
using System;
using System.IO;
using System.Data;
using Drawing = System.Drawing;
using System.Windows.Forms;

using Bravinia.Logger;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Server_Name is compared with each summary's ServerName using C# string equality, which
        /// is exact and case-sensitive. It is also copied into the output file name as given. If no
        /// summary matches, the table stays empty, and the chart is still bound and saved.
        /// </summary>
        private void CreateWebSitesPie(string Server_Name)
        {
            #region UltraChart Definition

            // The chart is a control built in memory and is not added to any form in this method;
            // it is used to render the image file. Of the three appearance objects created here,
            // only MyGradientEffect is attached to the chart, in the Effects step further down.
            UltraChart ultraChart1 = new UltraChart();
            GradientEffect MyGradientEffect = new GradientEffect();
            PieChartAppearance MyPieChartAppearance = new PieChartAppearance();
            ChartTextAppearance MyChartTextAppearance = new ChartTextAppearance();

            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).BeginInit();
            ultraChart1.ChartType = ChartType.PieChart;

            // Axis 
            ultraChart1.Axis.BackColor = Drawing.Color.FromArgb(255, 248, 220);

            // Every axis block below uses the same Verdana 7pt labels and the same grid colours.
            // Only X and Y are marked visible; X2, Y2, Z and Z2 are hidden along with their
            // labels.
            ultraChart1.Axis.X.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            // <ITEM_LABEL> is a chart label token that is replaced by each data item's label text,
            // which here is the site name column.
            ultraChart1.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ultraChart1.Axis.X.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.X.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X.Labels.SeriesLabels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.X.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.X.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.X.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.X.LineThickness = 1;
            ultraChart1.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.X.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.X.MajorGridLines.Visible = true;
            ultraChart1.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.X.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.X.MinorGridLines.Visible = false;
            ultraChart1.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.X.Visible = true;

            ultraChart1.Axis.X2.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.ItemFormatString = "";
            ultraChart1.Axis.X2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.X2.Labels.SeriesLabels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.X2.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.X2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.X2.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.X2.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.X2.Labels.Visible = false;
            ultraChart1.Axis.X2.LineThickness = 1;
            ultraChart1.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.X2.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.X2.MajorGridLines.Visible = true;
            ultraChart1.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.X2.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.X2.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.X2.MinorGridLines.Visible = false;
            ultraChart1.Axis.X2.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.X2.Visible = false;

            ultraChart1.Axis.Y.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            // The DATA_VALUE token formats each value with the .NET pattern 00.##. That pattern
            // gives at least two integer digits and at most two decimals, so 5 shows as 05 and
            // 3.456 as 03.46.
            ultraChart1.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ultraChart1.Axis.Y.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y.Labels.SeriesLabels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Y.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y.LineThickness = 1;
            ultraChart1.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Y.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.Y.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Y.MinorGridLines.Visible = false;
            ultraChart1.Axis.Y.TickmarkInterval = 10;
            ultraChart1.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.Y.Visible = true;
            ultraChart1.Axis.Y2.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Y2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ultraChart1.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Y2.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Y2.Labels.Visible = false;
            ultraChart1.Axis.Y2.LineThickness = 1;
            ultraChart1.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.Y2.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Y2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Y2.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.Y2.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Y2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Y2.TickmarkInterval = 10;
            ultraChart1.Axis.Y2.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.Y2.Visible = false;

            ultraChart1.Axis.Z.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z.Labels.SeriesLabels.FontColor = Drawing.Color.DimGray;
            ultraChart1.Axis.Z.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Z.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z.Labels.Visible = false;
            ultraChart1.Axis.Z.LineThickness = 1;
            ultraChart1.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Z.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.Z.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Z.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.Z.Visible = false;
            ultraChart1.Axis.Z2.Labels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.ItemFormatString = "";
            ultraChart1.Axis.Z2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Font = new Drawing.Font("Verdana", 7F);
            ultraChart1.Axis.Z2.Labels.SeriesLabels.FontColor = Drawing.Color.Gray;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = Drawing.StringAlignment.Near;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            ultraChart1.Axis.Z2.Labels.SeriesLabels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.VerticalAlign = Drawing.StringAlignment.Center;
            ultraChart1.Axis.Z2.Labels.Visible = false;
            ultraChart1.Axis.Z2.LineThickness = 1;
            ultraChart1.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MajorGridLines.Color = Drawing.Color.Gainsboro;
            ultraChart1.Axis.Z2.MajorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Z2.MajorGridLines.Visible = true;
            ultraChart1.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ultraChart1.Axis.Z2.MinorGridLines.Color = Drawing.Color.LightGray;
            ultraChart1.Axis.Z2.MinorGridLines.DrawStyle = LineDrawStyle.Solid;
            ultraChart1.Axis.Z2.MinorGridLines.Visible = false;
            ultraChart1.Axis.Z2.TickmarkStyle = AxisTickStyle.Smart;
            ultraChart1.Axis.Z2.Visible = false;

            // Chart BackgroundImage

            ultraChart1.BackgroundImageLayout = ImageLayout.Center;

            // Chart Color Model

            ultraChart1.ColorModel.AlphaLevel = ((byte)(150));
            // The CustomLinear model set below spreads the slice colours between ColorBegin and
            // ColorEnd. The AlphaLevel of 150 out of 255, set just above, makes each fill partly
            // see-through.
            ultraChart1.ColorModel.ColorBegin = Drawing.Color.Pink;
            ultraChart1.ColorModel.ColorEnd = Drawing.Color.DarkRed;
            ultraChart1.ColorModel.ModelStyle = ColorModels.CustomLinear;

            // Effects
            ultraChart1.Effects.Effects.Add(MyGradientEffect);

            // Legend Properties

            ultraChart1.Legend.Location = LegendLocation.Right;

            ultraChart1.Legend.Visible = true;

            // ultraChart1 Properties
            ultraChart1.Location = new Drawing.Point(230, 80);
            ultraChart1.Name = "ultraChart1";
            // This size is replaced by 530 by 150 after EndInit and before binding, so the image
            // is saved at the later size.
            ultraChart1.Size = new Drawing.Size(290, 142);
            ultraChart1.TabIndex = 0;


            // ultraChart TitleTop Properties
            ultraChart1.TitleTop.Font = new Drawing.Font("Microsoft Sans Serif", 6.75F);

            // Chart Tooltip Properties

            ultraChart1.Tooltips.HighlightFillColor = Drawing.Color.DimGray;
            ultraChart1.Tooltips.HighlightOutlineColor = Drawing.Color.DarkGray;
            ultraChart1.Tooltips.TooltipControl = null;
            // With the legend on the right, a span of 35 gives it 35 percent of the chart width,
            // leaving the remaining part for the pie.
            ultraChart1.Legend.SpanPercentage = 35;
            #endregion



            // tempname is set again for every site before it is stored, so its starting value
            // never reaches the table.
            string tempname = "";


            ////bind data to ultra chart
            DataTable DataSource = new DataTable();
            // Each row stands for one site. The string column supplies the slice labels and legend
            // entries, and the Int32 column supplies the counts that size the slices.
            DataSource.Columns.Add("Site_Name", typeof(System.String));
            DataSource.Columns.Add("Attack_Count", typeof(System.Int32));

            // The loop visits every summary, not just the first match. If the list holds two
            // entries with the same ServerName, all their sites are added. Duplicate site names
            // also become separate rows, and so separate slices.
            foreach (ServerAttacksDetailedSummary currentServerAttacksDetailedSummary in mServersSummariesList)
            {
                if (currentServerAttacksDetailedSummary.ServerName == Server_Name) //if its the sever we need
                {
                    foreach (SiteAttacksDetailedSummary currentSiteAttacksDetailedSummary in currentServerAttacksDetailedSummary.SitesSummaries)
                    {
                        // The label is FixLegend's result rather than the raw SiteName, while the
                        // attack count is stored as it is.
                        tempname = FixLegend(currentSiteAttacksDetailedSummary.SiteName);
                        // The array order must match the column order, name then count. The table
                        // converts each value to its column's type, and a value that cannot be
                        // converted to Int32 throws, which stops the method before any image is
                        // saved.
                        DataSource.Rows.Add(new object[2] { tempname, currentSiteAttacksDetailedSummary.AttacksAmount });  
                    }
                }
            }

            ((System.ComponentModel.ISupportInitialize)(ultraChart1)).EndInit();
            // The table is attached only after EndInit, so all the styling above is applied before
            // data arrives. DataBind then builds the chart's data from the table's rows.
            ultraChart1.DataSource = DataSource;
            // This last size, 530 by 150, is the pixel size of the saved bitmap and replaces the
            // 290 by 142 set during initialisation.
            ultraChart1.Size = new Drawing.Size(530, 150);
            ultraChart1.DataBind();

            // The path adds \..\temp to the output folder, and GetFullPath collapses it to a
            // sibling folder. For example, X\Report becomes X\temp. A relative mOutputDirectory is
            // resolved against the process's current directory.
            string tempDir = System.IO.Path.GetFullPath(string.Format(@"{0}\..\temp",
                  mOutputDirectory));
            // If directory does not exist, create it
            if (!Directory.Exists(tempDir))
            {
                // CreateDirectory also creates any missing parent folders on the way to the temp
                // folder.
                Directory.CreateDirectory(tempDir);
            }

            // The field is reset to the folder here because the end of this method overwrites it
            // with a file path. Without this reset, a second call would build its file name under
            // the previous bitmap's path instead of under the temp folder.
            imagesDirPath = tempDir;
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }

            // The file name is built from the server name. For example, server SRV1 gives
            // X\temp\SRV1Web.bmp, so each server has its own bitmap, and a repeat call for the
            // same server writes to the same name. The image is written in BMP format regardless
            // of extension handling.
            ultraChart1.SaveTo(string.Format(@"{0}\{1}Web.bmp", imagesDirPath, Server_Name), Drawing.Imaging.ImageFormat.Bmp);
            // The field is rebuilt with the same format string as the save call, so it names
            // exactly the file just written. Code that embeds the image afterwards can read it
            // from here.
            imagesDirPath = string.Format(@"{0}\{1}Web.bmp", imagesDirPath, Server_Name);

        }
    }
}
