/*
 * Adds a Print Screen shortcut to forms that derive from it: the form listens for key releases
 * while open and passes itself to the screenshot helper.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MaskFit.Common;

namespace MaskFit.Forms
{
    public class MaskFitForm : System.Windows.Forms.Form
    {
        protected override void OnLoad(System.EventArgs e)
        {
            // KeyPreview lets the form see key events before the focused child control, so Print
            // Screen is caught wherever focus is.
            this.KeyPreview = true;
            this.KeyUp += new KeyEventHandler(MaskFitForm_KeyUp);
            base.OnLoad(e);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            this.KeyUp -= new KeyEventHandler(MaskFitForm_KeyUp);
            base.OnClosing(e);
        }

        private void MaskFitForm_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.PrintScreen)
            {
                Screenshot.Instance.TakeScreenshot(this);
            }
        }
    }
}
