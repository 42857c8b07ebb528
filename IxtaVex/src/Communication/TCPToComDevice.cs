#region

using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using AuxiliaryLibrary;
using IxtaVex.Devices;
using IxtaVex.Settings;

#endregion

namespace IxtaVex.Communication
{
    /// <summary>
    ///     Provides the basic structures and functionality to deal with TCPIP devices
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class TCPToComDevice : ISerializable, IDeserializationCallback
    {
        #region ServerResponseEnum enum

        /// <summary>
        ///     Server responses commands for connections
        /// </summary>
        protected enum ServerResponseEnum
        {
            /// <summary>
            ///     Waiting response from server
            /// </summary>
            WaitingToConnect = 1,

            /// <summary>
            ///     Connect response code
            /// </summary>
            Connected = 220,

            /// <summary>
            ///     Disconnect response code
            /// </summary>
            Waiting = 310,

            /// <summary>
            ///     Reconnection response code
            /// </summary>
            Reconnect = 510,

            /// <summary>
            ///     Default err
            /// </summary>
            Error = -1,
            Idle = 0
        }

        #endregion ServerResponseEnum enum

        #region Delegates

        /// <summary>
        ///     Local Port Read delegate
        /// </summary>
        public event PortReadWriteDelegate OnDataReceived;

        #endregion Delegates

        #region Declarations & Constants

        private const int RETRIES_CONST = 5;
        private const int MAXIMUM_NUMBER_OF_EMPTY_PACKETS = 25;

        /// <summary>
        ///     Maximum Contacts that can be dispatched per device
        /// </summary>
        public const int MaximumContacts = 2;

        /// <summary>
        ///     Network socket used to create the communication with host
        /// </summary>
        protected Socket server;

        /// <summary>
        ///     background worker that creates the connection to the master server
        /// </summary>
        protected BackgroundWorker ConnectionWorker;

        /// <summary>
        ///     background worker that listens incoming or outgoing data from and onto the master server
        /// </summary>
        protected BackgroundWorker ListenerWorker;

        /// <summary>
        ///     background worker that listens incoming or outgoing data from and onto the master server  -> FOR SELF MANAGED
        ///     CONNECTIONS
        /// </summary>
        protected BackgroundWorker PipeWorker;

        /// <summary>
        ///     Fires when connection with the host is succesful
        /// </summary>
        protected VirtualPortConnectionDelegate VirtualPortConnected;

        /// <summary>
        ///     Fires when connection is being lost
        /// </summary>
        protected VirtualPortConnectionDelegate VirtualPortDisconnected;

        /// <summary>
        ///     Session ended the session was ended and closed
        /// </summary>
        protected SessionEndedDelegate SessionEnded;

        /// <summary>
        ///     Firesc when connection with host is successful
        /// </summary>
        protected OnStatusChangedDelegate OnStatusChangedHandler;

        /// <summary>
        ///     Status readings from the server
        /// </summary>
        protected ServerResponseEnum ServerResponse;

        /// <summary>
        ///     Firesc when connection with host is successful
        /// </summary>
        public InfoMessageEventHandler InfoMessage;


        /// <summary>
        ///     Parent grouping list
        /// </summary>
        protected TCPDeviceList ParentList;

        /// <summary>
        ///     Serial number for this device
        /// </summary>
        protected string _SerialNumber;

        /// <summary>
        ///     Device is ready for use
        /// </summary>
        private bool _Ready;

        #endregion Declarations & Constants

        #region Properties

        /// <summary>
        ///     Gets A friendlier name for displaying lists
        /// </summary>
        /// <value> The device info. </value>
        public GenericDevice DeviceInfo
        {
            get { return _DeviceInfo; }
            set
            {
                _DeviceInfo = value;
                // Each assignment subscribes OnDeviceOffline once more, so assigning the same
                // device twice delivers offline events twice.
                _DeviceInfo.OnDeviceOfflineStateChange += OnDeviceOffline;
            }
        }

        /// <summary>
        ///     Gets Current status of the device
        /// </summary>
        public string Status
        {
            get
            {
                // Reading Status clears Canceling and so changes state; OnStatusChanged reads
                // Status and raises the handler again with the new value.
                if (Canceling)
                {
                    Canceling = false;
                    return SettingsFile.BaseSettings.GetString("MSG1591");
                    //// "Device is busy, try again later"
                }

                if (Connecting)
                {
                    //// Command based on server response
                    switch (ServerResponse)
                    {
                        case ServerResponseEnum.Waiting:
                            return SettingsFile.BaseSettings.GetString("MSG1592");
                        ////"Waiting to connect (lockout)";
                        case ServerResponseEnum.Reconnect:
                            return SettingsFile.BaseSettings.GetString("MSG1593");
                        ////"Waiting to reconnect, (temp sleep)";
                        default:
                            return SettingsFile.BaseSettings.GetString("MSG1594"); //// "Establishing connection...";
                    }
                }
                if (Connected) return SettingsFile.BaseSettings.GetString("MSG1595"); //// "Connected";
                return SettingsFile.BaseSettings.GetString("MSG406"); //// "Idle";
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance can try to reopen the connection when dropped
        /// </summary>
        public bool KeepConnectionAlive { get; protected set; }

        /// <summary>
        ///     Gets or sets a value indicating whether port is ready for use and is connected.
        /// </summary>
        public bool Ready
        {
            get { return _Ready; }

            set { _Ready = value; }
        }

        /// <summary>
        ///     Gets or sets The com port that this device is using
        /// </summary>
        public int AllocatedComPort
        {
            get { return _AllocatedComPort; }
            set { _AllocatedComPort = value; }
        }

        /// <summary>
        ///     Gets TCP connection host port
        /// </summary>
        public uint Port
        {
            get { return ParentList.Port; }
        }

        /// <summary>
        ///     Gets TCPConnection Address
        /// </summary>
        public string Address
        {
            get { return ParentList.Address; }
        }

        /// <summary>
        ///     Gets ip connection address
        /// </summary>
        public IPAddress[] IPs
        {
            get { return ParentList.IPs; }
        }

        /// <summary>
        ///     Gets or sets device port
        /// </summary>
        public uint DevicePort { get; set; }

        /// <summary>
        ///     Gets or sets device address
        /// </summary>
        public string DeviceDNSAddress { get; set; }

        /// <summary>
        ///     Gets or sets device default apn address
        /// </summary>
        public string DeviceAPNAddress { get; set; }

        /// <summary>
        ///     Gets a value indicating whether this instance is initialized
        /// </summary>
        public bool Initialized
        {
            get
            {
                return VirtualPortConnected != null && VirtualPortDisconnected != null && SessionEnded != null;
            }
        }

        /// <summary>
        ///     Gets or sets The serial number of this device
        /// </summary>
        public string SerialNumber
        {
            get { return _SerialNumber; }
            set { _SerialNumber = value; }
        }

        /// <summary>
        ///     Gets the current version being used by the host
        /// </summary>
        public string SoftwareVersion { get { return ParentList.SoftwareVersion; } }

        /// <summary>
        ///     Gets or sets a value indicating whether this...
        /// </summary>
        /// <value> <c> true </c> if [connecting]; otherwise, <c> false </c> . </value>
        public bool Connecting
        {
            get { return _Connecting; }

            protected set
            {
                _Connecting = value;
                OnStatusChanged();
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether [canceling]. Connection cancel
        /// </summary>
        public bool Canceling
        {
            get { return _Canceling; }
            protected set
            {
                _Canceling = value;

                OnStatusChanged();
            }
        }

        /// <summary>
        ///     Gets or sets a value determining if TCP Host connection is available.
        /// </summary>
        public bool Connected
        {
            get { return _Connected; }

            protected set
            {
                _Connected = value;
                OnStatusChanged();
            }
        }

        private bool _Connecting;
        private bool _Connected;
        private bool _Canceling;
        private IxtaVex.Devices.GenericDevice _DeviceInfo;

        private int _AllocatedComPort = -1;

        /// <summary>
        ///     Integration to contact
        /// </summary>
        /// <value> The gsm contact info list. </value>
        public System.Collections.Generic.List<ContactInformation> GSMContactInfoList { get; set; }


        /// <summary>
        ///     Gets a value informing whether the server is verified by the protocol
        /// </summary>
        public bool Valid { get { return ParentList.Verified; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        ///     Constructor for serial portlist/list of connections
        /// </summary>
        /// <param name="ParentList">Parent list for connections</param>
        /// <param name="AllocatedComPort">Allocated virtual port to use on jacket</param>
        /// <param name="SerialNumber">Serial number for identification purposes</param>
        /// <param name="VPConnected"> Fires when the virtual port is connected</param>
        /// <param name="VPDisconnected">Fires when the virtual port is disconnected</param>
        /// <param name="OnSessionEnded">Fires when session ends</param>
        /// <param name="OnStatusChangedHandler">Status changed delegate</param>
        /// <param name="InfoMessage">info message delegate</param>
        public TCPToComDevice(TCPDeviceList ParentList, int AllocatedComPort, string SerialNumber, VirtualPortConnectionDelegate VPConnected, VirtualPortConnectionDelegate VPDisconnected, SessionEndedDelegate OnSessionEnded, OnStatusChangedDelegate OnStatusChangedHandler, InfoMessageEventHandler InfoMessage)
        {
            this.AllocatedComPort = AllocatedComPort;
            this.SerialNumber = SerialNumber;

            InitializeDelegates(ParentList, VPConnected, VPDisconnected, OnStatusChangedHandler, OnSessionEnded, InfoMessage);
            OnStatusChanged();
        }

        #endregion Constructor

        #region NonSerialized Initialization Methods

        /// <summary>
        ///     Initializes the delegates for this connection on application startup
        /// </summary>
        /// <param name="ParentList">Parent of this device.</param>
        /// <param name="VPConnected">Virtual port connected delegate.</param>
        /// <param name="VPDisconnected">Virtual port disconnected delegate.</param>
        /// <param name="OnStatusChangedHandler">Status changed delegate.</param>
        /// <param name="OnSessionEnded">Session ended delegate.</param>
        /// <param name="InfoMessage">Info message delegate.</param>
        public void InitializeDelegates(TCPDeviceList ParentList, VirtualPortConnectionDelegate VPConnected, VirtualPortConnectionDelegate VPDisconnected, OnStatusChangedDelegate OnStatusChangedHandler, SessionEndedDelegate OnSessionEnded, InfoMessageEventHandler InfoMessage)
        {
            this.ParentList = ParentList;
            VirtualPortConnected = VPConnected;
            VirtualPortDisconnected = VPDisconnected;
            SessionEnded = OnSessionEnded;
            this.OnStatusChangedHandler = OnStatusChangedHandler;
            this.InfoMessage = InfoMessage;


            GSMContactInfoList = new System.Collections.Generic.List<ContactInformation>();

            InitializeWorkers();
        }

        /// <summary>
        /// Helper method to hudl the worker Initialization
        /// </summary>
        protected void InitializeWorkers()
        {
            // All three connection delegates must be set before the workers are created.
            if (!Initialized) throw new Exception("Some TCPIPConnection parameters were null");

            ConnectionWorker = new BackgroundWorker();
            ConnectionWorker.WorkerSupportsCancellation = true;
            ConnectionWorker.DoWork += ConnectionWorker_DoWork;
            ConnectionWorker.RunWorkerCompleted += ConnectionWorker_RunWorkerCompleted;

            ListenerWorker = new BackgroundWorker();
            ListenerWorker.WorkerSupportsCancellation = true;
            ListenerWorker.DoWork += Listener_DoWork;
            ListenerWorker.RunWorkerCompleted += Listener_RunWorkerCompleted;

            PipeWorker = new BackgroundWorker();
            PipeWorker.WorkerSupportsCancellation = true;
            PipeWorker.DoWork += PipeWorker_DoWork;
            PipeWorker.RunWorkerCompleted += PipeWorker_RunWorkerCompleted;

        }

        /// <summary>
        /// Helper method to stop a running pipe worker and wait until it has finished
        /// </summary>
        protected void InitializePipeWorker()
        {
            // Blocks the caller in 100 ms steps until the pipe worker stops, because a busy
            // BackgroundWorker cannot be restarted.
            if (PipeWorker != null && PipeWorker.IsBusy)
            {
                PipeWorker.CancelAsync();

                while (PipeWorker.IsBusy) System.Threading.Thread.Sleep(100);
            }
         
        }

        #endregion Initialization Methods

        #region VirtualPort Methods

        /// <summary>
        ///     Initializes the virtual port so DataNet can read.
        /// </summary>
        /// <returns>Returns true if Ready.</returns>
        protected bool InitializePort()
        {
            try
            {
                WriteToLog("Port opened. VirtualPortConnected event fired");

                //// Port opened fire this event so that device acknowledges connection
                VirtualPortConnected(this);
                Ready = true; //// data can be sent now
            }
            catch (Exception wException1)
            {
                WriteToLog("@InitializePort " + wException1.Message);
            }

            return Ready;
        }

        /// <summary>
        ///     Action to perform when data is read from the port
        /// </summary>
        /// <param name="Data">Data read.</param>
        protected void OnDataFromPort(string Data)
        {
            WriteToLog("Data Received: " + Data);
        }

        /// <summary>
        /// Fired when the connection is dropped, either by quit of the user or a fluke happens
        /// </summary>
        public void OnConnectionDropped()
        {
            // A drop during an ongoing connect attempt is ignored; the connect and listener
            // workers handle their own failures.
            if (Connecting)
                return;
            //// Dont close until connection already established.
            //// Only close if already connected.

            if (Connected)
                Close(false);

            Connected = false;
            Ready = false;
            this.ServerResponse = ServerResponseEnum.Idle;
            OnStatusChanged();

            WriteToLog("Reconnect? " + KeepConnectionAlive.ToString());
            //// Connection was dropped so set the flag to connect again
            if (KeepConnectionAlive)
                Reconnect();       

        }

        #endregion

        #region Device Events

        /// <summary>
        /// Fired when the device is offline, this happens because the port statusen fired false, 
        /// and the OnlineDevice property also fired false
        /// </summary>
        /// <param name="sender">Device that fired the event</param>
        /// <param name="Offline">State as per bool</param>
 
        public void OnDeviceOffline(object sender, bool Offline)
        {
            if (Offline)
            {
                WriteToLog("OFFLINE");
                OnConnectionDropped();
            }


            //// Ignore online state changes, since they are already managed
        }
        #endregion

        private void WriteToLog(string Msg)
        {
            InfoMessage(this, new InfoMessageEventArgs("\r\n## DEV ## Device [" + SerialNumber + "]:" + Msg, false));
        }

        #region Connection Listener Control

        /// <summary>
        ///     Listen for ACK from server. connections are managed on a high level by the server
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Background worker argument event.</param>
        private void Listener_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Result starts as WaitingToConnect so the outer loop runs at least once; it only
                // leaves that state on a Connected or Reconnect reply, or by returning or
                // throwing.
                e.Result = ServerResponseEnum.WaitingToConnect;

                int Dalay = 0;
                try
                {
                    // The worker argument is a delay in seconds, applied before every read round;
                    // a missing or non-numeric argument keeps it at 0.
                    Dalay = Convert.ToInt16(e.Argument); /*one time dalay 0 or more*/ //// default value
                }
                catch (Exception)
                {

                }

                while ((ServerResponseEnum)e.Result == ServerResponseEnum.WaitingToConnect)
                {
                    System.Threading.Thread.Sleep(Dalay * 1000);

                    if (ListenerWorker.CancellationPending) return;

                    Byte[] buffer = new Byte[1024];

                    int BytesSent;
                    string TrimmedString = string.Empty;
                    // Reset to Error each round so that a reply whose first three characters are
                    // not a number is treated as an invalid command.
                    ServerResponse = ServerResponseEnum.Error;
                    int AttemptsMade = 0;
                    // Reads until some text arrives or 25 zero-byte receives happen in a row; any
                    // non-empty receive resets the counter.
                    while (TrimmedString == string.Empty && AttemptsMade < MAXIMUM_NUMBER_OF_EMPTY_PACKETS)
                    {
                        buffer = new Byte[1024];

                        ////Empty packets are counted and ignored while waiting for the next packet.
                        BytesSent = server.Receive(buffer);

                        if (BytesSent == 0)
                        {
                            AttemptsMade++;
                        }
                        else
                        {
                            AttemptsMade = 0;
                        }

                        TrimmedString = Encoding.ASCII.GetString(buffer, 0, BytesSent);

                        try
                        {
                            // The reply code is the first three ASCII characters, e.g. "310 ..."
                            // gives 310, which is Waiting; text shorter than three characters
                            // throws and leaves Error.
                            ServerResponse = (ServerResponseEnum)Convert.ToUInt16(TrimmedString.Substring(0, 3));
                            WriteToLog(TrimmedString);
                        }
                        catch (Exception)
                        {
                        }
                    }

               
                    // If all 25 receives were empty, the server has closed the connection and the
                    // listener stops.
                    if (TrimmedString == string.Empty) return;
                    switch (ServerResponse)
                    {
                        case ServerResponseEnum.Error:
                            //// Invalid server command, listens for further command  
                            WriteToLog("Invalid server command. Awaiting further commands from server...");
                            break;
                        case ServerResponseEnum.Connected:
                            e.Result = ServerResponseEnum.Connected;
                            break;//// Normal connection attempt established.
                        case ServerResponseEnum.Waiting: //// Merely to keep the connection tunnel active
                            // From now on every further read round waits 30 seconds first.
                            Dalay = 30;
                            break;
                        case ServerResponseEnum.Reconnect:
                            // Result becomes Reconnect, which ends the loop, and the completed
                            // handler then reconnects instead of closing.
                            e.Result = ServerResponseEnum.Reconnect;//// so that to dont close again
                            int SleepMinutes = 0;
                            // The digits after the three-character code give the minutes to sleep;
                            // e.g. "510 10" sleeps 10 minutes, and unparsable text falls back to
                            // 5.
                            GetSleepMinutes(ref SleepMinutes, TrimmedString.Substring(3));
                            System.Threading.Thread.Sleep(SleepMinutes * 60 * 1000);
                            break;
                        default:
                            // Codes outside the enum, and values such as 0 or 1, throw here; the
                            // outer catch only logs, so the worker ends with Result still
                            // WaitingToConnect, which the completed handler treats as a plain
                            // stop.
                            throw new Exception("Unrecognized server message");
                    }

                    OnStatusChanged();
                }
            }
            catch (Exception wException1)
            {
                WriteToLog("@Listener_DoWork " + wException1.Message);
            }
        }

        private void GetSleepMinutes(ref int SleepMinutes, string stringData)
        {
            try
            {
                // Convert.ToInt16 throws on an empty or out-of-range digit string, and the catch
                // turns that into the 5 minute default.
                SleepMinutes = Convert.ToInt16(Utilities.ExtractNumbers(stringData));
            }
            catch (Exception)
            {
                SleepMinutes = 5;
            }
            
        }

        private void Listener_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)

        {
            ServerResponseEnum Response = ServerResponseEnum.Error;
            try
            {
                // The cast throws when Result is missing, for example when DoWork threw, and
                // Response then stays Error.
                Response = (ServerResponseEnum)e.Result;

            }
            catch (Exception)
            {
                // ignored
            }

            switch (Response)
            {
                case ServerResponseEnum.Connected:
                    Connected = true; //// flag connected
                    Connecting = false;
                    // A port that fails to initialize triggers a full reconnect, but the pipe
                    // worker below is still restarted.
                    if (!InitializePort()) TryToReconnect();
                    // Waits for any previous pipe worker to stop before RunWorkerAsync, which
                    // throws if the worker is still busy.
                    InitializePipeWorker();
                    PipeWorker.RunWorkerAsync(); //// start pipe worker
                    break;
                case ServerResponseEnum.Reconnect:
                    if (KeepConnectionAlive) TryToReconnect();
                    else Connecting = false;
                    break;
                default:
                    Connecting = false;
                    break;
            }
        }

        private void PipeWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bool Closed = false;
            try
            {
                Closed = (bool)e.Result;
            }
            catch (Exception)
            {
                // ignored

            }

            // Result is true only when the pipe loop ended through cancellation; a socket error or
            // a missing result counts as an unexpected drop.
            if (!Closed)//not closed by application voluntarily
            {
                VirtualPortDisconnected(this);
                OnConnectionDropped();
            }
        }

        #endregion Connection Manager

        #region Connection Pipe Control

        /// <summary>
        ///     The pipe worker is constantly listening and sending data to and from the ports and the server.
        /// </summary>
        /// <param name="sender">Sender of the event </param>
        /// <param name="e">Background worker argument event.</param>
        private void PipeWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Stays false if the loop leaves through the catch, which marks the end as involuntary
            // for the completed handler.
            e.Result = false;
            while (!PipeWorker.CancellationPending)
            {
                //// If device wasn't initialized (virtual port) then the data is simply ignored. 
                if (Ready)
                {
                    byte[] buffer = new byte[1024];
                    int bytesRead;

                    try
                    {
                        //// Blocking call, won't continue unless data received 
                        bytesRead = server.Receive(buffer);
                     
                        // A zero-byte receive usually means the peer closed the socket; the pipe
                        // then ends as a drop.
                        if (bytesRead == 0)
                              return;//The peer closed the connection

                        var Data = new byte[bytesRead];
                        Array.Copy(buffer, Data, bytesRead);

                        OnDataReceived(Data);
                    }
                    catch
                    {
                        // Any receive or handler failure ends the pipe with Result false, which
                        // leads to VirtualPortDisconnected and a drop.
                        return;
                    }
                }
                else System.Threading.Thread.Sleep(1000); //// wait a little for the port to be actually initialized...
            }

            e.Result = true;
        }

        #endregion Connection Pipe Control

        #region Connection Open & Close Set

        /// <summary>
        /// Background worker for the connection, when complete the connectionpipe initializes or the device fails/closes
        /// </summary>
        /// <param name="sender">ant qty</param>
        /// <param name="e">ant qty</param>
        private void ConnectionWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            
        }

        /// <summary>
        ///     Connects manager method, tries every address and retries up to 5 times with a 5 seconds pause
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Background worker argument event.</param>
        private void ConnectionWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            Connecting = true;
            Connected = false;

            // The address list is tried once, followed by up to RETRIES_CONST further passes with
            // 5 seconds between them, so at most 6 passes in total.
            int retries = RETRIES_CONST;

            while (true)
            {
                foreach (IPAddress address in IPs)
                {
                    IPEndPoint remoteEP = new IPEndPoint(address, (int)Port);

                    // Create a TCP/IP  socket.
                    try
                    {
                        server = new Socket(remoteEP.AddressFamily,
                            SocketType.Stream,
                            ProtocolType.Tcp);
                        // The 240000 ms receive timeout (4 minutes) also bounds each blocking
                        // Receive in the listener and pipe workers.
                        server.ReceiveTimeout = 240000;

                        // Connect the socket to the remote endpoint. Catch any errors.
                        server.Connect(remoteEP);
                    }
                    catch (Exception wException1)
                    {
                        // A connect failure during cancellation leaves the worker immediately,
                        // skipping the retries.
                        if (ConnectionWorker.CancellationPending) { Connecting = false; return; }

                        WriteToLog("@ConnectionWorker_DoWork " + wException1.Message);
                    }

                    // The first address that accepts the connection wins, and the remaining
                    // addresses are not tried.
                    if (server.Connected) break;
                }

                //// Issent if finished on first try
                if (server == null || server.Connected || retries <= 0) break;

                if (ConnectionWorker.CancellationPending) { Connecting = false; return; }
                WriteToLog("Entering 5 sec sleep...");

                System.Threading.Thread.Sleep(5000); //// 5 seconds

                retries--;
            }

            // Retries at 0 without a connection means every pass failed; the message box blocks this
            // background thread until it is dismissed, and then the exception ends the worker.
            if (retries == 0 && !server.Connected)
            {
                Connecting = false;
                var ErrorMSg = SettingsFile.BaseSettings.GetString("MSG1601") + Address + ":" + Port;
                MessageBox.Show(ErrorMSg);
                throw new Exception(ErrorMSg);
            }

            // The greeting must go out before the listener starts, since the server only replies
            // with codes after it.
            SendHelloCommand();

            ListenerWorker.CancelAsync();

            while (ListenerWorker.IsBusy) System.Threading.Thread.Sleep(500);

            ListenerWorker.RunWorkerAsync(0/*one time delay if so*/); //// start listener thread
        }

