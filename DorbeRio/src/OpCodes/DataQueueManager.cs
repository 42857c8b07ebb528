/*
 * Assembles a report that may arrive in several byte chunks and queues it as one DataOpCodePair
 * once the collected byte count reaches the expected size. AddPendingCommand starts a report with
 * its opcode and size, Append adds later chunks, and ShelvePendingCommand enqueues the bytes and
 * clears the buffer for the next report.
 */
using System;
using System.Collections.Generic;


namespace DorbeRio.OpCodes
{
	public class DataQueueManager<T> : Queue<DataOpCodePair<T>>
	{
		private int ReportSize;
		private T OpCode;

		private List<byte> PendingData = new List<byte>();

		public bool IsPending
		{
			// Pending means some bytes are held but their count is not exactly ReportSize, e.g.
			// size 10 with 4 bytes held is pending and 10 held is not.
			get { return PendingData.Count > 0 && PendingData.Count != ReportSize; }
		}

		public void AddPendingCommand(T OpCode, byte[] data, int ReportSize)
		{
			// in theory a pending command cannot exist since...
			// if such a conition exist, it would mean that the commands are not interleaving properly
			if (IsPending)
				Initialize();
			this.OpCode = OpCode;
			PendingData.AddRange(data);
			this.ReportSize = ReportSize;
			if (PendingData.Count > 0 && !IsPending)
				ShelvePendingCommand();
		}

		private void Initialize()
		{
			this.OpCode = default(T);
			PendingData.Clear();
			this.ReportSize = 0;
		}

		public void Append(byte[] data)
		{
			if (IsPending)
			{
				PendingData.AddRange(data);
				if (!IsPending)
					ShelvePendingCommand();
			}
			else
				throw new Exception("There is no outstanding data array");
		}

		private void ShelvePendingCommand()
		{
			this.Enqueue(new DataOpCodePair<T>(OpCode, PendingData.ToArray()));
			PendingData.Clear();
			this.ReportSize = 0;
		}
	}
}
