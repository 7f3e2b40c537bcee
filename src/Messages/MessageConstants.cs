namespace Business.Messages
{
    public class MessageConstants
    {
        /// <summary>
        /// Seconds from 1970-01-01 to 1980-01-01; a tick traded before it is not a trade.
        /// </summary>
        public const int CURRENTDATE_BASE1980 = 315532800;
    }
}
