using System;
using System.Collections;
using System.Collections.Generic;

namespace UptodataHeaderSpace
{
    /// <summary>
    /// Components keyed by GUID; adding one whose GUID is present replaces it.
    /// </summary>
    [Serializable]
    public class UptodataComponentContainer : IEnumerable<UptodataComponent>
    {
        private readonly List<UptodataComponent> Components = new List<UptodataComponent>();

        public int Count { get { return Components.Count; } }

        public UptodataComponent this[string GUID]
        {
            get { return Components.Find(Component => Component.GUID == GUID); }
        }

        public void Add(UptodataComponent Component)
        {
            Remove(Component.GUID);
            Components.Add(Component);
        }

        public void Remove(string GUID)
        {
            Components.RemoveAll(Component => Component.GUID == GUID);
        }

        public bool Contains(string GUID)
        {
            return this[GUID] != null;
        }

        /// <summary>
        /// GUIDs of the components to uninstall, as a new list, so the container can be changed while it
        /// is read.
        /// </summary>
        public List<string> RemoveComponents
        {
            get { return Components.FindAll(Component => Component.IsRemove).ConvertAll(Component => Component.GUID); }
        }

        /// <summary>
        /// The component that updates the updater itself, or null.
        /// </summary>
        public UptodataComponent Client
        {
            get { return Components.Find(Component => Component.UptodataClient); }
        }

        /// <summary>
        /// The updater has to update itself first, alone.
        /// </summary>
        public bool ClientAlone { get { return Client != null; } }

        public bool ShutDown { get { return Components.Exists(Component => Component.ShutDown); } }

        public ulong CompressedSize
        {
            get
            {
                ulong Size = 0;
                foreach (UptodataComponent Component in Components) Size += Component.CompressedSize;
                return Size;
            }
        }

        public ulong UncompressedSize
        {
            get
            {
                ulong Size = 0;
                foreach (UptodataComponent Component in Components) Size += Component.UncompressedSize;
                return Size;
            }
        }

        public IEnumerator<UptodataComponent> GetEnumerator()
        {
            return Components.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
