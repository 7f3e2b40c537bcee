using RENBEMEX.OMS.DataTypes;

namespace Business.Interface
{
    /// <summary>
    /// Keys a tick and its token details by token. Two keys with the same token are equal, so a key
    /// made from a packet finds the entry made from the broadcast master.
    /// </summary>
    public class TokenKey
    {
        private OMSAssetID m_Token;
        public OMSAssetID Token
        {
            get { return m_Token; }
        }

        public TokenKey(OMSAssetID token)
        {
            m_Token = token;
        }

        public override bool Equals(object obj)
        {
            TokenKey other = obj as TokenKey;
            return other != null && m_Token == other.m_Token;
        }

        public override int GetHashCode()
        {
            return (int)m_Token;
        }

        public override string ToString()
        {
            return m_Token.ToString();
        }
    }
}
