/*
 * Renders the server's most common attacks as a pie chart image for the report. CreateAttackImg
 * builds an UltraChart in code without placing it on any form, sets its style, copies each entry
 * of ServerMostCommonAttackList into a two-column DataTable, binds that table and writes the chart
 * as a BMP into a temp folder beside the output directory. It reads ServerMostCommonAttackList and
 * mOutputDirectory, so both must be set before the call. When it returns, the shared imagesDirPath
 * field holds the saved file's full path rather than a folder.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Resources;
using System.Drawing; 
using System.Drawing.Imaging; 
using System.Windows.Forms; 
using Infragistics.Win;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report.Graphics;
using Infragistics.UltraChart.Resources;
using DotDcmBusinessObjects;

namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        #region Chart Handling Methods

        /// <summary>
        /// Builds, fills and saves the attacks pie chart in one pass and returns nothing; the
        /// result is the BMP on disk plus the path left in imagesDirPath. All configuration happens
        /// between BeginInit and EndInit, data is bound only after EndInit, and saving comes last
        /// so the image reflects both the final size and the bound rows.
        /// </summary>
        private void CreateAttackImg()
        {
            // The chart is a Windows Forms control used only as a renderer here; nothing in this
            // method adds it to a form, so it is drawn solely through SaveTo.
            Infragistics.Win.UltraWinChart.UltraChart Chart = new Infragistics.Win.UltraWinChart.UltraChart();

            ((System.ComponentModel.ISupportInitialize)(Chart)).BeginInit();
            // Choosing PieChart makes the bound table's rows into slices, so most of the axis
            // settings below only shape labels and grid styling rather than slice geometry.
            Chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            // Fills the region behind the plot with an opaque colour given as alpha 255 plus red,
            // green and blue components.
            Chart.Axis.BackColor = Color.FromArgb(255, 248, 220);

            #region Axes Definition

            Chart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The ITEM_LABEL token tells the chart to print each row's own label text, which here
            // comes from the Attack_Name column.
            Chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            Chart.Axis.X.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.X.Labels.SeriesLabels.FormatString = "";
            Chart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.X.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.X.LineThickness = 1;
            Chart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.X.MajorGridLines.Visible = true;
            Chart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.X.MinorGridLines.Visible = false;
            Chart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.X.Visible = true;
            // The secondary X2 axis is styled like X but its labels and the axis itself are
            // switched off; the same pattern repeats for Y2, Z and Z2, so only X and Y are
            // visible.
            Chart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.X2.Labels.ItemFormatString = "";
            Chart.Axis.X2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.X2.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            Chart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.X2.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.X2.Labels.Visible = false;
            Chart.Axis.X2.LineThickness = 1;
            Chart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.X2.MajorGridLines.Visible = true;
            Chart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.X2.MinorGridLines.Visible = false;
            Chart.Axis.X2.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.X2.Visible = false;
            Chart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The 00.## pattern pads values to at least two integer digits and keeps up to two
            // decimals, so a value of 3.5 prints as 03.5 and 120 prints as 120.
            Chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            Chart.Axis.Y.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Y.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            Chart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Y.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Y.LineThickness = 1;
            Chart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Y.MajorGridLines.Visible = true;
            Chart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Y.MinorGridLines.Visible = false;
            // Sets a fixed interval of 10 between Y tick marks, while TickmarkStyle Smart on the
            // next line lets the chart pick the spacing itself.
            Chart.Axis.Y.TickmarkInterval = 10;
            Chart.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.Y.Visible = true;
            Chart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Y2.Labels.ItemFormatString = "";
            Chart.Axis.Y2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Y2.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            Chart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Y2.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Y2.Labels.Visible = false;
            Chart.Axis.Y2.LineThickness = 1;
            Chart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Y2.MajorGridLines.Visible = true;
            Chart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Y2.MinorGridLines.Visible = false;
            Chart.Axis.Y2.TickmarkInterval = 10;
            Chart.Axis.Y2.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.Y2.Visible = false;
            Chart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Z.Labels.ItemFormatString = "";
            Chart.Axis.Z.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Z.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            Chart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Z.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Z.Labels.Visible = false;
            Chart.Axis.Z.LineThickness = 1;
            Chart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Z.MajorGridLines.Visible = true;
            Chart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Z.MinorGridLines.Visible = false;
            Chart.Axis.Z.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.Z.Visible = false;
            Chart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Z2.Labels.ItemFormatString = "";
            Chart.Axis.Z2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Z2.Labels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            Chart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            Chart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            Chart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            Chart.Axis.Z2.Labels.SeriesLabels.Orientation = TextOrientation.Horizontal;
            Chart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            Chart.Axis.Z2.Labels.Visible = false;
            Chart.Axis.Z2.LineThickness = 1;
            Chart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            Chart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Z2.MajorGridLines.Visible = true;
            Chart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            Chart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            Chart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            Chart.Axis.Z2.MinorGridLines.Visible = false;
            Chart.Axis.Z2.TickmarkStyle = AxisTickStyle.Smart;
            Chart.Axis.Z2.Visible = false;
            // Centres any background image within the control; no background image is assigned in
            // this method.
            Chart.BackgroundImageLayout = ImageLayout.Center;
            // An alpha of 150 out of 255 draws every slice partly transparent, so the
            // Axis.BackColor fill shows through the slice colours.
            Chart.ColorModel.AlphaLevel = ((byte)(150));
            Chart.ColorModel.ColorBegin = Color.Pink;
            Chart.ColorModel.ColorEnd = Color.DarkRed;
            // CustomLinear spreads slice colours along a straight gradient from ColorBegin to
            // ColorEnd, so the first slice is close to pink and the last close to dark red,
            // whatever the number of rows.
            Chart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomLinear;

            #region Effects Enabling

            // Only the gradient effect is attached to the chart; the pie and text appearance
            // objects created next are not added to it anywhere in this method.
            Infragistics.UltraChart.Resources.Appearance.GradientEffect gradientEffect1 = new Infragistics.UltraChart.Resources.Appearance.GradientEffect();
            Infragistics.UltraChart.Resources.Appearance.PieChartAppearance pieChartAppearance1 = new Infragistics.UltraChart.Resources.Appearance.PieChartAppearance();
            Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance chartTextAppearance1 = new Infragistics.UltraChart.Resources.Appearance.ChartTextAppearance();

            // Adding the gradient to Effects applies it to every drawn slice on top of the
            // CustomLinear colours.
            Chart.Effects.Effects.Add(gradientEffect1);

            #endregion Effects Enabling

            // The legend sits at the right and, together with SpanPercentage below, takes a fixed
            // share of the chart width, leaving the rest for the pie.
            Chart.Legend.Location = LegendLocation.Right;
            Chart.Legend.Visible = true;
            // Location, Name and TabIndex are form-layout properties; since the control is never
            // placed on a form here, they do not affect the saved image.
            Chart.Location = new System.Drawing.Point(230, 80);
            Chart.Name = "ultraChart1";
            // This first size is replaced by the 530 by 150 assignment after EndInit, and only
            // that later size is in effect when SaveTo renders the bitmap.
            Chart.Size = new System.Drawing.Size(290, 142);
            Chart.TabIndex = 0;
            Chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            Chart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            Chart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            Chart.Tooltips.TooltipControl = null;
            // With the final width of 530 pixels, a 35 percent span gives the legend roughly 185
            // pixels and leaves about 345 for the pie itself.
            Chart.Legend.SpanPercentage = 35;

            #endregion Axes Definition

            #region Data Population

            // Reassigned on every loop pass, so its initial empty value is never written into the
            // table.
            String categoryName = "";
            // Column order matters for binding: the text label column comes first and the numeric
            // count column second, so the chart takes labels from Attack_Name and slice sizes from
            // Attack_Count.
            DataTable Dt = new DataTable();
            // Holds the category text after it has passed through FixLegend, not the raw
            // CategoryName.
            Dt.Columns.Add("Attack_Name", typeof(String));
            // Because this column is typed Int32, each Amount added below must convert to Int32 or
            // Rows.Add throws.
            Dt.Columns.Add("Attack_Count", typeof(Int32));

            // Rows keep the list's order, which also sets slice order and therefore where each
            // slice falls on the pink-to-dark-red range; an empty list yields a table with no
            // rows, and a null list throws at the foreach.
            foreach(AttacksL att in ServerMostCommonAttackList)
            {
                // Each category name goes through FixLegend before it reaches the table, so the
                // legend and labels show FixLegend's output, not the stored CategoryName.
                categoryName = FixLegend(att.CategoryName);
                // Duplicate category names are not merged here; two list entries with the same
                // name become two separate rows and two separate slices.
                Dt.Rows.Add(categoryName, att.Amount);
            }

            #endregion Data Population

            #region DataBinding

            ((System.ComponentModel.ISupportInitialize)(Chart)).EndInit();
            // Assigning the table after EndInit means the chart sees its complete configuration
            // before any data is attached.
            Chart.DataSource = Dt;
            // The final render size is set after initialisation and before DataBind, so layout and
            // legend span are computed for 530 by 150.
            Chart.Size = new Size(530, 150);
            // DataBind reads the table's current rows into the chart; rows added to Dt after this
            // call would not appear in the saved image.
            Chart.DataBind();
            string tempPath;

            #endregion DataBinding

            #region Saving

            {
                // Goes one level up from mOutputDirectory and into temp, then normalises the path;
                // for example an output directory of C:\out\report resolves to C:\out\temp.
                tempPath = Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));
                // CreateDirectory also creates any missing parent folders, so a temp folder whose
                // parent does not exist yet is still created.
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                // Resetting imagesDirPath to the folder here matters because the end of this
                // method overwrites it with a file path; without this reset a second call would
                // append the file name to the earlier file path.
                imagesDirPath = tempPath;
                if (!Directory.Exists(imagesDirPath))
                {
                    Directory.CreateDirectory(imagesDirPath);
                }
                // The file name is fixed, so every call writes to the same AttacksPie.bmp in that
                // temp folder, and the format is BMP regardless of anything else in the report.
                Chart.SaveTo(string.Format("{0}\\AttacksPie.bmp", imagesDirPath), ImageFormat.Bmp);
                // From here on imagesDirPath names the bitmap file itself, for example
                // C:\out\temp\AttacksPie.bmp, despite the field's name.
                imagesDirPath = string.Format("{0}\\AttacksPie.bmp", imagesDirPath);
            }

            #endregion Saving
        }

        #endregion Chart Handling Methods
    }
}
