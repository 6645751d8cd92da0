/*
 * Replaces an existing CheckBox with a control that draws its text as several lines beside a small
 * inner CheckBox. The constructor copies the original's layout, font and colours, swaps itself
 * into the original's parent, and places the inner box in a 22-pixel strip at the left. Text is
 * split into lines, and OnPaint draws them in equal-height bands laid out by TextLine. A click
 * anywhere else on the control toggles the inner box and raises CheckStateChanged.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
    /// <summary>
    /// MFMultilineCheckBox can be used as a general purpose multiline display
    /// area. The checkbox can be used like checkboxes, or can be ignored.
    /// </summary>
    public class MFMultilineCheckBox : Control
    {
        public event System.EventHandler CheckStateChanged;

        /// <summary>
        /// The state of the user-interactive component of the checkbox.
        /// </summary>
        public bool Checked
        {
            get { return _checkBox.Checked; }
            set { _checkBox.Checked = value; }
        }

        public override string Text
        {
            get { return string.Join("\n", _lines); }
            set
            {
                base.Text = value;
                // Splits on line feeds and trims a trailing carriage return from each line, so
                // "A\r\nB" becomes two lines. The getter rejoins with "\n" only, and a null value
                // throws at Split.
                _lines = value.Split('\n').Select(line => line.TrimEnd(new[] { '\r' })).ToArray();
            }
        }
        private string[] _lines = new[] { "" };

        private CheckBox _checkBox;
        private int _checkBoxWidth = 22;

        public System.Drawing.StringFormat StringFormat { get; set; }
        public MFMultilineCheckBox(CheckBox origCheckBox)
        {
            StringFormat = new System.Drawing.StringFormat();
            StringFormat.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat.LineAlignment = System.Drawing.StringAlignment.Center;

            // Copy attributes from checkbox
            Anchor = origCheckBox.Anchor;
            Dock = origCheckBox.Dock;
            Location = origCheckBox.Location;
            Size = origCheckBox.Size;
            Font = origCheckBox.Font;
            ForeColor = origCheckBox.ForeColor;
            BackColor = origCheckBox.BackColor;

            _checkBox = new CheckBox();
            var size = new Size(_checkBoxWidth, origCheckBox.Height);
            var point = new Point(0, 0);
            _checkBox.Size = size;
            _checkBox.Location = point;

            Controls.Add(_checkBox);

            // Without a parent, the control is built but not placed; the caller must add it to a
            // container.
            if (origCheckBox.Parent != null)
            {
                var parent = origCheckBox.Parent;

                parent.Controls.Remove(origCheckBox);
                parent.Controls.Add(this);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw the multi-line text
            for (int i = 0; i < _lines.Length; i++)
            {
                var rect = TextLine(i);
                e.Graphics.DrawString(_lines[i], Font, new SolidBrush(ForeColor), rect, StringFormat);
            }
        }
        protected virtual Rectangle TextLine(int i)
        {
            var rect = ClientRectangle;
            int top = 0, bottom = 0;
            int height = rect.Height - top - bottom;
            int lineHeight = height / _lines.Length;
            return new Rectangle(_checkBoxWidth, top + lineHeight * i, rect.Width - _checkBoxWidth, lineHeight);
        }

        /// <summary>
        /// Clicks that land on the inner CheckBox go to that child instead. CheckStateChanged is
        /// raised only from this override, not from the Checked setter.
        /// </summary>
        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);

            // Toggle checkbox state
            _checkBox.Checked = !_checkBox.Checked;
            if (CheckStateChanged != null)
            {
                System.EventArgs evt = new System.EventArgs();
                CheckStateChanged(this, evt);
            }
        }
    }
}
