/*
 * Builds empty report replies whose header carries a record count. The parameterless overloads
 * take that count from BusinessConstant's default response sizes. Each reply starts with
 * InstrumentNameID at 0 and with lists whose Items are still null.
 */
using Business.Store;

namespace Business.Messages
{
    /// <summary>
    /// Makes the market report replies, each with its header and lists and the record count of the
    /// reply.
    /// </summary>
    public class MessageFactory
    {
        /// <summary>
        /// One shared instance, which works because the class keeps no state between calls.
        /// </summary>
        public static MessageFactory Instance = new MessageFactory();

        public MessageTopGainersAndLosersByPrice GetMessageTopGainersAndLosersByPrice()
        {
            return GetMessageTopGainersAndLosersByPrice((short)BusinessConstant.TOPGAINERSLOOSERS_RESPONSE_DATA_COUNT);
        }

        /// <summary>
        /// The count only goes into the header; it neither sizes nor limits the lists.
        /// </summary>
        public MessageTopGainersAndLosersByPrice GetMessageTopGainersAndLosersByPrice(short count)
        {
            return new MessageTopGainersAndLosersByPrice(count);
        }

        public MessageMostActiveByVolumeAndValue GetMessageMostActiveByVolumeAndValue()
        {
            return GetMessageMostActiveByVolumeAndValue((short)BusinessConstant.MOSTACTIVESEC_RESPONSE_DATA_COUNT);
        }

        public MessageMostActiveByVolumeAndValue GetMessageMostActiveByVolumeAndValue(short count)
        {
            return new MessageMostActiveByVolumeAndValue(count);
        }
    }
}
