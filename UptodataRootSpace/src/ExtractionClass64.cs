using System.ComponentModel;
using System.Windows.Forms;
using UptodataHeaderSpace;
using Compress64;
using System.IO;
using System.Collections.Generic;

namespace UptodataRootSpace
{
    /*
     * Class using the 64bit Cab Extraction driver
     */
    public class ExtractionClass64
    {
        private Extract cabFile64; // 64 bit decompressor
        public HighlightComponentDelegate HighlightComponent;
        public SetStatusStripDelegate SetStatusStrip;

        // Background worker instance and total uncompressed size
        private BackgroundWorker Worker;
        private float TotalUncompressedSize;

        public ExtractionClass64(BackgroundWorker Worker, float TotalUncompressedSize) {
            this.Worker = Worker; // background worker which handles the progress bar
            this.TotalUncompressedSize = TotalUncompressedSize;
            cabFile64 = new Extract(); // Initialize the 64 bit decompressor
            // Subscribed once per instance, so a single handler serves every cabinet passed to
            // Extract.
            Extract.delBeforeCopyFile e = OnBeforeCopyFile;
            cabFile64.evBeforeCopyFile += e;
        }

        // Method to extract in bulk
        public void Extract(Dictionary<string,FileInfo> DownloadedComponents) {
            // For each File (cab) with the name cmpFile.Key and full file path cmpFile.value.FullName (cmpFile.value.Directory.FullName gets the directory to extract into
            // The extractor will then go into cmpFile.Value.FullName to extract the file out of it 
            foreach (var cmpFile in DownloadedComponents) {
                // Each cabinet is unpacked into the folder it was downloaded to.
                cabFile64.ExtractFile(cmpFile.Value.FullName,cmpFile.Value.Directory.FullName);
                // A component is marked OK only after ExtractFile returns; an exception stops the
                // loop and leaves the remaining components unmarked.
                HighlightComponent(cmpFile.Key,ComponentStatusEnum.OK,false);
            }
        }

        // Get the progess of the current cab extraction
        public bool OnBeforeCopyFile(Extract.kCabinetFileInfo k_Info)
        {
            // Raised before each file is copied, so SetStatusStrip must already be assigned.
            SetStatusStrip(k_Info.s_File);
            // Example: a 5,000,000 byte file out of 50,000,000 total gives 0.1 × 20 = 2.
            int progress = (int)(k_Info.s32_Size / TotalUncompressedSize * 20.0f); // The file's share of the total size is scaled by 20
            // A small file's share truncates to 0, so this floor makes every file still report at
            // least 1.
            if (progress < 1) progress = 1;
            Worker.ReportProgress(progress);
            return true;
        }
    }

}
