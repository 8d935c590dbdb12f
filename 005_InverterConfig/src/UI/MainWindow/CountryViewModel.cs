/*
 * Adds two ushort parameter adapters to the controls that the base ReadingViewModel reads. After
 * the base fill, it creates adapters at (600, 0) and (600, 1) and exposes them as properties for
 * binding. It then appends both to ControlsList.
 */
using InverterConfig.Core;
using InverterConfig.Core.ParameterAdapters;

namespace InverterConfig.UI.MainWindow
{
    public class CountryViewModel : ReadingViewModel
    {
        #region Public properties

        public UshortParameterAdapter CountryCodeAdapter { get; set; }

        public UshortParameterAdapter GridCodeAdapter { get; set; }

        #endregion

        /// <summary>
        /// Runs the base fill first and then appends, and each call creates fresh adapters.
        /// </summary>
        protected override void ReadFill()
        {
            base.ReadFill();

            this.CountryCodeAdapter = new UshortParameterAdapter(600, 0);
            this.GridCodeAdapter = new UshortParameterAdapter(600, 1);

            this.ControlsList.AddRange(new System.Collections.Generic.List<IParameterAdapter>()
                                                                           {
                                                                               CountryCodeAdapter,
                                                                               GridCodeAdapter
                                                                           });
        }
    }
}
