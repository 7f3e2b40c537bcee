/*
 * Runs the market reports from the command line. It loads the instrument list into a new book and
 * the broadcast master into the shared token store, then turns each hex line of the packet file
 * into a tick and adds those that carry volume. After that it prints every page's reports: the
 * defaults with three arguments, or with seven, reports filtered by count, low and high bounds and
 * series. It returns 1 on a wrong argument count and 0 after printing.
 */
using System;
using System.Data;
using System.IO;
using Business.Interface;
using Business.Messages;
using Business.Store;

namespace Business
{
    /// <summary>
    /// Loads the instrument list and the broadcast master, feeds the broadcast packets to an
    /// InstrumentBook and prints each page's market reports.
    /// </summary>
    class Program
    {
        public static int Main(string[] args)
        {
            // Seven arguments add count, low, high and series, read in that order from args[3] to
            // args[6].
            if (args.Length != 3 && args.Length != 7)
            {
                Console.WriteLine("Usage: Business <instrument-list.xml> <broadcast-master.xml> <packets.txt> [count low high series]");
                return 1;
            }

            IInstrumentBook book = new InstrumentBook();
            book.UpdateInstrumentList(ReadDataSet(args[0]));
            // Ticks reads the series maps that the broadcast master fills, so it is loaded first.
            TokenTickStore.Instance.UpdateTokenInstrumentMap(ReadDataSet(args[1]));

            string[] lines = File.ReadAllLines(args[2]);
            for (int i = 0; i < lines.Length; i++)
            {
                // Blank lines and lines starting with '#' are skipped silently, but they still
                // count toward the one-based line number printed for a skipped tick.
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;

                Ticks tick = null;
                try
                {
                    // The hex text becomes bytes, which convert implicitly to a Ticks. An odd
                    // length or a non-hex character throws FormatException and leaves tick null.
                    tick = Convert.FromHexString(line);
                }
                catch (FormatException)
                {
                }

                if (tick != null && tick.VolumeExists())
                    book.Add(tick);
                else
                    Console.WriteLine("Skipped line " + (i + 1) + ": not a trade");
            }

            // Pages print in the order GetInstrumentPages returns them.
            foreach (IInstrumentPage page in book.GetInstrumentPages())
            {
                Console.WriteLine("Instrument " + page.Key);
                if (args.Length == 3)
                {
                    Print("Top gainers and losers", page.GetTopGainersAndLosersByPrice());
                    Print("Most active", page.GetMostActiveVolumeValue());
                }
                else
                {
                    // The filter arguments are parsed inside the loop, so with no pages they are
                    // never parsed, and a malformed one throws at the first page.
                    short count = short.Parse(args[3]);
                    double low = double.Parse(args[4]);
                    double high = double.Parse(args[5]);
                    short series = short.Parse(args[6]);
                    // Each call passes a different request code, and that code picks which list
                    // the page orders by: filter-add for the top gainers, then by-volume and
                    // by-value for the two most active calls.
                    Print("Top gainers and losers", page.GetTopGainersAndLosersByPrice(count, low, high, BusinessConstant.TOPGNLS_GAINERS_WITH_FILTER_ADD_REQUEST, series));
                    Print("Most active by volume", page.GetMostActiveVolumeValue(count, low, high, (int)MessageType.ControlMessageType.MostActiveByVolumeRequests, series));
                    Print("Most active by value", page.GetMostActiveVolumeValue(count, low, high, (int)MessageType.ControlMessageType.MostActiveByValueRequests, series));
                }
            }
            return 0;
        }

        /// <summary>
        /// DataSet.ReadXml infers tables and columns from the file's element names, so those names
        /// decide what the book and the token store find.
        /// </summary>
        static DataSet ReadDataSet(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path);
            return ds;
        }

        /// <summary>
        /// Prints the reply's record count, then one record a line with its fields joined by '|'.
        /// </summary>
        static void Print(string report, IFlowMessage message)
        {
            // Only the two known reply types print in full. Any other message, and a null reply,
            // falls through to the nothing-to-report line.
            MessageTopGainersAndLosersByPrice price = message as MessageTopGainersAndLosersByPrice;
            MessageMostActiveByVolumeAndValue active = message as MessageMostActiveByVolumeAndValue;
            if (price != null)
            {
                Console.WriteLine("  " + report + ": " + price.QueryHeader.RecordCount + " records");
                Print("gainer", price.ListOne.Items);
                Print("loser", price.ListTwo.Items);
            }
            else if (active != null)
            {
                Console.WriteLine("  " + report + ": " + active.QueryHeader.RecordCount + " records");
                Print("by volume", active.VolumeList.Items);
                Print("by value", active.ValueList.Items);
            }
            else
            {
                Console.WriteLine("  " + report + ": the page has nothing to report");
            }
        }

        /// <summary>
        /// Prints token, previous close, last price, percent and sign joined by '|', as in
        /// "10001001|10000|10500|500|+".
        /// </summary>
        static void Print(string list, SubMessagePriceDetails[] items)
        {
            foreach (SubMessagePriceDetails item in items)
                Console.WriteLine("    " + list + " " + item.Token + '|' + item.PreviousClose + '|' + item.LastTradedPrice + '|' + item.PercentageChange + '|' + item.NetChangeIndicator);
        }

        /// <summary>
        /// Prints token, volume, value and last price joined by '|', as in
        /// "40500030|2500|198750|7920".
        /// </summary>
        static void Print(string list, SubMessageMostActiveElementDetails[] items)
        {
            foreach (SubMessageMostActiveElementDetails item in items)
                Console.WriteLine("    " + list + " " + item.Token + '|' + item.Volume + '|' + item.Value + '|' + item.LastTradedPrice);
        }
    }
}
