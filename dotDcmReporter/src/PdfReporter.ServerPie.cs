/*
 * Builds the server pie chart image for the PDF report: CreateServerImg sets up an Infragistics
 * UltraChart as a pie, fills a two-column DataTable with one row per entry of
 * mServersSummariesList, and saves the rendered chart as a bitmap. Each server name goes through
 * FixLegend, which wraps it into short lines for the legend on the chart's right side. The method
 * reads mOutputDirectory and leaves the shared imagesDirPath field holding the full path of the
 * saved ServerPie.bmp. StringToHexstring is a separate helper that writes a string's ASCII bytes
 * as space-separated hex.
 */
using System;
using System.Text;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Resources;
using System.Drawing.Printing;
using System.IO;
using System.Drawing;
using System.Data;
using System.Web;
using DotDcmBusinessObjects;


namespace dotDcmReporter
{
    /// <summary>
    /// responsible for createing technical PDF reports.
    /// </summary>
    public partial class PdfReporter
    {
        /// <summary>
        /// Create Hex String from String
        /// </summary>
        /// <param name="original_string">original string</param>
        /// <returns>Hex string</returns>
        private string StringToHexstring(string original_string)
        {
            // Each byte of the input is appended as uppercase hex with no zero padding and a
            // trailing space, so "AB" (bytes 65 and 66) gives "41 42 ", and a byte of 10 gives "A
            // " rather than "0A ".
            StringBuilder result = new StringBuilder();
            // Encoding.ASCII turns every character above 127 into '?' (byte 63), so all such
            // characters come out as "3F". A null input makes GetBytes throw
            // ArgumentNullException, and an empty string gives an empty result.
            byte[] ba = Encoding.ASCII.GetBytes(original_string);
            foreach (byte value in ba)
            {
                result.AppendFormat("{0:X} ", value);

            }
            // A non-empty input always yields a result that ends with a space, because a space
            // follows every byte.
            return result.ToString();
        }

