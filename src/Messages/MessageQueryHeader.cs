namespace Business.Messages
{
    /// <summary>
    /// Header of a market report reply: the instrument it answers for and its record count.
    /// </summary>
    public class MessageQueryHeader
    {
        private int m_InstrumentNameID;
        public int InstrumentNameID { get { return m_InstrumentNameID; } set { m_InstrumentNameID = value; } }

        private short m_RecordCount;
        public short RecordCount { get { return m_RecordCount; } }

        public MessageQueryHeader(short recordCount)
        {
            m_RecordCount = recordCount;
        }
    }
}