        /// <summary>
        /// Sends the greeting with the software version and the serial number to the server
        /// </summary>
        private void SendHelloCommand()
        {
            // Format is "HEY [Ver:<version>][L4 Ser:<serial>];", sent as ASCII.
            string Hi = "HEY [Ver:" + SoftwareVersion + "][L4 Ser:" + SerialNumber + "];";
            server.Send(Encoding.ASCII.GetBytes(Hi));
        }

        /// <summary>
        ///     Closes the connection
        /// </summary>
        /// <param name="CancelKeepConnectionAlive">Set keep to false</param>
        public void Close(bool CancelKeepConnectionAlive)
        {
            try
            {
                WriteToLog("Starting Closing process...");
                //// keeps connection closed when communication port is closed
                WriteToLog("KeepConnectionAlive1 = false");

                if (CancelKeepConnectionAlive) KeepConnectionAlive = false; //// Only happens when pressing the cancel button

                // Canceling is cleared the next time Status is read, so the busy message is shown
                // only once.
                Canceling = true;

                if (ConnectionWorker != null) if (ConnectionWorker.IsBusy) ConnectionWorker.CancelAsync();

                if (ListenerWorker != null) if (ListenerWorker.IsBusy) ListenerWorker.CancelAsync();

                if (PipeWorker != null) if (PipeWorker.IsBusy) PipeWorker.CancelAsync();

                // Closing the socket makes blocking Receive calls in the workers throw, which is
                // what actually stops them; CancelAsync only sets a flag.
                if (server != null) server.Close();

                WriteToLog("Closed.");
            }
            catch (Exception wException1)
            {
                WriteToLog("@Close " + wException1.Message);
            }
        }

