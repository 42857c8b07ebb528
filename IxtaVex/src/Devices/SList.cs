using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace IxtaVex.Devices
{
    /// <summary>
    /// Raised by SList when an item has been added.
    /// </summary>
    public delegate void OnItemAddedToListDelegate(object Item);

    /// <summary>
    /// Serializable list used for every list the settings and data files keep. The items are
    /// written as one array under "Items"; derived lists add their own values through
    /// GetObjectData.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SList<T> : List<T>, ISerializable
    {
        [field: NonSerialized]
        public event OnItemAddedToListDelegate OnItemAddedToListEvent;

        public SList() : base() { }
        public SList(int Capacity) : base(Capacity) { }
        public SList(IEnumerable<T> collection) : base(collection) { }
        public SList(ArrayList collection) : base(collection.Cast<T>()) { }

        [NonSerialized]
        private T[] ItemsRead;

        public SList(SerializationInfo info, StreamingContext ctxt) : base()
        {
            // The items may not be read in full yet: they join the list once the whole file is read.
            ItemsRead = (T[])info.GetValue("Items", typeof(T[]));
        }

        [OnDeserialized]
        private void AddItemsRead(StreamingContext ctxt)
        {
            if (ItemsRead != null)
                base.AddRange(ItemsRead);
            ItemsRead = null;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("Items", base.ToArray(), typeof(T[]));
        }

        public new SList<T> FindAll(Predicate<T> match)
        {
            return new SList<T>(base.FindAll(match));
        }

        public new SList<T> GetRange(int index, int count)
        {
            return new SList<T>(base.GetRange(index, count));
        }

        public new void Add(T Item)
        {
            base.Add(Item);
            if (OnItemAddedToListEvent != null)
                OnItemAddedToListEvent(Item);
        }
    }

    /// <summary>
    /// What DeviceManager and DeviceList have in common for their callers.
    /// </summary>
    public interface IDeviceList
    {
        int Count { get; }
    }

    /// <summary>
    /// The side of the device manager that device modules talk to.
    /// </summary>
    public interface IDeviceManagerServer
    {
        bool Valid { get; set; }
        void AddDevice(GenericDevice DeviceInfo);
        void RemoveDevice(GenericDevice DeviceInfo);
        void Ready(System.Windows.Forms.Form Parent);
    }
}
