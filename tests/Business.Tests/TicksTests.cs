/*
 * Decodes Ticks from raw byte packets built by the Packets helpers and checks the decoded fields.
 * It covers two packet layouts, the escape for full-width prices, how the price percent is signed
 * or recomputed, the price factor and segment divisors, and rejection of short, early or null
 * input. Percents are in hundredths of a percent, and Value is volume times the last price
 * argument divided by 100 unless the segment uses another divisor.
 */
using System;
using System.IO;
using Business.Messages;
using Business.Store;
using RENBEMEX.OMS.Common;
using Xunit;

namespace Business.Tests
{
    public class TicksTests : Packets
    {
        [Fact]
        public void DynamicPacketBecomesTick()
        {
            Ticks tick = Dynamic(32504, 1, 1001, 1000, 500, 10000, 10500, 10300);

            Assert.Equal(BusinessConstant.Instance.ENCODE(1, 1001), (int)tick.TokenKey.Token);
            Assert.Equal(1000L, (long)tick.Volume);
            Assert.Equal(10000L, (long)tick.ClosePrice);
            Assert.Equal(10500L, (long)tick.LastTradedPrice);
            // Value uses the last argument (10300), not the traded price 10500: 1000 × 10300 / 100
            // = 103000.
            Assert.Equal(1000 * 10300 / 100d, (double)tick.Value);
            Assert.Equal(500L, (long)tick.PricePercent);
            Assert.True(tick.VolumeExists());
        }

        [Fact]
        public void SecondLayoutPacketBecomesTick()
        {
            Ticks tick = Second(31075, 8, 500020, 800, 14700, 0, 14800, 15000);

            Assert.Equal(BusinessConstant.Instance.ENCODE(8, 500020), (int)tick.TokenKey.Token);
            Assert.Equal(800L, (long)tick.Volume);
            Assert.Equal(14700L, (long)tick.LastTradedPrice);
            Assert.Equal(15000L, (long)tick.ClosePrice);
            Assert.Equal(800 * 14800 / 100d, (double)tick.Value);
            // The packet percent is 0, so it is computed: (14700 − 15000) × 10000 / 15000 = −200.
            Assert.Equal(-200L, (long)tick.PricePercent);
        }

        [Fact]
        public void DynamicFieldEscapeReadsFullIntsAndMovesTheOffsets()
        {
            // The escaped packet carries prices of six digits or more, which must be read as full
            // ints.
            Ticks plain = Dynamic(32506, 8, 1, 10, 0, 40000, 39000, 39500);
            Ticks escaped = Dynamic(32506, 8, 1, 10, 0, 40000, 141000, 140500, escape: true);

            Assert.Equal(39000L, (long)plain.LastTradedPrice);
            Assert.Equal(141000L, (long)escaped.LastTradedPrice);
            Assert.Equal(10 * 140500 / 100d, (double)escaped.Value);
        }

        /// <summary>
        /// Worked cases: (7920 − 8000) × 10000 / 8000 = −100, so the packet's 100 takes the
        /// negative sign; (10300 − 10000) × 10000 / 10000 = 300; (10250 − 10000) × 10000 / 10000 =
        /// 250 replaces 999.
        /// </summary>
        [Fact]
        public void PacketPercentIsUsedSignedOrReplacedByTheComputedOne()
        {
            // Used, with the sign of the computed percent.
            Assert.Equal(-100L, (long)((Ticks)Dynamic(32504, 1, 1, 10, 100, 8000, 7920, 7920)).PricePercent);
            // Equal to the close price: replaced by the computed percent.
            Assert.Equal(300L, (long)((Ticks)Dynamic(32504, 1, 1, 10, 10000, 10000, 10300, 10300)).PricePercent);
            // Segments such as 1024 always take the computed percent.
            Assert.Equal(250L, (long)((Ticks)Second(31094, 1024, 1, 10, 10250, 999, 10250, 10000)).PricePercent);
        }

