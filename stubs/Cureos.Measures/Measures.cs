// Stand-in for the units library Cureos.Measures: quantities, units and measures with the members
// the code calls. A unit converts to its quantity's standard unit as (amount - zero) * factor.
namespace Cureos.Measures
{
    public interface IQuantity<Q> where Q : struct, IQuantity<Q>
    {
    }

    public interface IUnit<Q> where Q : struct, IQuantity<Q>
    {
        string Symbol { get; }

        double ToStandard(double amount);

        double FromStandard(double standardAmount);
    }

    public class Unit<Q> : IUnit<Q> where Q : struct, IQuantity<Q>
    {
        private readonly double factor;
        private readonly double zero;

        public Unit(string symbol) : this(symbol, 1.0) { }

        public Unit(string symbol, double factor, double zero = 0.0)
        {
            Symbol = symbol;
            this.factor = factor;
            this.zero = zero;
        }

        public string Symbol { get; }

        public double ToStandard(double amount) => (amount - zero) * factor;

        public double FromStandard(double standardAmount) => standardAmount / factor + zero;
    }

    public class Measure<Q> where Q : struct, IQuantity<Q>
    {
        public Measure(double amount, IUnit<Q> unit)
        {
            Amount = amount;
            Unit = unit;
        }

        public double Amount { get; }

        public IUnit<Q> Unit { get; }

        /// <summary>The same measure expressed in another unit of its quantity.</summary>
        public Measure<Q> this[IUnit<Q> unit] => new Measure<Q>(unit.FromStandard(Unit.ToStandard(Amount)), unit);
    }
}
