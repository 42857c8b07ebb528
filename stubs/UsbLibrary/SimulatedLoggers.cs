// Part of the UsbLibrary stand-in: puts the simulated loggers a run names on the simulated USB bus. The file
// (named by the environment variable USBLIBRARY_LOGGERS, or passed to Load) has one line per logger and one
// per sample series:
//   logger  <uid> PicoLite sn=<serial> comment=<text> interval=<minutes> battery=<%> fw=<major.minor> ambient=<°C> running=<0|1> hardware=<0|1>
//   samples <uid> <first sample time, ISO 8601> <°C> <°C> ...
// Blank lines and lines starting with # are skipped; comments may not hold spaces (use _ for a space).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UsbLibrary
{
    public static class SimulatedLoggers
    {
        public const string FileVariable = "USBLIBRARY_LOGGERS";
        private static bool loadedFromEnvironment;

        /// <summary>Plugs the loggers of the file named by USBLIBRARY_LOGGERS in, once per process.</summary>
        public static void LoadFromEnvironment()
        {
            if (loadedFromEnvironment)
                return;
            loadedFromEnvironment = true;
            string file = Environment.GetEnvironmentVariable(FileVariable);
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                foreach (IUsbDevice device in Load(file))
                    if (UsbBus.Find(device.UID) == null)
                        UsbBus.Plug(device);
        }

        /// <summary>Reads the loggers of a file (not plugged in yet).</summary>
        public static List<IUsbDevice> Load(string file)
        {
            return Parse(File.ReadAllLines(file));
        }

        public static List<IUsbDevice> Parse(IEnumerable<string> lines)
        {
            Dictionary<string, SimulatedPicoLite> loggers = new Dictionary<string, SimulatedPicoLite>();
            List<IUsbDevice> result = new List<IUsbDevice>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "logger" && parts.Length >= 3)
                {
                    if (parts[2] != "PicoLite")
                        throw new FormatException("Only PicoLite loggers are simulated: " + line);
                    SimulatedPicoLite logger = new SimulatedPicoLite(parts[1]);
                    for (int i = 3; i < parts.Length; i++)
                    {
                        int eq = parts[i].IndexOf('=');
                        if (eq < 0) throw new FormatException("Expected key=value: " + parts[i]);
                        Set(logger, parts[i].Substring(0, eq), parts[i].Substring(eq + 1));
                    }
                    loggers[logger.UID] = logger;
                    result.Add(logger);
                }
                else if (parts[0] == "samples" && parts.Length >= 3)
                {
                    SimulatedPicoLite logger;
                    if (!loggers.TryGetValue(parts[1], out logger))
                        throw new FormatException("Samples for an unknown logger: " + line);
                    DateTime start = DateTime.Parse(parts[2], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                    List<double> values = new List<double>();
                    for (int i = 3; i < parts.Length; i++)
                        values.Add(double.Parse(parts[i], CultureInfo.InvariantCulture));
                    logger.Load(start, values);
                }
                else
                    throw new FormatException("Unknown line: " + line);
            }
            return result;
        }

        private static void Set(SimulatedPicoLite logger, string key, string value)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            switch (key)
            {
                case "sn": logger.SerialNumber = value; break;
                case "comment": logger.Comment = value.Replace('_', ' '); break;
                case "interval": logger.IntervalUnitsValue = ushort.Parse(value, c); break;
                case "battery": logger.Battery = int.Parse(value, c); break;
                case "ambient": logger.Ambient = double.Parse(value, c); break;
                case "running": logger.Running = value == "1"; break;
                case "hardware": logger.HardwareOK = value == "1"; break;
                case "fw":
                    string[] v = value.Split('.');
                    logger.FirmwareMajor = byte.Parse(v[0], c);
                    logger.FirmwareMinor = v.Length > 1 ? byte.Parse(v[1], c) : (byte)0;
                    break;
                default: throw new FormatException("Unknown logger setting: " + key);
            }
        }
    }
}
