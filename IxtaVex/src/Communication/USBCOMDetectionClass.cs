/*
 * Attaches to an existing window handle and watches its messages for device-change notifications.
 * When a port-type device arrives or its removal completes, it reads the port name stored after
 * the broadcast header and logs it. It then raises the detected or disconnected event with that
 * name. Every message, handled or not, is then passed to the base window procedure.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IxtaVex.Settings;

namespace IxtaVex.Communication
{
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class USBCOMDetectionClass : NativeWindow
    {
        #region Generic Event Delegate
public event USBCOMPortDetectionEventHandler USBCOMPortWasDetectedEvent;
  public event USBCOMPortDetectionEventHandler USBCOMPortWasDisonnectedEvent;
	#endregion

        #region Helper Methods
 
        /// <summary>
        /// Handles the calls from the sink and distriubutes via Event
        /// </summary>
        /// <param name="aMessage">Message from the sink(JACKET)</param>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
		protected override void WndProc( ref Message aMessage ) 
		{
			const int wmDeviceChange = 0x0219;


            if( aMessage.Msg == wmDeviceChange ) //// Only interested on the DEV change event
			{
				Structures.BroadcastHeader wStruc;
				// WParam carries the kind of change. The LParam structure is read only for arrival
				// and completed removal.
				Structures.DeviceEvent wChangeType = (Structures.DeviceEvent)aMessage.WParam.ToInt32();

				// if a change has been made, work out which port it relates to...
				if( wChangeType == Structures.DeviceEvent.Arrival || wChangeType == Structures.DeviceEvent.RemoveComplete) //// Attachment detection
				{
					wStruc = (Structures.BroadcastHeader)Marshal.PtrToStructure( aMessage.LParam, typeof( Structures.BroadcastHeader ) );

				  if( wStruc.Type == Structures.DeviceType.Port )
					  {
						// The port name begins right after the fixed part of the port broadcast
						// structure, so its address is LParam plus that structure's size. It is
						// read as a null-terminated Unicode string.
						string wDriverID = Marshal.PtrToStringUni( 
                            (System.IntPtr)( aMessage.LParam.ToInt64() + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Structures.DEV_BROADCAST_PORT_Fixed))
							));

						if( wChangeType == Structures.DeviceEvent.Arrival )
						{
							SettingsFile.WriteToDisconnectionsLog("+++ USBCOMPortWasDetectedEvent " + wDriverID);

							// The log entry is written even when no handler is subscribed.
							if( USBCOMPortWasDetectedEvent != null )
								USBCOMPortWasDetectedEvent(wDriverID);
						}
						else
						{

                            SettingsFile.WriteToDisconnectionsLog("--- USBCOMPortWasDisonnectedEvent "+wDriverID);

                            
                            if (USBCOMPortWasDisonnectedEvent != null) 
								USBCOMPortWasDisonnectedEvent (wDriverID);

						}
					}
				}
			}

			// Passes every message on so the window keeps its default handling.
			base.WndProc( ref aMessage );
		}
		
	




			#endregion

        #region Constructors / Deconstructors
        public USBCOMDetectionClass(IntPtr NewHandle)
        {
            SettingsFile.WriteToDisconnectionsLog("Init");
            // Hooks this object into the given window's messages, so WndProc sees every message
            // sent to that window.
            AssignHandle(NewHandle);
        }
        #endregion
	}
}
