/*
 * Declares the two click handlers that the owner of a stop form must implement, one for its Stop
 * button and one for its Cancel button.
 */
using System;
using System.Windows.Forms;
using MaskFit.Forms.Activities;
using MaskFit.Forms.Common;

namespace MaskFit.Forms.Activities
{
    public interface IStopFormOwner
    {
        void stopFormStopButton_Click(object sender, EventArgs e);

        void stopFormCancelButton_Click(object sender, EventArgs e);
    }
}
