// Stands in for the maker's AuxiliaryLibrary (closed and absent): AuxiliaryLibrary.Tools.IO, the encrypted
// serialized files (settings, alarms, events, calibration, data and setup files) and the folder helpers.
// Written from its callers; the file format is this stand-in's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace AuxiliaryLibrary.Tools
{
    /// <summary>
    /// One encrypted file. The object graph is written with the BinaryFormatter, encrypted with AES and sealed
    /// with an HMAC, so a damaged or foreign file is told apart from a good one before it is read.
    /// </summary>
    public class IO : IDisposable
    {
        static readonly byte[] Magic = Encoding.ASCII.GetBytes("AXIO");
        const int IVLength = 16, MacLength = 32;
        static readonly byte[] CipherKey = Derive("AuxiliaryLibrary.Tools.IO cipher");
        static readonly byte[] MacKey = Derive("AuxiliaryLibrary.Tools.IO seal");

        readonly string fileName;
        readonly bool createFolder;

        /// <summary>The file's folder is created when it is written.</summary>
        public IO(string FileName) : this(FileName, true) { }

        /// <param name="CreateFolder">false: the file's folder must already exist.</param>
        public IO(string FileName, bool CreateFolder)
        {
            fileName = FileName;
            createFolder = CreateFolder;
        }

        public string FileName { get { return fileName; } }

        /// <summary>
        /// True when the name can be used and the file is either not there yet or is an intact file of this
        /// format; false for an illegal name, a missing folder (when folders are not created) or a damaged file.
        /// </summary>
        public bool Valid
        {
            get
            {
                string full;
                try
                {
                    if (string.IsNullOrEmpty(fileName) || fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
                        return false;
                    full = Path.GetFullPath(fileName);
                    if (Path.GetFileName(full).Length == 0 || Directory.Exists(full))
                        return false;
                }
                catch (Exception) { return false; }

                if (!File.Exists(full))
                    return createFolder || Directory.Exists(Path.GetDirectoryName(full));
                try { return Open(File.ReadAllBytes(full), false) != null; }
                catch (Exception) { return false; }
            }
        }

        public void EncryptAndSerialize<T>(T Object)
        {
            byte[] plain;
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, Object);
                plain = ms.ToArray();
            }
            byte[] sealedData = Seal(plain);

            string full = Path.GetFullPath(fileName);
            string folder = Path.GetDirectoryName(full);
            if (createFolder && !Directory.Exists(folder))
                Directory.CreateDirectory(folder);
            // Written beside the file and then moved over it, so a failed write never leaves half a file.
            string temp = full + "." + Guid.NewGuid().ToString("N") + ".tmp";
            try
            {
                File.WriteAllBytes(temp, sealedData);
                if (File.Exists(full))
                    File.Replace(temp, full, null);
                else
                    File.Move(temp, full);
            }
            finally
            {
                if (File.Exists(temp))
                    File.Delete(temp);
            }
        }

        /// <summary>
        /// Reads the file back. A damaged file is moved aside to FileName + ".damaged" (so the program can write a
        /// new one) and InvalidDataException is thrown; an object of another type throws InvalidCastException.
        /// </summary>
        public T DecryptAndDeserialize<T>()
        {
            string full = Path.GetFullPath(fileName);
            byte[] plain = Open(File.ReadAllBytes(full), true);
            if (plain == null)
            {
                try { File.Copy(full, full + ".damaged", true); File.Delete(full); }
                catch (Exception) { }
                throw new InvalidDataException("The file " + fileName + " is damaged");
            }
            using (MemoryStream ms = new MemoryStream(plain))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
                formatter.Binder = new LoadedAssembliesBinder();
                return (T)formatter.Deserialize(ms);
            }
        }

        public void Dispose() { }

        #region File format
        static byte[] Derive(string text)
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text));
        }

        static byte[] Seal(byte[] plain)
        {
            using (Aes aes = Aes.Create())
            using (HMACSHA256 hmac = new HMACSHA256(MacKey))
            {
                aes.Key = CipherKey;
                aes.GenerateIV();
                byte[] cipher;
                using (ICryptoTransform enc = aes.CreateEncryptor())
                    cipher = enc.TransformFinalBlock(plain, 0, plain.Length);
                byte[] body = Magic.Concat(aes.IV).Concat(cipher).ToArray();
                return body.Concat(hmac.ComputeHash(body)).ToArray();
            }
        }

        /// <summary>
        /// Returns null when the data is not an intact file of this format; otherwise the plain bytes (or, when
        /// Decrypt is false, the data itself).
        /// </summary>
        static byte[] Open(byte[] data, bool Decrypt)
        {
            int bodyLength = data.Length - MacLength;
            if (bodyLength < Magic.Length + IVLength + 16)
                return null;
            for (int i = 0; i < Magic.Length; i++)
                if (data[i] != Magic[i])
                    return null;
            byte[] mac;
            using (HMACSHA256 hmac = new HMACSHA256(MacKey))
                mac = hmac.ComputeHash(data, 0, bodyLength);
            int diff = 0;
            for (int i = 0; i < MacLength; i++)
                diff |= mac[i] ^ data[bodyLength + i];
            if (diff != 0)
                return null;
            if (!Decrypt)
                return data;
            using (Aes aes = Aes.Create())
            {
                aes.Key = CipherKey;
                byte[] iv = new byte[IVLength];
                Array.Copy(data, Magic.Length, iv, 0, IVLength);
                aes.IV = iv;
                int start = Magic.Length + IVLength;
                using (ICryptoTransform dec = aes.CreateDecryptor())
                    return dec.TransformFinalBlock(data, start, bodyLength - start);
            }
        }

        /// <summary>Binds recorded types to the assemblies already loaded, whatever version they were saved by.</summary>
        sealed class LoadedAssembliesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                return Type.GetType(typeName + ", " + assemblyName, ResolveAssembly, null, false);
            }

            internal static Assembly ResolveAssembly(AssemblyName name)
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if (string.Equals(assembly.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                        return assembly;
                try { return Assembly.Load(name.Name); }
                catch (Exception) { return null; }
            }
        }
        #endregion

        #region Folders and drives
        /// <summary>Copies every file and subfolder of SourcePath into DestinationPath.</summary>
        /// <param name="Overwrite">true: files already in the destination are replaced; false: they are kept.</param>
        public static void DirectoryDeepCopy(string SourcePath, string DestinationPath, bool Overwrite)
        {
            DirectoryInfo source = new DirectoryInfo(SourcePath);
            if (!source.Exists)
                throw new DirectoryNotFoundException(SourcePath);
            Directory.CreateDirectory(DestinationPath);
            // The listing is taken first, since the destination may hold the source.
            FileInfo[] files = source.GetFiles();
            DirectoryInfo[] folders = source.GetDirectories();
            foreach (FileInfo file in files)
            {
                string target = Path.Combine(DestinationPath, file.Name);
                if (Overwrite || !File.Exists(target))
                    file.CopyTo(target, true);
            }
            foreach (DirectoryInfo folder in folders)
                DirectoryDeepCopy(folder.FullName, Path.Combine(DestinationPath, folder.Name), Overwrite);
        }

        /// <summary>Total size in bytes of the files under the folder; 0 when it does not exist.</summary>
        public static long GetDirectorySize(string FolderPath)
        {
            DirectoryInfo folder = new DirectoryInfo(FolderPath);
            if (!folder.Exists)
                return 0;
            long size = 0;
            foreach (FileInfo file in folder.GetFiles("*", SearchOption.AllDirectories))
                size += file.Length;
            return size;
        }

        /// <summary>The removable drives that are ready.</summary>
        public static DriveInfo[] GetUSBDrives()
        {
            return GetUSBDrives(0);
        }

        /// <summary>The removable drives that are ready and have at least RequiredFreeSpace bytes free.</summary>
        public static DriveInfo[] GetUSBDrives(double RequiredFreeSpace)
        {
            List<DriveInfo> drives = new List<DriveInfo>();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                try
                {
                    if (drive.IsReady && IsRemovable(drive) && drive.AvailableFreeSpace >= RequiredFreeSpace)
                        drives.Add(drive);
                }
                catch (Exception) { }
            }
            return drives.ToArray();
        }

        static bool IsRemovable(DriveInfo drive)
        {
            if (drive.DriveType == DriveType.Removable)
                return true;
            if (Environment.OSVersion.Platform != PlatformID.Unix)
                return false;
            // Unix desktops mount USB sticks under these folders.
            string root = drive.RootDirectory.FullName;
            return root.StartsWith("/media/") || root.StartsWith("/run/media/");
        }
        #endregion
    }
}
