/*
 * Checks the instrument book, the token map, BusinessConstant's encoding and segment helpers, and
 * SortedKeyList through their public calls. TokenTickStore.Instance and BusinessConstant.Instance
 * are singletons, so the maps and series indexes filled here stay set for later calls and tests.
 * Within a test, a map update has to run before any tick or key lookup that depends on it. Table
 * and Dynamic come from the Packets base class.
 */
using System;
using System.IO;
using Business.Interface;
using Business.Messages;
using Business.Store;
using RENBEMEX.OMS.DataTypes;
using Xunit;

namespace Business.Tests
{
    public class StoreTests : Packets
    {
        /// <summary>
        /// Header row for master tables; the data rows in this file give columns in this order.
        /// </summary>
        private const string MASTER = "InstrumentID,Series,ContractToken,BasePrice";

        /// <summary>
        /// Builds a fresh book holding instruments 1, 8 and 21 from a one-column table.
        /// </summary>
        private static IInstrumentBook Book()
        {
            IInstrumentBook book = new InstrumentBook();
            book.UpdateInstrumentList(Table("InstrumentID", "1", "8", "21"));
            return book;
        }

        [Fact]
        public void UpdateInstrumentListMakesOnePagePerInstrument()
        {
            IInstrumentBook book = Book();

            // Names come back in ascending order and convert to their integer ids.
            Assert.Equal(new[] { 1, 8, 21 }, Array.ConvertAll(book.GetInstrumentNameList(), key => (int)key));
            Assert.Equal(InstrumentNameKey.Parse("8"), book.GetPage(InstrumentNameKey.Parse("8")).Key);
            // Instrument 2 was never listed, so no page exists for it.
            Assert.Null(book.GetPage(InstrumentNameKey.Parse("2")));
            Assert.Equal(3, book.GetInstrumentPages().Length);
        }

        [Fact]
        public void UpdateTokenInstrumentMapNumbersSeriesAndMapsTokens()
        {
            // Numbering is per segment: BSE series A and B become 1 and 2 (the repeated A keeps
            // 1), and NSE series EQ and BE become 1001 and 1002.
            TokenTickStore.Instance.UpdateTokenInstrumentMap(Table(MASTER,
                "8,A,500010,40000", "8,B,500020,15000", "8,A,500030,8000",
                "1,EQ,1001,10000", "1,BE,1003,5000", "21,FUTSTK,35001,180000"));

            Assert.Equal(1, BusinessConstant.Instance.BSESeriesIndex["A"]);
            Assert.Equal(2, BusinessConstant.Instance.BSESeriesIndex["B"]);
            Assert.Equal(1002, BusinessConstant.Instance.NSESeriesIndex["BE"]);
            Assert.Equal(2, BusinessConstant.Instance.BSEToken_Series["500020"]);
            Assert.Equal(1001, BusinessConstant.Instance.NSEToken_Series["1001"]);
            // A tick for NSE token 1003 picks up series 1002 from the map filled just above.
            Assert.Equal(1002, ((Ticks)Dynamic(32504, 1, 1003, 10, 0, 5000, 5100, 5100)).Series);

            // A later call numbers its new series after those already indexed.
            TokenTickStore.Instance.UpdateTokenInstrumentMap(Table(MASTER, "8,C,500040,9000", "1,BL,1004,6000"));
            // C follows A and B in the BSE index, so it gets 3.
            Assert.Equal(3, BusinessConstant.Instance.BSEToken_Series["500040"]);
            Assert.Equal(1003, BusinessConstant.Instance.NSEToken_Series["1004"]);

            TokenKey key = new TokenKey(new OMSAssetID(BusinessConstant.Instance.ENCODE(2, 35001)));
            Assert.Equal(180000L, (long)TokenTickStore.Instance.GetBasePrice(key));
            Assert.Equal(21, (int)TokenTickStore.Instance.GetInstrumentNameKey(key));
            // A raw 35001 that is not passed through ENCODE matches no map entry, so it has no
            // instrument, and its base price falls back to 1.
            Assert.Null(TokenTickStore.Instance.GetInstrumentNameKey(new TokenKey(new OMSAssetID(35001))));
            Assert.Equal(1L, (long)TokenTickStore.Instance.GetBasePrice(new TokenKey(new OMSAssetID(35001))));
        }

