using System;
using System.Collections.Generic;
using System.IO;

namespace UptodataRootSpace
{
    /* 
     * This C# class handles the decompression of the CAB files 
     * downloaded from the servers, extracting the executable and all its 
     * required dependencies
     */
    internal class Compression
    {
        // Extractors necessary to extract from Cabinet archives
        // for 32 and 64 bit operation systems respectively
        private ExtractionClass64 extractionClass64;
        private ExtractionClass32 extractionClass32;
        private Dictionary<string,FileInfo> DownloadedComponents;

        /* Delegate assignment to external ExtractionClasses */
        public HighlightComponentDelegate HighlightComponent {
            set {
                // x64 is fixed once the type is initialised, so this always picks the extractor
                // the constructor created; the other field stays null.
                if (x64) extractionClass64.HighlightComponent = value;
                else extractionClass32.HighlightComponent = value;
            }
        }

        public SetStatusStripDelegate SetStatusStrip {
            set {
                if (x64) extractionClass64.SetStatusStrip = value;
                else extractionClass32.SetStatusStrip = value;
            }
        }
        /*  
         *  Constructor - Compression class
         *  Gets instances of extraction classes
         */ 
        public Compression(System.ComponentModel.BackgroundWorker Worker,Dictionary<string,FileInfo>DownloadedComponents,float TotalUncompressedSize) {
            // Only the reference is kept, so entries added to the dictionary before Extract runs
            // are still extracted.
            this.DownloadedComponents = DownloadedComponents;
            // Create new 64 or 32 bit instance of the cab file extractor 
            if (x64)
                extractionClass64 = new ExtractionClass64(Worker,TotalUncompressedSize); 
            else
                extractionClass32 = new ExtractionClass32(Worker,TotalUncompressedSize);
            
        }

        /*
         *  Cab Extraction 
         *  Extracts download CAB files to temp directory
         */
        public void Extract() {
            // Both delegates must be assigned before this call, because the extractor invokes them
            // with no null check.
            if (x64) extractionClass64.Extract(DownloadedComponents);
            else extractionClass32.Extract(DownloadedComponents);
        }
        // Get the bit architecture of the CLR
        public static readonly bool x64 = IntPtr.Size == 8;
    }                

}
