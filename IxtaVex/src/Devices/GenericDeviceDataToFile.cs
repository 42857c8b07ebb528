/*
 * Wraps serializable objects so that a sensor's sample times, values and annotated time stamps are
 * stored alongside the object during custom serialization. SerializableDataItem writes four named
 * entries in GetObjectData and reads them back in its serialization constructor. After the whole
 * object graph is restored, its deserialization callback appends the three saved lists onto the
 * matching arrays of the instance, when that instance is a SensorInformation. SerializableList
 * stores these wrappers internally, but callers add, enumerate and copy out the bare instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;

using AuxiliaryLibrary.Tools;
using IxtaVex.Sensors;
using IxtaVex.Devices;
using IxtaVex.Defintions;

namespace IxtaVex.Devices
{
    /// <summary>
    /// Serializes the values and the time array of a sensor together with the instance they belong to.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SerializableDataItem<T> : ISerializable, IDeserializationCallback where T : ISerializable, new()
    {
        /// <summary>
        /// These three lists carry sample data beside Instance; they are merged into a
        /// SensorInformation only in OnDeserialization, never when they are assigned.
        /// </summary>
        public List<DateTime> SerializedTimeArray;
        public List<float> SerializedValueArray;
        public SList<AnnotatedTimeStamp> SerializedTimeStampArray;

        T _Instance;
        public T Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }

        /// <summary>
        /// Starts with empty lists, so a freshly created wrapper writes empty lists rather than
        /// nulls.
        /// </summary>
        public SerializableDataItem()
        {
            SerializedTimeArray = new List<DateTime>();
            SerializedValueArray = new List<float>();
            SerializedTimeStampArray = new SList<AnnotatedTimeStamp>();
        }

        /// <summary>
        /// Reads entries by the same names GetObjectData writes. A missing or mistyped entry is
        /// logged and swallowed, so that field and every field read after it keep their default of
        /// null.
        /// </summary>
        public SerializableDataItem(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                SerializedTimeArray = (List<DateTime>)info.GetValue("SerializedTimeArray", typeof(List<DateTime>));
                SerializedValueArray = (List<float>)info.GetValue("SerializedValueArray", typeof(List<float>));
                SerializedTimeStampArray = (SList<AnnotatedTimeStamp>)info.GetValue("SerializedTimeStampArray", typeof(SList<AnnotatedTimeStamp>));
                Instance = (T)info.GetValue(
                    "Instance",
                    typeof(T)

                );
            }
            catch (Exception Ex)
            {
                GenericDevice.WriteToLog("ERROR SerializableDataItem<T> SerializableDataItem - " + Ex.Message);
            }

        }

        /// <summary>
        /// The formatter calls this once the object graph is complete, so Instance and its arrays
        /// already exist. The saved lists are appended rather than assigned, so data already in the
        /// sensor's arrays stays ahead of them. Instances of other types are left untouched.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(Object sender)
        {
            // This is performed per sensor...
            if (Instance is SensorInformation)
            {
                (Instance as SensorInformation).SampleTimeArray.AddRange(SerializedTimeArray);
                (Instance as SensorInformation).SampleValueArray.AddRange(SerializedValueArray);
                (Instance as SensorInformation).TimeStampArray.AddRange(SerializedTimeStampArray);
            }
        }

        /// <summary>
        /// An exception while adding values is logged, not rethrown, so entries after the failing
        /// one are not added.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            try
            {
                info.AddValue("SerializedTimeArray", SerializedTimeArray, typeof(List<DateTime>));
                info.AddValue("SerializedValueArray", SerializedValueArray, typeof(List<float>));
                info.AddValue("SerializedTimeStampArray", SerializedTimeStampArray, typeof(SList<AnnotatedTimeStamp>));
                info.AddValue("Instance", Instance, typeof(T));
            }
            catch (Exception Ex)
            {
                GenericDevice.WriteToLog("ERROR SerializableDataItem<T> GetObjectData - " + Ex.Message);
            }
        }
    }

    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SerializableList<T> : SList<SerializableDataItem<T>> where T : ISerializable, IDeserializationCallback, new()
    {
        public SerializableList()
        {
        }
		
        /// <summary>
        /// Each item gets its own new wrapper, whose three data lists start empty.
        /// </summary>
        public void Add(T item)
        {
            SerializableDataItem<T> TempItem = new SerializableDataItem<T>();
            TempItem.Instance = item;
            base.Add(TempItem);
        }
		
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (T item in collection)
            {
                SerializableDataItem<T> TempItem = new SerializableDataItem<T>();
                TempItem.Instance = item;
                base.Add(TempItem);
            }
        }
		
        public Type Type
        {
            get { return typeof(T); }
        }
		
        /// <summary>
        /// Hides the base enumerator so that foreach over this list yields unwrapped instances. It
        /// walks a ToArray copy, so adding items during the loop does not change what is
        /// enumerated.
        /// </summary>
        public new IEnumerator<T> GetEnumerator()
        {
            foreach (SerializableDataItem<T> dataItem in this.ToArray())
            {
                yield return dataItem.Instance;
            }
            yield break;
        }
		
        public List<T> ToList()
        {
            List<T> TList = new List<T>();
            // foreach binds to the hiding GetEnumerator above, so this loop sees T values rather
            // than wrappers.
            foreach (T TItem in this)
            {
                TList.Add(TItem);
            }

            return TList;
        }


        /// <summary>
        /// Serialization is left to the base list of wrappers; this class adds no entries of its
        /// own.
        /// </summary>
        public SerializableList(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            base.GetObjectData(info, ctxt);
        }

    }
}
