namespace DataNetR3
{
    /// <summary>
    /// Image indexes of the sensor nodes in the offline view's data tree, in the order of
    /// TreeViewImageList: each "not displayed" icon is followed by its "displayed" (selected) one.
    /// Voltage uses the temperature-sensor pair, Histogram the humidity pair, Current420 the
    /// external-sensor pair and Function the function pair.
    /// </summary>
    public enum TreeViewImageIndexEnum
    {
        IvVoltage = 2,
        IvSelectedVoltage = 3,
        IvHistogram = 4,
        IvSelectedHistogram = 5,
        IvCurrent420 = 6,
        IvSelectedCurrent420 = 7,
        IvFunction = 8,
        IvSelectedFunction = 9
    }
}
