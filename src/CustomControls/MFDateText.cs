/*
 * Defines a control that takes the place of a Panel. It copies the panel's size, position,
 * colours, anchor, enabled state, name and tag, then puts itself into the panel's slot in the
 * parent. It hosts a hidden MonthCalendar sized to the panel. It keeps its date as a string in
 * _value, which the Value property writes and parses back.
 */
using System.Drawing;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MaskFit.CustomControls;

namespace MaskFit.CustomControls
{
    public class MFDateText : Control {
        private string[] lines = {""};
        public string _value;

        public MFDateText()
        {
        } 

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        public MFDateText(Panel panel)
        {
            this.Size = panel.Size;
            this.Location = panel.Location;
            this.Text = "success";

            this.ForeColor = panel.ForeColor;
            this.ForeColor = panel.ForeColor;
            this.BackColor = panel.BackColor;
            this.Anchor = panel.Anchor;
            this.Enabled = panel.Enabled;
            // Copying Name and Tag means code that looks up the control by either one reaches this
            // control once the panel is gone.
            this.Name = panel.Name;
            this.Tag = panel.Tag;

            // The calendar is built before the swap, at the panel's full size with its top-left at
            // this control's origin, and it starts hidden.
            this.addCalender(panel.Size);  

            // With no parent, the control is built but not added anywhere, so the caller must add
            // it.
            if (panel.Parent != null)
            {
                Control parent = panel.Parent;
                // The panel is removed before this control is added. The new control joins the end
                // of the parent's collection, so its z-order can differ from the panel's.
                parent.Controls.Remove(panel);
                parent.Controls.Add(this);
            }
        }

        private void addCalender(Size size)
        {
            this.calWidth = 288; 
            this.ButtonForeColor = Color.Black;            
            this.BorderColor = Color.Black;
            
             
            cal = new MonthCalendar();
            cal.Name = "dateCalender";
            cal.Location = new Point(0, 0);
            cal.Size = new Size(size.Width , size.Height);
            cal.ShowToday = false;
            cal.Visible = false;
            cal.Font = new Font("Segoe UI", 12, FontStyle.Regular);
            
            this.Controls.Add(cal);
        }



        public int TextPadding { get; set; }


        public StringFormat StringFormat { get; set; }

        /// <summary>
        /// The getter parses _value with the current culture; a null or unparseable string leaves
        /// date at DateTime.MinValue. The setter also sets Text, so the shown text follows each
        /// assigned date.
        /// </summary>
        public DateTime Value { get { DateTime date; DateTime.TryParse(_value, out date); return date; } set { _value = value.ToString(); Text = _value; } }
        
        public MonthCalendar cal { get; set;  }

        public int calWidth {get; set; }

        public Point calLocation { get; set; }
        
        public Size calSize { get; set; }
        
        public Size textBoxSize { get; set; }

        public Size calenderSize { get; set; }

        public Color ButtonForeColor { get; set; }
        public Color BorderColor { get; set; }

    }
}
