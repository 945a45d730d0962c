/*
 * Checks logAnalysis, got from getInstance, against scan logs written by Helpers.scanLog. Each log
 * is loaded first, then queried for its rout and cdc ranges, for pass and fail segments along
 * rdcdc or wrcdc, and for pre-scan windows, and is then written out as an HTML report. Every
 * loadLogFile replaces the data an earlier load left. Segments come back as three parallel lists:
 * start cdc, end cdc, and 1 for PASS or 0 for FAIL. A second fixture checks that each program log
 * call appends one stamped line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NUnit.Framework;
using WELRIVAN.Utilities;

namespace WELRIVAN.Tests
{
    [TestFixture]
    public class LogAnalysisTests : InWorkingDirectory
    {
        private logAnalysis analyser;

        [SetUp]
        public void Load()
        {
            // SetUp loads scan.txt with the standard header, so every test starts from the same
            // data whatever an earlier test loaded.
            analyser = logAnalysis.getInstance();
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("scan.txt", Helpers.SCAN_HEADER)));
        }

        [Test]
        public void Ranges_ComeFromTheDataAndAScanRangeLineOverridesTheCdcRange()
        {
            // Without a header the ranges come from the data alone. Routs run from 0 to 2 in steps
            // of 2, and cdcs run from 0 to 56 in steps of 8 for both read and write. Both pass
            // limits are -1, since no Pass range line is given.
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("bare.txt", "")));
            int routStep = 0, routMin = 0, routMax = 0, cdcStep = 0, rdMin = 0, rdMax = 0, wrMin = 0, wrMax = 0, passMin = 0, passMax = 0;
            analyser.getRoutInfo(ref routStep, ref routMin, ref routMax);
            analyser.getCDCInfo(ref cdcStep, ref rdMin, ref rdMax, ref wrMin, ref wrMax);
            analyser.getPassThreshold(ref passMin, ref passMax);
            Assert.AreEqual(new[] { 2, 0, 2 }, new[] { routStep, routMin, routMax });
            Assert.AreEqual(new[] { 8, 0, 56, 0, 56 }, new[] { cdcStep, rdMin, rdMax, wrMin, wrMax });
            Assert.AreEqual(new[] { -1, -1 }, new[] { passMin, passMax });

            // Scan range [8,8,64] reads as start 8, step 8 and end 64, and it replaces the cdc
            // range for both rdcdc and wrcdc. Pass range [24,32] sets passMin to 24 and passMax to
            // 32.
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("ranged.txt", "Scan range [8,8,64]\nPass range [24,32]\n")));
            analyser.getCDCInfo(ref cdcStep, ref rdMin, ref rdMax, ref wrMin, ref wrMax);
            analyser.getPassThreshold(ref passMin, ref passMax);
            Assert.AreEqual(new[] { 8, 8, 64, 8, 64 }, new[] { cdcStep, rdMin, rdMax, wrMin, wrMax });
            Assert.AreEqual(new[] { 24, 32 }, new[] { passMin, passMax });
        }

        [Test]
        public void Segments_OfOneRoutAndCdc_ForReadAndForWrite()
        {
            List<int> st = null, ed = null, res = null;
            // At rout 0 with wrcdc held at 24, rdcdc 0-8 fails, 16-40 passes and 48-56 fails. Each
            // end is the last cdc of its segment on the step of 8, not one past it.
            Assert.IsTrue(analyser.getAnalyseResRead(0, 24, ref st, ref ed, ref res));
            Assert.AreEqual(new[] { 0, 16, 48 }, st);
            Assert.AreEqual(new[] { 8, 40, 56 }, ed);
            Assert.AreEqual(new[] { 0, 1, 0 }, res);

            // Write segments run along wrcdc with rdcdc held at 24, so the same log splits
            // differently: here 16-32 passes.
            Assert.IsTrue(analyser.getAnalyseResWrite(0, 24, ref st, ref ed, ref res));
            Assert.AreEqual(new[] { 0, 16, 40 }, st);
            Assert.AreEqual(new[] { 8, 32, 56 }, ed);
            Assert.AreEqual(new[] { 0, 1, 0 }, res);

            // A rout the log lacks gives no segments.
            Assert.IsTrue(analyser.getAnalyseResRead(1, 24, ref st, ref ed, ref res));
            // The call still returns true; res is simply an empty list.
            Assert.IsEmpty(res);
        }

        [Test]
        public void PreScan_MarksEachCdcWhosePassSegmentCoversThePassRange()
        {
            List<int[]> rd = null, wr = null;
            // doPreScan runs first and getPreScanRes then reads its rows. Each row is a 57-cell
            // array over cdc 0 to 56 with 1 in the marked cells, and there is one row per rout on
            // the log's step, so row 0 is rout 0 and row 1 is rout 2.
            Assert.IsTrue(analyser.doPreScan());
            Assert.IsTrue(analyser.getPreScanRes(ref rd, ref wr));
            Assert.AreEqual(2, rd.Count);
            Assert.AreEqual(window(16, 39), rd[0]);
            Assert.AreEqual(window(24, 47), rd[1]);
            Assert.AreEqual(window(16, 47), wr[0]);
            Assert.AreEqual(window(24, 55), wr[1]);
        }

        [Test]
        public void GetAnalyseRes_GivesTheReadAndWriteSegmentsTogether()
        {
            List<int> rdSt = null, rdEd = null, rd = null, wrSt = null, wrEd = null, wr = null;
            // A single call gives the read lists, with wrcdc held at 32, together with the write
            // lists, with rdcdc held at 32, here for rout 2.
            Assert.IsTrue(analyser.getAnalyseRes(2, 32, ref rdSt, ref rdEd, ref rd, ref wrSt, ref wrEd, ref wr));
            Assert.AreEqual(new[] { 0, 24, 56 }, rdSt);
            Assert.AreEqual(new[] { 16, 48, 56 }, rdEd);
            Assert.AreEqual(new[] { 0, 1, 0 }, rd);
            Assert.AreEqual(new[] { 0, 24, 48 }, wrSt);
            Assert.AreEqual(new[] { 16, 40, 56 }, wrEd);
            Assert.AreEqual(new[] { 0, 1, 0 }, wr);
        }

        [Test]
        public void Segments_OfScansThatPassAtTheEdgeOfTheCdcRange()
        {
            List<int> rdSt = null, rdEd = null, rd = null, wrSt = null, wrEd = null, wr = null;
            // "low" passes near rdcdc 0 and wrcdc 0 (rout 1 one step further in rdcdc): the read
            // pick at the lowest wrcdc lies on the first line of each rdcdc block.
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("low.txt", "Scan range [0,8,56]\n", new[] { 0, 1 },
                (rout, r, w) => (r - 8 * rout) * (r - 8 * rout) + w * w <= 900)));
            // A cell passes when (rdcdc - 8*rout)^2 + wrcdc^2 <= 900. At rout 0 and wrcdc 0 that
            // allows rdcdc up to 30, so 0, 8, 16 and 24 pass and 32 onward fails.
            Assert.IsTrue(analyser.getAnalyseResRead(0, 0, ref rdSt, ref rdEd, ref rd));
            Assert.AreEqual("0-24:1 32-56:0", segments(rdSt, rdEd, rd));
            // At rout 1 the centre moves to rdcdc 8. (r-8)^2 <= 900 allows r up to 38, so the pass
            // run ends at 32.
            Assert.IsTrue(analyser.getAnalyseResRead(1, 0, ref rdSt, ref rdEd, ref rd));
            Assert.AreEqual("0-32:1 40-56:0", segments(rdSt, rdEd, rd));
            // At rdcdc 0 the write side needs w^2 <= 900, so its pass run also ends at 24.
            Assert.IsTrue(analyser.getAnalyseRes(0, 0, ref rdSt, ref rdEd, ref rd, ref wrSt, ref wrEd, ref wr));
            Assert.AreEqual("0-24:1 32-56:0", segments(rdSt, rdEd, rd));
            Assert.AreEqual("0-24:1 32-56:0", segments(wrSt, wrEd, wr));

            // "high" passes near rdcdc 56 and wrcdc 56: the write pass block still passes at the
            // last line of its rdcdc.
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("high.txt", "Scan range [0,8,56]\n", new[] { 0, 1 },
                (rout, r, w) => (r - 56) * (r - 56) + (w - 56 + 8 * rout) * (w - 56 + 8 * rout) <= 900)));
            // At rdcdc 40, (40-56)^2 is 256, which leaves (w-56)^2 <= 644. So wrcdc 32 to 56 pass
            // and 0 to 24 fail.
            Assert.IsTrue(analyser.getAnalyseResWrite(0, 40, ref wrSt, ref wrEd, ref wr));
            Assert.AreEqual("0-24:0 32-56:1", segments(wrSt, wrEd, wr));
            Assert.IsTrue(analyser.getAnalyseRes(0, 40, ref rdSt, ref rdEd, ref rd, ref wrSt, ref wrEd, ref wr));
            Assert.AreEqual("0-24:0 32-56:1", segments(rdSt, rdEd, rd));
            Assert.AreEqual("0-24:0 32-56:1", segments(wrSt, wrEd, wr));
            // analyseCDC gives only starts and ends. The report writes them in hex, so 32-56
            // appears as 0x20-0x38.
            Assert.IsTrue(analyser.analyseCDC(0, 40, ref rdSt, ref rdEd, ref wrSt, ref wrEd));
            string report = Path.Combine(WorkingDirectory.Root, "high.html");
            Assert.IsTrue(analyser.generateReportHtml(report, new[] { 0 }, new[] { 40 }, new[] { rdSt }, new[] { rdEd }, new[] { wrSt }, new[] { wrEd }));
            StringAssert.Contains("<tr><td>wrcdc</td><td>0x0-0x18</td><td>0x20-0x38</td></tr>", File.ReadAllText(report));

            // "twice" fails at rdcdc 0 and 24 only: the second read pass run is still open at the
            // last pick.
            Assert.IsTrue(analyser.loadLogFile(Helpers.scanLog("twice.txt", "Scan range [0,8,56]\n", new[] { 0 }, (rout, r, w) => r != 0 && r != 24)));
            // A one-cdc segment has equal start and end, as in 0-0 and 24-24. The report prints it
            // as a single value, 0x0 or 0x18, not as a range.
            Assert.IsTrue(analyser.getAnalyseResRead(0, 24, ref rdSt, ref rdEd, ref rd));
            Assert.AreEqual("0-0:0 8-16:1 24-24:0 32-56:1", segments(rdSt, rdEd, rd));
            Assert.IsTrue(analyser.analyseCDC(0, 24, ref rdSt, ref rdEd, ref wrSt, ref wrEd));
            report = Path.Combine(WorkingDirectory.Root, "twice.html");
            Assert.IsTrue(analyser.generateReportHtml(report, new[] { 0 }, new[] { 24 }, new[] { rdSt }, new[] { rdEd }, new[] { wrSt }, new[] { wrEd }));
            StringAssert.Contains("<tr><td>rdcdc</td><td>0x0</td><td>0x8-0x10</td><td>0x18</td><td>0x20-0x38</td></tr>", File.ReadAllText(report));
        }

        [Test]
        public void GenerateReportHtml_WritesBothTablesPerRoutAndNullForARoutTheLogLacks()
        {
            // There is one slot per rout, 0 and 1. The log's routs step by 2, so slot 1 holds a
            // rout the log lacks.
            List<int>[] rdSt = new List<int>[2], rdEd = new List<int>[2], wrSt = new List<int>[2], wrEd = new List<int>[2];
            for (int i = 0; i < 2; i++)
            {
                Assert.IsTrue(analyser.analyseCDC(i, 24, ref rdSt[i], ref rdEd[i], ref wrSt[i], ref wrEd[i]));
            }
            string report = Path.Combine(WorkingDirectory.Root, "report.html");
            // The routs and held cdcs are parallel arrays, matched index by index with the four
            // arrays of lists.
            Assert.IsTrue(analyser.generateReportHtml(report, new[] { 0, 1 }, new[] { 24, 24 }, rdSt, rdEd, wrSt, wrEd));
            string html = File.ReadAllText(report);
            StringAssert.Contains("<li>rout=0x0, wrcdc=0x18</li>", html);
            StringAssert.Contains("<tr><td>rdcdc</td><td>0x0-0x8</td><td>0x10-0x28</td><td>0x30-0x38</td></tr>", html);
            StringAssert.Contains("<tr><td>wrcdc</td><td>0x0-0x8</td><td>0x10-0x20</td><td>0x28-0x38</td></tr>", html);
            // For rout 1 the write table holds a single NULL cell. Carriage returns are stripped
            // so that the expected LF line ends match.
            StringAssert.Contains("<li>rout=0x1, rdcdc=0x18</li>\n<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">\n<tr><td>wrcdc</td><td>NULL</td></tr>", html.Replace("\r", ""));

            // A report path that exists is refused.
            Assert.IsFalse(analyser.generateReportHtml(report, new[] { 0 }, new[] { 24 }, new[] { rdSt[0] }, new[] { rdEd[0] }, new[] { wrSt[0] }, new[] { wrEd[0] }));
            // saveAnalyseRes2html refuses the same existing path.
            Assert.IsFalse(analyser.saveAnalyseRes2html(report, logAnalysis.FILETYPE_RD, 0, 24, rdSt[0], rdEd[0], new List<int> { 1 }));
        }

        [Test]
        public void Errors_AMissingFileAFileWithoutDataAndACdcOffTheStep()
        {
            List<int> st = null, ed = null, res = null;
            // cdc 20 is off the step of 8, so both calls fail and leave res as it was, null.
            Assert.IsFalse(analyser.getAnalyseResRead(0, 20, ref st, ref ed, ref res));
            Assert.IsFalse(analyser.getAnalyseResWrite(0, 20, ref st, ref ed, ref res));
            Assert.IsNull(res);

            // A missing file fails, and so does a file that has a header but no data lines.
            Assert.IsFalse(analyser.loadLogFile(Path.Combine(WorkingDirectory.Root, "missing.txt")));
            string empty = Path.Combine(WorkingDirectory.Root, "empty.txt");
            File.WriteAllText(empty, "<info> TestName # scan\nScan range [0,8,56]\n");
            Assert.IsFalse(analyser.loadLogFile(empty));

            // A load lets go of its file, whether it succeeds or fails.
            foreach (string loaded in new[] { Path.Combine(WorkingDirectory.Root, "scan.txt"), empty })
            {
                // Opening with FileShare.None throws if any handle to the file is still open, so
                // reaching the end shows that both files were closed.
                using (new FileStream(loaded, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
            }
        }

        /// <summary>
        /// Renders parallel segment lists as start-end:result pairs joined by spaces, for example
        /// 0-24:1 32-56:0.
        /// </summary>
        private static string segments(List<int> st, List<int> ed, List<int> res)
        {
            return string.Join(" ", st.Select((start, i) => start + "-" + ed[i] + ":" + res[i]).ToArray());
        }

        /// <summary>
        /// Builds the 57 cells for cdc 0 to 56, with 1 from first to last inclusive, the shape of a
        /// pre-scan row.
        /// </summary>
        private static int[] window(int first, int last)
        {
            int[] cells = new int[57];
            for (int i = first; i <= last; i++)
            {
                cells[i] = 1;
            }
            return cells;
        }
    }

    /// <summary>
    /// Checks the program log that log writes to, apart from any scan log.
    /// </summary>
    [TestFixture]
    public class ProgramLogTests : InWorkingDirectory
    {
        [Test]
        public void EachCall_AppendsALineWithTimeLevelAndMessage()
        {
            // The Guid makes the message unique, so the search finds this call's line and not one
            // left by an earlier run.
            string message = "failed " + Guid.NewGuid();
            log.error(message);
            // The file is PARs.LOG_PATH joined with PARs.TOOL_NAME plus .log.
            string line = Array.Find(File.ReadAllLines(PARs.LOG_PATH + "\\" + PARs.TOOL_NAME + ".log"), l => l.Contains(message));
            // Each line holds the date and the time to milliseconds, then the level in brackets,
            // then the message with nothing after it.
            StringAssert.IsMatch(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[ERROR\] " + message + "$", line);
        }
    }
}
