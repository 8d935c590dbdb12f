/*
 * Keeps PercentParameterAdapter's ×100 scaling but takes its limits from the parameter's
 * boundaries, unboxed as float and scaled by DecimalFactor and by 100.
 */
namespace InverterConfig.Core.ParameterAdapters
{
	public class PercentVariableLimitsParameterAdapter : PercentParameterAdapter
	{
		#region Constructors

		public PercentVariableLimitsParameterAdapter(ushort parameterNumber, ushort index) : base(parameterNumber, index) { }

		public PercentVariableLimitsParameterAdapter(ushort parameterNumber) : this(parameterNumber, 0) { }

		#endregion Constructors

		public override void SetLimits()
		{
			MinLimit = (float)Parameter.Parameter.Boundaries.LowerLimit * Parameter.Parameter.DecimalFactor * 100;
			// Example: an upper boundary of 50 with a factor of 0.01 gives 0.5, shown as 50.
			MaxLimit = (float)Parameter.Parameter.Boundaries.UpperLimit * Parameter.Parameter.DecimalFactor * 100;
		}
	}

}
