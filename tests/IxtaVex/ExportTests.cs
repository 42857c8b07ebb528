/*
 * Exports two sensors of one logger through DataExporter to a temporary file and checks what was
 * written: a header naming both sensors, one row per distinct sample time across all sensors, each
 * value in its sensor's format string, no value carried into a row where its sensor has no sample,
 * and alarm text beside a sample over the high level.
 */
using System;
using System.IO;
using System.Linq;
using IxtaVex;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;
using Xunit;

namespace Tests.IxtaVexTests
{
    public class ExportTests
    {
        [Fact]
        public void DataExporterWritesEachSampleTimeAsARow()
        {
            SettingsFile.BaseSettings.CelsiusMode = true;
            TestLogger Logger = new TestLogger { Comment = "Freezer", SerialNumber = 3003 };
            // A alarms above 21, so only its 21.5 sample at 10:02 crosses the level.
            SensorInformation A = new SensorInformation(0) { SensorName = "Temp A", SensorType = SensorTypeEnum.InternalDigitalTemperature, FormatString = "F1", ActiveHighAlarm = true, HighAlarmValue = 21 };
            SensorInformation B = new SensorInformation(1) { SensorName = "Temp B", SensorType = SensorTypeEnum.InternalDigitalTemperature, FormatString = "F2" };
            DateTime T0 = new DateTime(2020, 5, 1, 10, 0, 0);
            A.Add(T0, 20.5f);
            A.Add(T0.AddMinutes(2), 21.5f);
            // B's one sample falls between A's two, making the middle row.
            B.Add(T0.AddMinutes(1), 3.25f);
            SerializableList<SensorInformation> Sensors = new SerializableList<SensorInformation>();
            Sensors.Add(A);
            Sensors.Add(B);

            string Path = System.IO.Path.GetTempFileName();
            new DataExporter(Logger, Sensors, false).ExportDataArraysToFile(new StreamWriter(Path));
            string[] Lines = File.ReadAllLines(Path);
            File.Delete(Path);

            Assert.Contains(Lines, l => l.Contains("Temp A") && l.Contains("Temp B"));
            // Rows follow the distinct sample times of all sensors: 10:00, 10:01, 10:02.
            string Day = T0.ToString(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);
            // Rows are the lines from the first one that starts with the date in the culture's
            // short date pattern, after the header lines.
            string[] Rows = Lines.SkipWhile(l => !l.StartsWith(Day)).ToArray();
            Assert.Equal(3, Rows.Length);
            Assert.Contains(20.5f.ToString("F1"), Rows[0]);
            Assert.Contains(3.25f.ToString("F2"), Rows[1]);
            Assert.DoesNotContain(20.5f.ToString("F1"), Rows[1]);
            // The sample above the high alarm level carries the alarm text.
            Assert.Contains(21.5f.ToString("F1"), Rows[2]);
            Assert.Contains(SettingsFile.BaseSettings.GetString("MSG364"), Rows[2]);
        }
    }
}
