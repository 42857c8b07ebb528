/*
 * Holds a static table of external-sensor display units, each pairing a text label with its
 * ExternalSensorUnitEnum value, filled once by the static constructor. The two lookups search this
 * list by label or by enum value and return the first match, or null when nothing matches.
 */
using IxtaVex.Sensors;
using System;
using System.Collections.Generic;

namespace DorbeRio.Definitions.EC8xx
{
  public class SensorDefinitions
  {
    public static List<UnitType> DefaultUnits = new List<UnitType>();

    static SensorDefinitions()
    {
      DefaultUnits.Add(new UnitType("mS", ExternalSensorUnitEnum.mS));
      DefaultUnits.Add(new UnitType("V", ExternalSensorUnitEnum.V));
      DefaultUnits.Add(new UnitType("mA", ExternalSensorUnitEnum.mA));
      DefaultUnits.Add(new UnitType("pH", ExternalSensorUnitEnum.pH));
      DefaultUnits.Add(new UnitType("RH", ExternalSensorUnitEnum.RH));
      DefaultUnits.Add(new UnitType("°C", ExternalSensorUnitEnum.C));
      DefaultUnits.Add(new UnitType("°F", ExternalSensorUnitEnum.F));
    }

    public static UnitType GetDefaultUnit(String Name)
    {
      // The label comparison is exact and case-sensitive, so "c" does not find the "°C" entry.
      return DefaultUnits.Find(x => x.Name == Name);
    }

    public static UnitType GetDefaultUnit(ExternalSensorUnitEnum Type)
    {
      // Any enum value outside the seven added above yields null.
      return DefaultUnits.Find(x => x.Type == Type);
    }
  }

  public class UnitType
  {
    public String Name { get; private set; }
    public ExternalSensorUnitEnum Type { get; private set; }
    public UnitType(string Name, ExternalSensorUnitEnum Type)
    {
      this.Name = Name;
      this.Type = Type;
    }
  }
}
