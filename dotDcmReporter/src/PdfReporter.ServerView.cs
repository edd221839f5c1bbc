/*
 * Adds the "Server View" part of the PDF report: one heading, then a block for each entry in
 * mServersSummariesList with three breakdowns of that server's attacks, by website, by attack
 * category and by source IP. Each breakdown is a table with one row. Its left cell holds a
 * three-column grid of name, count and percentage rows that ends with a Total row. Its right cell
 * holds a pie chart image, or a blank when the server's Amount is zero. While the grid rows are
 * added, a running height is built up and passed to the pie helper, and the picture is then read
 * from the shared imagesDirPath. The category list and the source list are shared collections that
 * are cleared and refilled for each server, so each server's steps must run in this order before
 * the next server starts.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;

using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report.Grid;

using Infragistics.Documents.Graphics;

using DotDcmDal;
using DotDcmBusinessObjects;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        #region Private Functions

        /// <summary>
        /// Takes no arguments and returns nothing. It reads only fields of the partial class
        /// (report, mServersSummariesList, the Header colours, the text styles and imagesDirPath)
        /// and writes only by adding sections, texts, tables and images to report. If
        /// mServersSummariesList is empty, only the heading section and its spacer are written.
        /// </summary>
        private void BuildServerView()
        {

            // bigH and mica are reset before each of the three grids of every server. mica counts
            // the data rows so that the first row can add one extra unit to bigH. bigH grows with
            // each row and is passed to that grid's pie helper. pro holds the percentage for the
            // current row.
            int bigH = 47, mica = 0;
            float pro = 0;

            // The first section holds the heading and the first server. Each later server gets its
            // own section with the same margins, added at the bottom of the loop.
            ISection section1 = report.AddSection();
            section1.PageMargins.Left = 30;
            section1.PageMargins.Top = 20;
            section1.PageMargins.Bottom = 20;
            section1.PageMargins.Right = 30;

            IText text = section1.AddText();
            text.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header1));
            text.Width = new Infragistics.Documents.Report.RelativeWidth(100);
            text.Paddings.All = 4;
            text.Style = HeaderStyleWhite;
            text.Alignment = TextAlignment.Center;
            // Registers a target named "Server" on the heading text, so that other places in the
            // report can point at the start of this part.
            text.AddTarget("Server");

            text.AddContent("Server View");
            // A separate text holding a single space acts as a spacer under the heading.
            text = section1.AddText();
            text.AddContent(" ");

            //Display data for all servers in this system 
            for (int v = 0; v < mServersSummariesList.Count; v++)
            {
                // Name bar for the current server, drawn with the Header2 background across the
                // full width.
                text = section1.AddText();
                text.Paddings.All = 3;
                text.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                text.Alignment = TextAlignment.Left;
                text.Paddings.All = 4;
                text.Style = CategoryStyleBlack;
                // A null ServerName prints "Server : Unknown" instead of an empty label.
                if (mServersSummariesList[v].ServerName != null)
                {
                    text.AddContent(string.Format("Server : {0}", mServersSummariesList[v].ServerName));
                }
                else
                {
                    text.AddContent("Server : Unknown");
                }
                // A space, a line break and another space give two blank lines between the name
                // bar and the first breakdown heading.
                text = section1.AddText();
                text.AddContent(" ");
                text.AddLineBreak();
                text.AddContent(" ");

                text = section1.AddText();
                text.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header1));
                text.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                text.Style = CategoryStyleWhite;
                text.Paddings.All = 2;
                text.Alignment = TextAlignment.Left;
                text.AddContent("By Website:");
                // Outer table with a single row. The left cell gets the data grid now. The right
                // cell for the chart is added only after the grid rows and the Total row are
                // complete.
                ITable sitesTable = section1.AddTable();
                sitesTable.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                ITableRow firstSitesRaw = sitesTable.AddRow();
                ITableCell firstSitesRawCell = firstSitesRaw.AddCell();
                IGrid firstSitesGrid = firstSitesRawCell.AddGrid();
                firstSitesGrid.Borders = new Borders(Infragistics.Documents.Graphics.Pens.Black, 0);
                // Three columns of 33 percent each, for name, count and percentage. The header
                // row, every data row and the Total row each add exactly three cells in that
                // order, so the cells line up with these columns.
                IGridColumn firstSitesGridColumn = firstSitesGrid.AddColumn();
                firstSitesGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                firstSitesGridColumn = firstSitesGrid.AddColumn();
                firstSitesGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                firstSitesGridColumn = firstSitesGrid.AddColumn();
                firstSitesGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                IGridRow fRow = firstSitesGrid.AddRow();

                // The header row is fixed at 20 high, with a Header2 background and a black bottom
                // border on each cell. Data rows below use AliceBlue borders and TextStyle
                // instead.
                fRow.Height = new Infragistics.Documents.Report.FixedHeight(20);
                IGridCell fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell1.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("Host name \\ IP");

                IGridCell fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell2.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("No. of Attacks");

                IGridCell fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell3.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("% of Attacks");

                //sorting sites summary object for current server by attacks amount
                mServersSummariesList[v].SitesSummaries.Sort(delegate(SiteAttacksDetailedSummary x, SiteAttacksDetailedSummary y)
                {
                    // Comparing y to x, not x to y, sorts in descending order, so the site with
                    // the most attacks comes first. The sort runs in place, so the server
                    // summary's SitesSummaries keeps this order after the method returns.
                    return y.AttacksAmount.CompareTo(x.AttacksAmount);
                });

                //Gets sites sumaries list for each server
                //drawing
                bigH = 47;
                mica = 0;
                // Adds one grid row per site. bigH starts at 47, and each row adds 20 for a
                // 15-high row or 40 for a 30-high row, plus 1 on the first row only. Example with
                // site names of 10, 30 and 5 characters: 47+21=68, then 68+40=108, then
                // 108+20=128, and 128 is passed to CreateWebSitesPie.
                foreach (SiteAttacksDetailedSummary site in mServersSummariesList[v].SitesSummaries)
                {
                    fRow = firstSitesGrid.AddRow();

                    mica++;
                    if (site.SiteName != null)
                    {
                        // Names shorter than 24 characters get a 15-high row. Names of 24
                        // characters or more get a 30-high row, and bigH grows by twice as much
                        // for them.
                        if (site.SiteName.Length < 24)
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                        else
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(30);
                            if (mica > 1)
                            {
                                bigH = bigH + 40;
                            }
                            else
                            {
                                bigH = bigH + 41;
                            }
                        }
                    }
                    else
                    {
                        // A null site name is sized like a short name. Its cell below prints an
                        // empty string, because string.Format turns a null argument into empty
                        // text.
                        fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                        {
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                    }

                    // First cell: the site name. The row is already sized above, so only the text
                    // and the light bottom border are set here.
                    fRowCell1 = fRow.AddCell();
                    fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell1.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    text.AddContent(string.Format("{0}", site.SiteName));

                    fRowCell2 = fRow.AddCell();
                    fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell2.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    // Second cell: the site's raw attack count, printed as-is.
                    text.AddContent(string.Format("{0}", site.AttacksAmount));

                    fRowCell3 = fRow.AddCell();
                    fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell3.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;

                    // pro is reset for each row. If the calculation below is caught, the row shows
                    // 0.00% instead of the previous row's value.
                    pro = 0;
                    // A row with zero attacks skips the division and prints a plain "0%", without
                    // decimals.
                    if (site.AttacksAmount != 0)
                    {
                        try
                        {
                            // Share of the server's total. For 25 attacks out of 200, this gives
                            // 25/200 = 0.125, times 100 = 12.5. Casting both operands to float
                            // makes this a floating-point division, so a share smaller than one
                            // whole keeps its fraction.
                            pro = ((float)site.AttacksAmount / (float)mServersSummariesList[v].Amount) * (float)100;
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, string.Format("Cant get Most site attack percent -> Site name: {0}", site.SiteName), ex);
                        }

                        // N2 formats with two decimals and the current culture's separators, so
                        // 12.5 prints as 12.50% under an English culture.
                        text.AddContent(string.Format("{0}%",pro.ToString("N2")));
                    }
                    else
                        text.AddContent("0%");
                }

                // The Total row prints the server's own Amount and a fixed "100%". It is not a sum
                // of the rows above, so it equals their total only when the site counts add up to
                // Amount.
                fRow = firstSitesGrid.AddRow();
                fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("Total");

                fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent(string.Format("{0}", mServersSummariesList[v].Amount));

                fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("100%");

                //Adding pie chart in second cell to display sites attacks
                ITableCell secondSitesRawCellSiteChart = firstSitesRaw.AddCell();

                // Chart side: a single full-width column grid in the outer table's second cell,
                // next to the data grid.
                IGrid secondSitesGrid = secondSitesRawCellSiteChart.AddGrid();
                IGridColumn secondSitesGridColumn = secondSitesGrid.AddColumn();
                secondSitesGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(100);

                //check if we have data to display
                if (mServersSummariesList[v].Amount != 0)
                {
                    //creates a pie chart by server
                    try
                    {
                        // Called only when the server's total is not zero. It receives the server
                        // name and the bigH built up above. If it throws, the error is logged and
                        // the code below still adds the image found at imagesDirPath.
                        CreateWebSitesPie(mServersSummariesList[v].ServerName, bigH);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Create pie image failed, CreateWebSitesPie function", ex);
                    }

                    //wizualises the chart
                    IGridRow secondSitesRow = secondSitesGrid.AddRow();
                    IGridCell secondSitesCell = secondSitesRow.AddCell();
                    // The image is loaded from imagesDirPath at this point. The same path is read
                    // after every chart call in this method, so the picture placed here is
                    // whatever file sits at that path right after the call above.
                    secondSitesCell.AddImage(new Infragistics.Documents.Graphics.Image(imagesDirPath));
                }
                else
                {
                    // With a zero total there is no chart. A blank text fills the grid so the
                    // outer row's second cell still has content.
                    IGridRow secondSitesRow = secondSitesGrid.AddRow();
                    IGridCell secondSitesCell = secondSitesRow.AddCell();
                    text = secondSitesCell.AddText();
                    text.AddContent(" ");
                }

                // The same two-blank-line spacer separates the website breakdown from the attack
                // type heading.
                text = section1.AddText();
                text.AddContent(" ");
                text.AddLineBreak();
                text.AddContent(" ");
                text = section1.AddText();
                text.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header1));
                text.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                text.Style = CategoryStyleWhite;
                text.Paddings.All = 2;
                text.Alignment = TextAlignment.Left;
                text.AddContent("By Attack Type:");

                // Same layout as the website block: a single-row outer table, a three-column grid
                // on the left, and a chart cell added on the right after the grid is filled.
                ITable attackTypeTable = section1.AddTable();
                attackTypeTable.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                ITableRow secondAttackTypeRaw = attackTypeTable.AddRow();
                ITableCell attackTypeRawCell = secondAttackTypeRaw.AddCell();
                IGrid attackTypeGrid = attackTypeRawCell.AddGrid();
                attackTypeGrid.Borders = new Borders(Infragistics.Documents.Graphics.Pens.Black, 0);
                IGridColumn attackTypeGridColumn = attackTypeGrid.AddColumn();
                attackTypeGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                attackTypeGridColumn = attackTypeGrid.AddColumn();
                attackTypeGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                attackTypeGridColumn = attackTypeGrid.AddColumn();
                attackTypeGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                fRow = attackTypeGrid.AddRow();

                // Header row for the category grid, styled exactly like the website header row.
                fRow.Height = new Infragistics.Documents.Report.FixedHeight(20);
                fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell1.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("Attack Category");

                fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell2.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("No. of Attacks");

                fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell3.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("% of Attacks");

                //geting most common attacks in web and store it in List<AttacksL>
                WebMostCommonAttackList.Clear();
                // Clearing WebMostCommonAttackList first means the rows below come only from what
                // MostCommonWebAttacks leaves in it for this server, which is looked up by
                // ServerID. The list is not sorted here, so rows appear in the order it holds
                // them.
                MostCommonWebAttacks(mServersSummariesList[v].ServerID);

                // Reset so that the category chart height counts only category rows and not the
                // website rows above.
                bigH = 47;
                mica = 0;
                foreach (AttacksL at in WebMostCommonAttackList)
                {
                    fRow = attackTypeGrid.AddRow();

                    mica++;
                    // Same sizing rule as for sites, applied to CategoryName: shorter than 24
                    // characters means 15 high and +20, 24 or more means 30 high and +40, null
                    // counts as short, and the first row adds 1 more.
                    if (at.CategoryName != null)
                    {
                        if (at.CategoryName.Length < 24)
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                        else
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(30);
                            if (mica > 1)
                            {
                                bigH = bigH + 40;
                            }
                            else
                            {
                                bigH = bigH + 41;
                            }
                        }
                    }
                    else
                    {
                        fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                        {
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                    }

                    fRowCell1 = fRow.AddCell();
                    fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell1.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    // A null CategoryName prints as an empty cell.
                    text.AddContent(string.Format("{0}", at.CategoryName));

                    fRowCell2 = fRow.AddCell();
                    fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell2.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    text.AddContent(string.Format("{0}", at.Amount));

                    fRowCell3 = fRow.AddCell();
                    fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell3.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;

                    // Reset for each row so a caught error shows 0.00%.
                    pro = 0;
                    if (at.Amount != 0)
                    {
                        try
                        {
                            // The base is the server's Amount, not the sum of the category counts.
                            // For example, 30 attacks of one category on a server with Amount 120
                            // gives 25.00%, even if the listed categories do not add up to 120.
                            pro = ((float)at.Amount / (float)mServersSummariesList[v].Amount) * (float)100;
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, string.Format("Cant get most category attack percent -> Category name: {0}", at.CategoryName), ex);
                        }
                        text.AddContent(string.Format("{0}%",pro.ToString("N2")));
                    }
                    else
                        text.AddContent("0%");
                }
                // Category Total row: like the website block, it shows the server's Amount and a
                // fixed "100%".
                fRow = attackTypeGrid.AddRow();
                fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("Total");

                fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent(string.Format("{0}", mServersSummariesList[v].Amount));

                fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("100%");

                //Adding pie chart in second cell to display attack types
                ITableCell secondCell = secondAttackTypeRaw.AddCell();

                // Chart side for the category breakdown, built the same way as the website chart
                // cell.
                IGrid secondGrid = secondCell.AddGrid();
                IGridColumn secondGridColumn = secondGrid.AddColumn();
                secondGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(100);


                //check if we have data to display
                if (mServersSummariesList[v].Amount != 0)
                {
                    //creates a pie chart by server
                    try
                    {
                        // Receives the server name, not the ID used to load the rows, together
                        // with this grid's bigH. A failure is logged, and the image at
                        // imagesDirPath is added anyway.
                        CreateWebSiteCommonAttackPie(mServersSummariesList[v].ServerName, bigH);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Create pie image failed, CreateWebSiteCommonAttackPie function", ex);
                    }

                    //wizualises the chart
                    IGridRow secondRow = secondGrid.AddRow();
                    IGridCell secondCellFromRow = secondRow.AddCell();
                    // The same shared image path is read again. This picture is taken from the
                    // file at that path after the category chart call.
                    secondCellFromRow.AddImage(new Infragistics.Documents.Graphics.Image(imagesDirPath));
                }
                else
                {
                    // A zero server total gives a blank text instead of a chart.
                    IGridRow secondRow = secondGrid.AddRow();
                    IGridCell secondCellFromRow = secondRow.AddCell();
                    text = secondCellFromRow.AddText();
                    text.AddContent(" ");
                }
                
                // Cleared again after use, so the shared category list is empty between servers
                // and after the method ends.
                WebMostCommonAttackList.Clear();

                text = section1.AddText();
                text.AddContent(" ");
                text.AddLineBreak();
                text.AddContent(" ");
                text = section1.AddText();
                text.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header1));
                text.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                text.Style = CategoryStyleWhite;
                text.Paddings.All = 2;
                text.Alignment = TextAlignment.Left;
                text.AddContent("By Attack Source:");

                // Third breakdown, by source IP, with the same single-row table and left
                // grid/right chart layout.
                ITable attackSourceTable = section1.AddTable();
                attackSourceTable.Width = new Infragistics.Documents.Report.RelativeWidth(100);
                ITableRow firstAttackSourceRaw = attackSourceTable.AddRow();
                ITableCell FirstAttackSourceRawCell = firstAttackSourceRaw.AddCell();
                IGrid firstAttackSourceGrid = FirstAttackSourceRawCell.AddGrid();
                firstAttackSourceGrid.Borders = new Borders(Infragistics.Documents.Graphics.Pens.Black, 0);
                IGridColumn firstAttackSourceGridColumn = firstAttackSourceGrid.AddColumn();
                firstAttackSourceGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                firstAttackSourceGridColumn = firstAttackSourceGrid.AddColumn();
                firstAttackSourceGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                firstAttackSourceGridColumn = firstAttackSourceGrid.AddColumn();
                firstAttackSourceGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(33);
                fRow = firstAttackSourceGrid.AddRow();

                fRow.Height = new Infragistics.Documents.Report.FixedHeight(20);
                fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell1.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                // Header row for the source grid. The first column holds source addresses, which
                // the loop below reads from each AttacksL's CategoryName.
                text.AddContent("Source IP");

                fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell2.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("No. of Attacks");

                fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                fRowCell3.Background = new Background(new global::Infragistics.Documents.Graphics.Color(Header2));
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = SubStyleBlack;
                text.Alignment = TextAlignment.Left;
                text.AddContent("% of Attacks");

                //geting attack sources and store it in List<AttacksL>
                SourceAttackerPerServer.Clear();
                // SourceAttackerPerServer is cleared and then passed to AttackSourcePerServerList,
                // which looks up by the server's name, not its ID. Unlike the category list, it is
                // not cleared after use, so it still holds the last server's rows when the method
                // returns.
                AttackSourcePerServerList(mServersSummariesList[v].ServerName);
                pro = 0;

                // Reset so that the source chart height counts only the source rows.
                bigH = 47;
                mica = 0;
                foreach (AttacksL at in SourceAttackerPerServer)
                {
                    fRow = firstAttackSourceGrid.AddRow();

                    mica++;
                    if (at.CategoryName != null)
                    {
                        // Same height rule as the other two grids, applied to the source text in
                        // CategoryName.
                        if (at.CategoryName.Length < 24)
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                        else
                        {
                            fRow.Height = new Infragistics.Documents.Report.FixedHeight(30);
                            if (mica > 1)
                            {
                                bigH = bigH + 40;
                            }
                            else
                            {
                                bigH = bigH + 41;
                            }
                        }
                    }
                    else
                    {
                        fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);
                        {
                            if (mica > 1)
                            {
                                bigH = bigH + 20;
                            }
                            else
                            {
                                bigH = bigH + 21;
                            }
                        }
                    }

                    fRowCell1 = fRow.AddCell();
                    fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell1.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    // The source address printed in the first cell. A null value prints empty.
                    text.AddContent(string.Format("{0}", at.CategoryName));

                    fRowCell2 = fRow.AddCell();
                    fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell2.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;
                    text.AddContent(string.Format("{0}", at.Amount));

                    fRowCell3 = fRow.AddCell();
                    fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    text = fRowCell3.AddText();
                    text.Paddings.All = 3;
                    text.Style = TextStyle;

                    // Reset for each row, for the same reason as in the other grids.
                    pro = 0;
                    if (at.Amount != 0)
                    {
                        try
                        {
                            // The percentage is again based on the server's Amount. For example, 8
                            // attacks from one source out of 160 gives 5.00%.
                            pro = ((float)at.Amount / (float)mServersSummariesList[v].Amount) * (float)100;
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, string.Format("Cant get most source attack percent -> Source name: {0}", at.CategoryName), ex);
                        }
                        text.AddContent(string.Format("{0}%",pro.ToString("N2")));
                    }
                    else
                        text.AddContent("0%");
                }

                // The source Total row uses the server's Amount and a fixed "100%", like the other
                // two blocks.
                fRow = firstAttackSourceGrid.AddRow();
                fRow.Height = new Infragistics.Documents.Report.FixedHeight(15);

                fRowCell1 = fRow.AddCell();
                fRowCell1.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell1.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("Total");

                fRowCell2 = fRow.AddCell();
                fRowCell2.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell2.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent(string.Format("{0}", mServersSummariesList[v].Amount));

                fRowCell3 = fRow.AddCell();
                fRowCell3.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                text = fRowCell3.AddText();
                text.Paddings.All = 3;
                text.Style = TextStyle;
                text.AddContent("100%");

                //Adding pie chart in second cell to display attack sources
                ITableCell lastCell = firstAttackSourceRaw.AddCell();

                // Chart side for the source breakdown, a single full-width column.
                IGrid lastGrid = lastCell.AddGrid();
                IGridColumn lastGridColumn = lastGrid.AddColumn();
                lastGridColumn.Width = new Infragistics.Documents.Report.RelativeWidth(100);



                //check if we have data to display
                if (mServersSummariesList[v].Amount != 0)
                {
                    //creates a pie chart by server
                    try
                    {
                        // Receives the server name and the source grid's bigH. A failure is
                        // logged, and the code continues to add the image at imagesDirPath.
                        CreateServerSourceAttackerPie(mServersSummariesList[v].ServerName, bigH);
                    }
                    catch (Exception ex)
                    {
                        Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Create pie image failed, CreateServerSourceAttackerPie function", ex);
                    }
                    //wizualises the chart
                    IGridRow lastRow = lastGrid.AddRow();
                    IGridCell lastCellFromRow = lastRow.AddCell();
                    // Reads the shared image path once more. After this call, the file there is
                    // the one added for the source chart.
                    lastCellFromRow.AddImage(new Infragistics.Documents.Graphics.Image(imagesDirPath));
                }
                else
                {
                    // With a zero total, a blank text replaces the chart.
                    IGridRow lastRow = lastGrid.AddRow();
                    IGridCell lastCellFromRow = lastRow.AddCell();
                    text = lastCellFromRow.AddText();
                    text.AddContent(" ");
                }


                // A fresh section with the same margins is added only between servers, so no empty
                // section follows the last one. The next server's name bar starts in it.
                if (v != mServersSummariesList.Count - 1)
                {
                    section1 = report.AddSection();
                    section1.PageMargins.Left = 30;
                    section1.PageMargins.Top = 20;
                    section1.PageMargins.Bottom = 20;
                    section1.PageMargins.Right = 30;
                }
            }
        }
        #endregion Private Functions

    }   // end of PDF class
}
