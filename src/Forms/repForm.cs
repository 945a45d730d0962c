/*
 * Shows a log report window with two pass/fail step charts, one for each scan group, using only
 * what the parent form's logAnalyser returns. repForm_Load reads the info pairs, the rout and cdc
 * ranges, the pass thresholds and the prescan results, builds the chart areas and series in code,
 * and then draws both charts. Each group has a rout selector and a cdc selector, each a trackbar
 * paired with a hexadecimal NumericUpDown. The ValueChanged handlers keep each pair in step and
 * call drawGraph only when the settled value differs from the stored preVal field; a rout change
 * also calls updateRange to highlight the prescan range on the cdc trackbar. drawGraph keeps the
 * segment lists and the rout/cdc it used, and the Save buttons write exactly those to an HTML
 * report, plus the chart as a PNG, in a folder beside the log file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

namespace WELRIVAN.Forms
{
    public partial class repForm : Form
    {
        /// <summary>
        /// Group selector passed to updateRange and drawGraph and on to saveAnalyseRes2html; with
        /// any other value the first two return at once. FLAG_RD drives the rdcdc controls, whose
        /// group box is titled Write Scan.
        /// </summary>
        private const int FLAG_RD = 0;
        private const int FLAG_WR = 1;
        /// <summary>
        /// Y positions of the step curve: a passing segment is drawn at 1.1 and a failing one at
        /// 0.1, inside the 0..2 Y axis set in repForm_Load. VALUE_STEP is the height of the PASS
        /// and FAIL axis labels, so they span 1.1..1.3 and 0.1..0.3. GATE_VALUE is the top of the
        /// threshold area.
        /// </summary>
        private const double PASS_VALUE = 1.1;
        private const double FAIL_VALUE = 0.1;
        private const double VALUE_STEP = 0.2;
        private const double GATE_VALUE = 1;

        /// <summary>
        /// The curve is solid red and the gate area is green at alpha 127, so the curve stays
        /// visible where the two overlap.
        /// </summary>
        private Color COLOR_CURVE = Color.Red;
        private Color COLOR_GATE = Color.FromArgb(127, Color.Green);

        /// <summary>
        /// Source of every value this form shows, through its logAnalyser, and of the
        /// popInfo/popErrors messages used by the Save buttons.
        /// </summary>
        private mainForm parentForm;
        /// <summary>
        /// Filled by getInfoDat in repForm_Load; its values are cast to string when they are
        /// written to the info box.
        /// </summary>
        private Hashtable infoPairs;

        /// <summary>
        /// Set from the result of getPreScanRes in repForm_Load; while it is false, updateRange
        /// only logs and the cdc trackbars keep the null HighLightData set by the designer.
        /// </summary>
        private bool isPreDataOK;
        /// <summary>
        /// One int array per rout step, handed unchanged to the cdc trackbar's HighLightData; entry
        /// i belongs to rout routMin + i * routStep.
        /// </summary>
        private List<int[]> PrescanRDRes = new List<int[]>();
        private List<int[]> PrescanWRRes = new List<int[]>();

        /// <summary>
        /// Ranges read once in repForm_Load and applied to the trackbars, the NumericUpDown bounds
        /// and increments, and the chart X axes. The steps are also the snapping grid in the
        /// ValueChanged handlers, which take Value % step, so a zero step makes those handlers
        /// throw.
        /// </summary>
        private int routStep;
        private int routMin;
        private int routMax;
        private int cdcStep;
        private int rdCDCMin;
        private int rdCDCMax;
        private int wrCDCMin;
        private int wrCDCMax;
        /// <summary>
        /// Used only to draw the gate area, which is added only when max &gt; min and min &gt; 0.
        /// </summary>
        private int passThresholdMin;
        private int passThresholdMax;

        /// <summary>
        /// The last value each selector acted on. Setting a trackbar and its NumericUpDown from
        /// each other raises nested ValueChanged events, and comparing against this field keeps one
        /// redraw per real change.
        /// </summary>
        private int preVal_rd_rout;
        private int preVal_rd_cdc;
        private int preVal_wr_rout;
        private int preVal_wr_cdc;

        /// <summary>
        /// Parallel lists filled by getAnalyseResRead through ref: element i holds the start cdc,
        /// the end cdc and the result of segment i. They keep what was last drawn, and
        /// button_rd_report_Click saves them together with rdROUT and rdCDC from the same drawGraph
        /// call.
        /// </summary>
        private List<int> tmpResRDST = new List<int>();
        private List<int> tmpResRDED = new List<int>();
        private List<int> tmpResRD = new List<int>();
        /// <summary>
        /// True only after drawGraph has drawn a non-empty read result; the read Save button
        /// refuses to write a report while it is false.
        /// </summary>
        private bool isRdDataOK;
        private int rdROUT;
        private int rdCDC;

        /// <summary>
        /// Same role for the wrcdc group: filled by getAnalyseResWrite, drawn on chart_wrcdc and
        /// saved by button_wr_report_Click.
        /// </summary>
        private List<int> tmpResWRST = new List<int>();
        private List<int> tmpResWRED = new List<int>();
        private List<int> tmpResWR = new List<int>();
        private bool isWrDataOK;
        private int wrROUT;
        private int wrCDC;

        /// <summary>
        /// repForm_Load reads all ranges and results from parentForm.logAnalyser, so the parent
        /// must be set by the time the form is shown.
        /// </summary>
        public repForm(mainForm pForm)
        {
            parentForm = pForm;

            InitializeComponent();
        }

        #region func
        /// <summary>
        /// Update the info of the color block
        /// </summary>
        /// <param name="type">Read or Write</param>
        private void updateRange(int type)
        {
            // Any type other than the two flags is ignored without logging.
            if (type != FLAG_RD && type != FLAG_WR) return;
            // When the prescan read failed, no range is highlighted on either cdc trackbar.
            if (!isPreDataOK) 
            {
                Utilities.log.debug("Prescan data error!");
                return;
            }

            if (type == FLAG_RD)
            {
                for (int i = 0; i < PrescanRDRes.Count; i++)
                {
                    // Entry i of PrescanRDRes belongs to rout value routMin + i * routStep, one
                    // entry per routStep. If no entry matches rdROUT, HighLightData keeps
                    // whatever range it held before.
                    if (rdROUT == routMin + i * routStep)
                    {
                        trackBar_rdcdc_cdc.HighLightData = PrescanRDRes[i];
                    }
                }
            }

            // Same lookup for the wrcdc group. For example, with routMin 0x10 and routStep 4, a
            // wrROUT of 0x18 matches i = 2, so PrescanWRRes[2] becomes the highlighted range.
            if (type == FLAG_WR)
            {
                for (int i = 0; i < PrescanWRRes.Count; i++)
                {
                    if (wrROUT == routMin + i * routStep)
                    {
                        trackBar_wrcdc_cdc.HighLightData = PrescanWRRes[i];
                    }
                }
            }
        }

        /// <summary>
        /// Draw the graph
        /// </summary>
        /// <param name="type">Read or Write</param>
        private void drawGraph(int type)
        {
            if (type != FLAG_RD && type != FLAG_WR) return;
        
            // Any exception here is only logged and leaves the ok flag false; the chart and labels
            // keep whatever was drawn before the exception.
            try
            {
                if (type == FLAG_RD)
                {
                    // Cleared first and set only once segments are drawn, so an analyser that fails
                    // or finds no segment, or an exception, leaves the flag false and the Save
                    // button refuses to write a report.
                    isRdDataOK = false;
                    // Read from the trackbars. By the time a handler calls drawGraph, the trackbar
                    // already holds the snapped value, because the nested events have pushed it
                    // back from the NumericUpDown.
                    rdROUT = trackBar_rdcdc_rout.Value;
                    rdCDC = trackBar_rdcdc_cdc.Value;

                    // A false return takes the outer error branch; a true return with no segments
                    // takes the inner one. Both show "Error" and clear the curve.
                    if (parentForm.logAnalyser.getAnalyseResRead(rdROUT, rdCDC, ref tmpResRDST, ref tmpResRDED, ref tmpResRD))
                    {
                        if (tmpResRD.Count != 0)
                        {
                            // Old points and custom labels are removed before the redraw, because
                            // AddXY and CustomLabels.Add only append.
                            if (chart_rdcdc.Series["rd_curve"].Points.Count != 0)
                                chart_rdcdc.Series["rd_curve"].Points.Clear();

                            if (chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Count != 0)
                                chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Clear();

                            // The cdc min and max labels are added first, each spanning one
                            // cdcStep, and the loop below skips segment edges equal to them.
                            // Convert.ToString(x, 16) gives lowercase hex without padding, so 63
                            // shows as 0x3f.
                            chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Add(rdCDCMin, rdCDCMin + cdcStep, "0x" + Convert.ToString(rdCDCMin, 16));
                            chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Add(rdCDCMax, rdCDCMax + cdcStep, "0x" + Convert.ToString(rdCDCMax, 16));

                            label_rd_noti.Text = "";

                            // Each segment adds two points, at its start and at its end, both at
                            // the same height, and StepLine joins them. For example, (0x00–0x0f
                            // fail) and (0x10–0x1f pass) give the points (0, 0.1), (15, 0.1), (16,
                            // 1.1) and (31, 1.1).
                            for (int i = 0; i < tmpResRD.Count; i++)
                            {
                                // A blank line and a header with the decimal rout and cdc are
                                // logged once per draw, before the first segment.
                                if (i ==0) 
                                {
                                    Utilities.log.debug("");
                                    Utilities.log.debug("ROUT=" + rdROUT + ", WRCDC=" + rdCDC);
                                }
                                chart_rdcdc.Series["rd_curve"].Points.AddXY(tmpResRDST[i], tmpResRD[i] == Utilities.logAnalysis.SUM_PASS ? PASS_VALUE : FAIL_VALUE);
                                chart_rdcdc.Series["rd_curve"].Points.AddXY(tmpResRDED[i], tmpResRD[i] == Utilities.logAnalysis.SUM_PASS ? PASS_VALUE : FAIL_VALUE);

                                // Add the labels
                                if (Utilities.logAnalysis.SUM_PASS == tmpResRD[i])
                                {
                                    // Only passing segments get edge labels. A one-value segment
                                    // gets a single label, and a wider one gets two; for example,
                                    // a pass from 0x10 to 0x1f inside a 0x00..0x3f axis adds
                                    // "0x10" and "0x1f".
                                    if (tmpResRDST[i] == tmpResRDED[i])
                                    {
                                        if (rdCDCMin != tmpResRDST[i] && rdCDCMax != tmpResRDST[i])
                                            chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Add(tmpResRDST[i], tmpResRDST[i] + cdcStep, "0x" + Convert.ToString(tmpResRDST[i], 16));
                                    }
                                    else
                                    {
                                        if (rdCDCMin != tmpResRDST[i] && rdCDCMax != tmpResRDST[i])
                                            chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Add(tmpResRDST[i], tmpResRDST[i] + cdcStep, "0x" + Convert.ToString(tmpResRDST[i], 16));

                                        if (rdCDCMin != tmpResRDED[i] && rdCDCMax != tmpResRDED[i])
                                            chart_rdcdc.ChartAreas["rd_area"].AxisX.CustomLabels.Add(tmpResRDED[i], tmpResRDED[i] + cdcStep, "0x" + Convert.ToString(tmpResRDED[i], 16));
                                    }
                                }
                            }
                            // Set only here, after every segment has been added without an
                            // exception.
                            isRdDataOK = true;
                        }
                        else
                        {
                            // Only the points are cleared on the error branches, so axis labels
                            // from the last successful draw stay on the chart.
                            chart_rdcdc.Series["rd_curve"].Points.Clear();
                            label_rd_noti.Text = "Error";
                        }
                    }
                    else
                    {
                        if (chart_rdcdc.Series["rd_curve"].Points.Count != 0)
                            chart_rdcdc.Series["rd_curve"].Points.Clear();

                        label_rd_noti.Text = "Error";
                    }

                    // The title shows the values in uppercase hex, for example a rout of 26 as
                    // 0x1A. The Update calls repaint the label and chart at once instead of
                    // waiting for the next paint cycle.
                    chart_rdcdc.ChartAreas["rd_area"].AxisX.Title = "rdcdc (rout=0x" + Convert.ToString(rdROUT, 16).ToUpper() + ", wrcdc=0x" + Convert.ToString(rdCDC, 16).ToUpper() + ")";
                    label_rd_noti.Update();
                    chart_rdcdc.Update();
                }

                // Mirrors the read branch with the wrcdc trackbars, getAnalyseResWrite, wr_curve,
                // wr_area and the tmpResWR lists.
                if (type == FLAG_WR)
                {
                    isWrDataOK = false;
                    wrROUT = trackBar_wrcdc_rout.Value;
                    wrCDC = trackBar_wrcdc_cdc.Value;

                    if (parentForm.logAnalyser.getAnalyseResWrite(wrROUT, wrCDC, ref tmpResWRST, ref tmpResWRED, ref tmpResWR))
                    {
                        if (tmpResWR.Count != 0)
                        {
                            if (chart_wrcdc.Series["wr_curve"].Points.Count != 0)
                                chart_wrcdc.Series["wr_curve"].Points.Clear();

                            if (chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Count != 0)
                                chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Clear();

                            chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Add(wrCDCMin, wrCDCMin + cdcStep, "0x" + Convert.ToString(wrCDCMin, 16));
                            chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Add(wrCDCMax, wrCDCMax + cdcStep, "0x" + Convert.ToString(wrCDCMax, 16));

                            label_wr_noti.Text = "";

                            for (int i = 0; i < tmpResWR.Count; i++)
                            {
                                if (i == 0)
                                {
                                    Utilities.log.debug("");
                                    Utilities.log.debug("ROUT=" + wrROUT + ", RDCDC=" + wrCDC);
                                }
                                chart_wrcdc.Series["wr_curve"].Points.AddXY(tmpResWRST[i], tmpResWR[i] == Utilities.logAnalysis.SUM_PASS ? PASS_VALUE : FAIL_VALUE);
                                chart_wrcdc.Series["wr_curve"].Points.AddXY(tmpResWRED[i], tmpResWR[i] == Utilities.logAnalysis.SUM_PASS ? PASS_VALUE : FAIL_VALUE);

                                // Add the labels
                                if (Utilities.logAnalysis.SUM_PASS == tmpResWR[i])
                                {
                                    if (tmpResWRST[i] == tmpResWRED[i])
                                    {
                                        if (wrCDCMin != tmpResWRST[i] && wrCDCMax != tmpResWRST[i])
                                            chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Add(tmpResWRST[i], tmpResWRST[i] + cdcStep, "0x" + Convert.ToString(tmpResWRST[i], 16));
                                    }
                                    else
                                    {
                                        if (wrCDCMin != tmpResWRST[i] && wrCDCMax != tmpResWRST[i])
                                            chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Add(tmpResWRST[i], tmpResWRST[i] + cdcStep, "0x" + Convert.ToString(tmpResWRST[i], 16));

                                        if (wrCDCMin != tmpResWRED[i] && wrCDCMax != tmpResWRED[i])
                                            chart_wrcdc.ChartAreas["wr_area"].AxisX.CustomLabels.Add(tmpResWRED[i], tmpResWRED[i] + cdcStep, "0x" + Convert.ToString(tmpResWRED[i], 16));
                                    }
                                }
                            }
                            isWrDataOK = true;
                        }
                        else
                        {
                            chart_wrcdc.Series["wr_curve"].Points.Clear();
                            label_wr_noti.Text = "Error";
                        }
                    }
                    else
                    {
                        if (chart_wrcdc.Series["wr_curve"].Points.Count != 0)
                            chart_wrcdc.Series["wr_curve"].Points.Clear();

                        label_wr_noti.Text = "Error";
                    }

                    // The write chart title names the axis wrcdc and shows the other setting as
                    // rdcdc.
                    chart_wrcdc.ChartAreas["wr_area"].AxisX.Title = "wrcdc (rout=0x" + Convert.ToString(wrROUT, 16).ToUpper() + ", rdcdc=0x" + Convert.ToString(wrCDC, 16).ToUpper() + ")";
                    chart_wrcdc.Update();
                    label_wr_noti.Update();
                }
            }
            catch (Exception error)
            {
                // Logged at debug level only; no message is shown to the user.
                Utilities.log.debug("Error load chart");
                Utilities.log.debug(error.Message);
            }
        }

        /// <summary>
        /// Add the update the trackBar range
        /// </summary>
        /// <param name="tmpBar"></param>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="step"></param>
        private void setTrackBar(TrackBar tmpBar, int min, int max, int step)
        {
            tmpBar.Minimum = min;
            tmpBar.Maximum = max;
            tmpBar.TickFrequency = step;
        }
        #endregion

        #region rd
        /// <summary>
        /// When the value of trackBar_rdcdc_rout changes....
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_rdcdc_rout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Change the min to the tight value...
                if (trackBar_rdcdc_rout.Value % routStep != 0)
                {
                    // Snaps down to a multiple of routStep counted from zero, not from routMin.
                    // For example, with step 4, a value of 0x0B becomes 0x0B - 3 = 0x08.
                    numericUpDown_rdrout.Value = trackBar_rdcdc_rout.Value - trackBar_rdcdc_rout.Value % routStep;
                }
                else
                {
                    numericUpDown_rdrout.Value = trackBar_rdcdc_rout.Value;
                }

                // Trace for a drag to 10 with step 4: the NumericUpDown becomes 8, its handler
                // sets the trackbar to 8, and this handler re-enters, finds 8 unchanged in the
                // box, sees preVal differ and redraws once. The two outer calls then find preVal
                // already 8 and skip.
                if (preVal_rd_rout != numericUpDown_rdrout.Value)
                {
                    preVal_rd_rout = (int)numericUpDown_rdrout.Value;
                    drawGraph(FLAG_RD);
                    // The order matters: drawGraph, then updateRange to swap HighLightData, then
                    // Refresh so the cdc trackbar repaints with the new range.
                    updateRange(FLAG_RD);
                    trackBar_rdcdc_cdc.Refresh();
                }
            }
            catch (Exception err)
            {
                // Any exception, including a zero routStep, is only logged.
                Utilities.log.error(err.Message);
            }
        }

        /// <summary>
        /// When the value of numericUpDown_rdrout changes...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_rdrout_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Clamping sets Value, which re-enters this handler with the clamped value; that
                // call takes the else branch and moves the trackbar.
                if (numericUpDown_rdrout.Value > trackBar_rdcdc_rout.Maximum)
                {
                    numericUpDown_rdrout.Value = trackBar_rdcdc_rout.Maximum;
                }
                else if (numericUpDown_rdrout.Value < trackBar_rdcdc_rout.Minimum)
                {
                    numericUpDown_rdrout.Value = trackBar_rdcdc_rout.Minimum;
                }
                else
                {
                    // Moving the trackbar raises its handler, which snaps the value to the
                    // routStep grid and may write a different value back into this box.
                    trackBar_rdcdc_rout.Value = (int)numericUpDown_rdrout.Value;
                }

                // After the nested calls above, preVal usually already matches, so this branch
                // redraws only when no nested call did.
                if (preVal_rd_rout != numericUpDown_rdrout.Value)
                {
                    preVal_rd_rout = (int)numericUpDown_rdrout.Value;
                    drawGraph(FLAG_RD);
                    updateRange(FLAG_RD);
                    trackBar_rdcdc_cdc.Refresh();
                }
            }
            catch (Exception err)
            {
                Utilities.log.error(err.Message);
            }
        }

        /// <summary>
        /// When the value of trackBar_rdcdc_cdc changes....
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_rdcdc_cdc_ValueChanged(object sender, EventArgs e)
        {
            // Same snapping as for rout, but with cdcStep. No updateRange call is made, because
            // the highlighted range depends only on rout.
            if (trackBar_rdcdc_cdc.Value % cdcStep != 0)
            {
                numericUpDown_rdcdc.Value = trackBar_rdcdc_cdc.Value - trackBar_rdcdc_cdc.Value % cdcStep;
            }
            else
            {
                numericUpDown_rdcdc.Value = trackBar_rdcdc_cdc.Value;
            }

            if (preVal_rd_cdc != numericUpDown_rdcdc.Value)
            {
                preVal_rd_cdc = (int)numericUpDown_rdcdc.Value;
                drawGraph(FLAG_RD);
            }
        }

        /// <summary>
        /// When the value of numericUpDown_rdcdc changes...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_rdcdc_ValueChanged(object sender, EventArgs e)
        {
            // Clamps or forwards the typed value exactly as the rout box does, using the cdc
            // trackbar's range.
            if (numericUpDown_rdcdc.Value > trackBar_rdcdc_cdc.Maximum)
            {
                numericUpDown_rdcdc.Value = trackBar_rdcdc_cdc.Maximum;
            }
            else if (numericUpDown_rdcdc.Value < trackBar_rdcdc_cdc.Minimum)
            {
                numericUpDown_rdcdc.Value = trackBar_rdcdc_cdc.Minimum;
            }
            else
            {
                trackBar_rdcdc_cdc.Value = (int)numericUpDown_rdcdc.Value;
            }

            if (preVal_rd_cdc != numericUpDown_rdcdc.Value)
            {
                preVal_rd_cdc = (int)numericUpDown_rdcdc.Value;
                drawGraph(FLAG_RD);
            }
        }
        #endregion

        #region wr
        /// <summary>
        /// When the value of trackBar_wrcdc_rout changes....
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_wrcdc_rout_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the rdcdc rout handler for the wrcdc group: it snaps to routStep, redraws,
            // re-highlights and repaints the write cdc trackbar.
            try
            {
                // Change the min to the tight value...
                if (trackBar_wrcdc_rout.Value % routStep != 0)
                {
                    numericUpDown_wrrout.Value = trackBar_wrcdc_rout.Value - trackBar_wrcdc_rout.Value % routStep;
                }
                else
                {
                    numericUpDown_wrrout.Value = trackBar_wrcdc_rout.Value;
                }

                if (preVal_wr_rout != numericUpDown_wrrout.Value)
                {
                    preVal_wr_rout = (int)numericUpDown_wrrout.Value;
                    drawGraph(FLAG_WR);
                    updateRange(FLAG_WR);
                    trackBar_wrcdc_cdc.Refresh();
                }
            }
            catch (Exception err)
            {
                Utilities.log.error(err.Message);
            }
        }

        /// <summary>
        /// When the value of numericUpDown_wrrout changes...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_wrrout_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors numericUpDown_rdrout_ValueChanged for the wrcdc group.
            try
            {
                if (numericUpDown_wrrout.Value > trackBar_wrcdc_rout.Maximum)
                {
                    numericUpDown_wrrout.Value = trackBar_wrcdc_rout.Maximum;
                }
                else if (numericUpDown_wrrout.Value < trackBar_wrcdc_rout.Minimum)
                {
                    numericUpDown_wrrout.Value = trackBar_wrcdc_rout.Minimum;
                }
                else
                {
                    trackBar_wrcdc_rout.Value = (int)numericUpDown_wrrout.Value;
                }
                
                if (preVal_wr_rout != numericUpDown_wrrout.Value)
                {
                    preVal_wr_rout = (int)numericUpDown_wrrout.Value;
                    drawGraph(FLAG_WR);
                    updateRange(FLAG_WR);
                    trackBar_wrcdc_cdc.Refresh();
                }
            }
            catch (Exception err)
            {
                Utilities.log.error(err.Message);
            }
        }

        /// <summary>
        /// When the value of trackBar_wrcdc_cdc  changes...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trackBar_wrcdc_cdc_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors the rdcdc cdc trackbar handler: it snaps to cdcStep and redraws only the
            // write chart.
            if (trackBar_wrcdc_cdc.Value % cdcStep != 0)
            {
                numericUpDown_wrcdc.Value = trackBar_wrcdc_cdc.Value - trackBar_wrcdc_cdc.Value % cdcStep;
            }
            else
            {
                numericUpDown_wrcdc.Value = trackBar_wrcdc_cdc.Value;
            }

            if (preVal_wr_cdc != numericUpDown_wrcdc.Value)
            {
                preVal_wr_cdc = (int)numericUpDown_wrcdc.Value;
                drawGraph(FLAG_WR);
            }
        }

        /// <summary>
        /// When the value of numericUpDown_wrcdc  changes...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void numericUpDown_wrcdc_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors numericUpDown_rdcdc_ValueChanged for the wrcdc group.
            if (numericUpDown_wrcdc.Value > trackBar_wrcdc_cdc.Maximum)
            {
                numericUpDown_wrcdc.Value = trackBar_wrcdc_cdc.Maximum;
            }
            else if (numericUpDown_wrcdc.Value < trackBar_wrcdc_cdc.Minimum)
            {
                numericUpDown_wrcdc.Value = trackBar_wrcdc_cdc.Minimum;
            }
            else
            {
                trackBar_wrcdc_cdc.Value = (int)numericUpDown_wrcdc.Value;
            }

            if (preVal_wr_cdc != numericUpDown_wrcdc.Value)
            {
                preVal_wr_cdc = (int)numericUpDown_wrcdc.Value;
                drawGraph(FLAG_WR);
            }
        }
        #endregion


        /// <summary>
        /// Initialize the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void repForm_Load(object sender, EventArgs e)
        {
            // GET INFO
            parentForm.logAnalyser.getInfoDat(ref infoPairs);
            // When there are pairs, the keys are sorted with ArrayList.Sort, so the box lists them
            // in ascending key order, one "key: value" per line.
            if (infoPairs.Count != 0)
            {
                ArrayList keyList = new ArrayList(infoPairs.Keys);
                keyList.Sort();
                for (int i = 0; i < keyList.Count; i++)
                {
                    textBox_info.AppendText(keyList[i] + ": " + (string)infoPairs[keyList[i]] + "\n");
                }
            }

            // GET ROUT INFO
            parentForm.logAnalyser.getRoutInfo(ref routStep, ref routMin, ref routMax);

            // SET ROUT
            trackBar_rdcdc_rout.Minimum = routMin;
            // Both groups share one rout range and tick spacing, so the rout index used by
            // updateRange means the same thing on both sides.
            trackBar_rdcdc_rout.Maximum = routMax;
            trackBar_rdcdc_rout.TickFrequency = routStep;
            trackBar_wrcdc_rout.Minimum = routMin;
            trackBar_wrcdc_rout.Maximum = routMax;
            trackBar_wrcdc_rout.TickFrequency = routStep;

            // Set the numericUpDown_rdrout
            numericUpDown_rdrout.Minimum = routMin;
            // Increment equals the step, so the arrow keys move by one step. Typed values are
            // snapped only when they pass through the trackbar handler.
            numericUpDown_rdrout.Maximum = routMax;
            numericUpDown_rdrout.Increment = routStep;

            // Set the numericUpDown_wrrout
            numericUpDown_wrrout.Minimum = routMin;
            numericUpDown_wrrout.Maximum = routMax;
            numericUpDown_wrrout.Increment = routStep;

            // GET CDC INFO
            parentForm.logAnalyser.getCDCInfo(ref cdcStep, ref rdCDCMin, ref rdCDCMax, ref wrCDCMin, ref wrCDCMax);

            // SET CDC
            trackBar_rdcdc_cdc.Minimum = rdCDCMin;
            // Each group has its own cdc range, but both share cdcStep for ticks, increments and
            // label widths.
            trackBar_rdcdc_cdc.Maximum = rdCDCMax;
            trackBar_rdcdc_cdc.TickFrequency = cdcStep;
            trackBar_wrcdc_cdc.Minimum = wrCDCMin;
            trackBar_wrcdc_cdc.Maximum = wrCDCMax;
            trackBar_wrcdc_cdc.TickFrequency = cdcStep;

            // Set the numericUpDown_rdcdc
            numericUpDown_rdcdc.Minimum = rdCDCMin;
            numericUpDown_rdcdc.Maximum = rdCDCMax;
            numericUpDown_rdcdc.Increment = cdcStep;

            // Set the numericUpDown_wrcdc
            numericUpDown_wrcdc.Minimum = wrCDCMin;
            numericUpDown_wrcdc.Maximum = wrCDCMax;
            numericUpDown_wrcdc.Increment = cdcStep;

            // GET PASS THRESHOLD 
            parentForm.logAnalyser.getPassThreshold(ref passThresholdMin, ref passThresholdMax);

            // GET PRESCAN RESULT
            isPreDataOK = true;
            // Any failure here only turns off the prescan highlighting; the charts are still
            // drawn.
            if (!parentForm.logAnalyser.getPreScanRes(ref PrescanRDRes, ref PrescanWRRes)) 
            {
                isPreDataOK = false;
            }

            #region Set Chart_rdcdc
            // The area and series are created here under the names drawGraph looks up, so they
            // must exist before the drawGraph calls at the end of this method.
            chart_rdcdc.ChartAreas.Add("rd_area");
            chart_rdcdc.ChartAreas["rd_area"].BackColor = Color.LightGray;

            chart_rdcdc.ChartAreas["rd_area"].AxisX.MajorGrid.LineWidth = 0;
            chart_rdcdc.ChartAreas["rd_area"].AxisX.Minimum = rdCDCMin;
            // The axis extends one step past the max so the max label, which spans [max, max +
            // cdcStep], fits. For example, a max of 0x3F with step 1 gives an axis from min to
            // 0x40.
            chart_rdcdc.ChartAreas["rd_area"].AxisX.Maximum = rdCDCMax + cdcStep;
            chart_rdcdc.ChartAreas["rd_area"].AxisX.Interval = 1;
            chart_rdcdc.ChartAreas["rd_area"].AxisX.LabelStyle.Font = new Font("MS Shell Dlg logical font", 6.0f);

            chart_rdcdc.ChartAreas["rd_area"].AxisY.Title = "Result";
            chart_rdcdc.ChartAreas["rd_area"].AxisY.MajorGrid.LineWidth = 0;
            chart_rdcdc.ChartAreas["rd_area"].AxisY.Minimum = 0;
            chart_rdcdc.ChartAreas["rd_area"].AxisY.Maximum = 2;
            chart_rdcdc.ChartAreas["rd_area"].AxisY.Interval = 1;
            // Custom labels replace numeric Y labels: FAIL spans 0.1..0.3 and PASS spans 1.1..1.3,
            // level with the two curve heights.
            chart_rdcdc.ChartAreas["rd_area"].AxisY.CustomLabels.Add(FAIL_VALUE, (FAIL_VALUE + VALUE_STEP), "FAIL");
            chart_rdcdc.ChartAreas["rd_area"].AxisY.CustomLabels.Add(PASS_VALUE, (PASS_VALUE + VALUE_STEP), "PASS");

            chart_rdcdc.Series.Add("rd_curve");
            chart_rdcdc.Series["rd_curve"].Color = COLOR_CURVE;
            chart_rdcdc.Series["rd_curve"].ChartType = SeriesChartType.StepLine;

            // For example, thresholds 0 and 20 add no gate, because min is not above zero. When a
            // gate is added, its two points at height 1 on the cdc X axis shade a band from min to
            // max.
            if(passThresholdMax > passThresholdMin && passThresholdMin > 0)
            {
                chart_rdcdc.Series.Add("rd_gate");
                chart_rdcdc.Series["rd_gate"].Color = COLOR_GATE;
                chart_rdcdc.Series["rd_gate"].ChartType = SeriesChartType.Area;
                chart_rdcdc.Series["rd_gate"].Points.AddXY(passThresholdMin, GATE_VALUE);
                chart_rdcdc.Series["rd_gate"].Points.AddXY(passThresholdMax, GATE_VALUE);
                
            }
            #endregion

            #region Set Chart_wrcdc
            chart_wrcdc.ChartAreas.Add("wr_area");
            chart_wrcdc.ChartAreas["wr_area"].BackColor = Color.LightGray;
            // Only the write chart's X axis is made zoomable; the read chart is not.
            chart_wrcdc.ChartAreas["wr_area"].AxisX.ScaleView.Zoomable = true;

            chart_wrcdc.ChartAreas["wr_area"].AxisX.MajorGrid.LineWidth = 0;
            chart_wrcdc.ChartAreas["wr_area"].AxisX.Minimum = wrCDCMin;
            chart_wrcdc.ChartAreas["wr_area"].AxisX.Maximum = wrCDCMax + cdcStep;
            chart_wrcdc.ChartAreas["wr_area"].AxisX.Interval = 1;
            chart_wrcdc.ChartAreas["wr_area"].AxisX.LabelStyle.Font = new Font("MS Shell Dlg logical font", 6.0f);

            chart_wrcdc.ChartAreas["wr_area"].AxisY.Title = "Result";
            chart_wrcdc.ChartAreas["wr_area"].AxisY.MajorGrid.LineWidth = 0;
            chart_wrcdc.ChartAreas["wr_area"].AxisY.Minimum = 0;
            chart_wrcdc.ChartAreas["wr_area"].AxisY.Maximum = 2;
            chart_wrcdc.ChartAreas["wr_area"].AxisY.Interval = 1;
            chart_wrcdc.ChartAreas["wr_area"].AxisY.CustomLabels.Add(FAIL_VALUE, (FAIL_VALUE + VALUE_STEP), "FAIL");
            chart_wrcdc.ChartAreas["wr_area"].AxisY.CustomLabels.Add(PASS_VALUE, (PASS_VALUE + VALUE_STEP), "PASS");

            chart_wrcdc.Series.Add("wr_curve");
            chart_wrcdc.Series["wr_curve"].Color = COLOR_CURVE;
            chart_wrcdc.Series["wr_curve"].ChartType = SeriesChartType.StepLine;

            if (passThresholdMax > passThresholdMin && passThresholdMin > 0)
            {
                chart_wrcdc.Series.Add("wr_gate");
                chart_wrcdc.Series["wr_gate"].Color = COLOR_GATE;
                chart_wrcdc.Series["wr_gate"].ChartType = SeriesChartType.Area;
                chart_wrcdc.Series["wr_gate"].Points.AddXY(passThresholdMin, GATE_VALUE);
                chart_wrcdc.Series["wr_gate"].Points.AddXY(passThresholdMax, GATE_VALUE);
            }
            #endregion

            // Seeded from the boxes' starting values, so the first user change is compared against
            // what the two explicit drawGraph calls below show.
            preVal_rd_rout = (int)numericUpDown_rdrout.Value;
            preVal_rd_cdc = (int)numericUpDown_rdcdc.Value;
            preVal_wr_rout = (int)numericUpDown_wrrout.Value;
            preVal_wr_cdc = (int)numericUpDown_wrcdc.Value;

            // Both charts are drawn before the highlights are set, the same order the rout
            // handlers use.
            drawGraph(FLAG_RD);
            drawGraph(FLAG_WR);

            updateRange(FLAG_RD);
            updateRange(FLAG_WR);
        }

        /// <summary>
        /// Save the result of WriteScan as html file 
        /// and the display of the Result as a png file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_rd_report_Click(object sender, EventArgs e)
        {
            // Without a successful last draw there is nothing consistent to save, so the report is
            // refused.
            if (!isRdDataOK)
            {
                parentForm.popErrors("Error", "No valid data!");
                Utilities.log.info("WriteScan Report Failed!");
                return;
            }

            string logFilePath = parentForm.logAnalyser.getLogFilePath();
            
            // Initiate rptFilePath and screenFilePath...
            string fileName = Path.GetFileName(logFilePath);
            string folder = Path.GetDirectoryName(logFilePath);
            int cnt = 0;
            // For a log at C:\logs\run.txt, the folder tried first is C:\logs\run_WriteScan; if it
            // exists, the loop tries run_WriteScan_0, then run_WriteScan_1, and so on, until a
            // name is free.
            string rptFolder = folder + "\\" + fileName.Replace(".txt", "") + "_WriteScan";
            while (Directory.Exists(rptFolder))
            {
                rptFolder = folder + "\\" + fileName.Replace(".txt", "") + "_WriteScan_" + Convert.ToString(cnt);
                cnt++;
            }
            // The folder is created before the report is written, so it remains even when
            // saveAnalyseRes2html fails.
            Directory.CreateDirectory(rptFolder);
            string rptFilePath = rptFolder + "\\" + fileName.Replace(".txt", ".html");
            string screenFilePath = rptFolder + "\\" + fileName.Replace(".txt", ".png");

            // Saves the same lists, rout and cdc that the chart currently shows, from the last
            // drawGraph(FLAG_RD) call.
            if (parentForm.logAnalyser.saveAnalyseRes2html(rptFilePath, FLAG_RD, rdROUT, rdCDC, tmpResRDST, tmpResRDED, tmpResRD))
            {
                // The PNG is written only after the HTML succeeds, and it captures the chart as it
                // is drawn now.
                chart_rdcdc.SaveImage(screenFilePath, ChartImageFormat.Png);
                parentForm.popInfo("Info", "Done! See \"" + rptFolder +"\\\"");
                Utilities.log.info("WriteScan Report Done, path(" + rptFolder + ")");
            }
            else
            {
                parentForm.popErrors("Error", "Generate report error!");
                Utilities.log.info("WriteScan Report Failed!");
            }
        }

        /// <summary>
        /// Save the result of ReadScan as html file 
        /// and the display of the Result as a png file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_wr_report_Click(object sender, EventArgs e)
        {
            // Mirrors the read Save handler for the wrcdc group, using a _ReadScan folder suffix
            // and the tmpResWR lists.
            if (!isWrDataOK)
            {
                parentForm.popErrors("Error", "No valid data!");
                Utilities.log.info("ReadScan Report Failed!");
                return;
            }

            string logFilePath = parentForm.logAnalyser.getLogFilePath();

            // Initiate rptFilePath and screenFilePath...
            string fileName = Path.GetFileName(logFilePath);
            string folder = Path.GetDirectoryName(logFilePath);
            int cnt = 0;
            string rptFolder = folder + "\\" + fileName.Replace(".txt", "") + "_ReadScan";
            while (Directory.Exists(rptFolder))
            {
                rptFolder = folder + "\\" + fileName.Replace(".txt", "") + "_ReadScan_" + Convert.ToString(cnt);
                cnt++;
            }
            Directory.CreateDirectory(rptFolder);
            string rptFilePath = rptFolder + "\\" + fileName.Replace(".txt", ".html");
            string screenFilePath = rptFolder + "\\" + fileName.Replace(".txt", ".png");

            if (parentForm.logAnalyser.saveAnalyseRes2html(rptFilePath, FLAG_WR, wrROUT, wrCDC, tmpResWRST, tmpResWRED, tmpResWR))
            {
                chart_wrcdc.SaveImage(screenFilePath, ChartImageFormat.Png);
                parentForm.popInfo("Info", "Done! See \"" + rptFolder + "\\\"");
                Utilities.log.info("ReadScan Report Done, path(" + rptFolder + ")");
            }
            else
            {
                parentForm.popErrors("Error", "Generate report error!");
                Utilities.log.info("ReadScan Report Failed!");
            }
        }

        /// <summary>
        /// Diag Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_diag_Click(object sender, EventArgs e)
        {
            // ShowDialog blocks until the diagram form closes; a form shown with ShowDialog is not
            // disposed on close, hence the explicit Dispose afterwards.
            diagForm adiagForm = new diagForm(this);
            adiagForm.ShowDialog(this);
            adiagForm.Focus();
            adiagForm.Dispose();
        }
    }
}