        #endregion Connection Open & Close Set

        #region Data Read Methods

        /// <summary>
        ///     Writes the specified buffer to the device
        /// </summary>
        /// <param name="buf">Buffer to send.</param>
        /// <returns>If successfull.</returns>
        public bool Write(byte[] buf)
        {
            try
            {
                WriteToLog("Sent: " + BitConverter.ToString(buf));
                return buf.Length == server.Send(buf);
            }
            catch (Exception wException1)
            {
                WriteToLog("@Write " + wException1.Message);

                return false;
            }
        }

        #endregion Data Read Methods

        #region Reconnnect Method

        /// <summary>
        ///     Reconnets to the COM port
        /// </summary>
        /// <param name="ComPort">The alloceated com port</param>
        public void Reconnect(int ComPort)
        {
            AllocatedComPort = ComPort;
            TryToConnect();
        }

        /// <summary>
        ///     Attempts to reconnect to the port
        /// </summary>
        public void Reconnect()
        {
            TryToReconnect();
        }

        /// <summary>
        ///     Tries to connect to the TCP/IP server, if it is already connecting does nothing.
        /// </summary>
        protected void TryToConnect()
        {
            if (!Connecting) // Only attempt to reconnect if not connecting already
                TryToReconnect();
        }

        /// <summary>
        ///     Tries to reconnect.
        /// </summary>
        protected void TryToReconnect()
        {
            // An unverified parent list with a non-empty address stops any further automatic
            // reconnects.
            if (!Valid && Address != string.Empty)
            {
                WriteToLog("KeepConnectionAlive2 = false");
                KeepConnectionAlive = false;

                WriteToLog("Connection closed permanently due to invalid address");
            
                return;
            }

            // Closing without clearing KeepConnectionAlive lets the next connect run reopen it.
            Close(false); //// Keeps connection alive

            ConnectionWorker.CancelAsync();

            while (ConnectionWorker.IsBusy) System.Threading.Thread.Sleep(1000);
            WriteToLog("KeepConnectionAlive3 = TRUE");
            KeepConnectionAlive = true; //// Dont allow the connection to be closed by idle

            ConnectionWorker.RunWorkerAsync();
        }

