/*
 * Drives the tab that shows the inverter's device power limits and builds a PDF declaration of the
 * output power limitation. ReadFill creates two adapters over one device parameter, but only when
 * the connected inverter lists that parameter, and IsAvailableDevicePower records the outcome.
 * GenerateDeclaration checks the user, company and location fields and saves them to application
 * settings. It then asks for a target file, reads the device name and a string parameter from the
 * connection, and passes everything to PdfGenerationHelper. The outcome is reported through
 * message boxes.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Galaxy.Data;
using Galaxy.Services.PasswordsV3;
using Galaxy.WPF;
using GalaSoft.MvvmLight.Command;
using InverterConfig.Core;
using InverterConfig.Core.DeviceCapabilities;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.GenerateDeclaration;
using InverterConfig.Properties;
using InverterConfig.Resources;
using PdfSharpCore.Fonts;
using MessageBox = System.Windows.MessageBox;

namespace InverterConfig.UI.MonitoringTabs
{
    public class PermanentPowerLimitationViewModel : MonitoringTabBase
    {
        /// <summary>
        /// Passed as the argument of the special-function call in GenerateDeclaration. The string
        /// it returns becomes the bracketed part of the declaration's inverter type.
        /// </summary>
        private const ushort SparkVersionParameterId = 20;
        /// <summary>
        /// Whether this id is in the inverter's parameter list decides if the tab has adapters at
        /// all. Element 0 feeds NominalDevicePower and element 1 feeds MaximalDevicePower.
        /// </summary>
        private const ushort MaxAvailableDevicePowerParameterId = 1455;

        private PermanentPowerLimitationParameterAdapter nominalDevicePower;
        private PermanentPowerLimitationParameterAdapter maximalDevicePower;
        private bool openDeclarationAfterGeneration;
        private string userName;
        private string companyName;
        private string location;
        private bool isAvailableDevicePower;

        /// <summary>
        /// Prefills the declaration fields with the values saved by the last successful validation
        /// in GenerateDeclaration, so the user does not retype them.
        /// </summary>
        public PermanentPowerLimitationViewModel(
            Connection connection,
            PasswordService passwordService)
            : base(connection, passwordService)
        {
            UserName = Settings.Default.UserNameForDeclaration;
            CompanyName = Settings.Default.CompanyNameForDeclaration;
            Location = Settings.Default.LocationForDeclaration;
            OpenDeclarationAfterGeneration = Settings.Default.OpenDeclarationAfterGeneration;

            // The font resolver lives in PdfSharpCore's global settings and is shared by every
            // instance. An InvalidOperationException here is taken to mean it was already set, so
            // it is only logged and construction goes on.
            try
            {
                GlobalFontSettings.FontResolver = new FontResolver();
            }
            catch (InvalidOperationException)
            {
                Log.Warn("FontResolver was already setted.");
            }
        }

        public bool IsAvailableDevicePower
        {
            get { return isAvailableDevicePower; }
            set
            {
                isAvailableDevicePower = value;
                RaisePropertyChanged("IsAvailableDevicePower");
            }
        }

        public PermanentPowerLimitationParameterAdapter NominalDevicePower
        {
            get { return nominalDevicePower; }
            set
            {
                nominalDevicePower = value;
                RaisePropertyChanged("NominalDevicePower");
            }
        }

        public PermanentPowerLimitationParameterAdapter MaximalDevicePower
        {
            get { return maximalDevicePower; }
            set
            {
                maximalDevicePower = value;
                RaisePropertyChanged("MaximalDevicePower");
            }
        }

        public string UserName
        {
            get { return userName; }
            set
            {
                userName = value;
                RaisePropertyChanged("UserName");
            }
        }

        public string CompanyName
        {
            get { return companyName; }
            set
            {
                companyName = value;
                RaisePropertyChanged("CompanyName");
            }
        }

        /// <summary>
        /// A new RelayCommand is built on every get. It has no CanExecute predicate, so the command
        /// is always enabled and validation happens inside GenerateDeclaration.
        /// </summary>
        public ICommand GenerateDeclarationCommand
        {
            get { return new GalaSoft.MvvmLight.Command.RelayCommand(GenerateDeclaration); }
        }

        public string Location
        {
            get { return location; }
            set
            {
                location = value;
                RaisePropertyChanged("Location");
            }
        }

        public bool OpenDeclarationAfterGeneration
        {
            get { return openDeclarationAfterGeneration; }
            set
            {
                openDeclarationAfterGeneration = value;
                RaisePropertyChanged("OpenDeclarationAfterGeneration");
            }
        }

        private void GenerateDeclaration()
        {
            // All three fields are required, and a value that is only whitespace counts as
            // missing. The method stops after the notice, and neither the settings nor the file
            // are touched.
            if (string.IsNullOrWhiteSpace(UserName) || string.IsNullOrWhiteSpace(CompanyName) || string.IsNullOrWhiteSpace(Location))
            {
                Log.Debug("Username or company name or location must be provided to generate the declaration!");
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.RequiredFields,
                        AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Asterisk));
                return;
            }

            // The settings are written before the save dialog opens, so they are kept even if the
            // user then cancels the dialog.
            Settings.Default.UserNameForDeclaration = UserName;
            Settings.Default.CompanyNameForDeclaration = CompanyName;
            Settings.Default.LocationForDeclaration = Location;
            Settings.Default.OpenDeclarationAfterGeneration = OpenDeclarationAfterGeneration;

            // A failed save is only logged. Generating the declaration still goes ahead with the
            // in-memory values.
            try
            {
                Settings.Default.Save();
            }
            catch (Exception ex)
            {
                Log.Error("Error when saving settings for username, company name and location " + ex);
            }

            try
            {
                var defaultDeclarationFilename = CountryBasedSettingsWindow.DeclarationFilename;

                // AddExtension appends ".pdf" when the typed name has no extension. The default
                // name comes from a localized resource.
                var saveFileDialog = new SaveFileDialog()
                {
                    ValidateNames = true,
                    AddExtension = true,
                    Filter = "Pdf Files|*.pdf",
                    FileName = defaultDeclarationFilename
                };

                // Any result other than OK, such as Cancel, ends the method without a message.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // With no connection, or a blank name, the localized "unknown" text is used
                    // instead.
                    var deviceType = Connection?.ReadInverterName();

                    deviceType = !string.IsNullOrWhiteSpace(deviceType) ? deviceType : InverterConfig.Resources.MainWindow.UnknownText;

                    // Any null link in this chain yields null, which the next line replaces with
                    // the "unknown" text just like a blank result.
                    var sparkVersion = Connection?.Inverter?.ProtocolManager?.RtpProtocol?.CallSpecialFunction<string>(
                        "DORBETEC.GetStringParameter {0}", SparkVersionParameterId);

                    sparkVersion = !string.IsNullOrWhiteSpace(sparkVersion) ? sparkVersion : InverterConfig.Resources.MainWindow.UnknownText;

                    // For example, a device name "ABC" and a returned string "1.2" give an
                    // inverter type of "ABC (1.2)". With a ControlValue of 10, FormatString "0.0"
                    // and unit "kW", the max AC output is "10.0 kW". When ReadFill created no
                    // adapter, the max AC output is an empty string. The timestamp is the local
                    // time at generation.
                    var pdfGenerationHelper = new PdfGenerationHelper
                    {
                        OpenDeclarationAfterGeneration = OpenDeclarationAfterGeneration,
                        FileName = saveFileDialog.FileName,
                        DeclarationOfInverterOutputPowerLimitation = new GenerateDeclaration.DeclarationOfInverterOutputPowerLimitation()
                        {
                            InverterType = deviceType + " (" + sparkVersion + ")",
                            SerialNumber = this.Connection?.SerialNumber,
                            MaxAcOutputPower = MaximalDevicePower == null ? string.Empty : 
                                MaximalDevicePower.ControlValue.ToString(MaximalDevicePower.FormatString) + " " + MaximalDevicePower.MeasurementUnit,
                            UserName = UserName,
                            CompanyName = CompanyName,
                            Location = Location,
                            DateAndTime = DateTime.Now
                        }
                    };

                    // A false result produces the exclamation warning. An exception from the
                    // helper is not handled here and goes to the outer catch instead.
                    var success = pdfGenerationHelper.GenerateDeclaration();

                    if (!success)
                    {
                        requestService.RequestMessageBox(
                            new MessageBoxArguments(
                                Messages.GeneratingDeclarationException,
                                AssemblyInformation.ProductName,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation));
                    }
                    // The non-short-circuit & evaluates both bools and gives the same result as
                    // &&. The success notice appears only after a successful generation when the
                    // open-after-generation option is off.
                    if (!OpenDeclarationAfterGeneration & success)
                    {
                        requestService.RequestMessageBox(
                            new MessageBoxArguments(
                                Messages.GeneratingDeclarationSuccessfully,
                                AssemblyInformation.ProductName,
                                MessageBoxButton.OK,
                                MessageBoxImage.Asterisk));
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the dialog, from the connection reads and from PDF
                // generation. Each is logged with its full exception text and reported with an
                // error icon.
                Log.Error("Error when generating the declaration " + ex);
                requestService.RequestMessageBox(
                    new MessageBoxArguments(
                        Messages.GeneratingDeclarationError,
                        AssemblyInformation.ProductName,
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand));
            }
        }

        /// <summary>
        /// If any link from Connection to ParametersList is null, the method returns at once and
        /// leaves IsAvailableDevicePower and both adapters as they were. When the parameter is
        /// missing, only the flag changes, to false.
        /// </summary>
        protected override void ReadFill()
        {
            try
            {
                if (Connection == null || Connection.Inverter == null || Connection.Inverter.Parameters == null || Connection.Inverter.Parameters.ParametersList == null)
                {
                    return;
                }

                if (!Connection.Inverter.Parameters.ParametersList.ContainsKey(MaxAvailableDevicePowerParameterId))
                {
                    IsAvailableDevicePower = false;
                    return;
                }

                IsAvailableDevicePower = true;
                // Both adapters point at the same parameter id and differ only in the element
                // index. They are added to ControlsList so that they take part in the base tab's
                // handling of its controls.
                NominalDevicePower = new PermanentPowerLimitationParameterAdapter(MaxAvailableDevicePowerParameterId, 0);
                MaximalDevicePower = new PermanentPowerLimitationParameterAdapter(MaxAvailableDevicePowerParameterId, 1);

                ControlsList.Add(NominalDevicePower);
                ControlsList.Add(MaximalDevicePower);
            }
            catch (Exception e)
            {
                Log.Error($"Error when reading the values in ReadFill() method {e}");
            }
        }

        public override GridOptions TabKey => GridOptions.PermanentPowerLimitation;

        /// <summary>
        /// Only the tab title depends on the language here, and it comes from the country-based
        /// settings resources.
        /// </summary>
        public override void UpdateLanguageSettings()
        {
            TabName = CountryBasedSettingsWindow.PermanentPowerLimitation;
        }
    }
}
