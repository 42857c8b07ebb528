/*
 * Abstract base for one download operation. It holds the command to send, the address range and
 * start time read from the device's reply, and the packet count derived from them. Device
 * subclasses supply the report layout, the ack parsing and the Anew, Next and Cancel calls. The
 * Command setter enforces one transition rule that every subclass inherits.
 */
using System;

using DorbeRio.Settings;
using DorbeRio.Devices;

namespace DorbeRio.OpCodes.Generic
{
	[Serializable]
	public abstract class Download : OpCode
	{
		#region Constructors

		public Download(MicroXDevice deviceInfo, ProtocolTypeEnum ProtocolType) : base(deviceInfo, ProtocolType) { }

		#endregion

		#region Enumerable Types

		#region DownloadCommand

		/// <summary>
		/// Commands sent to the device with a download request
		/// </summary>
		public enum DownloadCommandEnum : byte
		{
			/// <summary>
			/// Subclasses write these values directly as the command byte of the outgoing report,
			/// so the numeric values must stay as they are.
			/// </summary>
			Next = 0,
			Anew = 1,
			Cancel = 2,
			GetDownloadInfo = 3
		}

		#endregion

		#region MessageType

		public enum MessageTypeEnum : int
		{
			NumberOfPackets = 0,
			MemoryFull = 1,
			EndOfPackets = 15,
			EndOfCycleReached = 16
		}

		#endregion

		#endregion

		#region Private Properties

		private DownloadCommandEnum _Command;
		private UInt32 _NumberOfPackets;
		private MessageTypeEnum _MessageType;
		private DorbeRio.OpCodes.Time _StartTimeDate;

		#endregion

		#region Public Properties		

		public string Name { get; set; }
		
		public DorbeRio.OpCodes.Time StartTimeDate
		{
			get { return _StartTimeDate; }
			set { _StartTimeDate = value; }
		}
		
		public UInt16 StartAddress { get; protected set; }
		
		public UInt16 AbsEndAddress { get; protected set; }
		
		public UInt16 EndAddress { get; protected set; }
		
		public MessageTypeEnum MessageType
		{
			get { return _MessageType;}
			set { _MessageType = value;}
		}
		
		public UInt32 NumberOfPackets
		{
			get { return _NumberOfPackets; }
			set { _NumberOfPackets = value; }
		}
		
		public DownloadCommandEnum Command
		{
			get { return _Command; }
			set
			{
				// Once Cancel is set, a later Next is silently ignored, while any other command
				// replaces it. For example, Cancel followed by Next leaves Cancel, but Cancel
				// followed by Anew gives Anew. Setting Anew also resets NumberOfPackets to 0 until
				// the next ack recomputes it.
				if (_Command != DownloadCommandEnum.Cancel || value != DownloadCommandEnum.Next)
				{
					_Command = value;
					if (value == DownloadCommandEnum.Anew) NumberOfPackets = 0; 
				}
			}
		}
		
		public GenericOpCodeEnum GenericCommand
		{
			get
			{
				// GetDownloadInfo has no case of its own, so it falls into the default branch and
				// reports as Download, the same as Anew.
				switch (this.Command)
				{
					case DownloadCommandEnum.Cancel:
						return GenericOpCodeEnum.DownloadCancel;
					case DownloadCommandEnum.Next:
						return GenericOpCodeEnum.DownloadNext;
					case DownloadCommandEnum.Anew:
					default:
						return GenericOpCodeEnum.Download;
				}
			}
		}	

		#endregion
				
		#region Public Methods
			
		#region Private OpCode Functions
		protected abstract void PopulateMessageType(ref int Index);
		protected abstract void PopulateDownloadInfo( ref int Index);
		#endregion Private OpCode Functions

		#region Public OpCode Calls

		public abstract void Anew();
		public abstract void Next();
		public abstract void Cancel();

		#endregion

		/// <summary>
		/// Throws unless a subclass overrides it; subclasses that support it set Command to
		/// GetDownloadInfo and send.
		/// </summary>
		public virtual void GetDownloadInfo()
		{
			throw new NotSupportedException();
		}
		
		#endregion

	}
}
