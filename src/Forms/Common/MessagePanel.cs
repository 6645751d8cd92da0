/*
 * A borderless modal message dialog with a brand title bar, a message line, and either a detail
 * text or a logo picture, plus up to three buttons along the bottom. Each static Show overload
 * creates a panel with no owner and fills in the text. It chooses between the detail label and the
 * picture, which overlap in the layout. It then sets up the button layout, centres the form
 * through FormUtils and returns the result of ShowDialog. The constructor and OnClosed both call
 * FormUtils.setDisplayStartTime, once when a panel is created and once when it closes.
 */
using System;
using System.Windows.Forms;

using MaskFit.Models.Settings;


namespace MaskFit.Forms.Common
{
    /// <summary>
    /// メッセージ表示
    /// </summary>
    public class MessagePanel : MaskFitForm
    {
        /// <summary>
        /// Never assigned in InitializeComponent, so the guard in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label messageLabel;
        private System.Windows.Forms.Label detailLabel;
        private System.Windows.Forms.Button leftButton;
        private System.Windows.Forms.Button rightButton;
        private System.Windows.Forms.Button centerButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Button layout read by setupButtons; it must be set before that call.
        /// </summary>
        private MessagePanelButtons _buttons;
        private MessageBoxDefaultButton _defaultButton;
        private MessageBoxIcon _icon;
        /// <summary>
        /// Record which physical button holds the first, second and third choice; in an OKCancel
        /// layout _button1 is the left button and _button2 the right one.
        /// </summary>
        private Button _button1;
        private Button _button2;
        private Button _button3;

        public string Message
        {
            get { return messageLabel.Text; }
            set { messageLabel.Text = value; }
        }

        public string Detail
        {
            get { return detailLabel.Text; }
            set { detailLabel.Text = value; }
        }

