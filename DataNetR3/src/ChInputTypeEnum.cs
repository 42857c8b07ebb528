namespace DataNetR3
{
    /// <summary>
    /// SensorInput numbers of the channels the offline view computes itself (100 and up are
    /// functions); a histogram channel is created as new SensorInformation(102).
    /// </summary>
    public enum ChInputTypeEnum : short
    {
        HISTOGRAM = 102
    }
}
