/*
 * Pairs an opcode of any type T with its data bytes and a pending flag; the two-argument
 * constructor always marks the pair as complete.
 */
namespace DorbeRio.OpCodes
{
	public class DataOpCodePair<T>
	{
		public bool Pending 
		{
			get { return _Pending; } 
			private set{ _Pending = value; }
		}
		private bool _Pending = true;

		public T OpCode { get; set; }
		public byte[] data { get; set; }

		public DataOpCodePair(T OpCode, byte[] data)
		{
			this.OpCode = OpCode;
			this.data = data;
			this.Pending = false;
		}

		public DataOpCodePair(T OpCode, byte[] data, bool Pending)
		{
			this.OpCode = OpCode;
			this.data = data;
			this.Pending = Pending;
		}


		/// <summary>
		/// Sums every byte except the last and compares the low 8 bits of the sum with the last
		/// byte, e.g. data {1, 2, 3} passes because 1 + 2 = 3; an empty array throws at the final
		/// index.
		/// </summary>
		public bool ValidCRC()
		{
			int crc = 0;
			for (int i = 0; i < data.Length - 1; i++)
				crc += data[i];
			return ((crc % 256) == data[data.Length - 1]);
		}
	}
}
