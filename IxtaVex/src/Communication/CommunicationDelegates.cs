/*
 * Callback signatures for TCP-to-COM sessions, status text keyed by serial number, USB port
 * detection and port traffic.
 */
using System;

namespace IxtaVex.Communication
{
    public delegate void VirtualPortConnectionDelegate(TCPToComDevice TCPIPDevice);
    public delegate void SessionEndedDelegate(TCPToComDevice TCPIPDevice);
    public delegate void OnStatusChangedDelegate(string SerialNumber, string Status);
    public delegate void USBCOMPortDetectionEventHandler(string PortName);
    public delegate void PortReadWriteDelegate(byte[] Data);
}