        #endregion Reconnnect Method

        #region OnStatusChanged

        /// <summary>
        ///     Signals some changed on the device status change
        /// </summary>
        protected void OnStatusChanged()
        {
            if (OnStatusChangedHandler != null) OnStatusChangedHandler(SerialNumber, Status);
        }

        #endregion OnStatusChanged

        #region GSM Methods

        /// <summary>
        ///     Fills the contact list from the given phone numbers, adding unknown numbers as new contacts
        /// </summary>
        /// <param name="PhoneNumbers">The telephone number.</param>
        public void PopulatePhoneNumbers(params string[] PhoneNumbers)
        {
            // The list is rebuilt from scratch, and empty strings are skipped.
            GSMContactInfoList.Clear();

            foreach (String wPhoneNumber in PhoneNumbers)
            {
                if (wPhoneNumber == string.Empty) continue;

                var NumericPhoneNumber = Utilities.ExtractNumbers(wPhoneNumber);
                // Numbers are compared after extracting their digits only, so different formats of
                // the same number match.
                var ContactInfos = SettingsFile.BaseSettings.ContactsInfoList.Cast<ContactInformation>().Where(contact => Utilities.ExtractNumbers(contact.PhoneNumber) == NumericPhoneNumber).ToArray();

                if (ContactInfos.Length > 0)
                {
                    // If several stored contacts share the number, only the first one is used.
                    GSMContactInfoList.Add(ContactInfos[0]);
                                                       
                }
                else //// Create Temporal Dummy Entry
                {
                    var Info = new ContactInformation { PhoneNumber = NumericPhoneNumber, Name = SettingsFile.BaseSettings.GetString("MSG1575") };
                    // Unknown numbers are added permanently to the global contacts list, so a
                    // repeat call finds them instead of creating a duplicate.
                    SettingsFile.BaseSettings.ContactsInfoList.Add(Info);
                    GSMContactInfoList.Add(Info);
                }

			}
        }

