/*
 * Reply of the top gainers and losers report, queued at normal priority: a header holding the
 * record count and the instrument it answers for, plus two lists of price records.
 */
using Business.Interface;

namespace Business.Messages
{
    /// <summary>
    /// Top gainers and losers reply: ListOne holds the gainers and ListTwo the losers.
    /// </summary>
    public class MessageTopGainersAndLosersByPrice : IFlowMessage
    {
        private MessageQueryHeader m_QueryHeader;
        public MessageQueryHeader QueryHeader { get { return m_QueryHeader; } }

        private MessageList<SubMessagePriceDetails> m_ListOne = new MessageList<SubMessagePriceDetails>();
        public MessageList<SubMessagePriceDetails> ListOne { get { return m_ListOne; } }

        private MessageList<SubMessagePriceDetails> m_ListTwo = new MessageList<SubMessagePriceDetails>();
        public MessageList<SubMessagePriceDetails> ListTwo { get { return m_ListTwo; } }

        /// <summary>
        /// Both lists exist from construction, but their Items stay null until assigned, so a
        /// reader walking them needs them set first.
        /// </summary>
        public MessageTopGainersAndLosersByPrice(short recordCount)
        {
            m_QueryHeader = new MessageQueryHeader(recordCount);
        }

        public RENBEMEX.OMS.Common.PRIORITY Priority
        {
            get { return RENBEMEX.OMS.Common.PRIORITY.NORMAL; }
        }
    }
}
