/*
 * Builds report pieces for the partial HtmlReporter class from the per-server summaries held in
 * mServersSummariesList. One routine renders a per-server pie chart of attack sources to a bitmap
 * in a temp folder next to the output directory and leaves the bitmap's path in imagesDirPath.
 * Three routines turn the nested server, site, category and event summaries into lists sorted from
 * largest to smallest count: totals per attack category, per site and per client IP. Two text
 * helpers prepare raw data for HTML: one highlights a character range with 16-character line
 * breaks, and one escapes text so every non-ASCII character becomes a numeric entity.
 */
using System.Collections.Generic;
using System.Data;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using DotDcmBusinessObjects;
using System.Web;
using System;
using System.IO;
using System.Drawing;
using System.Text;


// ReSharper disable CheckNamespace
namespace dotDcmReporter
// ReSharper restore CheckNamespace
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Renders the pie for one server and saves it as a BMP. Rows come from
        /// SourceAttackerPerServer, which must already be filled for this server. They are added
        /// once for each entry in mServersSummariesList whose ServerName equals Server_Name, so no
        /// match gives an empty table. The bitmap path is left in imagesDirPath.
        /// </summary>
        private void CreateServerSourceAttackerPie(string Server_Name)
        {
            // The control is built in code and is never shown on a form; it is used only to draw
            // the image that SaveTo writes.
            var ScatterChart = new UltraChart();
            // Added to the chart's effects further down so that the pie slices are drawn with a
            // gradient fill.
            var GradientEffect = new GradientEffect();

            #region Scatterchart step 1. BeginInit.

            var appearance = new PieChartAppearance();
            var titleAppearance = new ChartTextAppearance();

            ((System.ComponentModel.ISupportInitialize)(ScatterChart)).BeginInit();
            // 
            // ultraChart1
            // 
            ScatterChart.ChartType = ChartType.PieChart;

            #region Axis setting.

            // 
            // Axis
            // 
            ScatterChart.Axis.BackColor = Color.FromArgb(255, 248, 220);
            // 
            // Axis.X
            // 
            ScatterChart.Axis.X.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.X.Labels.FontColor = Color.DimGray;
            ScatterChart.Axis.X.Labels.HorizontalAlign = StringAlignment.Near;
            // The token is replaced by each item's label when the axis text is drawn.
            ScatterChart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            ScatterChart.Axis.X.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.X.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.X.Labels.SeriesLabels.FontColor = Color.DimGray;
            ScatterChart.Axis.X.Labels.SeriesLabels.FormatString = "";
            ScatterChart.Axis.X.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.X.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.X.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.X.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.X.LineThickness = 1;
            ScatterChart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            ScatterChart.Axis.X.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.X.MajorGridLines.Visible = true;
            ScatterChart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            ScatterChart.Axis.X.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.X.MinorGridLines.Visible = false;
            ScatterChart.Axis.X.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.X.Visible = true;
            // 
            // Axis.X2
            // 
            ScatterChart.Axis.X2.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.X2.Labels.FontColor = Color.Gray;
            ScatterChart.Axis.X2.Labels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.X2.Labels.ItemFormatString = "";
            ScatterChart.Axis.X2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.X2.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.X2.Labels.SeriesLabels.FontColor = Color.Gray;
            ScatterChart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            ScatterChart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.X2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.X2.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.X2.Labels.Visible = false;
            ScatterChart.Axis.X2.LineThickness = 1;
            ScatterChart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.X2.MajorGridLines.Color = Color.Gainsboro;
            ScatterChart.Axis.X2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.X2.MajorGridLines.Visible = true;
            ScatterChart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.X2.MinorGridLines.Color = Color.LightGray;
            ScatterChart.Axis.X2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.X2.MinorGridLines.Visible = false;
            ScatterChart.Axis.X2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.X2.Visible = false;
            // 
            // Axis.Y
            // 
            ScatterChart.Axis.Y.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Y.Labels.FontColor = Color.DimGray;
            ScatterChart.Axis.Y.Labels.HorizontalAlign = StringAlignment.Near;
            // The token is replaced by the data value, formatted with the pattern after the colon.
            ScatterChart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            ScatterChart.Axis.Y.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Y.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Y.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Y.Labels.SeriesLabels.FontColor = Color.DimGray;
            ScatterChart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            ScatterChart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Y.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Y.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Y.LineThickness = 1;
            ScatterChart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Y.MajorGridLines.Color = Color.Gainsboro;
            ScatterChart.Axis.Y.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Y.MajorGridLines.Visible = true;
            ScatterChart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Y.MinorGridLines.Color = Color.LightGray;
            ScatterChart.Axis.Y.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Y.MinorGridLines.Visible = false;
            // The same interval of 10 is set on Y2 below, so both vertical axes stay consistent if
            // either is shown.
            ScatterChart.Axis.Y.TickmarkInterval = 10;
            ScatterChart.Axis.Y.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.Y.Visible = true;
            // 
            // Axis.Y2
            // 
            ScatterChart.Axis.Y2.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Y2.Labels.FontColor = Color.Gray;
            ScatterChart.Axis.Y2.Labels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Y2.Labels.ItemFormatString = "";
            ScatterChart.Axis.Y2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Y2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Y2.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Y2.Labels.SeriesLabels.FontColor = Color.Gray;
            ScatterChart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            ScatterChart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Y2.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Y2.Labels.Visible = false;
            ScatterChart.Axis.Y2.LineThickness = 1;
            ScatterChart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Y2.MajorGridLines.Color = Color.Gainsboro;
            ScatterChart.Axis.Y2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Y2.MajorGridLines.Visible = true;
            ScatterChart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Y2.MinorGridLines.Color = Color.LightGray;
            ScatterChart.Axis.Y2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Y2.MinorGridLines.Visible = false;
            ScatterChart.Axis.Y2.TickmarkInterval = 10;
            ScatterChart.Axis.Y2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.Y2.Visible = false;
            // 
            // Axis.Z
            // 
            ScatterChart.Axis.Z.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Z.Labels.FontColor = Color.DimGray;
            ScatterChart.Axis.Z.Labels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Z.Labels.ItemFormatString = "";
            ScatterChart.Axis.Z.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Z.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Z.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Z.Labels.SeriesLabels.FontColor = Color.DimGray;
            ScatterChart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Z.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Z.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Z.Labels.Visible = false;
            ScatterChart.Axis.Z.LineThickness = 1;
            ScatterChart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Z.MajorGridLines.Color = Color.Gainsboro;
            ScatterChart.Axis.Z.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Z.MajorGridLines.Visible = true;
            ScatterChart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Z.MinorGridLines.Color = Color.LightGray;
            ScatterChart.Axis.Z.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Z.MinorGridLines.Visible = false;
            ScatterChart.Axis.Z.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.Z.Visible = false;
            // 
            // Axis.Z2
            // 
            ScatterChart.Axis.Z2.Labels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Z2.Labels.FontColor = Color.Gray;
            ScatterChart.Axis.Z2.Labels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Z2.Labels.ItemFormatString = "";
            ScatterChart.Axis.Z2.Labels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Z2.Labels.SeriesLabels.Font = new Font("Verdana", 7F);
            ScatterChart.Axis.Z2.Labels.SeriesLabels.FontColor = Color.Gray;
            ScatterChart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = StringAlignment.Near;
            ScatterChart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = Infragistics.UltraChart.Shared.Styles.AxisLabelLayoutBehaviors.Auto;
            ScatterChart.Axis.Z2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            ScatterChart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Z2.Labels.VerticalAlign = StringAlignment.Center;
            ScatterChart.Axis.Z2.Labels.Visible = false;
            ScatterChart.Axis.Z2.LineThickness = 1;
            ScatterChart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Z2.MajorGridLines.Color = Color.Gainsboro;
            ScatterChart.Axis.Z2.MajorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Z2.MajorGridLines.Visible = true;
            ScatterChart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            ScatterChart.Axis.Z2.MinorGridLines.Color = Color.LightGray;
            ScatterChart.Axis.Z2.MinorGridLines.DrawStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            ScatterChart.Axis.Z2.MinorGridLines.Visible = false;
            ScatterChart.Axis.Z2.TickmarkStyle = Infragistics.UltraChart.Shared.Styles.AxisTickStyle.Smart;
            ScatterChart.Axis.Z2.Visible = false;
            // 
            
            #endregion Axis
            
            ScatterChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // An alpha of 150 out of 255 makes the slice colours partly translucent.
            ScatterChart.ColorModel.AlphaLevel = ((byte)(150));
            ScatterChart.ColorModel.ColorBegin = Color.Pink;
            ScatterChart.ColorModel.ColorEnd = Color.DarkRed;
            // Slice colours are spread evenly from ColorBegin (Pink) to ColorEnd (DarkRed), so
            // each slice gets its own shade between the two.
            ScatterChart.ColorModel.ModelStyle = ColorModels.LinearGradient;
            ScatterChart.Effects.Effects.Add(GradientEffect);
            // With the legend on the right and a SpanPercentage of 35, roughly a third of the
            // chart width goes to the legend and the rest to the pie.
            ScatterChart.Legend.Location = Infragistics.UltraChart.Shared.Styles.LegendLocation.Right;
            ScatterChart.Legend.Visible = true;
            ScatterChart.Location = new System.Drawing.Point(230, 80);
            ScatterChart.Name = "ultraChart1";
            // This size applies only during initialization; it is replaced by 530x150 before
            // binding, and that later size is the one the saved image uses.
            ScatterChart.Size = new System.Drawing.Size(290, 142);
            ScatterChart.TabIndex = 0;
            ScatterChart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            ScatterChart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            ScatterChart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            ScatterChart.Tooltips.TooltipControl = null;
            ScatterChart.Legend.SpanPercentage = 35;
            #endregion

            // Holds the label for the row being added; it is overwritten on each pass.
            string legendItems = "";
            // The chart reads this table after binding: the string column supplies the slice
            // labels and the int column supplies the slice sizes.
            DataTable tableResults = new DataTable();
            tableResults.Columns.Add("Site_Name", typeof(string));
            tableResults.Columns.Add("Attack_Count", typeof(int));

            // The outer loop only checks that Server_Name is a known server; the rows themselves
            // come from SourceAttackerPerServer, not from serverItem.
            foreach (ServerAttacksDetailedSummary serverItem in mServersSummariesList)
            {
                if(serverItem.ServerName == Server_Name)
                {
                    foreach (AttacksL attackObject in SourceAttackerPerServer)
                    {
                        // The category name is passed through FixLegend before it is used as the
                        // row label, so the legend shows FixLegend's result rather than the raw
                        // name.
                        legendItems = FixLegend(attackObject.CategoryName);
                        // Amount goes into the int column, so it has to be convertible to int when
                        // the row is added.
                        tableResults.Rows.Add(legendItems, attackObject.Amount);
                    }
                }
            }

            ((System.ComponentModel.ISupportInitialize)(ScatterChart)).EndInit();
            // The data source is set only after EndInit, once every appearance property set above
            // has taken effect.
            ScatterChart.DataSource = tableResults;
            // Widening from 290 to 530 pixels before DataBind gives the pie and the right-hand
            // legend room in the saved image.
            ScatterChart.Size = new System.Drawing.Size(530, 150);
            // Binding draws the chart from tableResults; it has to happen before SaveTo, or the
            // saved image would not show this data.
            ScatterChart.DataBind();
            {
                // GetFullPath resolves the "..", so an output directory of C:\reports\out gives
                // C:\reports\temp, a sibling folder rather than a subfolder.
                string pathName = Path.GetFullPath(string.Format("{0}\\..\\temp", mOutputDirectory));
                if (!Directory.Exists(pathName))
                {
                    Directory.CreateDirectory(pathName);
                }
                // imagesDirPath is shared with the rest of the class and holds the folder only
                // until the file name is appended below.
                imagesDirPath = pathName;

                if (!Directory.Exists(imagesDirPath))
                {
                    Directory.CreateDirectory(imagesDirPath);
                }
                
                // The file is named after the server, so a server named web01 gives
                // ...\temp\web01_source_attack.bmp, and a later call for the same server
                // overwrites it.
                ScatterChart.SaveTo(string.Format("{0}\\{1}_source_attack.bmp", imagesDirPath, Server_Name), System.Drawing.Imaging.ImageFormat.Bmp);
                // After this line imagesDirPath holds the full bitmap path rather than the folder;
                // the next call rebuilds the folder from mOutputDirectory, so this does not change
                // where later files go.
                imagesDirPath = string.Format("{0}\\{1}_source_attack.bmp", imagesDirPath, Server_Name);
            }
        }

        /// <summary>
        /// Encodes matchdata for HTML and wraps the characters at positions start to end-1 in a
        /// yellow highlight span. For "abcdefgh" with start 2 and end 5 it gives ab&lt;span
        /// …&gt;cde&lt;/span&gt;fgh. The span closes at the first character at position end, so a
        /// range that runs to the last character leaves the span open.
        /// </summary>
        private string GetMatchingString(int start, int end, string matchdata)
        {
            // count is the position of the current input character; linesize counts characters on
            // the current output line and is reset at each break.
            int count = 0;
            int linesize = 0;

            string retval = "";

            foreach (char c in matchdata)
            {
                // The three branches are mutually exclusive and each gets the same line-break
                // check, so wrapping goes on across the highlight boundaries.
                if (count < start)
                {
                    // A break is added before the 17th character of a line, so 40 input characters
                    // come out as lines of 16, 16 and 8.
                    if (linesize == 16)
                    {
                        retval = retval + "<br>";
                        linesize = 0;
                    }
                    retval = retval + HtmlEncode(c.ToString());
                }

                if (count >= start && count < end)
                {
                    // The opening tag is written before any line break, so when a highlight starts
                    // on a line boundary the <br> falls inside the span.
                    if (count == start)
                        retval = retval + "<span style=\"background-color: yellow;\">";

                    if (linesize == 16)
                    {
                        retval = retval + "<br>";
                        linesize = 0;
                    }

                    retval = retval + HtmlEncode(c.ToString());
                }

                if (count >= end)
                {
                    // The closing tag goes in only at exactly position end, before that character
                    // is written, so the character at end is not highlighted.
                    if (count == end)
                        retval = retval + "</span>";

                    if (linesize == 16)
                    {
                        retval = retval + "<br>";
                        linesize = 0;
                    }

                    retval = retval + HtmlEncode(c.ToString());
                }


                count = count + 1;
                // linesize counts input characters, not encoded output, so an entity such as &amp;
                // still takes one position on the line.
                linesize = linesize + 1;
            }

            return retval;
        }

        /// <summary>
        /// Returns the ASCII bytes of the text as uppercase hex, each followed by a space. "AZ"
        /// gives "41 5A " and a newline gives "A ", because {0:X} adds no leading zero. Characters
        /// outside ASCII are each encoded by Encoding.ASCII as '?', which shows up as 3F.
        /// </summary>
        private string StringToHexstring(string original_string)
        {
            var builder = new System.Text.StringBuilder();
            byte[] rawBytes = System.Text.Encoding.ASCII.GetBytes(original_string);
            foreach (byte b in rawBytes)
            {
                builder.AppendFormat("{0:X} ", b);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Standard HTML encoding runs first. Any character still above 127 is then turned into a
        /// decimal entity, so é becomes &amp;#233; and the result contains only ASCII characters.
        /// </summary>
        public string HtmlEncode(string text)
        {
            // iterate over the string checking for non ASCII chars
            char[] chars = HttpUtility.HtmlEncode(text).ToCharArray();
            // The builder starts 10% larger than the input to allow for entities: 100 characters
            // reserve 110. This is only a starting capacity, and the builder grows when more is
            // needed.
            StringBuilder sb = new StringBuilder(text.Length + (int)(text.Length * 0.1));
            foreach (char c in chars)
            {
                int value = Convert.ToInt32(c);
                if (value > 127)
                    sb.AppendFormat("&#{0};", value);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Adds up attack amounts per category across every server and site into the serversAttacks
        /// field, then appends one entry per category to ServerMostCommonAttackList, largest first.
        /// Neither collection is cleared here, so a second call adds to existing totals and appends
        /// a second set of entries.
        /// </summary>
        public void MostCommonAttackTypeList()
        {

            foreach (ServerAttacksDetailedSummary serverItem in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary siteItem in serverItem.SitesSummaries)
                {
                    foreach (CategoryAttacksDetailedSummary attackItem in siteItem.AttacksCategories)
                    {
                        if (serversAttacks.ContainsKey(attackItem.Category))
                        {
                            // Categories with the same name under different sites or servers are
                            // merged: amounts 4 and 6 give a total of 10.
                            serversAttacks[attackItem.Category] = serversAttacks[attackItem.Category] + attackItem.Amount;
                        }
                        else
                        {
                            serversAttacks[attackItem.Category] = attackItem.Amount;
                        }
                    }
                }
            }

            // AttacksL is a value type: fields of the unassigned local can be set directly, and
            // each Add stores a copy, so reusing item does not change entries already added.
            AttacksL item;
            foreach (var pair in serversAttacks)
            {
                item.CategoryName = pair.Key;
                // The total is cast to int when it is stored.
                item.Amount = (int)pair.Value;
                ServerMostCommonAttackList.Add(item);
            }
            // Comparing next against original sorts in descending order, so amounts 3, 9 and 5
            // come out as 9, 5 and 3. Because List.Sort is not stable, equal amounts can end up in
            // any order.
            ServerMostCommonAttackList.Sort(delegate(AttacksL original, AttacksL next)
            {
                return next.Amount.CompareTo(original.Amount);
            });

        }

        /// <summary>
        /// Adds one entry per site to WebMostCommonAttackList, using the site name and the site's
        /// own AttacksAmount, then sorts the list from the highest count down. Sites with the same
        /// name on different servers stay as separate entries.
        /// </summary>
        private void AllMostCommonWebAttacks()
        {
           Dictionary<string, long> curentServerAttacks = new Dictionary<string, long>();
           AttacksL item;
            foreach (ServerAttacksDetailedSummary serverItem in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary siteItem in serverItem.SitesSummaries)
                {
                    // CategoryName holds the site name here, which reuses the same AttacksL shape
                    // as the category list.
                    item.CategoryName = siteItem.SiteName;
                    item.Amount = siteItem.AttacksAmount;
                    WebMostCommonAttackList.Add(item);
                }
            }

            // Descending order as in the category list: 2, 7 and 4 become 7, 4 and 2.
            WebMostCommonAttackList.Sort(delegate(AttacksL original, AttacksL next)
            {
                return next.Amount.CompareTo(original.Amount);
            });
        }

        /// <summary>
        /// Counts attack events per client IP across all servers, sites and categories, then
        /// appends one entry per IP to MostAttackedSource, highest count first. The counting
        /// dictionary is local, so counts start from zero on each call, but MostAttackedSource
        /// itself is added to rather than replaced.
        /// </summary>
        public void MostAttackedSourceList()
        {

            Dictionary<string, long> SourceAttacks = new Dictionary<string, long>();
            foreach (ServerAttacksDetailedSummary serverItem in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary siteItem in serverItem.SitesSummaries)
                {
                    foreach (CategoryAttacksDetailedSummary attackItem in siteItem.AttacksCategories)
                    {
                        // Each event counts as one, whatever the category's Amount is, so the
                        // totals reflect listed events only.
                        foreach (AttackEvent attackEventItem in attackItem.Attacks)
                        {
                            // Events from A, B and A give A=2 and B=1; the key is the address
                            // string exactly as stored, so differently written forms of one
                            // address are counted separately.
                            if (SourceAttacks.ContainsKey(attackEventItem.ClientIPAddress))
                            {
                                SourceAttacks[attackEventItem.ClientIPAddress]++;
                            }
                            else
                            {
                                SourceAttacks[attackEventItem.ClientIPAddress] = 1;
                            }
                        }
                    }
                }
            }

            // SourceAttackL is a value type, like AttacksL, so each Add stores a separate copy of
            // item.
            SourceAttackL item;
            foreach (var pair in SourceAttacks)
            {
                item.AttackerIp = pair.Key;
                item.Amount = (int)pair.Value;
                MostAttackedSource.Add(item);
            }
            // Sorted with the most frequent IP first; IPs with equal counts have no fixed order.
            MostAttackedSource.Sort(delegate(SourceAttackL original, SourceAttackL next)
            {
                return next.Amount.CompareTo(original.Amount);
            });
        }

    }
}
