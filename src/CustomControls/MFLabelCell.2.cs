/*
 * Lays out child Labels side by side in one row, each placed TopMargin below the top and as tall
 * as the control minus both margins. AddLabel moves a running left edge to the right, and GetLabel
 * returns labels in the order they were added.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace MaskFit.CustomControls
{
    public class MFLabelCell : Control
    {
        public int TopMargin
        {
            get;
            set;
        }

        public int BottomMargin
        {
            get;
            set;
        }

        private List<Control> _labels = new List<Control>();
        private int _nextLabelLeft;

        public MFLabelCell()
        {
            TopMargin = 8;
            BottomMargin = 4;
        }

        public void AddLabel(int leftMargin, int labelWidth)
        {
            // Height is read when the label is added, so set the cell's size first; with Height 30
            // and the default margins the label is 30-8-4 = 18 tall.
            int h = this.Height - TopMargin - BottomMargin;
            int x = _nextLabelLeft + leftMargin;
            int y = this.TopMargin;
            // Two calls AddLabel(5, 40) place labels at x = 5 and x = 50.
            _nextLabelLeft += leftMargin + labelWidth;

            var label = new Label();
            label.Location = new Point(x, y);
            label.Size = new Size(labelWidth, h);
            _labels.Add(label);
            Controls.Add(label);
        }

        public Label GetLabel(int index)
        {
            return _labels[index] as Label;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

        }
    }
}
