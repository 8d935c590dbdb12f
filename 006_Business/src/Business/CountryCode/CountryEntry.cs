/*
 * Pairs a country's numeric Id with its display Name.
 */
namespace InverterConfig.Core.CountryCode
{
    public class CountryEntry
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
