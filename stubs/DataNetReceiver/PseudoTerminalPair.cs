// Stands in for the USB cable between the PC and a DataNet receiver: two linked pseudo-terminals made by socat
// (Debian package socat). The program opens one end as its serial port; SimulatedReceiver opens the other.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace DataNetReceiver
{
    public sealed class PseudoTerminalPair : IDisposable
    {
        private readonly Process socat;

        /// <summary>The end the program opens (a symbolic link to a /dev/pts device).</summary>
        public string ProgramPort { get; private set; }
        /// <summary>The end the simulated receiver opens.</summary>
        public string DevicePort { get; private set; }

        public PseudoTerminalPair()
        {
            string dir = Path.Combine(Path.GetTempPath(), "datanet-pty-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            ProgramPort = Path.Combine(dir, "program");
            DevicePort = Path.Combine(dir, "device");
            ProcessStartInfo psi = new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + ProgramPort + " pty,raw,echo=0,link=" + DevicePort);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            socat = Process.Start(psi);
            for (int i = 0; i < 100 && !(File.Exists(ProgramPort) && File.Exists(DevicePort)); i++)
                Thread.Sleep(50);
            if (!File.Exists(ProgramPort) || !File.Exists(DevicePort))
            {
                Dispose();
                throw new IOException("socat did not make the pseudo-terminal pair");
            }
        }

        public void Dispose()
        {
            try
            {
                if (!socat.HasExited)
                    socat.Kill();
                socat.WaitForExit(2000);
            }
            catch (Exception) { }
        }
    }
}
