/*
 * Draws samples as dots joined by lines, with optional grid lines and a threshold line, all
 * measured in pixels up from the bottom edge. Samples live in a ring buffer sized to span the
 * width. PixelOffset is the x of the oldest sample, and each later one sits PixelsPerSample
 * further right. ClearSamples must run before AddSample because it allocates the buffer, and it
 * needs PixelsPerSample set to a nonzero value.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    public class MFPlot : Control
    {
        /// <summary>
        /// Ring buffer: _sampleOffset is the index of the oldest sample and _sampleCount is how
        /// many are stored.
        /// </summary>
        private int[] _samples;
        private int _sampleOffset;
        private int _sampleCount;

        #region Public Properties
        public int PixelsPerSample { get; set; }
        public int PlotRadius { get; set; }
        public int LineWidth { get; set; }
        public int PixelOffset { get; set; }
        public int Threshold { get; set; }
        public Color ThresholdColor { get; set; }
        public Color GridColor {get; set; }
        public int[] HorizontalGridHeights { get; set; }
        #endregion

        public MFPlot()
	{
	    // A negative threshold means no threshold line is drawn.
	    Threshold = -1;
	    ThresholdColor = Color.Red;
	    GridColor = Color.LightGray;
	}
 		protected override void OnPaint(PaintEventArgs pe)
        {
            Graphics g = pe.Graphics;

            #region Draw horizontal grid lines

            if (HorizontalGridHeights != null)
            {
                int left_x = 0;
                int right_x = Width;

                Pen gridpen = new Pen(GridColor);
                gridpen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                foreach (int gridheight in HorizontalGridHeights)
                {
                    // Heights count up from the bottom edge, so 40 becomes y = Height - 40.
                    int y = Height - gridheight;
                    g.DrawLine(gridpen, left_x, y, right_x, y);
                }
            }

            #endregion
            #region Draw the horizontal threshold

            if (Threshold >= 0)
            {
                int x = 0;
                int toX = Width;
                int y = Height - Threshold;

                Pen pen = new Pen(ThresholdColor);
                g.DrawLine(pen, x, y, toX, y);
            }

            #endregion
            #region Draw the data

            SolidBrush brush = new SolidBrush(ForeColor);
            if (_sampleCount > 0)
            {
                // The oldest sample is drawn first at PixelOffset, and the modulo wraps each later
                // index around the ring.
                int sampleIndex = _sampleOffset;
                int x0 = PixelOffset;
                int data = _samples[sampleIndex];
                int y0 = Height - data;
                g.FillEllipse(brush, x0 - PlotRadius, y0 - PlotRadius, PlotRadius * 2, PlotRadius * 2);

                Pen pen = new Pen(ForeColor, LineWidth);
                for (int ii=1; ii < _sampleCount; ii++)
                {
                    sampleIndex = (_sampleOffset + ii) % _samples.Length;
                    data = _samples[sampleIndex];
                    int y1 = Height - data;
                    int x1 = x0 + PixelsPerSample;
                    g.DrawLine(pen, x0, y0, x1, y1);
                    g.FillEllipse(brush, x1 - PlotRadius, y1 - PlotRadius, PlotRadius * 2, PlotRadius * 2);
                    x0 = x1;
                    y0 = y1;
                }
            }

            #endregion
        }

        public void ClearSamples()
        {
            // One slot per PixelsPerSample pixels plus one, so a width of 290 at 15 pixels gives
            // 20 samples. The array is reallocated only when that count changes.
            int numRequiredSamples = Width / PixelsPerSample + 1;
            if (_samples == null || _samples.Length != numRequiredSamples)
            {
                _samples = new int[numRequiredSamples];
            }
            _sampleOffset = 0;
            _sampleCount = 0;

            Invalidate();
        }

        public void AddSample(int sample)
        {
            // When the buffer is full, the oldest slot is overwritten and the ring start advances.
            // PixelOffset moves right one step, so the new oldest point is drawn where the dropped
            // one was and every point shifts one step left.
            if (_sampleCount >= _samples.Length)
            {
                _samples[_sampleOffset] = sample;
                _sampleOffset = (_sampleOffset + 1) % _samples.Length;
                PixelOffset += PixelsPerSample;
            }
            else
            {
                int sampleIndex = (_sampleOffset + _sampleCount) % _samples.Length;
                _samples[sampleIndex] = sample;
                _sampleCount++;
            }
            Invalidate();
        }

        public void ScrollGraphToLeft(int numSamples)
        {
            // Moves only the starting x and does not repaint, so the change shows at the next
            // AddSample or Invalidate.
            PixelOffset -= PixelsPerSample * numSamples;
        }
    }
}