        #endregion


        public void OnSessionEnded(bool Reconnect)
        { }

        #region ISerializable Members

        /// <summary>
        ///     Deserializes the specified information
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="ctxt">Context.</param>
        public TCPToComDevice(SerializationInfo info, StreamingContext ctxt)
        {
            // Only the serial number is serialized; delegates, the parent list and workers must be
            // restored through InitializeDelegates after deserialization.
            try
            {
                SerialNumber = (string)info.GetValue("SerialNumber", typeof(string));
            }
            catch (Exception wException1)
            {
                // During deserialization InfoMessage is still null, so this logging call would
                // itself throw.
                WriteToLog("@Deserialization " + wException1.Message);
            }
        }

        /// <summary>
        ///     Deserializes the object post processign
        /// </summary>
        /// <param name="ctxt">Context.</param>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserialized(StreamingContext ctxt)
        {
            //// Nothing
        }

        /// <summary>
        ///     Runs after deserialization
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        public void OnDeserialization(object sender)
        {
            ////Nothing to do for now    
        }

        /// <summary>
        ///     Serializes the data
        /// </summary>
        /// <param name="info">Info.</param>
        /// <param name="ctxt">Context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("SerialNumber", SerialNumber, typeof(string));
                
            }
            catch (Exception wException1)
            {
                WriteToLog("@Serialization " + wException1.Message);
            }
        }
        #endregion
    }
}
