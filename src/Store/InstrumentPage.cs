/*
 * Holds the ticks of one instrument in three lists, sorted descending by price percent, volume and
 * value, and builds top-gainers/losers and most-active messages from them. Add first reconciles
 * each tick with the process-wide TokenTickStore, then hands both the previous and the new tick to
 * every sorted list. The parameterless query methods take fixed counts from BusinessConstant. The
 * overloads walk whole lists with a last-traded-price range, a series filter and a caller count,
 * and decode tokens by market segment. Each query returns null when both of its lists come out
 * empty or an exception is caught.
 */
using System;
using RENBEMEX.OMS.Common;
using RENBEMEX.OMS.DataTypes;
using Business.Interface;
using Business.Messages;

namespace Business.Store
{
    class InstrumentPage : IInstrumentPage
    {
        /// <summary>
        /// Each comparer is set up once in the constructor and fixes the order of the list beside
        /// it.
        /// </summary>
        private TickComparer m_PPComparer						;
        private SortedKeyList<ITicks> sortedListByPricePercent	;

        private TickComparer m_VolumeComparer						;
        private SortedKeyList<ITicks> sortedListByVolume 			;

        private TickComparer m_ValueComparer					;
        private SortedKeyList<ITicks> sortedListByValue 			;
		
		/// <summary>
		/// Instrument name key this page was created for; queries cast it to int for the message
		/// header.
		/// </summary>
		private InstrumentNameKey m_Key							;
		public InstrumentNameKey Key { get { return m_Key; } }
									
        public InstrumentPage(InstrumentNameKey key)
        {
        	m_Key = key ;

            m_PPComparer					= new TickComparer();
            m_PPComparer.CompareBy			= ComparerTechnique.PricePercent;
            // Descending order puts the largest change first, so the head of this list gives
            // gainers and its tail gives losers.
            m_PPComparer.SortBy				= SortedBy.Descending;
            sortedListByPricePercent		= new SortedKeyList<ITicks>(m_PPComparer);

            m_VolumeComparer				= new TickComparer();
            m_VolumeComparer.CompareBy		= ComparerTechnique.Volume;
            m_VolumeComparer.SortBy			= SortedBy.Descending;
            sortedListByVolume				= new SortedKeyList<ITicks>(m_VolumeComparer);

            m_ValueComparer					= new TickComparer();
            m_ValueComparer.CompareBy		= ComparerTechnique.Value;
            m_ValueComparer.SortBy			= SortedBy.Descending;
            sortedListByValue				= new SortedKeyList<ITicks>(m_ValueComparer);
        }

        void IInstrumentPage.Add(ITicks ticks)
        {
            //Add tick to Token Store
   	    	try
            {
            	if ( ticks == null )
            		return;
            	
            	TokenKey tokenKey = ticks.TokenKey;
	            // Previous tick stored for this token, or null the first time the token is seen.
	            ITicks oldTick = TokenTickStore.Instance.Get(tokenKey);
				if ( oldTick != null )
	            {
	                //this tick doesnt have latest data
	                if ( oldTick.Volume == ticks.Volume )
	                    return;
	            	TokenTickStore.Instance.Update ( tokenKey, ticks );
	            }
	            else
	            {
	            	// A first tick with zero volume is neither stored nor listed, so an untraded
	            	// token does not appear in any ranking.
	            	if ( ticks.Volume == (OMSQuantity)0 )
	            		return;
	            			
	            	TokenTickStore.Instance.Add ( tokenKey, ticks ) ;
	            }
            	
	            // All three lists get the same old/new pair (old is null for a new token), which
	            // keeps them holding the same set of ticks.
	            sortedListByPricePercent.AddRemoveByIndexedKey(oldTick, ticks);
	            sortedListByVolume.AddRemoveByIndexedKey(oldTick, ticks);
	            sortedListByValue.AddRemoveByIndexedKey(oldTick, ticks);
            }
            catch ( OMSException ex ) 
            {
            	Console.WriteLine ( OMSException.Format ( ex ) ) ;
            }            
        }

