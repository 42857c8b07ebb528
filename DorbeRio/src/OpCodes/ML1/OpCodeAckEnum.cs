namespace DorbeRio.OpCodes.ML1
	{
	/// <summary>
	/// ML1 reply codes stored as long; zero marks an opcode that was not found.
	/// </summary>
	public enum OpCodeAckEnum : long
		{
		Status = 0x00E5A55A,
		DataPacket = 0x00E5046B,
		ErrorWrongData = 0x00EB9010,
		ErrorWrongCheckSum = 0x00EB9011,
		OpCodeNotFound = 0x00000000
		}
	}
