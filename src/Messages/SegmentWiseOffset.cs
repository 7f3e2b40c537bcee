/*
 * Gives each exchange segment's close-price entry a fixed short-typed number.
 */
namespace Business.Messages
{
    enum SegmentWiseOffset : short
    {
        NSE_EQ_CLOSEPRICE  = 55 ,
        BSE_EQ_CLOSEPRICE  = 59 ,
        NSE_DER_CLOSEPRICE = 75 ,
        MCX_FUT_CLOSEPRICE = 79
    }
}
