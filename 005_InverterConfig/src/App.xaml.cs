/*
 * Starts the application: the constructor relocates and prunes the log files, installs handlers
 * that log any unhandled exception, show an error box and shut down, and sets culture and keyboard
 * defaults for all WPF elements. OnStartup then optionally switches to software rendering and runs
 * the update check. It parses the command line and builds one Connection, PasswordService and
 * RebootService, which are handed with the updater to the main window before its view model
 * connects.
 */
namespace InverterConfig
{
    using System;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using Core;
    using Core.Reboot;
    using Galaxy.Services;
    using Galaxy.Services.PasswordsV3;
    using Galaxy.WPF;
    using Helpers;
    using log4net;
    using Logging;
    using System.Windows.Input;
    using InverterConfig.UI;
    using InverterConfig.UI.MainWindow;
    using Galaxy.Data;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {        
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public App()
        {
            // Runs first so that the version line below is written to the log file at its
            // relocated path.
            AdditionalLogConfig();

            Log.Info("Application version: " + AssemblyInformation.ProductVersion);
            
            // Registered before the remaining setup, so that a failure from here on is logged and
            // reported rather than silently ending the process.
            RegisterGlobalExceptionHandlers();

            LanguageManager.IdentifyFirstUseLanguage();

            // By default WPF elements format bound numbers and dates as en-US whatever the system
            // culture is. This makes them use the thread culture in effect after
            // IdentifyFirstUseLanguage.
            var language = XmlLanguage.GetLanguage(Thread.CurrentThread.CurrentCulture.IetfLanguageTag);
            // OverrideMetadata may be called only once per type, so this depends on the App
            // constructor running once per process.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),new FrameworkPropertyMetadata(language));

            // Local mode on every Border means tab order is worked out inside each Border's
            // subtree before focus moves past it.
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata(
                typeof(Border), new FrameworkPropertyMetadata(KeyboardNavigationMode.Local));
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // The render mode has to be chosen before any window is created, which is why this
            // comes before the window setup below.
            if (InverterConfig.Properties.Settings.Default.UseSoftwareRenderingMode)
            {
                RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
            }

            // Update
            var updater = new ApplicationUpdater(InverterConfig.Properties.OEMSettings.Default.AppcastURL, InverterConfig.Properties.Settings.Default.UpdatePicturePath, InverterConfig.Properties.Settings.Default.UpdateIconPath);
            // Init returns false when NetSparkle cannot be built, for example when the picture or
            // icon file is missing. In that case no check runs and only a warning is logged, but
            // the same updater is still passed to the window.
            if (updater.Init())
            {
                if (!InverterConfig.Properties.Settings.Default.DisableUpdateCheck)
                {
                    updater.ShowUpdateIfRequired();
                }
                else
                {
                    Log.Info("Automatic check for updates disabled");
                }
            }
            else
            {
                Log.Warn("Automatic check for updates failed");
            }

            // Create and configure the main window
            var helper = new CommandLineHelper();
            // Fills the static CommandLineHelper.UseRtpOverUss that the Connection initializer
            // reads next, so parsing has to happen first.
            helper.ParseCommandLineParameters();
            var connection = new Connection()
            {
                UseRtpOverUss = CommandLineHelper.UseRtpOverUss,
                CompatibleFirmwarePrefix = "",
            };

            var passwordService = new PasswordService();

            var rebootService = new RebootService();

            // Holds the same connection and service instances that are passed directly to
            // CreateWindow below.
            var windowFactory = new WindowFactory
            {
                Connection = connection,
                PasswordService = passwordService,
                RebootService = rebootService,
                ApplicationUpdater = updater,
            };


            var launcher = new WindowLauncher
            {
                RootWindow = WindowLauncher.CreateWindow(WindowDescriptors.MainWindow, connection, passwordService, rebootService, updater),
            };
            // EstablishConnection is called only after the window and its view model exist.
            var vm = launcher.RootWindow.DataContext as MainWindowViewModel;
            vm.EstablishConnection();
        }

        private void AdditionalLogConfig()
        {
            var logExtensions = new LogExtensions();
            logExtensions.ConfigureLogFileLocation();
            // Deletes logs older than DaysToKeepLogs days before now; for example, 30 removes
            // anything last kept more than 30 days ago.
            logExtensions.DeleteOldLogs(InverterConfig.Properties.Settings.Default.DaysToKeepLogs);
        }

        /// <summary>
        /// Hooks up on all possible exception and error handlers which can happen in WPF, Windows and .NET
        /// </summary>
        private void RegisterGlobalExceptionHandlers()
        {
            // Unhandled exceptions raised on the WPF dispatcher thread.
            DispatcherUnhandledException += OnDispatcherUnhandledException;

            // Unhandled exceptions raised on any other thread of the application domain.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Log.Fatal("Dispatcher unhandled exception", e.Exception);

            // Marking the exception handled keeps WPF from ending the process before the message
            // box appears; the application is then closed explicitly.
            e.Handled = true;
            MessageBox.Show(
              InverterConfig.Resources.Default.UnhandledException,
              AssemblyInformation.ProductName,
              MessageBoxButton.OK, MessageBoxImage.Error);

            if (Current != null)
            {
                Current.Shutdown();
            }
        }

        /// <summary>
        /// Receives exceptions from any thread. This event cannot cancel termination, so it only
        /// logs, tells the user and asks for shutdown.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Log.Fatal("Unhandled exception in CurrentDomain", (Exception)e.ExceptionObject);

            MessageBox.Show(
              InverterConfig.Resources.Default.UnhandledException,
              AssemblyInformation.ProductName,
              MessageBoxButton.OK,
              MessageBoxImage.Error);

            Current.Shutdown();
        }
    }
}
