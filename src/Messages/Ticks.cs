/*
 * Turns one broadcast tick byte array into the read-only values of a Ticks object: token, series,
 * volume, last traded price and time, close price, traded value and price-change percent. The
 * constructor rejects a null array and passes it to FormatRawByte, which reads a 16-bit code at
 * offset 7 and picks one of two fixed byte layouts; for the first group of codes the prices come
 * from a DynamicField built from the same bytes. Series lookups read the token-to-series tables
 * that TokenTickStore.UpdateTokenInstrumentMap fills, and the percent step can fall back to the
 * base price TokenTickStore holds, so a tick parsed before that map is loaded gets series 0 and a
 * base price of 1. Equality and hashing go by the token alone.
 */
using System;
using Business.Interface;
using Business.Store;
using RENBEMEX.OMS.DataTypes;

namespace Business.Messages
{
    [Serializable]
    public class Ticks : ITicks, IFlowMessage
    {
        /// <summary>
        /// Holds the parsed price fields for dynamic-layout messages; when the DynamicField
        /// constructor throws, this default instance stays in place and its prices are used
        /// instead.
        /// </summary>
        DynamicField dynamicPrice = new DynamicField();
        private OMSPrice m_LastTradedPrice = (OMSPrice)0;
        public OMSPrice LastTradedPrice
        {
            get { return m_LastTradedPrice; }
        }

        /// <summary>
        /// Holds a time read as a 32-bit integer but kept in an OMSPrice; VolumeExists compares it
        /// with MessageConstants.CURRENTDATE_BASE1980.
        /// </summary>
        private OMSPrice m_LastTradedTime = (OMSPrice)0;
        public OMSPrice LastTradedTime
        {
            get { return m_LastTradedTime; }
        }

        /// <summary>
        /// Price change against the close or base price, stored scaled by 100 and signed; stays 0
        /// when FormatRawByte returns before the percent step.
        /// </summary>
        private OMSPrice  m_PricePercent = (OMSPrice)0;
        public OMSPrice PricePercent
        {
            get { return m_PricePercent; }
        }

        private OMSQuantity m_Volume = (OMSQuantity)0;
        public OMSQuantity Volume
        {
            get { return m_Volume; }
        }
    
        /// <summary>
        /// A null array throws OMSException, but any failure inside FormatRawByte is caught and
        /// printed, so a short or malformed array still yields an object holding whatever fields
        /// were set before the failure.
        /// </summary>
        public Ticks(byte[] rawByte)
        {
            if (rawByte == null)
            {
                throw new RENBEMEX.OMS.Common.OMSException("Invalid tick data.");
            }

            FormatRawByte(rawByte);

            VolumeExists();          
        }

        /// <summary>
        /// Returns true only when every check passes: a token was set, volume is nonzero, last
        /// traded price and value are positive, and last traded time is not below the
        /// CURRENTDATE_BASE1980 constant. A tick whose code matched neither layout keeps all
        /// defaults and returns false at the first check.
        /// </summary>
        public  bool VolumeExists()
        {
            if (m_TokenKey == null)
            {
                return false;
            }
            if (m_Volume == (OMSQuantity)0)
            {
                return false;
            }
            if (m_LastTradedPrice <= (OMSPrice)0)
            {
                return false;
            }
            if (m_LastTradedTime < (OMSPrice)(long)MessageConstants.CURRENTDATE_BASE1980)
            {
                return false;
            }
            if (m_Value <= (OMSValue)0d)
            {
                return false;
            }

            return true;
        }      

        private OMSValue m_Value = (OMSValue)0d;
        public OMSValue Value
        {
            get { return m_Value; }
        }

        /// <summary>
        /// Stays null when the code at offset 7 matches neither layout; GetHashCode, Equals and
        /// ToString all read through it, so they expect a tick whose code matched a layout.
        /// </summary>
        TokenKey m_TokenKey = null;
        public  TokenKey TokenKey
        {
            get { return m_TokenKey; }
        }

        private OMSPrice m_ClosePrice = (OMSPrice)0;
        public OMSPrice ClosePrice
        {
            get { return m_ClosePrice; }
        }

