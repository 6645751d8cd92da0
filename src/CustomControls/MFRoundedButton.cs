/*
 * A button drawn from a stretched bitmap background, with its text split on '\n' into lines. Mouse
 * down sets a pushed flag, and the repaint fills with HighlightColor and insets the image by two
 * pixels; mouse up clears the flag. Two constructors replace an existing Button in its parent and
 * pick the image and text color either from a primary/secondary flag or from an explicit color.
 * Subclasses can override Destination and TextLine to change image and text layout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Common;

namespace MaskFit.CustomControls {
  public class MFRoundedButton : Control {
    public Image Image;
    public Int32 TextPadding { get; set; }
    /// <summary>
    /// The initializer is always true when the parameterless constructor runs, so that constructor
    /// always picks the primary colors and image. The second constructor's parameter shadows this
    /// field and does not update it.
    /// </summary>
    public Boolean isPrimary = true;
    public StringFormat StringFormat { get; set; }
    private Boolean _pushed;
    public Color KeyColor = Color.Lime;
    public Color HighlightColor = Globals.MenuHighlightColor;

    /// <summary>
    /// Text is kept as split lines and rejoined on read. Assigning null throws because Split is
    /// called on it.
    /// </summary>
    public override String Text {
      get {
        return String.Join("\n", this.lines);
      }
      set {
        base.Text = value;
        lines = value.Split('\n');
      }
    }

    /// <summary>
    /// Split always yields at least one element, and this initial single empty line keeps the count
    /// above zero, so TextLine never divides by zero.
    /// </summary>
    private string[] lines = new string[] { "" };

    public MFRoundedButton() {
      this._pushed = false;
      this.Size = new Size(21, 21);
      this.KeyColor = Color.Black;
      this.Text = "";
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;
      this.StringFormat = sf;
      this.ForeColor = (isPrimary == true) ? Globals.ButtonDefaultForeColor : Globals.ButtonSecondaryForeColor;
      this.Image = (isPrimary == true) ? Properties.Resources.button_bg_primary : Properties.Resources.button_bg_secondary;
    }
    /// <summary>
    /// Unlike the parameterless constructor, this one sets TextPadding to 4 and copies Name, Tag
    /// and tab settings from the replaced button.
    /// </summary>
    public MFRoundedButton(Button button,Boolean isPrimary) {
      this._pushed = false;
      this.Size = button.Size;
      this.Location = button.Location;
      this.BackColor = button.BackColor;
      this.Anchor = button.Anchor;
      this.Enabled = button.Enabled;
      this.Font = button.Font;
      this.Name = button.Name;
      this.TabIndex = button.TabIndex;
      this.TabStop = button.TabStop;
      this.Tag = button.Tag;
      this.Text = button.Text;
      this.TextPadding = 4;
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;
      this.StringFormat = sf;

      // Swapping in the parent puts this control into the same Controls collection the original
      // button was in.
      if (button.Parent != null)
      {
        Control parent = button.Parent;
        parent.Controls.Remove(button);
        parent.Controls.Add(this);
      }
      this.ForeColor = (isPrimary == true) ? Globals.ButtonDefaultForeColor : Globals.ButtonSecondaryForeColor;
      this.Image = (isPrimary == true) ? Properties.Resources.button_bg_primary : Properties.Resources.button_bg_secondary;
    }

    public MFRoundedButton(Button button, Color foreColorOverride) {
      this._pushed = false;
      this.Size = button.Size;
      this.Location = button.Location;
      this.BackColor = button.BackColor;
      this.Anchor = button.Anchor;
      this.Enabled = button.Enabled;
      this.Font = button.Font;
      this.Name = button.Name;
      this.TabIndex = button.TabIndex;
      this.TabStop = button.TabStop;
      this.Tag = button.Tag;
      this.Text = button.Text;
      this.TextPadding = 4;
      StringFormat sf = new StringFormat();
      sf.Alignment = StringAlignment.Center;
      sf.LineAlignment = StringAlignment.Center;
      this.StringFormat = sf;

      if (button.Parent != null)
      {
        Control parent = button.Parent;
        parent.Controls.Remove(button);
        parent.Controls.Add(this);
      }
      this.ForeColor = foreColorOverride;
      this.Image = Properties.Resources.button_bg_primary;
    }

    protected override void OnPaint(PaintEventArgs e) {
      Rectangle dstRect = Destination(0);
      // When pushed, the whole surface is cleared with HighlightColor and the image is drawn
      // inset, giving a pressed look.
      if (this._pushed == true) {
        e.Graphics.Clear(HighlightColor);
        dstRect = this.Destination(2);
      }
      
      // The entire bitmap is the source, scaled to fill the destination rectangle.
      Rectangle srcRect = Rectangle.FromLTRB(0, 0, this.Image.Width, this.Image.Height);
      e.Graphics.DrawImage(this.Image, dstRect, srcRect, GraphicsUnit.Pixel);

      Color foreColor = this.Enabled == true ? this.ForeColor : Color.Gray;
      // Every line is drawn into the rectangle TextLine returns; the base version gives each line
      // an equal horizontal band of the client area.
      for (int i = 0; i < this.lines.Length; i++) {

        Rectangle lineRect = this.TextLine (i);
        e.Graphics.DrawString(this.lines[i], this.Font, new SolidBrush (foreColor), lineRect, this.StringFormat);
      }
    }

    protected override void OnPaintBackground(PaintEventArgs e) {
      base.OnPaintBackground(e);
    }

    protected override void OnMouseDown(MouseEventArgs e) {
      base.OnMouseDown(e);
      this._pushed = true;
      this.Invalidate();
    }
    protected override void OnMouseUp(MouseEventArgs e) {
      base.OnMouseUp(e);
      this._pushed = false;
      this.Invalidate();
    }
    /// <summary>
    /// Only the left and top move by the padding; width and height shrink by the same amount, so
    /// the right and bottom edges stay at the control edge. For 100x40 with padding 2 this gives
    /// (2,2,98,38).
    /// </summary>
    protected virtual Rectangle Destination(Int32 pxPadding) {
      return new Rectangle(pxPadding, pxPadding, this.Size.Width - pxPadding, this.Size.Height - pxPadding);
    }
    protected virtual Rectangle TextLine (Int32 i) {
      Rectangle rect = this.ClientRectangle;

      Int32 count = this.lines.Length;
      // Integer division spreads the remainder. With Height 50 and 3 lines the tops are 0, 16 and
      // 33, giving heights 16, 17 and 17, and the last band ends exactly at 50.
      Int32 top = rect.Height * i / count;
      Int32 bottom = rect.Height * (i + 1) / count;
      return new Rectangle (0, top, rect.Width, bottom - top);
    }
  }
}