        /// <summary>
        /// Counts come from BusinessConstant; tokens are sent raw, without the segment decoding the
        /// overload applies.
        /// </summary>
        public IFlowMessage GetTopGainersAndLosersByPrice()
        {
            IFlowMessage msgTopGainersAndLosers;
            try
            {
                //Get Top Gainers
                ITicks[] temp1 = sortedListByPricePercent.GetTopRange(BusinessConstant.Instance.TOP_GAINERS_PRICE_PERCENT_COUNT);
                IStoreList SubMsgPriceDetailsTopGainers =  StoreFactory.CreateListStore("temp",false, typeof(SubMessagePriceDetails));
                foreach (ITicks tick in temp1)
                {
                    // The list is descending, so the first non-positive percent means no gainers
                    // remain and the loop stops.
                    if (tick.PricePercent <= 0)
                        break;
                    SubMessagePriceDetails temp = new SubMessagePriceDetails();
                    temp.Token = tick.TokenKey.Token;
                    temp.PreviousClose = Convert.ToInt32(tick.ClosePrice);
                    temp.LastTradedPrice = Convert.ToDouble(tick.LastTradedPrice);
                    temp.PercentageChange = Convert.ToDouble(tick.PricePercent);
                    // Gainers carry '+' as their sign indicator next to the positive percentage.
                    temp.NetChangeIndicator = '+';
                    SubMsgPriceDetailsTopGainers.Add(temp);
                }

                SubMessagePriceDetails [] topGainers = SubMsgPriceDetailsTopGainers.GetItemList() as SubMessagePriceDetails [] ;

                // The bottom range is walked from its last element back; if the range keeps the
                // list's descending order, the largest fall comes first.
                ITicks[] temp2 = sortedListByPricePercent.GetBottomRange(BusinessConstant.Instance.TOP_LOSERS_PRICE_PERCENT_COUNT);

                IStoreList SubMsgPriceDetailsTopLosers =  StoreFactory.CreateListStore("temp",false, typeof(SubMessagePriceDetails));

                for (int i= temp2.Length - 1; i >= 0; i--)
                {
                    ITicks tick = temp2[i];
                    // Reaching a zero or positive percent from the tail means every remaining tick
                    // is not a loser.
                    if (tick.PricePercent >= 0)
                        break;
                    SubMessagePriceDetails temp = new SubMessagePriceDetails();
                    temp.Token = tick.TokenKey.Token;
                    temp.PreviousClose = Convert.ToInt32(tick.ClosePrice);
                    temp.LastTradedPrice = Convert.ToDouble(tick.LastTradedPrice);

                    // Losers send the size of the fall with '-' as the sign, e.g. a percent of
                    // -3.5 goes out as 3.5 with '-'.
                    if (Convert.ToDouble(tick.PricePercent)<0)
                    {
                        temp.PercentageChange = -Convert.ToDouble(tick.PricePercent);
                    }
                    else
                        temp.PercentageChange = Convert.ToDouble(tick.PricePercent);

                    temp.NetChangeIndicator = '-';
                    SubMsgPriceDetailsTopLosers.Add(temp);
                }

                SubMessagePriceDetails[] topLosers = SubMsgPriceDetailsTopLosers.GetItemList() as SubMessagePriceDetails[];

                // Null only when both sides are empty; a message with gainers but no losers, or
                // the reverse, is still built.
                if(SubMsgPriceDetailsTopGainers.Count() == 0 && SubMsgPriceDetailsTopLosers.Count() == 0)
                    return null;
                //make message and return

                MessageTopGainersAndLosersByPrice message = MessageFactory.Instance.GetMessageTopGainersAndLosersByPrice();

                // Header carries the instrument key as an int so the receiver can tell which page
                // the lists belong to.
                message.QueryHeader.InstrumentNameID = (int)this.Key;
                message.ListOne.Items = topGainers;

                message.ListTwo.Items = topLosers;

                msgTopGainersAndLosers = message;


            }
            catch (Exception ex)
            {
                Console.WriteLine(OMSException.Format(ex));
                return null;
            }
            return msgTopGainersAndLosers;
        }

