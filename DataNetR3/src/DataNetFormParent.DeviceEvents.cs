/*
 * Handles the main form's device and network events: sensor and device alarm changes, a rescan of
 * newly downloaded samples for alarm transitions, and UI refreshes when devices connect,
 * disconnect, go offline, report data or are found. Handlers that touch controls from a worker
 * thread call themselves again on the UI thread through Invoke, which blocks the raising thread
 * until the UI work finishes. Most handlers catch every exception, write it to the log and show it
 * in a message box, so an event source never sees the failure. Alarm records go into the device's
 * DeviceAlarmInfo, which the alarm handlers load from the alarm database on first use.
 * CheckDownloadedDataForAlarmEvent runs only while DownloadStartTime is set and resets it to
 * DateTime.MinValue when it finishes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using IxtaVex;
using DataNetAPI;
using IxtaVex.Devices;
using IxtaVex.Sensors;
using IxtaVex.Settings;

namespace DataNetR3
{
    public partial class DataNetFormParent : System.Windows.Forms.Form, System.IDisposable
        {
        #region AlarmEventHandlers

		#region SensorAlarmStatusChangedEvent
		/// <summary>
		/// Stores a sensor's new alarm status, records an alarm entry when a measured value comes
		/// with it, refreshes the device icon and hands everything to PublishAlarm.
		/// </summary>
		private void SensorAlarmStatusChangedEvent(GenericLogger DeviceInfo,SensorIndexEnum SensorIndexE,DateTime AlarmTime,AlarmStatusEnum AlarmStatus, float AlarmValue)
		{
			try
			{
                if(DeviceInfo == null)
                    return;		

                // Loads the device's alarm history by address the first time it is needed, so
                // AddNewAlarm below always has a target.
                if(DeviceInfo.DeviceAlarmInfo == null) 
					DeviceInfo.DeviceAlarmInfo = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(DeviceInfo.Address);
				Int32 SensorIndex = (int)SensorIndexE;
                // The enum's numeric value is used as the list index; an index outside
                // SensorInfoList throws and ends in the catch block.
                SensorInformation SensorInfo = (SensorInformation)DeviceInfo.SensorInfoList[SensorIndex];
                SensorInfo.AlarmStatus = AlarmStatus;
                AlarmInformation TmpAlarmInformation = null;
                String SensorData;
				// float.MinValue means no value came with the change: then no alarm entry is
				// added, PublishAlarm receives a null AlarmInformation and SensorData is an empty
				// string.
				if(AlarmValue != float.MinValue) 
				{
                    SensorData = SensorInfo.GetSampleString(AlarmValue, SettingsFile.BaseSettings.CelsiusMode);
					// The assignment inside the call keeps the new entry in TmpAlarmInformation so
					// PublishAlarm gets the same object that was stored.
					DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(AlarmTime,SensorIndexE,SensorInfo.AlarmStatus,AlarmValue));
				}
				else
				{
					SensorData = "";
				}
				// Runs after SensorInfo.AlarmStatus is set so the icon reflects the new status.
				DeviceInfo.UpdateIconState();
                PublishAlarm(DeviceInfo,TmpAlarmInformation, SensorInfo, SensorIndex,AlarmTime, SensorData);
			}
			catch (Exception Ex)
			{
					WriteToLog("ERROR SensorAlarmStatusChangedEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR SensorAlarmStatusChangedEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}

		}

		#endregion

		#region DeviceAlarmStatusChangeEvent
		/// <summary>
		/// Updates one logger's device-level alarm flag and recomputes the combined alarm status;
		/// DataNet devices are skipped here.
		/// </summary>
		private void DeviceAlarmStatusChangeEvent(GenericLogger LoggerInfo,bool AlarmStatus)
		{
			try
			{
				if((LoggerInfo == null) || LoggerInfo.IsDataNet)
					return;
				// The flag is stored before the check below, so UpdateAlarmStatus sees the new
				// value when it runs.
				LoggerInfo.AlarmStatus = AlarmStatus;
				// device is alarmON so we have to check only for another alarmON  
				if((LoggerInfo.AlarmStatus == true) && MinimumOneDeviceIsInAlarmOn)
					return;
				// update Alarm status (if one or more device is alarmON we want get one alarm on the netowrk status)
				UpdateAlarmStatus();							
			}
			catch (Exception Ex)
			{
					WriteToLog("ERROR DeviceAlarmStatusChangeEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR DeviceAlarmStatusChangeEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion

		#region DataNetNetworkAlarmStatusChangedEvent
		/// <summary>
		/// Same shortcut for the network's own alarm flag: a network alarm turning on changes
		/// nothing while some device is already in alarm, while turning off always recomputes. It
		/// has no try/catch, so an exception from UpdateAlarmStatus reaches the caller.
		/// </summary>
		private void DataNetNetworkAlarmStatusChangedEvent(bool NetworkAlarmStatus)
		{
				// network is alarmON so we have to check only for another alarmON  
				if((NetworkAlarmStatus == true) && MinimumOneDeviceIsInAlarmOn)
					return;
				// update Alarm status (if one or more device is alarmON we want get one alarm on the network status)
				UpdateAlarmStatus();
		}
		#endregion

		#region CheckDownloadedDataForAlarmEvent
		/// <summary>
		/// Replays a device's samples from shortly before the download started, works out the alarm
		/// state of each sample from the sensor limits and delays, and records and notifies only
		/// state changes at or after DownloadStartTime.
		/// </summary>
		private void CheckDownloadedDataForAlarmEvent(object sender,GenericLoggerEventArgs e)
		{
			try
			{
				
				GenericLogger DeviceInfo = e.DeviceInfo;
				
				// The sensor view is refreshed before the early return, so it updates even when no
				// download is pending.
				if(SensorViewChildForm != null)
					SensorViewChildForm.UpdateDeviceSensors(DeviceInfo,false);

				if(DeviceInfo.DeviceAlarmInfo == null) 
					DeviceInfo.DeviceAlarmInfo = AlarmDB.DataNetAlarmDB.GetDeviceAlarmInfo(DeviceInfo.Address);
				// DownloadStartTime of MinValue means nothing is waiting to be checked; the method
				// sets it back to MinValue at the end, so a repeated event for the same download
				// returns here.
				if(DeviceInfo.DownloadStartTime == DateTime.MinValue)
					return;

				// Looks back AlarmDelay times TimeBetweenSamples seconds so the delay timers can
				// build up from samples taken before the download. Example: AlarmDelay 3 and
				// TimeBetweenSamples 60 give 180 seconds, so a download starting at 10:00:00 is
				// scanned from 09:57:00.
				DateTime StartTime = DeviceInfo.DownloadStartTime - new TimeSpan(0,0,DeviceInfo.AlarmDelay * DeviceInfo.TimeBetweenSamples);
				// If the most recent setup happened after that look-back point, scanning starts at
				// the setup time instead, so samples from an earlier setup are never scanned.
				if(DeviceInfo.SetupInfoList != null && DeviceInfo.SetupInfoList.DeviceSetupInfoList != null && DeviceInfo.SetupInfoList.DeviceSetupInfoList.Count > 0 && ((BasicSetupInformation)DeviceInfo.SetupInfoList.DeviceSetupInfoList[DeviceInfo.SetupInfoList.DeviceSetupInfoList.Count - 1]).SetupTime > StartTime)
					StartTime = ((BasicSetupInformation)DeviceInfo.SetupInfoList.DeviceSetupInfoList[DeviceInfo.SetupInfoList.DeviceSetupInfoList.Count - 1]).SetupTime;

				// Finds the earliest first sample time over all sensors held in memory; MaxValue
				// stays if every sensor is empty.
				DateTime MinSeveralTimeBase = DateTime.MaxValue;
				SList<SensorInformation> GS = DeviceInfo.SensorInfoList;
				for(int i = 0; i < DeviceInfo.LSB_NumberOfSensors; i++)
				{
					if((GS[i].SampleTimeArray.Count > 0) && (GS[i].SampleTimeArray[0] < MinSeveralTimeBase))
						MinSeveralTimeBase = GS[i].SampleTimeArray[0];
				}
				// When memory does not reach back to StartTime, the data is saved to file and the
				// range StartTime to now is reloaded; GS then points to the reloaded sensors, or
				// stays on the in-memory list if loading returned null.
				if(MinSeveralTimeBase > StartTime)
				{
					DeviceInfo.SaveDataFile();
					GenericLogger TmpDeviceInfo = DeviceInfo.LoadDataFromTo(StartTime,DateTime.Now);
                    if (TmpDeviceInfo != null)
                        GS = TmpDeviceInfo.SensorInfoList;
                    else
                        WriteToLog("CheckDownloadedDataForAlarmEvent: LoadedDeviceInfo == null !!!");
				}
				
				// Unlike the look-back above, these delays are used directly as seconds.
				TimeSpan AlarmDelay = new TimeSpan(0,0,(int)DeviceInfo.AlarmDelay);
				TimeSpan PreAlarmDelay = new TimeSpan(0,0,(int)DeviceInfo.PreAlarmDelay);

				// Time at which each condition was first seen in the current run; MaxValue means
				// the condition is not running. These are declared once for the whole scan.
				DateTime MinHighAlarmTimeBase = DateTime.MaxValue; DateTime MinHighWarningTimeBase = DateTime.MaxValue; 
				DateTime MinLowAlarmTimeBase = DateTime.MaxValue; DateTime MinLowWarningTimeBase = DateTime.MaxValue;
				
				// Mark which state has already been reported, so each state is recorded once per
				// run instead of on every sample.
				bool HighAlarmStatusOn = false;
				bool HighWarningStatusOn = false;
				bool LowAlarmStatusOn = false;
				bool LowWarningStatusOn = false;

				if(GS == null)
					return;
				// Bounded by both the list size and the sensor count, so neither can index past
				// the other.
				for(int i = 0; i < System.Math.Min(GS.Count, DeviceInfo.LSB_NumberOfSensors); i++)
				{
					if(GS[i].SampleTimeArray.Count == 0)
						continue;
					// Reported-state flags start fresh for each sensor.
					LowWarningStatusOn = HighAlarmStatusOn = HighWarningStatusOn = LowAlarmStatusOn = false;

					bool SeverlaBaseSensors = false;
					// Starts at the first sample at or after StartTime; FindIndex returns -1 when
					// there is none, and the SampleIndex >= 0 test then skips the sensor.
					for(int SampleIndex = GS[i].SampleTimeArray.FindIndex(tmpSampleTime => tmpSampleTime >= StartTime); SeverlaBaseSensors == false && SampleIndex >= 0 && SampleIndex < GS[i].SampleTimeArray.Count; SampleIndex++)
					{
						DateTime CurrentDateTime = GS[i].SampleTimeArray[SampleIndex];
						// SampleValueArray is read at the same index, so it must run parallel to
						// SampleTimeArray.
						float CurrentSample = GS[i].SampleValueArray[SampleIndex];
						AlarmStatusEnum CurrentAlarmStatus = AlarmStatusEnum.NoAlarms;
						
						// High / Lowwarning
						if(GS[i].ActiveHighWarning)
						{

							// At or above the warning level the warning timer starts; if the alarm
							// level is also reached, alarm wins once held for AlarmDelay,
							// otherwise warning applies once PreAlarmDelay has passed since the
							// warning began. Example: PreAlarmDelay 60 s, AlarmDelay 300 s,
							// samples each minute above both levels from 10:00 give no status at
							// 10:00, warning from 10:01 and alarm from 10:05.
							if(CurrentSample >= GS[i].HighWarningValue)
							{
								if(MinHighWarningTimeBase == DateTime.MaxValue)
									MinHighWarningTimeBase = CurrentDateTime;
								if(GS[i].ActiveHighAlarm && CurrentSample >= GS[i].HighAlarmValue)
								{
									if(MinHighAlarmTimeBase == DateTime.MaxValue)
										MinHighAlarmTimeBase = CurrentDateTime;
									if((CurrentDateTime - MinHighAlarmTimeBase) >= AlarmDelay)
										CurrentAlarmStatus = AlarmStatusEnum.HighAlarmStatus;
									else if((CurrentDateTime - MinHighWarningTimeBase) >= PreAlarmDelay)
										CurrentAlarmStatus = AlarmStatusEnum.HighWarningStatus;
								}
								else if((CurrentDateTime - MinHighWarningTimeBase) >= PreAlarmDelay)
									CurrentAlarmStatus = AlarmStatusEnum.HighWarningStatus;
							}
						}
						else if(GS[i].ActiveHighAlarm && CurrentSample >= GS[i].HighAlarmValue)
						{
							// With no high warning configured, only the alarm timer and AlarmDelay
							// apply.
							if(MinHighAlarmTimeBase == DateTime.MaxValue) 
								MinHighAlarmTimeBase = CurrentDateTime;
							if((CurrentDateTime - MinHighAlarmTimeBase) >= AlarmDelay)
								CurrentAlarmStatus = AlarmStatusEnum.HighAlarmStatus;
						}
						// Low limits are checked after high ones, so if both sides produce a
						// status for one sample, the low status replaces the high one.
						if(GS[i].ActiveLowWarning)
						{
							if(CurrentSample <= GS[i].LowWarningValue)
							{
								if(MinLowWarningTimeBase == DateTime.MaxValue)
									MinLowWarningTimeBase = CurrentDateTime;
								if(GS[i].ActiveLowAlarm && CurrentSample <= GS[i].LowAlarmValue)
								{
									if(MinLowAlarmTimeBase == DateTime.MaxValue) 
										MinLowAlarmTimeBase = CurrentDateTime;
									if((CurrentDateTime - MinLowAlarmTimeBase) >= AlarmDelay)
										CurrentAlarmStatus = AlarmStatusEnum.LowAlarmStatus;
									else if((CurrentDateTime - MinLowWarningTimeBase) >= PreAlarmDelay)
										CurrentAlarmStatus = AlarmStatusEnum.LowWarningStatus;
								}
								else if((CurrentDateTime - MinLowWarningTimeBase) >= PreAlarmDelay)
									CurrentAlarmStatus = AlarmStatusEnum.LowWarningStatus;
							}
						}
						else if(GS[i].ActiveLowAlarm && CurrentSample <= GS[i].LowAlarmValue)
						{
							if(MinLowAlarmTimeBase == DateTime.MaxValue)
								MinLowAlarmTimeBase = CurrentDateTime;
							if((CurrentDateTime - MinLowAlarmTimeBase) >= AlarmDelay)
								CurrentAlarmStatus = AlarmStatusEnum.LowAlarmStatus;
						}

						// Acts on changes of state only; the flags stop the same state being
						// recorded twice in a row.
						switch(CurrentAlarmStatus)
						{
							// Returning to normal after any reported state records a NoAlarms
							// entry and clears all flags and timers, so the next excursion starts
							// its delays from zero.
							case AlarmStatusEnum.NoAlarms:
								// clear minimum alarms pointers and statuses
								if(HighAlarmStatusOn || HighWarningStatusOn || LowAlarmStatusOn || LowWarningStatusOn)
								{
									AlarmInformation TmpAlarmInformation;
									// Samples before the download started only drive timers and
									// flags; they create no entries and send no messages.
									if(CurrentDateTime >= DeviceInfo.DownloadStartTime)
									{
											// Email and SMS go out only when AddNewAlarm returns
											// true for the new entry.
											if(DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(CurrentDateTime,(SensorIndexEnum)((byte)i),AlarmStatusEnum.NoAlarms,CurrentSample)))
											{
												// The results of the email and SMS sends are kept on
												// the stored alarm entry.
												TmpAlarmInformation.EMailMessageInfo = SendAlarmEMail(DeviceInfo,i,AlarmStatusEnum.NoAlarms,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
												TmpAlarmInformation.SMSMessageInfo = SendAlarmSMS(DeviceInfo,i,AlarmStatusEnum.NoAlarms,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
											}
									}
									LowWarningStatusOn = HighAlarmStatusOn = HighWarningStatusOn = LowAlarmStatusOn = false;
									MinHighAlarmTimeBase = DateTime.MaxValue;
									MinHighWarningTimeBase = DateTime.MaxValue;
									MinLowAlarmTimeBase = DateTime.MaxValue;
									MinLowWarningTimeBase = DateTime.MaxValue;
								}
								break;
							// A high alarm is reported once per run; the other states are cleared
							// so that returning to one of them later is reported again.
							case AlarmStatusEnum.HighAlarmStatus:
								if(HighAlarmStatusOn == false)
								{
									HighAlarmStatusOn = true;
									AlarmInformation TmpAlarmInformation;
									if(CurrentDateTime >= DeviceInfo.DownloadStartTime)
									{
											if(DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(CurrentDateTime,(SensorIndexEnum)((byte)i),AlarmStatusEnum.HighAlarmStatus,CurrentSample)))
											{
												TmpAlarmInformation.EMailMessageInfo = SendAlarmEMail(DeviceInfo,i,AlarmStatusEnum.HighAlarmStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
												TmpAlarmInformation.SMSMessageInfo = SendAlarmSMS(DeviceInfo,i,AlarmStatusEnum.HighAlarmStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
											}
									}
								}
								if(HighWarningStatusOn || LowAlarmStatusOn || LowWarningStatusOn)
								{
									LowWarningStatusOn = LowAlarmStatusOn = HighWarningStatusOn = false;
									MinHighWarningTimeBase = DateTime.MaxValue;
									MinLowAlarmTimeBase = DateTime.MaxValue;
									MinLowWarningTimeBase = DateTime.MaxValue;
								}
								break;
							// A high warning does not clear HighAlarmStatusOn, so after a drop
							// from alarm to warning, a return to alarm is not reported until a
							// normal or low state has cleared the flag.
							case AlarmStatusEnum.HighWarningStatus:
								if(HighWarningStatusOn == false)
								{
									HighWarningStatusOn = true;
									AlarmInformation TmpAlarmInformation;
									if(CurrentDateTime >= DeviceInfo.DownloadStartTime)
									{
											if(DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(CurrentDateTime,(SensorIndexEnum)((byte)i),AlarmStatusEnum.HighWarningStatus,CurrentSample)))
											{
												TmpAlarmInformation.EMailMessageInfo = SendAlarmEMail(DeviceInfo,i,AlarmStatusEnum.HighWarningStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
												TmpAlarmInformation.SMSMessageInfo = SendAlarmSMS(DeviceInfo,i,AlarmStatusEnum.HighWarningStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
											}
									}
								}
								if(LowAlarmStatusOn || LowWarningStatusOn)
								{
									LowWarningStatusOn = LowAlarmStatusOn = false;
									MinLowAlarmTimeBase = DateTime.MaxValue;
									MinLowWarningTimeBase = DateTime.MaxValue;
								}
								break;
							// Mirrors the high alarm case for the low side, clearing the high
							// states and the low warning.
							case AlarmStatusEnum.LowAlarmStatus:
								if(LowAlarmStatusOn == false)
								{
									LowAlarmStatusOn = true;
									AlarmInformation TmpAlarmInformation;
									if(CurrentDateTime >= DeviceInfo.DownloadStartTime)
									{
											if(DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(CurrentDateTime,(SensorIndexEnum)((byte)i),AlarmStatusEnum.LowAlarmStatus,CurrentSample)))
											{
												TmpAlarmInformation.EMailMessageInfo = SendAlarmEMail(DeviceInfo,i,AlarmStatusEnum.LowAlarmStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
												TmpAlarmInformation.SMSMessageInfo = SendAlarmSMS(DeviceInfo,i,AlarmStatusEnum.LowAlarmStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
											}
									}
								}
								if(HighAlarmStatusOn || HighWarningStatusOn || LowWarningStatusOn)
								{
									LowWarningStatusOn = HighAlarmStatusOn = HighWarningStatusOn = false;
									MinHighAlarmTimeBase = DateTime.MaxValue;
									MinHighWarningTimeBase = DateTime.MaxValue;
									MinLowWarningTimeBase = DateTime.MaxValue;
								}
								break;
							// Mirrors the high warning case: the low alarm flag stays set, and
							// only the high-side states are cleared.
							case AlarmStatusEnum.LowWarningStatus:
								if(LowWarningStatusOn == false)
								{
									LowWarningStatusOn = true;
									AlarmInformation TmpAlarmInformation;
									if(CurrentDateTime >= DeviceInfo.DownloadStartTime)
									{
											if(DeviceInfo.DeviceAlarmInfo.AddNewAlarm(TmpAlarmInformation = new AlarmInformation(CurrentDateTime,(SensorIndexEnum)((byte)i),AlarmStatusEnum.LowWarningStatus,CurrentSample)))
											{
												TmpAlarmInformation.EMailMessageInfo = SendAlarmEMail(DeviceInfo,i,AlarmStatusEnum.LowWarningStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
												TmpAlarmInformation.SMSMessageInfo = SendAlarmSMS(DeviceInfo,i,AlarmStatusEnum.LowWarningStatus,CurrentDateTime,GS[i].GetSampleString(CurrentSample, SettingsFile.BaseSettings.CelsiusMode));
											}
									}
								}
								if(HighAlarmStatusOn || HighWarningStatusOn)
								{
									HighAlarmStatusOn = HighWarningStatusOn = false;
									MinHighAlarmTimeBase = DateTime.MaxValue;
									MinHighWarningTimeBase = DateTime.MaxValue;
								}
								break;
						}
					}//for SampleIndex
				}//for i

				// Marks this download as checked so later events return early until a new download
				// sets the start time.
				if(DeviceInfo.DownloadStartTime != DateTime.MinValue)
					DeviceInfo.DownloadStartTime = DateTime.MinValue;
			}
			catch (Exception Ex)
			{
					WriteToLog("ERROR CheckDownloadedDataForAlarmEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR CheckDownloadedDataForAlarmEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}

		}
		#endregion
		#endregion

		#region RemoveFromSensorViewEvent
		/// <summary>
		/// Removes every sensor of the given device from the sensor view, on the UI thread.
		/// </summary>
		private void RemoveFromSensorViewEvent(object sender,DataNetDeviceEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					DataNetDeviceEventCallback CBD = new DataNetDeviceEventCallback(RemoveFromSensorViewEvent);
					this.Invoke(CBD, new object[] { sender,e });
				}
				else
				{
                    if (e.DataNetDeviceInfo == null)
						return;
					if(SensorViewChildForm != null)
						SensorViewChildForm.RemoveAllSensorsFromSensorView(e.DataNetDeviceInfo);
				}

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR RemoveFromSensorViewEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR RemoveFromSensorViewEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion

		#region UpdateNetworkLockStatusEvent
		/// <summary>
		/// Sets the lock menu item's check mark from the network lock status, but only when the
		/// device under the map view's context menu is a receiver; MapViewChildForm is not checked
		/// for null and a null form ends in the catch block.
		/// </summary>
		private void UpdateNetworkLockStatusEvent(object sender,EventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					GeneralEventCallback CBD = new GeneralEventCallback(UpdateNetworkLockStatusEvent);
					this.Invoke(CBD, new object[] { sender,e });
				}
				else
				{
					if(MapViewChildForm.ContextMenuOnDeviceInfo is DataNetAPI.DataNetReceiverDevice)
					{
						DataNetAPI.DataNetReceiverDevice RDI = (DataNetAPI.DataNetReceiverDevice)MapViewChildForm.ContextMenuOnDeviceInfo;
						MapViewChildForm.LockNetworkCoordinatorToolStripMenuItem.Checked= RDI.DataNetNetworkInfo.NetworkLockStatus;
					}
				}

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR UpdateNetworkLockStatusEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR UpdateNetworkLockStatusEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion

		#region CoordinatorStrikeEvent
		/// <summary>
		/// Shows the MSG580 message only while the map view's show-strike-message item is checked;
		/// there is no Invoke, so it runs on whichever thread raised the event.
		/// </summary>
		private void CoordinatorStrikeEvent(object sender,EventArgs e)
		{
			try
			{
                if(MapViewChildForm.ShowStrikeMessageToolStripMenuItem.Checked)
                    MessageBox.Show(this, SettingsFile.BaseSettings.GetString("MSG580"),SettingsFile.BaseSettings.ProductName);                
			}
			catch (Exception Ex)
			{
					WriteToLog("ERROR CoordinatorStrikeEvent - " + Ex.Message +"\n");					
					MessageBox.Show("ERROR CoordinatorStrikeEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion

		#region DeviceOfflineEvent
		/// <summary>
		/// On the UI thread, clears the device's alarm status, refreshes its icon and removes its
		/// sensors from the sensor view; a device that is not a GenericLogger makes the cast throw
		/// and ends in the catch block.
		/// </summary>
		private void DeviceOfflineEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					DataNetDeviceEventCallback CBD = new DataNetDeviceEventCallback(DeviceOfflineEvent);
					this.Invoke(CBD, new object[] { sender,e });
				}
				else
				{
					if (e.DataNetDeviceInfo == null)
						return;

					((GenericLogger)e.DataNetDeviceInfo).ResetAlarmStatus();
					e.DataNetDeviceInfo.UpdateIconState();
					if(SensorViewChildForm != null)
						SensorViewChildForm.RemoveAllSensorsFromSensorView(e.DataNetDeviceInfo);
				}

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR DeviceOfflineEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR DeviceOfflineEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion
          
		#region UpdateToolTip (Update Queue Progress Event)
		/// <summary>
		/// Refreshes the map tooltip for a device; the log and message text name
		/// UpdateQueueProgressEvent, which routes here.
		/// </summary>
		void UpdateToolTip(IxtaVex.Devices.GenericDevice DeviceInfo)
		{
			try
			{
				MapViewChildForm.UpdateDisplayDeviceToolTip(DeviceInfo);
			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR UpdateQueueProgressEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR UpdateQueueProgressEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);
			}
        }
        private void UpdateQueueProgressEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
        {
            UpdateToolTip(e.DataNetDeviceInfo);
        }
		#endregion
          
		#region DeviceIsConnectedEvent
		/// <summary>
		/// Enables the network menu from the coordinator's connection state and, when a saved
		/// language is set above zero, applies it as a culture identifier to the UI thread's
		/// culture.
		/// </summary>
		private void DeviceIsConnectedEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					DataNetDeviceEventCallback CBD = new DataNetDeviceEventCallback(DeviceIsConnectedEvent);
					this.Invoke(CBD, new object[] { sender,e });
				}
				else
				{                    
	                DataNetNetworkToolStripMenuItem.Enabled = DataNetNetworksManager.IsCoordinatorConnected();
                    if (DataNetR3.Properties.Settings.Default.Language > 0)
                    {
                        System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(DataNetR3.Properties.Settings.Default.Language);
                        System.Globalization.FormLanguageSwitchSingleton.Instance.ChangeCurrentThreadUICulture(ci);
                    }
                }

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR DeviceIsConnectedEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR DeviceIsConnectedEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);
			}
		}
		#endregion

		#region DeviceIsDisconnectedEvent
		/// <summary>
		/// Same menu update as on connect, without the language change.
		/// </summary>
		private void DeviceIsDisconnectedEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
		{
			try
			{
				if (this.InvokeRequired)
				{
					DataNetDeviceEventCallback CBD = new DataNetDeviceEventCallback(DeviceIsDisconnectedEvent);
					this.Invoke(CBD, new object[] { sender,e });
				}
				else
				{
                    DataNetNetworkToolStripMenuItem.Enabled = DataNetNetworksManager.IsCoordinatorConnected();
                }

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR DeviceIsDisconnectedEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR DeviceIsDisconnectedEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}
		}
		#endregion
                        
		#region MarkOnScreenEvent
		/// <summary>
		/// Highlights the device on the map view; it does not use Invoke.
		/// </summary>
		private void MarkOnScreenEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
		{
            try {
                if((e.DataNetDeviceInfo != null) && (MapViewChildForm != null))
                    MapViewChildForm.MarkOnScreen(e.DataNetDeviceInfo);                            				
            } catch (Exception Ex) {
				WriteToLog("ERROR MarkOnScreenEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR MarkOnScreenEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
            }
		}
		#endregion
                  
		#region OnOnlineDeviceCountChange
		/// <summary>
		/// Updates menus and sensor view buttons for the new online device count on the UI thread;
		/// it has no try/catch.
		/// </summary>
		private void OnOnlineDeviceCountChange(object sender,EventArgs e)
		{
			if (this.InvokeRequired)
			{
				GeneralEventCallback CBD = new GeneralEventCallback(OnOnlineDeviceCountChange);
				this.Invoke(CBD, new object[] { sender,e });
			}
			else
			{
				UpdateMenuByOnlineDeviceCount();
				if(SensorViewChildForm != null)
					SensorViewChildForm.UpdateButtonsMode();
			}

		}
		#endregion

		#region DeviceDataArrivedEvent
		/// <summary>
		/// Wraps the arriving device in GenericLoggerEventArgs; a device that is not a
		/// GenericLogger makes this cast throw before the handler's catch block can apply.
		/// </summary>
		private void DeviceDataArrivedEvent(object sender,DataNetAPI.DataNetDeviceDataEventArgs e)
		{
			OnDeviceDataArrivedEvent(sender,new  GenericLoggerEventArgs((GenericLogger)e.DataNetDeviceInfo));
		}
		
		/// <summary>
		/// Sets the worker thread's UI culture first, then refreshes each open view that shows this
		/// device: graph, sensor view, calibration dialog and map tooltip.
		/// </summary>
		private void OnDeviceDataArrivedEvent(object sender,GenericLoggerEventArgs e)
		{
			try
			{
                if (IxtaVex.Properties.Settings.Default.Language > 0)
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(IxtaVex.Properties.Settings.Default.Language);
                
                if (e.DeviceInfo == null)
					return;                            
                
                // The graph is refreshed only when it shows this exact device object.
                if(DeviceDataView != null && DeviceDataView.OnGraphDeviceInfo == e.DeviceInfo)
                    DeviceDataView.UpdateOnlineData();

                if(SensorViewChildForm != null)
                    SensorViewChildForm.UpdateDeviceSensors(e.DeviceInfo,false);

                if(CalibrationDialog != null && CalibrationDialog.CurrentDataNetDeviceInfo == e.DeviceInfo)
                {
                    // Passes the device's data text to the calibration dialog only when that
                    // dialog is open on this device.
                    String CData = e.DeviceInfo.CreateStringInfoWithData(true);
                    CalibrationDialog.UpdateOnlineData(CData);
                }

                if(MapViewChildForm != null)
	                 MapViewChildForm.UpdateDisplayDeviceToolTip(e.DeviceInfo);                

			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR DeviceDataArrivedEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR DeviceDataArrivedEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}

		}
		#endregion
               
		#region NewDeviceWasFoundEvent
		/// <summary>
		/// Tells the map view a new device was found; null devices and a missing map view are
		/// ignored.
		/// </summary>
		private void NewDeviceWasFoundEvent(object sender,DataNetAPI.DataNetDeviceEventArgs e)
		{
			try
			{
                if((e.DataNetDeviceInfo != null) && (MapViewChildForm != null))
					MapViewChildForm.DeviceWasFound(e.DataNetDeviceInfo);                            				
			}
			catch (Exception Ex)
			{
				WriteToLog("ERROR NewDeviceWasFoundEvent - " + Ex.Message +"\n");					
				MessageBox.Show("ERROR NewDeviceWasFoundEvent - " + Ex.Message,SettingsFile.BaseSettings.ProductName);					
			}	
		}

		#endregion
		    
        /// <summary>
        /// Runs a signal test and, only when it succeeds and CFR mode is on, records the action in
        /// the CFR database; a failed test records nothing, and there is no try/catch.
        /// </summary>
        private void SignalTest(DataNetDevice DataNetDeviceInfo)
        {
            if(DataNetDeviceInfo.SignalTest() == APIResult.Succeeded)
            {
                if(SettingsFile.BaseSettings.CFRMode)
                    SettingsFile.CFRDB.AddActionToDataBase(CFR.DataBaseActions.DeviceSignalTest,"",DataNetDeviceInfo.SerialNumber,"",DataNetDeviceInfo.DeviceNameInformationStringForDB);
            }            
        }
    }
}
