namespace Business.Interface
{
    /// <summary>
    /// A message with the priority it is queued at.
    /// </summary>
    public interface IFlowMessage
    {
        RENBEMEX.OMS.Common.PRIORITY Priority { get; }
    }
}
