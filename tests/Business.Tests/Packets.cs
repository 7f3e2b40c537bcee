/*
 * Base class for the tests. Its constructor swaps in a new TokenTickStore and BusinessConstant
 * before each test, and its static helpers write broadcast packets byte by byte at fixed offsets
 * and build one-table DataSets from comma-separated text. Test parallelization is turned off for
 * the assembly because these shared singletons are replaced per test.
 */
using System;
using System.Data;
using Business.Store;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Business.Tests
{
    /// <summary>
    /// Gives each test a fresh TokenTickStore and BusinessConstant, and builds broadcast packets
    /// and DataSets as the exchange and the database give them.
    /// </summary>
    public abstract class Packets
    {
        /// <summary>
        /// Trade time written into every packet; it is larger than CURRENTDATE_BASE1980, and
        /// Dynamic lets a test pass another value.
        /// </summary>
        public const int TIME = 1797235200;

        protected Packets()
        {
            // Replacing both singletons keeps the series maps and stored ticks of one test out of
            // the next.
            TokenTickStore.Instance = new TokenTickStore();
            BusinessConstant.Instance = new BusinessConstant();
        }

        /// <summary>
        /// Codes 32504-32507: open, high and low equal the close; LTP and ATP are deltas from it,
        /// or follow the 32767 escape as full ints when escape is set.
        /// </summary>
        public static byte[] Dynamic(short code, short segment, int token, int volume, int percent, int close, int ltp, int atp, bool escape = false, int time = TIME)
        {
            // The close offset depends on the code: 32504 puts it at 55, 32505 at 75, 32506 at 59,
            // and any other code, 32507 included, at 79.
            int offset = code == 32504 ? 55 : code == 32505 ? 75 : code == 32506 ? 59 : 79;
            // Length is the close offset, plus 4 close bytes, plus 6 more up to the LTP field,
            // then 4 bytes for two short deltas or 12 for two escape markers with full ints; for
            // 32504 without escape that is 55+4+6+4 = 69 bytes.
            byte[] packet = new byte[offset + 4 + 6 + (escape ? 12 : 4)];
            // BitConverter writes in the machine's byte order.
            Put(packet, 7, BitConverter.GetBytes(code));
            Put(packet, 11, BitConverter.GetBytes(segment));
            Put(packet, 15, BitConverter.GetBytes(token));
            Put(packet, 19, BitConverter.GetBytes(volume));
            Put(packet, 24, BitConverter.GetBytes(percent));
            Put(packet, 32, BitConverter.GetBytes(time));
            Put(packet, offset, BitConverter.GetBytes(close));
            if (escape)
            {
                // The 32767 marker before LTP and the -32767 marker before ATP each announce that
                // a full int follows.
                Put(packet, offset + 10, BitConverter.GetBytes((short)32767));
                Put(packet, offset + 12, BitConverter.GetBytes(ltp));
                Put(packet, offset + 16, BitConverter.GetBytes((short)-32767));
                Put(packet, offset + 18, BitConverter.GetBytes(atp));
            }
            else
            {
                // Deltas are close minus price, so a close of 10000 with ltp 10500 stores -500.
                // The short cast truncates any delta outside the short range, so larger moves need
                // escape set.
                Put(packet, offset + 10, BitConverter.GetBytes((short)(close - ltp)));
                Put(packet, offset + 12, BitConverter.GetBytes((short)(close - atp)));
            }
            return packet;
        }

        /// <summary>
        /// Codes 31073-31075 and 31094.
        /// </summary>
        public static byte[] Second(short code, int segment, int token, int volume, int price, int percent, int valuePrice, int close)
        {
            // Fixed 177-byte layout; the close at 173 fills the last four bytes.
            byte[] packet = new byte[177];
            Put(packet, 7, BitConverter.GetBytes(code));
            Put(packet, 22, BitConverter.GetBytes(segment));
            Put(packet, 26, BitConverter.GetBytes(token));
            Put(packet, 30, BitConverter.GetBytes(volume));
            Put(packet, 34, BitConverter.GetBytes(price));
            Put(packet, 39, BitConverter.GetBytes(percent));
            Put(packet, 47, BitConverter.GetBytes(TIME));
            Put(packet, 51, BitConverter.GetBytes(valuePrice));
            Put(packet, 173, BitConverter.GetBytes(close));
            return packet;
        }

        /// <summary>
        /// An NSE equity tick against a close of 10000, so ltp 10500 is +5.00% (500).
        /// </summary>
        public static Business.Messages.Ticks Tick(int token, int volume, int ltp)
        {
            // Uses segment 1, percent field 0, close 10000 and an ATP equal to LTP. The delta
            // 10000 - ltp must fit a short, so ltp can range from -22767 to 42768.
            return Dynamic(32504, 1, token, volume, 0, 10000, ltp, ltp);
        }

        /// <summary>
        /// Every value goes in as a string, in columns named by the comma list. A row with more
        /// fields than columns makes Rows.Add throw, and a value cannot contain a comma.
        /// </summary>
        public static DataSet Table(string columns, params string[] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in columns.Split(','))
                table.Columns.Add(column);
            foreach (string row in rows)
                table.Rows.Add(row.Split(','));
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            return ds;
        }

        private static void Put(byte[] packet, int offset, byte[] bytes)
        {
            Array.Copy(bytes, 0, packet, offset, bytes.Length);
        }
    }
}
