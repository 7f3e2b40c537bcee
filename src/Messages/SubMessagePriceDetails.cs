/*
 * A settable row of the top gainers and losers reply. As the tests print it, the percent change is
 * kept unsigned in hundredths of a percent, so a 5.00% rise is 500, and the direction travels
 * separately as a sign character.
 */
using RENBEMEX.OMS.DataTypes;

namespace Business.Messages
{
    /// <summary>
    /// One gainer or loser of a top gainers and losers reply.
    /// </summary>
    public class SubMessagePriceDetails
    {
        private OMSAssetID m_Token;
        public OMSAssetID Token { get { return m_Token; } set { m_Token = value; } }

        private int m_PreviousClose;
        public int PreviousClose { get { return m_PreviousClose; } set { m_PreviousClose = value; } }

        private double m_LastTradedPrice;
        public double LastTradedPrice { get { return m_LastTradedPrice; } set { m_LastTradedPrice = value; } }

        private double m_PercentageChange;
        public double PercentageChange { get { return m_PercentageChange; } set { m_PercentageChange = value; } }

        /// <summary>
        /// '+' for a gainer and '-' for a loser, so a loser at 4.00% down prints as 400 with '-'.
        /// </summary>
        private char m_NetChangeIndicator;
        public char NetChangeIndicator { get { return m_NetChangeIndicator; } set { m_NetChangeIndicator = value; } }
    }
}