        /// <summary>
        /// owner may be null, and every Show overload passes null.
        /// </summary>
        public MessagePanel(Form owner)
        {
            InitializeComponent();
            titleBarLabel.Text = MaskFit.Properties.Resources.CAP_BrandName;
            this.Owner = owner;
            // Clears the placeholder text that InitializeComponent puts in both labels.
            this.Message = "";
            this.Detail = "";
            leftButton.Text = MaskFit.Properties.Resources.BTN_OK;
            leftButton.BackColor = Globals.ButtonDefaultBackColor;
            leftButton.ForeColor = Globals.ButtonDefaultForeColor;
            centerButton.BackColor = Globals.ButtonDefaultBackColor;
            centerButton.ForeColor = Globals.ButtonDefaultForeColor;
            rightButton.BackColor = Globals.ButtonDefaultBackColor;
            rightButton.ForeColor = Globals.ButtonDefaultForeColor;
            // Defaults match a single OK button, which is what setupButtons builds when no other
            // layout is given.
            this._buttons = MessagePanelButtons.OK;
            this._defaultButton = MessageBoxDefaultButton.Button1;
            this._icon = MessageBoxIcon.None;

            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Disposeメソッドに呼ばれるDispose処理
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fixed 640x320 layout: the message strip sits at y=150 and the three buttons at y=234 on
        /// the left, centre and right. The picture (100,30 sized 440x110) overlaps the detail label
        /// (20,40 sized 600x95), so callers show only one of them.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.detailLabel = new System.Windows.Forms.Label();
            this.leftButton = new System.Windows.Forms.Button();
            this.rightButton = new System.Windows.Forms.Button();
            this.centerButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.LemonChiffon;
            this.messageLabel.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Bold);
            this.messageLabel.Location = new System.Drawing.Point(0, 150);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(640, 60);
            this.messageLabel.Text = "message";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // detailLabel
            // 
            this.detailLabel.BackColor = System.Drawing.Color.White;
            this.detailLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.detailLabel.Location = new System.Drawing.Point(20, 40);
            this.detailLabel.Name = "detailLabel";
            this.detailLabel.Size = new System.Drawing.Size(600, 95);
            this.detailLabel.Text = "detail";
            // 
            // leftButton
            // 
            this.leftButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.leftButton.Location = new System.Drawing.Point(20, 234);
            this.leftButton.Name = "leftButton";
            this.leftButton.Size = new System.Drawing.Size(150, 56);
            this.leftButton.TabIndex = 10;
            this.leftButton.TabStop = false;
            this.leftButton.Text = "Left";
            // 
            // rightButton
            // 
            this.rightButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.rightButton.Location = new System.Drawing.Point(470, 234);
            this.rightButton.Name = "rightButton";
            this.rightButton.Size = new System.Drawing.Size(150, 56);
            this.rightButton.TabIndex = 10;
            this.rightButton.TabStop = false;
            this.rightButton.Text = "Right";
            // 
            // centerButton
            // 
            this.centerButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.centerButton.Location = new System.Drawing.Point(255, 234);
            this.centerButton.Name = "centerButton";
            this.centerButton.Size = new System.Drawing.Size(150, 56);
            this.centerButton.TabIndex = 10;
            this.centerButton.TabStop = false;
            this.centerButton.Text = "Center";
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(640, 25);
            this.titleBarLabel.Text = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(100, 30);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(440, 110);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.Visible = false;
            // 
            // MessagePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(640, 320);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.centerButton);
            this.Controls.Add(this.detailLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.rightButton);
            this.Controls.Add(this.leftButton);
            this.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessagePanel";
            this.Text = "maskFit";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// ボタンの初期化
        /// </summary>
        private void setupButtons()
        {
            // Each case sets a button's text, its DialogResult and its visibility. Clicking a
            // button whose DialogResult is set closes the modal form with that result. A value
            // with no case leaves the buttons as the constructor left them.
            switch (this._buttons)
            {
                case MessagePanelButtons.AbortRetryIgnore:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_Abort;
                    this.leftButton.DialogResult = DialogResult.Abort;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Text = MaskFit.Properties.Resources.BTN_Retry;
                    this.centerButton.DialogResult = DialogResult.Retry;
                    this.centerButton.Visible = true;
                    this._button2 = this.centerButton;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_Ignore;
                    this.rightButton.DialogResult = DialogResult.Ignore;
                    this.rightButton.Visible = true;
                    this._button3 = this.rightButton;
                    break;
                case MessagePanelButtons.OK:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_OK;
                    this.leftButton.DialogResult = DialogResult.OK;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    // Two-button layouts hide the centre button and use the left and right ones.
                    this.centerButton.Visible = false;
                    this.rightButton.Visible = false;
                    break;
                case MessagePanelButtons.OKCancel:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_OK;
                    this.leftButton.DialogResult = DialogResult.OK;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Visible = false;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_Cancel;
                    this.rightButton.DialogResult = DialogResult.Cancel;
                    this.rightButton.Visible = true;
                    this._button2 = this.rightButton;
                    break;
                case MessagePanelButtons.RetryCancel:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_Retry;
                    this.leftButton.DialogResult = DialogResult.Retry;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Visible = false;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_Cancel;
                    this.rightButton.DialogResult = DialogResult.Cancel;
                    this.rightButton.Visible = true;
                    this._button2 = this.rightButton;
                    break;
                case MessagePanelButtons.YesNo:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_Yes;
                    this.leftButton.DialogResult = DialogResult.Yes;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Visible = false;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_No;
                    this.rightButton.DialogResult = DialogResult.No;
                    this.rightButton.Visible = true;
                    this._button2 = this.rightButton;
                    break;
                case MessagePanelButtons.YesNoCancel:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_Yes;
                    this.leftButton.DialogResult = DialogResult.Yes;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Text = MaskFit.Properties.Resources.BTN_No;
                    this.centerButton.DialogResult = DialogResult.No;
                    this.centerButton.Visible = true;
                    this._button2 = this.centerButton;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_Cancel;
                    this.rightButton.DialogResult = DialogResult.Cancel;
                    this.rightButton.Visible = true;
                    this._button3 = this.rightButton;
                    break;
                case MessagePanelButtons.YesCancel:
                    this.leftButton.Text = MaskFit.Properties.Resources.BTN_Yes;
                    this.leftButton.DialogResult = DialogResult.Yes;
                    this.leftButton.Visible = true;
                    this._button1 = this.leftButton;
                    this.centerButton.Visible = false;
                    this.rightButton.Text = MaskFit.Properties.Resources.BTN_Cancel;
                    this.rightButton.DialogResult = DialogResult.Cancel;
                    this.rightButton.Visible = true;
                    this._button2 = this.rightButton;
                    break;
            }
        }

