/*
 * Draws a pie chart of per-server counts and saves it as a bitmap in a temp folder beside the
 * report output directory. CreateServerImg first styles an Infragistics chart between BeginInit
 * and EndInit. It then fills a two-column DataTable from mServersSummariesList, binds the table
 * and resizes the chart. Last, it makes sure the folder exists and writes ServerPie.bmp there. The
 * method returns nothing; its result is the file on disk and the file's full path left in the
 * imagesDirPath field.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Data;
using System.Xml.Serialization;
using System.Web.UI.WebControls;
using Bravinia.Logger;

using DotDcmDal;
using System.Drawing;
using System.Drawing.Imaging;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using DotDcmBusinessObjects;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Reads mServersSummariesList and mOutputDirectory and overwrites imagesDirPath; every
        /// step runs in one pass with no early exit. An exception from binding or saving, or from
        /// the second directory creation, propagates to the caller and leaves imagesDirPath either
        /// unchanged or holding only the folder path.
        /// </summary>
        private void CreateServerImg()
        {
            Infragistics.Win.UltraWinChart.UltraChart chart = new Infragistics.Win.UltraWinChart.UltraChart();
            // Only this gradient effect is attached to the chart further down, where it goes into
            // the chart's effects collection.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.PieChartAppearance pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();
            ((System.ComponentModel.ISupportInitialize)(chart)).BeginInit();
            
            // chart area
            chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // FromArgb with three arguments gives an opaque colour (alpha 255) built from the red,
            // green and blue bytes shown.
            chart.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            // chart axis's
            // x-axis
            chart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The ITEM_LABEL token prints each item's label text, which comes from the Server_Name
            // column bound further down.
            chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            chart.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.X.Labels.SeriesLabels.FormatString = "";
            chart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X.LineThickness = 1;
            chart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.X.MajorGridLines.Visible = true;
            chart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.X.MinorGridLines.Visible = false;
            chart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // All six axes get the same font, alignment and grid-line styling; only X and Y are
            // made visible, while X2, Y2, Z and Z2 are hidden along with their labels.
            chart.Axis.X.Visible = true;
            // x2-axis
            chart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X2.Labels.ItemFormatString = "";
            chart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            chart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // Hiding the labels and, further down, the whole X2 axis means the styling above it
            // has no visible effect unless both flags are turned back on.
            chart.Axis.X2.Labels.Visible = false;
            chart.Axis.X2.LineThickness = 1;
            chart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.X2.MajorGridLines.Visible = true;
            chart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.X2.MinorGridLines.Visible = false;
            chart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            chart.Axis.X2.Visible = false;
            // y-axis
            chart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The numeric format in the token pads to at least two integer digits and keeps at
            // most two decimals, so 5 shows as "05" and 12.345 as "12.35".
            chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            chart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            chart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y.LineThickness = 1;
            chart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Y.MajorGridLines.Visible = true;
            chart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Y.MinorGridLines.Visible = false;
            // Y and Y2 are the only axes given an explicit tick interval of 10; the others rely on
            // the Smart tick style alone.
            chart.Axis.Y.TickmarkInterval = 10;
            chart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            chart.Axis.Y.Visible = true;
            // y2-axis
            chart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y2.Labels.ItemFormatString = "";
            chart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            chart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y2.Labels.Visible = false;
            chart.Axis.Y2.LineThickness = 1;
            chart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Y2.MajorGridLines.Visible = true;
            chart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Y2.MinorGridLines.Visible = false;
            chart.Axis.Y2.TickmarkInterval = 10;
            chart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            chart.Axis.Y2.Visible = false;
            // z-axis
            chart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z.Labels.ItemFormatString = "";
            chart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z.Labels.Visible = false;
            chart.Axis.Z.LineThickness = 1;
            chart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Z.MajorGridLines.Visible = true;
            chart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Z.MinorGridLines.Visible = false;
            chart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            chart.Axis.Z.Visible = false;
            // z2-axis
            chart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z2.Labels.ItemFormatString = "";
            chart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            chart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            chart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z2.Labels.Visible = false;
            chart.Axis.Z2.LineThickness = 1;
            chart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Z2.MajorGridLines.Visible = true;
            chart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            chart.Axis.Z2.MinorGridLines.Visible = false;
            chart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            chart.Axis.Z2.Visible = false;

            // general chart properties (on the grip)
            chart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // An alpha of 150 out of 255 draws the slice colours at about 59% opacity, so the
            // background shows through them.
            chart.ColorModel.AlphaLevel = ((byte)(150));
            chart.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            chart.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            // With the CustomLinear model, slice colours are spread along the range from
            // ColorBegin (Pink) to ColorEnd (DarkRed) instead of coming from a fixed palette.
            chart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;
            chart.Effects.Effects.Add(gradientEffect1);
            chart.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            chart.Legend.Visible = true;
            // Location, Name and TabIndex are control-layout settings; they do not affect the
            // saved bitmap, whose size is set again after binding.
            chart.Location = new System.Drawing.Point(230, 80);
            chart.Name = "ultraChart1";
            // This size is temporary; it is replaced by 530 x 150 after EndInit, and that later
            // size is the one the saved image uses.
            chart.Size = new System.Drawing.Size(290, 142);
            chart.TabIndex = 0;
            chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", (float)(6.75));
            chart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            chart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            chart.Tooltips.TooltipControl = null;
            // The legend takes 35% of the chart width; at the final width of 530 pixels that is
            // about 185 pixels on the right, leaving roughly 345 for the pie.
            chart.Legend.SpanPercentage = 35;

            // Holds the label for the row being added; it is reassigned on every loop pass and not
            // used after the loop.
            string legendItem = "";

            // Creates Data Table and add columns
            DataTable table = new DataTable();
            // Column order matters: the string column supplies the slice labels and the int column
            // supplies the slice values when the table is bound.
            table.Columns.Add("Server_Name", typeof(string));
            table.Columns.Add("Attack_Count", typeof(int));

            // Adds one row per summary, in list order; an empty list leaves the table with no
            // rows, and the chart is still bound and saved.
            foreach (var serverAttacks in mServersSummariesList)
            {
                // The row's label is whatever FixLegend returns for the server name, not the raw
                // name, so the legend and axis text follow that method's output.
                legendItem = FixLegend(serverAttacks.ServerName);
                // Values go in by position, so the label fills Server_Name and Amount fills
                // Attack_Count.
                table.Rows.Add(legendItem, serverAttacks.Amount);
            }                                   

            ((System.ComponentModel.ISupportInitialize)(chart)).EndInit();
            // DataBind after assigning DataSource makes the chart read the table rows now, before
            // SaveTo renders the image.
            chart.DataSource = table;
            // This overrides the earlier 290 x 142 size and sets the dimensions of the bitmap
            // written below.
            chart.Size = new System.Drawing.Size(530, 150);
            chart.DataBind();

            // Declared without a value; it is assigned on the next statement before any use.
            string chartServerFilePath;
            
            // The ".." segment steps up one level from mOutputDirectory, and GetFullPath resolves
            // it. For example, C:\reports\out becomes C:\reports\temp. A relative mOutputDirectory
            // is resolved against the process's current directory.
            chartServerFilePath = Path.GetFullPath((string.Format("{0}\\..\\{1}", mOutputDirectory, "temp")));

            if (!Directory.Exists(chartServerFilePath))
            {
                // A failed creation is only logged here, so the method goes on to the second
                // existence check below instead of stopping.
                try
                {
                    Directory.CreateDirectory(chartServerFilePath);
                }
                catch (Exception ex)
                {
                    // The error is written through the shared logger with the target path and the
                    // caught exception, and the exception is not rethrown.
                    Helper.Instance.Log.Report(LogSeverity.Error, String.Format("Create directory failed. path: {0}", chartServerFilePath), ex);
                }
            }
            // Assigning the folder here, before the file name is appended below, resets any path
            // left by an earlier call. Without this reset, a repeat call would append
            // "ServerPie.bmp" to a path that already ends with it.
            imagesDirPath = chartServerFilePath;

            // If the earlier attempt failed and was only logged, this check is still true and the
            // call below tries again; any exception it throws is not caught in this method.
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }            
            // The file name is fixed, so every call writes to the same ServerPie.bmp in that
            // folder. The backslash separator assumes Windows-style paths.
            chart.SaveTo(string.Format("{0}\\{1}", imagesDirPath, "ServerPie.bmp"), ImageFormat.Bmp);
            // After this line imagesDirPath holds the full bitmap path, for example
            // C:\reports\temp\ServerPie.bmp, not the folder, so anything reading the field
            // afterwards gets the file location.
            imagesDirPath = string.Format("{0}\\{1}", imagesDirPath, "ServerPie.bmp");
        }        

    }
}
