/*
 * Shows a borderless status window whose title strip, labels, progress bar and picture the caller
 * fills in through pass-through properties. Each property reads or writes one control directly.
 * The constructor builds the layout, puts the brand name in the title strip, sets the medium line
 * to its empty form and centres the window. After that, nothing on screen changes unless the
 * caller sets a property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MaskFit.Properties;

namespace MaskFit.Forms
{
    /// <summary>
    /// Status window shown, without blocking the main window, while the PC tool controls the
    /// device: the link medium, the status line the PC sends (an exercise name or a connection
    /// text), the exercise number, a progress bar with the time remaining, and the exercise
    /// animation. The main window sets every value and closes the form when the session ends.
    /// </summary>
    public class PCToolStatus : MaskFitForm
    {
        /// <summary>
        /// Initial picture box width. Starting at x = 20, the box ends at 310, about half of the
        /// 640-pixel window. The full width of 600 matches the width of the other controls.
        /// </summary>
        private const int ImageHalfWidth = 290;
        private const int ImageFullWidth = 600;

        private Label titleBarLabel;
        private Label mediumLabel;
        private Label statusLabel;
        private Label infoLabel;
        private PictureBox pictureBox;
        private ProgressBar progressBar;
        private Label progressLabel;

        /// <summary>
        /// Backing field for Medium. It only ever holds the text after the label prefix.
        /// </summary>
        private string _medium = "";

        public PCToolStatus()
        {
            InitializeComponent();

            titleBarLabel.Text = Resources.CAP_BrandName;
            // Goes through the setter, so the label shows the resource prefix and a colon instead
            // of the designer placeholder text.
            Medium = "";
            FormUtils.SetupWindowCenter(this);
        }

        /// <summary>
        /// The link the session runs over, e.g. "LAN".
        /// </summary>
        public string Medium
        {
            get { return _medium; }
            set
            {
                // Null is stored as an empty string, so the getter never returns null and the
                // label always keeps its prefix.
                _medium = value ?? "";
                mediumLabel.Text = Resources.ITEM_Medium + ": " + _medium;
            }
        }

        public string Status
        {
            get { return statusLabel.Text; }
            set { statusLabel.Text = value; }
        }

        public string Info
        {
            get { return infoLabel.Text; }
            set { infoLabel.Text = value; }
        }

        public string ProgressLabel
        {
            get { return progressLabel.Text; }
            set { progressLabel.Text = value; }
        }

        public int progressBar_Minimum
        {
            get { return progressBar.Minimum; }
            set { progressBar.Minimum = value; }
        }

        public int progressBar_Maximum
        {
            get { return progressBar.Maximum; }
            set { progressBar.Maximum = value; }
        }

        public int progressBar_Value
        {
            get { return progressBar.Value; }
            set { progressBar.Value = value; }
        }

        public Image PictureBoxImage
        {
            get { return pictureBox.Image; }
            set { pictureBox.Image = value; }
        }

        /// <summary>
        /// Some animations (talking) need the whole width; the others use the left half.
        /// </summary>
        public bool PictureBoxFullWidth
        {
            // Derived from the current width, so this is true only when the width is exactly 600.
            get { return pictureBox.Width == ImageFullWidth; }
            set { pictureBox.Width = value ? ImageFullWidth : ImageHalfWidth; }
        }

        /// <summary>
        /// Lays out a 640 by 400 window with no border or control box. Every content control starts
        /// at x = 20 and is stacked top to bottom: medium at 35, status at 65, info at 110, picture
        /// at 145, bar at 315, progress text at 350.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleBarLabel = new Label();
            this.mediumLabel = new Label();
            this.statusLabel = new Label();
            this.infoLabel = new Label();
            this.pictureBox = new PictureBox();
            this.progressBar = new ProgressBar();
            this.progressLabel = new Label();
            this.SuspendLayout();
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.titleBarLabel.ForeColor = Color.White;
            this.titleBarLabel.Location = new Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new Size(640, 25);
            this.titleBarLabel.Text = "PC Tool";
            // 
            // mediumLabel
            // 
            this.mediumLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.mediumLabel.ForeColor = Color.White;
            this.mediumLabel.Location = new Point(20, 35);
            this.mediumLabel.Name = "mediumLabel";
            this.mediumLabel.Size = new Size(600, 25);
            this.mediumLabel.Text = "medium";
            // 
            // statusLabel
            // 
            this.statusLabel.Font = new Font("Segoe UI", 18F, FontStyle.Bold);
            this.statusLabel.ForeColor = Color.White;
            this.statusLabel.Location = new Point(20, 65);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(600, 40);
            this.statusLabel.Text = "";
            // 
            // infoLabel
            // 
            this.infoLabel.Font = new Font("Segoe UI", 14F, FontStyle.Regular);
            this.infoLabel.ForeColor = Color.White;
            this.infoLabel.Location = new Point(20, 110);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new Size(600, 30);
            this.infoLabel.Text = "";
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = Color.FromArgb(0, 21, 58);
            this.pictureBox.Location = new Point(20, 145);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new Size(ImageHalfWidth, 160);
            this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(20, 315);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(600, 25);
            // 
            // progressLabel
            // 
            this.progressLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            this.progressLabel.ForeColor = Color.White;
            this.progressLabel.Location = new Point(20, 350);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new Size(600, 30);
            this.progressLabel.Text = "";
            // 
            // PCToolStatus
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(0, 21, 58);
            this.ClientSize = new Size(640, 400);
            this.ControlBox = false;
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.mediumLabel);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.progressLabel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "PCToolStatus";
            this.Text = "PCToolStatus";
            this.ResumeLayout(false);
        }
    }
}
