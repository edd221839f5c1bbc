// Stand-in for Infragistics Documents graphics (colour, pen, brush, font, image) used by the report stand-in.
using System;

namespace Infragistics.Documents.Graphics
{
    public class Color
    {
        internal readonly System.Drawing.Color Value;

        public Color(System.Drawing.Color color)
        {
            Value = color;
        }

        public Color(byte red, byte green, byte blue)
        {
            Value = System.Drawing.Color.FromArgb(red, green, blue);
        }
    }

    public class Pen
    {
        public Pen(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; set; }
        public float Width { get; set; }
    }

    public static class Pens
    {
        public static Pen Black { get { return new Pen(new Color(System.Drawing.Color.Black), 1); } }
        public static Pen Gray { get { return new Pen(new Color(System.Drawing.Color.Gray), 1); } }
        public static Pen AliceBlue { get { return new Pen(new Color(System.Drawing.Color.AliceBlue), 1); } }
    }

    public class Brush
    {
        public Brush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public static class Brushes
    {
        public static Brush Black { get { return new Brush(new Color(System.Drawing.Color.Black)); } }
        public static Brush White { get { return new Brush(new Color(System.Drawing.Color.White)); } }
        public static Brush Red { get { return new Brush(new Color(System.Drawing.Color.Red)); } }
        public static Brush DarkSlateBlue { get { return new Brush(new Color(System.Drawing.Color.DarkSlateBlue)); } }
    }

    public class Font
    {
        public Font(string name, float size)
        {
            Name = name;
            Size = size;
        }

        public string Name { get; set; }
        public float Size { get; set; }
    }

    /// <summary>An image file (any format System.Drawing reads), loaded when the report is published.</summary>
    public class Image
    {
        public Image(string fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
