/*
 * Runs Main end to end on the files in stubs/data with the console redirected to a string. It then
 * checks both exit codes, a skipped packet line and sample report lines from several instruments.
 */
using System;
using System.IO;
using Xunit;

namespace Business.Tests
{
    public class ProgramTests : Packets
    {
        [Fact]
        public void MainPrintsTheReportsOfEachInstrumentFromStubsData()
        {
            string data = AppContext.BaseDirectory;
            // Climbs from the test binary's folder until some parent holds stubs/data; if none
            // does, GetDirectoryName ends at null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(data, "stubs", "data")))
                data = Path.GetDirectoryName(data.TrimEnd(Path.DirectorySeparatorChar));
            data = Path.Combine(data, "stubs", "data");

            // The real writer is restored in finally, so a throwing Main cannot leave later tests
            // writing into this StringWriter.
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            int exitCode;
            int usageExitCode;
            try
            {
                exitCode = Program.Main(new[] { Path.Combine(data, "instruments.xml"), Path.Combine(data, "master.xml"), Path.Combine(data, "packets.txt") });
                // A single argument takes the usage path, which returns 1 before any file is read.
                usageExitCode = Program.Main(new[] { "instruments.xml" });
            }
            finally
            {
                Console.SetOut(console);
            }

            string text = output.ToString();
            Assert.Equal(0, exitCode);
            Assert.Equal(1, usageExitCode);
            Assert.Contains("Skipped line 21: not a trade", text);
            // The 30 in the expected text is the header's record count, not the number of rows
            // printed; gainers show '+' and losers '-' beside an unsigned percent.
            Assert.Contains("Instrument 1\n  Top gainers and losers: 30 records\n    gainer 10001001|10000|10500|500|+\n    gainer 10001003|5000|5150|300|+\n    loser 10001002|20000|19200|400|-", text);
            Assert.Contains("Instrument 8", text);
            Assert.Contains("    by volume 40500030|2500|198750|7920", text);
            Assert.Contains("Instrument 21", text);
            Assert.Contains("    loser 20035002|90000|85500|500|-", text);
            Assert.Contains("Usage: Business", text);
        }
    }
}
