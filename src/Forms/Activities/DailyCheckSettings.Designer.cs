namespace MaskFit.Forms.Activities
{
  partial class DailyCheckSettings
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.minimumAmbientLabel = new System.Windows.Forms.Label();
        this.__minimumAmbientParticleUpDown = new System.Windows.Forms.NumericUpDown();
        this.zeroCheckLabel = new System.Windows.Forms.Label();
        this.__zeroCheckUpDown = new System.Windows.Forms.NumericUpDown();
        this.maximumFitFactorLabel = new System.Windows.Forms.Label();
        this.__maximumFitFactorUpDown = new System.Windows.Forms.NumericUpDown();
        this.minimumAmbientCommentLabel = new System.Windows.Forms.Label();
        this.zeroCheckCommentLabel = new System.Windows.Forms.Label();
        this.maximumFitFactorCommentLabel = new System.Windows.Forms.Label();
        this._saveButton = new System.Windows.Forms.Button();
        this._exitButton = new System.Windows.Forms.Button();
        this.titleBarLabel = new System.Windows.Forms.Label();
        this.DateTimelabel = new System.Windows.Forms.Label();
        this.N95checkBox = new System.Windows.Forms.CheckBox();
        this.SuspendLayout();
        // 
        // minimumAmbientLabel
        // 
        this.minimumAmbientLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.minimumAmbientLabel.ForeColor = System.Drawing.Color.White;
        this.minimumAmbientLabel.Location = new System.Drawing.Point(11, 51);
        this.minimumAmbientLabel.Name = "minimumAmbientLabel";
        this.minimumAmbientLabel.Size = new System.Drawing.Size(595, 25);
        this.minimumAmbientLabel.Text = "Minimum ambient particle level";
        // 
        // __minimumAmbientParticleUpDown
        // 
        this.__minimumAmbientParticleUpDown.Font = new System.Drawing.Font("Segoe UI", 24F);
        this.__minimumAmbientParticleUpDown.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
        this.__minimumAmbientParticleUpDown.Location = new System.Drawing.Point(9, 77);
        this.__minimumAmbientParticleUpDown.Maximum = new decimal(new int[] {
            999999000,
            0,
            0,
            0});
        this.__minimumAmbientParticleUpDown.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
        this.__minimumAmbientParticleUpDown.Name = "__minimumAmbientParticleUpDown";
        this.__minimumAmbientParticleUpDown.ReadOnly = true;
        this.__minimumAmbientParticleUpDown.Size = new System.Drawing.Size(286, 50);
        this.__minimumAmbientParticleUpDown.TabIndex = 1;
        this.__minimumAmbientParticleUpDown.TabStop = false;
        this.__minimumAmbientParticleUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
        // 
        // zeroCheckLabel
        // 
        this.zeroCheckLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.zeroCheckLabel.ForeColor = System.Drawing.Color.White;
        this.zeroCheckLabel.Location = new System.Drawing.Point(11, 155);
        this.zeroCheckLabel.Name = "zeroCheckLabel";
        this.zeroCheckLabel.Size = new System.Drawing.Size(595, 25);
        this.zeroCheckLabel.Text = "Zero Check: Max. particles allowed in 30 s";
        // 
        // __zeroCheckUpDown
        // 
        this.__zeroCheckUpDown.Font = new System.Drawing.Font("Segoe UI", 24F);
        this.__zeroCheckUpDown.Location = new System.Drawing.Point(9, 182);
        this.__zeroCheckUpDown.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
        this.__zeroCheckUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
        this.__zeroCheckUpDown.Name = "__zeroCheckUpDown";
        this.__zeroCheckUpDown.ReadOnly = true;
        this.__zeroCheckUpDown.Size = new System.Drawing.Size(286, 50);
        this.__zeroCheckUpDown.TabIndex = 4;
        this.__zeroCheckUpDown.TabStop = false;
        this.__zeroCheckUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
        // 
        // maximumFitFactorLabel
        // 
        this.maximumFitFactorLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
        this.maximumFitFactorLabel.ForeColor = System.Drawing.Color.White;
        this.maximumFitFactorLabel.Location = new System.Drawing.Point(11, 255);
        this.maximumFitFactorLabel.Name = "maximumFitFactorLabel";
        this.maximumFitFactorLabel.Size = new System.Drawing.Size(697, 25);
        this.maximumFitFactorLabel.Text = "Maximum Fit Factor Check: Minimum Fit Factor";
        // 
        // __maximumFitFactorUpDown
        // 
        this.__maximumFitFactorUpDown.Font = new System.Drawing.Font("Segoe UI", 24F);
        this.__maximumFitFactorUpDown.Increment = new decimal(new int[] {
            1000,
            0,
            0,
            0});
        this.__maximumFitFactorUpDown.Location = new System.Drawing.Point(9, 281);
        this.__maximumFitFactorUpDown.Maximum = new decimal(new int[] {
            999990000,
            0,
            0,
            0});
        this.__maximumFitFactorUpDown.Minimum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.__maximumFitFactorUpDown.Name = "__maximumFitFactorUpDown";
        this.__maximumFitFactorUpDown.ReadOnly = true;
        this.__maximumFitFactorUpDown.Size = new System.Drawing.Size(286, 50);
        this.__maximumFitFactorUpDown.TabIndex = 7;
        this.__maximumFitFactorUpDown.TabStop = false;
        this.__maximumFitFactorUpDown.Value = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        // 
        // minimumAmbientCommentLabel
        // 
        this.minimumAmbientCommentLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
        this.minimumAmbientCommentLabel.ForeColor = System.Drawing.Color.White;
        this.minimumAmbientCommentLabel.Location = new System.Drawing.Point(314, 91);
        this.minimumAmbientCommentLabel.Name = "minimumAmbientCommentLabel";
        this.minimumAmbientCommentLabel.Size = new System.Drawing.Size(330, 20);
        this.minimumAmbientCommentLabel.Text = "Value must be >= 1000";
        // 
        // zeroCheckCommentLabel
        // 
        this.zeroCheckCommentLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
        this.zeroCheckCommentLabel.ForeColor = System.Drawing.Color.White;
        this.zeroCheckCommentLabel.Location = new System.Drawing.Point(314, 194);
        this.zeroCheckCommentLabel.Name = "zeroCheckCommentLabel";
        this.zeroCheckCommentLabel.Size = new System.Drawing.Size(234, 20);
        this.zeroCheckCommentLabel.Text = "1 - 30";
        // 
        // maximumFitFactorCommentLabel
        // 
        this.maximumFitFactorCommentLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
        this.maximumFitFactorCommentLabel.ForeColor = System.Drawing.Color.White;
        this.maximumFitFactorCommentLabel.Location = new System.Drawing.Point(314, 293);
        this.maximumFitFactorCommentLabel.Name = "maximumFitFactorCommentLabel";
        this.maximumFitFactorCommentLabel.Size = new System.Drawing.Size(330, 20);
        this.maximumFitFactorCommentLabel.Text = "Value must be >= 10000";
        // 
        // _saveButton
        // 
        this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
        this._saveButton.Location = new System.Drawing.Point(3, 421);
        this._saveButton.Name = "_saveButton";
        this._saveButton.Size = new System.Drawing.Size(150, 56);
        this._saveButton.TabIndex = 13;
        this._saveButton.TabStop = false;
        this._saveButton.Text = "Save";
        this._saveButton.Click += new System.EventHandler(this.saveButton_Click);
        // 
        // _exitButton
        // 
        this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
        this._exitButton.Location = new System.Drawing.Point(647, 421);
        this._exitButton.Name = "_exitButton";
        this._exitButton.Size = new System.Drawing.Size(150, 56);
        this._exitButton.TabIndex = 14;
        this._exitButton.Text = "Exit";
        this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
        // 
        // titleBarLabel
        // 
        this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
        this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.titleBarLabel.ForeColor = System.Drawing.Color.White;
        this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
        this.titleBarLabel.Name = "titleBarLabel";
        this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
        this.titleBarLabel.Text = "label1";
        // 
        // DateTimelabel
        // 
        this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(147)))), ((int)(((byte)(219)))));
        this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F);
        this.DateTimelabel.ForeColor = System.Drawing.Color.White;
        this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
        this.DateTimelabel.Name = "DateTimelabel";
        this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
        this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // N95checkBox
        // 
        this.N95checkBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
        this.N95checkBox.ForeColor = System.Drawing.Color.White;
        this.N95checkBox.Location = new System.Drawing.Point(11, 350);
        this.N95checkBox.Name = "N95checkBox";
        this.N95checkBox.Size = new System.Drawing.Size(421, 30);
        this.N95checkBox.TabIndex = 15;
        this.N95checkBox.Text = "Validation Check  Settings for N95";
        this.N95checkBox.Visible = false;
        this.N95checkBox.CheckStateChanged += new System.EventHandler(this.N95checkBox_CheckStateChanged);
        // 
        // DailyCheckSettings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(58)))));
        this.ClientSize = new System.Drawing.Size(640, 480);
        this.ControlBox = false;
        this.Controls.Add(this.N95checkBox);
        this.Controls.Add(this.DateTimelabel);
        this.Controls.Add(this.titleBarLabel);
        this.Controls.Add(this.maximumFitFactorCommentLabel);
        this.Controls.Add(this.zeroCheckCommentLabel);
        this.Controls.Add(this.minimumAmbientCommentLabel);
        this.Controls.Add(this.__maximumFitFactorUpDown);
        this.Controls.Add(this.maximumFitFactorLabel);
        this.Controls.Add(this.__zeroCheckUpDown);
        this.Controls.Add(this.zeroCheckLabel);
        this.Controls.Add(this.__minimumAmbientParticleUpDown);
        this.Controls.Add(this.minimumAmbientLabel);
        this.Controls.Add(this._saveButton);
        this.Controls.Add(this._exitButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "DailyCheckSettings";
        this.Text = "DailyCheckSettings";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.ResumeLayout(false);

    }
    #endregion

    private System.Windows.Forms.Label minimumAmbientLabel;
    private System.Windows.Forms.NumericUpDown __minimumAmbientParticleUpDown;
    private System.Windows.Forms.Label zeroCheckLabel;
    private System.Windows.Forms.NumericUpDown __zeroCheckUpDown;
    private System.Windows.Forms.Label maximumFitFactorLabel;
    private System.Windows.Forms.NumericUpDown __maximumFitFactorUpDown;
    private System.Windows.Forms.Label minimumAmbientCommentLabel;
    private System.Windows.Forms.Label zeroCheckCommentLabel;
    private System.Windows.Forms.Label maximumFitFactorCommentLabel;
    private System.Windows.Forms.Button _saveButton;
    private System.Windows.Forms.Button _exitButton;
    private System.Windows.Forms.Label titleBarLabel;
    private System.Windows.Forms.Label DateTimelabel;
    private System.Windows.Forms.CheckBox N95checkBox;
  }
}
