/*
 * Draws a standard trackbar, then overlays translucent green line segments under each stretch of
 * positions that HighLightData marks as nonzero. The setter takes an array with one entry per
 * position from Minimum to Maximum. Each paint turns the runs of nonzero entries into start and
 * end indices, maps them to pixels across the track, and draws them with a graphics object made
 * for that paint. Painting turns user painting off, lets the native control render through
 * Refresh, draws over the result, and then turns user painting back on.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WELRIVAN.Forms
{
    class CustomTrackBar : TrackBar
    {
        /// <summary>
        /// Pen width in pixels of each highlight segment.
        /// </summary>
        private const int LineWidth = 4;
        /// <summary>
        /// Horizontal inset in pixels at both ends of the track; positions are spread over the
        /// control width minus twice this value.
        /// </summary>
        private const int LineOffset = 13;
        private const int LineST_X = 0;
        /// <summary>
        /// Vertical pixel position at which every segment is drawn.
        /// </summary>
        private const int LineST_Y = 24;

        private Graphics mGraphics;
        private Color mSegmentColor;
        private Pen myPenGreen;
        private int[] dataHighLightSource;
        /// <summary>
        /// Keeps OnPaint from being re-entered through its own Refresh call.
        /// </summary>
        private bool isPainting;

        public int[] HighLightData
        {
            get { return dataHighLightSource; }
            set
            {
                if (value == null)
                {
                    return;
                }
                // An array of any other length is ignored and the previous data stays; for Minimum
                // 0 and Maximum 4, only a five-entry array is accepted.
                if ((Maximum - Minimum + 1) == value.Length)
                {
                    dataHighLightSource = value;
                }
            }
        }

        public CustomTrackBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Where Refresh paints at once and calls OnPaint again (Mono), that call returns here.
            if (isPainting) return;
            isPainting = true;
            // With user painting off, Refresh lets the native trackbar draw itself, and the
            // segments are then drawn over that image.
            SetStyle(ControlStyles.UserPaint, false);
            Refresh();
            try
            {
                // Until data is set the field is null, so this line throws, the empty catch
                // swallows it, and only the native bar is shown.
                if (dataHighLightSource.Length != 0)
                {
                    List<int> lineStart = new List<int>();
                    List<int> lineEnd = new List<int>();
                    // A start is a nonzero entry at index 0 or after a zero, and an end is the
                    // first zero after a nonzero, or the last entry for a run that reaches it. For
                    // {0,1,1,0,1} this gives starts {1,4} and ends {3,4}.
                    for (int i = 0; i < dataHighLightSource.Length; i++)
                    {
                        if (0 == i)
                        {
                            if (0 != dataHighLightSource[i])
                            {
                                lineStart.Add(i);
                            }
                            continue;
                        }
                        if ((0 != dataHighLightSource[i]) && (0 == dataHighLightSource[i - 1]))
                        {
                            lineStart.Add(i);
                        }
                        if ((0 == dataHighLightSource[i]) && (0 != dataHighLightSource[i - 1]))
                        {
                            lineEnd.Add(i);
                        }
                    }
                    if (0 != dataHighLightSource[dataHighLightSource.Length - 1])
                    {
                        lineEnd.Add(dataHighLightSource.Length - 1);
                    }
                    mGraphics = CreateGraphics();
                    mSegmentColor = Color.FromArgb(127, Color.Green);
                    myPenGreen = new Pen(mSegmentColor, LineWidth);

                    // For a control width of 226, lineLength is 226 - 26 = 200.
                    int lineLength = Size.Width - 2 * LineOffset;

                    int mMinLineCount = lineStart.Count < lineEnd.Count ? lineStart.Count : lineEnd.Count;

                    for (int i = 0; i < mMinLineCount; i++)
                    {
                        // Continuing that example with Minimum 0 and Maximum 4, start index 1 maps
                        // to 13 + 200 * 1 / 4 = 63 and end index 3 maps to 13 + 150 = 163, so the
                        // segment runs from x 63 to 163 at y 24.
                        int st_x = LineOffset + (int)(1.0 * lineLength * lineStart[i] / (Maximum - Minimum));
                        int ed_x = LineOffset + (int)(1.0 * lineLength * lineEnd[i] / (Maximum - Minimum));
                        mGraphics.DrawLine(myPenGreen, st_x, LineST_Y, ed_x, LineST_Y);
                    }
                    // Made anew on each paint, so let go here.
                    myPenGreen.Dispose();
                    mGraphics.Dispose();
                }
            }
            catch { }
            // Turned back on so the next paint comes through this method again.
            SetStyle(ControlStyles.UserPaint, true);
            isPainting = false;
        }
    }
}