        /// <summary>
        /// FormのWindowCenterの値を設定
        /// </summary>
        private void setupWindowCenter()
        {
            FormUtils.SetupWindowCenter(this);
        }

        /// <summary>
        /// The ModelSel setting decides which logo resource is shown in place of the detail text.
        /// </summary>
        public static DialogResult Show(string message)
        {
            ValidationCheckSettings vs = Settings.Instance.ValidationCheckSettings;

            MessagePanel panel = new MessagePanel(null);
            panel.Message = message;
            // The detail label is hidden because the picture occupies the same area.
            panel.detailLabel.Visible = false;
            panel.pictureBox1.Visible = true;
            if (vs.ModelSel)
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo_N95;
            }
            else
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo;
                
            }
            panel.setupButtons();
            panel.setupWindowCenter();
            // Blocks until a button carrying a DialogResult closes the form.
            return panel.ShowDialog();
        }
        public static DialogResult Show(string message, string caption)
        {
            ValidationCheckSettings vs = Settings.Instance.ValidationCheckSettings;

            MessagePanel panel = new MessagePanel(null);
            panel.Message = message;
            // The caption goes into the form's Text; the visible title bar label keeps the brand
            // name set in the constructor.
            panel.Text = caption;
            panel.detailLabel.Visible = false;
            panel.pictureBox1.Visible = true;

            if (vs.ModelSel)
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo_N95;
            }
            else
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo;
            }
            panel.setupButtons();
            panel.setupWindowCenter();
            return panel.ShowDialog();
        }
        /// <summary>
        /// This variant shows the detail label instead of a logo, so it does not read the settings.
        /// </summary>
        public static DialogResult Show(string message, string caption, string detail)
        {
            MessagePanel panel = new MessagePanel(null);
            panel.Message = message;
            panel.Text = caption;
            panel.Detail = detail;
            panel.pictureBox1.Visible = false;
            panel.setupButtons();
            panel.setupWindowCenter();
            return panel.ShowDialog();
        }
        public static DialogResult Show(string message, string caption,
            MessagePanelButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            ValidationCheckSettings vs = Settings.Instance.ValidationCheckSettings;
            MessagePanel panel = new MessagePanel(null);
            panel.Message = message;
            panel.Text = caption;
            panel.detailLabel.Visible = false;
            panel.pictureBox1.Visible = true;

            if (vs.ModelSel)
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo_N95;
            }
            else
            {
                panel.pictureBox1.Image = MaskFit.Properties.Resources.Logo;
            }

            // The layout and default choices are stored on the panel before setupButtons runs,
            // since that method reads _buttons.
            panel._buttons = buttons;
            panel._icon = icon;
            panel._defaultButton = defaultButton;
            panel.setupButtons();
            panel.setupWindowCenter();
            return panel.ShowDialog();
        }

        /// <summary>
        /// Combines the detail text of the three-string overload with a caller-chosen button
        /// layout.
        /// </summary>
        public static DialogResult Show(string message, string caption, string detail,
            MessagePanelButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            MessagePanel panel = new MessagePanel(null);
            panel.Message = message;
            panel.Text = caption;
            panel.Detail = detail;
            panel.pictureBox1.Visible = false;

            panel._buttons = buttons;
            panel._icon = icon;
            panel._defaultButton = defaultButton;
            panel.setupButtons();
            panel.setupWindowCenter();
            return panel.ShowDialog();
        }

        /// <summary>
        /// OnClosedイベントのハンドラ
        /// </summary>
        /// <param name="e">イベントデータ</param>
        protected override void OnClosed(EventArgs e)
        {
            // Resets the display start time once more when the dialog closes, as the constructor
            // did when it was created.
            FormUtils.setDisplayStartTime();
        }
    }
}
