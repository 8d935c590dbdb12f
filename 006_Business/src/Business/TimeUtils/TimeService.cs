/*
 * Reads the link time stamp from an assembly's PE file header and returns it as local time; if the
 * assembly's file cannot be found, it returns DateTime's default value.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace InverterConfig.Core.TimeUtils
{
    public class TimeService
    {
        /// <summary>
        /// Field order and sizes follow the PE IMAGE_FILE_HEADER layout, 20 bytes in all; changing
        /// them breaks the marshalling below.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct _IMAGE_FILE_HEADER
        {
            public UInt16 Machine;
            public UInt16 NumberOfSections;
            public UInt32 TimeDateStamp;
            public UInt32 PointerToSymbolTable;
            public UInt32 NumberOfSymbols;
            public UInt16 SizeOfOptionalHeader;
            public UInt16 Characteristics;
        };

        public static DateTime GetBuildDateTime(Assembly assembly)
        {
            string filePath = assembly.Location;
            if (File.Exists(filePath))
            {
                // 60 offset to beginning of file that has offset to IMAGE_FILE_HEADER
                // 4 bytes for file offset to image header + 60 = 64
                var asciiBuffer = new Byte[Math.Max(Marshal.SizeOf(typeof(_IMAGE_FILE_HEADER)), 4)];
                using (System.IO.FileStream stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // Offset 60 holds the 4-byte file offset of the PE signature.
                    stream.Position = 60;
                    stream.Read(asciiBuffer, 0, 4);

                    stream.Position = BitConverter.ToUInt32(asciiBuffer, 0); // and jump to the image header struct
                    // Skips the 4-byte PE signature so that the next read lands on the file
                    // header.
                    stream.Read(asciiBuffer, 0, 4);

                    stream.Read(asciiBuffer, 0, asciiBuffer.Length);
                }

                // The buffer is pinned so that PtrToStructure reads from a fixed address, and the
                // handle is freed in finally.
                GCHandle handle = GCHandle.Alloc(asciiBuffer, GCHandleType.Pinned);
                try
                {
                    _IMAGE_FILE_HEADER imgHdr = (_IMAGE_FILE_HEADER)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(_IMAGE_FILE_HEADER));
                    DateTime unixStart = new DateTime(1970, 1, 1);
                    // TimeDateStamp counts seconds since the Unix epoch in UTC, so 86400 means one
                    // day after it, before the conversion to local time.
                    long secondsSince1970 = (long)imgHdr.TimeDateStamp;
                    long ticksSinceStart = secondsSince1970 * TimeSpan.TicksPerSecond;
                    TimeSpan span = new TimeSpan(ticksSinceStart);
                    DateTime localUnixStartTime = unixStart + span;
                    DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(localUnixStartTime);
                    return dt;
                }
                finally
                {
                    handle.Free();
                }
            }

            return new DateTime();
        }
    }
}
