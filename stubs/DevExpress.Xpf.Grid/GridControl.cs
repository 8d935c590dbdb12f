// Stand-in for the DevExpress WPF grid (DevExpress.Xpf.Grid): a read-only DataGrid with the members
// the program's grids use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    public class DataControlBase : DataGrid
    {
    }

    /// <summary>
    /// Shows ItemsSource; with no declared columns it makes one per property. A column with
    /// SortMode Custom sorts through CustomColumnSort.
    /// </summary>
    public class GridControl : DataControlBase
    {
        private TableView view;

        public GridControl()
        {
            // The stub grid starts read-only, while a DevExpress grid lets cells be edited by
            // default.
            IsReadOnly = true;
        }

        public event EventHandler<CustomColumnSortEventArgs> CustomColumnSort;

        public TableView View
        {
            get { return view; }
            set
            {
                view = value;
                view.Grid = this;
            }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            AutoGenerateColumns = Columns.Count == 0;
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var column = eventArgs.Column as GridColumn;
            if (column == null || column.SortMode != ColumnSortMode.Custom)
            {
                base.OnSorting(eventArgs);
                return;
            }

            eventArgs.Handled = true;
            var direction = column.SortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            foreach (var other in Columns)
            {
                other.SortDirection = null;
            }
            column.SortDirection = direction;

            var rows = (IList)ItemsSource;
            int sign = direction == ListSortDirection.Ascending ? 1 : -1;
            ((ListCollectionView)CollectionViewSource.GetDefaultView(ItemsSource)).CustomSort = Comparer<object>.Create((x, y) =>
            {
                var args = new CustomColumnSortEventArgs(rows.IndexOf(x), rows.IndexOf(y));
                CustomColumnSort?.Invoke(this, args);
                // Result is used whether or not the handler sets Handled, unlike DevExpress, which
                // applies Result only when Handled is true; the arguments here also carry no
                // column or cell values.
                return sign * args.Result;
            });
        }
    }

    public enum ColumnSortMode
    {
        Default,
        Custom
    }

    /// <summary>
    /// A text column showing the property FieldName names; the header is the field name unless set.
    /// </summary>
    public class GridColumn : DataGridTextColumn
    {
        private string fieldName;

        public ColumnSortMode SortMode { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set
            {
                fieldName = value;
                Binding = new Binding(value);
                if (Header == null)
                {
                    Header = value;
                }
            }
        }
    }

    public class TableView
    {
        internal GridControl Grid { get; set; }

        /// <summary>
        /// Sizes every column to its widest cell or header.
        /// </summary>
        public void BestFitColumns()
        {
            foreach (var column in Grid.Columns)
            {
                column.Width = 0;
                column.Width = DataGridLength.Auto;
            }
        }
    }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(int listSourceRowIndex1, int listSourceRowIndex2)
        {
            ListSourceRowIndex1 = listSourceRowIndex1;
            ListSourceRowIndex2 = listSourceRowIndex2;
        }

        public int ListSourceRowIndex1 { get; }

        public int ListSourceRowIndex2 { get; }

        public int Result { get; set; }

        public bool Handled { get; set; }
    }
}
