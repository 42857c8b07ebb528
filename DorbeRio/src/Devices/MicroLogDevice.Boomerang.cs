using System.ComponentModel;
using IxtaVex;
using IxtaVex.Report;

namespace DorbeRio.Devices
{
    public partial class MicroLogDevice
    {
        /// <summary>
        /// Runs once the boomerang worker has seen the download finish: after a download that
        /// brought data (SendBoomerang) the boomerang read from the logger is mailed as a report to
        /// its contacts, once per connection.
        /// </summary>
        void StartPDFEMailAutoGenerationWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            StartPDFEMailAutoGenerationWorker = null;
            if (e.Cancelled || e.Error != null || !SendBoomerang || PDFGeneratedOnConnection)
                return;

            BaseReportProfileInformation report = new BaseReportProfileInformation(this);
            report.Celsius = OpCodes.GetBoomerang.ShowTemperatureInCelsius;
            report.GeneratedBy = OpCodes.GetBoomerang.Author;
            report.Comment = OpCodes.GetBoomerang.Comment;
            report.DisplayAlarmLevelsOnReport = OpCodes.GetBoomerang.DisplayAlarmLevels;
            foreach (ContactInformation contact in OpCodes.GetBoomerang.GetEmailContacts())
                report.ContactList.Add(contact);

            string result;
            bool sent = SendReportByEMail(report, out result);
            Log("Boomerang report " + (sent ? "sent" : "not sent") + ": " + result);
            PDFGeneratedOnConnection = sent;
        }
    }
}
