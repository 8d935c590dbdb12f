// Stand-in for the inverter (README, "Stand-ins"): its firmware update. It collects the uploaded
// .rfwps package, checks it when the burn starts and reports the burn over a few status polls.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace InverterSimulator
{
    /// <summary>
    /// A package is "RFWPS type version length sha256hex\n" followed by the payload. Status codes are
    /// those of the update error list: 0 idle, 1 burning, 2 done, negative an error.
    /// </summary>
    internal class FirmwareUpdate
    {
        private readonly MemoryStream received = new MemoryStream();
        private int code;
        private int progress;
        private string version;

        /// <summary>
        /// "UPLOAD offset base64": offset 0 starts a new package, any other must follow the last chunk.
        /// </summary>
        public void Upload(string offset, string chunk)
        {
            long at = long.Parse(offset, CultureInfo.InvariantCulture);
            if (at == 0)
            {
                received.SetLength(0);
            }

            byte[] data = at == received.Length ? Convert.FromBase64String(chunk) : throw new ArgumentException("chunk out of order");
            received.Write(data, 0, data.Length);
        }

        /// <summary>
        /// "BURN": checks the received package against the device (identity "type serial version ...").
        /// </summary>
        public void Burn(string identity)
        {
            progress = 0;
            code = Check(received.ToArray(), identity.Split(' ')[0]);
        }

        /// <summary>
        /// "BURNSTATUS": each poll burns a quarter; when done the device runs the package's version.
        /// </summary>
        public string Status(ref string identity)
        {
            if (code == 1 && (progress += 25) == 100)
            {
                code = 2;
                string[] f = identity.Split(' ');
                f[2] = version;
                identity = string.Join(" ", f);
            }

            return "<update progress=\"" + progress + "\" code=\"" + code + "\"/>";
        }

        private int Check(byte[] package, string deviceType)
        {
            int end = Array.IndexOf(package, (byte)'\n');
            string[] header = end < 0 ? new string[0] : Encoding.ASCII.GetString(package, 0, end).Split(' ');
            if (header.Length != 5 || header[0] != "RFWPS" || !int.TryParse(header[3], out int length))
            {
                return -35;
            }

            if (header[1] != deviceType)
            {
                return -33;
            }

            if (package.Length - end - 1 != length)
            {
                return -32;
            }

            if (!Convert.ToHexString(SHA256.HashData(package.AsSpan(end + 1))).Equals(header[4], StringComparison.OrdinalIgnoreCase))
            {
                return -3;
            }

            version = header[2];
            return 1;
        }
    }
}
