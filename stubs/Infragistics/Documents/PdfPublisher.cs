// Stand-in for Infragistics Documents PDF output: lays the report's sections out as a PDF through iTextSharp (base-14 fonts).
using System.Collections.Generic;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfFont = iTextSharp.text.Font;
using PdfImage = iTextSharp.text.Image;

namespace Infragistics.Documents.Report
{
    internal static class PdfPublisher
    {
        internal static void Publish(Report report, string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                Document document = new Document(PageSize.A4);
                PdfWriter.GetInstance(document, stream);
                foreach (ReportSection section in report.Sections)
                {
                    // Margins apply from the next page on: each section starts a page.
                    document.SetMargins(section.PageMargins.Left, section.PageMargins.Right, section.PageMargins.Top, section.PageMargins.Bottom);
                    if (document.IsOpen())
                        document.NewPage();
                    else
                        document.Open();
                    foreach (object item in section.Items)
                        document.Add(Content(item));
                }
                if (!document.IsOpen())
                    document.Open();
                // A PDF needs one page, so an empty report gets a blank one.
                document.Add(new Chunk(" "));
                document.Close();
            }
        }

        private static IElement Content(object item)
        {
            if (item is ReportText)
                return Text((ReportText)item);
            if (item is ReportGrid)
                return Grid((ReportGrid)item);
            if (item is ReportTable)
                return Table((ReportTable)item);
            return Picture((ReportImage)item);
        }

        private static PdfPTable Frame(Width width)
        {
            PdfPTable table = new PdfPTable(1);
            SetWidth(table, width);
            return table;
        }

        private static void SetWidth(PdfPTable table, Width width)
        {
            table.HorizontalAlignment = Element.ALIGN_LEFT;
            if (width is FixedWidth)
            {
                table.TotalWidth = width.Value;
                table.LockedWidth = true;
            }
            else
                table.WidthPercentage = width == null ? 100 : width.Value;
        }

        private static PdfPTable Text(ReportText text)
        {
            PdfFont font = Font(text.Style);
            Paragraph paragraph = new Paragraph(font.Size * 1.25f);
            paragraph.Alignment = Horizontal(text.Alignment);
            string target = null;
            foreach (ReportText.Run run in text.Runs)
            {
                if (run.Target != null)
                {
                    target = run.Target;
                    continue;
                }
                PdfFont runFont = run.Style == null ? font : Font(run.Style);
                Chunk chunk = run.LineBreak ? new Chunk("\n", runFont) : new Chunk(run.Text ?? "", runFont);
                if (run.Link != null)
                {
                    if (run.Link.Url.StartsWith("#"))
                        chunk.SetLocalGoto(run.Link.Url.Substring(1));
                    else
                        chunk.SetAnchor(run.Link.Url);
                }
                if (target != null && !run.LineBreak)
                {
                    chunk.SetLocalDestination(target);
                    target = null;
                }
                paragraph.Add(chunk);
            }
            if (target != null)
                paragraph.Add(new Chunk(" ", font).SetLocalDestination(target));
            if (paragraph.Count == 0)
                paragraph.Add(new Chunk(" ", font));

            PdfPCell cell = new PdfPCell();
            cell.Border = Rectangle.NO_BORDER;
            cell.PaddingLeft = text.Paddings.Left;
            cell.PaddingTop = text.Paddings.Top;
            cell.PaddingRight = text.Paddings.Right;
            cell.PaddingBottom = text.Paddings.Bottom + font.Size * 0.3f;
            cell.UseAscender = true;
            cell.UseBorderPadding = true;
            if (text.Background != null)
                cell.BackgroundColor = Color(text.Background.Color);
            if (text.Alignment != null)
                cell.VerticalAlignment = Vertical(text.Alignment.Vertical);
            Sides(cell, text.Borders);
            cell.AddElement(paragraph);
            PdfPTable table = Frame(text.Width);
            table.AddCell(cell);
            return Place(table, text.Margins);
        }

        /// <summary>Puts the margins round a laid-out item.</summary>
        private static PdfPTable Place(PdfPTable table, Margins margins)
        {
            if (margins.Left > 0 || margins.Right > 0)
            {
                PdfPCell cell = new PdfPCell();
                cell.Border = Rectangle.NO_BORDER;
                cell.Padding = 0;
                cell.PaddingLeft = margins.Left;
                cell.PaddingRight = margins.Right;
                cell.AddElement(table);
                table = Frame(null);
                table.AddCell(cell);
            }
            table.SpacingBefore = margins.Top;
            table.SpacingAfter = margins.Bottom;
            return table;
        }

        private static PdfPTable Grid(ReportGrid grid)
        {
            int columns = grid.Columns.Count;
            foreach (ReportGridRow row in grid.Rows)
                if (row.Cells.Count > columns)
                    columns = row.Cells.Count;
            if (columns == 0)
                return Frame(grid.Width);
            float[] widths = new float[columns];
            for (int i = 0; i < columns; i++)
                widths[i] = i < grid.Columns.Count && grid.Columns[i].Width != null ? grid.Columns[i].Width.Value : 100f / columns;
            PdfPTable table = new PdfPTable(widths);
            SetWidth(table, grid.Width);
            for (int r = 0; r < grid.Rows.Count; r++)
            {
                ReportGridRow row = grid.Rows[r];
                for (int c = 0; c < columns; c++)
                {
                    PdfPCell cell = c < row.Cells.Count ? Cell(row.Cells[c]) : Cell(new ReportCell());
                    if (row.Height != null)
                        cell.MinimumHeight = row.Height.Value;
                    if (grid.Borders != null)
                    {
                        // The grid's frame runs round its outer cells where they draw no side of their own.
                        if (r == 0) Side(cell, Rectangle.TOP_BORDER, grid.Borders.Top, false);
                        if (r == grid.Rows.Count - 1) Side(cell, Rectangle.BOTTOM_BORDER, grid.Borders.Bottom, false);
                        if (c == 0) Side(cell, Rectangle.LEFT_BORDER, grid.Borders.Left, false);
                        if (c == columns - 1) Side(cell, Rectangle.RIGHT_BORDER, grid.Borders.Right, false);
                    }
                    table.AddCell(cell);
                }
            }
            return Place(table, grid.Margins);
        }

