namespace CFR
{
    /// <summary>
    /// Data structure that contains the description of an alarm
    /// </summary>
    public class AlarmEventInformation
    {
        /// <summary>
        /// Stores the arguments as given, with no checks, so a null Description is kept as null.
        /// </summary>
        public AlarmEventInformation(int ID, uint SerialNumber, string Description)
        {
            this.ID = ID;
            // SerialNumber is unsigned, so it can never be negative.
            this.SerialNumber = SerialNumber;
            this.Description = Description;
        }

        /// <summary>
        /// Unique identifier of the alarm
        /// </summary>
        public int ID;

        /// <summary>
        /// Progressive serial number of the alaram for this ID
        /// </summary>
        public uint SerialNumber;
        
        /// <summary>
        /// Description of  the alarm
        /// </summary>
        public string Description;
    }
}
