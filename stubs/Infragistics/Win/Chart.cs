// Stand-in for Infragistics UltraWinChart on a form: what the console's dashboard chart adds to the chart stand-in (a data source it follows, bar clicks, stored column-chart settings).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Events;
using ZedGraph;

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum ColorScaling { None }
    public enum AxisIntervalType { Automatic }
    public enum PaintElementType { None }
}

namespace Infragistics.UltraChart.Shared.Events
{
    public class ChartDataEventArgs : EventArgs
    {
        public ChartDataEventArgs(string columnLabel)
        {
            ColumnLabel = columnLabel;
        }

        public string ColumnLabel { get; private set; }
    }

    public delegate void ChartDataClickedEventHandler(object sender, ChartDataEventArgs e);
}

namespace Infragistics.UltraChart.Resources.Appearance
{
    public class ColumnChartAppearance
    {
        private readonly List<ChartTextAppearance> chartText_ = new List<ChartTextAppearance>();

        public List<ChartTextAppearance> ChartText { get { return chartText_; } }
    }

    public class View3DAppearance
    {
        /// <summary>
        /// The rotation is only stored in this stub and the drawn chart is not turned, unlike
        /// UltraChart, which rotates its 3D view by it.
        /// </summary>
        public float XRotation { get; set; }
    }

    public class DataAppearance
    {
    }

    public class PaintElement
    {
        public Shared.Styles.PaintElementType ElementType { get; set; }
        public Color Fill { get; set; }
    }
}

namespace Infragistics.Win.UltraWinChart
{
    public partial class UltraChart
    {
        private object dataSource_;
        private GraphPane lastPane_;

        public ColumnChartAppearance ColumnChart { get; set; }
        public View3DAppearance Transform3D { get; set; }
        public DataAppearance Data { get; set; }

        /// <summary>Raised when a bar or slice is clicked; ColumnLabel is its label.</summary>
        public event ChartDataClickedEventHandler ChartDataClicked;

        /// <summary>A DataTable source is followed: the chart is bound again whenever its rows or columns change.</summary>
        private void SetDataSource(object value)
        {
            DataTable old = dataSource_ as DataTable;
            if (old != null)
            {
                old.RowChanged -= OnTableChanged;
                old.RowDeleted -= OnTableChanged;
                old.TableCleared -= OnTableCleared;
                old.Columns.CollectionChanged -= OnColumnsChanged;
            }
            dataSource_ = value;
            DataTable table = value as DataTable;
            if (table != null)
            {
                table.RowChanged += OnTableChanged;
                table.RowDeleted += OnTableChanged;
                table.TableCleared += OnTableCleared;
                table.Columns.CollectionChanged += OnColumnsChanged;
            }
        }

        private void OnTableChanged(object sender, DataRowChangeEventArgs e) { DataBind(); }
        private void OnTableCleared(object sender, DataTableClearEventArgs e) { DataBind(); }
        private void OnColumnsChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e) { DataBind(); }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            CurveItem curve;
            int index;
            // Only clicks close to a plotted point raise the event, and the arguments carry just
            // the column label, unlike UltraChart, whose arguments also give the clicked row,
            // column and data value.
            if (ChartDataClicked != null && lastPane_ != null && lastPane_.FindNearestPoint(e.Location, out curve, out index) && index >= 0 && index < labels_.Count)
            {
                ChartDataClicked(this, new ChartDataEventArgs(labels_[index]));
            }
        }
    }
}