        public IFlowMessage GetMostActiveVolumeValue()
        {
            IFlowMessage msgActiveByVolumeAndValue;
            try
            {
                ITicks[] temp1 = sortedListByVolume.GetTopRange(BusinessConstant.Instance.TOP_GAINERS_VOLUME_COUNT);
                IStoreList SubMsgMostActiveByVolume = StoreFactory.CreateListStore("temp", false, typeof(SubMessageMostActiveElementDetails));
                foreach (ITicks tick in temp1)
                {
                    // Descending by volume, so the first zero or negative volume ends the list of
                    // active ticks.
                    if (tick.Volume <= 0)
                        break;
                    SubMessageMostActiveElementDetails temp = new SubMessageMostActiveElementDetails();
                    temp.Token = tick.TokenKey.Token;
                    temp.Volume = Convert.ToInt32(tick.Volume);
                    temp.Value = tick.Value;
                    // Last traded price is converted to Int32 here, whereas the price messages
                    // send it as a double.
                    temp.LastTradedPrice = Convert.ToInt32(tick.LastTradedPrice);
                    SubMsgMostActiveByVolume.Add(temp);
                }

                SubMessageMostActiveElementDetails[] mostActiveByVolume = SubMsgMostActiveByVolume.GetItemList() as SubMessageMostActiveElementDetails[];

                // The value list is read separately with its own configured count, so the two
                // lists may hold different tokens.
                ITicks[] temp2 = sortedListByValue.GetTopRange(BusinessConstant.Instance.TOP_GAINERS_VALUE_COUNT);
                
                IStoreList SubMsgMostActiveByValue = StoreFactory.CreateListStore("temp", false, typeof(SubMessageMostActiveElementDetails));

                foreach (ITicks tick in temp2)
                {
                    if (tick.Value <= 0)
                        break;
                    SubMessageMostActiveElementDetails temp = new SubMessageMostActiveElementDetails();
                    temp.Token = tick.TokenKey.Token;
                    temp.Volume = Convert.ToInt32(tick.Volume);
                    temp.Value = tick.Value;
                    temp.LastTradedPrice = Convert.ToInt32(tick.LastTradedPrice);
                    SubMsgMostActiveByValue.Add(temp);
                }

                SubMessageMostActiveElementDetails[] mostActiveByValue = SubMsgMostActiveByValue.GetItemList() as SubMessageMostActiveElementDetails[];

                // As with the price message, one non-empty list is enough to build and return a
                // message.
                if (SubMsgMostActiveByValue.Count() == 0 && SubMsgMostActiveByVolume.Count() == 0)
                    return null;
                //make message and return

                MessageMostActiveByVolumeAndValue message = MessageFactory.Instance.GetMessageMostActiveByVolumeAndValue();

                message.QueryHeader.InstrumentNameID = (int)this.Key;
                message.VolumeList.Items = mostActiveByVolume;

                message.ValueList.Items = mostActiveByValue;

                msgActiveByVolumeAndValue = message;
            }
            catch (Exception ex)
            {
                Console.WriteLine(OMSException.Format(ex));
                return null;
            }
            return msgActiveByVolumeAndValue;
        }

