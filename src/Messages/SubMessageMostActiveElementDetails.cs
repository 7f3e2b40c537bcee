using RENBEMEX.OMS.DataTypes;

namespace Business.Messages
{
    /// <summary>
    /// One record of a most active by volume or by value list.
    /// </summary>
    public class SubMessageMostActiveElementDetails
    {
        private OMSAssetID m_Token;
        public OMSAssetID Token { get { return m_Token; } set { m_Token = value; } }

        private int m_Volume;
        public int Volume { get { return m_Volume; } set { m_Volume = value; } }

        private OMSValue m_Value;
        public OMSValue Value { get { return m_Value; } set { m_Value = value; } }

        private int m_LastTradedPrice;
        public int LastTradedPrice { get { return m_LastTradedPrice; } set { m_LastTradedPrice = value; } }
    }
}
