/*
 * Builds the "Detailed View" part of a PDF report with the Infragistics report API. It adds a
 * centred header, then one labelled bar for each site of each server summary. Under each bar it
 * lists that site's attack events, up to NumberOfEvents of them, and each event gets three blocks:
 * a two-column details grid, a block of HTTP headers, and a grid with a hex dump beside the raw
 * text, where the matched range is shown in red. It relies on members of the partial PdfReporter
 * class: report, the styles and colours, mServersSummariesList, StringToHexstring, and the
 * SiteAttacks list, which CreateSortattackSiteList refills for each site before it is read.
 */
using System;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmLib;
using Utility = DotDcmLib.Utility;
using Infragistics.Documents.Report.Text;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Grid;
using Infragistics.Documents.Graphics;

namespace dotDcmReporter
{
    public partial class PdfReporter
    {
        #region Private Methods
        /// <summary>
        /// Adds one new section to report and fills it with every server and site in
        /// mServersSummariesList, so it should run once the summaries and the shared styles and
        /// colours are set. Nothing is returned; all output goes into the section.
        /// </summary>
        private void BuildDetailedView()
        {
            // The margins set here apply to every page of this section, so the header, site bars
            // and event grids all share the same 30/20 page inset.
            ISection section = report.AddSection();
            section.PageMargins.Left = 30;
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;
            IText text = section.AddText();

            text.Style = HeaderStyleWhite;
            text.Width = new RelativeWidth(100);

            text.Background = new Background(new Color(Header1));
            text.Alignment = TextAlignment.Center;
            text.Paddings.All = 5;
            // Registers a target named "Detailed" on the header text, so other parts of the
            // document can point at this heading.
            text.AddTarget("Detailed");
            text.AddContent("Detailed View");


            // Nested walk: each server, then each of its sites. A server or site with no entries
            // adds nothing beyond the header.
            foreach (ServerAttacksDetailedSummary server in mServersSummariesList)
            {
                foreach (SiteAttacksDetailedSummary site in server.SitesSummaries)
                {
                    
                    // A single-space text acts as a blank spacer line between the previous content
                    // and this site's bar.
                    text = section.AddText();
                    text.AddContent(" ");
                    text = section.AddText();
                    text.Background = new Background(new Color(Header2));
                    text.Width = new RelativeWidth(100);
                    text.Alignment = TextAlignment.Left;
                    text.Style = CategoryStyleBlack;
                    text.Paddings.All = 4;
                    // A null ServerName prints "Unknown" in its place, so the bar is still written
                    // for sites whose server has no name.
                    if (server.ServerName != null) 
                        text.AddContent(string.Format("Server: {0} (Site : {1})", server.ServerName, site.SiteName));
                    else
                        text.AddContent(string.Format("Server: Unknown (Site : {0})", site.SiteName));

                    // SiteAttacks is class-level state that is shared with
                    // CreateSortattackSiteList. It is cleared here and then refilled for this
                    // site's name, and the loop below reads whatever that call leaves in it.
                    SiteAttacks.Clear();
                    CreateSortattackSiteList(site.SiteName);
                    // Count numbers this site's events from 1. It is compared with NumberOfEvents
                    // at the end of each pass to stop the listing early.
                    int Count = 0;
                    foreach (AttackEvent attack in SiteAttacks)
                    {
                        Count++;
                        text = section.AddText();
                        text.AddContent(" ");
                        
                        // Each event gets its own bordered grid at 60% width. The two columns
                        // below are 15 and 45, which add up to that 60.
                        IGrid grid = section.AddGrid();
                        grid.Borders = new Borders(Pens.Black, 2);
                        grid.Margins.Left = 5;
                        grid.Margins.Top = 5;
                        grid.Margins.Bottom = 5;
                        grid.Margins.Right = 3;
                        grid.Width = new RelativeWidth(60);

                        IGridColumn gridCol;
                        gridCol = grid.AddColumn();
                        gridCol.Width = new RelativeWidth(15);
                        gridCol = grid.AddColumn();
                        gridCol.Width = new RelativeWidth(45);

                        // The first row is the heading, "Event Details" on the Header1 colour. Its
                        // right-hand cell holds only a space, so the heading colour spans both
                        // columns.
                        IGridRow row1 = grid.AddRow();
                        IGridCell cell = row1.AddCell();
                        cell.Background = new Background(new Color(Header1));
                        cell.Borders.Bottom = new Border(Pens.Gray);
                        cell.Paddings.All = 3;

                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = CategoryStyleWhite;
                        text.AddContent("Event Details");

                        cell = row1.AddCell();
                        cell.Background = new Background(new Color(Header1));
                        cell.Borders.Bottom = new Border(Pens.Gray);
                        cell.Paddings.All = 3;

                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = SubStyleBlack;
                        text.AddContent(" ");

                        // Data rows from here on alternate between white (255,255,255) and light
                        // grey (245,245,245) backgrounds to stripe the grid. Each row repeats the
                        // same cell and text setup for a label and a value.
                        IGridRow row2 = grid.AddRow();

                        cell = row2.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Date:");

                        // attack.Date is turned into a local DateTime by the shared Utility
                        // helper. Both the Date row and the Time row below use this one value.
                        DateTime eventDate = Utility.DateTimeLocalFromLongTimeT_Long(attack.Date);
                        cell = row2.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // The date is written day/month/year from the integer parts, with no zero
                        // padding, so day 5 of month 3 shows as "5/3/" followed by the year.
                        text.AddContent(string.Format("{0}/{1}/{2}", eventDate.Day, eventDate.Month, eventDate.Year));

                        IGridRow row3 = grid.AddRow();

                        cell = row3.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Time:");

                        cell = row3.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // TimeOfDay is a TimeSpan, so it prints in its default hh:mm:ss form, plus
                        // a fraction when the time carries sub-second ticks.
                        text.AddContent(string.Format("{0}", eventDate.TimeOfDay));

                        IGridRow row4 = grid.AddRow();


                        cell = row4.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Rule Category:");

                        cell = row4.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // In a regular C# string "\\" is one backslash, so this shows, for
                        // example, "Category \ SubCategory".
                        text.AddContent(string.Format("{0} \\ {1}", attack.Category, attack.SubCategory));

                        IGridRow row5 = grid.AddRow();

                        cell = row5.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Severity:");

                        cell = row5.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // A negative Severity is printed as "Not Available". Zero and positive
                        // values are printed as they are.
                        if (attack.Severity < 0)
                            text.AddContent("Not Available");
                        else
                            text.AddContent(string.Format("{0}", attack.Severity));
                        IGridRow row6 = grid.AddRow();

                        cell = row6.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("More Info:");

                        cell = row6.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.MatchedPattern));

                        IGridRow row7 = grid.AddRow();

                        cell = row7.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Applied Policy:");

                        cell = row7.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.Policy));

