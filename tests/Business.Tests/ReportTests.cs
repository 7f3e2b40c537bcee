/*
 * Checks one page for instrument 1 against ticks built with Packets.Tick. It covers the default
 * top gainers and losers and most active reports, the filtered overloads by count, price range,
 * series and code, and how a repeated or zero-volume tick is dropped. Tokens in the replies go
 * through BusinessConstant.DECODE for segment 1 before they are compared.
 */
using System;
using Business.Interface;
using Business.Messages;
using Business.Store;
using Xunit;

namespace Business.Tests
{
    public class ReportTests : Packets
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test starts with an empty page.
        /// </summary>
        private readonly IInstrumentPage m_Page = new InstrumentPage(InstrumentNameKey.Parse("1"));

        private static string Prices(SubMessagePriceDetails[] items)
        {
            // Formats each record as token, colon, sign and percent, so a 5% gainer with token 1
            // reads "1:+500".
            return string.Join(" ", Array.ConvertAll(items, item => BusinessConstant.Instance.DECODE(1, item.Token) + ":" + item.NetChangeIndicator + item.PercentageChange));
        }

        private static string Tokens(SubMessageMostActiveElementDetails[] items)
        {
            return string.Join(" ", Array.ConvertAll(items, item => BusinessConstant.Instance.DECODE(1, item.Token)));
        }

        /// <summary>
        /// Tokens 1 to 5 at +5%, -4%, +2%, 0% and -1%, with volumes 100, 500, 300, 200 and 400.
        /// </summary>
        private void AddFive()
        {
            // Against the close of 10000, these give percents of +500, -400, +200, 0 and -100, and
            // values (volume times price over 100) of 10500, 48000, 30600, 20000 and 39600.
            m_Page.Add(Tick(1, 100, 10500));
            m_Page.Add(Tick(2, 500, 9600));
            m_Page.Add(Tick(3, 300, 10200));
            m_Page.Add(Tick(4, 200, 10000));
            m_Page.Add(Tick(5, 400, 9900));
        }

        [Fact]
        public void TopGainersFromTheTopAndLosersFromTheBottom()
        {
            AddFive();
            // Gainers run from the highest percent down and losers from the lowest up; token 4 at
            // 0% lands in neither list.
            MessageTopGainersAndLosersByPrice message = (MessageTopGainersAndLosersByPrice)m_Page.GetTopGainersAndLosersByPrice();

            Assert.Equal("1:+500 3:+200", Prices(message.ListOne.Items));
            Assert.Equal("2:-400 5:-100", Prices(message.ListTwo.Items));
            Assert.Equal(1, message.QueryHeader.InstrumentNameID);
            // The header holds the default size, not the two records each list actually has.
            Assert.Equal(BusinessConstant.TOPGAINERSLOOSERS_RESPONSE_DATA_COUNT, message.QueryHeader.RecordCount);
        }

        [Fact]
        public void MostActiveByVolumeAndByValue()
        {
            AddFive();
            // A second tick for token 1 with more volume replaces its first. Its value of
            // 450*12000/100 = 54000 now leads the value list, while token 2's volume of 500 still
            // beats 450 in the volume list.
            m_Page.Add(Tick(1, 450, 12000));
            MessageMostActiveByVolumeAndValue message = (MessageMostActiveByVolumeAndValue)m_Page.GetMostActiveVolumeValue();

            Assert.Equal("2 1 5 3 4", Tokens(message.VolumeList.Items));
            Assert.Equal("1 2 5 3 4", Tokens(message.ValueList.Items));
            Assert.Equal(450 * 12000 / 100d, (double)message.ValueList.Items[0].Value);
            Assert.Equal(BusinessConstant.MOSTACTIVESEC_RESPONSE_DATA_COUNT, message.QueryHeader.RecordCount);
        }

