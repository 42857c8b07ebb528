/*
 * Holds a report profile's settings: Celsius units, a manual report type, an open date range and
 * all loggers by default, plus the units and contacts the report covers.
 */
using System;
using System.Collections.Generic;
using IxtaVex.Devices;

namespace IxtaVex.Report
{
    public class BaseReportProfileInformation
    {
        public bool Celsius = true;
        public bool EmailGenerated = true;
        protected ReportTypeEnum ReportType = ReportTypeEnum.Manual;
        public String GeneratedBy;
        public String Comment;
        public bool EmailReviewed = false;
        public bool EmailApproved = false;
        public bool DisplayAlarmLevelsOnReport = false;
        public bool DisplayMKT = false;
        public bool ManualOrder = false;


        /// <summary>
        /// MinValue and MaxValue leave the manual range unbounded until a caller narrows it.
        /// </summary>
        public DateTime ManualFromDateTime = DateTime.MinValue;
        public DateTime ManualToDateTime = DateTime.MaxValue;


        public bool AllLoggers = true;
        public List<ReportUnitStruct> AllUnitsList = new List<ReportUnitStruct>();
        public List<BaseContactInformation> ContactList = new List<BaseContactInformation>();

        /// <summary>
        /// Seeds the unit list with the given device's serial number, marked as selected; passing a
        /// null device throws here.
        /// </summary>
        public BaseReportProfileInformation(GenericDevice DeviceInfo)
            : base()
        {
            AllUnitsList.Add(new ReportUnitStruct(DeviceInfo.SerialNumber, true));
        }
    }

    //This handles the serial number of the device.
    [Serializable]
    public class ReportUnitStruct
    {
        /// <summary>
        /// Pairs a serial number with a flag recording whether that unit is selected.
        /// </summary>
        public uint SerialNumber;
        public bool Selected;
        public ReportUnitStruct(uint SerialNumber, bool Selected)
        {
            this.SerialNumber = SerialNumber;
            this.Selected = Selected;
        }
    }

}
