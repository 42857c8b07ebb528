/*
 * Writes log lines to one file named with the start time under the all-users registration folder,
 * opened once by the static constructor. Any open or write failure is swallowed, so logging never
 * throws.
 */
using System;
using System.IO;
using AuxiliaryLibrary;

namespace Registration
{
    class Log
    {
        static TextWriter logFile;
        static Log()
        {
            try
            {
                logFile = new StreamWriter(Utilities.AllUsersPath + @"\Registration\LogFile " + DateTime.Now.ToFileTime() + ".txt");
            }
            catch { }
        }

        public static void WriteToLog(string Str)
        {
            try
            {
                logFile.WriteLine(Str);
                // Flushing after each line keeps the file current even if the writer is never
                // closed.
                logFile.Flush();
            }
            catch { }
        }
    }
}