        /// <summary>
        /// wraps a legend string into lines of up to 26 characters.
        /// </summary>
        /// <param name="legend">the legend text</param>
        /// <returns>the wrapped legend, or "Unknown" when the legend is null</returns>
        private string FixLegend(string legend)
        {
            // i counts the characters on the current output line and is reset to 0 after every
            // inserted newline, so it never rises above 26.
            int i = 0;
            string sLegend = "";
            if (legend != null)
            {
                // Characters are copied one at a time in order, and a newline is inserted after
                // any character that closes a line. An empty string gives an empty result.
                foreach (char c in legend)
                {
                    i++;
                    // Hard break: the 26th character on a line is kept and followed by a newline.
                    // For example, a 30-character name with no spaces becomes 26 characters, a
                    // newline, and then the remaining 4.
                    if (i == 26)
                    {
                        sLegend += c;
                        sLegend += "\n";
                        i = 0;
                    }
                    else if (i < 26 && i > 22 && c == Convert.ToChar(" "))
                    {
                        // Reached only for a space at positions 23 to 25 of a line. The line ends
                        // early at that space, which is kept before the newline, so a name whose
                        // 24th character is a space gets a first line of exactly those 24
                        // characters.
                        sLegend += c;
                        sLegend += "\n";
                        i = 0;
                    }
                    else if (i < 26)
                        sLegend += c;
                }
            }
            else
                sLegend = "Unknown";

            // Every line of the result holds at most 26 characters, and a null legend becomes
            // "Unknown". Apart from the added newlines, the text is returned unchanged.
            return sLegend;
        }
        /// <summary>
        /// Creates the servers pie chart of attack counts and saves it as an image
        /// in the temp directory beside the output directory.
        /// </summary>
        private void CreateServerImg(int gridHeight)
        {
            // The chart is a local control that is never placed on a form and is only rendered to
            // a file at the end. BeginInit defers its initialization until EndInit, after the
            // properties and data rows are set.
            UltraChart pieChart = new UltraChart();

            ((System.ComponentModel.ISupportInitialize)(pieChart)).BeginInit();

            #region pieChart.ChartType

            // For this pie chart, the X2, Y2, Z and Z2 axes are styled below but set invisible.
            // Only X and Y are marked visible.
            pieChart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;

            #endregion ChartType
            #region pieChart.Axis

            // The axis background is given as the RGB triple 255, 248, 220. The byte casts keep
            // each component in the range 0 to 255.
            pieChart.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))),
                ((int)(((byte)(248)))), ((int)(((byte)(220)))));

            #region pieChart.Axis.X

            // The visible X and Y axes share 7-point Verdana labels in DimGray, while the hidden
            // secondary axes use Gray.
            pieChart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // <ITEM_LABEL> is a chart token that is replaced by each item's label when the chart
            // is drawn.
            pieChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            pieChart.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            pieChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.X.LineThickness = 1;
            pieChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.X.MajorGridLines.Visible = true;
            pieChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.X.MinorGridLines.Visible = false;
            pieChart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.X.Visible = true;

            #endregion pieChart.Axis.X
            #region pieChart.Axis.X2

            pieChart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.X2.Labels.ItemFormatString = "";
            pieChart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            pieChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.X2.Labels.Visible = false;
            pieChart.Axis.X2.LineThickness = 1;
            pieChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.X2.MajorGridLines.Visible = true;
            pieChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.X2.MinorGridLines.Visible = false;
            pieChart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.X2.Visible = false;

            #endregion pieChart.Axis.X2
            #region pieChart.Axis.Y

            pieChart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // Y labels format each data value. The part after the colon is a numeric format with
            // at least two integer digits and up to two decimals, so 5 shows as "05" and 12.345 as
            // "12.35".
            pieChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            pieChart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            pieChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Y.LineThickness = 1;
            pieChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Y.MajorGridLines.Visible = true;
            pieChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Y.MinorGridLines.Visible = false;
            pieChart.Axis.Y.TickmarkInterval = 10D;
            pieChart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.Y.Visible = true;

            #endregion pieChart.Axis.Y
            #region pieChart.Axis.Y2

            pieChart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Y2.Labels.ItemFormatString = "";
            pieChart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            pieChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Y2.Labels.Visible = false;
            pieChart.Axis.Y2.LineThickness = 1;
            pieChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Y2.MajorGridLines.Visible = true;
            pieChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Y2.MinorGridLines.Visible = false;
            pieChart.Axis.Y2.TickmarkInterval = 10D;
            pieChart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.Y2.Visible = false;

            #endregion pieChart.Axis.Y2
            #region pieChart.Axis.Z

            pieChart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Z.Labels.ItemFormatString = "";
            pieChart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            pieChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Z.Labels.Visible = false;
            pieChart.Axis.Z.LineThickness = 1;
            pieChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Z.MajorGridLines.Visible = true;
            pieChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Z.MinorGridLines.Visible = false;
            pieChart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.Z.Visible = false;

            #endregion pieChart.Axis.Z
            #region pieChart.Axis.Z2

            pieChart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Z2.Labels.ItemFormatString = "";
            pieChart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            pieChart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            pieChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            pieChart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            pieChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
            pieChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            pieChart.Axis.Z2.Labels.Visible = false;
            pieChart.Axis.Z2.LineThickness = 1;
            pieChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            pieChart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Z2.MajorGridLines.Visible = true;
            pieChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            pieChart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            pieChart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Dot;
            pieChart.Axis.Z2.MinorGridLines.Visible = false;
            pieChart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            pieChart.Axis.Z2.Visible = false;

            #endregion pieChart.Axis.Z2

            #endregion pieChart.Axis

            #region pieChart.BackgroundImageLayout

            pieChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;

            #endregion pieChart.BackgroundImageLayout

            // Slice colours use the CustomRandom model with Pink as the begin colour and DarkRed
            // as the end colour. An alpha of 150 out of 255 makes the slices partly transparent.
            pieChart.ColorModel.AlphaLevel = ((byte)(150));
            pieChart.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            pieChart.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            pieChart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomRandom;

            GradientEffect gradientEffect1 = new GradientEffect();
            PieChartAppearance pieChartAppearance1 = new PieChartAppearance();
            ChartTextAppearance chartTextAppearance1 = new ChartTextAppearance();
            // The gradient effect is added to the chart's effects collection, so it is applied
            // when the chart is rendered.
            pieChart.Effects.Effects.Add(gradientEffect1);

            #region pieChart.Legend

            // The legend sits to the right of the pie. Its entries are the server names wrapped by
            // FixLegend, so no legend line is longer than 26 characters.
            pieChart.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            pieChart.Legend.Visible = true;

            #endregion pieChart.Legend

            pieChart.Location = new System.Drawing.Point(230, 80);
            pieChart.Name = "ultraChart1";
            // This first size of 290 by 142 is replaced further down by 367 by gridHeight, before
            // the data is bound.
            pieChart.Size = new System.Drawing.Size(290, 142);
            pieChart.TabIndex = 0;

            #region pieChart.TitleTop

            // The top title font is set to 6.75 points. No title text is assigned in this method.
            pieChart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);

            #endregion pieChart.TitleTop
            #region pieChart.Tooltips

            pieChart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            pieChart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            pieChart.Tooltips.TooltipControl = null;
            #endregion pieChart.Tooltips

            #region pieChart.Legend.SpanPercentage

            // The legend is given a span of 45 percent, set after its location and visibility.
            pieChart.Legend.SpanPercentage = 45;
            #endregion pieChart.Legend.SpanPercentage
            #region pieChart.Data
            // sLegend is declared outside the loop. If FixLegend throws for a server, that row is
            // added with the legend left over from the previous server, or with an empty string
            // for the first server.
            string sLegend = "";
            // The table gets one row per summary, in list order. Servers with the same name stay
            // as separate rows, and an empty list gives a table with no rows.
            DataTable dt = new DataTable();
            // Server_Name holds the wrapped legend text and Attack_Count holds the server's
            // Amount.
            dt.Columns.Add("Server_Name", typeof(string));
            dt.Columns.Add("Attack_Count", typeof(int));
            // mServersSummariesList is a shared field that must be filled before this method runs.
            // A null list makes the foreach throw.
            foreach (ServerAttacksDetailedSummary asa in mServersSummariesList)
            { //try catch around the legend formatting, to prevent a crash on a bad server name
                try
                {
                    sLegend = FixLegend(asa.ServerName);
                }
                catch (Exception ex)
                {
                    // The failure is logged at Info severity together with the raw server name.
                    // The loop then goes on, so one bad name does not stop the chart from being
                    // built.
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, string.Format("FixLegend function, the value(ServerName): {0}", asa.ServerName), ex);
                }
                // The row is added whether or not FixLegend succeeded, and Amount is stored in the
                // int column Attack_Count.
                dt.Rows.Add(sLegend, asa.Amount);
            }
            ((System.ComponentModel.ISupportInitialize)(pieChart)).EndInit();
            // The data source is assigned after EndInit, but it is bound only later, once the
            // final size has been set.
            pieChart.DataSource = dt;

            #endregion pieChart.Data
            #region pieChart.Size

            //needed to change pie size
            pieChart.Size = new System.Drawing.Size(367, gridHeight);
            // DataBind reads the rows of dt into the chart at the final 367 by gridHeight size, so
            // gridHeight sets the height of the saved image in pixels.
            pieChart.DataBind();

            #endregion pieChart.Size

            #region save Server image

            // The temp folder sits beside the output directory, because ".." climbs one level. For
            // example, an output directory of C:\Reports\Out gives C:\Reports\temp. The separators
            // are backslashes, as in Windows paths.
            string dirName = Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));
            if (dirName != null)
            {
                // The temp folder is created when it is missing, and imagesDirPath is then pointed
                // at it.
                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }
                imagesDirPath = dirName;
            }
            // Makes sure whatever directory imagesDirPath names exists before the bitmap is
            // written into it.
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }
            // The chart is rendered and written in BMP format as ServerPie.bmp inside that
            // directory. The file name is fixed, so every call writes to the same file.
            pieChart.SaveTo(string.Format("{0}\\ServerPie.bmp", imagesDirPath), System.Drawing.Imaging.ImageFormat.Bmp);
            // From here on, imagesDirPath holds the full path of the image file rather than its
            // directory, so code that reads the field after this method gets the file path. The
            // next call sets it back to the temp directory before saving again.
            imagesDirPath = string.Format("{0}\\ServerPie.bmp", imagesDirPath);
            #endregion
        }
    }
}
