using System.Data;

namespace Business.Interface
{
    /// <summary>
    /// The pages of all instruments, with ticks routed to them by token.
    /// </summary>
    public interface IInstrumentBook
    {
        void UpdateInstrumentList(DataSet dsInstrumentList);
        IInstrumentPage GetPage(InstrumentNameKey instrumentNameKey);
        IInstrumentPage GetPage(TokenKey tokenKey);
        void Add(ITicks ticks);
        InstrumentNameKey[] GetInstrumentNameList();
        IInstrumentPage[] GetInstrumentPages();
    }
}
