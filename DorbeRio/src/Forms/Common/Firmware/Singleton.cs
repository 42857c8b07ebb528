/*
 * Holds two boolean flags, an update flag and a 16-bit checksum in static fields behind static
 * properties, and exposes one shared instance through Instance.
 */
using System;

namespace DorbeRio.Forms.Common.Firmware
{
    public sealed class Singleton
    {
        /// <summary>
        /// Every field starts false or zero and, being static, is shared by all callers whether or
        /// not Instance is used.
        /// </summary>
        private static bool _FeedbackReceived = false;

        private static bool _Connecting = false;

        private static bool _IsUpdating = false;

        private static UInt16 _CheckSum = 0;

        /// <summary>
        /// Instance returns the single object held in Nested's static readonly field; the private
        /// constructor keeps other code from creating more.
        /// </summary>
        private class Nested
        {
            public static readonly Singleton instance = new Singleton();
        }

        private Singleton()
        {
        }

        public static UInt16 CheckSum
        {
            get { return _CheckSum; }
            set { _CheckSum = value; }
        }

        public static Singleton Instance
        {
            get
            {
                return Nested.instance;
            }
        }

        public static bool FeedbackReceived
        {
            get { return _FeedbackReceived; }
            set { _FeedbackReceived = value; }
        }

        public static bool IsUpdating
        {
            get { return _IsUpdating; }
            set { _IsUpdating = value; }
        }

        public static bool Connecting
        {
            get { return _Connecting; }
            set { _Connecting = value; }
        }
    }
}
