using System;
using System.Collections.Generic;

namespace DorbeRio.Devices
{
  /// <summary>
  /// These are the Device Types for each MicroLog device that has been produced 
  /// </summary>
  public class DeviceTypes
  {
    /// <summary>
    /// The list of valid device types
    /// </summary>
    public enum Enums : byte
    {
      /// <summary>
      /// Device Type for EC500 temperature only logger
      /// </summary>
      EC500 = 0x01,
      /// <summary>
      /// Device Type for EC550 temperature & humidity logger
      /// </summary>
      EC550 = 0x05,
      /// <summary>
      /// Device Type for EC800 temperature only logger
      /// </summary>
      EC800 = 0x10,
      /// <summary>
      /// Device Type for EC800 temperature only logger
      /// </summary>
      EC800_16Bit = 0x11,
      /// <summary>
      /// Device Type for EC850 temperature & humidity logger
      /// </summary>
      EC850 = 0x15,
      /// <summary>
      /// Device Type for EC850 temperature & humidity logger
      /// </summary>
      EC850_16Bit = 0x16,
      /// <summary>
      /// Device Type for MicroLite II Temperature Logger
      /// </summary>
      MicroLite2_Temp = 0xA0,
      /// <summary>
      /// Device Type for MicroLite II Temperature & humidity Logger
      /// </summary>
      MicroLite2_Temp_RH = 0xA2,
      /// <summary>
      /// Device Type for MicroLite II NTC Logger
      /// </summary>
      MicroLite2_NTC10k = 0xA5,
      /// <summary>
      /// Device Type for MicroLite II PT100 Logger
      /// </summary>
      MicroLite2_PT100 = 0xA6,
      /// <summary>
      /// Device Type for MicroLite II 4-20mA Logger
      /// </summary>
      MicroLite2_4to20mA = 0xA7,
      /// <summary>
      /// Device Type for MicroLite II 0-10V Logger
      /// </summary>
      MicroLite2_0to10V = 0xA8,
      /// <summary>
      /// Device Type for MicroLite I Temperature Logger
      /// </summary>
      MicroLite1 = 0xB0,
      /// <summary>
      /// Device Type for PicoLite Logger
      /// </summary>
      PicoLite = 0xC0,
      /// <summary>
      /// Device Type for WiPER RFID Logger
      /// </summary>
      WiPER = 0xC1,
      /// <summary>
      /// Device Type for PicoLite Temperature/Humidity Logger
      /// </summary>
      PicoLite2 = 0xC2,
    };

    /// <summary>
    /// Bit size
    /// </summary>
    public const Byte BIT12 = 1;
    /// <summary>
    /// Bit size
    /// </summary>
    public const Byte BIT16 = 2;
    /// <summary>
    /// Bit size
    /// </summary>
    public const String BIT16_STRING = "_16Bit";

    /// <summary>
    /// The names that are associated with each device type
    /// </summary>
    public static readonly Dictionary<Enums, String> Names;
    /// <summary>
    /// There is one entry per enum member, in ascending code order. The two "EC800" and two "EC850"
    /// entries give the 12-bit and 16-bit codes the same display name.
    /// </summary>
    private static readonly String[] pNames = {"EC500", "EC550", "EC800", "EC800",
      "EC850", "EC850", "MicroLite II Temperature", "MicroLite II Temperature/RH",
      "MicroLite II NTC", "MicroLite II PT100", "MicroLite II Current 4-20mA",
      "MicroLite II Voltage 0-10V", "MicroLite I", "PicoLite", "WiPER", "PicoLite II"};

    /// <summary>
    /// Static constructor
    /// </summary>
    static DeviceTypes()
    {
      // Names is built once, in the static constructor. Names.Add throws if an enum value repeats,
      // so each code must stay unique.
      Names = new Dictionary<DeviceTypes.Enums, String>();
      Int32 i = 0;
      foreach (Enums item in Enum.GetValues(typeof(Enums)))
      {
        // pNames is matched to the enum by position, and Enum.GetValues returns members in
        // ascending byte order. A new enum member therefore needs a name at the same index, or
        // every later name shifts; if there are more members than names, this throws
        // IndexOutOfRangeException.
        Names.Add(item, pNames[i++]);
      }
    }

    /// <summary>
    /// Maps a 12-bit type to its 16-bit member by adding "_16Bit" to the member name. For example,
    /// EC800 (0x10) becomes EC800_16Bit (0x11). For a type with no such member, such as EC500,
    /// Enum.Parse throws ArgumentException.
    /// </summary>
    public static Enums ConvertTo16Bit(Enums DeviceType)
    {
      // Enum.GetName returns null for a value that is not a member, so the name parsed is just
      // "_16Bit" and the parse fails.
      String DeviceTypeString = Enum.GetName(typeof(Enums), DeviceType) + BIT16_STRING;
      return (Enums)Enum.Parse(typeof(Enums), DeviceTypeString);
    }
  }
}