        private static PdfPTable Table(ReportTable source)
        {
            int columns = 0;
            foreach (ReportTableRow row in source.Rows)
                if (row.Cells.Count > columns)
                    columns = row.Cells.Count;
            if (columns == 0)
                return Frame(source.Width);
            float[] widths = new float[columns];
            for (int i = 0; i < columns; i++)
                widths[i] = 100f / columns;
            PdfPTable table = new PdfPTable(widths);
            SetWidth(table, source.Width);
            foreach (ReportTableRow row in source.Rows)
                for (int c = 0; c < columns; c++)
                    table.AddCell(c < row.Cells.Count ? Cell(row.Cells[c]) : Cell(new ReportCell()));
            return table;
        }

        private static PdfPCell Cell(ReportCell source)
        {
            PdfPCell cell = new PdfPCell();
            cell.Border = Rectangle.NO_BORDER;
            cell.UseBorderPadding = true;
            cell.PaddingLeft = source.Paddings.Left;
            cell.PaddingTop = source.Paddings.Top;
            cell.PaddingRight = source.Paddings.Right;
            cell.PaddingBottom = source.Paddings.Bottom;
            Sides(cell, source.Borders);
            if (source.Background != null)
                cell.BackgroundColor = Color(source.Background.Color);
            cell.VerticalAlignment = Vertical(source.Alignment.Vertical);
            foreach (object item in source.Items)
                cell.AddElement(Content(item));
            return cell;
        }

        private static void Sides(PdfPCell cell, Borders borders)
        {
            Side(cell, Rectangle.TOP_BORDER, borders.Top, true);
            Side(cell, Rectangle.BOTTOM_BORDER, borders.Bottom, true);
            Side(cell, Rectangle.LEFT_BORDER, borders.Left, true);
            Side(cell, Rectangle.RIGHT_BORDER, borders.Right, true);
        }

        private static void Side(PdfPCell cell, int side, Border border, bool replace)
        {
            if (border == null || border.Width <= 0 || (!replace && cell.HasBorder(side)))
                return;
            cell.EnableBorderSide(side);
            BaseColor color = Color(border.Pen.Color);
            if (side == Rectangle.TOP_BORDER) { cell.BorderWidthTop = border.Width; cell.BorderColorTop = color; }
            if (side == Rectangle.BOTTOM_BORDER) { cell.BorderWidthBottom = border.Width; cell.BorderColorBottom = color; }
            if (side == Rectangle.LEFT_BORDER) { cell.BorderWidthLeft = border.Width; cell.BorderColorLeft = color; }
            if (side == Rectangle.RIGHT_BORDER) { cell.BorderWidthRight = border.Width; cell.BorderColorRight = color; }
        }

        private static PdfPTable Picture(ReportImage source)
        {
            byte[] png;
            // Read through a FileStream, so the runtime's path mapping applies to the name.
            using (FileStream file = File.OpenRead(source.Image.FileName))
            using (System.Drawing.Image bitmap = System.Drawing.Image.FromStream(file))
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                png = memory.ToArray();
            }
            PdfImage image = PdfImage.GetInstance(png);
            bool sized = source.Width is FixedWidth && source.Height != null;
            if (sized)
                image.ScaleAbsolute(source.Width.Value, source.Height.Value);
            // An image wider than its place is scaled down to fit.
            PdfPCell cell = new PdfPCell(image, !sized);
            cell.Border = Rectangle.NO_BORDER;
            cell.Padding = 0;
            cell.PaddingLeft = source.Margins.Left;
            cell.PaddingTop = source.Margins.Top;
            cell.PaddingBottom = source.Margins.Bottom;
            PdfPTable table = Frame(sized ? null : source.Width);
            table.AddCell(cell);
            return table;
        }

        private static PdfFont Font(Text.Style style)
        {
            string name = style == null ? "" : style.Font.Name ?? "";
            // Only the base-14 Helvetica, Times and Courier faces are used, always in normal
            // weight, and any font name containing neither Times nor Courier falls back to
            // Helvetica, whereas Infragistics draws the named system font.
            string family = name.Contains("Times") ? FontFactory.TIMES_ROMAN : name.Contains("Courier") ? FontFactory.COURIER : FontFactory.HELVETICA;
            float size = style == null ? 10 : style.Font.Size;
            BaseColor color = style == null || style.Brush == null ? BaseColor.Black : Color(style.Brush.Color);
            return FontFactory.GetFont(family, size, PdfFont.NORMAL, color);
        }

        private static BaseColor Color(Infragistics.Documents.Graphics.Color color)
        {
            return new BaseColor(color.Value.R, color.Value.G, color.Value.B);
        }

        private static int Horizontal(TextAlignment alignment)
        {
            if (alignment == null)
                return Element.ALIGN_LEFT;
            return alignment.Horizontal == Alignment.Center ? Element.ALIGN_CENTER : alignment.Horizontal == Alignment.Right ? Element.ALIGN_RIGHT : Element.ALIGN_LEFT;
        }

        private static int Vertical(Alignment alignment)
        {
            return alignment == Alignment.Middle ? Element.ALIGN_MIDDLE : alignment == Alignment.Bottom ? Element.ALIGN_BOTTOM : Element.ALIGN_TOP;
        }
    }
}
