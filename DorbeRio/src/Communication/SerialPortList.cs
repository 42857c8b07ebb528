/*
 * Keeps open serial ports in a list and lets callers look up, test for and remove an entry by its
 * port name. Names are compared exactly with ==, so "COM3" and "com3" are different keys.
 */
using System.Collections.Generic;
using IxtaVex.Communication;

namespace DorbeRio.Communication
{
    class SerialPortList:List<Win32FileComPort> 
    {
        public SerialPortList():base()
        { }

        /// <summary>
        /// Returns the first port whose PortName equals the key, or null when none matches, because
        /// Find yields the default value on no match.
        /// </summary>
        public new Win32FileComPort this[string COMPort]
        {
            get
            {                
                return Find(
                    delegate (Win32FileComPort SerialConnection)
                    { return SerialConnection.PortName == COMPort; }
                );
            }
        }

        public new bool Contains(string COMPort)
        {
            Win32FileComPort aux = Find
            (
                delegate(Win32FileComPort SerialConnection)
                { return SerialConnection.PortName == COMPort; }
            );

            return !(aux == null);
        }

        public new bool Remove(string COMPort)
        {            
            Win32FileComPort aux = Find
            (
                delegate(Win32FileComPort SerialConnection)
                { return SerialConnection.PortName == COMPort; }
            );

            if (aux != null)
            {
                // The argument is a port object, so this calls the base List Remove overload
                // rather than this string version, and it does not recurse.
                Remove(aux);
                return true;
            }
            else
                return false;
            
        }
    }
}
