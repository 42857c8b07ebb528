/*
 * Holds the Coordinator's shared state and its public notification points. Each event keeps its
 * subscribers in a private delegate field, and add and remove replace that field whole through a
 * compare-exchange retry loop, so subscribing never takes a lock and concurrent callers cannot
 * lose each other's changes. Static delegate fields let the host plug in SMS and e-mail senders
 * for every instance at once. Device views are derived on each read: Devices rebuilds an array
 * from the settings list, while ConnectedDataNetReceiver and NetworkLock both come from the
 * USB-connected device, whose setter logs changes and remembers the last non-null device. The
 * remaining fields hold command-queue, timer, sample-time and logging state with their starting
 * values.
 */
using System;
using System.Collections.Generic;
using IxtaVex.Devices;
using System.Threading;
using System.IO.Ports;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using IxtaVex.Communication;
using IxtaVex.Settings;
using IxtaVex;
using System.ComponentModel;
using System.Reflection;
using SysInfo;
namespace DataNetAPI
{
    public partial class Coordinator
    {
        /// <summary>
        /// Backing delegate for CoordinatorStrikeEvent; subscribers are added and removed without a
        /// lock, so the field is only ever replaced whole through Interlocked.CompareExchange.
        /// </summary>
        private CoordinatorStrikeEventHandler _CoordinatorStrikeEvent;
        /// <summary>
        /// Both attributes affect tooling only: Browsable(false) keeps the event off the designer's
        /// property grid and EditorBrowsable(Never) keeps it out of IntelliSense listings, but code
        /// can still subscribe normally.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event CoordinatorStrikeEventHandler CoordinatorStrikeEvent
        {
            // A null value does no harm: Delegate.Combine(list, null) returns list itself, so the
            // compare-exchange stores the same reference and the loop ends after one pass with
            // nothing added.
            add
            {
                // Lock-free subscribe: build a new combined delegate from a snapshot and publish
                // it only if no other thread changed the field meanwhile.
                CoordinatorStrikeEventHandler handler;
                CoordinatorStrikeEventHandler comparand;
                // A stale first read costs only an extra pass: if another thread has changed the
                // field, the compare-exchange fails and returns the fresh value for the next try.
                handler = this._CoordinatorStrikeEvent;
                // Retries until the compare-exchange sees the same delegate it combined from; a
                // concurrent add or remove on another thread forces another pass, so no
                // subscription is lost.
                do
                {
                    // comparand pins the exact list this pass builds on; the field is replaced
                    // only if it still holds this same reference.
                    comparand = handler;
                    // Delegates are immutable, so Combine makes a new list and leaves comparand
                    // untouched. Example: the field holds A and value is B; handler4 becomes A+B
                    // while comparand is still A.
                    CoordinatorStrikeEventHandler handler4 = (CoordinatorStrikeEventHandler)Delegate.Combine(comparand, value);
                    // CompareExchange returns what the field held before the call. If that equals
                    // comparand, handler4 was stored; anything else means another thread got in
                    // first, and that returned list seeds the next pass.
                    handler =
                        Interlocked.CompareExchange<CoordinatorStrikeEventHandler>(ref this._CoordinatorStrikeEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                // Unsubscribe mirrors the add loop; Delegate.Remove on a handler that was never
                // added returns the list unchanged, so the loop ends after one pass with no
                // effect.
                CoordinatorStrikeEventHandler handler;
                CoordinatorStrikeEventHandler comparand;
                handler = this._CoordinatorStrikeEvent;
                do
                {
                    // Delegate.Remove takes off the last occurrence of value. Example: the list
                    // A+B+A with A removed gives A+B, so a handler subscribed twice needs two
                    // removes before it stops running.
                    comparand = handler;
                    // Removing the last handler yields null, leaving the event with no
                    // subscribers; raisers have to check for null before invoking.
                    CoordinatorStrikeEventHandler handler4 = (CoordinatorStrikeEventHandler)Delegate.Remove(comparand, value);
                    // Same success test as in add: when the returned list is comparand, handler4,
                    // which is the shorter list or null, is now in the field.
                    handler =
                        Interlocked.CompareExchange<CoordinatorStrikeEventHandler>(ref this._CoordinatorStrikeEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Static hooks shared by every Coordinator instance; they stay null until the host assigns
        /// them, so callers must check for null before invoking.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static SendConnectivityAlarmSMSDelegate SendConnectivityAlarmSMS = null;
        /// <summary>
        /// Unlike the events, these hooks are plain public fields: assigning one replaces any
        /// earlier sender outright, and setting it back to null unhooks it for all instances.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static SendBatteryAlarmSMSDelegate SendBatteryAlarmSMS = null;
        /// <summary>
        /// Battery-alarm SMS hook; like the others it holds whatever single delegate value the host
        /// last assigned, which may itself be a combined delegate.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static SendConnectivityAlarmEMailDelegate SendConnectivityAlarmEMail = null;
        /// <summary>
        /// The e-mail hooks mirror the SMS pair, one for connectivity alarms and one for battery
        /// alarms; each is assigned on its own, so a host can provide e-mail without SMS or the
        /// reverse.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public static SendBatteryAlarmEMailDelegate SendBatteryAlarmEMail = null;

        /// <summary>
        /// Same lock-free add/remove pattern as CoordinatorStrikeEvent; see that event for why the
        /// compare-exchange loop is needed.
        /// </summary>
        private GeneralDataNetDeviceEventHandler _RemoveFromSensorViewEvent;
        /// <summary>
        /// Shares GeneralDataNetDeviceEventHandler with several device events further down, so one
        /// handler method can be attached to any of them; each event still keeps its own backing
        /// field and its own subscriber list.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event GeneralDataNetDeviceEventHandler RemoveFromSensorViewEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._RemoveFromSensorViewEvent;
                do
                {
                    comparand = handler;
                    // The cast cannot fail here: Combine of two delegates of one type, or of one
                    // delegate and null, returns that same type; it throws only when the two types
                    // differ.
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._RemoveFromSensorViewEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._RemoveFromSensorViewEvent;
                do
                {
                    comparand = handler;
                    // With no subscribers comparand is null, and Remove(null, value) returns null,
                    // so unsubscribing from an empty event leaves the field null and exits after
                    // one pass.
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._RemoveFromSensorViewEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }



        /// <summary>
        /// Public field rather than event: only one handler is held, and assigning replaces any
        /// earlier one.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public OpenDataNetMultiSetupDialogDelegate OpenMultiSetupDialogHandler = null;



        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler _DeviceAlarmStatusChangeEvent;
        /// <summary>
        /// Because add and remove are written out, the event name can only be used with += and -=;
        /// code that raises it has to invoke the _DeviceAlarmStatusChangeEvent field instead.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler DeviceAlarmStatusChangeEvent
        {
            add
            {
                IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler handler;
                IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler comparand;
                handler = this._DeviceAlarmStatusChangeEvent;
                // No lock is taken, so neither accessor can block; under contention a thread just
                // loops again, allocating a new combined list on each pass.
                do
                {
                    comparand = handler;
                    // Combine appends value at the end of the list, so handlers run in the order
                    // they subscribed.
                    IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler handler4 = (IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler>(ref this._DeviceAlarmStatusChangeEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler handler;
                IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler comparand;
                handler = this._DeviceAlarmStatusChangeEvent;
                do
                {
                    comparand = handler;
                    IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler handler4 = (IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler)Delegate.Remove(comparand, value);
                    // A raiser that has already read the field keeps the list it read; a remove
                    // running meanwhile builds a new list, so the one being invoked is never
                    // altered mid-call.
                    handler = Interlocked.CompareExchange<IxtaVex.Devices.DeviceAlarmStatusChangedEventHandler>(ref this._DeviceAlarmStatusChangeEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }


        /// <summary>
        /// Same compare-exchange subscribe pattern; raised with InfoMessageEventArgs such as the
        /// connection-failure message built in the lister's comm-exception handler.
        /// </summary>
        private IxtaVex.Settings.InfoMessageEventHandler _InfoMessageEvent;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event IxtaVex.Settings.InfoMessageEventHandler InfoMessageEvent
        {
            // Nothing checks for duplicates: subscribing the same handler twice stores it twice,
            // and it then runs twice on every raise.
            add
            {
                IxtaVex.Settings.InfoMessageEventHandler handler;
                IxtaVex.Settings.InfoMessageEventHandler comparand;
                handler = this._InfoMessageEvent;
                do
                {
                    comparand = handler;
                    IxtaVex.Settings.InfoMessageEventHandler handler4 = (IxtaVex.Settings.InfoMessageEventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<IxtaVex.Settings.InfoMessageEventHandler>(ref this._InfoMessageEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                IxtaVex.Settings.InfoMessageEventHandler handler;
                IxtaVex.Settings.InfoMessageEventHandler comparand;
                handler = this._InfoMessageEvent;
                do
                {
                    comparand = handler;
                    // When value is itself a multicast list, Remove takes it out only if its
                    // entries appear together and in the same order inside comparand; otherwise
                    // the list comes back unchanged.
                    IxtaVex.Settings.InfoMessageEventHandler handler4 = (IxtaVex.Settings.InfoMessageEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<IxtaVex.Settings.InfoMessageEventHandler>(ref this._InfoMessageEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }








        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler _CheckDownloadedDataForAlarmEvent;
        /// <summary>
        /// The accessors touch only this one backing field, so subscribing or unsubscribing from
        /// inside a handler while the event is being raised is allowed; the change applies from the
        /// next raise.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler CheckDownloadedDataForAlarmEvent
        {
            add
            {
                IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler handler;
                IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler comparand;
                handler = this._CheckDownloadedDataForAlarmEvent;
                do
                {
                    comparand = handler;
                    IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler handler4 = (IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler>(ref this._CheckDownloadedDataForAlarmEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler handler;
                IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler comparand;
                handler = this._CheckDownloadedDataForAlarmEvent;
                do
                {
                    comparand = handler;
                    IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler handler4 = (IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler)Delegate.Remove(comparand, value);
                    // ReferenceEquals is needed because CompareExchange itself compares
                    // references; a content comparison with == could take an equal but different
                    // list as success when the store had actually failed.
                    handler = Interlocked.CompareExchange<IxtaVex.Devices.CheckDownloadedDataForAlarmEventHandler>(ref this._CheckDownloadedDataForAlarmEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }


        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private FinishedScanningComPortCoordinatorEventHandler _FinishedScanningComPortCoordinatorEvent;
        /// <summary>
        /// Only methods matching FinishedScanningComPortCoordinatorEventHandler can subscribe here;
        /// its list is independent of every other event in the class.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public event FinishedScanningComPortCoordinatorEventHandler FinishedScanningComPortCoordinatorEvent
        {
            add
            {
                FinishedScanningComPortCoordinatorEventHandler handler;
                FinishedScanningComPortCoordinatorEventHandler comparand;
                handler = this._FinishedScanningComPortCoordinatorEvent;
                do
                {
                    comparand = handler;
                    FinishedScanningComPortCoordinatorEventHandler handler4 = (FinishedScanningComPortCoordinatorEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<FinishedScanningComPortCoordinatorEventHandler>(ref this._FinishedScanningComPortCoordinatorEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                FinishedScanningComPortCoordinatorEventHandler handler;
                FinishedScanningComPortCoordinatorEventHandler comparand;
                handler = this._FinishedScanningComPortCoordinatorEvent;
                do
                {
                    comparand = handler;
                    FinishedScanningComPortCoordinatorEventHandler handler4 = (FinishedScanningComPortCoordinatorEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<FinishedScanningComPortCoordinatorEventHandler>(ref this._FinishedScanningComPortCoordinatorEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Unlike the events above, this one carries no Browsable or EditorBrowsable attributes, so
        /// it shows in the designer and IntelliSense.
        /// </summary>
        private SensorAlarmStatusChangedEventHandler _SensorAlarmStatusChangedEvent;
        public event SensorAlarmStatusChangedEventHandler SensorAlarmStatusChangedEvent
        {
            add
            {
                SensorAlarmStatusChangedEventHandler handler;
                SensorAlarmStatusChangedEventHandler comparand;
                handler = this._SensorAlarmStatusChangedEvent;
                do
                {
                    comparand = handler;
                    SensorAlarmStatusChangedEventHandler handler4 = (SensorAlarmStatusChangedEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<SensorAlarmStatusChangedEventHandler>(ref this._SensorAlarmStatusChangedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                SensorAlarmStatusChangedEventHandler handler;
                SensorAlarmStatusChangedEventHandler comparand;
                handler = this._SensorAlarmStatusChangedEvent;
                do
                {
                    comparand = handler;
                    SensorAlarmStatusChangedEventHandler handler4 =
                        (SensorAlarmStatusChangedEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<SensorAlarmStatusChangedEventHandler>(ref this._SensorAlarmStatusChangedEvent, handler4,
                                                                                          comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Coordinator-level event with its own subscriber list, separate from the lister event of
        /// the same name that the constructor hooks.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _DeviceIsConnectedEvent;

        /// <summary>
        /// Like SensorAlarmStatusChangedEvent, this event and each one declared after it carry no
        /// hiding attributes, so they appear in the designer and IntelliSense.
        /// </summary>
        public event GeneralDataNetDeviceEventHandler DeviceIsConnectedEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceIsConnectedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceIsConnectedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceIsConnectedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceIsConnectedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Backing field for DeviceIsDisconnectedEvent; null means nobody has subscribed, and it
        /// returns to null once the last handler is removed.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _DeviceIsDisconnectedEvent;

        public event GeneralDataNetDeviceEventHandler DeviceIsDisconnectedEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceIsDisconnectedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceIsDisconnectedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceIsDisconnectedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceIsDisconnectedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Same compare-exchange subscribe pattern; kept separate from the lister's
        /// NewDeviceWasFoundEvent.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _NewDeviceWasFoundEvent;

        public event GeneralDataNetDeviceEventHandler NewDeviceWasFoundEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._NewDeviceWasFoundEvent;
                do
                {
                    comparand = handler;
                    // Each successful pass replaces the field exactly once and a failed pass
                    // leaves it untouched, so a half-built list is never visible to a raiser.
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._NewDeviceWasFoundEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._NewDeviceWasFoundEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._NewDeviceWasFoundEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private DataNetAPI.DeviceDataArrivedEventHandler _DeviceDataArrivedEvent;

        /// <summary>
        /// Uses DeviceDataArrivedEventHandler rather than the general device handler, so its
        /// subscribers must match that delegate's own signature.
        /// </summary>
        public event DeviceDataArrivedEventHandler DeviceDataArrivedEvent
        {
            add
            {
                DeviceDataArrivedEventHandler handler;
                DeviceDataArrivedEventHandler comparand;
                handler = this._DeviceDataArrivedEvent;
                do
                {
                    comparand = handler;
                    DeviceDataArrivedEventHandler handler4 = (DeviceDataArrivedEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<DeviceDataArrivedEventHandler>(ref this._DeviceDataArrivedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                DeviceDataArrivedEventHandler handler;
                DeviceDataArrivedEventHandler comparand;
                handler = this._DeviceDataArrivedEvent;
                do
                {
                    comparand = handler;
                    DeviceDataArrivedEventHandler handler4 = (DeviceDataArrivedEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<DeviceDataArrivedEventHandler>(ref this._DeviceDataArrivedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Backing field for MarkOnScreenEvent; the accessors below replace it whole through the
        /// compare-exchange loop.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _MarkOnScreenEvent;

        public event GeneralDataNetDeviceEventHandler MarkOnScreenEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._MarkOnScreenEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._MarkOnScreenEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._MarkOnScreenEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._MarkOnScreenEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _BatteryLevelChangedEvent;

        public event GeneralDataNetDeviceEventHandler BatteryLevelChangedEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._BatteryLevelChangedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._BatteryLevelChangedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._BatteryLevelChangedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._BatteryLevelChangedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Backing field for OutputStatusChangedEvent; it has no initializer, so it starts null.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _OutputStatusChangedEvent;

        public event GeneralDataNetDeviceEventHandler OutputStatusChangedEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._OutputStatusChangedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._OutputStatusChangedEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._OutputStatusChangedEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._OutputStatusChangedEvent, handler4,
                                                                                      comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Backing field for UpdateQueueProgressEvent; like every backing field here it starts
        /// null, since none has an initializer.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _UpdateQueueProgressEvent;

        public event GeneralDataNetDeviceEventHandler UpdateQueueProgressEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._UpdateQueueProgressEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._UpdateQueueProgressEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._UpdateQueueProgressEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._UpdateQueueProgressEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Backing field for DeviceOfflineEvent; a raiser finds null here until the first add.
        /// </summary>
        private DataNetAPI.GeneralDataNetDeviceEventHandler _DeviceOfflineEvent;

        public event GeneralDataNetDeviceEventHandler DeviceOfflineEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceOfflineEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler = Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceOfflineEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._DeviceOfflineEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler = Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._DeviceOfflineEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private GeneralDataNetDeviceEventHandler _UpdateNetworkLockStatusEvent;

        public event GeneralDataNetDeviceEventHandler UpdateNetworkLockStatusEvent
        {
            add
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._UpdateNetworkLockStatusEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._UpdateNetworkLockStatusEvent, handler4,
                                                                                      comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                GeneralDataNetDeviceEventHandler handler;
                GeneralDataNetDeviceEventHandler comparand;
                handler = this._UpdateNetworkLockStatusEvent;
                do
                {
                    comparand = handler;
                    GeneralDataNetDeviceEventHandler handler4 = (GeneralDataNetDeviceEventHandler)Delegate.Remove(comparand, value);
                    handler =
                        Interlocked.CompareExchange<GeneralDataNetDeviceEventHandler>(ref this._UpdateNetworkLockStatusEvent, handler4, comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Same compare-exchange subscribe pattern as the other events in this class.
        /// </summary>
        private NetworkAlarmStatusChangedEventHandler _NetworkAlarmStatusChangedEvent;

        /// <summary>
        /// NetworkAlarmStatusChangedEventHandler is a separate delegate type, so a
        /// GeneralDataNetDeviceEventHandler method cannot be attached here directly.
        /// </summary>
        public event NetworkAlarmStatusChangedEventHandler NetworkAlarmStatusChangedEvent
        {
            add
            {
                NetworkAlarmStatusChangedEventHandler handler;
                NetworkAlarmStatusChangedEventHandler comparand;
                handler = this._NetworkAlarmStatusChangedEvent;
                do
                {
                    comparand = handler;
                    NetworkAlarmStatusChangedEventHandler handler4 = (NetworkAlarmStatusChangedEventHandler)Delegate.Combine(comparand, value);
                    handler =
                        Interlocked.CompareExchange<NetworkAlarmStatusChangedEventHandler>(ref this._NetworkAlarmStatusChangedEvent, handler4,
                                                                                           comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
            remove
            {
                NetworkAlarmStatusChangedEventHandler handler;
                NetworkAlarmStatusChangedEventHandler comparand;
                handler = this._NetworkAlarmStatusChangedEvent;
                do
                {
                    comparand = handler;
                    NetworkAlarmStatusChangedEventHandler handler4 = (NetworkAlarmStatusChangedEventHandler)Delegate.Remove(comparand, value);
                    // Removing a handler that was subscribed to a different event has no effect
                    // here, since each event holds its own list.
                    handler =
                        Interlocked.CompareExchange<NetworkAlarmStatusChangedEventHandler>(ref this._NetworkAlarmStatusChangedEvent, handler4,
                                                                                           comparand);
                } while (!ReferenceEquals(handler, comparand));
            }
        }

        /// <summary>
        /// Used as the settings key when the device list changes; with the default of 1 the
        /// settings are saved under "1".
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private int CoordinatorID = 1;

        /// <summary>
        /// A list of all the devices that currently known (connected or not)
        /// </summary>
        public DataNetDevice[] Devices
        {
            // SettingsFile.DataNetAPISettings is read at call time, so a change to the settings
            // list shows on the next read; this property raises no event of its own.
            get
            {
                // Built from the settings list on every read, so each call returns a new array;
                // callers that need one consistent view should keep the result rather than read
                // the property repeatedly.
                return SettingsFile.DataNetAPISettings.DataNetDeviceInfoList.ToDeviceArrayOfType<DataNetDevice>();
            }
        }

        #region Network
        /// <summary>
        /// Indicate if the connected network is locked
        /// </summary>
        public bool NetworkLock
        {
            get
            {
                // The receiver is read once into d, but the null test reads the property again;
                // both reads have to agree for d to be non-null on the last line.
                DataNetReceiverDevice d = ConnectedDataNetReceiver;
                if (ConnectedDataNetReceiver == null)
                {
                    // With no receiver on USB, the network is reported as unlocked rather than
                    // unknown.
                    return false;
                }
                // NetworkLockStatus comes from the receiver's own network info on every read; the
                // Coordinator keeps no copy, so the result follows whatever that object holds now.
                return d.DataNetNetworkInfo.NetworkLockStatus;
            }
        }


        public bool OnAlarmEnableCoordinatorsExternalOutput
        {
            // Returns the stored flag directly; unlike the setter, reading it triggers no alarm
            // update.
            get
            {
                return _OnAlarmEnableCoordinatorsExternalOutput;
            }
            set
            {
                // Trace: false to true stores true and runs UpdateNetworkAlarmStatus; true to true
                // does nothing at all; true to false stores false and runs nothing else.
                try
                {
                    // Only a change of value has any effect; setting the same value again never
                    // re-runs the alarm update.
                    if (_OnAlarmEnableCoordinatorsExternalOutput != value)
                    {
                        // Stored before UpdateNetworkAlarmStatus runs, so anything that call reads
                        // from this property already sees true.
                        _OnAlarmEnableCoordinatorsExternalOutput = value;

                        // Turning the output on re-evaluates the network alarm state at once, so
                        // an alarm already active can drive the output; turning it off triggers no
                        // update here.
                        if (value) UpdateNetworkAlarmStatus();
                    }
                }
                catch (Exception e)
                {
                    // Errors from the alarm update are logged and swallowed, so the setter never
                    // throws; the new value is stored even when the update fails.
                    WriteToLog("ERROR OnAlarmEnableCoordinatorsExternalOutput" + "\n" + e.Message + "\n");
                }

            }
        }

        #endregion
        #region State
        /// <summary>
        /// Plain public field with no logic attached; it defaults to false.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool InitSystemSensorInfoList;
        #endregion
        #region Message counter properties
        /// <summary>
        /// Public counter that starts at 0; as a field, any holder of the Coordinator can read or
        /// reset it directly.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public int MessageReceivedFalse = 0;

        #endregion
        /// <summary>
        /// The backing field is public too: writing it directly skips the setter below, so no log
        /// text is written and LastUSBConnectedDeviceInfo is not updated.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice _USBConnectedDeviceInfo;
        /// <summary>
        /// The device info of the current device that is connected on the same usb port as the coordinator. 
        /// Or NULL if not.
        /// </summary>
        public DataNetDevice USBConnectedDeviceInfo
        {
            get
            {
                return _USBConnectedDeviceInfo;
            }
            // Trace from null: setting device A logs A's stamp and sets both the field and
            // LastUSBConnectedDeviceInfo to A; then setting null logs the no-device message,
            // clears the field and leaves LastUSBConnectedDeviceInfo at A.
            set
            {
                // Only a change of device is logged; assigning the same device again writes
                // nothing to the log.
                if (_USBConnectedDeviceInfo != value)
                {
                    // The log text needs both the debug flag and a log form; without either the
                    // change is silent, but the assignment below still happens.
                    if (SettingsFile.BaseSettings.PrintDEBUGMessages && myLogFileForm != null)
                    {
                        if (value == null)
                        {
                            myLogFileForm.UpdateLogIDString("Coordinator - no device is currently connected");
                        }
                        else
                        {
                            // GetLogInfoStampStr is reached only for a non-null value, since null
                            // takes the branch above.
                            myLogFileForm.UpdateLogIDString(value.GetLogInfoStampStr());
                        }
                    }
                }
                // Assigned even when unchanged, so the last-device copy below is refreshed on
                // every non-null set.
                _USBConnectedDeviceInfo = value;
                if (_USBConnectedDeviceInfo != null)
                {
                    // Keeps the most recent non-null device, so after a disconnect (value null)
                    // the previous device is still known here.
                    LastUSBConnectedDeviceInfo = _USBConnectedDeviceInfo;
                }
            }
        }
        /// <summary>
        /// Null until the setter first receives a non-null device; the setter never clears it
        /// afterwards.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public DataNetDevice LastUSBConnectedDeviceInfo = null;
        /// <summary>
        /// Defaults to false; ConnectedDataNetReceiver does not read it, so setting it alone does
        /// not make a receiver appear there.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public bool SubstituteReceiverIsConnected = false;

        /// <summary>
        /// The device info that represent the current connected receiver. NULL if none of them is connected.
        /// </summary>
        public DataNetReceiverDevice ConnectedDataNetReceiver
        {
            get
            {
                // Yields a receiver only when the USB device is a DataNetReceiverDevice; any other
                // device type on USB counts as no receiver.
                if (USBConnectedDeviceInfo == null || !(USBConnectedDeviceInfo is DataNetReceiverDevice))
                {
                    // Null here covers both nothing on USB and a non-receiver device on USB;
                    // USBConnectedDeviceInfo is what tells those two cases apart.
                    return null;
                }
                else
                {
                    // The cast yields the same object as USBConnectedDeviceInfo, typed as a
                    // receiver, not a copy.
                    return (DataNetReceiverDevice)USBConnectedDeviceInfo;
                }
            }
        }


        /// <summary>
        /// Starts null, as do CurrentCommand and the three timers below, which have no
        /// initializers.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public SerialPortManager SerialPortM = null;
        /// <summary>
        /// Created along with the Coordinator, so the list object exists before any command is
        /// inserted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DeviceCommandQueueEntitiesList MyDeviceCommandQueueEntitiesList = new DeviceCommandQueueEntitiesList();
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private CommandParameters CurrentCommand = null;

        /// <summary>
        /// The queue state starts at NoMoreCommands.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private CommandQueueListStateEnum QueueListState = CommandQueueListStateEnum.NoMoreCommands;

        /// <summary>
        /// System.Threading.Timer callbacks run on thread-pool threads, not the UI thread, so code
        /// they reach must marshal before touching Windows Forms controls such as the log form.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private System.Threading.Timer NetworkDiscoveryTimer;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private System.Threading.Timer SendCommandsTimer;

        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private System.Threading.Timer CheckConnectionTimer;

        /// <summary>
        /// The In... flags here start false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private bool InSendCommandsTimer = false;
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private bool inLoadDataFileFunc = false;

        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private bool inGetNextCommandInfofunc = false;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private string MaintenanceLogFileName = "";
        /// <summary>
        /// Starts null; MaintenanceLogFileName above holds the name separately.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private FileInfo MaintenanceLogFileInfo;
        /// <summary>
        /// 30 seconds of allowed drift in sample times.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private TimeSpan TolerableDeviationInSampleTime = new TimeSpan(0, 0, 30);
        /// <summary>
        /// An unassigned DateTime field holds DateTime.MinValue until written, and the same holds
        /// for MinimumSampleTime below.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private DateTime MaximumSampleTime;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private DateTime MinimumSampleTime;
        /// <summary>
        /// Starts null rather than as an empty array.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        private byte[] DataReceived = null;
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public DataNetDevice CurrentRefreshRepeater = null;
        /// <summary>
        /// Starts at 0.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private int RetryToReconnectAfterReceiverDisconnectionCounter = 0;


        public System.Version Version
        {
            get
            {
                // GetExecutingAssembly is the assembly that contains Coordinator, so this reports
                // the library's version, not the host application's; the reflection runs again on
                // every read.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public bool MinimumOneDeviceIsInAlarmOn = false;

        /// <summary>
        /// DeviceSendCommand and the USBConnectedDeviceInfo setter skip their log writes while this
        /// is null, so leaving it unset turns their debug logging off even with PrintDEBUGMessages
        /// on.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public LogFileForm myLogFileForm = null;
        /// <summary>
        /// Private single delegate rather than an event; it starts null.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        private DoneScanDevicesDelegate FinishedScanningForDevices = null;

        /// <summary>
        /// Starts null.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public USBCOMDetectionClass USBCOMDetection = null;

        /// <summary>
        /// The getter reads the settings file and ignores _AutoFilterDevices, so a value set here
        /// is not returned by the getter.
        /// </summary>
        public bool AutoFilterDevices
        {
            get
            {
                // Every read goes to the settings file, so a settings change shows up at once.
                return SettingsFile.DataNetAPISettings.FilterLoggersBySerialNumber;
            }
            set
            {
                // Example: settings hold true and false is assigned here; the getter still returns
                // true, because the assignment touches only _AutoFilterDevices.
                _AutoFilterDevices = value;
            }
        }
    }
}
