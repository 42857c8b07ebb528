using System;
using IxtaVex.Devices;
using IxtaVex.Communication;
using DorbeRio.Devices;
using System.Collections.Generic;
using AuxiliaryLibrary;
using System.Management;
using System.ComponentModel;

namespace DorbeRio.Communication
{
    /// <summary>
    /// In charge of all usb connections regarding serial communication
    /// </summary>
    public class UsbComManager:ISynchronizeInvoke
    {
        /// <summary>
        /// Both delegates are called without a null check, so they must be assigned before Connect
        /// or Remove runs; otherwise the NullReferenceException is caught and logged inside those
        /// methods.
        /// </summary>
        public AddDeviceToListDelegate AddDevice;
        public RemoveDeviceFromListDelegate RemoveDevice;
        public DoneScanDevicesDelegate FinishedScanningForDevices { get; set; }

        /// <summary>
        /// Ports opened by Connect, keyed by name; an entry can stay here after ClosePorts until
        /// SortOutSerialPorts or Remove drops it.
        /// </summary>
        private SerialPortList SerialPorts = new SerialPortList();
        /// <summary>
        /// Names still waiting to be tried in the current scan; entries are removed one by one as
        /// they are attempted.
        /// </summary>
        private List<COMPortInfo> ComPortsToScan = new List<COMPortInfo>();

        public UsbComManager()
        {

        }

        /// <summary>
        /// Gets invoked when datanet driver finished 
        /// </summary>
        public void FinishedScanningForDataNet()
        { 
            MicroLiteIDevice.WriteToLog("DataNet module invoked MicroLite I search...");
            TryConnect();
        }

        public void TryConnect()
        {
            bool HasToCallScanning = false;
            UpdateComPortSearchList();

            //Go through all com avalilable com PortNames
            COMPortInfo[] ComPortsInfo = new COMPortInfo[ComPortsToScan.Count];
            // The loop runs over a copy because UpdateComPortSearchList(name) removes entries from
            // ComPortsToScan, and changing a List during foreach would throw.
            ComPortsToScan.CopyTo(ComPortsInfo);
            foreach(COMPortInfo ComPortInfo in ComPortsInfo)
            {
                // A name is dropped from the pending list before its Connect runs, so with the
                // last port the completion callback fires before that port's connection is
                // attempted.
                UpdateComPortSearchList(ComPortInfo.Name);
                HasToCallScanning |= Connect(ComPortInfo.Name);
            }
        }

        public void GetDeviceDescription(string PortName)
        { 
            ManagementClass managementClass = new ManagementClass("Win32_USBHub");
            ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();
            foreach (ManagementObject managementObject in managementObjectCollection)
            {
                
            } 
        }

