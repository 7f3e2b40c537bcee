namespace Business.Messages
{
    /// <summary>
    /// One list of records in a market report reply.
    /// </summary>
    public class MessageList<T>
    {
        private T[] m_Items;
        public T[] Items { get { return m_Items; } set { m_Items = value; } }
    }
}
