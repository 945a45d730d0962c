/*
 * Drives Device against a Board over the serial port the board reports, opened the way the program
 * opens it: SerialPorts lists the ports, the one named by board.Port is set on the device, then
 * initPort and requestTestType run in that order. Each test then reads the menu, sets parameters
 * or runs a test. TearDown releases the port before the board is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NUnit.Framework;
using WELRIVAN.Utilities;

namespace WELRIVAN.Tests
{
    /// <summary>
    /// Device over the board stand-in, found as the program finds it.
    /// </summary>
    [TestFixture]
    public class DeviceTests : InWorkingDirectory
    {
        private Board board;
        private Device device;

        [SetUp]
        public void Open()
        {
            board = new Board();
            device = new Device();
            // Single throws unless exactly one listed port has the board's name, so a missing or
            // doubled port fails SetUp before any test runs.
            device.portInfo = SerialPorts.GetPorts().Single(p => p.PortName == board.Port);
            device.initPort();
            // Every test below starts from this call having succeeded.
            Assert.IsTrue(device.requestTestType());
        }

        [TearDown]
        public void Close()
        {
            // The port is let go before the board goes away, the reverse of the order in SetUp.
            device.releasePort();
            board.Dispose();
        }

        [Test]
        public void Menu_GivesEachTestWithItsParameters()
        {
            string[] tests = null;
            Assert.IsTrue(device.getTestList(ref tests));
            Assert.AreEqual(new[] { "DDR Basic Test", "DDR CDC Scan " }, tests);

            LinkedList<Dictionary<string, string>> pars = null;
            Assert.IsTrue(device.getTestPars("DDR CDC Scan ", ref pars));
            // Each parameter is a dictionary of keys. The first entry, named cue, carries the menu
            // number 2 as its value, while ROUT_MAX and CDC_STEP have empty values.
            Assert.AreEqual(new[] { "cue", "ROUT_MAX", "CDC_STEP" }, pars.Select(p => p["name"]).ToArray());
            Assert.AreEqual(new[] { "2", "", "" }, pars.Select(p => p["value"]).ToArray());
            // For the last parameter, CDC_STEP, min 8, step 8 and max 16 allow only 8 or 16, with
            // 8 as the default.
            Assert.AreEqual(new[] { "8", "8", "16", "8" }, new[] { "min", "step", "max", "default" }.Select(k => pars.Last.Value[k]).ToArray());
            int cue = 0;
            Assert.IsTrue(device.getTestCue("DDR Basic Test", ref cue));
            Assert.AreEqual(1, cue);

            // A menu of ten tests or more: a two-digit number is the cue, not part of the name.
            using (Board longMenu = new Board("[(str(n), 'Test %d' % n, [], board.basic_test) for n in range(3, 12)]"))
            {
                // The board above lists entries numbered 3 to 11, named Test 3 to Test 11, each
                // with an empty parameter list, so the lookup of Test 11 must give 11.
                Device other = new Device();
                other.portInfo = SerialPorts.GetPorts().Single(p => p.PortName == longMenu.Port);
                other.initPort();
                Assert.IsTrue(other.requestTestType());
                Assert.IsTrue(other.getTestCue("Test 11", ref cue));
                Assert.AreEqual(11, cue);
                other.releasePort();
            }
        }

        [Test]
        public void Run_StreamsTheOutputAndEndsAtThePrompt()
        {
            StringBuilder streamed = new StringBuilder();
            string done = null;
            // The lock keeps appends and the later read of streamed from overlapping.
            device.whileStreaming = text => { lock (streamed) streamed.Append(text); };
            device.doneStreaming = text => done = text;
            // With CDC_STEP 16 the streamed range must read [0,16,48].
            Assert.IsTrue(device.setTestPars("DDR CDC Scan ", new Dictionary<string, string> { { "ROUT_MAX", "1" }, { "CDC_STEP", "16" } }));

            Assert.IsTrue(device.runTest("DDR CDC Scan "));
            Assert.IsTrue(device.isRunning);
            // runTest returns while the run goes on. The test waits up to 20000 ms for
            // doneStreaming to be called, after which isRunning must be false.
            Assert.IsTrue(Helpers.waitFor(() => done != null, 20000));
            Assert.IsFalse(device.isRunning);
            StringAssert.Contains("Scan range [0,16,48]", streamed.ToString());
            // The result row may arrive in the streamed text or in the final text, so both are
            // searched together.
            StringAssert.Contains("1, 48, 48, ", streamed.ToString() + done);
            // The final text stops before the device's ENTER prompt.
            StringAssert.DoesNotContain("Please press ENTER", done);
        }

        [Test]
        public void Errors_AnUnknownTestAndAMissingParameter()
        {
            // An unknown name fails without starting a run, and setTestPars fails when a
            // parameter, here CDC_STEP, is left out.
            Assert.IsFalse(device.runTest("No Such Test"));
            Assert.IsFalse(device.isRunning);
            Assert.IsFalse(device.hasTest("No Such Test"));
            Assert.IsFalse(device.setTestPars("DDR CDC Scan ", new Dictionary<string, string> { { "ROUT_MAX", "1" } }));
        }
    }
}
