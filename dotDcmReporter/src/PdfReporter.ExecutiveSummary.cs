/*
 * Builds two sections of the PDF attack report with the Infragistics report API: an executive
 * summary made of three ranked two-column tables, and an application-level summary that places
 * three tables beside pie chart images. Both methods read state shared across the PdfReporter
 * partial class: the report under construction, totalAttacks, the colour and style fields, and the
 * summary lists. mServersSummariesList is sorted in place, so its order persists between the two
 * methods. The application summary reads ServerMostCommonAttackList without refilling it, so it
 * only has rows for that table if BuildExecutiveSummary filled the list earlier. Each chart is
 * produced by a Create…Img call given a height estimate accumulated while writing the table beside
 * it, and is then loaded from imagesDirPath.
 */
using System;


using DotDcmDal;
using DotDcmLib;
using DotDcmBusinessObjects;

using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report.Grid;
using Infragistics.Documents.Report.Section;

using Infragistics.Documents.Graphics;
using System.Web;
using Bravinia.Logger;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        #region report section - Executive Summary

        /// <summary>
        /// Writes the Executive Summary section: a centred headline, a line with the total attack
        /// count, then three bordered grids for servers, web sites and attack types, each with a
        /// coloured title row, a column-header row and one row per list entry.
        /// </summary>
        private void BuildExecutiveSummary()
        {
            // Each call adds a new section, so this summary starts on its own page with its own
            // margins rather than continuing the previous section.
            ISection section = report.AddSection();

            section.PageMargins.Left = 30;
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;


            // The headline and sub-headline are full-width text blocks whose backgrounds come from
            // the Header1 and Header2 colour fields, giving a two-tone banner.
            IText headLine = section.AddText();
            headLine.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headLine.Style = HeaderStyleWhite;
            headLine.Paddings.All = 3;
            headLine.Alignment = TextAlignment.Center;
            headLine.Alignment.Vertical = Infragistics.Documents.Report.Alignment.Middle;
            // Registers a named target on the headline so that a link elsewhere in the report can
            // jump to this section by the name "ExecutiveSummary".
            headLine.AddTarget("ExecutiveSummary");

            headLine.AddContent("Executive Summary");

            IText subHeadLine = section.AddText();
            subHeadLine.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            subHeadLine.Alignment = TextAlignment.Center;
            subHeadLine.Paddings.All = 2;
            subHeadLine.Style = CategoryStyleBlack;
            // totalAttacks is read as it stands, so it has to be computed before this method runs;
            // the count is written with default formatting and no digit grouping.
            subHeadLine.AddContent(String.Format("Total number of attacks: {0} Application Level Attacks", totalAttacks));

            IText intro = section.AddText();
            // A text holding only spaces works as a vertical spacer between the banner and the
            // first grid.
            intro.AddContent("          ");
            // Two columns at relative width 50 each split the grid evenly across the page width.
            IGrid grid = section.AddGrid();
            grid.Borders = new Borders(Pens.Black, 5);
            IGridColumn gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(50);
            IGridColumn gridCol2 = grid.AddColumn();
            gridCol2.Width = new RelativeWidth(50);

            //first line
            IGridRow gridRow = grid.AddRow();
            // The title row colours both cells with Header1; the second cell holds only a space so
            // the coloured bar runs across the full grid width.
            IGridCell headerGridCell = gridRow.AddCell();
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));

            IText headerText = headerGridCell.AddText();
            headerText.Paddings.All = 6;
            headerText.Style = SubStyleWhite;
            headerText.AddContent("Most attacked server(s):");

            IGridCell headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));

            IText headerText2 = headerGridCell2.AddText();
            headerText2.Style = SubStyleBlack;
            headerText2.AddContent(" ");

            //second line
            gridRow = grid.AddRow();
            // Column-header row in the Header2 colour, with a bottom border separating it from the
            // data rows below.
            headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = TextStyle;
            headerText.AddContent("Server");

            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = TextStyle;
            headerText2.AddContent("No. of Attacks");

            // Negating CompareTo reverses the order, so servers are listed highest Amount first,
            // e.g. amounts 5, 40, 12 become 40, 12, 5; the sort rearranges the shared list itself
            // and List.Sort does not keep the relative order of equal amounts.
            mServersSummariesList.Sort((ss1, ss2) => - ss1.Amount.CompareTo(ss2.Amount));

            // One row per server summary; if the list is empty the grid holds only its two heading
            // rows.
            foreach (ServerAttacksDetailedSummary s in mServersSummariesList)
            {
                gridRow = grid.AddRow();

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.Black);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                // A null server name is shown as "Unknown" so the row still appears with its
                // count.
                if (s.ServerName != null)
                    headerText.AddContent(String.Format("{0}", s.ServerName));
                else
                    headerText.AddContent("Unknown");

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.Black);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                // The amount is written as a plain number; no percentage is given in this table.
                headerText2.AddContent(String.Format("{0}", s.Amount));
            }

            // Spacer text between the server grid and the web site grid.
            headerText = section.AddText();
            headerText.AddContent(" ");

            // The grid variables are reassigned to a fresh grid; the previous grid is already
            // attached to the section, so nothing written above is lost.
            grid = section.AddGrid();
            grid.Borders = new Borders(Pens.Black, 5);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(50);
            gridCol2 = grid.AddColumn();
            gridCol2.Width = new RelativeWidth(50);

            //first line
            gridRow = grid.AddRow();
            headerGridCell = gridRow.AddCell();
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 6;
            headerText.Style = SubStyleWhite;
            headerText.AddContent("Most attacked Web site(s):");
            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headerText2 = headerGridCell2.AddText();
            headerText2.Style = SubStyleBlack;
            headerText2.AddContent(" ");

            //second line
            gridRow = grid.AddRow();
            headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = TextStyle;
            headerText.AddContent("Web site Name");

            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = TextStyle;
            headerText2.AddContent("No. of Attacks");

            // AllMostCommonWebAttacks is called immediately before WebMostCommonAttackList is
            // read, so the loop below shows whatever that call leaves in the list.
            AllMostCommonWebAttacks();

            // Web sites reuse the AttacksL shape, with the site name carried in CategoryName and
            // the count in Amount.
            foreach (AttacksL webattack in WebMostCommonAttackList)
            {
                gridRow = grid.AddRow();

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.Black);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                // A null CategoryName formats to an empty string here, giving a blank name cell
                // rather than "Unknown".
                headerText.AddContent(String.Format("{0}", webattack.CategoryName));

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.Black);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                headerText2.AddContent(String.Format("{0}", webattack.Amount));

            }

            // Spacer text before the attack-type grid.
            headerText = section.AddText();
            headerText.AddContent("          ");

            grid = section.AddGrid();
            grid.Borders = new Borders(Pens.Black, 5);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(50);
            gridCol2 = grid.AddColumn();
            gridCol2.Width = new RelativeWidth(50);

            //first line
            gridRow = grid.AddRow();
            headerGridCell = gridRow.AddCell();
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 6;
            headerText.Style = SubStyleWhite;
            headerText.AddContent("Most common Attack Type(s)");
            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headerText2 = headerGridCell2.AddText();
            headerText2.Style = SubStyleBlack;
            headerText2.AddContent(" ");

            //second line
            gridRow = grid.AddRow();
            headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = TextStyle;
            headerText.AddContent("Attack Name");

            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = TextStyle;
            headerText2.AddContent("No. of Attacks");

            // The list is emptied before it is requested again so that rows from an earlier run
            // are not listed twice.
            ServerMostCommonAttackList.Clear();
            // The list is not cleared at the end of this method; BuildAppliLevelAttackSummary
            // reads the same contents for its attack-type table and clears it only after that.
            MostCommonAttackTypeList();

            // Rows appear in the list's own order; this method does not sort
            // ServerMostCommonAttackList.
            foreach (AttacksL attack in ServerMostCommonAttackList)
            {
                gridRow = grid.AddRow();

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.Black);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                headerText.AddContent(String.Format("{0}", attack.CategoryName));

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.Black);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                headerText2.AddContent(String.Format("{0}", attack.Amount));

            }

        }

        #endregion


        #region report section - Application Level Attack Summary

        /// <summary>
        /// Writes the Application Level Attack Summary section with three blocks (by server, by
        /// attack type, by attack source), each a one-row table whose left cell holds a
        /// three-column grid of name, count and percentage, and whose right cell holds a pie chart
        /// image or a blank cell.
        /// </summary>
        private void BuildAppliLevelAttackSummary()
        {
            // Reused for every percentage in all three tables and reset to 0 before each row.
            float ServerPercent = 0;
            // Running estimate of the left grid's height, passed to each chart call so the image
            // can be sized to match the table beside it.
            int ManualHeight;

            // A separate section, so this summary begins on a new page with the same 30/20 margins
            // as the executive summary.
            ISection section = report.AddSection();

            section.PageMargins.Left = 30;
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;


            IText headLine = section.AddText();
            headLine.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            headLine.Width = new RelativeWidth(100);
            headLine.Paddings.All = 4;
            headLine.Style = HeaderStyleWhite;
            headLine.Alignment = TextAlignment.Center;
            headLine.AddContent("Application Level Attack Summary");

            //subtitle title
            IText subTiltle = section.AddText();
            subTiltle.Paddings.All = 3;
            subTiltle.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            subTiltle.Width = new RelativeWidth(100);
            subTiltle.Alignment = TextAlignment.Left;
            subTiltle.Style = CategoryStyleBlack;
            // The "Overview" target lets a link elsewhere in the report jump to this sub-title.
            subTiltle.AddTarget("Overview");
            subTiltle.AddContent("Overview");


            // Two spaces around a line break give a two-line blank gap before the first block.
            IText intro = section.AddText();
            intro.AddContent(" ");
            intro.AddLineBreak();
            intro.AddContent(" ");

            // Full-width Header1 banner that labels the block below it.
            IText ServerHead = section.AddText();
            ServerHead.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            ServerHead.Width = new RelativeWidth(100);
            ServerHead.Style = CategoryStyleWhite;
            ServerHead.Paddings.All = 2;
            ServerHead.Alignment = TextAlignment.Left;
            ServerHead.AddContent("By Server:");

            // A table with one row is used so that the data grid and its chart sit side by side in
            // two cells of that row.
            ITable pieTable = section.AddTable();
            pieTable.Width = new RelativeWidth(100);

            ITableRow pieRow = pieTable.AddRow();
            ITableCell pieCell = pieRow.AddCell();
            // The data grid goes in the first cell; the chart goes in a second cell added after
            // the rows are written.
            IGrid grid = pieCell.AddGrid();

            // Three columns at relative width 33 each share the left cell's width: name, count and
            // percentage.
            grid.Borders = new Borders(Pens.Black, 0);
            IGridColumn gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);

            //first line
            
            IGridRow gridRow = grid.AddRow();
            // The header row has a fixed height of 20, which the starting value of the height
            // estimate below is based on.
            gridRow.Height = new FixedHeight(20);

            IGridCell headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            IText headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = SubStyleBlack;
            headerText.Alignment = TextAlignment.Left;
            headerText.AddContent("Host name \\ IP");

            IGridCell headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            IText headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = SubStyleBlack;
            headerText2.Alignment = TextAlignment.Left;
            headerText2.AddContent("No. of Attacks");

            IGridCell headerGridCell3 = gridRow.AddCell();
            headerGridCell3.Borders.Bottom = new Border(Pens.Black);
            headerGridCell3.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            IText headerText3 = headerGridCell3.AddText();
            headerText3.Paddings.All = 3;
            headerText3.Style = SubStyleBlack;
            headerText3.Alignment = TextAlignment.Left;
            headerText3.AddContent("% of Attacks");


            //sort attack list by amount (highest first)
            mServersSummariesList.Sort((ss1, ss2) => - ss1.Amount.CompareTo(ss2.Amount));
    

            // 27 is the starting height for the estimate and is restored before each of the three
            // tables.
            int fontManualHeight = 27;
            ManualHeight = fontManualHeight;
            // Counts rows so that the first data row can add one unit more than the ones after it.
            int iRows = 0;
            // The list was sorted descending in place above, so the largest servers come first in
            // the table and are passed to the chart in that order.
            foreach (ServerAttacksDetailedSummary s in mServersSummariesList)
            {
                iRows++;
                gridRow = grid.AddRow();
                // A null name is treated like a short name because it is shown as the one-line
                // "Unknown".
                if (s.ServerName == null)
                {
                    // Names shorter than 24 characters get a 15-high row and add 21 to the
                    // estimate for the first row, then 20; longer names get a 30-high row and add
                    // 41, then 40. Example: a short, a long and a short name give 27 + 21 + 40 +
                    // 20 = 108.
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else if (s.ServerName.Length < 24)
                {
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else
                {
                    // Names of 24 characters or more get a row twice as tall, leaving room for the
                    // name to wrap onto a second line.
                    gridRow.Height = new FixedHeight((float)30);
                    if (iRows > 1)
                        ManualHeight += 40;
                    else
                        ManualHeight += 41;
                }

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                // Same "Unknown" substitution as in the executive summary, so a null name shows
                // the same text in both sections.
                if (s.ServerName != null)
                    headerText.AddContent(String.Format("{0}", s.ServerName));
                else
                    headerText.AddContent("Unknown");

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                headerText2.AddContent(String.Format("{0}", s.Amount));

                headerGridCell3 = gridRow.AddCell();
                headerGridCell3.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText3 = headerGridCell3.AddText();
                headerText3.Paddings.All = 3;
                headerText3.Style = TextStyle;

                // The reset stops a failed calculation from showing the previous row's percentage.
                ServerPercent = 0;

                // A zero amount skips the division and writes "0%" directly.
                if (s.Amount != 0)
                {
                    try
                    {
                        // The share is computed in float, e.g. Amount 25 with totalAttacks 200
                        // gives 25 / 200 * 100 = 12.5, which is written as "12.50%".
                        ServerPercent = ((float)(float)s.Amount / (float)totalAttacks) * 100;

                    }
                    catch (Exception Err)
                    {
                        // A failure is logged with the server name and the row still gets a
                        // percentage cell, showing 0.
                        Helper.Instance.Log.Report(LogSeverity.Error
                        , String.Format("Cant get server attacks percent -> Server name: {0}", s.ServerName)
                        , Err);
                    }

                    // N2 gives two decimals with the current culture's separators, so a nonzero
                    // share always shows two decimals while a zero amount shows "0%".
                    headerText3.AddContent(String.Format("{0}%", ServerPercent.ToString("N2")));

                }
                else
                {
                    // Zero-count rows show "0%" without decimals, unlike the N2 form used for
                    // other rows.
                    headerText3.AddContent("0%");
                }

            }

            // The second cell of the layout row holds a one-column grid for the chart image.
            pieCell = pieRow.AddCell();
            grid = pieCell.AddGrid();
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(100);
           
            // With no attacks in total there is nothing to draw, so a blank cell is written
            // instead of calling the chart method.
            if (totalAttacks != 0)
            {
                try
                {
                    // ManualHeight now includes every row of the grid just written, so the chart
                    // is sized from the finished table.
                    CreateServerImg(ManualHeight);
                }
                catch (Exception Err)
                {

                    Helper.Instance.Log.Report(LogSeverity.Error
                        , "Create pie image failed, CreateServerImg function", Err);
                }

                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                // The image is loaded from imagesDirPath, the same field used by all three charts,
                // so the chart has to be written there before this line; a failure above is logged
                // and the image is still requested.
                headerGridCell.AddImage(new Image(imagesDirPath));

            }
            else
            {
                // A text holding only a space keeps the right cell non-empty when there is no
                // chart.
                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                headerText = headerGridCell.AddText();
                headerText.AddContent(" ");
            }

            //second table
            intro = section.AddText();
            intro.AddContent(" ");
            intro.AddLineBreak();
            intro.AddContent(" ");

            // The second block reuses the banner, table, grid and text variables; the first
            // block's objects are already attached to the section.
            ServerHead = section.AddText();
            ServerHead.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            ServerHead.Width = new RelativeWidth(100);
            ServerHead.Style = CategoryStyleWhite;
            ServerHead.Paddings.All = 2;
            ServerHead.Alignment = TextAlignment.Left;
            ServerHead.AddContent("By Attack Type:");

            // The layout matches the first block: one table row with the data grid on the left and
            // the chart on the right.
            pieTable = section.AddTable();
            pieTable.Width = new RelativeWidth(100);

            pieRow = pieTable.AddRow();
            pieCell = pieRow.AddCell();
            grid = pieCell.AddGrid();

            grid.Borders = new Borders(Pens.Black, 0);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);

            //first line
            
            gridRow = grid.AddRow();
            gridRow.Height = new FixedHeight(20);

            headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = SubStyleBlack;
            headerText.Alignment = TextAlignment.Left;
            headerText.AddContent("Attack Category");

            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = SubStyleBlack;
            headerText2.Alignment = TextAlignment.Left;
            headerText2.AddContent("No. of Attacks");

            headerGridCell3 = gridRow.AddCell();
            headerGridCell3.Borders.Bottom = new Border(Pens.Black);
            headerGridCell3.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText3 = headerGridCell3.AddText();
            headerText3.Paddings.All = 3;
            headerText3.Style = SubStyleBlack;
            headerText3.Alignment = TextAlignment.Left;
            headerText3.AddContent("% of Attacks");

            // The estimate starts again at 27 so this chart is sized only from the attack-type
            // rows.
            ManualHeight = fontManualHeight;
            iRows = 0;

            // This loop reads ServerMostCommonAttackList without refilling it, so it lists what an
            // earlier call, such as BuildExecutiveSummary, left in the list.
            foreach (AttacksL attack in ServerMostCommonAttackList)
            {
                iRows++;
                gridRow = grid.AddRow();
                // Same row-height rule as the server table, with 24 characters of category name as
                // the threshold for a double-height row.
                if (attack.CategoryName == null)
                {
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else if (attack.CategoryName.Length < 24)
                {
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else
                {
                    gridRow.Height = new FixedHeight((float)30);
                    if (iRows > 1)
                        ManualHeight += 40;
                    else
                        ManualHeight += 41;
                }

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                // A null category formats to an empty string, so its cell is blank rather than
                // "Unknown".
                headerText.AddContent(String.Format("{0}", attack.CategoryName));

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                headerText2.AddContent(String.Format("{0}", attack.Amount));

                headerGridCell3 = gridRow.AddCell();
                headerGridCell3.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText3 = headerGridCell3.AddText();
                headerText3.Paddings.All = 3;
                headerText3.Style = TextStyle;

                // Reset per row so that a failed calculation shows 0 for this category instead of
                // the previous row's value.
                ServerPercent = 0;

                if (attack.Amount != 0)
                {
                    try
                    {
                        // Each category's share of totalAttacks, e.g. 3 of 60 gives 5, written as
                        // "5.00%".
                        ServerPercent = ((float)(float)attack.Amount / (float)totalAttacks) * 100;

                    }
                    catch (Exception Err)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error
                        , String.Format("Cant get Most Common Attack percent -> Attack name: {0}", attack.CategoryName)
                        , Err);
                    }

                    // Two decimals via N2, matching the server table's format.
                    headerText3.AddContent(String.Format("{0}%", ServerPercent.ToString("N2")));

                }
                else
                {
                    headerText3.AddContent("0%");
                }

            }

            // Right-hand cell for the attack-type chart, built the same way as the server chart
            // cell.
            pieCell = pieRow.AddCell();
            grid = pieCell.AddGrid();
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(100);

            
            // The chart is skipped when totalAttacks is zero, as for the server block.
            if (totalAttacks != 0)
            {
                try
                {
                    // This chart is given the height estimate accumulated from the attack-type
                    // rows only.
                    CreateAttackImg(ManualHeight);
                }
                catch (Exception Err)
                {

                    Helper.Instance.Log.Report(LogSeverity.Error
                        , "Create pie image failed, CreateAttackImg function", Err);
                }

                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                // The image is read from imagesDirPath again, so it shows whatever file sits at
                // that path after the call above.
                headerGridCell.AddImage(new Image(imagesDirPath));

            }
            else
            {
                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                headerText = headerGridCell.AddText();
                headerText.AddContent(" ");
            }

            // The list is emptied once both summaries have used it, so it starts empty at any
            // later point in the build.
            ServerMostCommonAttackList.Clear();

            //third table
            intro = section.AddText();
            intro.AddContent(" ");
            intro.AddLineBreak();
            intro.AddContent(" ");

            ServerHead = section.AddText();
            ServerHead.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            ServerHead.Width = new RelativeWidth(100);
            ServerHead.Style = CategoryStyleWhite;
            ServerHead.Paddings.All = 2;
            ServerHead.Alignment = TextAlignment.Left;
            ServerHead.AddContent("By Attack Source:");

            pieTable = section.AddTable();
            pieTable.Width = new RelativeWidth(100);

            pieRow = pieTable.AddRow();
            pieCell = pieRow.AddCell();
            grid = pieCell.AddGrid();

            grid.Borders = new Borders(Pens.Black, 0);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(33);

            //first line
            
            gridRow = grid.AddRow();
            gridRow.Height = new FixedHeight(20);

            headerGridCell = gridRow.AddCell();
            headerGridCell.Borders.Bottom = new Border(Pens.Black);
            headerGridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText = headerGridCell.AddText();
            headerText.Paddings.All = 3;
            headerText.Style = SubStyleBlack;
            headerText.Alignment = TextAlignment.Left;
            headerText.AddContent("Source IP");

            headerGridCell2 = gridRow.AddCell();
            headerGridCell2.Borders.Bottom = new Border(Pens.Black);
            headerGridCell2.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText2 = headerGridCell2.AddText();
            headerText2.Paddings.All = 3;
            headerText2.Style = SubStyleBlack;
            headerText2.Alignment = TextAlignment.Left;
            headerText2.AddContent("No. of Attacks");

            headerGridCell3 = gridRow.AddCell();
            headerGridCell3.Borders.Bottom = new Border(Pens.Black);
            headerGridCell3.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
            headerText3 = headerGridCell3.AddText();
            headerText3.Paddings.All = 3;
            headerText3.Style = SubStyleBlack;
            headerText3.Alignment = TextAlignment.Left;
            headerText3.AddContent("% of Attacks");

            // Cleared so rows from an earlier run are not combined with the new request.
            MostAttackedSource.Clear();

            // MostAttackedSourceList is called immediately before MostAttackedSource is read by
            // the loop below.
            MostAttackedSourceList();
            
            // The height estimate restarts at 27 for the source table.
            ManualHeight = fontManualHeight;
            iRows = 0;

            foreach (SourceAttackL source in MostAttackedSource)
            {
                iRows++;
                gridRow = grid.AddRow();

                // A null source address is measured like a short one, and String.Format renders it
                // as an empty cell.
                if (source.AttackerIp == null)
                {
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else if (source.AttackerIp.Length < 24)
                {
                    gridRow.Height = new FixedHeight(15);
                    if (iRows > 1)
                        ManualHeight += 20;
                    else
                        ManualHeight += 21;
                }
                else
                {
                    gridRow.Height = new FixedHeight((float)30);
                    if (iRows > 1)
                        ManualHeight += 40;
                    else
                        ManualHeight += 41;
                }

                headerGridCell = gridRow.AddCell();
                headerGridCell.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText = headerGridCell.AddText();
                headerText.Paddings.All = 3;
                headerText.Style = TextStyle;
                // The source address is written unchanged, with no lookup or reformatting.
                headerText.AddContent(String.Format("{0}", source.AttackerIp));

                headerGridCell2 = gridRow.AddCell();
                headerGridCell2.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText2 = headerGridCell2.AddText();
                headerText2.Paddings.All = 3;
                headerText2.Style = TextStyle;
                headerText2.AddContent(String.Format("{0}", source.Amount));

                headerGridCell3 = gridRow.AddCell();
                headerGridCell3.Borders.Bottom = new Border(Pens.AliceBlue);
                headerText3 = headerGridCell3.AddText();
                headerText3.Paddings.All = 3;
                headerText3.Style = TextStyle;

                // Reset so that a failed calculation shows 0 for this source instead of the
                // previous row's value.
                ServerPercent = 0;
                if (source.Amount != 0)
                {
                    try
                    {
                        // Each source's share of totalAttacks, e.g. 10 of 40 gives 25, written as
                        // "25.00%".
                        ServerPercent = ((float)(float)source.Amount / (float)totalAttacks) * 100;

                    }
                    catch (Exception Err)
                    {
                        Helper.Instance.Log.Report(LogSeverity.Error
                        , String.Format("Cant get Client Most Attacked percent -> Client name: {0}", source.AttackerIp)
                        , Err);
                    }

                    headerText3.AddContent(String.Format("{0}%", ServerPercent.ToString("N2")));

                }
                else
                {
                    headerText3.AddContent("0%");
                }

            }

            // Right-hand cell for the attack-source chart, laid out like the two before it.
            pieCell = pieRow.AddCell();
            grid = pieCell.AddGrid();
            gridCol = grid.AddColumn();
            gridCol.Width = new RelativeWidth(100);


            // As in the other blocks, no chart is drawn when totalAttacks is zero.
            if (totalAttacks != 0)
            {
                try
                {
                    // This chart is given the height estimate built from the source rows only.
                    CreateByAttackSourceImg(ManualHeight);
                }
                catch (Exception Err)
                {

                    Helper.Instance.Log.Report(LogSeverity.Error
                        , "Create pie image failed, CreateByAttackSource function", Err);
                }

                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                // Loaded from imagesDirPath, the same path the two earlier charts used.
                headerGridCell.AddImage(new Image(imagesDirPath));

            }
            else
            {
                // Placeholder text so the chart cell is not empty when there are no attacks.
                gridRow = grid.AddRow();
                headerGridCell = gridRow.AddCell();
                headerText = headerGridCell.AddText();
                headerText.AddContent(" ");
            }
            // The source list is emptied after use, just as it was emptied before the call that
            // preceded this table.
            MostAttackedSource.Clear();


        }

        #endregion

    }
}
