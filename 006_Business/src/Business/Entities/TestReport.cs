using InverterConfig.Core.Enums;

namespace InverterConfig.Core.Entities
{
    /// <summary>
    /// One line of a saved self-test report.
    /// </summary>
    public class TestReport
    {
        public string TestName { get; set; }

        public string TresholdValue { get; set; }

        public string FinishedValue { get; set; }

        public string TresholdTime { get; set; }

        public string FinishedTime { get; set; }

        public TestStatus Status { get; set; }
    }
}
