// Stand-in for Infragistics Documents report model: a report of sections holding texts, grids, tables and images, published as PDF.
using System.Collections.Generic;
using Infragistics.Documents.Graphics;
using Infragistics.Documents.Report.Grid;
using Infragistics.Documents.Report.Section;
using Infragistics.Documents.Report.Table;
using Infragistics.Documents.Report.Text;
using IImage = Infragistics.Documents.Report.Graphics.IImage;

namespace Infragistics.Documents.Report
{
    public enum FileFormat
    {
        PDF
    }

    public class Report
    {
        internal readonly List<ReportSection> Sections = new List<ReportSection>();

        public ISection AddSection()
        {
            ReportSection section = new ReportSection();
            Sections.Add(section);
            return section;
        }

        /// <summary>Writes the report to fileName; PDF is the one format.</summary>
        public void Publish(string fileName, FileFormat format)
        {
            // The format argument is ignored and the output is always PDF, unlike Infragistics,
            // which also publishes XPS.
            PdfPublisher.Publish(this, fileName);
        }
    }

    public class Background
    {
        public Background(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class Border
    {
        public Border(Pen pen)
        {
            Pen = pen;
            Width = pen.Width;
        }

        public Border(Pen pen, float width)
        {
            Pen = pen;
            Width = width;
        }

        public Pen Pen { get; set; }
        public float Width { get; set; }
    }

    /// <summary>The four sides; the (pen, width) form frames all four with that width, 0 for none.</summary>
    public class Borders
    {
        public Borders()
        {
        }

        public Borders(Pen pen, float width)
        {
            Left = Top = Right = Bottom = new Border(pen, width);
        }

        public Border Left { get; set; }
        public Border Top { get; set; }
        public Border Right { get; set; }
        public Border Bottom { get; set; }
    }

    public class Paddings
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public float All
        {
            set { Left = Top = Right = Bottom = value; }
        }
    }

    public class Margins : Paddings
    {
    }

    public abstract class Width
    {
        internal float Value;
    }

    /// <summary>A share in percent of the space the parent gives.</summary>
    public class RelativeWidth : Width
    {
        public RelativeWidth(float percent)
        {
            Value = percent;
        }
    }

    /// <summary>A width in points.</summary>
    public class FixedWidth : Width
    {
        public FixedWidth(float points)
        {
            Value = points;
        }
    }

    public abstract class Height
    {
        internal float Value;
    }

    public class FixedHeight : Height
    {
        public FixedHeight(float points)
        {
            Value = points;
        }
    }

    public enum Alignment
    {
        Left,
        Center,
        Right,
        Top,
        Middle,
        Bottom
    }

    public class TextAlignment
    {
        public TextAlignment(Alignment horizontal, Alignment vertical)
        {
            Horizontal = horizontal;
            Vertical = vertical;
        }

        public static TextAlignment Left { get { return new TextAlignment(Alignment.Left, Alignment.Top); } }
        public static TextAlignment Center { get { return new TextAlignment(Alignment.Center, Alignment.Top); } }

        public Alignment Horizontal { get; set; }
        public Alignment Vertical { get; set; }
    }

    /// <summary>What sections and cells hold, in the order added.</summary>
    internal class Band
    {
        internal readonly List<object> Items = new List<object>();

        public IText AddText()
        {
            ReportText text = new ReportText();
            Items.Add(text);
            return text;
        }

        public IGrid AddGrid()
        {
            ReportGrid grid = new ReportGrid();
            Items.Add(grid);
            return grid;
        }

        public ITable AddTable()
        {
            ReportTable table = new ReportTable();
            Items.Add(table);
            return table;
        }

        public IImage AddImage(Image image)
        {
            ReportImage item = new ReportImage(image);
            Items.Add(item);
            return item;
        }
    }

    internal class ReportSection : Band, ISection
    {
        private readonly Margins pageMargins_ = new Margins();

        public Margins PageMargins { get { return pageMargins_; } }
    }

    internal class ReportText : IText
    {
        internal readonly List<Run> Runs = new List<Run>();
        private readonly Paddings paddings_ = new Paddings();
        private readonly Margins margins_ = new Margins();

        internal ReportText()
        {
            Borders = new Borders();
        }

        internal class Run
        {
            internal string Text;
            internal Hyperlink Link;
            internal string Target;
            internal bool LineBreak;
            internal Style Style;
        }

        public Style Style { get; set; }
        public Paddings Paddings { get { return paddings_; } }
        public Margins Margins { get { return margins_; } }
        public Borders Borders { get; set; }
        public Width Width { get; set; }
        public Background Background { get; set; }
        public TextAlignment Alignment { get; set; }

        public void AddContent(string text)
        {
            Runs.Add(new Run { Text = text });
        }

        public void AddContent(string text, Hyperlink link)
        {
            Runs.Add(new Run { Text = text, Link = link });
        }

        public void AddContent(string text, Style style)
        {
            Runs.Add(new Run { Text = text, Style = style });
        }

