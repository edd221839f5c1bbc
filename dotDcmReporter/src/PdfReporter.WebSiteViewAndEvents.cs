/*
 * Adds two parts to the PDF report held in report: a per-site breakdown of attacks by category,
 * and a per-site listing of events. Both methods walk mServersSummariesList server by server and
 * site by site. For each site they add sections, text blocks and Infragistics grids that share the
 * same page margins, colors and styles. BuildWebSiteView sorts each site's categories with the
 * cached comparer x and shows counts and percentages. It also keeps a running height in mAxisY,
 * hands that to CreateSiteAttackImg, and then embeds the file at imagesDirPath beside the grid.
 * BuildEventsListing calls CreateSortattackSiteList to fill the shared SiteAttacks list for each
 * site, then lists at most NumberOfEvents of those entries with their local date and time.
 */
using System;
using Infragistics.Documents.Report;
using System.Drawing;
using DotDcmBusinessObjects;
using Infragistics.Win.UltraWinChart;
using System.Linq;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report.Grid;
using DotDcmLib;
using Utility = DotDcmLib.Utility;


namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        /// <summary>
        /// Category comparer of BuildWebSiteView: highest Amount first, built on first use.
        /// </summary>
        private Comparison<CategoryAttacksDetailedSummary> x;

        /// <summary>
        /// Adds a centered "Website" header, then one block per site. Each block has a site title
        /// bar, a "By Attack Type:" bar and a one-row table. The table's left cell holds the
        /// category grid and its right cell holds a pie image or a blank. After every third site
        /// block a new section is opened. report, the style and color fields and
        /// mServersSummariesList must all be set before this is called.
        /// </summary>
        private void BuildWebSiteView()
        {

            // Share of one category in its site's total, recomputed for every row.
            float percent;
            // Running height estimate for the category grid. It restarts at 47 for each site,
            // grows with each row's height and is passed to CreateSiteAttackImg.
            int mAxisY;
            // 1-based index of the current category row, used only to give the first row a step
            // one unit larger.
            int loop1;

            Infragistics.Documents.Report.Section.ISection section;

            // create new section to this sheet. 
            section=report.AddSection();

            //the first pdf markers
            section.PageMargins.Left = 30;
            // Every section this file creates, including those opened inside the loops, uses these
            // same four margins.
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;
            //Build the "Website view section
            Infragistics.Documents.Report.Text.IText txt = section.AddText() ;
            //set the background color
            txt.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            txt.Width = new RelativeWidth(100);
            txt.Paddings.All = 4;
            txt.Style = HeaderStyleWhite;
            txt.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
            // Names this header as the "Website" target, which a link elsewhere in the report can
            // point to.
            txt.AddTarget("Website");
           
            //add the header
            txt.AddContent("Web Site View");

            // A single-space text acts as vertical spacing between the header and the first site
            // block.
            txt = section.AddText();
            txt.AddContent(" " );
            // Number of site blocks in the current section. It goes back to 0 whenever a new
            // section is opened after three blocks.
            int counter = 0;
            for (int i = 0; i < mServersSummariesList.Count; i++)
            {
                for (int j = 0; j < mServersSummariesList[i].SitesSummaries.Count ; j++)
                {
                    txt = section.AddText(); //show the site name
                    txt.Paddings.All = 3;//padding bounds
                    txt.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt.Width = new RelativeWidth(100);
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.Style = CategoryStyleBlack;
                    // A null ServerName prints "Unknown" in place of the server name.
                    if (mServersSummariesList[i].ServerName != null)
                        txt.AddContent("Site : " + String.Format("{0} (Server : {1})", mServersSummariesList[i].SitesSummaries[j].SiteName, mServersSummariesList[i].ServerName));
                    else
                        txt.AddContent("Site : " + String.Format("{0} (Server : Unknown)", mServersSummariesList[i].SitesSummaries[j].SiteName));

                    txt = section.AddText();
                    txt.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
                    txt.Width = new RelativeWidth(100);
                    txt.Style = CategoryStyleWhite;
                    txt.Paddings.All = 2;
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.AddContent("By Attack Type:");
                    //adding table
                    Infragistics.Documents.Report.Table.ITable attackDetailsTable=section.AddTable();
                    attackDetailsTable.Width = new RelativeWidth(100);
                    // The outer table has one row. Its first cell gets the category grid now, and
                    // its second cell is added after the Total row to hold the pie.
                    Infragistics.Documents.Report.Table.ITableRow attackDetailsTableRow=attackDetailsTable.AddRow();
                    Infragistics.Documents.Report.Table.ITableCell attackDetailsTableCell1 = attackDetailsTableRow.AddCell();
                    // add grid, because tables can't be used inside other tables
                    Infragistics.Documents.Report.Grid.IGrid attackTableGrid=  attackDetailsTableCell1.AddGrid();
                    //set the border around the table
                    attackTableGrid.Borders = new Borders(Infragistics.Documents.Graphics.Pens.Black, 0);
                    //Add columns
                    IGridColumn attackTableGridCol1=attackTableGrid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    attackTableGridCol1=attackTableGrid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    attackTableGridCol1=attackTableGrid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    //add heading for columns
                    Infragistics.Documents.Report.Grid.IGridRow gridRow=attackTableGrid.AddRow();
                    // The column heading row has a fixed height of 20, separate from the mAxisY
                    // steps counted below.
                    gridRow.Height=new FixedHeight(20);
                    Infragistics.Documents.Report.Grid.IGridCell gridCell= gridRow.AddCell();
                    // set border only on the bottom of the cell
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = SubStyleBlack;
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.AddContent("Attack Category");
                    //add the second column name
                    gridCell = gridRow.AddCell();
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = SubStyleBlack;
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.AddContent("No. of Attacks");
                    //add the third column name
                    gridCell = gridRow.AddCell();
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.Black);
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = SubStyleBlack;
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.AddContent("% of Attacks");


                    loop1 = 0;
                    mAxisY = 47;
                    // The comparer is created for the first site and reused for all later ones. It
                    // compares r2 to r1, so a larger Amount comes first: amounts 5, 12, 3 sort as
                    // 12, 5, 3.
                    if (x == null)
                        //sort the attacks list by the highest attacks
                        x = delegate(CategoryAttacksDetailedSummary r1, CategoryAttacksDetailedSummary r2) { return r2.Amount.CompareTo(r1.Amount); };

                    // Sorts the site's AttacksCategories list in place, so the list stays in this
                    // order after the report is built. Entries with equal Amount may end up in any
                    // relative order.
                    mServersSummariesList[i].SitesSummaries[j].AttacksCategories.Sort(x);
                    foreach (CategoryAttacksDetailedSummary catSummary in mServersSummariesList[i].SitesSummaries[j].AttacksCategories)
                    {
                        //Insert data to rows and cells
                        gridRow = attackTableGrid.AddRow();
                        loop1++;
                        // Row height and the mAxisY step depend on the category name. A null name
                        // or one shorter than 24 characters gives a row 15 high and adds 20, or 21
                        // on the first row. Three short names followed by one long name give
                        // 47+21+20+20+40 = 148.
                        if (catSummary.Category == null)//if there is no category name the row stays small and the next rows move down less
                        {
                            gridRow.Height = new FixedHeight(15);
                            if (loop1 > 1)
                                mAxisY += 20;
                            else
                                mAxisY += 21;
                        }
                        else
                        {
                            if (catSummary.Category.Length < 24)
                            {
                                gridRow.Height = new FixedHeight(15);
                                if (loop1 > 1)
                                    mAxisY += 20;
                                else
                                    mAxisY += 21;
                            }
                            else
                            {
                                // A name of 24 characters or more gives a row 30 high and adds 40
                                // to mAxisY, or 41 if it is the first row.
                                gridRow.Height = new FixedHeight(30);
                                if (loop1 > 1)
                                    mAxisY += 40;
                                else
                                    mAxisY += 41;
                            }

                        }
                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                        txt = gridCell.AddText();
                        txt.Paddings.All = 3;
                        txt.Style = TextStyle;
                        // String.Format turns a null Category into an empty string, so the cell is
                        // blank instead of failing.
                        txt.AddContent(String.Format("{0}", catSummary.Category));
                        //add the second column
                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                        txt = gridCell.AddText();
                        txt.Paddings.All = 3;
                        txt.Style = TextStyle;
                        txt.AddContent(String.Format("{0}", catSummary.Amount));
                        //add the third column
                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                        txt = gridCell.AddText();
                        txt.Paddings.All = 3;
                        txt.Style = TextStyle;
                        // percent is reset for each row, so if the division throws, the row prints
                        // 0.00%.
                        percent = 0;
                        //the following do is to find what percentage represent every cell from the pie
                        if (catSummary.Amount != 0)
                        {
                            try
                            {
                                // Both values are cast to float, so Amount 12 out of AttacksAmount
                                // 48 gives 25. If AttacksAmount is 0, float division gives
                                // infinity instead of throwing.
                                percent = (float)catSummary.Amount / (float)mServersSummariesList[i].SitesSummaries[j].AttacksAmount * 100;
                            }
                            catch (Exception ex)
                            {
                                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, String.Format("Cant get most Category attack percent -> Category name: {0}", catSummary.Amount), ex);
                            }
                            // N2 gives two decimal places using the current culture's separators,
                            // for example 25.00%.
                            txt.AddContent(String.Format("{0}%", percent.ToString("N2")));
                        }
                        else
                            txt.AddContent("0%");
                    }
                    //add total
                    gridRow = attackTableGrid.AddRow();
                    gridRow.Height = new FixedHeight(15);
                    gridCell = gridRow.AddCell();
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = TextStyle;
                    txt.AddContent("Total");
                    //add the second column
                    gridCell = gridRow.AddCell();
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = TextStyle;
                    txt.AddContent(String.Format("{0}", mServersSummariesList[i].SitesSummaries[j].AttacksAmount));
                    //add the third column
                    gridCell = gridRow.AddCell();
                    gridCell.Borders.Bottom = new Border(Infragistics.Documents.Graphics.Pens.AliceBlue);
                    txt = gridCell.AddText();
                    txt.Paddings.All = 3;
                    txt.Style = TextStyle;
                    txt.AddContent("100%");
                    // The second cell of the outer table gets its own one-column grid, which holds
                    // either the pie image or a blank placeholder.
                    attackDetailsTableCell1 = attackDetailsTableRow.AddCell();
                    attackTableGrid = attackDetailsTableCell1.AddGrid();
                    //Add columns
                    attackTableGridCol1 = attackTableGrid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(100);
                    // A pie is drawn only when the site has attacks. Otherwise a single-space text
                    // keeps the right cell from being empty.
                    if (mServersSummariesList[i].SitesSummaries[j].AttacksAmount != 0)
                    {
                        try
                        {
                            // mAxisY from the row loop is passed on here. If the call throws, the
                            // error is logged and the code still goes on to add the file at
                            // imagesDirPath.
                            CreateSiteAttackImg(mServersSummariesList[i].ServerID, mServersSummariesList[i].SitesSummaries[j].SiteName, mAxisY);
                        }
                        catch (Exception ex)
                        {
                            Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Create pie image failed, CreateSiteAttackImg function", ex);
                        }
                        gridRow = attackTableGrid.AddRow();
                        gridCell = gridRow.AddCell();
                        // Embeds the file found at imagesDirPath in the right-hand cell.
                        gridCell.AddImage(new Infragistics.Documents.Graphics.Image(imagesDirPath));

                    }
                    else
                    {
                        gridRow = attackTableGrid.AddRow();
                        gridCell = gridRow.AddCell();
                        txt = gridCell.AddText();
                        txt.AddContent(" ");
                    }

                    //added in order to stay on line with the left colum
                    counter++;
                    // Adds two blank lines after the first and second blocks of each group of
                    // three. The third block is followed by a new section instead.
                    if (counter < 3)
                    {
                        txt = section.AddText(); //make space before the next table
                        txt.AddContent(" ");
                        txt.AddLineBreak();
                        txt.AddContent(" ");
                    }
                    //put only 3 tables in one section. in order for the information to be seen clearly.
                    if (counter == 3 && i != mServersSummariesList.Count && j != mServersSummariesList[i].SitesSummaries.Count)
                    {
                        // Inside the loops i and j are always below their counts, so this runs on
                        // every third site block. It opens a section with the same margins and
                        // restarts the count.
                        section = report.AddSection();
                        section.PageMargins.Left = 30;
                        section.PageMargins.Top = 20;
                        section.PageMargins.Bottom = 20;
                        section.PageMargins.Right = 30;
                        counter = 0;
                    }
                } //end of foreach sites
            } //end of foreach servers 

        }

        /// <summary>
        /// Adds a centered "EventList" header. Then, for each server, it adds a summary bar
        /// followed by one grid per site with Type, Date and Time columns, each 75% of the page
        /// wide. It depends on CreateSortattackSiteList filling the shared SiteAttacks list for the
        /// site name it is given.
        /// </summary>
        private void BuildEventsListing()
        {
            Infragistics.Documents.Report.Section.ISection section;
            section = report.AddSection();
            //page markers
            section.PageMargins.Left = 30;
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;
            //Builds the "Events" section
            Infragistics.Documents.Report.Text.IText txt = section.AddText();
            txt.Width = new RelativeWidth(100);
            txt.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
            txt.Style = HeaderStyleWhite;
            txt.Paddings.All = 4;
            txt.Alignment = Infragistics.Documents.Report.TextAlignment.Center;
            // Names this header as the "EventList" target, which a link elsewhere in the report
            // can point to.
            txt.AddTarget("EventList");
            txt.AddContent("Events Listing");
            txt = section.AddText();
            txt.AddContent(" ");
            txt.AddLineBreak();
            // Servers are handled in list order. Each server gets a bar with its name, and its
            // sites follow beneath it.
            for (int i = 0; i < mServersSummariesList.Count; i++)
            {
                //Print the server name
                txt = section.AddText();
                txt.Width = new RelativeWidth(100);
                txt.Background = new Background(new Infragistics.Documents.Graphics.Color(Header1));
                txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                txt.Paddings.All = 3;
                txt.Style = CategoryStyleWhite;
                // A null ServerName prints "Unknown" in place of the server name.
                if (mServersSummariesList[i].ServerName != null)
                    txt.AddContent(String.Format("Summary (Server : {0})", mServersSummariesList[i].ServerName));
                else
                    txt.AddContent("Summary (Server : Unknown)");
                txt = section.AddText();
                // A text of blank spaces leaves a small gap below the server bar.
                txt.AddContent("          ");
                for (int j = 0; j < mServersSummariesList[i].SitesSummaries.Count; j++)
                {
                    txt = section.AddText();
                    // The site title uses the same 75% width as the grid below it, so the two line
                    // up.
                    txt.Width = new RelativeWidth(75);
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.Paddings.All = 3;
                    txt.Style = CategoryStyleBlack;
                    txt.AddContent(String.Format("Site : {0}", mServersSummariesList[i].SitesSummaries[j].SiteName));
                    // add grid
                    Infragistics.Documents.Report.Grid.IGrid grid = section.AddGrid();
                    grid.Width = new RelativeWidth(75);
                    // The pen is given width 2 here, while the website grids pass 0.
                    grid.Borders = new Borders(Infragistics.Documents.Graphics.Pens.Black, 2);//set border around grid
                    IGridColumn attackTableGridCol1 = grid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    attackTableGridCol1 = grid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    attackTableGridCol1 = grid.AddColumn();
                    attackTableGridCol1.Width = new RelativeWidth(33);
                    IGridRow gridRow = grid.AddRow();
                    IGridCell gridCell = gridRow.AddCell();
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.Style = SubStyleBlack;
                    txt.Paddings.All = 3;
                    txt.AddContent("Type");
                    gridCell = gridRow.AddCell();
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.Style = SubStyleBlack;
                    txt.Paddings.All = 3;
                    txt.AddContent("Date");
                    gridCell = gridRow.AddCell();
                    gridCell.Background = new Background(new Infragistics.Documents.Graphics.Color(Header2));
                    txt = gridCell.AddText();
                    txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                    txt.Style = SubStyleBlack;
                    txt.Paddings.All = 3;
                    txt.AddContent("Time");
                    //insert attacks data to the rows
                    SiteAttacks.Clear();
                    CreateSortattackSiteList(mServersSummariesList[i].SitesSummaries[j].SiteName);
                    // count limits how many rows are written. It is 1 on the first row, so a
                    // NumberOfEvents of 0 or below never matches and every entry is listed.
                    int count = 0;
                    for (int l = 0; l < SiteAttacks.Count; l++)
                    {
                        count++;                    
                        // The stored Date value is turned into a local DateTime by
                        // DateTimeLocalFromLongTimeT_Long. Its day, month, year and time of day
                        // fill the next two cells.
                        DateTime tTime = Utility.DateTimeLocalFromLongTimeT_Long(SiteAttacks[l].Date);

                        gridRow = grid.AddRow();

                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Top = new Border(Infragistics.Documents.Graphics.Pens.Gray);
                        txt = gridCell.AddText();
                        txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                        txt.Style = TextStyle;
                        txt.Paddings.All = 3;
                        // A null Category prints as an empty cell, because String.Format turns
                        // null into an empty string.
                        txt.AddContent(String.Format("{0}", SiteAttacks[l].Category));
                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Top = new Border(Infragistics.Documents.Graphics.Pens.Gray);
                        gridCell.Borders.Left = new Border(Infragistics.Documents.Graphics.Pens.Gray);
                        txt = gridCell.AddText();
                        txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                        txt.Style = TextStyle;
                        txt.Paddings.All = 3;
                        // The date is written day/month/year with no zero padding, so the 5th of
                        // March prints as 5/3/ followed by the year.
                        txt.AddContent(String.Format("{0}/{1}/{2}", tTime.Day, tTime.Month , tTime.Year));
                        gridCell = gridRow.AddCell();
                        gridCell.Borders.Top = new Border(Infragistics.Documents.Graphics.Pens.Gray);
                        gridCell.Borders.Left = new Border(Infragistics.Documents.Graphics.Pens.Gray);
                        txt = gridCell.AddText();
                        txt.Alignment = Infragistics.Documents.Report.TextAlignment.Left;
                        txt.Style = TextStyle;
                        txt.Paddings.All = 3;
                        // TimeOfDay is a TimeSpan, so it prints as hh:mm:ss, with a fraction of a
                        // second added when one is present.
                        txt.AddContent(String.Format("{0}", tTime.TimeOfDay));

                        // Once NumberOfEvents rows have been written, the loop stops and any later
                        // entries of this site are left out. With NumberOfEvents 10 and 25
                        // entries, only the first 10 are shown.
                        if (count == NumberOfEvents)
                        {
                            count = 0;
                            break;
                        }
                    }
                    // A new section is opened only when this is neither the last server nor the
                    // last site of its server. Otherwise a single-space text separates this grid
                    // from the next. With two servers of three sites each, sites 0 and 1 of server
                    // 0 start new sections, while site 2 of server 0 and every site of server 1
                    // get the spacer.
                    if (i < mServersSummariesList.Count - 1 && j < mServersSummariesList[i].SitesSummaries.Count - 1)
                    {
                        section = report.AddSection();
                        section.PageMargins.Left = 30;
                        section.PageMargins.Top = 20;
                        section.PageMargins.Bottom = 20;
                        section.PageMargins.Right = 30;
                    }
                    else
                    {
                        txt = section.AddText();
                        txt.AddContent(" ");
                    }
                } //end of foreach sites
            } //end of foreach servers

        }
    }
}
