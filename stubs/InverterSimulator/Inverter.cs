// Stand-in for the inverter (README, "Stand-ins"): the device's state, loaded from the data
// file, and its answers to the requests of the line protocol.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

namespace InverterSimulator
{
    /// <summary>
    /// What one client connection holds on the device: the active password level, 0 at connect.
    /// </summary>
    internal class Session
    {
        public int PasswordLevel { get; set; }
        /// <summary>
        /// Set by DORBETEC.Reset: the device drops the connections a moment after this reply.
        /// </summary>
        public bool ResetRequested { get; set; }
    }

    /// <summary>
    /// The simulated inverter. One request line in, one reply line out: "OK payload" or
    /// "ERR code text".
    /// </summary>
    internal class Inverter
    {
        private const string TimeFormat = "dd.MM.yyyy H:m:s";
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private static readonly Regex Argument = new Regex("\"(?<v>[^\"]*)\"|(?<v>[^,\\s][^,]*)");
        private static readonly int[] SlotLevels = { 10, 20, 30, 40 };
        private static readonly HttpClient Portal = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(2) };
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>
        {
            ["byte"] = typeof(byte), ["short"] = typeof(short), ["ushort"] = typeof(ushort),
            ["int"] = typeof(int), ["uint"] = typeof(uint), ["float"] = typeof(float)
        };

        private readonly object sync = new object();
        private readonly SortedDictionary<ushort, Parameter> parameters = new SortedDictionary<ushort, Parameter>();
        private readonly Dictionary<ushort, string> strings = new Dictionary<ushort, string>();
        private readonly Dictionary<(ushort, int), object> forced = new Dictionary<(ushort, int), object>();
        private readonly List<string> errors = new List<string>();
        private readonly List<(DateTime Time, string Values)> logged = new List<(DateTime, string)>();
        private DateTime loggedUntil = DateTime.Now;
        private readonly string[] passwords = new string[4];
        private readonly DateTime[] portalDates = { DateTime.Today, DateTime.Today, DateTime.Today };
        private readonly Dictionary<string, Func<Session, string[], string>> commands;
        /// <summary>
        /// The countries the device offers, "code name" by code, in the order of the data file.
        /// </summary>
        private readonly Dictionary<string, string> countries = new Dictionary<string, string>();
        private string identity = string.Empty;
        private string country = string.Empty;
        private string[] derating = new string[0];
        private TimeSpan clockOffset;
        private readonly FirmwareUpdate firmwareUpdate = new FirmwareUpdate();

        public Inverter(string dataFile)
        {
            foreach (string line in File.ReadAllLines(dataFile).Select(l => l.Trim()).Where(l => l.Length > 0 && l[0] != '#'))
            {
                string[] f = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                string rest = f.Length > 1 ? f[1].Trim() : string.Empty;
                switch (f[0])
                {
                    case "device": identity = string.Join(" ", rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); break;
                    case "password": passwords[int.Parse(rest.Substring(0, 1))] = rest.Substring(1).Trim(); break;
                    case "string": strings[ushort.Parse(rest.Split(' ')[0])] = rest.Substring(rest.IndexOf(' ') + 1).Trim(); break;
                    case "country": country = rest; break;
                    case "countrycode": countries[rest.Split(' ')[0]] = rest; break;
                    case "derating": derating = rest.Split(','); break;
                    case "log": logged.Add((DateTime.Parse(rest.Substring(0, rest.IndexOf(' ')), Invariant), rest.Substring(rest.IndexOf(' ') + 1).Trim())); break;
                    case "error": errors.Add(string.Join(" ", rest.Split(new[] { ' ' }, 7, StringSplitOptions.RemoveEmptyEntries))); break;
                    default: var p = new Parameter(line); parameters[p.Number] = p; break;
                }
            }

            commands = new Dictionary<string, Func<Session, string[], string>>
            {
                ["DORBETEC.GetCommandList"] = (s, a) => string.Join(",", commands.Keys.Select(Quote)),
                ["DORBETEC.COUNTRY.Get"] = (s, a) => Quote(countries.TryGetValue(Text(parameters[600].Values[0]), out string c) ? c.Substring(c.IndexOf(' ') + 1) : country),
                ["DORBETEC.COUNTRY.GetList"] = (s, a) => string.Join(",", countries.Values.Select(Quote)),
                ["DORBETEC.GetStringParameter"] = (s, a) => Quote(strings[StringNumber(a[0])]),
                ["DORBETEC.SetStringParameter"] = (s, a) => { strings[StringNumber(a[0])] = a[2]; return "OK"; },
                ["DORBETEC.GetTime"] = (s, a) => Quote((DateTime.Now + clockOffset).ToString(TimeFormat, Invariant)),
                ["DORBETEC.SetTime"] = (s, a) => { clockOffset = DateTime.ParseExact(a[0], TimeFormat, Invariant) - DateTime.Now; return Quote(a[0]); },
                ["DORBETEC.Reset"] = (s, a) => { s.ResetRequested = true; return "OK"; },
                // The data logger's records from "from" to "to": "time;value;value...".
                ["DORBETEC.DATALOGGER_GetData"] = (s, a) =>
                {
                    LogUntilNow();
                    DateTime from = DateTime.ParseExact(a[0], TimeFormat, Invariant), to = DateTime.ParseExact(a[1], TimeFormat, Invariant);
                    return string.Join(",", logged.Where(r => r.Time >= from && r.Time <= to).Select(r => Quote(r.Time.ToString(TimeFormat, Invariant) + ";" + r.Values)));
                },
                ["DORBETEC.Login"] = (s, a) => { int slot = int.Parse(a[0], Invariant); s.PasswordLevel = a[1] == passwords[slot] ? SlotLevels[slot] : passwords.Contains(a[1]) ? s.PasswordLevel : 0; return "OK"; },
                ["DORBETEC.GetLoginLevel"] = (s, a) => s.PasswordLevel.ToString(Invariant),
                ["DORBETEC.Inverter.GetConfig"] = (s, a) => a[0] == "DeviceDerating" ? string.Join(",", derating.Select(Quote)) : throw new DeviceError(6, "unknown configuration " + a[0]),
                ["DORBETEC.PORTAL_Testfunktion"] = (s, a) => Quote(PortalTest()),
                ["DORBETEC.PORTAL_GetFlash"] = (s, a) => Quote("Date: " + portalDates[int.Parse(a[0], Invariant)].ToString("dd.MM.yyyy HH:mm:ss", Invariant)),
                ["DORBETEC.PORTAL_SetFlash"] = (s, a) => { portalDates[int.Parse(a[0], Invariant)] = new DateTime(1970, 1, 1).AddSeconds(int.Parse(a[1], Invariant)); return "OK"; },
                ["DORBETEC.PARAM_AutoFlushing_Disable"] = (s, a) => "OK",
                ["DORBETEC.PARAM_AutoFlushing_Enable"] = (s, a) => "OK",
                ["DORBETEC.GLOBPPC_WS_WriteFlash"] = (s, a) => "OK",
                ["DORBETEC.GAKMANAGER_ParticipantScan_Start"] = (s, a) => Quote("<answer type=\"done\" code=\"0\"/>"),
            };
        }