        [Fact]
        public void ZeroClosePriceLeavesNoPercentAndAnUnknownCodeFallsBackToBasePriceOne()
        {
            // A close of 0 gives no percent but still counts as volume.
            Ticks noClose = Second(31073, 1, 1, 10, 10500, 700, 10500, 0);
            Assert.Equal(0L, (long)noClose.PricePercent);
            Assert.True(noClose.VolumeExists());

            // An unknown code sets no close; the base price of the unknown token is 1.
            byte[] unknown = new byte[60];
            // Only the 16-bit code at byte 7 is set, and every other byte is zero.
            BitConverter.GetBytes((short)31000).CopyTo(unknown, 7);
            Ticks tick = unknown;
            // The traded price is 0 against a base price of 1: (0 − 1) × 10000 / 1 = −10000.
            Assert.Equal(-10000L, (long)tick.PricePercent);
            Assert.False(tick.VolumeExists());
        }

        [Fact]
        public void PriceFactorWithAndWithoutAKeptFactor()
        {
            // This flag is global and stays on after the test.
            BusinessConstant.Instance.ENABLE_PRICEFACTOR = true;
            PriceFactor.SetPriceFactor(16, 7001, 0.5);

            Ticks kept = Dynamic(32507, 16, 7001, 10, 0, 1000, 1100, 1001);
            Ticks missing = Dynamic(32507, 16, 7002, 10, 0, 1000, 1100, 1001);
            Ticks otherSegment = Dynamic(32504, 1, 7001, 10, 0, 1000, 1100, 1001);

            // 10 × 1001 × 0.5 = 5005, rounded to two places.
            Assert.Equal(Math.Round(10 * 1001 * 0.5, 2), (double)kept.Value);
            // Token 7002 has no stored factor, so its value is 0 and it has no volume.
            Assert.Equal(0d, (double)missing.Value);
            Assert.False(missing.VolumeExists());
            // Segment 1 ignores the factor: 10 × 1001 / 100 = 100.1.
            Assert.Equal(10 * 1001 / 100d, (double)otherSegment.Value);
        }

        [Fact]
        public void IrdSegmentsDivideByTheConfiguredDivisorAndANegativeValueIsClamped()
        {
            // Segments 1024 and 2048 divide by 10 instead of 100: 10 × 1100 / 10 = 1100.
            Assert.Equal(10 * 1100 / 10d, (double)((Ticks)Second(31094, 1024, 1, 10, 1100, 0, 1100, 1000)).Value);
            Assert.Equal(10 * 1100 / 10d, (double)((Ticks)Second(31094, 2048, 1, 10, 1100, 0, 1100, 1000)).Value);

            // A negative last price gives a negative value, which is clamped to 0 and counts as no
            // volume.
            Ticks negative = Second(31073, 1, 1, 10, 1100, 0, -1100, 1000);
            Assert.Equal(0d, (double)negative.Value);
            Assert.False(negative.VolumeExists());
        }

        [Fact]
        public void VolumeExistsIsFalseForAShortOrEarlyPacketAndNullThrows()
        {
            TextWriter console = Console.Out;
            // Decoding bad packets writes to the console; this output is thrown away and the
            // console is restored in finally.
            Console.SetOut(new StringWriter());
            try
            {
                Assert.False(new Ticks(new byte[12]).VolumeExists());
                // Cut inside the prices: none of them is kept half decoded.
                byte[] cut = Dynamic(32504, 1, 1, 10, 0, 1000, 1100, 1100);
                // Dropping the last 2 bytes leaves the traded price at 0.
                Array.Resize(ref cut, cut.Length - 2);
                Assert.Equal(0L, (long)new Ticks(cut).LastTradedPrice);
                Assert.True(new Ticks(Dynamic(32504, 1, 1, 10, 0, 1000, 1100, 1100)).VolumeExists());
                // A time one below the 1980-based current-date base marks the packet as too early.
                Assert.False(new Ticks(Dynamic(32504, 1, 1, 10, 0, 1000, 1100, 1100, time: MessageConstants.CURRENTDATE_BASE1980 - 1)).VolumeExists());
            }
            finally
            {
                Console.SetOut(console);
            }
            // This runs outside the redirect because it is expected to throw OMSException, not
            // print.
            Assert.Throws<OMSException>(() => new Ticks(null));
        }
    }
}
