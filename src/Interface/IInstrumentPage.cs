namespace Business.Interface
{
    /// <summary>
    /// One instrument's latest ticks and the market reports made from them.
    /// </summary>
    public interface IInstrumentPage
    {
        InstrumentNameKey Key { get; }
        void Add(ITicks ticks);
        IFlowMessage GetTopGainersAndLosersByPrice();
        IFlowMessage GetMostActiveVolumeValue();
        IFlowMessage GetTopGainersAndLosersByPrice(short Count, double range1, double range2, int MessageCode, short Series);
        IFlowMessage GetMostActiveVolumeValue(short Count, double range1, double range2, int MessageCode, short Series);
    }
}