        /// <summary>
        /// Count caps each side separately, and range1/range2 bound the last traded price
        /// inclusively. Reversed bounds are swapped and still filter, e.g. 200 and 100 become
        /// 100..200. Two zeros turn filtering off, and Series 0 accepts any series.
        /// </summary>
        public IFlowMessage GetTopGainersAndLosersByPrice(short Count, double range1, double range2, int MessageCode, short Series)
        {
            try
            {
                bool canFilter = true ;
                if (range1 > range2)
                {
                    double temp = range2;
                    range2 = range1;
                    range1 = temp;
                    canFilter = true;
                }
                else if ( range1 == 0 && range1 == range2 )
                {
                    canFilter = false;
                }
                //Get Top Gainers
                ITicks[] ticks1 = sortedListByPricePercent.GetItemList();
                // Remaining quota for gainers; it is reset before the losers pass so each side
                // gets its own Count.
                int Countuser = Count;

                IStoreList SubMsgPriceDetailsTopGainers = StoreFactory.CreateListStore("temp", false, typeof(SubMessagePriceDetails));
                foreach (ITicks tick in ticks1)
                {
                    if (tick.PricePercent <= 0)
                        break;
                    // With filtering off every tick passes; otherwise only ticks priced inside the
                    // inclusive range are considered.
                    if (!canFilter || (tick.LastTradedPrice >= range1 && tick.LastTradedPrice <= range2 ))
                    {
                        if (Series == 0 || Series == tick.Series)
                        {
                            // The quota drops before adding, so the match after the Count-th
                            // drives it negative and ends the loop. E.g. Count 2 stops at the
                            // third match, and Count 0 yields no entries.
                            Countuser = Countuser - 1;
                            if (Countuser < 0)
                                break;
                            SubMessagePriceDetails temp = new SubMessagePriceDetails();
                            // The token sent is passed through BusinessConstant's DECODE with the
                            // tick's market segment rather than sent as stored.
                            temp.Token = (OMSAssetID)BusinessConstant.Instance.DECODE(tick.MarketSegmentId, (int)tick.TokenKey.Token);
                            temp.PreviousClose = Convert.ToInt32(tick.ClosePrice);
                            temp.LastTradedPrice =  Convert.ToDouble(tick.LastTradedPrice);
                            temp.PercentageChange = Convert.ToDouble(tick.PricePercent);
                            temp.NetChangeIndicator = '+';
                            SubMsgPriceDetailsTopGainers.Add(temp);
                        } 
                    }
                }

                SubMessagePriceDetails[] topGainers = SubMsgPriceDetailsTopGainers.GetItemList() as SubMessagePriceDetails[];

                // Losers come from the full list read again and walked from its end, where the
                // most negative percentages sit in descending order.
                ITicks[] ticks2 = sortedListByPricePercent.GetItemList();

                Countuser = Count;

                IStoreList SubMsgPriceDetailsTopLosers = StoreFactory.CreateListStore("temp", false, typeof(SubMessagePriceDetails));

                for (int i = ticks2.Length - 1; i >= 0; i--)
                {
                    ITicks tick = ticks2[i];
                    // From the tail, the first non-negative percent means no losers remain.
                    if (tick.PricePercent >= 0)
                        break;
                    if (!canFilter || (tick.LastTradedPrice >= range1 && tick.LastTradedPrice <= range2))
                    {
                        if (Series == 0 || Series == tick.Series)
                        {
                            // Same quota rule as for gainers: the match after Count losers ends
                            // the walk.
                            Countuser = Countuser - 1;
                            if (Countuser < 0)
                                break;
                            SubMessagePriceDetails temp = new SubMessagePriceDetails();
                            temp.Token = (OMSAssetID)BusinessConstant.Instance.DECODE(tick.MarketSegmentId, (int)tick.TokenKey.Token);
                            temp.PreviousClose = Convert.ToInt32(tick.ClosePrice);
                            temp.LastTradedPrice = Convert.ToDouble(tick.LastTradedPrice);

                            // Falls are sent as positive magnitudes with '-' marking direction,
                            // matching the parameterless method.
                            if (Convert.ToDouble(tick.PricePercent) < 0)
                            {
                                temp.PercentageChange = -Convert.ToDouble(tick.PricePercent);
                            }
                            else
                                temp.PercentageChange = Convert.ToDouble(tick.PricePercent);

                            temp.NetChangeIndicator = '-';
                            SubMsgPriceDetailsTopLosers.Add(temp);
                        }
                    }
                }

                SubMessagePriceDetails[] topLosers = SubMsgPriceDetailsTopLosers.GetItemList() as SubMessagePriceDetails[];

                // Null is returned only when both gainers and losers are empty after filtering.
                if (SubMsgPriceDetailsTopGainers.Count() == 0 && SubMsgPriceDetailsTopLosers.Count() == 0)
                    return null;
                //make message and return
                short MsgCount = (short)(SubMsgPriceDetailsTopGainers.Count() > SubMsgPriceDetailsTopLosers.Count() ? SubMsgPriceDetailsTopGainers.Count() : SubMsgPriceDetailsTopLosers.Count());
                
                // The message is sized by the longer side, e.g. 3 gainers and 5 losers give a
                // count of 5.
                MessageTopGainersAndLosersByPrice message = MessageFactory.Instance.GetMessageTopGainersAndLosersByPrice(MsgCount);

                message.QueryHeader.InstrumentNameID = (int)this.Key;
                message.ListOne.Items = topGainers;

                message.ListTwo.Items = topLosers;
                return message;


            }
            catch (Exception ex)
            {
                Console.WriteLine(OMSException.Format(ex));
                return null;
            }
        }

