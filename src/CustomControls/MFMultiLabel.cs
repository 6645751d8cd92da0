/*
 * Draws a group-box style frame with a caption and stacks child labels inside it. The constructor
 * takes over a designer-placed Label: it copies that label's layout and appearance, puts itself in
 * the label's place in the parent, and sets default border and caption metrics. OnPaint draws the
 * frame below the caption, then blanks a strip behind the caption text so the frame line does not
 * cross it. AddLabel places each new child label further down using a running offset.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    public class MFMultiLabel : Control
    {
        public MFMultiLabel(Label label)
        {
            this.Size = label.Size;
            this.Location = label.Location;

            this.ForeColor = label.ForeColor;
            this.BackColor = label.BackColor;
            this.Anchor = label.Anchor;
            this.Enabled = label.Enabled;
            this.Font = label.Font;
            this.Name = label.Name;
            this.TabIndex = label.TabIndex;
            this.TabStop = label.TabStop;
            this.Tag = label.Tag;
            this.Text = label.Text;

            // The swap happens only when the source label already has a parent; otherwise the
            // caller must add this control to a container itself.
            if (label.Parent != null)
            {
                Control parent = label.Parent;
                parent.Controls.Remove(label);
                parent.Controls.Add(this);
            }

            this.Inset = 8;
            this.BorderTop = 12;
            this.BorderWidth = 1;
            // BorderColor takes the ForeColor copied from the label above, so this line must stay
            // after that copy.
            this.BorderColor = this.ForeColor;
            this.TextLeft = 32;
            this.TextPadding = 4;
        }

        public int BorderTop { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public int TextLeft { get; set; }
        public int TextPadding { get; set; }
        public int Inset { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.BorderWidth > 0)
            {
                Pen borderPen = new Pen(this.ForeColor, this.BorderWidth);
                // The frame starts BorderTop pixels down so the caption sits across its top edge,
                // and subtracting BorderWidth keeps the right and bottom strokes inside the
                // control: Width 200, Height 100, BorderTop 12 and BorderWidth 1 give a rectangle
                // at (0,12) sized 199×87.
                e.Graphics.DrawRectangle(borderPen, 0, this.BorderTop, this.Width - this.BorderWidth, this.Height - this.BorderTop - this.BorderWidth);
            }
            if (!String.IsNullOrEmpty(this.Text))
            {
                SizeF s = e.Graphics.MeasureString(this.Text, this.Font);
                // Filling this padded rectangle with BackColor erases the frame line behind the
                // caption; the text is then drawn inset by TextPadding within it.
                Rectangle r = new Rectangle(this.TextLeft, 0, (int)Math.Ceiling(s.Width) + this.TextPadding * 2, (int)Math.Ceiling(s.Height) + this.TextPadding * 2);
                SolidBrush blankBrush = new SolidBrush(this.BackColor);
                e.Graphics.FillRectangle(blankBrush, r);
                Rectangle tr = new Rectangle(this.TextLeft + this.TextPadding, this.TextPadding, (int)Math.Ceiling(s.Width), (int)Math.Ceiling(s.Height));
                SolidBrush textBrush = new SolidBrush(this.ForeColor);
                e.Graphics.DrawString(this.Text, this.Font, textBrush, tr);
            }
            base.OnPaint(e);
        }

        private int _nextLabelOffset;
        public Label AddLabel(string text, Font font, Color color)
        {
            Label l = new Label();
            l.Text = text;
            l.Font = font;
            l.ForeColor = color;
            l.BackColor = this.BackColor;
            l.Size = new Size(this.Width - this.Inset * 2, (int)(font.Size * 1.8f));
            // Each label is (int)(font.Size*1.8) tall, and the offset grows by twice that, which
            // leaves a one-label gap between labels: with Inset 8 and a 10-point font, the first
            // label lands at y 26 and the second at y 62.
            l.Location = new Point(this.Inset, this.Inset + this._nextLabelOffset + (int)(font.Size * 1.8f));

            this.Controls.Add(l);
            _nextLabelOffset += (int)(font.Size * 1.8f) * 2;

            this.Invalidate();
            return l;
        }
	}
}
