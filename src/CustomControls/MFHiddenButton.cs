/*
 * An invisible control that can stand in for a designer Button: it paints nothing, and its second
 * constructor copies the button's layout, look, name, tab settings and text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MaskFit.CustomControls
{
	public class MFHiddenButton : Control
	{
		public MFHiddenButton()
		{
			base.Size = new Size(21, 21);
			base.Text = "";
		}

		public MFHiddenButton(Button button)
		{
			base.Size = button.Size;
			base.Location = button.Location;
			base.ForeColor = button.ForeColor;
			base.BackColor = button.BackColor;
			base.Anchor = button.Anchor;
			base.Enabled = button.Enabled;
			base.Font = button.Font;
			base.Name = button.Name;
			base.TabIndex = button.TabIndex;
			base.TabStop = button.TabStop;
			base.Tag = button.Tag;
			base.Text = button.Text;
			// Without a parent the copy is made, but the button stays in place and this control is
			// added nowhere.
			if (button.Parent != null)
			{
				Control parent = button.Parent;
				parent.Controls.Remove(button);
				parent.Controls.Add(this);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
		}
	}
}
