/*
 * Shows a scrolling plot of values on a logarithmic scale in place of a panel, with a threshold
 * line when one is set. The constructor takes over the panel's position and size in its parent,
 * builds an inset MFPlot and clears it. AddValue turns each value into a height of 40 pixels per
 * decade and appends it to the plot. The plot's grid lines and the tick marks drawn here sit at 40
 * to 240 pixels, which are the decades from 10 to 1,000,000.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    public class MFGraph : Control
    {
        /// <summary>
        /// Values above this are clipped. Log10 of 1,500,000 is about 6.18, so the highest point is
        /// 247 pixels up.
        /// </summary>
        private const double HighPlottableValue = 1500000;
        private double _threshold;
        private MFPlot plot;

        public double Threshold
        {
            get { return _threshold; }
            set
            {
                _threshold = value;
                if (value >= 1)
                {
                    // Set the graph to use the provided threshold
                    plot.Threshold = valueToY(value);
                }
                else
                {
                    // Don't use the horizontal threshold
                    plot.Threshold = -1;
                }
                plot.Invalidate();
            }
        }

        public MFGraph(Panel panel)
    	{
	    	// The graph takes the panel's place, with the same location and size, and is swapped
	    	// into the parent's control list. A panel with no parent leaves the graph unattached.
	    	Location = panel.Location;
	    	Size = panel.Size;

            if (panel.Parent != null)
            {
                Control parent = panel.Parent;
                parent.Controls.Remove(panel);
                parent.Controls.Add(this);
            }

	    	// Create subcontrols
	    	// create plot, with minor inset
	    	plot = new MFPlot();
	    	plot.Location = new Point(5, 2);
	    	// The plot is inset 5 pixels on the left and right, 2 on top and 3 on the bottom.
	    	plot.Size = new Size(Size.Width - 10, Size.Height - 5);
	    	plot.BackColor = Globals.RealtimeGraphBackColor;
	    	plot.ForeColor = Globals.ReaitimeGraphPlotColor;
	    	plot.PixelsPerSample = 15;
	    	plot.PlotRadius = 5;
	    	plot.LineWidth = 4;
	    	System.Collections.Generic.List<int> horizontalScaleHeights = new System.Collections.Generic.List<int>();
	    	for (int ii=1; ii <= 6; ii++)
	    		horizontalScaleHeights.Add(40 * ii);
	    	plot.HorizontalGridHeights = horizontalScaleHeights.ToArray();
	    	Controls.Add(plot);

	    	ResetGraph();
    	}

    	protected override void OnPaint(PaintEventArgs pe)
    	{
    		Graphics g = pe.Graphics;

    		// Draw a rectangle around the plot
    		Pen pen = new Pen(Globals.RealtimeGraphScaleColor);
    		// Draws a border one pixel outside the plot on all four sides, in this control's
    		// coordinates.
    		g.DrawLine(pen, plot.Location.X - 1, plot.Location.Y - 1, plot.Location.X - 1, plot.Location.Y + plot.Size.Height);
    		g.DrawLine(pen, plot.Location.X - 1, plot.Location.Y + plot.Size.Height, plot.Location.X + plot.Size.Width, plot.Location.Y + plot.Size.Height);
    		g.DrawLine(pen, plot.Location.X + plot.Size.Width, plot.Location.Y - 1, plot.Location.X + plot.Size.Width, plot.Location.Y + plot.Size.Height);
    		g.DrawLine(pen, plot.Location.X - 1, plot.Location.Y - 1, plot.Location.X + plot.Size.Width, plot.Location.Y - 1);

    		// Draw some horizontal grid lines
    		int leftScaleStartX = 0;
    		int leftScaleEndX = plot.Location.X - 1;
    		int rightScaleStartX = plot.Location.X + plot.Width + 1;
    		int rightScaleEndX = Width - 1;

    		// Draws ticks in both margins at the same heights as the plot's grid lines, one per
    		// decade.
    		for (int i=1; i <= 6; i++)
    		{
    			int yy = plot.Location.Y + plot.Height - (40 * i);
    			g.DrawLine(pen, leftScaleStartX, yy, leftScaleEndX, yy);
			g.DrawLine(pen, rightScaleStartX, yy, rightScaleEndX, yy);

    		}

    		base.OnPaint(pe);
    	}

        public void AddValue(double value)
        {
            if (value > HighPlottableValue)
            {
                value = HighPlottableValue;
            }

            int sample = 0;
            // Zero and negative values give height 0 without taking a log. Values between 0 and 1
            // have negative logs and are clamped to 0 below.
            if (value > 0)
            {
                // The graph needs to be scaled logarithmically.
                // The plot is offset vertically by 40 pixels for each decade.
                sample = valueToY(value);
                if (sample < 0)
                {
                    // Clamp minimum at plot y=0.
                    sample = 0;
                }
            }
            // Scrolling before adding puts the newest sample at the plot's right edge; see
            // ResetGraph.
            plot.ScrollGraphToLeft(1);
            plot.AddSample(sample);
        }

        private int valueToY(double value)
        {
            // Example: 1000 gives 3 × 40 = 120 pixels; the int cast truncates toward zero.
            return (int)(Math.Log10(value) * 40);
        }

        public void ResetGraph()
        {
            plot.ClearSamples();
            // Starting 15 pixels, one sample step, past the right edge means the first AddValue
            // scroll lands its sample at exactly x = Width.
            plot.PixelOffset = plot.Width + 15;
        }
    }
}
