/*
 * Checks the report window that Analyse in the main window opens for a scan log. analyse types the
 * log path and clicks Analyse inside a Driver whose callback receives the report window, and it
 * returns the message boxes seen. Values are copied out inside that callback and asserted once
 * analyse returns. The pre-scan rows the report highlights are read back from the main window's
 * logAnalyser for comparison, and the charts draw each segment as two points, its start and its
 * end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NUnit.Framework;
using WELRIVAN.Forms;
using WELRIVAN.Properties;

namespace WELRIVAN.Tests
{
    /// <summary>
    /// Analyse in the main window, then the report window it opens.
    /// </summary>
    [TestFixture]
    public class ReportTests : InWorkingDirectory
    {
        private mainForm form;
        private string runLog;

        [SetUp]
        public void Start()
        {
            form = Helpers.openMain();
            runLog = Helpers.scanLog("run.txt", Helpers.SCAN_HEADER);
        }

        [TearDown]
        public void Stop()
        {
            form.Close();
        }

        /// <summary>
        /// Analyses the log in the path box and hands the report window to onReport; gives the
        /// message boxes shown.
        /// </summary>
        private List<string> analyse(string path, Action<Form> onReport)
        {
            Helpers.find<TextBox>(form, "textBox_logpath").Text = path;
            using (Driver driver = new Driver(onReport))
            {
                Helpers.find<Button>(form, "button_analyse").PerformClick();
                return driver.Boxes;
            }
        }

        private int[] preScanRow(bool read, int index)
        {
            List<int[]> rd = null, wr = null;
            // The rows come from the analyser the form used, so they belong to the log just
            // analysed. The index counts routs on the log's step.
            form.logAnalyser.getPreScanRes(ref rd, ref wr);
            return (read ? rd : wr)[index];
        }

        [Test]
        public void Analyse_OpensBothChartsWithThePassBandAndThePreScanWindows()
        {
            string info = null;
            int[] rdPoints = null, wrPoints = null, rdHighlight = null, wrHighlight = null;
            CollectionAssert.IsEmpty(analyse(runLog, report =>
            {
                // Controls are read here while the report window is open; the asserts come after
                // analyse returns.
                info = Helpers.find<TextBox>(report, "textBox_info").Text;
                Chart rd = Helpers.find<Chart>(report, "chart_rdcdc"), wr = Helpers.find<Chart>(report, "chart_wrcdc");
                rdPoints = new[] { rd.Series["rd_curve"].Points.Count, rd.Series["rd_gate"].Points.Count };
                wrPoints = new[] { wr.Series["wr_curve"].Points.Count, wr.Series["wr_gate"].Points.Count };
                rdHighlight = Helpers.find<CustomTrackBar>(report, "trackBar_rdcdc_cdc").HighLightData;
                wrHighlight = Helpers.find<CustomTrackBar>(report, "trackBar_wrcdc_cdc").HighLightData;
            }));
            // The status label reports success, and the info box shows the log's TestName line.
            Assert.AreEqual("Load File Succeed!", Helpers.find<Label>(form, "label_rep_status").Text);
            StringAssert.Contains("TestName: scan", info);
            // rout 0 at cdc 0 fails everywhere: one FAIL segment, two points.
            Assert.AreEqual(new[] { 2, 2 }, rdPoints);
            Assert.AreEqual(new[] { 2, 2 }, wrPoints);
            // Each cdc trackbar's HighLightData equals the pre-scan row for rout 0, and the read
            // row has at least one marked cell.
            Assert.AreEqual(preScanRow(true, 0), rdHighlight);
            Assert.AreEqual(preScanRow(false, 0), wrHighlight);
            CollectionAssert.Contains(rdHighlight, 1);
        }

        [Test]
        public void Analyse_RefusesAFileThatIsNoLog()
        {
            string notALog = Path.Combine(WorkingDirectory.Root, "notes.txt");
            File.WriteAllText(notALog, "no data here\n");
            Assert.AreEqual(new[] { "Error: Not a valid log file!" }, analyse(notALog, null));
            Assert.AreEqual("Load File Error!", Helpers.find<Label>(form, "label_rep_status").Text);
        }

        [Test]
        public void Sliders_RedrawTheChartAndMoveThePreScanWindowToTheChosenRout()
        {
            int[] points = null, highlight = null;
            string title = null;
            analyse(runLog, report =>
            {
                // Setting rout 2 and the held wrcdc 0x20 redraws the read chart. Since routs step
                // by 2, rout 2 is pre-scan row 1.
                Helpers.find<NumericUpDown>(report, "numericUpDown_rdrout").Value = 2;
                Helpers.find<NumericUpDown>(report, "numericUpDown_rdcdc").Value = 0x20;
                Chart rd = Helpers.find<Chart>(report, "chart_rdcdc");
                points = rd.Series["rd_curve"].Points.Select(p => (int)p.XValue).ToArray();
                title = rd.ChartAreas["rd_area"].AxisX.Title;
                highlight = Helpers.find<CustomTrackBar>(report, "trackBar_rdcdc_cdc").HighLightData;
                // The cdc trackbar follows the numeric box to 0x20.
                Assert.AreEqual(0x20, Helpers.find<TrackBar>(report, "trackBar_rdcdc_cdc").Value);
            });
            Assert.AreEqual("rdcdc (rout=0x2, wrcdc=0x20)", title);
            // FAIL 0x0-0x10, PASS 0x18-0x30, FAIL 0x38.
            Assert.AreEqual(new[] { 0, 16, 24, 48, 56, 56 }, points);
            Assert.AreEqual(preScanRow(true, 1), highlight);
        }

        [Test]
        public void Save_WritesTheTableAndTheChartIntoANewFolderBesideTheLog()
        {
            List<string> boxes = new List<string>();
            analyse(runLog, report =>
            {
                // Holding the cdc at 0x18 matches the hold used for the rdcdc table in the
                // analyser report test, so the same row is expected.
                Helpers.find<NumericUpDown>(report, "numericUpDown_rdcdc").Value = 0x18;
                // On its second press, button_rd_report finds run_WriteScan taken and writes
                // run_WriteScan_0 instead; button_wr_report writes run_ReadScan.
                foreach (string button in new[] { "button_rd_report", "button_rd_report", "button_wr_report" })
                {
                    // Each press gets its own Driver, so each box is caught and kept in order.
                    using (Driver saving = new Driver())
                    {
                        Helpers.find<Button>(report, button).PerformClick();
                        boxes.AddRange(saving.Boxes);
                    }
                }
            });
            string folder = Path.Combine(WorkingDirectory.Root, "run_WriteScan");
            Assert.AreEqual(new[] { "Info: Done! See \"" + WorkingDirectory.Root + "\\run_WriteScan\\\"", "Info: Done! See \"" + WorkingDirectory.Root + "\\run_WriteScan_0\\\"",
                "Info: Done! See \"" + WorkingDirectory.Root + "\\run_ReadScan\\\"" }, boxes);
            StringAssert.Contains("<tr><td>rdcdc</td><td>0x0-0x8</td><td>0x10-0x28</td><td>0x30-0x38</td></tr>", File.ReadAllText(Path.Combine(folder, "run.html")));
            // The chart image starts with the PNG signature bytes.
            Assert.AreEqual(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(Path.Combine(folder, "run.png")).Take(4).ToArray());
            Assert.IsTrue(File.Exists(Path.Combine(WorkingDirectory.Root, "run_WriteScan_0/run.html")));
            StringAssert.Contains("<td>wrcdc</td>", File.ReadAllText(Path.Combine(WorkingDirectory.Root, "run_ReadScan/run.html")));

            // At a rout the log lacks the chart shows "Error", and Save refuses.
            boxes.Clear();
            // gap.txt has routs 0, 2 and 3 and passes where rdcdc equals wrcdc, so rout 1 has no
            // data.
            analyse(Helpers.scanLog("gap.txt", Helpers.SCAN_HEADER, new[] { 0, 2, 3 }, (rout, rd, wr) => rd == wr), report =>
            {
                Helpers.find<NumericUpDown>(report, "numericUpDown_rdrout").Value = 1;
                Assert.AreEqual("Error", Helpers.find<Label>(report, "label_rd_noti").Text);
                using (Driver saving = new Driver())
                {
                    Helpers.find<Button>(report, "button_rd_report").PerformClick();
                    boxes.AddRange(saving.Boxes);
                }
            });
            // Save refuses with one error box and makes no folder.
            Assert.AreEqual(new[] { "Error: No valid data!" }, boxes);
            Assert.IsFalse(Directory.Exists(Path.Combine(WorkingDirectory.Root, "gap_WriteScan")));
        }

        [Test]
        public void ViewRefDiagram_ShowsBothDiagrams()
        {
            System.Drawing.Size[] shown = null;
            analyse(runLog, report =>
            {
                // The diagram window's picture boxes are matched by image size against the two
                // resources, in control order.
                using (new Driver(diagram => shown = diagram.Controls.OfType<PictureBox>().Select(p => p.Image.Size).ToArray()))
                {
                    Helpers.find<Button>(report, "button_diag").PerformClick();
                }
            });
            Assert.AreEqual(new[] { Resources.ref_diag_00.Size, Resources.ref_diag_01.Size }, shown);
        }
    }
}
