/*
 * Draws a clickable control with an optional image above one or more centered text lines. Mouse
 * down and mouse up set or clear a pushed flag and invalidate, so OnPaint redraws the control.
 * While pushed, it fills the background with HighlightColor and draws a color-keyed image. The
 * second constructor copies a Button's layout and appearance and swaps itself into the button's
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace MaskFit.CustomControls {
	public class MFButton : Control {
		public Image Image { get; set; }
		public Color KeyColor { get; set; }

		public Color HighlightColor { get; set; }

		public int TextPadding { get; set; }

		public StringFormat StringFormat { get; set; }

		public override string Text {
			get { return String.Join("\n", lines); }
			// Split always returns at least one element, so TextLine never divides by zero. The
			// getter rebuilds the same text by joining these lines.
			set { base.Text = value; lines = value.Split('\n'); }
		}

		public MFButton() {
			_pushed = false;
			this.Size = new Size(21, 21);
			this.KeyColor = Color.Black;
			this.Text = "";
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Near;
			this.StringFormat = sf;
		}

		public MFButton(Button button) {
			_pushed = false;
			Size = button.Size;
			Location = button.Location;
			ForeColor = button.ForeColor;
			BackColor = button.BackColor;
			Anchor = button.Anchor;
			Enabled = button.Enabled;
			Font = button.Font;
			Name = button.Name;
			TabIndex = button.TabIndex;
			TabStop = button.TabStop;
			Tag = button.Tag;
			this.Text = button.Text;
			this.TextPadding = 4;
			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Near;
			this.StringFormat = sf;
			// The swap happens only when the button already has a parent; otherwise the caller has
			// to add this control somewhere itself.
			if(button.Parent != null) {
				Control parent = button.Parent;
				parent.Controls.Remove(button);
				parent.Controls.Add(this);
			}
		}

		private bool _pushed = false;
		private string[] lines = new string[] { "" };

		protected override void OnPaint(PaintEventArgs e) {
			if(_pushed) {
				e.Graphics.Clear(HighlightColor);
				if(Image != null) {
					ImageAttributes ia = new ImageAttributes();
					// Pixels matching KeyColor turn transparent, so the highlight shows through
					// them; the unpushed branch draws the image without this key.
					ia.SetColorKey(KeyColor, KeyColor);
					Rectangle destRect = Destination;
					e.Graphics.DrawImage(Image, destRect, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
				}
			} else {
				if(Image != null) {
					Rectangle destRect = Destination;
					Rectangle sourceRect = Rectangle.FromLTRB(0, 0, Image.Width, Image.Height);
					e.Graphics.DrawImage(Image, destRect, sourceRect, GraphicsUnit.Pixel);
				}
			}

			for(int i = 0; i < lines.Length; i++) {
				Rectangle destLine = TextLine(i);
				e.Graphics.DrawString(lines[i], Font, new SolidBrush(ForeColor), destLine, StringFormat);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e) {
			base.OnPaintBackground(e);
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			_pushed = true;
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			_pushed = false;
			this.Invalidate();
		}

		protected virtual Rectangle Destination {
			get {
				Rectangle r = ClientRectangle;
				// Example: client width 60 and a 20x16 image give x = 20, so the image is centered
				// at its natural size. An image as wide as the client area or wider is stretched
				// over the whole client area instead.
				if(r.Width > Image.Width) {
					int widthToUse = (r.Width - Image.Width) / 2;
					return new Rectangle(widthToUse, 0, Image.Width, Image.Height);
				}
				return r;
			}
		}
		protected virtual Rectangle TextLine(int i) {
			Rectangle r = ClientRectangle;
			int top = (Image != null ? Image.Height : 0) + TextPadding;
			int height = r.Height - top;
			int lineHeight = height / lines.Length;
			return new Rectangle(0, top + lineHeight * i, r.Width, lineHeight);
		}
	}
}
