/*
 * View model for the two analog inputs. SetUp takes the connection and the password service from
 * its arguments and builds one AnalogInputViewModel per input, each with its own title, parameter
 * ID, selected sensor index and input type. After the window has loaded the sensors,
 * FillControlsList flattens every parameter adapter of both inputs into the inherited
 * ControlsList. It takes each input's own controls and those of each of its sensors' content.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Galaxy.WPF;
using InverterConfig.Core;
using InverterConfig.Core.AnalogInputs;
using InverterConfig.Core.ParameterAdapters;
using InverterConfig.Helpers;
using InverterConfig.Resources;

namespace InverterConfig.UI.AnalogInputs
{
    public class AnalogInputsWindowViewModel : SavingViewModel
    {
        private AnalogInputViewModel sensor1;
        private AnalogInputViewModel sensor2;

        public AnalogInputsWindowViewModel()
        {
            // The list starts empty, and FillControlsList only appends to it, so calling that
            // method a second time adds every adapter again.
            ControlsList = new List<IParameterAdapter>();
        }

        public override void SetUp(object[] args)
        {
            // The argument order is fixed: index 0 is the connection and index 1 is the password
            // service. A wrong type gives null through the 'as' casts.
            Connection = args[0] as Connection;
            passwordService = args[1] as Galaxy.Services.PasswordsV3.PasswordService;
            // The two inputs share the connection and password service but differ in parameter ID,
            // sensor index and input type.
            Sensor1 = new AnalogInputViewModel(Connection, passwordService)
            {
                Title = AnalogueInputWindow.AnalogueInput1,
                AvailableSensorsPid = 1196,
                SelectedSensorIndex = 0,
                AnalogInputType = AnalogInputType.SourceSink
            };

            Sensor2 = new AnalogInputViewModel(Connection, passwordService)
            {
                Title = AnalogueInputWindow.AnalogueInput2,
                AvailableSensorsPid = 1197,
                SelectedSensorIndex = 1,
                AnalogInputType = AnalogInputType.TorqueOrSpeed                
            };
        }

        private void ChildVMErrorWhenSaveHandler(object sender, string message, MessageBoxImage icon)
        {
            ShowMessageBox(message, icon);            
        }

        public AnalogInputViewModel Sensor1
        {
            get 
            {
                return sensor1; 
            }
            set 
            {
                sensor1 = value;
                RaisePropertyChanged("Sensor1");
            }
        }

        public AnalogInputViewModel Sensor2
        {
            get
            {
                return sensor2;
            }
            set
            {
                sensor2 = value;
                RaisePropertyChanged("Sensor2");
            }
        }

        protected override void OnSaveView(Action callback, bool showSuccessMessage = true)
        {
            base.OnSaveView(callback);
        }

        public void FillControlsList()
        {
            // Order is Sensor1's own controls, then each Sensor1 sensor's content controls, then
            // the same for Sensor2. This needs LoadSensors to have run, or the Sensors collections
            // add nothing.
            ControlsList.AddRange(Sensor1.ControlsList);
            foreach(var par in Sensor1.Sensors)
            {
                ControlsList.AddRange(par.Content.ControlsList);
            }

            ControlsList.AddRange(Sensor2.ControlsList);
            foreach (var par in Sensor2.Sensors)
            {
                ControlsList.AddRange(par.Content.ControlsList);
            }
        }
    }
}
