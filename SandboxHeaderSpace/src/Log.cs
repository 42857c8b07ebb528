/*
 * Callers log through static delegates that the host registers once with Initialize; until then,
 * or if a null delegate is passed, Write and Clear do nothing.
 */
namespace SandboxHeaderSpace
{
    public delegate void LogWriteDelegate(string Text);
    public delegate void LogClearDelegate();

    public class Log
    {
        /// <summary>
        /// Shared by every caller in the process; each Initialize call replaces both delegates.
        /// </summary>
        private static LogWriteDelegate LogWriteMethod;
        private static LogClearDelegate LogClearMethod;

        public static void Initialize(LogWriteDelegate LogWriteMethodDelegate, LogClearDelegate LogClearMethodDelegate)
        {
            LogWriteMethod = LogWriteMethodDelegate;
            LogClearMethod = LogClearMethodDelegate;
        }

        public static void Write(string Text)
        {
            if (LogWriteMethod != null)
            {
                LogWriteMethod(Text);
            }
        }

        public static void Clear()
        {
            if (LogClearMethod != null)
            {
                LogClearMethod();
            }
        }
    }
}
