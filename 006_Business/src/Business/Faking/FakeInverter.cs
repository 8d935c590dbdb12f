using System.IO;
using Galaxy.Extensions;

namespace InverterConfig.Core.Faking
{
    /// <summary>
    /// Simulates self-test answers, serving progress files 1 to 4 in turn and then file 4
    /// repeatedly.
    /// </summary>
    public class FakeInverter
    {
        private const string startType = "done";

        private const int startCode = 0;

        private const string selftestStartAnswer = "<answer type=\"{0}\" code=\"{1}\"/>";

        private const string selftestInitializing = "<answer type=\"error\" code=\"1\"/>";

        private const string selftestNotStarted = "<answer type=\"error\" code=\"2\"/>";

        private const string selftestUpdateMiscellaneousError = "<answer type=\"error\" code=\"0\"/>";

        private const string selftestAbort = "<answer type=\"error\" code=\"3\"/>";

        private const bool inverterInitializing = false;

        private const bool miscellaneousUpdateError = false;

        private const bool abort = false;

        private bool selftestStarted;

        private bool selftestRunning;

        private int runningCounter = 1;

        public string SelftestStart()
        {
            selftestStarted = true;
            selftestRunning = true;
            return selftestStartAnswer.SafeFormat(startType, startCode);
        }

        public string SelftestUpdate()
        {
            // Updates before a start return the not-started error answer.
            if (!selftestStarted)
            {
                return selftestNotStarted;
            }

            if (selftestRunning)
            {
                var result = PrepareResponse(runningCounter);
                runningCounter++;
                // After four running answers the counter resets and the test is treated as
                // finished.
                if (runningCounter == 5)
                {
                    runningCounter = 1;
                    selftestRunning = false;
                }

                return result;
            }

            return PrepareResponse(4);
        }

        private static string PrepareResponse(int index)
        {
            // Reads from a path relative to the working directory.
            var streamReader = new StreamReader("SelftestMocks\\SelftestUpdate{0}.txt".SafeFormat(index));
            var response = streamReader.ReadToEnd();
            streamReader.Close();
            return response;
        }
    }
}
