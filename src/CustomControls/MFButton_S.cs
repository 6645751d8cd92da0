/*
 * Draws a button entirely by hand: an optional image centred at the top, with the text split on
 * newlines into lines stacked in the space below it. Pressing the mouse sets a pushed flag and
 * repaints, and releasing it clears the flag and repaints again. While pushed, the control clears
 * to HighlightColor and draws the image with KeyColor pixels made transparent; otherwise the image
 * is drawn as it is. The constructor that takes a Button copies that button's layout and
 * appearance and puts this control in its place in the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace MaskFit.CustomControls
{
    public class MFButton_S : Control
    {
        public Image Image { get; set; }
        public Color KeyColor { get; set; }

        public Color HighlightColor { get; set;}

        public int TextPadding { get; set; }


        /// <summary>
        /// Holds Text split into lines and starts as one empty line, so TextLine always divides by
        /// at least one.
        /// </summary>
        private string[] lines = new string[] { "" };
        public override string Text
        {
            get
            {
                return String.Join("\n", lines);
            }
            set
            {
                base.Text = value;
                // Splitting here keeps lines in step with Text; for example, "OK\nGo" gives two
                // lines, and each is drawn in its own rectangle.
                lines = value.Split('\n');
            }
        }

        public StringFormat StringFormat { get; set; }

        /// <summary>
        /// True from mouse down until mouse up, and selects the highlighted way of painting.
        /// </summary>
        bool _pushed;

        /// <summary>
        /// Leaves Image null and TextPadding at zero, so the text starts at the top edge.
        /// </summary>
        public MFButton_S()
        {
            _pushed = false;
            this.Size = new Size(21, 21);
            this.KeyColor = Color.Black;
            this.Text = "";
            var sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Near;
            StringFormat = sf;
        }

        public MFButton_S(Button button)
        {
            _pushed = false;
             this.Size = button.Size;
             this.Location = button.Location;
             this.ForeColor = button.ForeColor;
             this.BackColor = button.BackColor;
             this.Anchor = button.Anchor;
             this.Enabled = button.Enabled;
             this.Font = button.Font;
             this.Name = button.Name;
             this.TabIndex = button.TabIndex;
             this.TabStop = button.TabStop;
             this.Tag = button.Tag;
             this.Text = button.Text;
             TextPadding = 1;
             var sf = new StringFormat();
             sf.Alignment = StringAlignment.Center;
             sf.LineAlignment = StringAlignment.Near;
             StringFormat = sf;
            // Swaps this control into the button's parent, but only when the button already has
            // one.
            if(button.Parent != null)
            {
                Control c = button.Parent;
                c.Controls.Remove(button);
                c.Controls.Add(this);
            }
        }

        public void dispose()
        {
            this.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
          
            if (_pushed)
            {
                e.Graphics.Clear(HighlightColor);
                if (Image != null)
                {
                    ImageAttributes attrs = new ImageAttributes();
                    // Pixels exactly equal to KeyColor are skipped, so HighlightColor shows
                    // through them.
                    attrs.SetColorKey(KeyColor, KeyColor);

                    Rectangle destination = this.Destination;

                    e.Graphics.DrawImage(Image, destination, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attrs);
                }
            }
            else
            {
                if (Image != null)
                {
                    Rectangle destination = this.Destination;
                    Rectangle source = Rectangle.FromLTRB(0, 0, Image.Width, Image.Height);
                    e.Graphics.DrawImage(Image, destination, source, GraphicsUnit.Pixel);
                }
            }

            // Each line is drawn after the image in both states, so the text paints over the
            // image.
            for (var i = 0; i < lines.Length; i++)
            {
                var rtl = TextLine(i);
                e.Graphics.DrawString(lines[i], Font, new SolidBrush(this.ForeColor), rtl, StringFormat);
            }

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            _pushed = true;
            // Invalidate queues a repaint so OnPaint sees the new pushed state.
            this.Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            _pushed = false;
            this.Invalidate();
        }

        protected virtual Rectangle Destination
        {
            get
            {
                Rectangle cr = this.ClientRectangle;

                // This needs a non-null Image, which OnPaint checks before reading it. For
                // example, a client width of 50 with an image 30 wide gives x = 10, and the image
                // is drawn at its own size; otherwise the image is stretched over the whole client
                // area.
                if (cr.Width > Image.Width)
                {
                    int x = (cr.Width - Image.Width) / 2;
                    return new Rectangle(x, 0, Image.Width, Image.Height);
                }

                return cr;
            }


        }


        // Calculate the rectangle for the i'th (zero-based) line
        // of text in the button.  Leave room for the image.
        protected virtual Rectangle TextLine(int i)
        {
            Rectangle cr = this.ClientRectangle;

            // Calculate the height of the text block we're going to place ...
            int ycoord = (Image != null ? Image.Height : 0) + this.TextPadding;
            // For example, a height of 60, an image 32 high and padding 1 give ycoord 33 and
            // heightLeft 27; two lines then get a lineheight of 13 by integer division, placed at
            // y 33 and y 46.
            int heightLeft = cr.Height - ycoord;

            // ... and find the rectangle for the i'th line in that text block.
            int lineheight = heightLeft / lines.Length;
            return new Rectangle(0, ycoord + (lineheight * i), cr.Width, lineheight);
        }

    }
}
