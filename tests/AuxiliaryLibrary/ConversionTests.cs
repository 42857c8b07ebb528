using System;
using AuxiliaryLibrary.MathLib;
using AuxiliaryLibrary.Tools;
using Xunit;

namespace Tests.AuxiliaryLibraryTests
{
    public class ConversionTests
    {
        // PicoLite.Time writes each field with IntToBCD and reads it with BCD2Byte.
        [Fact]
        public void BcdGivesTheBytesOfTheTimeOpcode()
        {
            Assert.Equal(0x59, Transformation.IntToBCD(59));
            Assert.Equal(0x07, Transformation.IntToBCD(7));
            Assert.Equal(24, Transformation.BCD2Byte(0x24));
            Assert.Throws<ArgumentOutOfRangeException>(() => Transformation.IntToBCD(100));
        }

        // EC8xx SetDefinedSensor/SetCalibration write floats that the status opcode reads with BitConverter.ToSingle.
        [Fact]
        public void SingleToBytesGivesTheFourLittleEndianBytesAndMovesTheIndex()
        {
            byte[] report = new byte[10];
            int index = 1;
            Transformation.ConvertSingleToBytes(ref report, ref index, 1.5f);
            Transformation.ConvertSingleToBytes(ref report, ref index, -20.25f);
            Assert.Equal(9, index);
            Assert.Equal(new byte[] { 0x00, 0x00, 0xC0, 0x3F }, new[] { report[1], report[2], report[3], report[4] });
            Assert.Equal(-20.25f, BitConverter.ToSingle(report, 5));
        }

        // EC8xx Setup sends IntegerPart (Int16) and the hundredths byte; Status rebuilds the alarm from them.
        // ML1 sends the magnitude and takes the sign from ToDecimal, which must hold for -0.5 too.
        [Fact]
        public void IntegerFractionPartsCarryAlarmLimitsBothWays()
        {
            IntegerFraction high = -12.34f;
            Assert.Equal(-12, high.IntegerPart);
            Assert.Equal(34, high.FractionalPartBaseMinus2);
            Assert.Equal(-12.34f, new IntegerFraction(high.IntegerPart, high.FractionalPartBaseMinus2).ToFloat());

            IntegerFraction low = -0.5f;
            Assert.Equal(0, low.IntegerPart);
            Assert.Equal(50, low.FractionalPartBaseMinus2);
            Assert.True(low.ToDecimal() < 0);

            Assert.Equal(2.01f, new IntegerFraction(2, 1, 2).ToFloat());
        }

        // CalibrationInformation fits 1/T = A + B ln R + C ln³R through three points with Matrix.Solve.
        [Fact]
        public void TheCalibrationSolveGivesTheKnownFitForThreePoints()
        {
            double a = 1.129148e-3, b = 2.34125e-4, c = 8.76741e-8;
            double[] resistances = { 32650, 10000, 3603 };
            double[][] rows = new double[3][];
            double[] inverseT = new double[3];
            for (int i = 0; i < 3; i++)
            {
                double ln = Math.Log(resistances[i]);
                rows[i] = new[] { 1, ln, Math.Pow(ln, 3) };
                inverseT[i] = a + b * ln + c * Math.Pow(ln, 3);
            }
            Matrix fit = new Matrix(rows).Solve(new Vector(inverseT));
            Assert.Equal(a, fit[0, 0], 10);
            Assert.Equal(b, fit[1, 0], 11);
            Assert.Equal(c, fit[2, 0], 13);

            rows[2] = rows[1];
            Assert.Throws<ArithmeticException>(() => new Matrix(rows).Solve(new Vector(inverseT)));
        }

        // DataNetReceiverDevice.Create and SystemSensorInformation.Create: Merge<T> makes a subclass from a base object.
        [Fact]
        public void MergeCopiesTheBaseFieldsIntoASubclass()
        {
            Device device = new Device(42) { Name = "Receiver" };
            Receiver receiver = Transformation.Merge<Receiver>(device);
            Assert.Equal("Receiver", receiver.Name);
            Assert.Equal(42, receiver.Serial);
            Assert.Equal(7, receiver.Channel);
        }

        class Device
        {
            private int serial;
            public string Name;
            public Device(int serial) { this.serial = serial; }
            public int Serial { get { return serial; } }
        }

        class Receiver : Device
        {
            public int Channel = 7;
            public Receiver() : base(0) { }
        }
    }
}
