/*
 * Replaces a standard CheckBox with a control that draws its text over several lines. The
 * constructor copies layout and colours from the given CheckBox, puts a fixed-width inner CheckBox
 * at the left edge, and swaps itself into the original's parent. Setting Text splits it into
 * lines, which OnPaint draws in equal horizontal bands beside the box. A click on this control
 * toggles the inner box and raises CheckStateChanged.
 */
namespace MaskFit.CustomControls
{
  using System;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;

  public class MFMultilineCheckBox : Control
  { 
    /// <summary>
    /// Never empty: it starts with one empty line, and Split returns at least one element, so
    /// TextLine never divides by zero.
    /// </summary>
    private string[] lines = new string[] { "" };
    private int checkBoxWidth = 22;
    private EventHandler _checkStateChanged;

    /// <summary>
    /// The original's Text is not copied, so only one empty line is drawn until Text is set.
    /// </summary>
    public MFMultilineCheckBox(CheckBox origCheckBox)
    {
      StringFormat = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
      Anchor = origCheckBox.Anchor;
      Dock = origCheckBox.Dock;
      Location = origCheckBox.Location;
      Size = origCheckBox.Size;
      Font = origCheckBox.Font;
      ForeColor = origCheckBox.ForeColor;
      BackColor = origCheckBox.BackColor;

      checkBox = new CheckBox();
      checkBox.Size = new Size(checkBoxWidth, origCheckBox.Height);
      checkBox.Location = new Point(0, 0);
      this.Controls.Add(checkBox);

      if (origCheckBox.Parent != null)
      {
        var parent = origCheckBox.Parent;
        parent.Controls.Remove(origCheckBox);
        parent.Controls.Add(this);
      }
    }

    public event EventHandler CheckStateChanged
    {
      add { _checkStateChanged += value; }
      remove { _checkStateChanged -= value; }
    }

    public bool Checked
    {
      get
      {
        return checkBox.Checked;
      }
      set
      {
        checkBox.Checked = value;
      }
    }

    public override string Text
    {
      get { return string.Join("\n", lines); }
      set
      {
        base.Text = value;
        // Splits on LF and trims a trailing CR, so "a\r\nb" yields two lines and the getter then
        // returns "a\nb".
        this.lines = value.Split(new char[] { '\n' }).Select(line => line.TrimEnd('\r')).ToArray();
      }
    }

    public StringFormat StringFormat
    {
      get;
      set;
    }

    private CheckBox checkBox;

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);

      for (int i = 0; i < this.lines.Length; i++)
      {
        var rect = this.TextLine(i);
        e.Graphics.DrawString(this.lines[i], this.Font, new SolidBrush(this.ForeColor), rect, this.StringFormat);
      }
    }

    protected virtual Rectangle TextLine(int i)
    {
      var clientRect = this.ClientRectangle;
      var yOffset = 0;
      var totalH = clientRect.Height - yOffset;
      var h = totalH / this.lines.Length;
      return new Rectangle(checkBoxWidth, yOffset + (h * i), clientRect.Width - checkBoxWidth, h);
    }

    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        this.checkBox.Checked = !this.checkBox.Checked;
        if (_checkStateChanged != null)
        {
          var eventArgs = new EventArgs();
          _checkStateChanged(this, eventArgs);
        }
    }
  }
}
