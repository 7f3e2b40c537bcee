/*
 * Keeps two process-wide hash stores behind the static Instance: the latest tick per token key,
 * and instrument details including base price per token key. UpdateTokenInstrumentMap loads a
 * DataSet into the details store and, on the way, fills the series index and token-to-series
 * tables on BusinessConstant.Instance that Ticks reads while parsing; GetBasePrice and
 * GetInstrumentNameKey read the details back. SortedKeyList keeps items in comparer order by
 * inserting each one at the position List.BinarySearch gives, and each of its members that touches
 * the list locks it, so a reader sees the list whole between inserts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RENBEMEX.OMS.Common;
using RENBEMEX.OMS.DataTypes;
using System.Data;


namespace Business.Store
{
    /// <summary>
    /// Process-wide holder of the two stores; callers reach it through the static Instance field.
    /// </summary>
    class TokenTickStore
    {
        /// <summary>
        /// Latest ITicks per TokenKey, written by AddUpdate, Add and Update.
        /// </summary>
        private IStoreDict m_TokenTick;
        public IStoreDict TokenTick
        { get { return m_TokenTick; } }


        /// <summary>
        /// ITokenDetails per TokenKey, filled only by UpdateTokenInstrumentMap and read by
        /// GetBasePrice and GetInstrumentNameKey.
        /// </summary>
        private IStoreDict m_TokenInstrumentMap;
        public IStoreDict TokenInstrumentMap
        { get { return m_TokenInstrumentMap; } }


        internal TokenTickStore()
        {
            m_TokenTick = StoreFactory.CreateHashStore("", true, typeof(Business.Interface.ITicks));
            m_TokenInstrumentMap = StoreFactory.CreateHashStore("", true, typeof(Business.Interface.ITokenDetails));
        }

        /// <summary>
        /// Created when the type is first used; the internal constructor keeps other assemblies
        /// from making another store.
        /// </summary>
        public static TokenTickStore Instance = new TokenTickStore();

        /// <summary>
        /// The as cast gives null for a stored value that is not an ITicks.
        /// </summary>
        public Business.Interface.ITicks Get(Business.Interface.TokenKey key)
        {
            return (m_TokenTick[key]) as Business.Interface.ITicks;
        }

        /// <summary>
        /// Replaces the tick for a known key and adds one otherwise, so callers need not know
        /// whether the token was seen before; Add and Update below pass straight to the store
        /// without that choice.
        /// </summary>
        public void AddUpdate(Business.Interface.TokenKey key, Business.Interface.ITicks tick)
        {
            if (m_TokenTick.Contains(key))
            {
                m_TokenTick[key] = tick;
            }
            else
            {
                m_TokenTick.Add(key, tick);
            }
        }

        public void Add(Business.Interface.TokenKey key, Business.Interface.ITicks tick)
        {
            m_TokenTick.Add(key, tick);
        }

        public void Update(Business.Interface.TokenKey key, Business.Interface.ITicks tick)
        {
            m_TokenTick[key] = tick;
        }

        public bool Contains(Business.Interface.TokenKey key)
        {
            return m_TokenTick.Contains(key);
        }

        /// <summary>
        /// Works in two passes over the first table: the first numbers new series for the two
        /// equity cash instrument codes, the second maps each contract token to its series number
        /// and adds token details with a base price. The first pass has to finish first, since the
        /// second looks up series numbers by series name. Rows need InstrumentID, Series,
        /// ContractToken and BasePrice columns.
        /// </summary>
        public void UpdateTokenInstrumentMap(DataSet dsTokenInstrumentMap)
        {
            int MarketSegmentId = 0;


            // DataTable.Select filter keeping only rows whose InstrumentID is one of the two
            // cash-market codes.
            string seriesFilter = "InstrumentID in ( " + BusinessConstant.NSE_EQUITY_CASH_MARKET_SEGMENT_CODE.ToString() + " , " + BusinessConstant.BSE_EQUITY_CASH_MARKET_SEGMENT_CODE.ToString() + ") ";
            DataRow[] drSeries = dsTokenInstrumentMap.Tables[0].Select(seriesFilter);

            // BSE series are numbered from 1 and NSE series from 1001, so the two ranges do not
            // meet until BSE has 1000 series. A series already indexed keeps its first number
            // across repeated calls, and a new one takes the next number after those indexed.
            int bseCount = BusinessConstant.Instance.BSESeriesIndex.Count;
            // Example: with 3 series already in the NSE index, nseCount starts at 1003 and the
            // next new series gets 1004.
            int nseCount = 1000 + BusinessConstant.Instance.NSESeriesIndex.Count;
            foreach (DataRow dr in drSeries)
            {
                Business.Interface.InstrumentNameKey inKey;

                // InstrumentID parses to an InstrumentNameKey whose int value DecodeMarketSegment
                // turns into a segment id, and that id chooses which index the series goes to.
                inKey = Business.Interface.InstrumentNameKey.Parse(dr["InstrumentID"].ToString().Trim());
                MarketSegmentId = (int)inKey;
                MarketSegmentId = BusinessConstant.Instance.DecodeMarketSegment(MarketSegmentId);

                if (MarketSegmentId == BusinessConstant.NSE_EQUITY_MARKET_SEGMENT_ID)
                {
                    if (!BusinessConstant.Instance.NSESeriesIndex.Contains(dr["Series"].ToString().Trim()))
                    {
                        // The counter is incremented before Add, so on empty indexes the first new
                        // NSE series gets 1001 and the first BSE series gets 1.
                        nseCount++;
                        BusinessConstant.Instance.NSESeriesIndex.Add(dr["Series"].ToString().Trim(), nseCount);
                    }

                }
                else if (MarketSegmentId == BusinessConstant.BSE_EQUITY_MARKET_SEGMENT_ID)
                {
                    if (!BusinessConstant.Instance.BSESeriesIndex.Contains(dr["Series"].ToString().Trim()))
                    {
                        bseCount++;
                        BusinessConstant.Instance.BSESeriesIndex.Add(dr["Series"].ToString().Trim(), bseCount);
                    }

                }
            }

            // The second pass reads every row, not only those matched by the series filter.
            DataRowCollection drColl = dsTokenInstrumentMap.Tables[0].Rows;

            foreach (DataRow dr in drColl)
            {
                Business.Interface.InstrumentNameKey inKey;
                inKey = Business.Interface.InstrumentNameKey.Parse(dr["InstrumentID"].ToString().Trim());
                MarketSegmentId = (int)inKey;
                MarketSegmentId = BusinessConstant.Instance.DecodeMarketSegment(MarketSegmentId);

                if (MarketSegmentId == BusinessConstant.BSE_EQUITY_MARKET_SEGMENT_ID)
                {
                    // A token already in the table keeps its first series number; Ticks looks
                    // these up with the contract token as decimal text, which is why the key is
                    // stored with ToString.
                    if (!BusinessConstant.Instance.BSEToken_Series.Contains(dr["ContractToken"]))
                    {
                        BusinessConstant.Instance.BSEToken_Series.Add(dr["ContractToken"].ToString(),
                                                                      Convert.ToInt32(
                                                                          BusinessConstant.Instance.BSESeriesIndex[
                                                                              dr["Series"].ToString().Trim()]));

                    }
                }

                if (MarketSegmentId == BusinessConstant.NSE_EQUITY_MARKET_SEGMENT_ID)
                {
                    if (!BusinessConstant.Instance.NSEToken_Series.Contains(dr["ContractToken"]))
                    {
                        BusinessConstant.Instance.NSEToken_Series.Add(dr["ContractToken"].ToString(), Convert.ToInt32(BusinessConstant.Instance.NSESeriesIndex[dr["Series"].ToString().Trim()]));
                        
                    }
                }


                // Encodes segment id and contract token with ENCODE, the same way Ticks builds its
                // token key, so a tick finds its base price by the token carried in the message.
                Business.Interface.TokenKey tokenKey = new Business.Interface.TokenKey(new OMSAssetID(BusinessConstant.Instance.ENCODE(MarketSegmentId, (int)OMSAssetID.Parse(dr["ContractToken"].ToString()))));

                // The text is parsed with OMSPrice.Parse and wrapped again as a long-based
                // OMSPrice.
                OMSPrice basePrice = new OMSPrice((long)OMSPrice.Parse(dr["BasePrice"].ToString().Trim()));

                Business.Interface.ITokenDetails ti = (new TokenDetails(tokenKey, inKey));
                ti.BasePrice = basePrice;
                // duplicate for bse contractToken=49679 mapped with instrument with id =16 and instrument id=32
                if (m_TokenInstrumentMap.Contains(tokenKey))
                {
                    // When the encoded key is already taken, the row falls back to a key built
                    // from the contract token alone; if that key is taken too the row is dropped,
                    // so the first row for each key wins.
                    tokenKey = new Business.Interface.TokenKey(new OMSAssetID((int)OMSAssetID.Parse(dr["ContractToken"].ToString())));
                }

                if (!m_TokenInstrumentMap.Contains(tokenKey))
                {
                    m_TokenInstrumentMap.Add(tokenKey, ti);
                }


            }

        }

        /// <summary>
        /// A missing token yields 1, not 0, so the percent step in Ticks divides by 1 instead of
        /// stopping when the instrument was never loaded.
        /// </summary>
        public OMSPrice GetBasePrice(Business.Interface.TokenKey key)
        {
            Business.Interface.ITokenDetails ti = (m_TokenInstrumentMap[key]) as Business.Interface.ITokenDetails;
            if (ti == null)
            {
                return new OMSPrice(1);
            }

            return ti.BasePrice;
        }


        /// <summary>
        /// Returns null for a token not loaded by UpdateTokenInstrumentMap.
        /// </summary>
        public Business.Interface.InstrumentNameKey GetInstrumentNameKey(Business.Interface.TokenKey key)
        {
            Business.Interface.ITokenDetails ti = (m_TokenInstrumentMap[key]) as Business.Interface.ITokenDetails;
            if (ti == null)
            {
                return null;
            }

            return ti.InstrumentNameID;
        }
    }

    /// <summary>
    /// List of T kept in the order of its comparer; items go in only through AddByIndexedKey and
    /// AddRemoveByIndexedKey, which both insert at the binary-search position.
    /// </summary>
    [Serializable]
    public class SortedKeyList<T>
    {
        IComparer<T> m_Comparer = null;
        /// <summary>
        /// Setting a new comparer does not re-sort existing items, while BinarySearch and both add
        /// methods assume the list is ordered by the current comparer, so set it before adding
        /// items.
        /// </summary>
        public IComparer<T> Comparer
        {
            get { return m_Comparer; }
            set { m_Comparer = value; }
        }

        List<T> m_List = null;
        /// <summary>
        /// Gives the item count as text, and ToString returns the same.
        /// </summary>
        public string Name
        { get { return Count().ToString(); } }

        public SortedKeyList(IComparer<T> comparer)
        {
            m_List = new List<T>();
            m_Comparer = comparer;
        }

        /// <summary>
        /// Returns null instead of throwing for an index outside 0 to Count - 1; the nested Count
        /// call takes the same lock again, which Monitor allows on the owning thread.
        /// </summary>
        public object this[int index]
        {
            get
            {
                object retObj = null;

                lock (m_List)
                {
                    if ((index >= 0) && (index < Count()))
                    {
                        retObj = m_List[index];
                    }
                }

                return retObj;
            }
        }

        /// <summary>
        /// gets the object from position or null if nonexistent
        /// </summary>
        /// <param name="pos"></param>
        /// <returns></returns>
        public virtual object Get(int pos)
        {
            return this[pos];
        }


        /// <summary>
        /// Adds item to the list sorted by index value and returns the index of added object
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public int AddByIndexedKey(T key)
        {
            int FoundIndex;
            int Index = 0;
            lock (m_List)
            {
                Index = 0;
                // An empty list takes the item at position 0, and the method returns 0.
                if (this.Count() == 0)
                {
                    m_List.Add(key);
                }
                else
                {
                    // List.BinarySearch returns the index of an equal item, any one of several, or
                    // the bitwise complement of the insertion point. Example for [10, 20, 30]:
                    // adding 25 gives -3, ~(-3) = 2, and the list becomes [10, 20, 25, 30]; adding
                    // 20 finds 1 and inserts at 2; adding 10 finds 0 and inserts at 0.
                    FoundIndex = this.BinarySearch(key);
                    if (FoundIndex == 0)
                    {
                        //then add it into the list just before 
                        //this means that rows coming later will always be viewed before
                        Index = FoundIndex;
                        m_List.Insert(Index, key);

                    }
                    else if (FoundIndex > 0)
                    {
                        //then add it into the list just after 
                        //this means  rows coming later will always be viewed first
                        Index = FoundIndex + 1;
                        // When the match is the last item, Index equals Count and the item is
                        // appended.
                        if (Index >= this.Count())
                        {
                            m_List.Add(key);
                        }
                        else
                        {
                            m_List.Insert(Index, key);
                        }

                    }
                    else if (FoundIndex < 0)      // when item not found    ~ index of the element that is the smallest element that is larger than item.
                    {
                        int absIndex = (~(FoundIndex));
                        Index = absIndex;
                        m_List.Insert(Index, key);
                    }
                }
            }

            // Position at which the item was inserted, valid only until the next change to the
            // list.
            return Index;
        }

        /// <summary>
        /// returns an array  of Items. Note there may be null entries 
        /// </summary>
        /// <returns>KeyList[]</returns>
        public virtual T[] GetItemList()
        {
            T[] retArray;
            lock (m_List)
            {
                // The array is a separate copy taken under the lock, so later inserts and removals
                // do not change it.
                retArray = m_List.ToArray();
            }
            return retArray;
        }

        /// <summary>
        /// returns a range of values from loweset to highest in the collection based on rangeCount.  
        /// </summary>
        /// <param name="rangeCount">the number of elements to be returned from the collection </param>
        public T[] GetTopRange(int rangeCount)
        {

            int collectioncount;
            T[] retArray;
            lock (m_List)
            {
                collectioncount = Count();
                // Asking for more than Count returns every item; a negative count makes GetRange
                // throw ArgumentOutOfRangeException.
                if (rangeCount > collectioncount)
                {
                    rangeCount = collectioncount;
                }

                retArray = m_List.GetRange(0, rangeCount).ToArray();
            }
            return retArray;
        }

        /// <summary>
        /// returns a range of values from loweset to highest in the collection based on rangeCount.  
        /// </summary>
        /// <param name="rangeCount"> the number of elements to be returned from the collection </param>
        public T[] GetBottomRange(int rangeCount)
        {
            int collectioncount;
            int startIndex;
            T[] retArray;
            lock (m_List)
            {
                collectioncount = Count();
                if (rangeCount > collectioncount)
                {
                    rangeCount = collectioncount;
                }
                // Example: 5 items and rangeCount 2 give startIndex 3, returning the last two
                // items, the highest under the comparer, still in ascending order.
                startIndex = collectioncount - rangeCount;
                retArray = m_List.GetRange(startIndex, rangeCount).ToArray();

            }
            return retArray;
        }


        public virtual int Count()
        {
            int retVal;
            lock (m_List)
            {
                retVal = m_List.Count;
            }
            return retVal;
        }

        /// <summary>
        /// Contains and Remove use the default equality of T, not the comparer, and Remove takes
        /// only the first equal item.
        /// </summary>
        public virtual bool Contains(T key)
        {
            bool retObj;
            lock (m_List)
            {
                retObj = m_List.Contains(key);
            }
            return retObj;
        }

        public virtual bool Remove(T key)
        {
            bool retValue;
            lock (m_List)
            {
                retValue = m_List.Remove(key);
            }
            return retValue;
        }

        /// <summary>
        /// Throws from List.RemoveRange when start and count do not lie inside the list.
        /// </summary>
        public virtual void RemoveRange(int start, int count)
        {
            lock (m_List)
            {
                m_List.RemoveRange(start, count);
            }
        }

        public void Clear()
        {
            lock (m_List)
            {
                m_List.Clear();
            }
        }

        /// <summary>
        /// Only meaningful while items stay in comparer order; the add methods call it while
        /// already holding the lock.
        /// </summary>
        public int BinarySearch(T key)
        {
            int retValue;
            lock (m_List)
            {

                //in es periode value found will only return one value instead of one of many values
                //returns FoundIndex list
                retValue = m_List.BinarySearch(key, m_Comparer);
            }
            return retValue;
        }

        #region IList Members

        /// <summary>
        /// These overloads search by equality from the front, not by binary search, so they cost
        /// time in proportion to the list length.
        /// </summary>
        public int IndexOf(T value)
        {
            int index;
            lock (m_List)
            {
                index = m_List.IndexOf(value);
            }
            return index;
        }

        public int IndexOf(T value, int startIndex)
        {
            int index;
            lock (m_List)
            {
                index = m_List.IndexOf(value, startIndex);
            }
            return index;
        }

        public int IndexOf(T value, int startIndex, int count)
        {
            int index;
            lock (m_List)
            {
                index = m_List.IndexOf(value, startIndex, count);
            }
            return index;
        }

        public void RemoveAt(int index)
        {
            lock (m_List)
            {
                m_List.RemoveAt(index);
            }
        }
        #endregion

        public void TrimToSize()
        {
            lock (m_List)
            {
                // Reduces spare capacity only; the items and their order stay the same.
                m_List.TrimExcess();
            }
        }

        public override string ToString()
        { return Name; }

        /// <summary>
        /// Removes removekey and inserts addkey in one lock hold, so no reader sees the list
        /// without either item; this suits moving an item whose sort value changed. A removekey not
        /// in the list is simply not removed.
        /// </summary>
        public int AddRemoveByIndexedKey(T removekey, T addkey)
        {
            int FoundIndex;
            int Index = 0;
            lock (m_List)
            {
                // For a value-type T removekey is never null, so a remove is always tried.
                if (removekey != null)
                    m_List.Remove(removekey);

                Index = 0;
                if (this.Count() == 0)
                {
                    m_List.Add(addkey);
                }
                else
                {
                    // Insertion follows the same rules and returns the same position as
                    // AddByIndexedKey.
                    FoundIndex = this.BinarySearch(addkey);
                    if (FoundIndex == 0)
                    {
                        //then add it into the list just before 
                        //this means that rows coming later will always be viewed before
                        Index = FoundIndex;
                        m_List.Insert(Index, addkey);

                    }
                    else if (FoundIndex > 0)
                    {
                        //then add it into the list just after 
                        //this means  rows coming later will always be viewed first
                        Index = FoundIndex + 1;
                        if (Index >= this.Count())
                        {
                            m_List.Add(addkey);
                        }
                        else
                        {
                            m_List.Insert(Index, addkey);
                        }

                    }
                    else if (FoundIndex < 0)      // when item not found    ~ index of the element that is the smallest element that is larger than item.
                    {
                        int absIndex = (~(FoundIndex));
                        Index = absIndex;
                        m_List.Insert(Index, addkey);
                    }
                }
            }

            return Index;
        }
    }
}
