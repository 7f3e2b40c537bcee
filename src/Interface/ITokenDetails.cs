using RENBEMEX.OMS.DataTypes;

namespace Business.Interface
{
    /// <summary>
    /// A token's instrument and base price, as the broadcast master gives them.
    /// </summary>
    public interface ITokenDetails
    {
        TokenKey Key { get; }
        InstrumentNameKey InstrumentNameID { get; }
        OMSPrice BasePrice { get; set; }
    }
}
