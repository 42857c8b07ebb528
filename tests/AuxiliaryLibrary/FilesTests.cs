/*
 * Exercises the library's file helpers: encrypted settings files with detection of damage, backing
 * a folder up into one package and restoring it, and saving and reloading firmware packages. Each
 * test gets its own folder under the temporary path, because xUnit builds a new instance for each
 * test, and Dispose deletes that folder with everything in it.
 */
using System;
using System.IO;
using System.Linq;
using AuxiliaryLibrary;
using AuxiliaryLibrary.Tools;
using Xunit;

namespace Tests.AuxiliaryLibraryTests
{
    /// <summary>
    /// Serializable, with a list field, so the round trip covers a collection as well as simple
    /// fields.
    /// </summary>
    [Serializable]
    public class SampleSettings
    {
        public string Name = "";
        public int RunNumber;
        public System.Collections.Generic.List<DateTime> Times = new System.Collections.Generic.List<DateTime>();
    }

    public class FilesTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "auxlib-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder is made only by code that needs it, so it may not exist.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        // The settings classes save with "if (FileIO.Valid) EncryptAndSerialize" and load with DecryptAndDeserialize.
        [Fact]
        public void SettingsSurviveTheEncryptedFileAndADamagedFileIsNotValid()
        {
            // Neither the file nor its folder exists yet, and Valid must still hold for it.
            IO file = new IO(Path.Combine(folder, "Settings", "Settings.dat"));
            Assert.True(file.Valid);
            SampleSettings saved = new SampleSettings { Name = "Cold room", RunNumber = 4 };
            saved.Times.Add(new DateTime(2024, 3, 1, 8, 0, 0));
            file.EncryptAndSerialize(saved);
            // A second save with RunNumber 5 must replace the first, as the load below reads 5.
            saved.RunNumber = 5;
            file.EncryptAndSerialize(saved);

            Assert.DoesNotContain("Cold room", File.ReadAllText(file.FileName));
            SampleSettings loaded = file.DecryptAndDeserialize<SampleSettings>();
            Assert.Equal("Cold room", loaded.Name);
            Assert.Equal(5, loaded.RunNumber);
            Assert.Equal(saved.Times, loaded.Times);

            byte[] bytes = File.ReadAllBytes(file.FileName);
            // Flipping one bit of the middle byte damages the content without changing its length,
            // and Valid must then turn false.
            bytes[bytes.Length / 2] ^= 0x40;
            File.WriteAllBytes(file.FileName, bytes);
            Assert.False(file.Valid);
            Assert.ThrowsAny<Exception>(() => file.DecryptAndDeserialize<SampleSettings>());
            // The damaged file is put aside, so the next save is not refused for ever.
            Assert.True(file.Valid);
            Assert.True(File.Exists(file.FileName + ".damaged"));
        }

        // Backup (Packing), restore (Unpacking into a new folder) and the copy Program.Main makes at the next start.
        [Fact]
        public void AFolderSurvivesPackingUnpackingAndTheRestoreCopy()
        {
            string data = Path.Combine(folder, "DataNet");
            Directory.CreateDirectory(Path.Combine(data, "Data Files"));
            File.WriteAllText(Path.Combine(data, "Settings.dat"), "settings");
            // These 5000 bytes plus the 8 bytes of the settings text make the 5008 that
            // GetDirectorySize must give for the restored copy.
            File.WriteAllBytes(Path.Combine(data, "Data Files", "day.dat"), Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray());

            string package = Path.Combine(folder, "SN[1].BackUp");
            Packing packing = new Packing(data, package);
            // Keeps the last percent reported, which must be 100 by the time PackFolder returns.
            uint lastPercent = 0;
            packing.ProgressReportEvent += percent => lastPercent = percent;
            packing.PackFolder();
            Assert.Equal(100u, lastPercent);

            // Changed after packing, so the restore copy must bring back the packed text.
            File.WriteAllText(Path.Combine(data, "Settings.dat"), "changed later");
            string restore = Path.Combine(folder, "Restore", "ABCD");
            Unpacking unpacking = new Unpacking(restore, package);
            int files = 0;
            // Called once per file, so the two files give a count of 2.
            unpacking.FileInfoBeforeCopyEvent += (name, size) => files++;
            unpacking.UnpackFolder();
            Assert.Equal(2, files);

            // The restore holds the packed folder under its name DataNet, and that folder is
            // copied back over the live one.
            IO.DirectoryDeepCopy(Path.Combine(restore, "DataNet"), data, true);
            Assert.Equal("settings", File.ReadAllText(Path.Combine(data, "Settings.dat")));
            Assert.Equal(5000, File.ReadAllBytes(Path.Combine(data, "Data Files", "day.dat")).Length);
            Assert.Equal(5008, IO.GetDirectorySize(Path.Combine(restore, "DataNet")));
        }

        // FirmwareWrapperForm saves the package; the devices load it and look images up by device name.
        [Fact]
        public void AFirmwarePackageIsLoadedBackByDeviceName()
        {
            // Only DaqLink gets an image, though both names are in the package.
            FirmwareWrapperFile package = new FirmwareWrapperFile(new[] { "DataNet Data Logger", "DaqLink" });
            package.DeviceFirmwareList["DaqLink"].FirmwareByteArray = new byte[] { 1, 2, 3 };
            package.DeviceFirmwareList["DaqLink"].FirmwareFirstMemoryAddress = 0x1000;
            package.DeviceFirmwareList["DaqLink"].FirmwareVersion = 2.05f;
            string name = Path.Combine(folder, "firmware.dfw");
            Directory.CreateDirectory(folder);
            package.SaveFirmwareWrapperFile(name);

            FirmwareWrapperFile loaded = FirmwareWrapperFile.LoadFirmwareWrapperFile(name);
            Assert.Equal(new byte[] { 1, 2, 3 }, loaded.DeviceFirmwareList["DaqLink"].FirmwareByteArray);
            Assert.Equal(0x1000, loaded.DeviceFirmwareList["DaqLink"].FirmwareFirstMemoryAddress);
            Assert.True(loaded.DeviceFirmwareList.ContainsList(new[] { "DaqLink", "DataNet Data Logger" }));
            // A device name that is not in the package gives null rather than throwing.
            Assert.Null(loaded.DeviceFirmwareList["Mini DataNet Data Logger"]);
            Assert.False(loaded.Valid);
            // A missing file gives null.
            Assert.Null(FirmwareWrapperFile.LoadFirmwareWrapperFile(Path.Combine(folder, "missing.dfw")));
        }
    }
}