        /// <summary>
        /// Read as a 16-bit value at offset 11 for the dynamic layout and as a 32-bit value at
        /// offset 22 for the other one.
        /// </summary>
        private int m_MarketSegmentId = 0;
        public int MarketSegmentId
        {
            get { return m_MarketSegmentId; }
        }

        /// <summary>
        /// Index from the series tables, or 0 when the token is not in the table or the code is not
        /// one of the two equity codes that look it up.
        /// </summary>
        private short m_Series = 0;
        public short Series
        {
            get { return m_Series; }
        }

        private void FormatRawByte(byte[] rawByte)
        {
            try
            {
                // The dynamic codes share one set of offsets and the four codes in the default
                // branch share another; any other code leaves every field at its default.
                short operation = BitConverter.ToInt16(rawByte, 7);
                int MarketSegID = 0;
                double PriceFactor = 0;
                switch (operation)
                {
                    case BusinessConstant.MSG_CODE_BCAST_NSE_EQUITY_DYN:
                    case BusinessConstant.MSG_CODE_BCAST_NSE_DERIVATIVES_DYN:
                    case BusinessConstant.MSG_CODE_BCAST_BSE_EQUITY_DYN:
                    case BusinessConstant.MSG_CODE_BCAST_MCX_FUTURES_DYN:
                        {
                            MarketSegID = BitConverter.ToInt16(rawByte, 11);
                            m_MarketSegmentId = MarketSegID;
                            // The 32-bit contract token at offset 15, as decimal text, is the key
                            // into the series tables, which UpdateTokenInstrumentMap fills keyed
                            // by ContractToken text; the same number is encoded with the segment
                            // id into the token key below.
                            string exchangeCode = BitConverter.ToInt32(rawByte, 15).ToString();
                            if (operation == BusinessConstant.MSG_CODE_BCAST_BSE_EQUITY_DYN)
                            {
                                if (BusinessConstant.Instance.BSEToken_Series.Contains(exchangeCode))
                                {
                                    m_Series = (Convert.ToInt16(BusinessConstant.Instance.BSEToken_Series[exchangeCode]));
                                }
                                else
                                {
                                    m_Series = 0;
                                }
                            }
                            if (operation == BusinessConstant.MSG_CODE_BCAST_NSE_EQUITY_DYN)
                            {
                                if (BusinessConstant.Instance.NSEToken_Series.Contains(exchangeCode))
                                {
                                    m_Series = (Convert.ToInt16(BusinessConstant.Instance.NSEToken_Series[exchangeCode]));
                                }
                                else
                                {
                                    m_Series = 0;
                                }
                            }




                            // ENCODE combines segment id and contract token the same way
                            // TokenTickStore builds the keys of its instrument map, so
                            // GetBasePrice can find this token later.
                            m_TokenKey = new TokenKey(new OMSAssetID(BusinessConstant.Instance.ENCODE(MarketSegID, BitConverter.ToInt32(rawByte, 15))));
                            if (m_TokenKey == null)
                            {
                                return;
                            }
                            m_Volume = (OMSQuantity)BitConverter.ToInt32(rawByte, 19);
                            try
                            {
                                // If this parse throws, the earlier DynamicField is kept and
                                // parsing continues with its prices.
                                dynamicPrice = new DynamicField(operation, rawByte);
                            }
                            catch
                            {

                            }
                            m_ClosePrice = (OMSPrice)dynamicPrice.ClosePrice;

                            // dynamicPrice.ATP, not LTP, is the price used for the traded value;
                            // LTP is read further down for the last traded price and the percent.
                            double ltp = dynamicPrice.ATP;

                            // Because ltp is a double, volume * ltp is computed in double
                            // arithmetic and cannot overflow an int. Example for the default
                            // branch: volume 200 and ltp 15050 give 200 * 15050 / 100 = 30100.
                            int volume = Convert.ToInt32((Int64)m_Volume);


                            // With the price factor on, the listed segments multiply by the
                            // per-contract factor from PriceFactor.GetPriceFactor and round to two
                            // places, and a factor of zero or less sets the value to 0; e.g.
                            // volume 10, ltp 5000 and factor 0.5 give 50000 * 0.5 = 25000. All
                            // other segments divide by 100.
                            if (BusinessConstant.Instance.ENABLE_PRICEFACTOR)
                            {
                                switch (MarketSegID)
                                {
                                    case BusinessConstant.MCX_FUTURES_SEGMENT_ID:
                                    case BusinessConstant.MCXSX_CURRENCY_FUTURES_SEGMENT_ID:
                                    case BusinessConstant.NCDEX_FAO_SEGMENT_ID:
                                    case BusinessConstant.NSEL_SPOT_SEGMENT_ID:
                                    case BusinessConstant.NMCE_FUTURES_MARKET_SEGMENT_ID:
                                    case BusinessConstant.NSE_CURRENCY_FUTURE_SEGMENT_ID:
                                        m_Value = (OMSValue)(volume * ltp);
                                        PriceFactor = RENBEMEX.OMS.Common.PriceFactor.GetPriceFactor(MarketSegID, BitConverter.ToInt32(rawByte, 15));
                                        if (PriceFactor > 0d)
                                        {
                                            m_Value = (OMSValue)Math.Round(((double)(m_Value * (OMSValue)PriceFactor)), 2);
                                        }
                                        else
                                        {
                                            m_Value = (OMSValue)0d;
                                        }
                                        break;
                                    default:
                                        m_Value = (OMSValue)(volume * ltp / 100);
                                        break;
                                }
                            }
                            else
                            {
                                // Without the price factor, the two currency-future segments
                                // divide by BusinessConstant.Instance.ENABLE_IRD_CHANGES instead
                                // of 100.
                                switch (MarketSegID)
                                {
                                    case BusinessConstant.MCXSX_CURRENCY_FUTURES_SEGMENT_ID:
                                    case BusinessConstant.NSE_CURRENCY_FUTURE_SEGMENT_ID:

                                        m_Value = (OMSValue)(volume * ltp / BusinessConstant.Instance.ENABLE_IRD_CHANGES);
                                        break;
                                    default:

                                        m_Value = (OMSValue)(volume * ltp / 100);
                                        break;
                                }
                            }

                            // Clamps a negative result to 0, so VolumeExists then reports false
                            // for this tick.
                            if (m_Value < (OMSValue)0d)
                            {
                                m_Value = (OMSValue)0d;
                            }
                            m_LastTradedPrice = (OMSPrice)dynamicPrice.LTP;
                            // Each of these early returns skips the percent step after the switch,
                            // so PricePercent stays 0 for a tick with no last price, no time or a
                            // close price of 0 or below.
                            if (m_LastTradedPrice == (OMSPrice)0) { return; }

                            m_LastTradedTime = (OMSPrice)BitConverter.ToInt32(rawByte, 32);
                            if (m_LastTradedTime == (OMSPrice)0) { return; }

                            if (m_ClosePrice <= (OMSPrice)0) { return; }
                        }
                        break;
                    default:
                        {
                            // Only these four codes are parsed with the fixed layout: segment at
                            // 22, token at 26, quantity at 30, last price at 34, time at 47, value
                            // price at 51 and close price at 173.
                            if (operation == BusinessConstant.MSG_CODE_BCAST_NSE_EQUITY ||
                                   operation == BusinessConstant.MSG_CODE_BCAST_NSE_DERIVATIVES ||
                                   operation == BusinessConstant.MSG_CODE_BCAST_BSE_EQUITY ||
                                   operation == BusinessConstant.MSG_CODE_BCAST_MCX_FUTURES)
                            {
                                MarketSegID = BitConverter.ToInt32(rawByte, 22);
                                m_MarketSegmentId = MarketSegID;
                                string exchangeCode = BitConverter.ToInt32(rawByte, 26).ToString();
                                if (operation == BusinessConstant.MSG_CODE_BCAST_BSE_EQUITY)
                                {
                                    if (BusinessConstant.Instance.BSEToken_Series.Contains(exchangeCode))
                                    {
                                        m_Series = (Convert.ToInt16(BusinessConstant.Instance.BSEToken_Series[exchangeCode]));
                                    }
                                    else
                                    {
                                        m_Series = 0;
                                    }
                                }
                                if (operation == BusinessConstant.MSG_CODE_BCAST_NSE_EQUITY)
                                {
                                    if (BusinessConstant.Instance.NSEToken_Series.Contains(exchangeCode))
                                    {
                                        m_Series = (Convert.ToInt16(BusinessConstant.Instance.NSEToken_Series[exchangeCode]));
                                    }
                                    else
                                    {
                                        m_Series = 0;
                                    }
                                }


                                m_TokenKey = new TokenKey(new OMSAssetID(BusinessConstant.Instance.ENCODE(MarketSegID, BitConverter.ToInt32(rawByte, 26))));
                                if (m_TokenKey == null)
                                {
                                    return;
                                }
                                m_Volume = (OMSQuantity)BitConverter.ToInt32(rawByte, 30); //Quantity traded

                                // Unlike the dynamic layout, the value price here is the 32-bit
                                // integer at offset 51, and volume is read again from offset 30
                                // rather than converted from m_Volume.
                                double ltp = BitConverter.ToInt32(rawByte, 51);

                                int volume = BitConverter.ToInt32(rawByte, 30);	// Quantity traded

                                if (BusinessConstant.Instance.ENABLE_PRICEFACTOR)
                                {
                                    switch (MarketSegID)
                                    {
                                        case BusinessConstant.MCX_FUTURES_SEGMENT_ID:
                                        case BusinessConstant.MCXSX_CURRENCY_FUTURES_SEGMENT_ID:
                                        case BusinessConstant.NCDEX_FAO_SEGMENT_ID:
                                        case BusinessConstant.NSEL_SPOT_SEGMENT_ID:
                                        case BusinessConstant.NMCE_FUTURES_MARKET_SEGMENT_ID:
                                        case BusinessConstant.NSE_CURRENCY_FUTURE_SEGMENT_ID:
                                            m_Value = (OMSValue)(volume * ltp);
                                            PriceFactor = RENBEMEX.OMS.Common.PriceFactor.GetPriceFactor(MarketSegID, BitConverter.ToInt32(rawByte, 26));
                                            if (PriceFactor > 0d)
                                            {
                                                m_Value = (OMSValue)Math.Round(((double)(m_Value * (OMSValue)PriceFactor)), 2);
                                            }
                                            else
                                            {
                                                m_Value = (OMSValue)0d;
                                            }
                                            break;
                                        default:
                                            m_Value = (OMSValue)(volume * ltp / 100);
                                            break;

                                    }
                                }
                                else
                                {
                                    switch (MarketSegID)
                                    {
                                        case BusinessConstant.MCXSX_CURRENCY_FUTURES_SEGMENT_ID:
                                        case BusinessConstant.NSE_CURRENCY_FUTURE_SEGMENT_ID:

                                            m_Value = (OMSValue)(volume * ltp / BusinessConstant.Instance.ENABLE_IRD_CHANGES);
                                            break;
                                        default:

                                            m_Value = (OMSValue)(volume * ltp / 100);
                                            break;
                                    }
                                }


                                if (m_Value < (OMSValue)0d)
                                {
                                    m_Value = (OMSValue)0d;
                                }



                                // The same early-return rule holds here: a zero last price or
                                // time, or a close price of 0 or below, leaves PricePercent at 0.
                                m_LastTradedPrice = (OMSPrice)BitConverter.ToInt32(rawByte, 34);
                                if (m_LastTradedPrice == (OMSPrice)0) { return; }

                                m_LastTradedTime = (OMSPrice)BitConverter.ToInt32(rawByte, 47);
                                if (m_LastTradedTime == (OMSPrice)0) { return; }

                                m_ClosePrice = (OMSPrice)BitConverter.ToInt32(rawByte, 173);
                                if (m_ClosePrice <= (OMSPrice)0) { return; }

                            }

                        }
                        break;
                }

                // The close price is the base of the percent; when it is 0 the instrument's stored
                // base price is used, and since GetBasePrice returns 1 for a token not in the map,
                // only a stored base of 0 stops the calculation here.
                double cp = (Int64)m_ClosePrice;

                if (cp == 0)
                {
                    cp = (Int64)TokenTickStore.Instance.GetBasePrice(m_TokenKey);
                    if (cp == 0)
                    {
                        return;
                    }
                }

                // Example: last price 10500 and cp 10000 give (10500 - 10000) / 10000 * 100 = 5;
                // the next line reuses cp to hold this percent rounded to PRICE_PERCENT_PRECISION
                // places.
                double percent = (((Int64)m_LastTradedPrice - cp) / cp) * 100;
                cp = Math.Round(percent, BusinessConstant.Instance.PRICE_PERCENT_PRECISION);

                //FORMULA::
                //100 (LATEST PRICE - BASE PRICE) / BASE PRICE


                if (MarketSegID == BusinessConstant.MCXSX_CURRENCY_FUTURES_SEGMENT_ID ||
                    MarketSegID == BusinessConstant.MCX_FUTURES_SEGMENT_ID ||
                    MarketSegID == BusinessConstant.MCXSX_EQUITY_MARKET_SEGMENT_ID ||
                    MarketSegID == BusinessConstant.MCXSX_DERV_MARKET_SEGMENT_ID ||
                    MarketSegID == BusinessConstant.NMCE_FUTURES_MARKET_SEGMENT_ID
                    )
                {
                    // For these segments the computed percent is stored scaled by 100, so 5
                    // becomes 500.
                    m_PricePercent = (OMSPrice)Convert.ToInt64((cp * Math.Pow(10, 2)));
                }
                else
                {
                    // For other segments the figure is read from the message, at offset 24 for
                    // codes 32501 to 32507 and at offset 39 for the rest, then given the sign of
                    // the computed percent.
                    if (operation > 32500 &&
                        operation < 32508)
                    {
                        m_PricePercent = (OMSPrice)BitConverter.ToInt32(rawByte, 24);
                    }
                    else
                    {
                        m_PricePercent = (OMSPrice)BitConverter.ToInt32(rawByte, 39);
                    }


                    if (percent < 0)
                    {
                        m_PricePercent = (OMSPrice)(-(Int64)m_PricePercent);
                    }
                }

                // A read figure equal in size to the close price is discarded, and any zero result
                // then falls back to the computed percent scaled by 100, as for the listed
                // segments.
                if (m_ClosePrice == m_PricePercent || m_ClosePrice == (OMSPrice)(-((Int64)m_PricePercent)))
                {
                    m_PricePercent = (OMSPrice)0;
                }

                if (m_PricePercent == (OMSPrice)0)
                {
                    m_PricePercent = (OMSPrice)Convert.ToInt64((cp * Math.Pow(10, 2)));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including BitConverter reading past the end of a short array, is
                // printed rather than rethrown, so the constructor still returns.
                System.Console.WriteLine(RENBEMEX.OMS.Common.OMSException.Format(ex));
            }
        }

        public override int GetHashCode()
        {
            return m_TokenKey.GetHashCode();
        }

        /// <summary>
        /// Two ticks for the same instrument with different prices count as equal, because only
        /// TokenKey.Token values are compared, matching the token-based hash code.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || (!(obj is Ticks)))
            {
                return false;
            }

            return m_TokenKey.Token == ((Ticks)obj).TokenKey.Token;
        }

        public override string ToString()
        {
            // Joins token, volume, last price, close price, value and percent with a pipe after
            // the base type name.
            return base.ToString() + m_TokenKey.Token + '|' + m_Volume + '|' + m_LastTradedPrice + '|' + m_ClosePrice + '|' + m_Value + '|' + m_PricePercent;
        }

        /// <summary>
        /// Lets a byte array be assigned directly to a Ticks by running the constructor, so a null
        /// array throws OMSException here too.
        /// </summary>
        public static implicit operator Ticks(byte[] byteArray)
        {
            return new Ticks(byteArray);
        }

        #region IFlowMessage Members
        /// <summary>
        /// Every tick reports HIGH priority to the flow, whatever its content.
        /// </summary>
        public RENBEMEX.OMS.Common.PRIORITY Priority
        {
            get { return RENBEMEX.OMS.Common.PRIORITY.HIGH; }
        }

        #endregion

    }
}
