// Stand-in for the maker's RENBEMEX.OMS library (namespace RENBEMEX.OMS.Common): the exception,
// priority, stores and price factors that src/ calls, and nothing more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace RENBEMEX.OMS.Common
{
    public class OMSException : Exception
    {
        public OMSException(string message) : base(message)
        {
        }

        /// <summary>
        /// One readable line: the exception's type and message.
        /// </summary>
        public static string Format(Exception ex)
        {
            return ex.GetType().Name + ": " + ex.Message;
        }
    }

    public enum PRIORITY
    {
        HIGH,
        NORMAL
    }

    public interface IStoreDict
    {
        /// <summary>
        /// Gives null for a missing key and for a null key.
        /// </summary>
        object this[object key] { get; set; }
        /// <summary>
        /// An existing key throws.
        /// </summary>
        void Add(object key, object value);
        bool Contains(object key);
        /// <summary>
        /// The values in the order they were added, in an array of the store's item type.
        /// </summary>
        Array GetItemList();
    }

    public interface IStoreList
    {
        void Add(object item);
        int Count();
        /// <summary>
        /// The items in the order they were added, in an array of the store's item type.
        /// </summary>
        Array GetItemList();
    }

    public class StoreFactory
    {
        public static IStoreDict CreateHashStore(string name, bool synchronized, Type itemType)
        {
            return new HashStore(synchronized, itemType);
        }

        public static IStoreList CreateListStore(string name, bool synchronized, Type itemType)
        {
            return new ListStore(synchronized, itemType);
        }

        /// <summary>
        /// A synchronized store locks one object of its own; any other locks a new object, that
        /// is, not at all.
        /// </summary>
        private abstract class Store
        {
            private object m_Lock = new object();
            private bool m_Synchronized;
            protected Type m_ItemType;

            protected Store(bool synchronized, Type itemType)
            {
                m_Synchronized = synchronized;
                m_ItemType = itemType;
            }

            protected object SyncRoot { get { return m_Synchronized ? m_Lock : new object(); } }
        }

        private class HashStore : Store, IStoreDict
        {
            private OrderedDictionary m_Items = new OrderedDictionary();

            public HashStore(bool synchronized, Type itemType) : base(synchronized, itemType)
            {
            }

            public object this[object key]
            {
                get { lock (SyncRoot) { return key == null ? null : m_Items[key]; } }
                set { lock (SyncRoot) { m_Items[key] = value; } }
            }

            public void Add(object key, object value)
            {
                lock (SyncRoot) { m_Items.Add(key, value); }
            }

            public bool Contains(object key)
            {
                lock (SyncRoot) { return m_Items.Contains(key); }
            }

            public Array GetItemList()
            {
                lock (SyncRoot)
                {
                    Array items = Array.CreateInstance(m_ItemType, m_Items.Count);
                    m_Items.Values.CopyTo(items, 0);
                    return items;
                }
            }
        }

        private class ListStore : Store, IStoreList
        {
            private ArrayList m_Items = new ArrayList();

            public ListStore(bool synchronized, Type itemType) : base(synchronized, itemType)
            {
            }

            public void Add(object item)
            {
                lock (SyncRoot) { m_Items.Add(item); }
            }

            public int Count()
            {
                lock (SyncRoot) { return m_Items.Count; }
            }

            public Array GetItemList()
            {
                lock (SyncRoot) { return m_Items.ToArray(m_ItemType); }
            }
        }
    }

    /// <summary>
    /// The price factor kept for each market segment and token.
    /// </summary>
    public class PriceFactor
    {
        private static Dictionary<long, double> m_Factors = new Dictionary<long, double>();

        private static long Key(int marketSegmentId, int token)
        {
            return ((long)marketSegmentId << 32) | (uint)token;
        }

        public static void SetPriceFactor(int marketSegmentId, int token, double factor)
        {
            lock (m_Factors) { m_Factors[Key(marketSegmentId, token)] = factor; }
        }

        /// <summary>
        /// Gives 0 where no factor is kept.
        /// </summary>
        public static double GetPriceFactor(int marketSegmentId, int token)
        {
            double factor;
            lock (m_Factors) { m_Factors.TryGetValue(Key(marketSegmentId, token), out factor); }
            return factor;
        }
    }
}
