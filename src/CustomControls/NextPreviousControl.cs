/*
 * Declares the handler signature for value-changed notifications, taking a sender and plain
 * EventArgs.
 */
using System;

namespace MaskFit.CustomControls
{
    public delegate void ValueChangedEvent(object sender, EventArgs e);
}
