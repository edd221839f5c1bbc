/*
 * Builds a pie chart of attack counts per source address and saves it as a bitmap for the PDF
 * report. The chart is created in code and never added to a form: it is styled, bound to a
 * DataTable built from MostAttackedSource, resized to the height the caller passes, and written to
 * disk. Each label goes through FixLegend, and a failure there is logged rather than thrown. The
 * method reads mOutputDirectory and rebuilds the shared imagesDirPath field from it. On return,
 * imagesDirPath holds the full path of the saved image rather than the folder, so a caller must
 * read that field after this method returns and before it runs again.
 */
using System;
using System.Data;
using System.Drawing;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using System.Web;
using System.IO;
using Bravinia.Logger;
using System.Resources;



namespace dotDcmReporter
{
    public partial class PdfReporter
    {

        /// <summary>
        /// Renders the attack-source pie at a width of 367 pixels and the given gridHeight, saves
        /// it as ByAttackSource.bmp in a temp folder one level above mOutputDirectory, and leaves
        /// that file path in imagesDirPath. The file name is fixed, so each call overwrites the
        /// image from the previous call.
        /// </summary>
        private void CreateByAttackSourceImg(int gridHeight)
        {
            // A new chart is built on every call, and all styling below applies only to this
            // instance.
            UltraChart ByAttackSource = new UltraChart();
            GradientEffect gradientEffect1 = new GradientEffect();
            PieChartAppearance pieChartAppearance1 = new PieChartAppearance();
            ChartTextAppearance chartTextAppearance1 = new ChartTextAppearance();

            //ByAttackSource
            ((System.ComponentModel.ISupportInitialize)(ByAttackSource)).BeginInit();

            // Picks the pie layout. The axis settings that follow are still set on every axis, but
            // the series data drives the slices.
            ByAttackSource.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // Axis background as explicit opaque RGB components (255, 248, 220).
            ByAttackSource.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            ByAttackSource.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Shows each item's own label text on X axis labels.
            ByAttackSource.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ByAttackSource.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            // Every label set in this method uses the same vertical, left-facing orientation.
            ByAttackSource.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.X.Labels.SeriesLabels.FormatString = "";
            ByAttackSource.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.X.LineThickness = 1;
            // Alpha 255 makes the dotted major grid lines fully opaque.
            ByAttackSource.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.X.MajorGridLines.Visible = true;
            ByAttackSource.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            // Minor grid lines are configured but hidden on every axis; only major lines stay
            // enabled.
            ByAttackSource.Axis.X.MinorGridLines.Visible = false;
            ByAttackSource.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ByAttackSource.Axis.X.Visible = true;
            // The X2 block mirrors X in a lighter gray, but both its labels and the axis itself
            // are turned off below.
            ByAttackSource.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.X2.Labels.ItemFormatString = "";
            ByAttackSource.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ByAttackSource.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.X2.Labels.Visible = false;
            ByAttackSource.Axis.X2.LineThickness = 1;
            ByAttackSource.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.X2.MajorGridLines.Visible = true;
            ByAttackSource.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.X2.MinorGridLines.Visible = false;
            ByAttackSource.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // X2 stays hidden, so its styling only matters if this flag is switched on.
            ByAttackSource.Axis.X2.Visible = false;
            ByAttackSource.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Formats values with at least two integer digits and up to two decimals, so 7 shows
            // as "07" and 12.5 as "12.5".
            ByAttackSource.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ByAttackSource.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ByAttackSource.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Y.LineThickness = 1;
            ByAttackSource.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Y.MajorGridLines.Visible = true;
            ByAttackSource.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Y.MinorGridLines.Visible = false;
            // A tick interval of 10 is set alongside the Smart tickmark style on Y, and the same
            // pair is repeated on Y2.
            ByAttackSource.Axis.Y.TickmarkInterval = 10;
            ByAttackSource.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ByAttackSource.Axis.Y.Visible = true;
            ByAttackSource.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Y2.Labels.ItemFormatString = "";
            ByAttackSource.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Y2.Labels.Visible = false;
            ByAttackSource.Axis.Y2.LineThickness = 1;
            ByAttackSource.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Y2.MajorGridLines.Visible = true;
            ByAttackSource.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Y2.MinorGridLines.Visible = false;
            ByAttackSource.Axis.Y2.TickmarkInterval = 10;
            ByAttackSource.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // Y2, Z and Z2 are all hidden, so only X and Y are set visible.
            ByAttackSource.Axis.Y2.Visible = false;
            ByAttackSource.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Z.Labels.ItemFormatString = "";
            ByAttackSource.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            ByAttackSource.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            // Z labels and the Z axis are hidden, which suits a flat pie with no depth axis in
            // use.
            ByAttackSource.Axis.Z.Labels.Visible = false;
            ByAttackSource.Axis.Z.LineThickness = 1;
            ByAttackSource.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Z.MajorGridLines.Visible = true;
            ByAttackSource.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Z.MinorGridLines.Visible = false;
            ByAttackSource.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ByAttackSource.Axis.Z.Visible = false;
            ByAttackSource.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Z2.Labels.ItemFormatString = "";
            ByAttackSource.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ByAttackSource.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            ByAttackSource.Axis.Z2.Labels.Visible = false;
            ByAttackSource.Axis.Z2.LineThickness = 1;
            ByAttackSource.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ByAttackSource.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Z2.MajorGridLines.Visible = true;
            ByAttackSource.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ByAttackSource.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ByAttackSource.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            ByAttackSource.Axis.Z2.MinorGridLines.Visible = false;
            ByAttackSource.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            // Z2 ends the per-axis styling; everything after this concerns colors, legend, layout
            // and data.
            ByAttackSource.Axis.Z2.Visible = false;
            ByAttackSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Slices use a custom random color model between Pink and DarkRed, drawn at alpha 150
            // of 255, so they are partly translucent over the background.
            ByAttackSource.ColorModel.AlphaLevel = ((byte)(150));
            ByAttackSource.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            ByAttackSource.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            ByAttackSource.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomRandom;
            // Adds the gradient shading to the chart's effect list. It is created with its
            // defaults.
            ByAttackSource.Effects.Effects.Add(gradientEffect1);
            // Puts the legend to the right of the pie.
            ByAttackSource.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            // The legend takes 45 percent of the chart width. At the final width of 367 that is
            // about 165 pixels, which leaves the rest for the pie.
            ByAttackSource.Legend.SpanPercentage = 45;
            ByAttackSource.Legend.Visible = true;
            // Location, Name and TabIndex are form-layout properties set on a chart that is never
            // placed on a form here.
            ByAttackSource.Location = new System.Drawing.Point(230, 80);
            ByAttackSource.Name = "ultraChart1";
            // This starting size is replaced by 367 x gridHeight before binding, so the saved
            // image never uses 290 x 142.
            ByAttackSource.Size = new System.Drawing.Size(290, 142);
            ByAttackSource.TabIndex = 0;
            // Small font for the top title. No title text is assigned in this method.
            ByAttackSource.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ByAttackSource.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ByAttackSource.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            // Leaves no custom tooltip control attached.
            ByAttackSource.Tooltips.TooltipControl = null;
            // ByAttackSource
            string AttackerIP = "";
            // Two-column table: the string column carries the slice labels and the int column the
            // slice sizes.
            DataTable ByAttackSourceTable = new DataTable();

            ByAttackSourceTable.Columns.Add("Attack_Name", typeof(string));
            ByAttackSourceTable.Columns.Add("Attack_Count", typeof(int));

            // One row, and so one slice, per entry in MostAttackedSource, in that order. Two
            // entries with the same address still give two separate rows. An empty collection
            // binds an empty table, and the image is still saved.
            foreach (SourceAttackL SourceAttack in MostAttackedSource)
            {
                try
                {
                    // FixLegend turns the raw address into the text shown in the legend.
                    AttackerIP = FixLegend(SourceAttack.AttackerIp);

                }
                catch (Exception ex)
                {
                    // The failure is logged with the raw address and the exception, and the loop
                    // goes on, so one bad entry does not stop the chart.
                    Helper.Instance.Log.Report(LogSeverity.Error, string.Format("FixLegend function, the value(AttackerIp): {0}", SourceAttack.AttackerIp), ex);
                }

                // Adds the row even when FixLegend failed, so every source keeps its slice.
                ByAttackSourceTable.Rows.Add(AttackerIP, SourceAttack.Amount);
            }

            // The table is assigned as the data source before the size change and DataBind.
            ByAttackSource.DataSource = ByAttackSourceTable;

            // The final width is fixed at 367, and the height comes from the caller so the image
            // can match a grid's height in the report.
            ByAttackSource.Size = new Size(367, gridHeight);

            // Binding here loads the table rows into the chart before SaveTo renders it.
            ByAttackSource.DataBind();



            string currImageName;
            {
                // Resolves the temp folder as a sibling of the output directory. For example, an
                // output directory of C:\out\report gives C:\out\temp. Because imagesDirPath is
                // rebuilt from mOutputDirectory here, the file path left in it by an earlier call
                // does not affect this path.
                imagesDirPath = Path.GetFullPath(String.Format("{0}\\..\\temp", mOutputDirectory));
                // Creates the folder on first use so SaveTo has somewhere to write. An existing
                // folder is left as is.
                if (!Directory.Exists(imagesDirPath))
                    Directory.CreateDirectory(imagesDirPath);

                currImageName = imagesDirPath;
                if (!Directory.Exists(imagesDirPath))
                    Directory.CreateDirectory(imagesDirPath);
                // Renders the bound chart as a BMP at the size set above and writes it with a
                // fixed name, replacing any earlier file.
                ByAttackSource.SaveTo(String.Format("{0}\\ByAttackSource.bmp", imagesDirPath), System.Drawing.Imaging.ImageFormat.Bmp);
                // Replaces the folder path in the shared field with the full file path, for
                // example C:\out\temp\ByAttackSource.bmp, which later report code can read to
                // place the image.
                imagesDirPath = String.Format("{0}\\ByAttackSource.bmp", imagesDirPath);
            }


        }





    }
}
