/*
 * An invisible control that stands in for a Button. The second constructor copies the button's
 * layout, appearance and identity properties and swaps itself into the button's parent, so the
 * area still takes input but draws nothing.
 */
using System.Windows.Forms;
using System.Drawing;

namespace MaskFit.CustomControls
{
    /// <summary> Hidden button.
    /// </summary>
    public class MFHiddenButton : System.Windows.Forms.Control
    {
        public MFHiddenButton() : 
            base()
        {
            // With no button to copy, it is a blank 21 by 21 control.
            this.Size = new System.Drawing.Size(21,21);
            this.Text = "";
        }

        public MFHiddenButton(System.Windows.Forms.Button button) : 
            base()
        {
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
            if (button.Parent != null)
            {
                Control parent = button.Parent;
                // The button is only removed from its parent, not disposed, and the replacement is
                // added at the copied location.
                parent.Controls.Remove(button);
                parent.Controls.Add(this);
            }
        }


        #region OnPaint

        /// <summary>
        /// The empty override skips the base call, so no background or text is drawn and Paint
        /// handlers are not raised.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
        }

        #endregion

    }
}
