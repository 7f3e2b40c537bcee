/*
 * Holds a token key and an instrument name key, both fixed at construction with no setters, plus a
 * base price that is initialised from 0 and can be replaced at any time, implementing
 * ITokenDetails.
 */
using Business.Interface;
using RENBEMEX.OMS.DataTypes;

namespace Business.Store
{
	internal class TokenDetails : ITokenDetails
	{
		private TokenKey		m_TokenKey;
		private InstrumentNameKey m_InstrumentNameKey;
		public TokenKey Key
		{
			get
			{
				return m_TokenKey;
			}
		}
		public InstrumentNameKey InstrumentNameID
		{
			get
			{
				return m_InstrumentNameKey;
			}
		}
		OMSPrice m_basePrice = 0;
		public OMSPrice BasePrice
		{
			get
			{
				return m_basePrice;
			}
			set
			{
				m_basePrice = value;
			}
		}

		public TokenDetails(TokenKey tokenKey, InstrumentNameKey instrumentNameKey)
		{
			m_TokenKey			= tokenKey;
			m_InstrumentNameKey	= instrumentNameKey;
		}	
	}
}
