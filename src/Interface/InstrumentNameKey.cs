/*
 * Wraps an instrument id so that pages can be keyed by it in hashed stores. Two keys parsed from
 * the same number are equal and hash alike, and the id comes back out through the explicit int
 * cast or ToString.
 */
namespace Business.Interface
{
    /// <summary>
    /// Keys an instrument's page by its instrument id.
    /// </summary>
    public class InstrumentNameKey
    {
        private int m_InstrumentID;

        private InstrumentNameKey(int instrumentID)
        {
            m_InstrumentID = instrumentID;
        }

        /// <summary>
        /// int.Parse throws on text that is not a whole number within int range. Since the
        /// constructor is private, this is the only way to build a key.
        /// </summary>
        public static InstrumentNameKey Parse(string text)
        {
            return new InstrumentNameKey(int.Parse(text));
        }

        public static explicit operator int(InstrumentNameKey key)
        {
            return key.m_InstrumentID;
        }

        public override bool Equals(object obj)
        {
            InstrumentNameKey other = obj as InstrumentNameKey;
            return other != null && m_InstrumentID == other.m_InstrumentID;
        }

        public override int GetHashCode()
        {
            return m_InstrumentID;
        }

        public override string ToString()
        {
            return m_InstrumentID.ToString();
        }
    }
}
