/*
 * Draws a scrolling real-time graph. MFGraph takes the place of a Panel, frames a hosted MFPlot,
 * and maps each value to a height of log10 times 40 pixels. Its six grid and scale marks at 40 to
 * 240 pixels therefore stand for 10 through 1,000,000. MFPlot keeps samples in a ring buffer sized
 * to its width and draws them as dots joined by lines, with the oldest at PixelOffset and each
 * later one PixelsPerSample further right. PixelsPerSample must be set before ResetGraph, because
 * ClearSamples divides by it.
 */
using System.Drawing;
using System;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    public class MFGraph : Control
    {
        /// <summary>
        /// Cap for plotted values: log10 of 1,500,000 is about 6.18, which gives 247 pixels, just
        /// above the top grid line at 240.
        /// </summary>
        const double HighPlottableValue = 1500000;
        double _threshold;
        MFPlot plot;

        public double Threshold
        {
            get { return _threshold; }
            set
            {
                _threshold = value;
                // Values below 1 have a log of zero or less, so the line is hidden by setting -1.
                // For example, 1000 maps to 120 pixels.
                if (value >= 1.0)
                    plot.Threshold = valueToY(value);
                else
                    plot.Threshold = -1;
                plot.Invalidate();
            }
        }

        public MFGraph(Panel panel)
        {
            Location = panel.Location;
            Size = panel.Size;
            if (panel.Parent != null)
            {
                var parent = panel.Parent;
                parent.Controls.Remove(panel);
                parent.Controls.Add(this);
            }

            plot = new MFPlot();
            plot.Location = new Point(5, 2);
            plot.Size = new Size(Size.Width - 10, Size.Height - 5);
            plot.BackColor = Globals.RealtimeGraphBackColor;
            plot.ForeColor = Globals.ReaitimeGraphPlotColor;
            plot.PixelsPerSample = 15;
            plot.PlotRadius = 5;
            plot.LineWidth = 4;
            var heights = new System.Collections.Generic.List<int>();
            for (int i = 1; i <= 6; i++)
                heights.Add(40 * i);
            plot.HorizontalGridHeights = heights.ToArray();
            Controls.Add(plot);
            
            ResetGraph();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;
            Pen linePen = new Pen(Globals.RealtimeGraphScaleColor);

            // Left Bar
            g.DrawLine(linePen,
                plot.Location.X - 1, plot.Location.Y - 1,
                plot.Location.X - 1, plot.Location.Y + plot.Size.Height);

            // Bottom Bar
            g.DrawLine(linePen,
                plot.Location.X - 1, plot.Location.Y + plot.Size.Height,
                plot.Location.X + plot.Size.Width, plot.Location.Y + plot.Size.Height);

            // Right Bar
            g.DrawLine(linePen,
                plot.Location.X + plot.Size.Width, plot.Location.Y - 1,
                plot.Location.X + plot.Size.Width, plot.Location.Y + plot.Size.Height);

            // Top Bar
            g.DrawLine(linePen,
                plot.Location.X - 1, plot.Location.Y - 1,
                plot.Location.X + plot.Size.Width, plot.Location.Y - 1);

            int left = 0;
            int scaleLen = 4;
            int scaleRight = base.Width - 1;
            // Tick marks sit at the same 40-pixel steps above the plot's bottom as the plot's own
            // grid lines, drawn in the margins on both sides outside the frame.
            int graphRight = plot.Location.X + plot.Width + 1;
            for (int i = 1; i <= 6; i++)
            {
                int graphY = plot.Location.Y + plot.Height - 40 * i;
                g.DrawLine(linePen, left, graphY, scaleLen, graphY);
                g.DrawLine(linePen, graphRight, graphY, scaleRight, graphY);
            }

            base.OnPaint(pe);
        }

        public void AddValue(double value)
        {
            // Clamps the top of the range. Zero, negatives and values under 1 (0.5 would give -12)
            // all map to 0, the plot's bottom edge; 250 gives (int)(2.398*40) = 95.
            if (value > HighPlottableValue)
                value = HighPlottableValue;
            int sample = 0;
            if (value > 0)
            {
                sample = valueToY(value);
                if (sample < 0)
                    sample = 0;
            }
            // Scrolling before adding keeps the newest sample at the plot's right edge.
            plot.ScrollGraphToLeft(1);
            plot.AddSample(sample);
        }
        private int valueToY(double value)
        {
            return (int)(Math.Log10(value) * 40);
        }

        public void ResetGraph()
        {
            plot.ClearSamples();
            // Starts 15 pixels past the right edge, matching the PixelsPerSample set in the
            // constructor. The first AddValue scrolls back 15, so the first sample lands exactly
            // at x equal to the plot width.
            plot.PixelOffset = plot.Width + 15;
        }
    }

    public class MFPlot : Control
    {
        /// <summary>
        /// Ring buffer: _sampleOffset indexes the oldest sample and _sampleCount tells how many are
        /// stored.
        /// </summary>
        int[] _samples;
        int _sampleOffset;
        int _sampleCount;

        public int PixelsPerSample { get; set; }
        public int PlotRadius { get; set; }
        public int LineWidth { get; set; }
        public int PixelOffset { get; set; }
        public int Threshold { get; set; }
        public Color ThresholdColor { get; set; }
        public int[] HorizontalGridHeights { get; set; }
        public Color GridColor { get; set; }

        public MFPlot()
        {
            Threshold = -1;
            ThresholdColor = Color.Red;
            GridColor = Color.LightGray;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            // Draw grid lines.
            if (HorizontalGridHeights != null)
            {
                int x1 = 0;
                int x2 = base.Width;
                var gridPen = new Pen(GridColor);
                gridPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                foreach (int height in HorizontalGridHeights)
                {
                    int y = base.Height - height;
                    g.DrawLine(gridPen, x1, y, x2, y);
                }
            }

            // Draw threshold line.
            if (Threshold >= 0)
            {
                int x1 = 0;
                int x2 = base.Width;
                // Heights count up from the bottom edge, so a sample of 0 is drawn at the bottom.
                int y = base.Height - Threshold;
                var thresholdPen = new Pen(ThresholdColor);
                g.DrawLine(thresholdPen, x1, y, x2, y);
            }

            var brush = new SolidBrush(ForeColor);
            
            #region Draw the samples in this graph
            // Only draw a line if plot has at least one sample
            if (_sampleCount > 0)
            {
                int i = _sampleOffset;
                int x = PixelOffset;
                int sample = _samples[i];
                int y = base.Height - sample;

                // Draw the first dot of the plot.
                g.FillEllipse(brush, x - PlotRadius, y - PlotRadius, 
                    PlotRadius * 2, PlotRadius * 2);

                // Each pass through the following loop draws one line of the graph and the dot at the end of the line.
                var drawPen = new Pen(ForeColor, LineWidth);
                for (int j = 1; j < _sampleCount; j++)
                {
                    // Wraps around the ring: with 21 slots and an offset of 19, j = 3 reads slot
                    // 1.
                    i = (_sampleOffset + j) % _samples.Length;
                    sample = _samples[i];
                    int newY = base.Height - sample;
                    int newX = x + PixelsPerSample;

                    //Draw a graph line between the latest sample and the previous sample.
                    g.DrawLine(drawPen, x, y, newX, newY);

                    // Draw a dot at the end of the line just drawn.
                    g.FillEllipse(brush, newX - PlotRadius, newY - PlotRadius,
                        PlotRadius * 2, PlotRadius * 2);

                    x = newX;
                    y = newY;
                }
			}	
            #endregion Draw the samples in this graph
        }
        public void ClearSamples()
        {
            // Allows one more slot than the number of whole sample steps across the width. A
            // 300-pixel width at 15 per sample gives 21 slots, spanning x from 0 to 300.
            int maxSamples = base.Width / PixelsPerSample + 1;
            if (_samples == null || _samples.Length != maxSamples)
                _samples = new int[maxSamples];
            _sampleOffset = 0;
            _sampleCount = 0;

            Invalidate();
        }
        public void AddSample(int sample)
        {
            // When the buffer is full, the oldest slot is overwritten and the offset advances.
            // Adding PixelsPerSample back cancels the preceding ScrollGraphToLeft, so PixelOffset
            // stays fixed and the values shift one position left.
            if (_sampleCount >= _samples.Length)
            {
                _samples[_sampleOffset] = sample;
                _sampleOffset = (_sampleOffset + 1) % _samples.Length;
                PixelOffset += PixelsPerSample;
            }
            else
            {
                int i = (_sampleOffset + _sampleCount) % _samples.Length;
                _samples[i] = sample;
                _sampleCount++;
            }
            Invalidate();
        }
        public void ScrollGraphToLeft(int numSamples)
        {
            // Only moves the drawing origin; the repaint comes from the Invalidate in the
            // AddSample that MFGraph.AddValue calls next.
            PixelOffset -= PixelsPerSample * numSamples;
        }
    }
}
