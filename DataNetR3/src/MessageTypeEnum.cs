namespace DataNetR3
{
    /// <summary>
    /// Types of the SMS messages the GSM manager sends. Alarm messages carry the sensor index
    /// times 16 plus the alarm kind (3 to 7), connectivity 1 and battery 2; a test message is 8,
    /// the type SMSMessageInformation never resends. SameGroupOfMessages masks the sensor index,
    /// so messages about one sensor form a group.
    /// </summary>
    public enum MessageTypeEnum : byte
    {
        TestMessageRegular = 8,
        SameGroupOfMessages = 0xF0
    }
}
