using System.Runtime.InteropServices;

namespace InverterConfig.Core.Utils
{
    public class SystemHelper
    {
        private enum MoveFileFlags
        {
            MOVEFILE_REPLACE_EXISTING = 0x00000001, //If a file named the same as the value of lpNewFileName already exists, the function replaces its contents.
            MOVEFILE_COPY_ALLOWED = 0x00000002, //If the file is to be moved to a different volume, the function simulates the move by using the CopyFile and DeleteFile functions.
            MOVEFILE_DELAY_UNTIL_REBOOT = 0x00000004, //The system does not move the file until the operating system is restarted.
            MOVEFILE_WRITE_THROUGH = 0x00000008, //The function does not return until the file is actually moved on the disk.
        }

        [DllImport("kernel32.dll")]
        private static extern bool MoveFileEx(string lpExistingFileName, string lpNewFileName, MoveFileFlags dwFlags);

        public void DeleteAfterReboot(string filename)
        {
            SystemHelper.MoveFileEx(filename, null, MoveFileFlags.MOVEFILE_DELAY_UNTIL_REBOOT);
        }
    }
}
