// Stand-in for Infragistics Win data source: a component holding a band of columns.
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumn
    {
        /// <summary>
        /// The key is ignored in this stub, unlike Infragistics, where it becomes the column's Key.
        /// </summary>
        public UltraDataColumn(string key) { }
    }

    public class UltraDataColumnsCollection
    {
        readonly List<UltraDataColumn> columns_ = new List<UltraDataColumn>();

        public void AddRange(object[] columns)
        {
            foreach (object c in columns) columns_.Add((UltraDataColumn)c);
        }
    }

    public class UltraDataBand
    {
        readonly UltraDataColumnsCollection columns_ = new UltraDataColumnsCollection();
        public UltraDataColumnsCollection Columns { get { return columns_; } }
    }

    public class UltraDataSource : Component, ISupportInitialize
    {
        readonly UltraDataBand band_ = new UltraDataBand();

        public UltraDataSource(IContainer container)
        {
            container.Add(this);
        }

        public UltraDataBand Band { get { return band_; } }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
