/*
 * Builds the glossary part of an HTML report and returns it as one string: a heading with a
 * "glossary" anchor, followed by twenty fixed entries. Each entry is a nested table with
 * Description, Impact and References rows. The method takes no arguments and reads no fields, so
 * every call returns the same markup. The text is built in a single StringBuilder in the order of
 * the regions below, and that order is the order readers see. All styling comes from inline style
 * attributes plus class names that the markup only references. The result is a fragment, not a
 * page, and it ends with one more closing div than it opens.
 */
using System;
using System.Text;


namespace dotDcmReporter
{
    public partial class HtmlReporter
    {
        /// <summary>
        /// Generates the "Glossary" section of the report
        /// </summary>
        private string Glossary()
        {
            // One builder collects every line so the whole section is concatenated once at the end
            // rather than through many intermediate strings. Each AppendLine call adds the text
            // plus Environment.NewLine. HTML treats that line break as ordinary whitespace, so the
            // output's line layout has no effect on rendering, only on how the generated source
            // reads.
            StringBuilder sb = new StringBuilder();

            #region High Sec

            // The section heading is a self-contained div that opens and closes on this one line.
            // Its anchor named "glossary" is the target an in-page link written as "#glossary"
            // would jump to. The header1, titleAnchor and h1 classes carry no inline style, so
            // their look depends entirely on whatever stylesheet the finished report includes.
            sb.AppendLine(@"<div class=""header1""><a class=""titleAnchor"" name=""glossary""><span class=""h1"">Glossary</span></a></div>");
            // Each entry is wrapped in its own content2 div. This one is closed at the end of the
            // region together with both of its tables. The tags opened in the next few lines must
            // be closed in exactly the reverse order, or the following entries will nest inside
            // this one.
            sb.AppendLine(@"<div class=""content2"">");
            // The outer table gives each entry a fixed 650px grey frame. Its single cell has 5px
            // padding, which leaves 640px inside. The inner table takes 99% of that, about
            // 633.6px. Its 20% and 80% columns then come to roughly 127px and 507px before borders
            // and padding are taken out. Changing the 650px width scales all of these together.
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            // The entry title sits in a div above the inner table, inside the same padded cell.
            // The visible title is the text between the anchor tags, and that text is the only
            // part that differs from entry to entry on this line. The anchor's name attribute is
            // copied unchanged into every entry.
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Paranoid (Highest Security)</a></span></div>");
            // The inner table draws a 5px white border on its top, left and right sides only.
            // There is no bottom border because every label and value cell draws its own 5px white
            // bottom border, so the last row's cells close the frame. A row added without those
            // cell borders would leave the bottom edge open.
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            // The label cell is shaded, centred and 20% wide. Its 5px white right border forms the
            // gutter between the two columns. Vertical alignment is set to top so the label stays
            // level with the first line of the value when the value wraps onto several lines. The
            // same style string is repeated for every label in every entry.
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            // The value cell has only a bottom border and no right border, because the inner
            // table's own right border already closes that side. Its 80% width pairs with the
            // label's 20% to fill the row.
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is one justified paragraph split across two AppendLine calls. The
            // line break between the two calls is collapsed to a single space by the browser, so
            // the second sentence follows the first on the same rendered line.
            sb.AppendLine(@"<p style=""text-align: justify;"">A collection of rules which provide a very high level of security, but may interfere with web application usability.");
            sb.AppendLine(@"You can use this category to tighten security for sensitive application or functionality (e.g. login, credit card details form).</p>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Impact lists use zero margin and a 14px left padding. This keeps the bullets inside
            // the value cell without the default list indentation pushing the text toward the
            // cell's right edge. The same ul style is used in every entry.
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            // Closing one row and opening the next on a single line produces the same table as
            // writing them on separate lines. Whitespace between table tags is not rendered, so
            // entries can mix combined and split closing tags freely.
            sb.AppendLine(@"</tr><tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The References row reuses the label and value cell styles from the two rows above.
            // Only the label text and the cell content change.
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td></tr>");
            // This closes the inner table, then the padded cell and the row of the outer table.
            // The order mirrors the openings in the first lines of the region.
            sb.AppendLine(@"</table></td></tr>");
            // This closes the outer table and the entry's content2 div, which leaves the builder
            // back at the level where the next entry's div can start.
            sb.AppendLine(@"</table></div>");

            #endregion High Sec

            #region OWA Mail Inspection

            // The second entry repeats the first entry's template tag for tag. Adding an entry
            // means copying one whole region and changing only the title, the paragraph, the list
            // items and the links. The opening and closing structure around them must stay intact.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            // Only the text inside the anchor differs from the first entry's title line.
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">OWA Email Inspection</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // This description fits in a single AppendLine call, so its paragraph opens and closes
            // on the same line.
            sb.AppendLine(@"<p style=""text-align: justify;"">Customized rules for handling email messages sent through Outlook Web Access.</p>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // The list, cell and row closings are written on one line here, while later entries
            // use one line per tag. The resulting table is identical either way.
            sb.AppendLine(@"&nbsp;</ul></td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            // The closing tags are split over five lines here and are equivalent to the two
            // combined lines that end the first entry: inner table, outer cell, outer row, outer
            // table, then the div.
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion OWA Mail Inspection

            #region Encoding

            // Third entry, same template. Its Impact row has one list item and its References row
            // has three links, so its row heights differ from the entries before it. The column
            // widths stay fixed.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Encoding</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The paragraph is written in a verbatim string, so the text can hold parentheses and
            // commas with no escaping. A double quote would have to be doubled, and a literal
            // less-than sign or ampersand followed by letters would have to be written as an HTML
            // entity, or the browser would read it as markup.
            sb.AppendLine(@"<p style=""text-align: justify;"">Encoding is a method of representing characters in different ways for use in computer systems. ASCII (American Standard Code for Information Interchange), and UTF (Unicode Transformation Format) are examples of encoding, where the same text is encoded in various ways, so that a Web server can interpret it.");
            // The second part of the description continues the same paragraph and closes it. The
            // break between the two calls renders as a space between the sentences.
            sb.AppendLine(@"An Encoding attack harms the application by implementing obfuscation to ensure that suspect packets are camouflaged by, for example, UTF or HEX (HEXadecimal) encoding. This results in a disguised injection of malicious phrases in URLs, parameters or metadata.</p>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // List items are written without a closing li tag. HTML allows this: each item ends at
            // the next li or at the closing ul, so new items can be added as further lines in the
            // same form.
            sb.AppendLine(@"<li>Disguising attacks like SQL injection, cross-site scripting, or path traversal.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The links are separate lines with no separator element between them. The line breaks
            // collapse to spaces, so the links render inline one after another and wrap at the
            // cell edge. The visible text of each link repeats its href, so changing a link means
            // editing both. Because target is set to the plain name blank, every link opens in one
            // browser window by that name, which is reused.
            sb.AppendLine(@"<a href=""http://www.securitydocs.com/library/3472""  target=blank>http://www.securitydocs.com/library/3472</a>");
            sb.AppendLine(@"<a href=""http://www.securityfocus.com/bid/5033/exploit"" target=blank>http://www.securityfocus.com/bid/5033/exploit</a>");
            sb.AppendLine(@"<a href=""http://www.securityfocus.com/bid/4485/discuss"" target=blank>http://www.securityfocus.com/bid/4485/discuss</a>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"</table></td></tr>");
            sb.AppendLine(@"</table></div>");

            #endregion Encoding

            #region Buffer Overflow

            // Fourth entry, same template. Its closing tags near the end of the region are written
            // one per line.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Buffer Overflow</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // This description breaks in the middle of a sentence, after a comma. The break
            // collapses to a space, so the sentence still reads as one line of text in the report.
            sb.AppendLine(@"<p style=""text-align: justify;"">When an application sends more data to a buffer than the buffer is designed to hold,");
            sb.AppendLine(@"the overflow can cause a system crash or create a vulnerability that enables unauthorized system access.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Two impact items, each an unclosed li that the next item or the closing ul ends.
            sb.AppendLine(@"<li>Application downtime.");
            sb.AppendLine(@"<li>Facilitate other attacks.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The extra space before the target attribute is ignored by HTML attribute parsing.
            // The three links render inline in the order written.
            sb.AppendLine(@"<a href=""http://www.owasp.org/index.php/Buffer_Overflow""  target=blank>http://www.owasp.org/index.php/Buffer_Overflow</a>");
            sb.AppendLine(@"<a href=""http://windowsecurity.com/articles/Analysis_of_Buffer_Overflow_Attacks.html""  target=blank>http://windowsecurity.com/articles/Analysis_of_Buffer_Overflow_Attacks.html</a>");
            sb.AppendLine(@"<a href=""http://en.wikipedia.org/wiki/Buffer_overflow""  target=blank>http://en.wikipedia.org/wiki/Buffer_overflow</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Buffer Overflow

            #region SQL Injection

            // Fifth entry, same template, with the longest list of references of any entry so far.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">SQL Injection</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description paragraph spans three AppendLine calls and closes on the third. Each
            // break renders as a single space between sentences.
            sb.AppendLine(@"<p style=""text-align: justify;"">SQL (Structured Query Language) is a language which provides interface to facilitate access to and interaction with a database. A database usually stores data in tables and procedures.");
            sb.AppendLine(@"An SQL injection is an attack method that targets the database via a Web applications. This method exploits the application by injecting malicious queries, causing the manipulation of data.");
            sb.AppendLine(@"SQL injection aims at penetrating back-end database(s) to manipulate data, thus stealing or modifying information in the database.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Four impact items. They keep the bullet indentation set by the list style above.
            sb.AppendLine(@"<li>Viewing sensitive data");
            sb.AppendLine(@"<li>Inserting or deleting data from the database");
            sb.AppendLine(@"<li>Extracting, modifying or manipulating data that resides on the database");
            sb.AppendLine(@"<li>Executing system commands on the host server via database-stored procedures.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // These links put target before href. Attribute order has no effect, so either order
            // may be used when adding links. Six links follow, each on its own line and rendered
            // inline.
            sb.AppendLine(@"<a target=blank href=""http://www.owasp.org/index.php/SQL_Injection"">http://www.owasp.org/index.php/SQL_Injection</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.sqlsecurity.com/FAQs/SQLInjectionFAQ/tabid/56/Default.aspx"">http://www.sqlsecurity.com/FAQs/SQLInjectionFAQ/tabid/56/Default.aspx</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.securityfocus.com/infocus/1709"">http://www.securityfocus.com/infocus/1709</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.webappsec.org/projects/threat/classes/sql_injection.shtml"">http://www.webappsec.org/projects/threat/classes/sql_injection.shtml</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.securiteam.com/securityreviews/5DP0N1P76E.html"">http://www.securiteam.com/securityreviews/5DP0N1P76E.html</a>");
            sb.AppendLine(@"<a target=blank href=""http://msdn.microsoft.com/msdnmag/issues/04/09/SQLInjection/default.aspx"">http://msdn.microsoft.com/msdnmag/issues/04/09/SQLInjection/default.aspx</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion SQL Injection

            #region Cross-Site Scripting

            // Sixth entry, same template. It has the longest description, which makes its
            // Description row much taller than the others while the 20/80 column split stays the
            // same.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Cross-Site Scripting</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // A single paragraph opens here and runs through the next seven lines. It closes only
            // at the end of the line that describes the second category.
            sb.AppendLine(@"<p style=""text-align: justify;"">Scripting is a programming language that comprises a set of instructions executed by another program (such as a browser). Scripting is used to create dynamic pages in Web applications.");
            // &rsquo; is an HTML entity for the typographic apostrophe. It keeps the character out
            // of the C# source and out of the report's character encoding.
            sb.AppendLine(@"Cross-site scripting is a client-side attack method that occurs when an attacker uses a Web-based application to send malicious code to another user who uses the same application. This attack is most common in dynamically-generated application pages, where embedded application forms are built. This attack is automatically executed when the client&rsquo;s browser opens an HTML Web page.");
            sb.AppendLine(@"As a result of Cross-site scripting, a user&rsquo;s browser mistakenly identifies the script to have originated from a trusted source, and thus the maliciously injected code can access cookies, session tokens, or any other sensitive information.");
            // The sentence that introduces the two categories, and the categories themselves, are
            // plain text lines inside the paragraph, not list items. With the line breaks
            // collapsed to spaces, they render run together in one block of justified text.
            sb.AppendLine(@"There are two categories of cross-site scripting:");
            // Each category line starts with its name followed by a dash. The only thing that sets
            // a category apart from the surrounding text is that wording, not markup.
            sb.AppendLine(@"Stored attacks - these occur when the injected malicious code is stored on a target server such as a bulletin board, a visitor log, or a comment field. The victim retrieves and executes the malicious code from the server, when interacting with the target server.");
            sb.AppendLine(@"Reflected attacks - these occur when the user is tricked into clicking a malicious link, or submitting a manipulated form (crafted by the attacker). The injected code travels to the vulnerable Web server which reflects the cross-site attack back to the user&rsquo;s browser. The browser then executes the malicious code, assuming it comes from a trusted server.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Five impact items. The XPath cross-site scripting entry further down repeats the
            // same five items as separate strings, so changing one list does not change the other.
            sb.AppendLine(@"<li>Account hijacking");
            sb.AppendLine(@"<li>Malicious code execution");
            sb.AppendLine(@"<li>Worm propagation");
            sb.AppendLine(@"<li>Information theft");
            sb.AppendLine(@"<li>Denial of service");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Five links, each repeating its address as visible text, rendered inline in the
            // References cell.
            sb.AppendLine(@"<a target=blank href=""http://www.owasp.org/index.php/Cross_Site_Scripting"">http://www.owasp.org/index.php/Cross_Site_Scripting</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.technicalinfo.net/papers/CSS.html"">http://www.technicalinfo.net/papers/CSS.html</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.cgisecurity.org/articles/xss-faq.shtml"">http://www.cgisecurity.org/articles/xss-faq.shtml</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.cert.org/tech_tips/malicious_code_FAQ.html"">http://www.cert.org/tech_tips/malicious_code_FAQ.html</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.webappsec.org/projects/threat/classes/cross-site_scripting.shtml"">http://www.webappsec.org/projects/threat/classes/cross-site_scripting.shtml</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table></td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Cross-Site Scripting

            #region Path Traversal

            // Seventh entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Path Traversal</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The paragraph spans four AppendLine calls and ends on the line after the existing
            // entity comment.
            sb.AppendLine(@"<p style=""text-align: justify;"">A URL is a Web address translated into a path on the Web server. A URL leads to specific directories and files residing on the Web server.");
            sb.AppendLine(@"Path traversal is an attack mechanism that changes the original path to the path desired by an attacker, in order to gain access to internal libraries and folders.");
            sb.AppendLine(@"Path traversal gains access to an organization&rsquo;s server files and directories that are otherwise inaccessible to external users.");
            // &quot; is used for the quotation marks in the text. It is read by C# as plain
            // characters and by HTML as a quote, so it avoids the doubled-quote escaping that the
            // verbatim string would otherwise need.
            sb.AppendLine(@"Path Traversing is implemented with common OS operations, such as using the characters &quot;/../../../..&quot; for traversing between server directories and files.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // The ampersand here is followed by a space, which HTML parsers show as a literal
            // character. An ampersand followed by letters could instead be read as the start of an
            // entity.
            sb.AppendLine(@"<li>Revealing backup & source files, and other types of files that contain sensitive information");
            sb.AppendLine(@"<li>Executing system commands by traversing to system directories and executing OS commands.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links, each opening in the same named window as every other link in the
            // glossary.
            sb.AppendLine(@"<a target=blank href=""http://www.owasp.org/index.php/Absolute_Path_Traversal"">http://www.owasp.org/index.php/Absolute_Path_Traversal</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.webappsec.org/projects/threat/classes/path_traversal.shtml"">http://www.webappsec.org/projects/threat/classes/path_traversal.shtml</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Path Traversal

            #region Probing

            // Eighth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Probing</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The whole description is one AppendLine call. Its closing cell and row tags are
            // combined on the next line, as in the first entry.
            sb.AppendLine(@"<p style=""text-align: justify;"">Probing is an attack aiming to collect information about a Web server and applications, based on common practices and educated guesses.Attackers send probes looking for common weaknesses, and third party software that has known vulnerabilities. This information can be used to breach the server.</p>");
            sb.AppendLine(@"</td></tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Four impact items, each left unclosed and ended by the next li or the closing ul.
            sb.AppendLine(@"<li>Denial of Service");
            sb.AppendLine(@"<li>Information leakage");
            sb.AppendLine(@"<li>Gaining unauthorized access to other servers");
            sb.AppendLine(@"<li>Facilitates other modes of attack");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links that render inline, one after the other.
            sb.AppendLine(@"<a target=blank href=""http://www.ll.mit.edu/IST/pubs/paper-JHS2001.pdf"">http://www.ll.mit.edu/IST/pubs/paper-JHS2001.pdf</a>");
            sb.AppendLine(@"<a target=blank href=""http://research.example/usenixsec05/usenixsec05slides.pdf"">http://research.example/usenixsec05/usenixsec05slides.pdf</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Probing

            #region Remote Command Execution

            // Ninth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Remote Command Execution</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description spans two calls and closes its paragraph on the second one.
            sb.AppendLine(@"<p style=""text-align: justify;"">Once a Web server has been breached, an attacker can attempt to execute OS commands or programs installed on that server. This attack can follow SQL Injection, Path Traversal or other attacks.");
            sb.AppendLine(@"In this mode of attack, an attacker executes commands through the Web application. The commands will be executed under the privileges of the Web application, which allow access to the database, OS commands, and more.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Four impact items. The last one ends in a full stop, while most items in other
            // entries do not. This affects only the displayed text.
            sb.AppendLine(@"<li>Taking over the Web server and crashing it, or harming server components");
            sb.AppendLine(@"<li>Accessing corporate resources");
            sb.AppendLine(@"<li>Adding users with high privileges");
            sb.AppendLine(@"<li>Installing software on the Web server.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links, each with its address repeated as link text.
            sb.AppendLine(@"<a target=blank href=""http://www.webappsec.org/projects/threat/classes/os_commanding.shtml"">http://www.webappsec.org/projects/threat/classes/os_commanding.shtml</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.cgisecurity.com/questions/commandexecution.shtml"">http://www.cgisecurity.com/questions/commandexecution.shtml</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Remote Command Execution

            #region Cookie Manipulation

            // Tenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Cookie Manipulation</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The whole description is a single line and a single paragraph. Long lines need no
            // wrapping in the source, because the browser wraps the justified text to the 80%
            // value column.
            sb.AppendLine(@"<p style=""text-align: justify;"">Cookies are commonly used to store user identification and privileges information. Cookie Manipulation refers to a range of attack methods that aim to deceive the Web server into sending cookies that the attacker is unauthorized to receive. Using the cookies, an attacker can obtain unauthorized access to the Web server. CLRF Injection (Carriage Return/Line Feed) is an example for Cookie Manipulation.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // There are four impact items. &rsquo; in the second one renders as an apostrophe.
            sb.AppendLine(@"<li>Manipulating legitimate user sessions and cookies");
            sb.AppendLine(@"<li>Stealing users&rsquo; identities and using them to view or alter user records");
            sb.AppendLine(@"<li>Performing transactions while masquerading as another user");
            sb.AppendLine(@"<li>Website defacement.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links, each rendered inline and opening in the shared named window.
            sb.AppendLine(@"<a target=blank href=""http://www.securityfocus.com/bid/9804/discuss"">http://www.securityfocus.com/bid/9804/discuss</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.securiteam.com/securityreviews/5WP022K75O.html"">http://www.securiteam.com/securityreviews/5WP022K75O.html</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Cookie Manipulation

            #region Windows Directories and Files

            // Eleventh entry, same template, describing default server components.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Windows Directories and Files</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">Windows directories and files are default components created during the installation of IIS and related applications, such as FrontPage, IIS sample page, and more. These default components contain known weaknesses, which an attacker may use to breach the server.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Two impact items.
            sb.AppendLine(@"<li>Access to administrative functions through Admin service");
            sb.AppendLine(@"<li>Access to hardware, e.g. printer.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // This single link contains a query string. The question mark and equals sign need no
            // escaping in a verbatim string or in an HTML attribute value, and the same text is
            // repeated as the visible link.
            sb.AppendLine(@"<a target=blank href=""http://www.microsoft.com/technet/archive/office/office97/reskit/fp98serk/SECURITY.mspx?mfr=true"">http://www.microsoft.com/technet/archive/office/office97/reskit/fp98serk/SECURITY.mspx?mfr=true</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Windows Directories and Files

            #region XML Schema

            // Twelfth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">XML Schema</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The paragraph spans two calls and is closed on the second.
            sb.AppendLine(@"<p style=""text-align: justify;"">XML Schema is a document that describes, in a formal way, the syntax elements and parameters of a web language. It is used in web services and XML based applications.");
            sb.AppendLine(@"Since the XML Schema describes all of the available service functions, hackers may use this information to discover vulnerabilities in the application.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Two impact items. The first is identical to the first impact item of the XPath
            // injection entry that follows, but each is a separate string.
            sb.AppendLine(@"<li>Data leakage.");
            sb.AppendLine(@"<li>Facilitate XML attacks.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links. The first uses https and the rest of the glossary mostly uses http. The
            // scheme is written out in both the href and the visible text, so a change must be
            // made in both places.
            sb.AppendLine(@"<a target=blank href=""https://www.owasp.org/index.php/OWASP_Papers/Jeopardy_in_Web_2_0"">https://www.owasp.org/index.php/OWASP_Papers/Jeopardy_in_Web_2_0</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.net-security.org/article.php?id=949&p=1"">http://www.net-security.org/article.php?id=949&p=1</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion XML Schema

            #region XPath Injection

            // Thirteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">XPath Injection</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call. Its first sentence is repeated
            // word for word at the start of the next entry's description.
            sb.AppendLine(@"<p style=""text-align: justify;"">XPath is a language used to access parts of an XML document. Hackers may insert malicious code into XML parameters to gain access to the web server, or retrieve information from the database.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // Two impact items, each an unclosed li.
            sb.AppendLine(@"<li>Data leakage.");
            sb.AppendLine(@"<li>Bypass access control mechanism.");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Three links, rendered inline in the order written.
            sb.AppendLine(@"<a target=blank href=""http://www.owasp.org/index.php/XPath_Injection_Testing_AoC"">http://www.owasp.org/index.php/XPath_Injection_Testing_AoC</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.cgisecurity.com/questions/xpathinjection.shtml"">http://www.cgisecurity.com/questions/xpathinjection.shtml</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.ibm.com/developerworks/xml/library/x-xpathinjection.html"">http://www.ibm.com/developerworks/xml/library/x-xpathinjection.html</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion XPath Injection

            #region XPath Cross Site Scripting

            // Fourteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">XPath Cross Site Scripting</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The paragraph spans two calls. The second call restates the cross-site scripting
            // wording from the sixth entry with small changes, so the two texts must be edited
            // separately to keep them consistent.
            sb.AppendLine(@"<p style=""text-align: justify;"">XPath is a language used to access parts of an XML document. Hackers may insert malicious code into XML parameters to execute cross-site scripting attacks.");
            sb.AppendLine(@"Cross-site scripting is a client-side attack method that occurs when an attacker uses a Web-based application to send malicious code to another user who uses the same application. This attack is most common in dynamically-generated application pages, such as forums. This attack is automatically executed when the client&rsquo;s browser opens the HTML Web page where the script is embedded.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            // These five impact items are the same five strings as in the sixth entry, written
            // again here.
            sb.AppendLine(@"<li>Account hijacking");
            sb.AppendLine(@"<li>Malicious code execution");
            sb.AppendLine(@"<li>Worm propagation");
            sb.AppendLine(@"<li>Information theft");
            sb.AppendLine(@"<li>Denial of service");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // A single link. The References cell holds only this anchor.
            sb.AppendLine(@"<a target=blank href=""http://www.net-security.org/article.php?id=949"">http://www.net-security.org/article.php?id=949</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion XPath Cross Site Scripting

            #region Compromised/Hacked Servers

            // Fifteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Compromised/Hacked Servers</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">A compromised server is one which has been accessed and manipulated by unauthorized attackers. Hackers use compromised servers for a variety of attacks, thus presenting a high risk to the application.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Compromised/Hacked Servers

            #region Anti-Proxy Protection

            // Sixteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Anti-Proxy Protection</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">Proxy servers operate as intermediary entities to Web servers. Proxy servers perform various functions or operations on behalf of another application or system, so the origin of the request remains anonymous. Anti-proxy Protection protects Web servers from becoming proxies that serve unauthorized users.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // A single link, repeated as its own visible text.
            sb.AppendLine(@"<a target=blank href=""http://www.freeproxy.ru/en/free_proxy/faq/anti_proxy.htm"">http://www.freeproxy.ru/en/free_proxy/faq/anti_proxy.htm</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Anti-Proxy Protection

            #region Known Worms Signatures

            // Seventeenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Known Worms Signatures</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The paragraph opens with an introductory sentence. The next three lines are li items
            // written directly inside it, with no surrounding ul, and a closing sentence follows
            // on the fourth line.
            sb.AppendLine(@"<p style=""text-align: justify;"">Web application Worms exploit the vulnerability of applications by sending crafted requests with the intent to:");
            sb.AppendLine(@"<li>Execute or inject code");
            sb.AppendLine(@"<li>Locate SQL injection vulnerability in an application");
            sb.AppendLine(@"<li>Perform cross-site scripting attacks");
            sb.AppendLine(@"Worms work by replicating and distributing themseleves, and inflict damage similar to computer viruses.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // Two links, rendered inline in the References cell.
            sb.AppendLine(@"<a target=blank href=""http://www.cgisecurity.com/articles/worms.shtml"">http://www.cgisecurity.com/articles/worms.shtml</a>");
            sb.AppendLine(@"<a target=blank href=""http://www.devcity.net/Articles/174/1/article.aspx"">http://www.devcity.net/Articles/174/1/article.aspx</a>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Known Worms Signatures

            #region Bad User-Agents Signatures

            // Eighteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Bad User-Agents Signatures</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">Bad User-Agents signatures identify application-level scanners that attackers use to probe Web applications. Such probing is a preliminary step in preparing an attack, and are therefore dangerous.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Bad User-Agents Signatures

            #region Known Spammer Crawlers

            // Nineteenth entry, same template.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">Known Spammer Crawlers</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">Spammer crawlers consist of automatic software that crawls into Web sites, scanning e-mail addresses, Page Links, Image Paths and IP Addresses. Collecting this information breaches the privacy of Web site users.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion Known Spammer Crawlers

            #region MPack Protection

            // Twentieth and last entry, same template. After its div closes, only the final
            // closing tag below remains to be written.
            sb.AppendLine(@"<div class=""content2"">");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #E1E1E1; width: 650px;"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""padding: 5px;"">");
            sb.AppendLine(@"<div class=""secTitle""><span class=""h3"" style=""padding: none;""><a class=""titleAnchor"" name=""executiveSum"" style=""text-decoration: none;"">MPack Protection</a></span></div>");
            sb.AppendLine(@"<table border=""0"" cellspacing=""0"" cellpadding=""0"" style=""background-color: #eff6fe; border: solid 5px #FFFFFF; border-bottom: none; width: 99%"">");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Desription</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            // The description is a single paragraph in one call.
            sb.AppendLine(@"<p style=""text-align: justify;"">The MPack hacking package infects Web site visitors with malware to steal passwords and other sensitive information.</p>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>Impact</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"<ul style=""margin: 0px; padding-left: 14px;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</ul>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"<tr>");
            sb.AppendLine(@"<td style=""background-color: #f6eee1; padding: 5px; border-bottom: solid 5px #FFFFFF; border-right: solid 5px #FFFFFF; text-align: center; width: 20%; vertical-align: top;""><b>References</b></td>");
            sb.AppendLine(@"<td style=""background-color: #EFF6FE; padding: 5px; border-bottom: solid 5px #FFFFFF; text-align: left; width: 80%;"">");
            sb.AppendLine(@"&nbsp;");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</td>");
            sb.AppendLine(@"</tr>");
            sb.AppendLine(@"</table>");
            sb.AppendLine(@"</div>");

            #endregion MPack Protection

            // Every entry closes its own div, and the heading closes its div on its own line. This
            // tag therefore has no matching opening tag in this method's output: the returned
            // fragment closes one more div than it opens. Whatever places the fragment into the
            // report must account for that.
            sb.AppendLine(@"</div>");

            // The builder is turned into one string only here. Nothing else is kept, so each call
            // builds the markup again from scratch and returns the same text.
            return sb.ToString();
        }
    }
}