        /// <summary>
        /// Sets P410, the device's own IP address, to the address it listens on.
        /// </summary>
        public void SetOwnAddress(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            for (int i = 0; i < 4; i++)
            {
                parameters[410].Values[i] = bytes[i];
            }
        }

        /// <summary>
        /// Answers one request line.
        /// </summary>
        public string Answer(string request, Session session)
        {
            string[] f = request.Split(new[] { ' ' }, 2);
            string argument = f.Length > 1 ? f[1] : string.Empty;
            string[] a = argument.Split(' ');
            lock (sync)
            {
                try
                {
                    switch (f[0])
                    {
                        case "PING": return "OK";
                        case "INFO": return "OK " + identity;
                        case "LIST": return "OK " + string.Join(" ", parameters.Keys);
                        case "DESC": return "OK " + Find(argument).Description;
                        case "READ":
                            {
                                Parameter p = Find(a[0]);
                                int i = p.CheckIndex(a[1]);
                                return "OK " + Text(forced.TryGetValue((p.Number, i), out object value) ? value : p.Values[i]);
                            }
                        case "WRITE":
                            {
                                Parameter p = Find(a[0]);
                                int i = p.CheckIndex(a[1]);
                                if (p.PasswordLevel > session.PasswordLevel)
                                {
                                    throw new DeviceError(3, "password level too low");
                                }

                                p.Values[i] = p.ConvertWithinLimits(a[2]);
                                // Unlike the device that the comment above describes, this stub
                                // sends nothing to the portal: it only sets the written index back
                                // to 0 three seconds later, under the same lock as the requests.
                                if (p.Number == 472)
                                {
                                    // A configuration send request (P472 = 1) is forwarded to the
                                    // portal, and the device then clears it.
                                    System.Threading.Tasks.Task.Delay(3000).ContinueWith(t => { lock (sync) { p.Values[i] = p.Convert("0"); } });
                                }

                                return "OK";
                            }
                        case "FORCE":
                            {
                                Parameter p = Find(a[0]);
                                forced[(p.Number, p.CheckIndex(a[1]))] = p.Convert(a[2]);
                                return "OK";
                            }
                        case "PURGE": forced.Clear(); return "OK";
                        case "ERRORS": return "OK " + errors.Count;
                        case "ERROR": return "OK " + errors[int.Parse(argument, Invariant)];
                        case "RTP": return "OK " + Rtp(argument, session);
                        case "UPLOAD": firmwareUpdate.Upload(a[0], a[1]); return "OK";
                        case "BURN": firmwareUpdate.Burn(identity); return "OK";
                        case "BURNSTATUS": return "OK " + firmwareUpdate.Status(ref identity);
                        default: throw new DeviceError(1, "unknown request");
                    }
                }
                catch (DeviceError e)
                {
                    return "ERR " + e.Code + " " + e.Message;
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException)
                {
                    return "ERR 4 invalid value or argument";
                }
            }
        }

