using RENBEMEX.OMS.DataTypes;

namespace Business.Interface
{
    /// <summary>
    /// The fields of a parsed tick that the pages and the book read.
    /// </summary>
    public interface ITicks
    {
        TokenKey TokenKey { get; }
        OMSQuantity Volume { get; }
        OMSValue Value { get; }
        OMSPrice LastTradedPrice { get; }
        OMSPrice ClosePrice { get; }
        OMSPrice PricePercent { get; }
        short Series { get; }
        int MarketSegmentId { get; }
    }
}