        [Fact]
        public void AddRoutesATickToItsInstrumentsPageAndLogsAnUnknownToken()
        {
            IInstrumentBook book = Book();
            TokenTickStore.Instance.UpdateTokenInstrumentMap(Table(MASTER, "8,A,500010,40000"));
            // Console output is captured here and restored in finally, so a failing Add cannot
            // leave the console redirected for other tests.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                book.Add((Ticks)Dynamic(32506, 8, 500010, 400, 0, 40000, 41000, 40500));
                // Token 500099 is missing from the map, so no page receives this tick and the
                // encoded token is written to the console.
                book.Add((Ticks)Dynamic(32506, 8, 500099, 400, 0, 40000, 41000, 40500));
            }
            finally
            {
                Console.SetOut(console);
            }

            MessageMostActiveByVolumeAndValue message = (MessageMostActiveByVolumeAndValue)book.GetPage(InstrumentNameKey.Parse("8")).GetMostActiveVolumeValue();
            Assert.Equal(BusinessConstant.Instance.ENCODE(8, 500010), (int)Assert.Single(message.VolumeList.Items).Token);
            // Page 1 exists but got no ticks, so it has no most-active message.
            Assert.Null(book.GetPage(InstrumentNameKey.Parse("1")).GetMostActiveVolumeValue());
            Assert.Contains("Could not find page for token : " + BusinessConstant.Instance.ENCODE(8, 500099), output.ToString());
        }

        [Fact]
        public void BusinessConstantEncodesDecodesAndMapsSegments()
        {
            BusinessConstant constant = BusinessConstant.Instance;

            // Worked example: segment 2 and token 35001 encode to 20035001.
            Assert.Equal(20035001, constant.ENCODE(2, 35001));
            Assert.Equal(35001, constant.DECODE(2, constant.ENCODE(2, 35001)));
            Assert.Equal(35001, constant.DECODE(21, constant.ENCODE(21, 35001)));
            // Converting ids 1 to 20 to market segments and back returns each id unchanged; 3 is
            // not a market-segment value, so converting it back gives 0.
            for (int id = 1; id <= 20; id++)
                Assert.Equal(id, constant.MTMarketSegmentId(constant.MarketSegmentId(id)));
            Assert.Equal(0, constant.MTMarketSegmentId(3));
            Assert.Equal(2, constant.DecodeMarketSegment(22));
            Assert.Equal(4096, constant.DecodeMarketSegment(4961));
            Assert.Equal(512, constant.DecodeMarketSegment(512));

            // Shares the NSE index with the previous test, so the key may already be present.
            constant.NSESeriesIndex.Add("EQ", 1001);
            // The padded name still matches EQ for segment 1, while segments 8 and 2 return 0.
            Assert.Equal(1001, constant.GetSeries(" EQ ", 1));
            Assert.Equal(0, constant.GetSeries("EQ", 8));
            Assert.Equal(0, constant.GetSeries("EQ", 2));
        }

        [Fact]
        public void SortedKeyListKeepsComparerOrder()
        {
            SortedKeyList<int> list = new SortedKeyList<int>(System.Collections.Generic.Comparer<int>.Default);
            foreach (int item in new[] { 5, 1, 4, 2, 3 })
                list.AddByIndexedKey(item);
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, list.GetItemList());

            // Removes 1 and inserts 6, and the list stays in sorted order.
            list.AddRemoveByIndexedKey(1, 6);
            Assert.Equal(new[] { 2, 3, 4, 5, 6 }, list.GetItemList());
            Assert.Equal(new[] { 2, 3 }, list.GetTopRange(2));
            Assert.Equal(new[] { 5, 6 }, list.GetBottomRange(2));
            // Asking for more items than exist returns all 5 and does not throw.
            Assert.Equal(5, list.GetBottomRange(9).Length);
            // Indexes past either end return null rather than throwing.
            Assert.Null(list[5]);
            Assert.Null(list[-1]);
        }
    }
}
