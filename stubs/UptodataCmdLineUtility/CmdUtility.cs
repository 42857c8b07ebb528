// Stands in for the maker's update copy utility (UptodataCmdLineUtility, run as CmdUtility.exe beside the program):
// the argument builder and parameters file the updater and the main window use, and the program that copies the
// unpacked update folders into place (after the program has exited, when asked) and restarts the program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace UptodataCmdLineUtility
{
    public static class Definitions
    {
        public enum CommandEnum { CopyWithShutdown, CopyWithoutShutdown, StartApplition }

        /// <summary>Arguments for a copy: the parameters file written by CopyMechanismParameters.Save.</summary>
        public static string GetArguments(string InfoFile, CommandEnum Command)
        {
            return "\"" + InfoFile + "\" " + Command;
        }

        /// <summary>Arguments to start the application once the process with ProcessId has exited.</summary>
        public static string GetArguments(string ApplicationPath, int ProcessId, CommandEnum Command)
        {
            return "\"" + ApplicationPath + "\" " + ProcessId + " " + Command;
        }
    }

    /// <summary>What to copy where: each unpacked folder and the folder it goes to.</summary>
    public class CopyMechanismParameters
    {
        public int ProcessId;
        public string ApplicationPath;
        public Dictionary<DirectoryInfo, string> MovePreset;

        public CopyMechanismParameters(int ProcessId, string ApplicationPath, Dictionary<DirectoryInfo, string> MovePreset)
        {
            this.ProcessId = ProcessId;
            this.ApplicationPath = ApplicationPath;
            this.MovePreset = MovePreset;
        }

        public void Save(string FilePath)
        {
            List<string> lines = new List<string> { ProcessId.ToString(), ApplicationPath };
            foreach (KeyValuePair<DirectoryInfo, string> move in MovePreset)
                lines.Add(move.Key.FullName + "\t" + move.Value);
            File.WriteAllLines(FilePath, lines);
        }

        public static CopyMechanismParameters Load(string FilePath)
        {
            string[] lines = File.ReadAllLines(FilePath);
            Dictionary<DirectoryInfo, string> moves = new Dictionary<DirectoryInfo, string>();
            for (int i = 2; i < lines.Length; i++)
            {
                string[] pair = lines[i].Split('\t');
                moves.Add(new DirectoryInfo(pair[0]), pair[1]);
            }
            return new CopyMechanismParameters(int.Parse(lines[0]), lines[1], moves);
        }

        /// <summary>Copies each folder's content over its destination; returns false if any file failed.</summary>
        public bool Copy()
        {
            bool ok = true;
            foreach (KeyValuePair<DirectoryInfo, string> move in MovePreset)
                if (move.Value != null) ok &= CopyFolder(move.Key, move.Value);
            return ok;
        }

        private static bool CopyFolder(DirectoryInfo Source, string Destination)
        {
            bool ok = true;
            Directory.CreateDirectory(Destination);
            foreach (FileInfo file in Source.GetFiles())
                try { file.CopyTo(Path.Combine(Destination, file.Name), true); }
                catch (Exception ex) { Console.Error.WriteLine(file.FullName + ": " + ex.Message); ok = false; }
            foreach (DirectoryInfo child in Source.GetDirectories())
                ok &= CopyFolder(child, Path.Combine(Destination, child.Name));
            return ok;
        }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            try
            {
                Definitions.CommandEnum command = (Definitions.CommandEnum)Enum.Parse(typeof(Definitions.CommandEnum), args[args.Length - 1]);
                if (command == Definitions.CommandEnum.StartApplition)
                {
                    WaitForExit(int.Parse(args[1]));
                    Process.Start(args[0]);
                    return 0;
                }
                CopyMechanismParameters parameters = CopyMechanismParameters.Load(args[0]);
                if (command == Definitions.CommandEnum.CopyWithShutdown) WaitForExit(parameters.ProcessId);
                bool ok = parameters.Copy();
                if (command == Definitions.CommandEnum.CopyWithShutdown) Process.Start(parameters.ApplicationPath);
                return ok ? 0 : 1;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
        }

        // Polls, since the process is not a child of this one.
        private static void WaitForExit(int ProcessId)
        {
            try
            {
                Process process = Process.GetProcessById(ProcessId);
                while (!process.HasExited) { Thread.Sleep(200); process.Refresh(); }
            }
            catch (ArgumentException) { } // already gone
        }
    }
}
