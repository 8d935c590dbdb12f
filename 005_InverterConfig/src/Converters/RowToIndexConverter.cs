/*
 * Builds a row label for a DataGrid from a multi-binding. The first bound value is the DataGrid
 * and the second is the row item. The label is the LevelText resource followed by the item's
 * 1-based position in the grid's Items.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using InverterConfig.Resources;

namespace InverterConfig.Converters
{
    /// <summary>
    /// To navigate on RowIndex
    /// </summary>
    public class RowToIndexConverter : ConverterBase, IMultiValueConverter
    {
        private const string DATAGRID_NAME = "DG1";

        #region IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                var datagrid = (DataGrid) values[0];
                var collection = datagrid.Items;
                // IndexOf is 0-based, so the first row gives 1. An item that is not found gives -1
                // + 1 = 0, and duplicate items all get the position of the first match.
                var rowNumber = collection.IndexOf(values[1]) + 1;
                return string.Format("{0} {1}", CountryBasedSettingsWindow.LevelText, rowNumber);
            }
            catch (Exception ex)
            {
                // Any failure, including too few values or a first value that is not a DataGrid,
                // is rethrown as NotImplementedException carrying the original message.
                throw new NotImplementedException(ex.Message);
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter
    }
}
