// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft-keyboard component.
// The forms create it in InitializeComponent and only ever set Enabled (always to false). This
// machine has no soft keyboard, so there is nothing to show or hide.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public bool Enabled
        {
            set { }
        }
    }
}