        private string Rtp(string command, Session session)
        {
            string[] f = command.Split(new[] { ' ' }, 2);
            if (!commands.TryGetValue(f[0], out var handler))
            {
                throw new DeviceError(5, "unknown command " + f[0]);
            }

            string[] arguments = f.Length > 1 ? Argument.Matches(f[1]).Cast<Match>().Select(m => m.Groups["v"].Value.Trim()).ToArray() : new string[0];
            return handler(session, arguments);
        }

        /// <summary>
        /// While the logger is on (450 = 1) it records, every interval (451, seconds), the values of
        /// the logged parameters: numbers 452 and indexes 453, up to the first number 0.
        /// </summary>
        private void LogUntilNow()
        {
            // The device records on each interval, but this stub records nothing on its own. It
            // fills in the records since the last fill only when logger data is requested. Every
            // filled-in record gets the parameter values of that moment, not those of its own
            // time. The state of 450 at that moment decides whether any of them are recorded.
            var interval = TimeSpan.FromSeconds(Math.Max(1, System.Convert.ToDouble(parameters[451].Values[0], Invariant)));
            for (; loggedUntil + interval <= DateTime.Now; loggedUntil += interval)
            {
                if (System.Convert.ToInt32(parameters[450].Values[0], Invariant) == 1)
                {
                    var values = parameters[452].Values.Zip(parameters[453].Values, (n, i) => (Number: System.Convert.ToUInt16(n, Invariant), Index: System.Convert.ToInt32(i, Invariant)))
                        .TakeWhile(c => c.Number != 0).Select(c => Text(parameters[c.Number].Values[c.Index]));
                    logged.Add((loggedUntil + interval, string.Join(";", values)));
                }
            }
        }

        /// <summary>
        /// The portal connection test: a request to the portal server that string 471 names
        /// (host[:port]); its status line and body on one line, error 7 when nothing answers.
        /// </summary>
        private string PortalTest()
        {
            try
            {
                using (HttpResponseMessage response = Portal.GetAsync("http://" + strings[471] + "/").Result)
                {
                    string body = response.Content.ReadAsStringAsync().Result;
                    return "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase + " " + Regex.Replace(body, @"\s+", " ");
                }
            }
            catch (Exception e) when (e is AggregateException || e is UriFormatException || e is InvalidOperationException)
            {
                throw new DeviceError(7, "portal server not reachable");
            }
        }

        private Parameter Find(string number)
        {
            return parameters.TryGetValue(ushort.Parse(number, Invariant), out Parameter p) ? p : throw new DeviceError(2, "unknown parameter " + number);
        }

        private ushort StringNumber(string number)
        {
            ushort n = ushort.Parse(number, Invariant);
            return strings.ContainsKey(n) ? n : throw new DeviceError(2, "unknown string parameter " + number);
        }

        private static string Quote(string text) => "\"" + text + "\"";

        private static string Text(object value)
        {
            return value is float f ? f.ToString("R", Invariant) : Convert.ToString(value, Invariant);
        }

        private class DeviceError : Exception
        {
            public DeviceError(int code, string message) : base(message)
            {
                Code = code;
            }

            public int Code { get; }
        }

        /// <summary>
        /// One row of the parameter table:
        /// "pnu type size level lower upper password location storable name values".
        /// </summary>
        private class Parameter
        {
            private readonly Type type;
            private readonly IComparable lower;
            private readonly IComparable upper;

            public Parameter(string row)
            {
                string[] f = row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                Number = ushort.Parse(f[0], Invariant);
                type = Types[f[1]];
                lower = (IComparable)Convert(f[4]);
                upper = (IComparable)Convert(f[5]);
                PasswordLevel = int.Parse(f[6], Invariant);
                // The description leaves the values out: the first ten columns.
                Description = string.Join(" ", f.Take(10));
                string[] values = f[10].Split(',');
                Values = Enumerable.Range(0, int.Parse(f[2], Invariant)).Select(i => Convert(values[Math.Min(i, values.Length - 1)])).ToArray();
            }

            public ushort Number { get; }
            public int PasswordLevel { get; }
            public string Description { get; }
            public object[] Values { get; }

            public object Convert(string text) => System.Convert.ChangeType(text, type, Invariant);

            /// <summary>
            /// A written value; one outside the limits lower..upper is refused (error 4).
            /// </summary>
            public object ConvertWithinLimits(string text)
            {
                object value = Convert(text);
                return lower.CompareTo(value) <= 0 && upper.CompareTo(value) >= 0 ? value : throw new DeviceError(4, "value out of limits");
            }

            public int CheckIndex(string index)
            {
                int i = int.Parse(index, Invariant);
                return i < Values.Length ? i : throw new DeviceError(2, "index out of range");
            }
        }
    }
}
