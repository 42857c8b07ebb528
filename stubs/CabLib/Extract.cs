// Stands in for the cabinet (.cab) extractor the updater used, built twice as Compress32 and Compress64
// (class Extract, its evBeforeCopyFile event and Extract.kCabinetFileInfo). A small managed reader of
// single-volume cabinets, stored or MSZIP-compressed, that inflates with System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Cabinet
{
    public class CabinetExtractor
    {
        public class kCabinetFileInfo
        {
            public string s_File;   // path inside the cabinet
            public int s32_Size;    // uncompressed size in bytes
        }

        /// <summary>Called before each file is written; returning false skips the file.</summary>
        public delegate bool delBeforeCopyFile(kCabinetFileInfo k_Info);
        public event delBeforeCopyFile evBeforeCopyFile;

        private struct FileEntry { public string Name; public uint Size, Offset; public ushort Folder; }

        /// <summary>Extracts every file of the cabinet into TargetFolder, keeping its subfolders.</summary>
        public void ExtractFile(string CabFile, string TargetFolder)
        {
            using (BinaryReader r = new BinaryReader(File.OpenRead(CabFile)))
            {
                if (Encoding.ASCII.GetString(r.ReadBytes(4)) != "MSCF") throw new InvalidDataException(CabFile + " is not a cabinet file.");
                r.ReadBytes(12);
                uint filesOffset = r.ReadUInt32();
                r.ReadBytes(6);
                ushort folderCount = r.ReadUInt16(), fileCount = r.ReadUInt16(), flags = r.ReadUInt16();
                r.ReadBytes(4);
                if ((flags & 3) != 0) throw new NotSupportedException("Cabinets split over several files are not supported.");
                int folderReserve = 0, dataReserve = 0;
                if ((flags & 4) != 0)
                {
                    ushort headerReserve = r.ReadUInt16();
                    folderReserve = r.ReadByte();
                    dataReserve = r.ReadByte();
                    r.ReadBytes(headerReserve);
                }
                uint[] dataStart = new uint[folderCount];
                ushort[] blocks = new ushort[folderCount], compression = new ushort[folderCount];
                for (int i = 0; i < folderCount; i++)
                {
                    dataStart[i] = r.ReadUInt32();
                    blocks[i] = r.ReadUInt16();
                    compression[i] = r.ReadUInt16();
                    r.ReadBytes(folderReserve);
                }
                r.BaseStream.Position = filesOffset;
                List<FileEntry> files = new List<FileEntry>();
                for (int i = 0; i < fileCount; i++)
                {
                    FileEntry f = new FileEntry { Size = r.ReadUInt32(), Offset = r.ReadUInt32(), Folder = r.ReadUInt16() };
                    r.ReadBytes(4);
                    ushort attributes = r.ReadUInt16();
                    List<byte> name = new List<byte>();
                    for (byte b; (b = r.ReadByte()) != 0;) name.Add(b);
                    f.Name = ((attributes & 0x80) != 0 ? Encoding.UTF8 : Encoding.Default).GetString(name.ToArray());
                    files.Add(f);
                }
                for (int folder = 0; folder < folderCount; folder++)
                {
                    byte[] data = ReadFolder(r, dataStart[folder], blocks[folder], compression[folder] & 0xF, dataReserve);
                    foreach (FileEntry f in files)
                    {
                        if (f.Folder != folder) continue;
                        kCabinetFileInfo info = new kCabinetFileInfo { s_File = f.Name, s32_Size = (int)f.Size };
                        if (evBeforeCopyFile != null && !evBeforeCopyFile(info)) continue;
                        string target = Path.Combine(TargetFolder, f.Name.Replace('\\', Path.DirectorySeparatorChar));
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        using (FileStream o = File.Create(target)) o.Write(data, (int)f.Offset, (int)f.Size);
                    }
                }
            }
        }

        // Reads and unpacks the data blocks of one folder.
        private static byte[] ReadFolder(BinaryReader r, uint start, int blocks, int compression, int dataReserve)
        {
            if (compression > 1) throw new NotSupportedException("Only stored and MSZIP cabinets are supported.");
            r.BaseStream.Position = start;
            MemoryStream output = new MemoryStream();
            for (int i = 0; i < blocks; i++)
            {
                r.ReadUInt32();
                ushort packed = r.ReadUInt16(), unpacked = r.ReadUInt16();
                r.ReadBytes(dataReserve);
                byte[] block = r.ReadBytes(packed);
                if (compression == 0) { output.Write(block, 0, block.Length); continue; }
                if (block.Length < 2 || block[0] != 'C' || block[1] != 'K') throw new InvalidDataException("Bad MSZIP block.");
                // An MSZIP block may refer back to the last 32 KB already unpacked: those bytes go in
                // front as a stored deflate block, so the inflater has them as its history.
                int history = (int)Math.Min(output.Length, 32768);
                MemoryStream input = new MemoryStream();
                if (history > 0)
                {
                    input.WriteByte(0);
                    input.Write(new[] { (byte)history, (byte)(history >> 8), (byte)~history, (byte)(~history >> 8) }, 0, 4);
                    input.Write(output.GetBuffer(), (int)output.Length - history, history);
                }
                input.Write(block, 2, block.Length - 2);
                input.Position = 0;
                byte[] inflated = new byte[history + unpacked];
                using (DeflateStream d = new DeflateStream(input, CompressionMode.Decompress))
                    for (int n = 0, got; n < inflated.Length; n += got)
                        if ((got = d.Read(inflated, n, inflated.Length - n)) == 0) throw new InvalidDataException("Truncated MSZIP block.");
                output.Write(inflated, history, unpacked);
            }
            return output.ToArray();
        }
    }
}

namespace Compress32
{
    public class Extract : Cabinet.CabinetExtractor { }
}

namespace Compress64
{
    public class Extract : Cabinet.CabinetExtractor { }
}