                        IGridRow row8 = grid.AddRow();


                        cell = row8.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("IP Address:");

                        cell = row8.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.ClientIPAddress));

                        IGridRow row9 = grid.AddRow();


                        cell = row9.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Client Port:");

                        cell = row9.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // A port of 0 leaves the cell holding a single space, so the row still
                        // shows with an empty value.
                        if (attack.ClientPort != 0)
                            text.AddContent(string.Format("{0}", attack.ClientPort));
                        else
                            text.AddContent(" ");

                        IGridRow row10 = grid.AddRow();


                        cell = row10.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Destination URL:");

                        cell = row10.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.DestUrl));

                        IGridRow row11 = grid.AddRow();


                        cell = row11.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Request Method:");

                        cell = row11.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.RequestMethod));

                        IGridRow row12 = grid.AddRow();


                        cell = row12.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        // Unlike the labels above, this one and "Reference ID" have no trailing
                        // colon.
                        text.AddContent("Site Profile");

                        cell = row12.AddCell();
                        cell.Background = new Background(new Color(255, 255, 255));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.DspName));

                        IGridRow row13 = grid.AddRow();


                        cell = row13.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent("Reference ID");

                        cell = row13.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Alignment = TextAlignment.Left;
                        text.Style = TextStyle;
                        text.Paddings.All = 3;
                        text.AddContent(string.Format("{0}", attack.ReferenceId));

                        // The HTTP headers go in a separate bordered text block right under the
                        // details grid, not in a grid row. Its 60% width and left margin of 5 keep
                        // it lined up with the grid.
                        text = section.AddText();
                        text.Margins.Left = 5;
                        text.Borders = new Borders(Pens.Black, 2);
                        text.Width = new RelativeWidth(60);
                        text.Background = new Background(new Color(245, 245, 245));
                        text.Paddings.All = 3;
                        text.Style = TextStyle;

                        text.AddContent(string.Format("{0}", attack.HttpHeaders));
               
                        // A second grid holds the dump for the same event: the left column (40)
                        // has the hex text and the right column (20) has the raw characters.
                        grid = section.AddGrid();
                        grid.Margins.Left = 5;
                        grid.Margins.Top = 5;
                        grid.Margins.Bottom = 5;
                        grid.Borders = new Borders(Pens.Black, 2);
                        grid.Width = new RelativeWidth(60);


                        gridCol = grid.AddColumn();
                        gridCol.Width = new RelativeWidth(40);
                        gridCol = grid.AddColumn();
                        gridCol.Width = new RelativeWidth(20);

                        string s = StringToHexstring(attack.TextData);
                        int index = 0;
                        int count = 0;
                        StringBuilder Hex = new StringBuilder();
                        Hex.Append(string.Format("0{0}0: ",count));
                        foreach (char c in s)
                        {
                            // Tracing index: the first line takes 47 characters (index 0 to 46).
                            // When index hits 47, a newline and the next label are written, and
                            // index is set to -1. The current character is then appended and index
                            // becomes 0, so each later line holds 48 characters.
                            if (index == 47)
                            {
                                count++;
                                Hex.AppendLine("");
                                Hex.Append (string.Format("0{0}0:",count));
                                index = -1;
                            }

                            Hex.Append(string.Format("{0}", c));
                            index++;
                        }

                        IGridRow row14 = grid.AddRow();
                        cell = row14.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Paddings.All = 3;
                        text.Style = TextStyle;
                        // The StringBuilder is turned into text by string.Format, and the whole
                        // dump goes into the left cell as one piece of content.
                        text.AddContent(string.Format("{0}",Hex));
                        cell = row14.AddCell();
                        cell.Background = new Background(new Color(245, 245, 245));
                        text = cell.AddText();
                        text.Paddings.All = 3;
                        text.Style = TextStyle;
                        // tmpI is the 1-based position of each character in TextData and is
                        // checked against the match range. ByteCount counts the characters on the
                        // current line.
                        int tmpI = 0;
                        int ByteCount = 0;
                        foreach (char c in attack.TextData)
                        {
                            tmpI++;
                            ByteCount++; 
                            // Both bounds are inclusive. For example, MatchStart 3 and MatchEnd 5
                            // colour the 3rd, 4th and 5th characters red, and all other characters
                            // use TextStyle. If MatchStart is greater than MatchEnd, no character
                            // is red.
                            if (tmpI >= attack.MatchStart && tmpI <= attack.MatchEnd)
                                text.AddContent(string.Format("{0}", c), TextStyleRed);
                            else
                                text.AddContent(string.Format("{0}", c), TextStyle);
                            // After every 16 characters a newline is added and the counter resets,
                            // so the raw column wraps at 16 characters. For a 40-character
                            // TextData this gives lines of 16, 16 and 8.
                            if (ByteCount == 16)
                            {
                                text.AddContent("\n", TextStyle);
                                ByteCount = 0;
                            }

                        }                     


                        // The per-site limit: with NumberOfEvents 5 and a site holding 8 events,
                        // only the first 5 are printed. Count starts at 1 on the first pass, so a
                        // NumberOfEvents of zero or less never matches and every event is printed.
                        // Count is set again to 0 at the start of each site, so resetting it here
                        // before the break has no effect on the next site.
                        if (Count == NumberOfEvents)
                        {
                            Count = 0;
                            break;
                        }
                    }
                }
            }
        }
        #endregion Private Methods
    }
}
