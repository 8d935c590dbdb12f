/*
 * Runs the analog inputs window: when it loads, it reads parameters and sensor lists for both
 * inputs on a background task, then collects their controls into the view model. The view model's
 * Busy flag is set before that work starts and cleared on the UI thread once the task ends. On
 * close, each loaded sensor's content is cleaned up. Error messages can arrive from any thread and
 * are always shown from the window's own dispatcher.
 */
using System;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Galaxy.WPF;
using InverterConfig.Helpers;
using Galaxy.Data;
using System.Linq;
using System.Threading.Tasks;
using InverterConfig.Core.AnalogInputs;
using System.Globalization;
using System.Threading;

namespace InverterConfig.UI.AnalogInputs
{
	/// <summary>
	/// Interaction logic for AnalogInputsWindow.xaml
	/// </summary>
	public partial class AnalogInputsWindow : InverterConfigWindowBase
	{
		public AnalogInputsWindow()
		{
			InitializeComponent();
            // Cleanup runs from Closing, so it happens before the window is gone and can still
            // reach the view model through DataContext.
            this.Closing += AnalogInputsWindow_Closing;
        }

        private void AnalogInputsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // If DataContext is not this view model type, nothing is cleaned up and closing
                // goes on.
                var vm = DataContext as AnalogInputsWindowViewModel;
                if (vm != null)
                {
                    foreach(var sens in vm.Sensor1.Sensors)
                    {
                        sens.Content.Cleanup();
                    }

                    foreach (var sens in vm.Sensor2.Sensors)
                    {
                        sens.Content.Cleanup();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so a failing Cleanup never stops the window from
                // closing.
                Log.Error(string.Format("Error when closing window Analog inputs {0}", ex));
            }
        }

        public void OnOpenMessageBoxErrorsWhenSave(object sender, string message, MessageBoxImage icon)
        {
            // When called from a worker thread, the same call is queued on the UI dispatcher and
            // this one returns, because MessageBox needs the window's thread.
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => OnOpenMessageBoxErrorsWhenSave(sender, message, icon)));
                return;
            }

            MessageBox.Show(this, message, AssemblyInformation.ProductName, MessageBoxButton.OK, icon);
        }

        private void WindowBase_Loaded(object sender, RoutedEventArgs e)
        {
            AnalogInputsWindowViewModel vm = DataContext as AnalogInputsWindowViewModel;
            // Busy is raised here on the UI thread before the task starts, and it stays up until
            // the continuation clears it.
            vm.Busy = true;
            // Need to do this on another thread because inheriting from WindowsBase blocks UI thread
            // otherwise.
            Task.Factory.StartNew(() =>
            {
                //Set loaded controls to use correct culture
                var culture = new CultureInfo(Properties.Settings.Default.CurrentLanguage);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;

                // The same sensor list is given to both inputs. For each input, ReadParameters
                // comes before LoadSensors. FillControlsList comes last because it reads the
                // Sensors that LoadSensors fills.
                var sensors = AvailableSensors.GetSensorInfo().Values.ToList();
                vm.Sensor1.ReadParameters();
                vm.Sensor1.LoadSensors(sensors);
                vm.Sensor2.ReadParameters();
                vm.Sensor2.LoadSensors(sensors);
                vm.FillControlsList();
            }).ContinueWith((T) =>
            {
                // The continuation is scheduled on the UI context taken here, since Loaded runs on
                // the UI thread. It runs whether the task finished normally or faulted, so Busy is
                // always cleared.
                vm.Busy = false;
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void WindowBase_SourceInitialized(object sender, EventArgs e)
        {
            this.DisableMaximizeButton();
        }
    }
}
