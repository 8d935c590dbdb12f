// Stand-in for the inverter (placeholder until issue 3 writes it).
namespace InverterSimulator
{
    public static class Program
    {
        public static void Main(string[] args)
        {
        }
    }
}
