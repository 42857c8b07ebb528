/*
 * Keeps a reference to a tester and reads its device through it on each access. The timestamp and
 * serial setters are protected and aren't called in this class.
 */
using System;

using DorbeRio.Devices;

namespace DorbeRio.Testers.Generic
{
    [Serializable]
    public class TestResultReport
    {
        private Tester tester;

        public DateTime TimeStamp { get; protected set; }
        public string SerialNumber { get; protected set; }
        public string ReferenceDeviceSerialNumber { get; protected set; }

        private MicroXDevice deviceInfo { get { return tester.deviceInfo; } }

        public TestResultReport(Tester tester)
        {
            this.tester = tester;
        }
    }
}
