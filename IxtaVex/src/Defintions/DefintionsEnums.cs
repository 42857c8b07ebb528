using System;

namespace IxtaVex.Defintions
{
    /// <summary>
    /// Origin of a time stamp in a sensor's time stamp list.
    /// </summary>
    public enum TimeStampTypeEnum
    {
        MTStandard,
        Computed,
        UserAdded,
        CONNECTED,
        DISCONNECTED
    }

    /// <summary>
    /// Time stamp kinds a PicoLite 2 reports.
    /// </summary>
    public enum PicoLite2TimeStampTypeEnum
    {
        ReadingTime,
        SignalTime,
        PseudoTime,
        CONNECTED,
        EndOfPause
    }

    /// <summary>
    /// Logger memory sizes; the value of a size is its number of samples.
    /// </summary>
    public enum MemorySizeEnum
    {
        NoMemory = 0,
        NormalMemory = 1,
        WithBoomerang = 2,
        Logger_Prototype = 3,
        K8 = 8000, _8K = K8, _8kB = K8, Memory8000 = K8,
        K32 = 32000, _32K = K32, Memory32000 = K32,
        Memory52000 = 52000
    }
}
