/*
 * Reply of the most active report, queued at normal priority: a header holding the record count
 * and two record lists, one ordered by volume and one by value. Both lists exist from
 * construction, but their Items stay null until something assigns them.
 */
using Business.Interface;

namespace Business.Messages
{
    /// <summary>
    /// Most active reply: VolumeList holds the records by volume and ValueList those by value.
    /// </summary>
    public class MessageMostActiveByVolumeAndValue : IFlowMessage
    {
        private MessageQueryHeader m_QueryHeader;
        public MessageQueryHeader QueryHeader { get { return m_QueryHeader; } }

        private MessageList<SubMessageMostActiveElementDetails> m_VolumeList = new MessageList<SubMessageMostActiveElementDetails>();
        public MessageList<SubMessageMostActiveElementDetails> VolumeList { get { return m_VolumeList; } }

        private MessageList<SubMessageMostActiveElementDetails> m_ValueList = new MessageList<SubMessageMostActiveElementDetails>();
        public MessageList<SubMessageMostActiveElementDetails> ValueList { get { return m_ValueList; } }

        /// <summary>
        /// recordCount is only stored in the header; nothing here checks it against the length of
        /// either list.
        /// </summary>
        public MessageMostActiveByVolumeAndValue(short recordCount)
        {
            m_QueryHeader = new MessageQueryHeader(recordCount);
        }

        public RENBEMEX.OMS.Common.PRIORITY Priority
        {
            get { return RENBEMEX.OMS.Common.PRIORITY.NORMAL; }
        }
    }
}
