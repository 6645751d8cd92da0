// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft-keyboard component.
// The forms create it in InitializeComponent and only ever set Enabled (always to false). This
// machine has no soft keyboard, so the component just keeps its Enabled state.
using System;
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        private bool _enabled;

        public InputPanel()
        {
        }

        public InputPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                if (EnabledChanged != null)
                    EnabledChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler EnabledChanged;
    }
}
