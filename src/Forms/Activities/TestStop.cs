/*
 * Confirmation dialog for stopping that hands its button clicks to the owner form. The owner must
 * implement IStopFormOwner; otherwise the as-casts yield null and the calls throw
 * NullReferenceException. The constructor fills texts from resources and wraps the designer
 * buttons in MFRoundedButton objects bound to the same handlers.
 */
using System;
using System.Windows.Forms;

namespace MaskFit.Forms.Activities
{
    public partial class TestStop : Form
    {
        public string ConfirmText
        {
            get { return confirmLabel.Text; }
            set { confirmLabel.Text = value; }
        }
        public string InfoText
        {
            get { return infoLabel.Text; }
            set 
            {
                // Hiding the label on empty text means the constructor's empty InfoText leaves it
                // hidden.
                infoLabel.Visible = !string.IsNullOrEmpty(value);
                infoLabel.Text = value; 
            }
        }
        public TestStop(Form owner)
        {
            InitializeComponent();

            Owner = owner;
            titleBarLabel.Text = Properties.Resources.CAP_BrandName;
            InfoText = "";
            infoLabel.Visible = false;
            confirmLabel.Text = Properties.Resources.TEXT_ConfirmFitTestStop;
            _stopButton.Text = Properties.Resources.BTN_Stop;
            stopButton = new MaskFit.CustomControls.MFRoundedButton(_stopButton, true);
            stopButton.Click += new EventHandler(stopButton_Click);
            _cancelButton.Text = Properties.Resources.BTN_Cancel;
            cancelButton = new MaskFit.CustomControls.MFRoundedButton(_cancelButton, true);
            cancelButton.Click += new EventHandler(cancelButton_Click);

            // FormUtils.setDisplayStartTime is called here and again in OnClosed.
            FormUtils.setDisplayStartTime();
            FormUtils.SetupWindowCenter(this);
        }
        private void stopButton_Click(object sender, EventArgs e)
        {
            // Returns without acting while FormUtils.IsDisableClick reports true.
            if (FormUtils.IsDisableClick())
                return;

            (Owner as IStopFormOwner).stopFormStopButton_Click(sender, e);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
                return;

            cancelStopping(sender, e);
        }

        private void TestStop_Deactivate(object sender, EventArgs e)
        {

        }
        private void cancelStopping(object sender, EventArgs e)
        {
            // The cancelling text is set before the owner is notified, so it is already showing
            // while the owner handles the cancel.
            confirmLabel.Text = Properties.Resources.TEXT_Cancelling;
            (Owner as IStopFormOwner).stopFormCancelButton_Click(sender, e);
        }

        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }
    }
}
