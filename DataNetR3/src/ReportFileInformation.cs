/*
 * Holds one generated report file's name, generation time, approval and review values and next
 * free PDF line, tied to the profile that owns it. The copy constructor derives a follow-on file
 * with the next '~N' numbered name. The full path and the deletion both go through the owning
 * profile's reports folder.
 */
using System;
using System.IO;

namespace DataNetR3
{
    [Serializable()]
    public class ReportFileInformation
    {

        public ReportFileInformation(string FileName, ReportProfileInformation Parent, DateTime GenerationTime)
        {
            this.Parent = Parent;
            this.FileName = FileName;
            this.GenerationTime = GenerationTime;
        }

        /// <summary>
        /// Builds the next file in a sequence from an existing one. The parent, time and
        /// approval/review values carry over, the PDF line moves on by 15, and the name gets a '~N'
        /// suffix one higher. ShouldBeDeletedonFirstChance is not copied. Any exception is logged,
        /// and the remaining fields keep their initial values.
        /// </summary>
        public ReportFileInformation(ReportFileInformation ReportFileInfo)
        {
            try
            {
                int FileNumber = 1;
                Parent = ReportFileInfo.Parent;
                GenerationTime = ReportFileInfo.GenerationTime;
                Approved = ReportFileInfo.Approved;
                Reviewed = ReportFileInfo.Reviewed;
                NextFreePDFLine = ReportFileInfo.NextFreePDFLine + 15;
                if (ReportFileInfo.FileName != null)
                {
                    string CurrentFileName = Path.GetFileNameWithoutExtension(ReportFileInfo.FileName);
                    // Only a '~' after the first character counts as a sequence marker:
                    // "Report.pdf" becomes "Report~1.pdf" and "Report~1.pdf" becomes
                    // "Report~2.pdf". Non-numeric text after the '~' makes int.Parse throw into
                    // the catch.
                    int Index = CurrentFileName.IndexOf('~');
                    if (Index > 0)
                    {
                        FileNumber = int.Parse(CurrentFileName.Substring(Index + 1)) + 1;
                        CurrentFileName = CurrentFileName.Substring(0, Index);
                    }
                    FileName = CurrentFileName + "~" + FileNumber.ToString() + ".pdf";
                }
            }
            catch (Exception E)
            {
                IxtaVex.Devices.GenericDevice.WriteToLog("ERROR ReportFileInformation ReportFileInformation - " + E.Message);
            }
        }

        public string GetFullFileName()
        {
            return Parent.GetReportsFolder() + "\\" + FileName;
        }

        public bool DeleteFile()
        {
            try
            {
                FileInfo FileInf = new FileInfo(GetFullFileName());
                // The flag is set before the delete is tried, so it stays true even when Delete
                // throws and false is returned.
                this.ShouldBeDeletedonFirstChance = true;
                FileInf.Delete();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Name of the report file
        /// </summary>
        public string FileName = "";

        public DateTime GenerationTime = new DateTime();

        public bool ShouldBeDeletedonFirstChance = false;

        public short Approved = 0;

        public short Reviewed = 0;

        public int NextFreePDFLine = 0;

        ReportProfileInformation Parent;
    }
}
