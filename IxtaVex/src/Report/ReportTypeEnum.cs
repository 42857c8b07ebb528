using System;

namespace IxtaVex.Report
{
    /// <summary>
    /// When or why a report is made.
    /// </summary>
    public enum ReportTypeEnum
    {
        Manual,
        Daily,
        Weekly,
        Monthly,
        ExportFile,
        RecentDataReport,
        BoomerangPrintAndEmailReport
    }
}
