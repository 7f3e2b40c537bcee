namespace Business.Messages
{
    public class MessageType
    {
        /// <summary>
        /// Most active requests. These values share one switch with UnsolicitedMessageType, so no
        /// two of them may be equal.
        /// </summary>
        public enum ControlMessageType
        {
            MostActiveByVolumeRequests = 1,
            MostActiveByValueRequests = 2,
            NSECurrencyMostActiveByVolumeRequests = 3,
            NSECurrencyMostActiveByValueRequests = 4
        }
    }
}
