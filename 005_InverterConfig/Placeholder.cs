namespace InverterConfig { internal static class Placeholder { public static void Main() { } } }