        /// <summary>
        /// MessageCode picks the one sorted list that both passes read; range, series and Count
        /// rules match the price overload.
        /// </summary>
        public IFlowMessage GetMostActiveVolumeValue(short Count, double range1, double range2, int MessageCode, short Series)
        {
            try
            {
                bool canFilter = true;
                if (range1 > range2)
                {
                    double temp = range2;
                    range2 = range1;
                    range1 = temp;
                    canFilter = true;
                }
                else if (range1 == 0 && range1 == range2)
                {
                    canFilter = false;
                }

                ITicks[] ticks = null ;
                // Volume codes read the volume list and value codes the value list. Any other code
                // leaves ticks null, so the foreach throws and the catch returns null.
                switch (MessageCode)
                { 
                    case ((int)MessageType.ControlMessageType.MostActiveByVolumeRequests):
                    case ((int)UnsolicitedMessageType.MostActiveByVolumeSnapShot):
                    case ((int)MessageType.ControlMessageType.NSECurrencyMostActiveByVolumeRequests):
                    case ((int)UnsolicitedMessageType.NSECurrencyMostActiveByVolumeSnapShot):
                        ticks = sortedListByVolume.GetItemList();
                        break;
                    case ((int)MessageType.ControlMessageType.MostActiveByValueRequests):
                    case ((int)UnsolicitedMessageType.MostActiveByValueSnapShot):
                    case ((int)MessageType.ControlMessageType.NSECurrencyMostActiveByValueRequests):
                    case ((int)UnsolicitedMessageType.NSECurrencyMostActiveByValueSnapShot):
                        ticks = sortedListByValue.GetItemList();
                        break;



                }
                int Countuser = Count;
                IStoreList SubMsgMostActiveByVolume = StoreFactory.CreateListStore("temp", false, typeof(SubMessageMostActiveElementDetails));
                // First pass fills the volume side, stopping at the first non-positive volume in
                // the chosen list's order.
                foreach (ITicks tick in ticks)
                {
                    if (tick.Volume <= 0)
                        break;
                    if (!canFilter || (tick.LastTradedPrice >= range1 && tick.LastTradedPrice <= range2))
                    {
                        // Series 0 accepts every series; any other value keeps only ticks of
                        // exactly that series.
                        if (Series == 0 || Series == tick.Series)
                        {
                            Countuser = Countuser - 1;
                            if (Countuser < 0)
                                break;
                            SubMessageMostActiveElementDetails temp = new SubMessageMostActiveElementDetails();
                            // Tokens are decoded by market segment as in the price overload.
                            temp.Token = (OMSAssetID)BusinessConstant.Instance.DECODE(tick.MarketSegmentId, (int)tick.TokenKey.Token);
                            temp.Volume = Convert.ToInt32(tick.Volume);
                            temp.Value = tick.Value;
                            temp.LastTradedPrice = Convert.ToInt32(tick.LastTradedPrice);
                            SubMsgMostActiveByVolume.Add(temp);
                        }
                    }
                }

                SubMessageMostActiveElementDetails[] mostActiveByVolume = SubMsgMostActiveByVolume.GetItemList() as SubMessageMostActiveElementDetails[];


                // The same choice is made again, so the value side walks the same list as the
                // volume side. Both sides therefore follow the ordering MessageCode selected.
                switch (MessageCode)
                {
                    case ((int)MessageType.ControlMessageType.MostActiveByVolumeRequests):
                    case ((int)UnsolicitedMessageType.MostActiveByVolumeSnapShot):
                    case ((int)MessageType.ControlMessageType.NSECurrencyMostActiveByVolumeRequests):
                    case ((int)UnsolicitedMessageType.NSECurrencyMostActiveByVolumeSnapShot):
                        ticks = sortedListByVolume.GetItemList();
                        break;
                    case ((int)MessageType.ControlMessageType.MostActiveByValueRequests):
                    case ((int)UnsolicitedMessageType.MostActiveByValueSnapShot):
                    case ((int)MessageType.ControlMessageType.NSECurrencyMostActiveByValueRequests):
                    case ((int)UnsolicitedMessageType.NSECurrencyMostActiveByValueSnapShot):
                        ticks = sortedListByValue.GetItemList();
                        break;



                }
                // Quota is reset so the value side can take up to Count entries of its own.
                Countuser = Count ;
	            IStoreList SubMsgMostActiveByValue = StoreFactory.CreateListStore("temp", false, typeof(SubMessageMostActiveElementDetails));

                foreach (ITicks tick in ticks)
                {
                    // This pass stops at the first non-positive value instead of volume, so the
                    // two sides can end at different points.
                    if (tick.Value <= 0)
                        break;
                    if (!canFilter || (tick.LastTradedPrice >= range1 && tick.LastTradedPrice <= range2))
                    {
                        if (Series == 0 || Series == tick.Series)
                        {
                            Countuser = Countuser - 1;
                            if (Countuser < 0)
                                break;
                            SubMessageMostActiveElementDetails temp = new SubMessageMostActiveElementDetails();
                            temp.Token = (OMSAssetID)BusinessConstant.Instance.DECODE(tick.MarketSegmentId, (int)tick.TokenKey.Token);
                            temp.Volume = Convert.ToInt32(tick.Volume);
                            temp.Value = tick.Value;
                            temp.LastTradedPrice = Convert.ToInt32(tick.LastTradedPrice);
                            SubMsgMostActiveByValue.Add(temp);
                        }
                    }
                }

                SubMessageMostActiveElementDetails[] mostActiveByValue = SubMsgMostActiveByValue.GetItemList() as SubMessageMostActiveElementDetails[];

                // Null only when both sides come out empty.
                if (SubMsgMostActiveByValue.Count() == 0 && SubMsgMostActiveByVolume.Count() == 0)
                    return null;
                //make message and return

                short NoOfCount = (short)(SubMsgMostActiveByValue.Count() > SubMsgMostActiveByVolume.Count() ? SubMsgMostActiveByValue.Count() : SubMsgMostActiveByVolume.Count());

                // The message is sized by the larger side, e.g. 4 by value and 2 by volume give 4.
                MessageMostActiveByVolumeAndValue message = MessageFactory.Instance.GetMessageMostActiveByVolumeAndValue(NoOfCount);

                message.QueryHeader.InstrumentNameID = (int)this.Key;
                message.VolumeList.Items = mostActiveByVolume;

                message.ValueList.Items = mostActiveByValue;
                return message;


            }
            catch (Exception ex)
            {
                Console.WriteLine(OMSException.Format(ex));
                return null;
            }
        }

    }
}
