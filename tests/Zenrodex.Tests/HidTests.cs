/*
 * Tests run HIDCom_HIDLIBRARY against the mod5_module.py script, which StandIn starts with a
 * vendor id. StandIn.Path goes to the constructor, and StandIn.Received lists each report the
 * script got, one hex line per report. Opening is expected to send a 1A 00 report before the first
 * command, and the exchange is logged to Zenrodex.log. A reply is matched to its request only
 * through SearchRecept, while Recept takes whatever report comes next.
 */
using System;
using System.IO;
using System.Linq;
using Alrilix.Mod5.CO2;
using Xunit;
using static Zenrodex.Tests.Frames;

namespace Zenrodex.Tests
{
    /// <summary>
    /// HIDCom_HIDLIBRARY as the start joins it, against stubs/mod5_module.py.
    /// </summary>
    public class HidTests
    {
        /// <summary>
        /// Only the lead byte of every received report changes with the vendor id: 00 for 04d8 and
        /// 3f for 0483.
        /// </summary>
        [Theory]
        [InlineData("04d8", "00")]
        [InlineData("0483", "3f")]
        public void OpeningSendsTheStopReportLedByTheVendorsByte(string vid, string lead)
        {
            using (StandIn module = new StandIn("mod5_module.py", vid))
            {
                HIDCom_HIDLIBRARY hid = new HIDCom_HIDLIBRARY(module.Path);
                byte[] data;
                // The reply is expected to start with the sent command bytes followed by a zero.
                Assert.True(hid.EcritLitComm(new byte[] { 0x0B, 0x05 }, out data));
                hid.Close();
                Assert.Equal(new byte[] { 0x0B, 0x05, 0 }, data.Take(3));
                string zeros = string.Concat(Enumerable.Repeat(" 00", 60));
                // Each report is the lead byte, the two command bytes and 60 zero bytes, so 63
                // bytes in all. The 1A 00 report comes first, ahead of the requested 0B 05.
                Assert.Equal(new[] { lead + " 1a 00" + zeros, lead + " 0b 05" + zeros }, module.Received);
            }
        }

        [Fact]
        public void TheCO2StateComesBackLoggedAndDecodes()
        {
            // The log is deleted first so that the three-line count covers only this test's
            // exchange.
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Zenrodex.log");
            File.Delete(log);
            using (StandIn module = new StandIn("mod5_module.py", "0483"))
            {
                HIDCom_HIDLIBRARY hid = new HIDCom_HIDLIBRARY(module.Path);
                byte[] data;
                Assert.True(hid.EcritLitComm(new Command2000().BuildCmd(), out data));
                Assert.True(hid.IsConnected());
                hid.Close();
                Assert.False(hid.IsConnected());

                RepCommand2000 state = new RepCommand2000(data, LE);
                // The 62 data bytes exclude the lead byte. The Read log line adds 3F in front of
                // them, giving 63 bytes in total.
                Assert.Equal(62, data.Length);
                Assert.Equal(1, state.Etat);
                Assert.Equal(120, state.CptRef);
                Assert.Equal(3.7f, state.Mes_Bat);
                Assert.Equal(45f, state.Mes_Capt_Hyg);
                Assert.InRange(state.SecondesdeFonctionnement, 0, 30);
                Assert.Equal(2500f, state.Mes_VRef);

                string[] lines = File.ReadAllLines(log);
                Assert.Equal(3, lines.Length);
                // Send lines show the command bytes without the lead byte.
                Assert.EndsWith(" Send 1A-00", lines[0]);
                Assert.EndsWith(" Send 14-00", lines[1]);
                Assert.EndsWith(" Read 3F-" + BitConverter.ToString(data), lines[2]);
            }
        }

        [Fact]
        public void ReceptTakesTheNextReportWhateverItsCommand()
        {
            using (StandIn module = new StandIn("mod5_module.py", "0483"))
            {
                HIDCom_HIDLIBRARY hid = new HIDCom_HIDLIBRARY(module.Path);
                byte[] data;
                Assert.True(hid.Send(new byte[] { 0x0C, 0x01 }));
                // A search for command 0x0B fails because the pending reply answers 0x0C.
                Assert.False(hid.SearchRecept(out data, 0x0B));
                Assert.True(hid.Send(new byte[] { 0x0C, 0x01 }));
                Assert.True(hid.Recept(out data));
                Assert.Equal(new byte[] { 0x0C, 0x01, 0 }, data.Take(3));
                // After two sends, one failed search and one read, nothing is left to read.
                Assert.False(hid.Recept(out data));
                hid.Close();
            }
        }
    }
}
