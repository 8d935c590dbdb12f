/*
 * Writes log lines to the file at the given path, each prefixed by the local time to the
 * millisecond.
 */
using System;
using System.IO;

namespace Galaxy.FirmwareUpdateCore
{
    public class UpdateProtocolLog : StreamWriter
    {
        public UpdateProtocolLog(string fullname)
            : base (fullname)
        {
            
        }

        public void Log(string message)
        {
            this.WriteLine("[{0}] {1}", DateTime.Now.ToString("yyyy-MM-dd, HH:mm:ss.fff"), message);
        }
    }
}