        [Fact]
        public void FilteredTopGainersAndLosersByCountRangeAndSeries()
        {
            // Only tokens 1 and 2 get series 1001, so the series filter below can keep just those
            // two.
            BusinessConstant.Instance.NSEToken_Series["1"] = 1001;
            BusinessConstant.Instance.NSEToken_Series["2"] = 1001;
            AddFive();
            int code = BusinessConstant.TOPGNLS_GAINERS_WITH_FILTER_ADD_REQUEST;

            // Count 1 keeps the top record of each list and sets the header count to 1; bounds of
            // 0 and 0 leave every price in.
            MessageTopGainersAndLosersByPrice count = (MessageTopGainersAndLosersByPrice)m_Page.GetTopGainersAndLosersByPrice(1, 0, 0, code, 0);
            Assert.Equal("1:+500", Prices(count.ListOne.Items));
            Assert.Equal("2:-400", Prices(count.ListTwo.Items));
            Assert.Equal(1, count.QueryHeader.RecordCount);

            // Only last prices between the bounds pass: token 3 at 10200 and token 5 at 9900
            // remain. Token 4 at 10000 is in range, but at 0% it is neither a gainer nor a loser,
            // and 10500 and 9600 fall outside.
            MessageTopGainersAndLosersByPrice range = (MessageTopGainersAndLosersByPrice)m_Page.GetTopGainersAndLosersByPrice(5, 10300, 9700, code, 0);
            Assert.Equal("3:+200", Prices(range.ListOne.Items));
            Assert.Equal("5:-100", Prices(range.ListTwo.Items));

            // The series filter leaves only tokens 1 and 2, so each list holds one of them.
            MessageTopGainersAndLosersByPrice series = (MessageTopGainersAndLosersByPrice)m_Page.GetTopGainersAndLosersByPrice(5, 0, 0, code, 1001);
            Assert.Equal("1:+500", Prices(series.ListOne.Items));
            Assert.Equal("2:-400", Prices(series.ListTwo.Items));

            // Bounds 1 and 2 match no last price, and the page then returns null rather than an
            // empty reply.
            Assert.Null(m_Page.GetTopGainersAndLosersByPrice(5, 1, 2, code, 0));
        }

        [Fact]
        public void FilteredMostActiveWalksTheListThatTheCodePicks()
        {
            // Token 1 has more volume (500) but less value (500*1000/100 = 5000) than token 2
            // (100*20000/100 = 20000), so the two orders differ.
            m_Page.Add(Tick(1, 500, 1000));
            m_Page.Add(Tick(2, 100, 20000));

            // The volume request code with count 5 returns both lists in volume order, 1 then 2.
            // The value snapshot code with count 1 returns both lists holding just token 2, the
            // top by value.
            MessageMostActiveByVolumeAndValue volume = (MessageMostActiveByVolumeAndValue)m_Page.GetMostActiveVolumeValue(5, 0, 0, (int)MessageType.ControlMessageType.MostActiveByVolumeRequests, 0);
            MessageMostActiveByVolumeAndValue value = (MessageMostActiveByVolumeAndValue)m_Page.GetMostActiveVolumeValue(1, 0, 0, (int)UnsolicitedMessageType.MostActiveByValueSnapShot, 0);

            // Filtered replies carry the decoded token.
            Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(volume.VolumeList.Items, item => (int)item.Token));
            Assert.Equal(new[] { 1, 2 }, Array.ConvertAll(volume.ValueList.Items, item => (int)item.Token));
            Assert.Equal(new[] { 2 }, Array.ConvertAll(value.VolumeList.Items, item => (int)item.Token));
            Assert.Equal(new[] { 2 }, Array.ConvertAll(value.ValueList.Items, item => (int)item.Token));
            Assert.Equal(1, value.QueryHeader.RecordCount);
            // Code 0 matches no report, and the page returns null.
            Assert.Null(m_Page.GetMostActiveVolumeValue(5, 0, 0, 0, 0));
        }

        [Fact]
        public void ALaterTickWithTheSameVolumeAndAFirstTickWithNoVolumeAreIgnored()
        {
            m_Page.Add(Tick(1, 100, 10500));
            // This tick repeats the volume of token 1's first tick, so its -10% price is not
            // taken; token 1 stays a +5% gainer and the loser list stays empty.
            m_Page.Add(Tick(1, 100, 9000));
            // A first tick with volume 0 never reaches the store, as the Contains check below
            // confirms.
            m_Page.Add(Tick(2, 0, 10500));

            MessageTopGainersAndLosersByPrice message = (MessageTopGainersAndLosersByPrice)m_Page.GetTopGainersAndLosersByPrice();
            Assert.Equal("1:+500", Prices(message.ListOne.Items));
            Assert.Empty(message.ListTwo.Items);
            // A freshly built tick supplies the key, which finds a stored entry because TokenKey
            // compares by token, not by reference.
            Assert.False(TokenTickStore.Instance.Contains(Tick(2, 0, 10500).TokenKey));
        }
    }
}
