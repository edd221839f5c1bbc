/*
 * Appends a fixed glossary to the shared report object, one boxed entry per rule category, with no
 * input and no return value. A full-width title, registered as a named target, comes first; each
 * entry is then a coloured heading strip followed by a two-column grid with Description, Impact
 * and References rows, and a blank spacer paragraph between entries. The same section, text, grid,
 * column, row and cell variables are reassigned for every entry, and because each Add call appends
 * in call order, statement order is page order. Two more sections with identical margins are
 * opened partway through, so the twenty entries fall into groups of four, two and fourteen.
 */
using System;
using System.ComponentModel;
using System.Data.Common;
using System.IO;

using Infragistics.Documents.Graphics;
using Infragistics.Documents.Report;
using Infragistics.Documents.Report.Grid;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Text;


namespace dotDcmReporter
{
	public partial class PdfReporter
	{
        /// <summary>
        /// Builds the whole glossary in one pass. It needs the report field to be non-null, because
        /// the first statement calls AddSection on it. Every string is a literal, so every call
        /// produces the same content. Calling it twice would append a second complete glossary
        /// after the first, including a second "Glossary" target.
        /// </summary>
        private void BuildGlossary()
        {
            // The first of three sections this method opens. Everything added through this
            // variable up to the next AddSection call lands here.
            ISection section = report.AddSection();
            // All three sections use the same margins: 30 on the left and right, 20 on the top and
            // bottom. Relative widths later in the method are resolved against the space left
            // inside these margins, so the left and right values here set how wide "100%" and
            // "60%" actually print.
            section.PageMargins.Left = 30;
            section.PageMargins.Top = 20;
            section.PageMargins.Bottom = 20;
            section.PageMargins.Right = 30;

            // The title block is the only element set to 100% width. Every entry below uses 60%,
            // so the title spans wider than the tables under it.
            IText text = section.AddText();
            // HeaderStyleWhite, SubStyleWhite and TextStyle are members of the partial class. This
            // method only assigns them and never builds them, so a change to the look of the text
            // belongs where those members are defined.
            text.Style = HeaderStyleWhite;			
            text.Width = new RelativeWidth(100.0f);
            // Header1 is passed straight to the Color constructor here. The same call repeats on
            // every entry heading, so changing Header1 recolours the title and all twenty headings
            // together.
            text.Background = new Background(new Color(Header1));
			text.Alignment = TextAlignment.Center;
			// Paddings.All sets all four sides at once. The title uses 5, headings use 6, and grid
			// cell text uses 4. The entries rely on these values staying consistent with each
			// other to look aligned.
			text.Paddings.All = 5;
            // Registers a named target on the title text so a link elsewhere in the report can
            // jump to this point. Any such link has to use the exact string "Glossary". The target
            // is added before the visible content, so it attaches at the start of the title text.
            text.AddTarget("Glossary");
            text.AddContent("Glossary");

            // Add space between title and table
            text = section.AddText();
            // A text block whose only content is a single space. It serves as vertical spacing
            // between the title and the first heading. Unlike the spacers between entries, it has
            // no line break after it.
            text.AddContent(" ");

            // --------------------------------------------------------------------
            // Paranoid rule glossary
            // --------------------------------------------------------------------
            text = section.AddText();			
			// The heading strip is 60% wide to match the grid added right after it. If only one of
			// the two widths changed, the heading would no longer line up over the table.
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			// Only the top, left and right borders are set; there is no bottom border. The heading
			// therefore runs straight into the grid below, whose left and right borders continue
			// the frame. The bottom edge of the box comes from the last grid row.
			text.Borders.Top = new Border(Pens.Gray);
            text.Borders.Left = new Border(Pens.Gray);
            text.Borders.Right = new Border(Pens.Gray);
			// SubStyleWhite is assigned after the background colour. The order of these property
			// assignments does not matter, because nothing is rendered until the report is
			// produced.
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// The heading text ends with a colon. Every entry heading in this method follows that
			// same form.
			text.AddContent("Paranoid (Highest Security):");

			// The grid is appended directly after the heading text in the same section. That
			// adjacency is what makes the heading and grid print as one framed box.
			IGrid grid = section.AddGrid();			
			// Same 60% width as the heading above it. The grid sets only left and right borders;
			// the top edge is supplied by the heading's top border.
			grid.Width = new RelativeWidth(60.0f);
            grid.Borders.Left = new Border(Pens.Gray);
            grid.Borders.Right = new Border(Pens.Gray);
			// Columns are created in order, so the first AddCell in each row fills this label
			// column and the second fills the text column. Each row adds exactly two cells,
			// matching the two columns.
			IGridColumn column = grid.AddColumn();
			// Worked split: the weights are 15 for labels and 45 for text, a 1:3 ratio, and their
			// sum of 60 equals the grid width. The label column therefore takes a quarter of the
			// table and the text column three quarters. Changing one weight without the other
			// shifts that ratio.
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			// First of three rows per entry: Description, then Impact, then References. Rows one
			// and three are shaded and row two is left plain, which gives the alternating stripe.
			IGridRow row = grid.AddRow();
			IGridCell cell= row.AddCell();
			// A light grey background, 245 on each channel. It is set on the cell rather than the
			// text, so the shading fills the full cell including its padding.
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Label cell of the Description row. It gets the label followed by a separate
			// one-space piece of content.
			text.AddContent("Description:");
            text.AddContent(" ");
			// Reassigning cell does not affect the label cell already added. AddCell returns a new
			// cell each time, and the row keeps both.
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is one long literal. Wrapping to the 45-weight column is left to the
			// layout engine, so no manual line breaks are needed here.
			text.AddContent("A collection of rules which provide a very high level of security, but may interfere with web application usability. You can use this category to tighten security for sensitive application or functionality (e.g. login, credit card details form).");
						
			// Impact row. This is the middle row, so neither of its cells sets a background and it
			// prints unshaded between the two grey rows.
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// For this entry the Impact value is a single space. The row still prints with its
			// label and an empty-looking text column.
			text.AddContent(" ");			
			
			// References row. This is the last row of the box, so it carries both the grey shading
			// and the closing bottom border.
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			// Black bottom borders on both cells close the frame under the table. Without them the
			// box would stay open at the bottom, because neither the grid nor the heading sets a
			// bottom border.
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			// The second cell needs its own bottom border too. Leaving it off would draw the
			// closing line under the label column only.
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The References value for this entry is a single space.
			text.AddContent(" ");		
		
	
			// Add space between tables
			text = section.AddText();
			// Spacer between entries: a single space followed by a line break, which takes up more
			// height than the title spacer. Every later entry is separated from the next by this
			// same pattern.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// OWA Email Inspection rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			// Second entry, built in exactly the same way as the first. Only the heading and the
			// cell strings differ, so a change to the layout has to be repeated in every entry.
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// The heading string comes from this literal only. Nothing else in the method refers
			// to it by name.
			text.AddContent("OWA Email Inspection:");
			
			// A new grid object is assigned to the same variable. The first grid is already part
			// of the section and is not affected.
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A one-sentence description. The row height follows from how far the content wraps,
			// so short text gives a short row.
			text.AddContent("Customized rules for handling email messages sent through Outlook Web Access.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The Impact value for this entry is also a single space.
			text.AddContent(" ");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// As in the first entry, the References value is a single space.
			text.AddContent(" ");		
		
	
			// Add space between tables
			text = section.AddText();
			// This spacer keeps the gap to the next heading. Without it, the next heading's top
			// border would sit directly on this box's bottom border.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Encoding rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Third entry, still in the first section.
			text.AddContent("Encoding:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The longest description in the first section. It is still a single AddContent call,
			// and wrapping inside the text column lets the row grow as tall as it needs.
			text.AddContent("Encoding is a method of representing characters in different ways for use in computer systems. ASCII (American Standard Code for Information Interchange), and UTF (Unicode Transformation Format) are examples of encoding, where the same text is encoded in various ways, so that a Web server can interpret it. An Encoding attack harms the application by implementing obfuscation to ensure that suspect packets are camouflaged by, for example, UTF or HEX (HEXadecimal) encoding. This results in a disguised injection of malicious phrases in URLs, parameters or metadata.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Impact lines start with "- " to read as a list. This entry has only one line, so no
			// line break is added.
			text.AddContent("- Disguising attacks like SQL injection, cross-site scripting, or path traversal.");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Several references go into one text block, separated by AddLineBreak calls. Each
			// trailing space in the literal prints as part of the line.
			text.AddContent("http://www.securitydocs.com/library/3472 ");
			// A line break is placed only between references, never after the last one, so no
			// empty line is left at the bottom of the cell.
			text.AddLineBreak();
			text.AddContent("http://www.securityfocus.com/bid/5033/exploit ");
			text.AddLineBreak();
			// Final reference of this entry, with no line break after it.
			text.AddContent("http://www.securityfocus.com/bid/4485/discuss ");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between the third and fourth entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Buffer Overflow rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Fourth entry, and the last one placed in the first section.
			text.AddContent("Buffer Overflow:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is added as a single piece of content.
			text.AddContent("When an application sends more data to a buffer than the buffer is designed to hold, the overflow can cause a system crash or create a vulnerability that enables unauthorized system access.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two impact items. The line break sits between them, so the cell ends on the second
			// item.
			text.AddContent("- Application downtime.");
			text.AddLineBreak();
			text.AddContent("- Facilitate other attacks.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Three references, joined by two line breaks.
			text.AddContent("http://www.owasp.org/index.php/Buffer_Overflow ");
			text.AddLineBreak();
			text.AddContent("http://windowsecurity.com/articles/Analysis_of_Buffer_Overflow_Attacks.html ");
			text.AddLineBreak();
			text.AddContent("http://en.wikipedia.org/wiki/Buffer_overflow ");
	
			  
			// Opens the second section. The next six blocks, starting with the spacer, flow into
			// this section instead of the first. The Buffer Overflow box above is left without a
			// trailing spacer, because nothing follows it in the first section.
			section = report.AddSection();
			// The margins are copied by hand from the first section. Keeping all three sets equal
			// keeps the 60% boxes the same printed width throughout.
			section.PageMargins.Left = 30;
			section.PageMargins.Top = 20;
			section.PageMargins.Bottom = 20;
			section.PageMargins.Right = 30;					
		
		
			// Add space between tables
			text = section.AddText();
			// Leading spacer for the new section. It plays the role of the title spacer and
			// separates the section's top margin from the first heading.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// SQL Injection rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// First entry of the second section, using the same heading recipe.
			text.AddContent("SQL Injection:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A single long description, wrapped by the layout.
			text.AddContent("SQL (Structured Query Language) is a language which provides interface to facilitate access to and interaction with a database. A database usually stores data in tables and procedures. An SQL injection is an attack method that targets the database via a Web applications. This method exploits the application by injecting malicious queries, causing the manipulation of data. SQL injection aims at penetrating back-end database(s) to manipulate data, thus stealing or modifying information in the database.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Four impact items, joined by three line breaks.
			text.AddContent("- Viewing sensitive data.");
			text.AddLineBreak();
			text.AddContent("- Inserting or deleting data from the database.");
			text.AddLineBreak();
			text.AddContent("- Extracting, modifying or manipulating data that resides on the database.");
			text.AddLineBreak();
			text.AddContent("- Executing system commands on the host server via database-stored procedures.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Six references, each on its own line through line breaks.
			text.AddContent("http://www.owasp.org/index.php/SQL_Injection");
			text.AddLineBreak();
			text.AddContent("http://www.sqlsecurity.com/FAQs/SQLInjectionFAQ/tabid/56/Default.aspx");
            text.AddLineBreak();
			text.AddContent("http://www.securityfocus.com/infocus/1709");
			text.AddLineBreak();
			text.AddContent("http://www.webappsec.org/projects/threat/classes/sql_injection.shtml");
			text.AddLineBreak();
			text.AddContent("http://www.securiteam.com/securityreviews/5DP0N1P76E.html");			
			text.AddLineBreak();
			// The last reference has a trailing space and no line break.
			text.AddContent("http://msdn.microsoft.com/msdnmag/issues/04/09/SQLInjection/default.aspx ");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between the two entries of the second section.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Cross-Site Scripting rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// The second and last entry in the second section.
			text.AddContent("Cross-Site Scripting:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// By far the longest description in the glossary. It is still one AddContent call, so
			// it wraps into a tall row. The curly apostrophes in it are ordinary characters of the
			// literal and print as they are.
			text.AddContent("Scripting is a programming language that comprises a set of instructions executed by another program (such as a browser). Scripting is used to create dynamic pages in Web applications. Cross-site scripting is a client-side attack method that occurs when an attacker uses a Web-based application to send malicious code to another user who uses the same application. This attack is most common in dynamically-generated application pages, where embedded application forms are built. This attack is automatically executed when the client’s browser opens an HTML Web page. As a result of Cross-site scripting, a user’s browser mistakenly identifies the script to have originated from a trusted source, and thus the maliciously injected code can access cookies, session tokens, or any other sensitive information. There are two categories of cross-site scripting: Stored attacks - these occur when the injected malicious code is stored on a target server such as a bulletin board, a visitor log, or a comment field. The victim retrieves and executes the malicious code from the server, when interacting with the target server. Reflected attacks - these occur when the user is tricked into clicking a malicious link, or submitting a manipulated form (crafted by the attacker). The injected code travels to the vulnerable Web server which reflects the cross-site attack back to the user’s browser. The browser then executes the malicious code, assuming it comes from a trusted server.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Five impact items, separated by four line breaks. The same five lines appear again
			// under a later entry, where they are built separately.
			text.AddContent("- Account hijacking.");
			text.AddLineBreak();
			text.AddContent("- Malicious code execution.");
			text.AddLineBreak();
			text.AddContent("- Worm propagation.");
			text.AddLineBreak();
			text.AddContent("- Information theft.");
			text.AddLineBreak();
			text.AddContent("- Denial of service.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Six references, line-broken the same way as in the previous entry.
			text.AddContent("http://www.owasp.org/index.php/Cross_Site_Scripting");
			text.AddLineBreak();
			text.AddContent("http://www.technicalinfo.net/papers/CSS.html");
			text.AddLineBreak();
			text.AddContent("http://www.cgisecurity.org/articles/xss-faq.shtml");
			text.AddLineBreak();
			text.AddContent("http://www.cert.org/tech_tips/malicious_code_FAQ.html");			
			text.AddLineBreak();
			text.AddContent("http://www.securiteam.com/securityreviews/5DP0N1P76E.html");			
			text.AddLineBreak();
			text.AddContent("http://www.webappsec.org/projects/threat/classes/cross-site_scripting.shtml");

			// Opens the third section, which holds the remaining fourteen entries. As before, the
			// Cross-Site Scripting box has no spacer after it because it ends the second section.
			section = report.AddSection();
			section.PageMargins.Left = 30;
			section.PageMargins.Top = 20;
			section.PageMargins.Bottom = 20;
			section.PageMargins.Right = 30;					
		
		
			// Add space between tables
			text = section.AddText();
			// Leading spacer for the third section.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Path Traversal rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// First entry of the third section.
			text.AddContent("Path Traversal:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The backslash escapes produce literal double quotes around the path fragment in the
			// printed description.
			text.AddContent("A URL is a Web address translated into a path on the Web server. A URL leads to specific directories and files residing on the Web server. Path traversal is an attack mechanism that changes the original path to the path desired by an attacker, in order to gain access to internal libraries and folders. Path traversal gains access to an organization’s server files and directories that are otherwise inaccessible to external users. Path Traversing is implemented with common OS operations, such as using the characters \"/../../../..\" for traversing between server directories and files.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two impact items with one line break between them.
			text.AddContent("- Revealing backup & source files, and other types of files that contain sensitive information.");
			text.AddLineBreak();
			text.AddContent("- Executing system commands by traversing to system directories and executing OS commands.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// Two references. The second line has a trailing space.
			text.AddContent("http://www.owasp.org/index.php/Absolute_Path_Traversal");
			text.AddLineBreak();
			text.AddContent("http://www.webappsec.org/projects/threat/classes/path_traversal.shtml ");			
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries in the third section.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Probing rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// The same heading recipe: 60% width, header colour, a three-sided gray border and
			// padding 6.
			text.AddContent("Probing:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description as one literal, placed in the text column.
			text.AddContent("Probing is an attack aiming to collect information about a Web server and applications, based on common practices and educated guesses.Attackers send probes looking for common weaknesses, and third party software that has known vulnerabilities. This information can be used to breach the server.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Four impact items joined by three line breaks.
			text.AddContent("- Denial of Service.");
			text.AddLineBreak();
			text.AddContent("- Information leakage.");
			text.AddLineBreak();
			text.AddContent("- Gaining unauthorized access to other servers.");
			text.AddLineBreak();
			text.AddContent("- Facilitates other modes of attack.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two references separated by one line break.
			text.AddContent("http://www.ll.mit.edu/IST/pubs/Streilein-JHS2001.pdf");
			text.AddLineBreak();
			text.AddContent("http://www.cs.cmu.edu/~jfrankli/usenixsec05/usenixsec05slides.pdf");
	

			// Add space between tables
			text = section.AddText();
			// Spacer before the next entry.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Remote Command Execution rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Remote Command Execution:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A single-literal description, wrapped by the layout.
			text.AddContent("Once a Web server has been breached, an attacker can attempt to execute OS commands or programs installed on that server. This attack can follow SQL Injection, Path Traversal or other attacks. In this mode of attack, an attacker executes commands through the Web application. The commands will be executed under the privileges of the Web application, which allow access to the database, OS commands, and more.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Four impact items.
			text.AddContent("- Taking over the Web server and crashing it, or harming server components.");
			text.AddLineBreak();
			text.AddContent("- Accessing corporate resources.");
			text.AddLineBreak();
			text.AddContent("- Adding users with high privileges.");
			text.AddLineBreak();
			text.AddContent("- Installing software on the Web server.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two references, added in order with a line break between them.
			text.AddContent("http://www.webappsec.org/projects/threat/classes/os_commanding.shtml");			
			text.AddLineBreak();
			text.AddContent("http://www.cgisecurity.com/questions/commandexecution.shtml");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Cookie Manipulation rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Cookie Manipulation:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is held in one piece of content.
			text.AddContent("Cookies are commonly used to store user identification and privileges information. Cookie Manipulation refers to a range of attack methods that aim to deceive the Web server into sending cookies that the attacker is unauthorized to receive. Using the cookies, an attacker can obtain unauthorized access to the Web server. CLRF Injection (Carriage Return/Line Feed) is an example for Cookie Manipulation.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Four impact items. The second contains a curly apostrophe, which is an ordinary
			// character of the literal.
			text.AddContent("- Manipulating legitimate user sessions and cookies.");
			text.AddLineBreak();
			text.AddContent("- Stealing users’ identities and using them to view or alter user records.");
			text.AddLineBreak();
			text.AddContent("- Performing transactions while masquerading as another user.");
			text.AddLineBreak();
			text.AddContent("- Website defacement.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// Two references.
			text.AddContent("http://www.securityfocus.com/bid/9804/discuss");			
			text.AddLineBreak();
			text.AddContent("http://www.securiteam.com/securityreviews/5WP022K75O.html");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Windows Directories and Files rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Windows Directories and Files:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is one literal, wrapped inside the 45-weight column.
			text.AddContent("Windows directories and files are default components created during the installation of IIS and related applications, such as FrontPage, IIS sample page, and more. These default components contain known weaknesses, which an attacker may use to breach the server.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two impact items, split by one line break.
			text.AddContent("- Access to administrative functions through Admin service.");
			text.AddLineBreak();
			text.AddContent("- Access to hardware, e.g. printer.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A single reference, so this cell contains no line break.
			text.AddContent("http://www.microsoft.com/technet/archive/office/office97/reskit/fp98serk/SECURITY.mspx?mfr=true");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// XML Schema rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("XML Schema:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description for this entry as one literal.
			text.AddContent("XML Schema is a document that describes, in a formal way, the syntax elements and parameters of a web language. It is used in web services and XML based applications. Since the XML Schema describes all of the available service functions, hackers may use this information to discover vulnerabilities in the application.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two impact items.
			text.AddContent("- Data leakage.");
			text.AddLineBreak();
			text.AddContent("- Facilitate XML attacks.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two references, joined by a line break.
			text.AddContent("https://www.owasp.org/index.php/OWASP_Papers/Jeopardy_in_Web_2_0");			
			text.AddLineBreak();
			text.AddContent("http://www.net-security.org/article.php?id=949&p=1");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// XPath Injection rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;			
			// Next entry heading.
			text.AddContent("XPath Injection:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is one literal.
			text.AddContent("XPath is a language used to access parts of an XML document. Hackers may insert malicious code into XML parameters to gain access to the web server, or retrieve information from the database.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Two impact items.
			text.AddContent("- Data leakage.");
			text.AddLineBreak();
			text.AddContent("- Bypass access control mechanism.");
			
			
			// The References row is the third row again, so it gets both the shading and the
			// closing bottom border.
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// Three references, joined by two line breaks.
			text.AddContent("http://www.owasp.org/index.php/XPath_Injection_Testing_AoC");
			text.AddLineBreak();
			text.AddContent("http://www.cgisecurity.com/questions/xpathinjection.shtml");			
			text.AddLineBreak();
			text.AddContent("http://www.ibm.com/developerworks/xml/library/x-xpathinjection.html");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// XPath Cross Site Scripting rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("XPath Cross Site Scripting:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A long description in one literal, wrapped by the layout.
			text.AddContent("XPath is a language used to access parts of an XML document. Hackers may insert malicious code into XML parameters to execute cross-site scripting attacks. Cross-site scripting is a client-side attack method that occurs when an attacker uses a Web-based application to send malicious code to another user who uses the same application. This attack is most common in dynamically-generated application pages, such as forums. This attack is automatically executed when the client’s browser opens the HTML Web page where the script is embedded.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The same five impact items appear in the earlier Cross-Site Scripting entry. Each
			// entry builds its own text block, so editing one list does not change the other.
			text.AddContent("- Account hijacking.");
			text.AddLineBreak();
			text.AddContent("- Malicious code execution.");
			text.AddLineBreak();
			text.AddContent("- Worm propagation.");
			text.AddLineBreak();
			text.AddContent("- Information theft.");
			text.AddLineBreak();
			text.AddContent("- Denial of service.");			
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A single reference with no line break.
			text.AddContent("http://www.net-security.org/article.php?id=949");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Compromised/Hacked Servers rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Compromised/Hacked Servers:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// A short description, added as one piece of content.
			text.AddContent("A compromised server is one which has been accessed and manipulated by unauthorized attackers. Hackers use compromised servers for a variety of attacks, thus presenting a high risk to the application.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The References value is a single space as well.
			text.AddContent(" ");		
		
	
			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Anti-Proxy Protection rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Anti-Proxy Protection:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// The description is one literal.
			text.AddContent("Proxy servers operate as intermediary entities to Web servers. Proxy servers perform various functions or operations on behalf of another application or system, so the origin of the request remains anonymous. Anti-proxy Protection protects Web servers from becoming proxies that serve unauthorized users.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// A single reference with no line break.
			text.AddContent("http://www.freeproxy.ru/en/free_proxy/faq/anti_proxy.htm");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Known Worms Signatures rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Known Worms Signatures:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			// This is the only entry whose Description cell contains line breaks. The lead-in
			// sentence and three "- " items are separate content pieces inside the same text
			// block.
			text.AddContent("Web application Worms exploit the vulnerability of applications by sending crafted requests with the intent to: ");
			text.AddLineBreak();
			// Each item follows a line break, so the items print one per line beneath the lead-in
			// sentence.
			text.AddContent("- Execute or inject code.");
			text.AddLineBreak();
			text.AddContent("- Locate SQL injection vulnerability in an application.");
			text.AddLineBreak();
			// The last item has no line break after it, so the cell ends on this line.
			text.AddContent("- Perform cross-site scripting attacks Worms work by replicating and distributing themseleves, and inflict damage similar to computer viruses.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// Two references, joined by a line break.
			text.AddContent("http://www.cgisecurity.com/articles/worms.shtml");			
			text.AddLineBreak();
			text.AddContent("http://www.devcity.net/Articles/174/1/article.aspx");
	

			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Bad User-Agents Signatures rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Bad User-Agents Signatures:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The description is one literal.
			text.AddContent("Bad User-Agents signatures identify application-level scanners that attackers use to probe Web applications. Such probing is a preliminary step in preparing an attack, and are therefore dangerous.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The References value is a single space.
			text.AddContent(" ");		
		
	
			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// Known Spammer Crawlers rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Next entry heading.
			text.AddContent("Known Spammer Crawlers:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The description is one literal.
			text.AddContent("Spammer crawlers consist of automatic software that crawls into Web sites, scanning e-mail addresses, Page Links, Image Paths and IP Addresses. Collecting this information breaches the privacy of Web site users.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The References value is a single space.
			text.AddContent(" ");
		
	
			// Add space between tables
			text = section.AddText();
			// Spacer between entries.
			text.AddContent(" ");
			text.AddLineBreak();
	


	
			// --------------------------------------------------------------------
			// MPack Protection rule glossary
			// --------------------------------------------------------------------
			text = section.AddText();			
			text.Width = new RelativeWidth(60.0f);
			text.Background = new Background(new Color(Header1));
			text.Borders.Top = new Border(Pens.Gray);
			text.Borders.Left = new Border(Pens.Gray);
			text.Borders.Right = new Border(Pens.Gray);
			text.Style = SubStyleWhite;
			text.Paddings.All = 6;
			// Heading of the final entry in the glossary.
			text.AddContent("MPack Protection:");
			
			grid = section.AddGrid();			
			grid.Width = new RelativeWidth(60.0f);
			grid.Borders.Left = new Border(Pens.Gray);
			grid.Borders.Right = new Border(Pens.Gray);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(15.0f);
			column = grid.AddColumn();
			column.Width = new RelativeWidth(45.0f);
						
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			text.AddContent("Description:");
            text.AddContent(" ");
			cell = row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// A one-sentence description.
			text.AddContent("The MPack hacking package infects Web site visitors with malware to steal passwords and other sensitive information.");
						
			row = grid.AddRow();
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("Impact:");
			cell= row.AddCell();
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The Impact value is a single space.
			text.AddContent(" ");
			
			row = grid.AddRow();
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
            text.Paddings.All = 4;
			text.AddContent("References:");
			cell= row.AddCell();
			cell.Background = new Background(new Color(245,245,245));
			cell.Borders.Bottom = new Border(Pens.Black); 
			text = cell.AddText();
            text.Style = TextStyle;
			text.Paddings.All = 4;
			// The References value is a single space. This is the last cell content the method
			// adds.
			text.AddContent(" ");		
		
	
			// Add space between tables
			text = section.AddText();
			// A trailing spacer after the final box. Unlike the ends of the first two sections,
			// the last entry of the third section keeps its spacer, so any content appended to
			// this section afterwards starts one blank line below the box.
			text.AddContent(" ");
			text.AddLineBreak();
	
		}
	}
}
