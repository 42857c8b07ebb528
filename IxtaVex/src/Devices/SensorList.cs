/*
 * Typed list of sensor information entries with constructors that copy from other collections,
 * plus a lookup that reads or replaces an entry by its sensor type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;
using IxtaVex.Sensors;

namespace IxtaVex.Devices
{
   [EditorBrowsable(EditorBrowsableState.Never)]
   [Browsable(false)]
   [Serializable]
   public class SensorList<T> : SList<T> 
      where T : SensorInformation
   {
      public SensorList() : base() { }
      public SensorList(ArrayList collection) : base(collection) { }
      public SensorList(SensorList<T> collection) : base(collection) { }
      public SensorList(List<T> collection) : base(collection) { }
      public SensorList(SList<T> collection) : base(collection) { }
      public SensorList(IEnumerable<T> collection) : base(collection) { }

      /// <summary>
      /// The getter returns the first entry whose SensorType has the same ToString name as type and
      /// throws IndexOutOfRangeException when none does. The setter compares with == instead,
      /// overwrites only the first matching slot, and throws when no slot matches.
      /// </summary>
      public T this[SensorTypeEnum type]
      {
         get
         {
            return (from T sensorinfo
                    in this
                    where sensorinfo.SensorType.ToString() == type.ToString()
                    select sensorinfo).ToArray<T>()[0];
         }
         set
         {
            for (int i = 0; i < this.Count; i++)
            {
               T Element = this[i];
               if (Element.SensorType == type)
               {
                  this[i] = value;
                  return;
               }
            }
            throw new Exception("SensorType not found");
         }
      }

      public SensorList(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
      {
         
      }

   }
}