        public void AddLineBreak()
        {
            Runs.Add(new Run { LineBreak = true });
        }

        public void AddTarget(string name)
        {
            Runs.Add(new Run { Target = name });
        }
    }

    internal class ReportGrid : IGrid
    {
        internal readonly List<ReportGridColumn> Columns = new List<ReportGridColumn>();
        internal readonly List<ReportGridRow> Rows = new List<ReportGridRow>();
        private readonly Margins margins_ = new Margins();

        internal ReportGrid()
        {
            Borders = new Borders();
        }

        public Width Width { get; set; }
        public Borders Borders { get; set; }
        public Margins Margins { get { return margins_; } }

        public IGridColumn AddColumn()
        {
            ReportGridColumn column = new ReportGridColumn();
            Columns.Add(column);
            return column;
        }

        public IGridRow AddRow()
        {
            ReportGridRow row = new ReportGridRow();
            Rows.Add(row);
            return row;
        }
    }

    internal class ReportGridColumn : IGridColumn
    {
        public Width Width { get; set; }
    }

    internal class ReportGridRow : IGridRow
    {
        internal readonly List<ReportCell> Cells = new List<ReportCell>();

        public Height Height { get; set; }

        public IGridCell AddCell()
        {
            ReportCell cell = new ReportCell();
            Cells.Add(cell);
            return cell;
        }
    }

    internal class ReportCell : Band, IGridCell, ITableCell
    {
        private readonly Borders borders_ = new Borders();
        private readonly TextAlignment alignment_ = TextAlignment.Left;
        private readonly Paddings paddings_ = new Paddings();

        public Background Background { get; set; }
        public Borders Borders { get { return borders_; } }
        public Paddings Paddings { get { return paddings_; } }
        public TextAlignment Alignment { get { return alignment_; } }
    }

    internal class ReportTable : ITable
    {
        internal readonly List<ReportTableRow> Rows = new List<ReportTableRow>();

        public Width Width { get; set; }

        public ITableRow AddRow()
        {
            ReportTableRow row = new ReportTableRow();
            Rows.Add(row);
            return row;
        }
    }

    internal class ReportTableRow : ITableRow
    {
        internal readonly List<ReportCell> Cells = new List<ReportCell>();

        public ITableCell AddCell()
        {
            ReportCell cell = new ReportCell();
            Cells.Add(cell);
            return cell;
        }
    }

    internal class ReportImage : IImage
    {
        private readonly Margins margins_ = new Margins();

        internal ReportImage(Image image)
        {
            Image = image;
        }

        internal readonly Image Image;

        public Width Width { get; set; }
        public Height Height { get; set; }
        public Margins Margins { get { return margins_; } }
    }
}

namespace Infragistics.Documents.Report.Section
{
    public interface ISection
    {
        Margins PageMargins { get; }
        IText AddText();
        IGrid AddGrid();
        ITable AddTable();
        Graphics.IImage AddImage(Image image);
    }
}

namespace Infragistics.Documents.Report.Text
{
    public class Style
    {
        public Style(Font font, Brush brush)
        {
            Font = font;
            Brush = brush;
        }

        public Font Font { get; set; }
        public Brush Brush { get; set; }
    }

    /// <summary>A link: "#name" goes to the target of that name in the report, anything else is a URL.</summary>
    public class Hyperlink
    {
        public Hyperlink(string url)
        {
            Url = url;
        }

        public string Url { get; set; }
    }

    public interface IText
    {
        Style Style { get; set; }
        Paddings Paddings { get; }
        Margins Margins { get; }
        Borders Borders { get; set; }
        Width Width { get; set; }
        Background Background { get; set; }
        TextAlignment Alignment { get; set; }
        void AddContent(string text);
        void AddContent(string text, Hyperlink link);
        void AddContent(string text, Style style);
        void AddLineBreak();
        void AddTarget(string name);
    }
}

namespace Infragistics.Documents.Report.Grid
{
    public interface IGrid
    {
        Width Width { get; set; }
        Borders Borders { get; set; }
        Margins Margins { get; }
        IGridColumn AddColumn();
        IGridRow AddRow();
    }

    public interface IGridColumn
    {
        Width Width { get; set; }
    }

    public interface IGridRow
    {
        Height Height { get; set; }
        IGridCell AddCell();
    }

    public interface IGridCell
    {
        Background Background { get; set; }
        Borders Borders { get; }
        Paddings Paddings { get; }
        TextAlignment Alignment { get; }
        IText AddText();
        Graphics.IImage AddImage(Image image);
    }
}

namespace Infragistics.Documents.Report.Table
{
    public interface ITable
    {
        Width Width { get; set; }
        ITableRow AddRow();
    }

    public interface ITableRow
    {
        ITableCell AddCell();
    }

    public interface ITableCell
    {
        IGrid AddGrid();
    }
}

namespace Infragistics.Documents.Report.Graphics
{
    public interface IImage
    {
        Width Width { get; set; }
        Height Height { get; set; }
        Margins Margins { get; }
    }
}