        /// <summary>
        /// Perform the connection regarding a certain usb port
        /// </summary>
        /// <param name="PortName">Usb port name represented by a string</param>
        /// <returns>True if I has been connected to the device</returns>
        public bool Connect(string PortName)
        {
            try
            {
                if (!Settings.SettingsFile.BaseSettings.MicroLiteIEnabled) return false;
                // Drops a registered entry whose handle is no longer open, so a port closed by
                // ClosePorts can pass the duplicate check below and be opened again.
                SortOutSerialPorts(PortName);

                // Throwing here sends the duplicate through the catch block, which logs it and
                // returns false.
                if (SerialPorts.Contains(PortName))
                    throw new Exception("Port " + PortName + " already registered");

                Win32FileComPort SerialPort = new Win32FileComPort();
                
                SerialPort.BaudRate = 38400;
                SerialPort.PortName = PortName;

                if (!SerialPort.Open(PortName))
                    throw new Exception("Error opening port " + PortName + ": " + SerialPort.Fault);
                    
                if (!SerialPort.IsOpen())
                    throw new Exception("Port " + PortName + " already open");

                // The port is registered only after Open and IsOpen both succeed, so a failed open
                // leaves no entry behind.
                SerialPorts.Add(SerialPort);

                AddDevice(PortName, MicroLiteIDevice.DeviceID.VendorId, MicroLiteIDevice.DeviceID.ProductId);
                return true;
            }
            catch (Exception e)
            {
                MicroLiteIDevice.WriteToLog("ERROR Connect - " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Removes the ports that are not connected anymore
        /// </summary>
        /// <param name="PortName"></param>
        public void SortOutSerialPorts(string PortName)
        {
            try
            {
                // The inner call is this class's Remove, so a stale port is also closed and
                // RemoveDevice is raised for it.
                if (SerialPorts.Contains(PortName))
                    if (!SerialPorts[PortName].IsOpen())
                        Remove(PortName);
            }
            catch (Exception e)
            {
                MicroXDevice.WriteToLog("ERROR SortOutSerialPorts - " + e.Message);
            }
        }

        /// <summary>
        /// Remove a serial port
        /// </summary>
        /// <param name="PortName"></param>
        /// <returns></returns>
        public bool Remove(string PortName)
        {
			try
			{
                if (SerialPorts.Contains(PortName))
				{
					SerialPorts[PortName].Close();
                    SerialPorts.Remove(PortName);
				}

                // Raised even when the name was never registered, so listeners may get removals
                // for unknown ports; the method returns true unless something throws.
                RemoveDevice(PortName);
				return true;
			}
			catch (Exception e)
			{
                MicroLiteIDevice.WriteToLog("Error in UsbComManager Remove: " + e.Message);
                return false;
			}
        }

        /// <summary>
        /// Return the object asociated with a connection represented by a certain key 
        /// </summary>
        /// <param name="UID">Connection string</param>
        public Win32FileComPort AttachDeviceReference(string UID)
        {
			try
			{
                // The indexer returns null for an unknown name; the catch turns any other
                // exception into null as well.
                return SerialPorts[UID];
			}
			catch (Exception)
			{
                return null;
			}
        }

        /// <summary>
        /// Clears all open channels
        /// </summary>
        public void ClosePorts()
        {
			// Ports are closed but left in SerialPorts; Connect later detects them through
			// SortOutSerialPorts and removes them.
			foreach (Win32FileComPort ComPort in SerialPorts)
			{
				if (ComPort.IsOpen())
				{
					ComPort.Close();
				}
			}
        }

        #region ISynchronizeInvoke Members

        /// <summary>
        /// The ISynchronizeInvoke members throw NotSupportedException instead of marshalling calls.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            throw new NotSupportedException("BeginInvoke is not implemented");
        }

        public object EndInvoke(IAsyncResult result)
        {
            throw new NotSupportedException("EndInvoke is not implemented");
        }

        public object Invoke(Delegate method, object[] args)
        {
            throw new NotSupportedException("Invoke is not implemented");
        }

        public bool InvokeRequired
        {
            get { throw new NotSupportedException("InvokeRequired is not implemented"); }
        }

        #endregion

        /// <summary>
        /// Closing all ports first means each matching port goes through remove-then-reconnect in
        /// TryConnect.
        /// </summary>
        public void ScanForDevices(DoneScanDevicesDelegate FinishedScanningForDevices)
        {
            this.FinishedScanningForDevices = FinishedScanningForDevices;
            ClosePorts();
            TryConnect();
        }
        
        private void UpdateComPortSearchList()
        {
            // For connecting and realizing which are the ports avaliable.
            string DefaultBackupComPort = "COM" + Settings.SettingsFile.BaseSettings.GSMInfo.PortNumber;
            // IDs are passed as uppercase hex without leading zeros; for example, 4660 becomes
            // "1234".
            ComPortsToScan = Win32FileComPort.GetAvaliableComPorts(MicroLiteIDevice.DeviceID.VendorId.ToString("X"), MicroLiteIDevice.DeviceID.ProductId.ToString("X"));
            UpdateComPortSearchList(null);       
        }

        private void UpdateComPortSearchList(string PortName)
        {
            if (PortName != null)
            {
                for (int i = 0; i < ComPortsToScan.Count; i++)
                {
                    if (ComPortsToScan[i].Name == PortName)
                    {
                        ComPortsToScan.RemoveAt(i);
                        break;
                    }
                }
            }

            // This check also runs right after the list is rebuilt, so when no matching port
            // exists the callback fires before any Connect.
            if (ComPortsToScan.Count == 0)
            {
                if (FinishedScanningForDevices != null)
                {
                    FinishedScanningForDevices(Settings.SettingsFile.DorbeRioSettings.MicroLiteSoftwareInfo);                    
                    // Clearing the callback keeps it from firing again until ScanForDevices
                    // supplies a new one.
                    FinishedScanningForDevices = null;                            
                }
            }
        }

    }

}
