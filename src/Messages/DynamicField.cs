using System;

namespace Business.Messages
{
	internal class DynamicField
	{
		int			m_closePrice =0;
		int			m_openPrice =0;
		int			m_highPrice =0;
		int			m_lowPrice =0;
		int			m_LTPrice =0;
		int			m_ATPrice =0;
		int			m_LTHigh =0;
		int			m_LTLow=0;
		public DynamicField()
		{
			m_closePrice =0;
			m_openPrice =0;
			m_highPrice =0;
			m_lowPrice =0;
			m_LTPrice =0;
			m_ATPrice =0;
			m_LTHigh =0;
			m_LTLow=0;
		}
		/// <summary>
		/// Decodes straight from the raw packet. LifeTHigh and LifeTLow are not set by this
		/// decoding and remain 0.
		/// </summary>
		public DynamicField( int MessageCode ,byte[] RawPacket )
		{
			m_closePrice =0;
			m_openPrice =0;
			m_highPrice =0;
			m_lowPrice =0;
			m_LTPrice =0;
			m_ATPrice =0;
			m_LTHigh =0;
			m_LTLow=0;
			SetValue( RawPacket ,  MessageCode);
		}
		private short getClosingOffset ( int MsgCode )
		{
			short isOffset =0;
			switch (MsgCode)
			{

				case Business.Store.BusinessConstant.MSG_CODE_BCAST_NSE_EQUITY_DYN:
				{
					isOffset = Convert.ToInt16(SegmentWiseOffset.NSE_EQ_CLOSEPRICE);
					break;
				}
				case Business.Store.BusinessConstant.MSG_CODE_BCAST_NSE_DERIVATIVES_DYN:
				{
					isOffset = Convert.ToInt16(SegmentWiseOffset.NSE_DER_CLOSEPRICE);
					break;
				}
				case Business.Store.BusinessConstant.MSG_CODE_BCAST_BSE_EQUITY_DYN:
				{
					isOffset = Convert.ToInt16(SegmentWiseOffset.BSE_EQ_CLOSEPRICE);
					break;
				}
				case Business.Store.BusinessConstant.MSG_CODE_BCAST_MCX_FUTURES_DYN:
				{
					isOffset = Convert.ToInt16(SegmentWiseOffset.MCX_FUT_CLOSEPRICE);
					break;
				}
			}
			return isOffset;
		}
		/// <summary>
		/// Packet layout starting at the close-price offset: close is a full Int32. Open, high,
		/// low, LTP and ATP each follow as an Int16 delta. A delta of +32767 or -32767 is an escape
		/// meaning a full Int32 value follows instead, which moves the offset by 6 bytes rather
		/// than 2. Open is relative to close. High, low, LTP and ATP are all relative to open. For
		/// example, close 10000 with open delta 50 gives open 9950, and a high delta of -30 then
		/// gives high 9980. Fields must be read in this order, since each offset depends on the
		/// escapes before it. A packet too short for a field throws, so no price is half decoded.
		/// </summary>
		private void SetValue( byte[] Data ,  int MsgCode)
		{
			// A message code outside the four dynamic codes gives offset 0, so reading starts at
			// the beginning of the packet.
			short isOff = getClosingOffset( MsgCode);
			try
			{
				//=======================closeprice ============================
				m_closePrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
				isOff += 4; 
				m_openPrice			=	System.BitConverter.ToInt16 (Data,	 isOff);
				isOff += 2; 
				if (Math.Abs(m_openPrice) == 32767)
				{
					
					m_openPrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
					isOff += 4;
					
				}
				else
				{
					
					m_openPrice = m_closePrice - m_openPrice;
				}
				m_highPrice			=	System.BitConverter.ToInt16 (Data,	 isOff);
				isOff += 2;
				if (Math.Abs(m_highPrice) == 32767)
				{
					
					m_highPrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
					isOff += 4;
				
				}
				else
				{
				
					m_highPrice = m_openPrice - m_highPrice;
				}
				m_lowPrice			=	System.BitConverter.ToInt16 (Data,	isOff);
				isOff += 2; 
				if (Math.Abs(m_lowPrice) == 32767)
				{
					
					m_lowPrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
					isOff += 4;
				
				}
				else
				{
				
					m_lowPrice = m_openPrice - m_lowPrice;
				}
				m_LTPrice			=	System.BitConverter.ToInt16 (Data,	 isOff);
				isOff += 2; 
				if (Math.Abs(m_LTPrice) == 32767)
				{
					
					m_LTPrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
					isOff += 4;
					
				}
				else
				{
					
					m_LTPrice = m_openPrice - m_LTPrice;
				}
				m_ATPrice			=	System.BitConverter.ToInt16 (Data,	isOff);
				isOff += 2; 
				if (Math.Abs(m_ATPrice) == 32767)
				{
					
					m_ATPrice	=	System.BitConverter.ToInt32 (Data,	 isOff);
					isOff += 4;
					
				}
				else
				{
					
					m_ATPrice = m_openPrice - m_ATPrice;
				}
			}
			catch
			{
				throw;
			}	
		}

		public int LifeTLow
		{
			get
			{
				return m_LTLow;
			}
		}
		public int LifeTHigh
		{
			get
			{
				return m_LTHigh;
			}
		}
		public int ATP
		{
			get
			{
				return m_ATPrice;
			}
		}
		public int LTP
		{
			get
			{
				return m_LTPrice;
			}
		}
		public int LowPrice
		{
			get
			{
				return m_lowPrice;
			}
		}
		public int HighPrice
		{
			get
			{
				return m_highPrice;
			}
		}
		public int OpenPrice
		{
			get
			{
				return m_openPrice;
			}
		}
		public int ClosePrice
		{
			get
			{
				return m_closePrice;
			}
		}

	}
}
