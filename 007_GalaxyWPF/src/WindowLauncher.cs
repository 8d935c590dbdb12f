using System;
using System.Windows;

namespace Galaxy.WPF
{
    /// <summary>
    /// Creates the windows that <see cref="WindowDescriptor"/>s describe.
    /// </summary>
    public class WindowLauncher
    {
        /// <summary>
        /// The application's root window.
        /// </summary>
        public Window RootWindow { get; set; }

        /// <summary>
        /// Creates the view model, hands it the arguments through <see cref="ViewModelBase.SetUp"/>
        /// (args may be null), then creates the window with the view model as DataContext.
        /// A root window becomes the application's MainWindow and is shown; any other window is
        /// returned unshown.
        /// </summary>
        public static Window CreateWindow(WindowDescriptor descriptor, params object[] args)
        {
            var viewModel = (ViewModelBase)Activator.CreateInstance(descriptor.ViewModelType);
            viewModel.SetUp(args);

            var window = (Window)Activator.CreateInstance(descriptor.WindowType);
            window.DataContext = viewModel;

            if (descriptor.IsRoot)
            {
                Application.Current.MainWindow = window;
                window.Show();
            }

            return window;
        }
    }
}
