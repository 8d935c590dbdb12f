/*
 * Carries the list of PhaseShiftWrapperViewModel points that a chart window is opened with.
 */
using System.Collections.Generic;

namespace InverterConfig.UI.ReactivePower
{
    public class CosPhiOverPChartArguments
    {
        public List<PhaseShiftWrapperViewModel> ExtendedYPoints { get; set; }
    }
}
