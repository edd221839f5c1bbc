/*
 * Builds report material from the attack summaries held in mServersSummariesList.
 * CreateSiteAttackImg filters that list down to one server and one site, puts each attack category
 * and its amount into a two-column DataTable, binds the table to a pie chart and saves the chart
 * as a bitmap, leaving the file path in imagesDirPath. The other methods aggregate the same
 * summaries into ranked lists: per site across all servers, per category across all servers or one
 * server, and per client IP address by event count. Each of them sorts its list by amount, largest
 * first. None of these methods clears its target list or dictionary, so repeated calls add to
 * whatever earlier calls left there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Graphics;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.Win.UltraWinChart;

using DotDcmBusinessObjects;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        /// <summary>
        /// Renders the attack categories of one site on one server as a pie chart and writes it to
        /// a bitmap in a temp folder next to mOutputDirectory. The chart width is fixed at 367
        /// pixels and gridHeight becomes its height. When the method returns, imagesDirPath holds
        /// the full path of the bitmap file, not the directory.
        /// </summary>
        private void CreateSiteAttackImg(int serverID, string SiteName, int gridHeight)
        {
            // The control is built in code and is not added to any form here; it serves only to
            // render the image that SaveTo writes.
            UltraChart chart = new UltraChart();
            //full settings
            GradientEffect ge = new GradientEffect();
            PieChartAppearance pie = new PieChartAppearance();
            ChartTextAppearance cha = new ChartTextAppearance();

            ((System.ComponentModel.ISupportInitialize)(chart)).BeginInit();
            // The pie type decides how the bound table is drawn. The long run of axis settings
            // that follows sets fonts, label layout and grid lines for X, Y, Z and their secondary
            // axes, and only X and Y are made visible.
            chart.ChartType = ChartType.PieChart;
            chart.Axis.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(248)))), ((int)(((byte)(220)))));
            chart.Axis.X.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            chart.Axis.X.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.X.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.X.Labels.SeriesLabels.FormatString = "";
            chart.Axis.X.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X.LineThickness = 1;
            chart.Axis.X.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.X.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.X.MajorGridLines.Visible = true;
            chart.Axis.X.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.X.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.X.MinorGridLines.Visible = false;
            chart.Axis.X.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.X.Visible = true;
            chart.Axis.X2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X2.Labels.ItemFormatString = "";
            chart.Axis.X2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.X2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.X2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            chart.Axis.X2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.X2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.X2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.X2.Labels.Visible = false;
            chart.Axis.X2.LineThickness = 1;
            chart.Axis.X2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.X2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.X2.MajorGridLines.Visible = true;
            chart.Axis.X2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.X2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.X2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.X2.MinorGridLines.Visible = false;
            chart.Axis.X2.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.X2.Visible = false;
            chart.Axis.Y.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            // The "00.##" part pads Y labels to at least two integer digits and shows up to two
            // decimals, so 7.5 appears as 07.5.
            chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.##>";
            chart.Axis.Y.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Y.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            chart.Axis.Y.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y.LineThickness = 1;
            chart.Axis.Y.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Y.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Y.MajorGridLines.Visible = true;
            chart.Axis.Y.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Y.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Y.MinorGridLines.Visible = false;
            chart.Axis.Y.TickmarkInterval = 10;
            chart.Axis.Y.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.Y.Visible = true;
            chart.Axis.Y2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y2.Labels.ItemFormatString = "";
            chart.Axis.Y2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Y2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Y2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            chart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Y2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Y2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Y2.Labels.Visible = false;
            chart.Axis.Y2.LineThickness = 1;
            chart.Axis.Y2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Y2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Y2.MajorGridLines.Visible = true;
            chart.Axis.Y2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Y2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Y2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Y2.MinorGridLines.Visible = false;
            chart.Axis.Y2.TickmarkInterval = 10;
            chart.Axis.Y2.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.Y2.Visible = false;
            chart.Axis.Z.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z.Labels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z.Labels.ItemFormatString = "";
            chart.Axis.Z.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Z.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z.Labels.SeriesLabels.FontColor = System.Drawing.Color.DimGray;
            chart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z.Labels.Visible = false;
            chart.Axis.Z.LineThickness = 1;
            chart.Axis.Z.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Z.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Z.MajorGridLines.Visible = true;
            chart.Axis.Z.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Z.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Z.MinorGridLines.Visible = false;
            chart.Axis.Z.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.Z.Visible = false;
            chart.Axis.Z2.Labels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z2.Labels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z2.Labels.ItemFormatString = "";
            chart.Axis.Z2.Labels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z2.Labels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Z2.Labels.SeriesLabels.Font = new System.Drawing.Font("Verdana", 7F);
            chart.Axis.Z2.Labels.SeriesLabels.FontColor = System.Drawing.Color.Gray;
            chart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            chart.Axis.Z2.Labels.SeriesLabels.Layout.Behavior = AxisLabelLayoutBehaviors.Auto;
            chart.Axis.Z2.Labels.SeriesLabels.Orientation = TextOrientation.VerticalLeftFacing;
            chart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            chart.Axis.Z2.Labels.Visible = false;
            chart.Axis.Z2.LineThickness = 1;
            chart.Axis.Z2.MajorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z2.MajorGridLines.Color = System.Drawing.Color.Gainsboro;
            chart.Axis.Z2.MajorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Z2.MajorGridLines.Visible = true;
            chart.Axis.Z2.MinorGridLines.AlphaLevel = ((byte)(255));
            chart.Axis.Z2.MinorGridLines.Color = System.Drawing.Color.LightGray;
            chart.Axis.Z2.MinorGridLines.DrawStyle = LineDrawStyle.Dot;
            chart.Axis.Z2.MinorGridLines.Visible = false;
            chart.Axis.Z2.TickmarkStyle = AxisTickStyle.Smart;
            chart.Axis.Z2.Visible = false;
            chart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            // Slice colours come from the PureRandom colour model. An alpha of 150 out of 255
            // leaves them partly transparent.
            chart.ColorModel.AlphaLevel = ((byte)(150));
            chart.ColorModel.ColorBegin = System.Drawing.Color.Pink;
            chart.ColorModel.ColorEnd = System.Drawing.Color.DarkRed;
            chart.ColorModel.ModelStyle = ColorModels.PureRandom;
            // Adds the gradient effect created above to the rendered slices.
            chart.Effects.Effects.Add(ge);
            chart.Legend.Location = LegendLocation.Right;
            chart.Legend.Visible = true;
            // Location, Name and TabIndex only matter for form layout. The size set here is
            // replaced after EndInit by 367 by gridHeight.
            chart.Location = new System.Drawing.Point(230, 80);
            chart.Name = "ultraChart1";
            chart.Size = new System.Drawing.Size(290, 142);
            chart.TabIndex = 0;
            chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
            chart.Tooltips.HighlightFillColor = System.Drawing.Color.DimGray;
            chart.Tooltips.HighlightOutlineColor = System.Drawing.Color.DarkGray;
            chart.Tooltips.TooltipControl = null;

           
            // The legend sits on the right and takes 45 percent of the chart area, which leaves
            // the rest for the pie.
            chart.Legend.SpanPercentage = 45;
            // temp carries the legend label for the row being added. It is declared outside the
            // loops, so it keeps its value from one category to the next.
            string temp = "";
            // The string column supplies the slice labels and the Int32 column supplies the slice
            // sizes. Despite its name, Server_Name holds category labels returned by FixLegend.
            DataTable data = new DataTable();
            data.Columns.Add("Server_Name", typeof(System.String));
            data.Columns.Add("Attack_Count", typeof(System.Int32));

            // A row is added only for the server whose ServerID matches and, inside it, for every
            // site whose SiteName equals the argument under the case-sensitive ordinal string ==.
            // If nothing matches, the table stays empty and the chart is bound with no rows.
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                if (serverSummary.ServerID == serverID)
                {
                    for (int j = 0; j < serverSummary.SitesSummaries.Count; j++)
                        if (serverSummary.SitesSummaries[j].SiteName == SiteName)
                        {
                            // Each category becomes one slice sized by its Amount. For example,
                            // categories with amounts 4 and 6 give slices of 40 and 60 percent.
                            foreach (CategoryAttacksDetailedSummary AttackCategory in serverSummary.SitesSummaries[j].AttacksCategories)
                            {
                                // A failure in FixLegend is logged at Fatal severity but does not
                                // stop the chart. The row is still added, using the label left in
                                // temp from the previous category, or "" for the first one.
                                try
                                {
                                    temp = FixLegend(AttackCategory.Category);
                                }
                                catch (Exception ex)
                                {
                                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Fatal, string.Format("FixLegend function, the value(AttackCategory): {0}", AttackCategory.Category), ex);
                                }
                                data.Rows.Add(temp,
                                                AttackCategory.Amount);
                            }
                        }
                }
                
            }
            ((System.ComponentModel.ISupportInitialize)(chart)).EndInit();
            // The final size is applied before DataBind, so rendering uses the height passed in by
            // the caller.
            chart.DataSource = data;
            chart.Size = new Size(367, gridHeight);
            chart.DataBind();

            // The path climbs one level from mOutputDirectory and then goes into temp, so an
            // output directory X\out resolves to X\temp as an absolute path.
            string imgPath = Path.GetFullPath(string.Format(@"{0}\..\temp", mOutputDirectory));
            if (!System.IO.Directory.Exists(imgPath))
            {
                System.IO.Directory.CreateDirectory(imgPath);
            }
            
            // imagesDirPath first names the directory so the file name can be built from it. Once
            // the image is saved, it is replaced by the full file path.
            imagesDirPath = imgPath;
           
            if (!Directory.Exists(imagesDirPath))
            {
                Directory.CreateDirectory(imagesDirPath);
            }
           
            // The file name joins serverID and ImageWebSiteNameCounter with no separator, so
            // server 5 and counter 2 give 52.bmp. The counter is not changed here, so it must be
            // changed between calls for the same server; otherwise a later chart overwrites the
            // earlier file.
            chart.SaveTo(string.Format(@"{0}\{1}{2}.bmp", imagesDirPath, serverID, ImageWebSiteNameCounter), System.Drawing.Imaging.ImageFormat.Bmp);
           
            // From here on, imagesDirPath points at the saved bitmap itself.
            imagesDirPath = string.Format(@"{0}\{1}{2}.bmp", imagesDirPath, serverID, ImageWebSiteNameCounter);
                  
        }

        /// <summary>
        /// Fills WebMostCommonAttackList with one entry per site across all servers. CategoryName
        /// holds the site name and Amount holds the site's AttacksAmount. MostCommonWebAttacks
        /// fills the same list with categories, so the two kinds of entries mix if both methods run
        /// without the list being cleared.
        /// </summary>
        private void AllMostCommonWebAttacks()
        {     
            Dictionary<string, long> oCategoryAttacksAmount = new Dictionary<string, long>();
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary ssummary in serverSummary.SitesSummaries)
                {
                    AttacksL oAttacksL = new AttacksL();
                   
                        oAttacksL.CategoryName = ssummary.SiteName;
                        oAttacksL.Amount = ssummary.AttacksAmount;
                    WebMostCommonAttackList.Add(oAttacksL);
                        
                }
            }
            // The comparator puts o2 before o1, which gives descending order: amounts 3, 7 and 5
            // sort to 7, 5, 3. List.Sort is not stable, so entries with equal amounts may come out
            // in any order.
            WebMostCommonAttackList.Sort(delegate(AttacksL o1, AttacksL o2)
           {
           return o2.Amount.CompareTo(o1.Amount);
           });
        }

        /// <summary>
        /// Adds up Amount per attack category across every server and site into the serversAttacks
        /// field. It then copies the totals into ServerMostCommonAttackList, ordered by total from
        /// largest to smallest.
        /// </summary>
        private void MostCommonAttackTypeList()
        {
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary ssummary in serverSummary.SitesSummaries)
                {
                    foreach (CategoryAttacksDetailedSummary csummary in ssummary.AttacksCategories)
                    {
                        // Starts a category's total at its first Amount and adds later amounts to
                        // it. For example, SQL 3 on one site and SQL 4 on another give a total of
                        // 7.
                        if (serversAttacks.ContainsKey(csummary.Category))
                        {
                            serversAttacks[csummary.Category] += csummary.Amount;
                        }
                        else
                        {
                            // serversAttacks is a field and is not reset here, so a second call
                            // adds to the totals of the first.
                            serversAttacks[csummary.Category] = csummary.Amount;
                        }
                    }
                }
            }
            AttacksL oAttacksL = new AttacksL();
            foreach (KeyValuePair<string,long> keyValue in serversAttacks)
            {
                oAttacksL.CategoryName = keyValue.Key;
                // The long total is cast to int for Amount.
                oAttacksL.Amount = (int)keyValue.Value;
                ServerMostCommonAttackList.Add(oAttacksL);
            }
            // The list is sorted in descending order by Amount. Entries left in the list by
            // earlier calls are reordered together with the new ones.
            ServerMostCommonAttackList.Sort(delegate(AttacksL o1, AttacksL o2)
            {
            return o2.Amount.CompareTo(o1.Amount);
            });
        }

        /// <summary>
        /// Counts attack events per client IP address across all servers, sites and categories.
        /// Each AttackEvent adds 1, whatever the category's Amount is. The counts are then appended
        /// to MostAttackedSource in descending order.
        /// </summary>
        private void MostAttackedSourceList()
        {
            // The dictionary is local, so counts start from zero on each call, but
            // MostAttackedSource itself is not cleared.
            Dictionary<string, long> ips = new Dictionary<string, long>();
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary ssummary in serverSummary.SitesSummaries)
                {
                    foreach (CategoryAttacksDetailedSummary csummary in ssummary.AttacksCategories)
                    {
                        foreach (AttackEvent aEvent in csummary.Attacks)
                        {
                            // Dictionary throws ArgumentNullException on a null key, so an event
                            // whose ClientIPAddress is null stops the method here. For example,
                            // three events from the same address give that address a count of 3.
                            if (ips.ContainsKey(aEvent.ClientIPAddress))
                            {
                                ips[aEvent.ClientIPAddress] += 1;
                            }
                            else
                            {
                                ips[aEvent.ClientIPAddress] = 1;
                            }
                        }
                    }
                }
            }
            SourceAttackL oSourceAttackL = new SourceAttackL();
            foreach (KeyValuePair<string, long> keyValue in ips)
            {
                oSourceAttackL.AttackerIp = keyValue.Key;
                oSourceAttackL.Amount = (int)keyValue.Value;
                MostAttackedSource.Add(oSourceAttackL);
            }
            // The list is sorted by event count, highest first. As with the other lists, ties come
            // out in no fixed order.
            MostAttackedSource.Sort(delegate(SourceAttackL o1, SourceAttackL o2)
            {
            return o2.Amount.CompareTo(o1.Amount);
            });

        }

        /// <summary>
        /// Works the same way as MostCommonAttackTypeList but counts only the server whose ServerID
        /// equals server_id. Category totals go into a local dictionary, so they restart on every
        /// call, and are then appended to WebMostCommonAttackList.
        /// </summary>
        private void MostCommonWebAttacks(int server_id)
        {
            Dictionary<string, long> oCategoryAttacksAmount = new Dictionary<string, long>();
            foreach (ServerAttacksDetailedSummary serverSummary in mServersSummariesList)
            {
                // If no server matches server_id, the dictionary stays empty and nothing is added,
                // although the existing list is still sorted.
                if (serverSummary.ServerID == server_id)
                {
                    foreach (SiteAttacksDetailedSummary ssummary in serverSummary.SitesSummaries)
                    {
                        foreach (CategoryAttacksDetailedSummary csummary in ssummary.AttacksCategories)
                        {
                            // Sums the Amount of each category across all sites of the chosen
                            // server. For example, XSS 2 on one site and XSS 5 on another give 7.
                            if (oCategoryAttacksAmount.ContainsKey(csummary.Category))
                            {
                                oCategoryAttacksAmount[csummary.Category] += csummary.Amount;
                            }
                            else
                            {
                                oCategoryAttacksAmount[csummary.Category] = csummary.Amount;
                            }
                        }
                    }
                }
            }

            AttacksL oAttacksL = new AttacksL();
            foreach (KeyValuePair<string,long> keyValue in oCategoryAttacksAmount)
            {
                oAttacksL.CategoryName = keyValue.Key;
                // The long total is cast to int for Amount, as in the other aggregation methods.
                oAttacksL.Amount = (int)keyValue.Value;
                WebMostCommonAttackList.Add(oAttacksL);
            }
            // The descending sort covers the whole shared list, including any site entries that
            // AllMostCommonWebAttacks added earlier.
            WebMostCommonAttackList.Sort(delegate(AttacksL o1, AttacksL o2)
            {
            return o2.Amount.CompareTo(o1.Amount);
            });
        }
    }
}
