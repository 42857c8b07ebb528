using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using IxtaVex;
using IxtaVex.Devices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace IxtaVex
{
    /// <summary>
    /// Class that contains information about a contact:
    /// phone number, e-mail, working hours and vacation dates.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class ContactInformation : BaseContactInformation
    {
        #region Public Properties


        #region Private fields
        private String _PhoneNumber;
        private String _Title;
        private String _Email;
        private DateTime _StartWorkingTime;
        private DateTime _StopWorkingTime;
        private DateTime _VacationFromDate;
        private DateTime _VacationToDate;
        private Byte _NumberOfResend; 
        #endregion

        public bool ValidEmail
        {
            get
            {
                // Only checks that '@' and '.' both appear somewhere, in any order; null or empty
                // gives false. For example "a.b@c" passes.
                return !String.IsNullOrEmpty(Email) && Email.Contains('@') && Email.Contains('.');
            }
        }
        public string PhoneNumber
        {
            get { return _PhoneNumber; }
            set { _PhoneNumber = value; }
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public DateTime StartWorkingTime
        {
            get { return _StartWorkingTime; }
            set { _StartWorkingTime = value; }
        }

        public DateTime StopWorkingTime
        {
            get { return _StopWorkingTime; }
            set { _StopWorkingTime = value; }
        }

        public DateTime VacationFromDate
        {
            get { return _VacationFromDate; }
            set { _VacationFromDate = value; }
        }

        public DateTime VacationToDate
        {
            get { return _VacationToDate; }
            set { _VacationToDate = value; }
        }

        public Byte NumberOfResend
        {
            get { return _NumberOfResend; }
            set { _NumberOfResend = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Start and stop are both midnight today. CheckWorkingTime treats equal times as working
        /// all day. Both vacation dates at MinValue put only that single date in the vacation
        /// range, so today is never a vacation day.
        /// </summary>
        public ContactInformation()
        {
            //default times
            StartWorkingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            StopWorkingTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            VacationFromDate = VacationToDate = DateTime.MinValue;
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// checks that today is outside the contact's vacation dates
        /// </summary>
        /// <returns>
        /// true if the contact is not on vacation today
        /// </returns>
        private bool CheckVacationDates()
        {
            // Both end dates are inclusive and only dates are compared, not times. If
            // VacationFromDate is later than VacationToDate, no day is in range.
            return !(DateTime.Now.Date >= VacationFromDate.Date && DateTime.Now.Date <= VacationToDate.Date);
        }

        /// <summary>
        /// checks if the current time is within the contact's working hours
        /// </summary>
        /// <returns>
        /// true if the contact is currently working
        /// </returns>
        private bool CheckWorkingTime()
        {
            // Equal start and stop times mean no working-hours limit, whatever the time now.
            if (StartWorkingTime.TimeOfDay == StopWorkingTime.TimeOfDay)
                return true;
            else if (StopWorkingTime.TimeOfDay < StartWorkingTime.TimeOfDay) //working hours cross midnight
            {
                // Example shift 22:00-06:00: at 23:00 this returns true and at 12:00 the next test
                // returns false. At 03:00 neither test holds, so execution falls through to the
                // final true.
                if (DateTime.Now.TimeOfDay > StartWorkingTime.TimeOfDay)
                    return true;
                else if(StopWorkingTime.TimeOfDay < DateTime.Now.TimeOfDay && DateTime.Now.TimeOfDay < StartWorkingTime.TimeOfDay)
                    return false;
            }
            else if (StartWorkingTime.TimeOfDay > DateTime.Now.TimeOfDay || StopWorkingTime.TimeOfDay < DateTime.Now.TimeOfDay)
                return false;

            return true;
        }

        /// <summary>
        /// combines the vacation and working hours checks
        /// </summary>
        /// <returns>
        /// true if the contact is not on vacation and currently working
        /// </returns>
        public bool ConatctIsWorking()
        {
            // Vacation is tested first. Both checks read DateTime.Now separately.
            return CheckVacationDates() && CheckWorkingTime();
        }

        /// <summary>
        /// compares phone numbers, allowing for an international '+' prefix
        /// </summary>
        /// <param name="PhoneNum">
        /// The phone number to compare
        /// </param>
        /// <returns>
        /// true if the phone numbers match
        /// </returns>
        public bool SamePhoneNumber(string PhoneNum)
        {
            // Both numbers must be non-null. Numbers shorter than 7 characters never match, even
            // when they are equal.
            if (PhoneNumber.Length < 7 || PhoneNum.Length < 7)
                return false;

            // When both numbers use the same prefix style, they must match exactly.
            if ((PhoneNumber[0] == '+' && PhoneNum[0] == '+') || (PhoneNumber[0] == '0' && PhoneNum[0] == '0'))
                return PhoneNumber == PhoneNum;

            // Drops the first character of the other number (its leading digit) and matches the
            // rest as a suffix. For example "+4412345678" and "012345678": "12345678" is a suffix,
            // so the result is true.
            if (PhoneNumber[0] == '+')
                return PhoneNumber.EndsWith(PhoneNum.Substring(1, PhoneNum.Length - 1));
            
            if (PhoneNum[0] == '+')
                return PhoneNum.EndsWith(PhoneNumber.Substring(1, PhoneNumber.Length - 1));

            return PhoneNumber == PhoneNum;
        }
        /// <summary>
        /// Check if email is in a contacts list 
        /// </summary>
        /// <param name="contactInfo">
        /// mail contact
        /// </param>
        /// <param name="contactInfos">
        /// mail contact List
        /// </param>
        /// <returns>
        /// true if a contact in the list has the same email
        /// </returns>
        public static bool ContainsEmail(ContactInformation contactInfo, ContactInformation[] contactInfos)
        {
            // Exact, case-sensitive comparison. Two null e-mails count as equal.
            return contactInfos.Where(contact => contact.Email == contactInfo.Email).Count() > 0;
        }

        public static bool CompareEmailList(ContactInformation[] list1, ContactInformation[] list2)
        {
            if (list1.Count() == list2.Count())
            {
                // Equal counts plus every list1 e-mail found in list2. Duplicates are not paired
                // off: {a, a} against {a, b} gives true.
                return list1.Where(contact => ContainsEmail(contact, list2)).Count() == list1.Count();
            }
            return false;
        }
        #endregion
        
        /// <summary>
        /// serialization constructor, restores the contact from serialized data
        /// </summary>
        /// <param name="info">
        /// serialization data
        /// </param>
        /// <param name="ctxt">
        /// streaming context
        /// </param>
        public ContactInformation(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {
            // The keys must match those written in GetObjectData. The first missing key stops the
            // remaining reads; earlier fields keep their values and later ones stay at type
            // defaults. The error is only logged.
            try
            {
                PhoneNumber = (String)info.GetValue("PhoneNumber", typeof(String));
                Title = (String)info.GetValue("Title", typeof(String));
                Email = (String)info.GetValue("Email", typeof(String));
                StartWorkingTime = (DateTime)info.GetValue("StartWorkingTime", typeof(DateTime));
                StopWorkingTime = (DateTime)info.GetValue("StopWorkingTime", typeof(DateTime));
                VacationFromDate = (DateTime)info.GetValue("VacationFromDate", typeof(DateTime));
                VacationToDate = (DateTime)info.GetValue("VacationToDate", typeof(DateTime));
                NumberOfResend = (Byte)info.GetValue("NumberOfResend", typeof(Byte));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR ContactInformation ContactInformation - " + ex.Message);
            }
        }

        [OnDeserialized]
        public void OnDeserialization(StreamingContext ctxt)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                // Base data is written first, matching the base serialization constructor that
                // runs before this one.
                base.GetObjectData(info, ctxt);
                info.AddValue("PhoneNumber", PhoneNumber, typeof(String));
                info.AddValue("Title", Title, typeof(String));
                info.AddValue("Email", Email, typeof(String));
                info.AddValue("StartWorkingTime", StartWorkingTime, typeof(DateTime));
                info.AddValue("StopWorkingTime", StopWorkingTime, typeof(DateTime));
                info.AddValue("VacationFromDate", VacationFromDate, typeof(DateTime));
                info.AddValue("VacationToDate", VacationToDate, typeof(DateTime));
                info.AddValue("NumberOfResend", NumberOfResend, typeof(Byte));
            }
            catch (Exception ex)
            {
                GenericDevice.WriteToLog("ERROR ContactInformation GetObjectData - " + ex.Message);
            }
        }
    }
}
