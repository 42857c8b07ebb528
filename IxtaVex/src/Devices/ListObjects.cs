/*
 * Keeps a collection of devices and answers lookups over it by serial number, address, network ID,
 * device type or UID. The typed lookups all lead into FindDevices<TType>(string,
 * PropertyMatchEnum). That method reads the chosen property by reflection and compares its string
 * form with the search value. The FindDevice overloads take element 0 of that result and turn any
 * failure into null. Add rejects a device when one with the same runtime type and serial number is
 * already held, and raises OnDeviceAddedToListEvent before storing it; Get, Merge and Replace
 * build on Add, and WhatCanDevicesDo folds per-device capability lists into one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using IxtaVex.Sensors;
using IxtaVex.Settings;

namespace IxtaVex.Devices
{
   /// <summary>
   /// Names of the properties the lookups read by reflection. A PropertyMatchEnum value is cast to
   /// int to index this array, so the enum's numeric values must line up with this order,
   /// SerialNumber at index 0 through UID at index 4.
   /// </summary>
   static class PropertyMatch
   {
      public static readonly string[] PropertyMatchStr = new string[]{
         "SerialNumber",
         "Address",
         "NetworkID",
         "DeviceType",
         "UID"
      };
      
   }

   [Serializable]
   [Browsable(false)]
   [EditorBrowsable(EditorBrowsableState.Never)]
   public class DeviceList<T> : SList<T>, IDeviceList where T : GenericDevice, ISerializable
   {
      /// <summary>
      /// Raised by Add with the new device just before it is stored, and only when it passed the
      /// duplicate check; AddRange(IEnumerable&lt;GenericDevice&gt;) does not raise it.
      /// </summary>
      public event OnDeviceAddedToListDelegate OnDeviceAddedToListEvent;
      /// <summary>
      /// Write-only: pushes the value into each device currently in the list, so devices added
      /// afterwards keep their own setting.
      /// </summary>
      public bool SerializableDataFile { set { foreach (T device in this) device.SerializableDataFile = value; } }

      public DeviceList() : base() { }
      public DeviceList(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

      /// <summary>
      /// Returns the devices of type TType that satisfy match. A device whose predicate throws is
      /// logged and counted as a non-match. When nothing matches, the result is a one-element array
      /// holding default(TType), which is null, so callers see Length 1 rather than 0 and must test
      /// element 0 for null.
      /// </summary>
      public TType[] Find<TType>(Predicate<TType> match) 
                                             where TType : GenericDevice, ISerializable
      {
         Object matches = FindAll(delegate (T gDevice) 
         {
            try
            {
               // The type test runs first, so match only receives devices that really are TType;
               // the cast goes through object because T cannot be converted to TType directly.
               return ((gDevice) is TType) && match((TType)(object)(gDevice));
            }
            catch (Exception ex)
            {
               GenericDevice.WriteToLog("ERROR DeviceList Find<TType>1 - " + ex.Message);
               return false;
            }
         });
         TType[] d = ((List<T>)matches).OfType<TType>().ToArray();
         if (d.Length == 0)
         {
            d = new TType[1] { default(TType) };
         }
         return d;
      }


      /// <summary>
      /// Core lookup behind every typed overload. The property named by MatchType is looked up on
      /// TType, including non-public instance properties, and an empty array comes back if TType
      /// has no such property. Each device's value is turned into a string and compared with Value
      /// by ordinal equality: SerialNumber 1234 matches "1234" but not "01234". Outer failures are
      /// logged and give an empty array, so this method does not return null.
      /// </summary>
      public TType[] FindDevices<TType>(string Value, PropertyMatchEnum MatchType)
                                             where TType : GenericDevice, ISerializable
      {
         try
         {
            BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            Type TypeToSearchFor = typeof(TType);

            PropertyInfo[] ddd = TypeToSearchFor.GetProperties(Flags);
            if (TypeToSearchFor.GetProperty(PropertyMatch.PropertyMatchStr[(int)MatchType], Flags) == null)
               return new TType[0];

            Object matches = FindAll(delegate(T DeviceInfo)
            {
               bool match = false;
               try
               {

                  // The PropertyInfo comes from TType, so GetValue throws for a device that is not
                  // a TType unless the property is declared on a shared base class. That exception
                  // lands in the catch below, and the device simply does not match.
                  object AA = TypeToSearchFor.GetProperty(PropertyMatch.PropertyMatchStr[(int)MatchType], Flags).GetValue(DeviceInfo, null);
                  // A null property value never matches here, even when Value is null.
                  if (AA != null)
                  {
                     match = Value == AA.ToString();
                  }
                  else
                     match = false;
               }
               catch (Exception ex)
               {
                  GenericDevice.WriteToLog("ERROR DeviceList Find<TType>2 - " + ex.Message);
               }
               return match;
            });
            // Devices matched through a property declared on a shared base class may not be TType,
            // and OfType drops them here.
            return ((List<T>)matches).OfType<TType>().ToArray();
         }
         catch (Exception ex)
         {
            GenericDevice.WriteToLog("ERROR DeviceList Find<TType>3 - " + ex.Message);
            return new TType[0];
         }
      }

      /// <summary>
      /// Logger-only variant over the same property table, looking only at public properties
      /// reachable from GenericLogger. Any exception thrown while comparing a logger is logged and
      /// returns null rather than an empty array, and that includes a property name GenericLogger
      /// lacks. A null Value matches a logger whose property is null.
      /// </summary>
      public GenericLogger[] FindDevices(string Value, PropertyMatchEnum MatchType)
      {
         try
         {
            Object matches = FindAll(delegate(T DeviceInfo)
            {
               // Non-logger devices never match. Property values are compared through their string
               // form, so numeric properties compare via ToString.
               if (!(DeviceInfo is GenericLogger))
                  return false;
               object AA = typeof(GenericLogger).GetProperty(PropertyMatch.PropertyMatchStr[(int)MatchType]).GetValue(DeviceInfo, null);
               return Value == (AA == null ? null : AA.ToString());
            });
            return ((List<T>)matches).OfType<GenericLogger>().ToArray();
         }
         catch (Exception ex)
         {
            GenericDevice.WriteToLog("ERROR DeviceList FindDevices - " + ex.Message);
            return null;

         }
         
      }

      // Return the first matched device /////////////////////////////////////

      /// <summary>
      /// Finds the first device matching the given value
      /// </summary>
      /// <param name="Parameter">value to match</param>
      /// <returns>First match is returned</returns>
      public T FindDevice(UInt64 Parameter)
      {
         // Routes to FindDevices<T>(UInt64), which matches on Address. An empty result makes index
         // 0 throw, and the catch turns that into null.
         try
         {
            return (this.FindDevices<T>(Parameter))[0];
         }
         catch (Exception)
         {
            return null;
         }
      }

      /// <summary>
      /// A UInt16 argument selects the NetworkID overload; no match gives null.
      /// </summary>
      public T FindDevice(UInt16 Parameter)
      {
         try
         {
            return (this.FindDevices<T>(Parameter))[0];
         }
         catch (Exception)
         {
            return null;
         }
      }

      /// <summary>
      /// A UInt32 argument selects the SerialNumber overload and returns the first device with that
      /// serial number, or null.
      /// </summary>
      public T FindDevice(UInt32 Parameter)
      {
         try
         {
            return (this.FindDevices<T>(Parameter))[0];
         }
         catch (Exception)
         {
            return null;
         }
      }

      /// <summary>
      /// Matches DeviceType by the enum's ToString name, so any device whose DeviceType prints the
      /// same name is found.
      /// </summary>
      public T FindDevice(System.Enum Parameter)
      {
         try
         {
            return this.FindDevices<T>(Parameter)[0];
         }
         catch (Exception)
         {
            return null;
         }
      }


      /// <summary>
      /// These wrappers only pick the property and write the number in decimal, so SerialNumber
      /// 5000 is searched as "5000".
      /// </summary>
      public TType[] FindDevices<TType>(UInt32 SerialNumber) where TType : GenericDevice, ISerializable
      {
         return FindDevices<TType>(SerialNumber.ToString(), PropertyMatchEnum.SerialNumber);
      }

      public TType[] FindDevices<TType>(UInt16 NetworkID) where TType : GenericDevice, ISerializable
      {
         return FindDevices<TType>(NetworkID.ToString(), PropertyMatchEnum.NetworkID);
      }

      public TType[] FindDevices<TType>(UInt64 Address) where TType : GenericDevice, ISerializable
      {
         return FindDevices<TType>(Address.ToString(), PropertyMatchEnum.Address);
      }

      public TType[] FindDevices<TType>(System.Enum DeviceType) where TType : GenericDevice, ISerializable
      {
         return FindDevices<TType>(DeviceType.ToString(), PropertyMatchEnum.DeviceType);
      }

      public TType[] FindDevices<TType>(string UID) where TType : GenericDevice, ISerializable
      {
         return FindDevices<TType>(UID, PropertyMatchEnum.UID);
      }


      /// <summary>
      /// The non-generic forms search for T itself, so every element of the list is a candidate.
      /// </summary>
      public T[] FindDevices(UInt32 SerialNumber)
      {
         return FindDevices<T>(SerialNumber.ToString(), PropertyMatchEnum.SerialNumber);
      }

      /// <summary>
      /// Narrows in two passes: devices with the serial number are copied into a scratch list,
      /// which is then searched by DeviceType. AddRange bypasses Add, so entries sharing type and
      /// serial number all reach the second pass.
      /// </summary>
      public T[] FindDevices(UInt32 SerialNumber, System.Enum DeviceType)
      {
         DeviceList<T> list = new DeviceList<T>();
         list.AddRange(FindDevices<T>(SerialNumber.ToString(), PropertyMatchEnum.SerialNumber));
         return list.FindDevices<T>(DeviceType);
      }


      public T[] FindDevices(UInt16 NetworkID)
      {
         return FindDevices<T>(NetworkID.ToString(), PropertyMatchEnum.NetworkID);
      }

      public T[] FindDevices(UInt64 Address)
      {
         return FindDevices<T>(Address.ToString(), PropertyMatchEnum.Address);
      }

      public T[] FindDevices(System.Enum DeviceType)
      {
         return FindDevices<T>(DeviceType.ToString(), PropertyMatchEnum.DeviceType);
      }

      public T[] FindDevices(string UID)
      {
         return FindDevices<T>(UID, PropertyMatchEnum.UID);
      }

      /// <summary>
      /// Does nothing for an empty list. Otherwise it passes the manager a GenericDevice list built
      /// by Get, which drops duplicates by type and serial, together with the clicked device.
      /// </summary>
      public void OpenMultiSetupDialog(GenericDevice ClickedDevice)
      {
         if (this.Count < 1)
            return;

         SettingsFile.DeviceManager.OpenMultiSetupDialog(this.ToGenericDevice(), ClickedDevice);
      }

      /// <summary>
      /// this.Contains(t) binds to Contains(GenericDevice) below, so a device counts as present
      /// when an entry has the same runtime type and SerialNumber, not only when it is the same
      /// object. Subscribers see the device before it is in the list. Calls made through a
      /// base-class reference reach the inherited Add and skip both steps.
      /// </summary>
      public void Add(T t)
      {
         if (this.Contains(t) == false)
         {
            if (this.OnDeviceAddedToListEvent != null)
            {
               this.OnDeviceAddedToListEvent(t);
            }
            base.Add(t);
         }
      }

      /// <summary>
      /// Bulk add that skips Add: elements that are not T are filtered out, and there is no
      /// duplicate check and no OnDeviceAddedToListEvent.
      /// </summary>
      public void AddRange(IEnumerable<GenericDevice> collection)
      {
         ((List<T>)this).AddRange(collection.OfType<T>());
      }

      /// <summary>
      /// Adds each device of List whose UID is not held yet; Add then also rejects it if its type
      /// and serial number are already present, so both keys must be new.
      /// </summary>
      public void Merge(DeviceList<T> List)
      {
         foreach (T element in List)
         {
            if (FindDevices(element.UID).Count() == 0)
               Add(element);
         }
      }

      /// <summary>
      /// Matches on exact runtime type and SerialNumber, skipping null entries. A null Device makes
      /// GetType throw, and that exception is passed on to the caller.
      /// </summary>
      public bool Contains(GenericDevice Device)
      {
         try
         {
            var devices = this.Cast<GenericDevice>().Where(device => {
               return device != null && device.GetType() == Device.GetType() && device.SerialNumber == Device.SerialNumber;
            });
            return devices.Count() > 0;
         }
         catch (Exception ex)
         {
            throw ex;
         }
      }

      /// <summary>
      /// Unlike Get, this puts no constraint on TType and keeps duplicates; it is a plain filtered
      /// snapshot.
      /// </summary>
      public TType[] ToDeviceArrayOfType<TType>()
      {
         return this.OfType<TType>().ToArray();
      }

      public DeviceList<GenericDevice> ToGenericDevice()
      {
         return Get<GenericDevice>();
      }

      /// <summary>
      /// Builds a new list of the elements that are TType. Each element goes through the new list's
      /// Add, so entries sharing a type and serial number collapse to the first one.
      /// </summary>
      public DeviceList<TType> Get<TType>()
                   where TType : GenericDevice, ISerializable
      {
         DeviceList<TType> DevicesList = new DeviceList<TType>();

         foreach (T device in this)
         {
            if (device is TType)
            {
              DevicesList.Add((TType)(object)device);
            }
         }
         return DevicesList;
      }

      /// <summary>
      /// Lazy: nothing runs until the caller iterates, and each element is tested as it is reached.
      /// </summary>
      public IEnumerator<TType> GetEnumerator<TType>()
      {
         foreach (T device in this)
            if (device is TType)
               yield return (TType)(object)device;
      }

      /// <summary>
      /// Acts only when an entry with ExistingDevice's type and serial number is present. The new
      /// device is appended at the end rather than at the old position, and Add may reject it if it
      /// duplicates another entry.
      /// </summary>
      public void Replace(T ExistingDevice, T DeviceInfo)
      {
         if(this.Contains(ExistingDevice))
         {
            this.Remove(ExistingDevice);
            Add(DeviceInfo);
         }
      }

      /// <summary>
      /// Uses the UID indexer and treats any exception, including the one raised when no device has
      /// that UID, as absence.
      /// </summary>
      public bool Contains(string UID)
      {
         try
         {
            T A = this[UID];
            return true;
         }
         catch
         {
            return false;
         }
      }


      /// <summary>
      /// Starts from the first device's capability list. For each capability that list holds,
      /// Visible and Enabled are cleared when any device reports them off, so a flag stays set only
      /// if every device reporting that capability has it set. Capabilities the first device lacks
      /// are never added. An empty list returns null, and an exception during the merge is written
      /// to the console, after which the partly merged list is returned.
      /// </summary>
      public DeviceCapabilityList WhatCanDevicesDo()
      {
         if (this.Count < 1)
            return null;

         DeviceCapabilityList l;

         T A = this[0];
         l = A.WhatCanDeviceDo(true);
         try
         {
            // The loop visits the first device again, but re-applying its own flags changes
            // nothing.
            foreach (GenericDevice device in this)
            {
               foreach (DeviceCapability cap in device.WhatCanDeviceDo(true))
               {
                  if (l.Contains(cap.Capability))
                  {
                     if (!cap.Visible)
                     {
                        if (l[cap.Capability].Visible)
                           l[cap.Capability].Visible = false;
                     }

                     if (!cap.Enabled)
                     {
                        if (l[cap.Capability].Enabled)
                           l[cap.Capability].Enabled = false;
                     }
                  }

               }
            }
         }
         catch (Exception ex)
         {
            Console.WriteLine("Error in WhatCanDevicesDo: " + ex.Message);
         }
         return l;
      }


      /// <summary>
      /// Returns the first device whose UID equals the argument. With no match, indexing the empty
      /// array throws IndexOutOfRangeException, which Contains(string) relies on.
      /// </summary>
      public T this[string UID]
      {
         get
         {
            return (from T device in this 
                    where device.UID == UID 
                    select device).ToArray()[0];
         }
      }

   }
}

namespace IxtaVex.Lists
{
   class NOTHING
   {
   }
}
