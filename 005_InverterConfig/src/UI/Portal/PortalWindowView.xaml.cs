/*
 * Keeps a DateTimePicker's send-data date between GlobalConstants.MinimumDate and the current time
 * by setting any out-of-range value back to the nearest bound.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Xceed.Wpf.Toolkit;
using InverterConfig.Core.Constants;
using DevExpress.Xpf.Grid;

namespace InverterConfig.UI.Portal
{
    /// <summary>
    /// Interaction logic for PortalWindowView.xaml
    /// </summary>
    public partial class PortalWindowView : ViewControlBase
    {
        // ----------------------------------------------------------------------
        #region Constructor

        public PortalWindowView()
        {
            InitializeComponent();
        }
        #endregion
        // ----------------------------------------------------------------------
        #region Event Handlers

        private void SendDataDateDTPValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            DateTimePicker dtp = sender as DateTimePicker;
            if (e.NewValue != null)
            {
                // A value earlier than the minimum is reset to the minimum, and one later than
                // now, such as tomorrow, is reset to DateTime.Now. Either reset raises
                // ValueChanged again with an in-range value, so nothing further changes.
                if (DateTime.Compare((DateTime)e.NewValue, GlobalConstants.MinimumDate) < 0)
                {
                    SetMinDate(dtp);
                }
                else if (DateTime.Compare((DateTime)e.NewValue, DateTime.Now) > 0)
                {
                    SetDateTimeNow(dtp);
                }
                // Every non-null change is marked handled, which stops the routed event from
                // bubbling further. A cleared (null) value is left as it is and not marked.
                e.Handled = true;
            }
        }

        private void SetMinDate(DateTimePicker dateTimePicker)
        {
            dateTimePicker.Value = GlobalConstants.MinimumDate;
        }

        private void SetDateTimeNow(DateTimePicker dateTimePicker)
        {
            dateTimePicker.Value = DateTime.Now;
        }

        #endregion
        // ----------------------------------------------------------------------
    }
}
