/*
 * Serializable list of device communication protocols, starting with None.
 */
using System;

namespace DorbeRio.Settings
	{
	[Serializable]
	public enum ProtocolTypeEnum
		{
		None,
		ML1,
		EC8xx,
		EC8xx_16Bit,
		MicroLiteIITemp,
		MicroLiteIITempRH,
		MicroLiteIIExt,
    PicoLite,
		}
	}
