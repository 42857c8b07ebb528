namespace DorbeRio.OpCodes.ML1
	{
	/// <summary>
	/// ML1 command codes, stored as long because several values, such as 0xC14492EB, exceed the int
	/// range.
	/// </summary>
	public enum OpCodeSendEnum : long
		{
		Setup = 0x0F92EB00,
		Status = 0x6DF092EB,
		Run = 0x27AA92EB,
		Stop = 0xC14492EB,
		Download = 0xD25592EB,
		SetSN = 0x3792EB00,
		SetCelsius = 0xEF7292EB,
		SetFahrenheit = 0xF07392EB,
		SwitchToTestMode = 0xED7092EB,
		SetNTCParameters = 0x3992EB00
		}
	}
