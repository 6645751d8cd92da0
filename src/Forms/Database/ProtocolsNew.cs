/*
 * A full-screen form for creating a protocol or editing an existing one: a name, a retest period
 * in months, and three durations in seconds. The parameterless constructor builds the controls and
 * wraps the designer buttons and up-downs in MF wrappers. It also proposes a name the selected
 * database does not yet hold and starts a clock task that feeds the title-bar label. The
 * Protocol-taking constructor chains to it and then loads that protocol's values. Change handlers
 * set a dirty flag that Exit checks before discarding, OK rejects a name another protocol already
 * uses, and CreateProtocol turns the fields into a Protocol.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Tasks;
using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using MaskFit.Forms.Database;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// Summary description for ProtocolsNew.
    /// </summary>
    public class ProtocolsNew : System.Windows.Forms.Form
    {
        #region Private Member Variables

        private System.Windows.Forms.Label protocolNameLabel;
        private System.Windows.Forms.TextBox protocolNameTextBox;
        /// <summary>
        /// Designer-placed controls whose ranges are set in InitializeComponent: next test 1–99,
        /// ambient sample 5–99, ambient purge 4–25, mask purge 11–25; the code reads and writes
        /// values only through the wrappers below.
        /// </summary>
        private System.Windows.Forms.NumericUpDown __nextTestInUpDown;
        private System.Windows.Forms.NumericUpDown __ambientSampleUpDown;
        private System.Windows.Forms.NumericUpDown __ambientPurgeUpDown;
        private System.Windows.Forms.NumericUpDown __maskPurgeUpDown;
        private System.Windows.Forms.Label nextTestInLabel;
        private System.Windows.Forms.Label ambientSampleLabel;
        private System.Windows.Forms.Label ambientPurgeLabel;
        private System.Windows.Forms.Label maskPurgeLabel;
        private System.Windows.Forms.Label nextTestInUnitLabel;
        private System.Windows.Forms.Label ambientSampleUnitLabel;
        private System.Windows.Forms.Label ambientPurgeUnitLabel;
        private System.Windows.Forms.Label maskPurgeUnitLabel;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.Label DateTimelabel;

        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Wrappers created in the constructor around the designer up-downs; their ValueChanged
        /// events drive the dirty flag.
        /// </summary>
        private MFDecimalUpDown nextTestInUpDown;
        private MFDecimalUpDown ambientSampleUpDown;
        private MFDecimalUpDown ambientPurgeUpDown;
        private MFDecimalUpDown maskPurgeUpDown;
        private MFRoundedButton exitButton;
        private MFRoundedButton okButton;
        private DateTimeTask _datetimetask;
        /// <summary>
        /// Dirty flag, set by the text and value change handlers and cleared at the end of each
        /// constructor, since filling the fields there fires those handlers.
        /// </summary>
        private bool _hasInputChanges;
        /// <summary>
        /// Null when creating a protocol; when editing, the protocol passed in, which
        /// CreateProtocol updates in place and whose name OK accepts even though the database
        /// already holds it.
        /// </summary>
        private Protocol _originalProtocol;
        /// <summary>
        /// The unique name proposed at construction, put back into the text box when OK is pressed
        /// with a blank name.
        /// </summary>
        private string _defaultProtocolName;

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.protocolNameLabel = new System.Windows.Forms.Label();
            this.protocolNameTextBox = new System.Windows.Forms.TextBox();
            this.__nextTestInUpDown = new System.Windows.Forms.NumericUpDown();
            this.__ambientSampleUpDown = new System.Windows.Forms.NumericUpDown();
            this.__ambientPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this.__maskPurgeUpDown = new System.Windows.Forms.NumericUpDown();
            this.nextTestInLabel = new System.Windows.Forms.Label();
            this.ambientSampleLabel = new System.Windows.Forms.Label();
            this.ambientPurgeLabel = new System.Windows.Forms.Label();
            this.maskPurgeLabel = new System.Windows.Forms.Label();
            this.nextTestInUnitLabel = new System.Windows.Forms.Label();
            this.ambientSampleUnitLabel = new System.Windows.Forms.Label();
            this.ambientPurgeUnitLabel = new System.Windows.Forms.Label();
            this.maskPurgeUnitLabel = new System.Windows.Forms.Label();
            this._okButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();

            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);

            this.SuspendLayout();
            // 
            // protocolNameLabel
            // 
            this.protocolNameLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.protocolNameLabel.ForeColor = System.Drawing.Color.White;
            this.protocolNameLabel.Location = new System.Drawing.Point(100, 65);
            this.protocolNameLabel.Name = "protocolNameLabel";
            this.protocolNameLabel.Size = new System.Drawing.Size(230, 40);
            this.protocolNameLabel.Text = "protocolName";
            // 
            // protocolNameTextBox
            // 
            this.protocolNameTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.protocolNameTextBox.Location = new System.Drawing.Point(100, 105);
            this.protocolNameTextBox.MaxLength = 32;
            this.protocolNameTextBox.Name = "protocolNameTextBox";
            this.protocolNameTextBox.Size = new System.Drawing.Size(600, 38);
            this.protocolNameTextBox.TabIndex = 0;
            this.protocolNameTextBox.TextChanged += new System.EventHandler(this.protocolNameTextBox_TextChanged);
            this.protocolNameTextBox.KeyPress += new KeyPressEventHandler(this.protocolNameTextBox_KeyPress);
            // 
            // __nextTestInUpDown
            // 
            this.__nextTestInUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__nextTestInUpDown.Location = new System.Drawing.Point(347, 173);
            this.__nextTestInUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.__nextTestInUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.__nextTestInUpDown.Name = "__nextTestInUpDown";
            this.__nextTestInUpDown.Size = new System.Drawing.Size(100, 36);
            this.__nextTestInUpDown.TabIndex = 1;
            this.__nextTestInUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // __ambientSampleUpDown
            // 
            this.__ambientSampleUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__ambientSampleUpDown.Location = new System.Drawing.Point(347, 228);
            this.__ambientSampleUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.__ambientSampleUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.__ambientSampleUpDown.Name = "__ambientSampleUpDown";
            this.__ambientSampleUpDown.Size = new System.Drawing.Size(100, 36);
            this.__ambientSampleUpDown.TabIndex = 2;
            this.__ambientSampleUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // __ambientPurgeUpDown
            // 
            this.__ambientPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__ambientPurgeUpDown.Location = new System.Drawing.Point(347, 283);
            this.__ambientPurgeUpDown.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.__ambientPurgeUpDown.Minimum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.__ambientPurgeUpDown.Name = "__ambientPurgeUpDown";
            this.__ambientPurgeUpDown.Size = new System.Drawing.Size(100, 36);
            this.__ambientPurgeUpDown.TabIndex = 3;
            this.__ambientPurgeUpDown.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // __maskPurgeUpDown
            // 
            this.__maskPurgeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__maskPurgeUpDown.Location = new System.Drawing.Point(347, 338);
            this.__maskPurgeUpDown.Maximum = new decimal(new int[] {
            25,
            0,
            0,
            0});
            this.__maskPurgeUpDown.Minimum = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.__maskPurgeUpDown.Name = "__maskPurgeUpDown";
            this.__maskPurgeUpDown.Size = new System.Drawing.Size(100, 36);
            this.__maskPurgeUpDown.TabIndex = 4;
            this.__maskPurgeUpDown.Value = new decimal(new int[] {
            11,
            0,
            0,
            0});
            
            

            // 
            // nextTestInLabel
            // 
            this.nextTestInLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.nextTestInLabel.ForeColor = System.Drawing.Color.White;
            this.nextTestInLabel.Location = new System.Drawing.Point(110, 173);
            this.nextTestInLabel.Name = "nextTestInLabel";
            this.nextTestInLabel.Size = new System.Drawing.Size(230, 40);
            this.nextTestInLabel.Text = "nextTestIn";
            this.nextTestInLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ambientSampleLabel
            // 
            this.ambientSampleLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.ambientSampleLabel.ForeColor = System.Drawing.Color.White;
            this.ambientSampleLabel.Location = new System.Drawing.Point(110, 228);
            this.ambientSampleLabel.Name = "ambientSampleLabel";
            this.ambientSampleLabel.Size = new System.Drawing.Size(230, 40);
            this.ambientSampleLabel.Text = "ambientSample";
            this.ambientSampleLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ambientPurgeLabel
            // 
            this.ambientPurgeLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.ambientPurgeLabel.ForeColor = System.Drawing.Color.White;
            this.ambientPurgeLabel.Location = new System.Drawing.Point(110, 283);
            this.ambientPurgeLabel.Name = "ambientPurgeLabel";
            this.ambientPurgeLabel.Size = new System.Drawing.Size(230, 40);
            this.ambientPurgeLabel.Text = "ambientPurge";
            this.ambientPurgeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // maskPurgeLabel
            // 
            this.maskPurgeLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.maskPurgeLabel.ForeColor = System.Drawing.Color.White;
            this.maskPurgeLabel.Location = new System.Drawing.Point(110, 338);
            this.maskPurgeLabel.Name = "maskPurgeLabel";
            this.maskPurgeLabel.Size = new System.Drawing.Size(230, 40);
            this.maskPurgeLabel.Text = "maskPurge";
            this.maskPurgeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // nextTestInUnitLabel
            // 
            this.nextTestInUnitLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.nextTestInUnitLabel.ForeColor = System.Drawing.Color.White;
            this.nextTestInUnitLabel.Location = new System.Drawing.Point(452, 173);
            this.nextTestInUnitLabel.Name = "nextTestInUnitLabel";
            this.nextTestInUnitLabel.Size = new System.Drawing.Size(160, 40);
            this.nextTestInUnitLabel.Text = "months";
            // 
            // ambientSampleUnitLabel
            // 
            this.ambientSampleUnitLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.ambientSampleUnitLabel.ForeColor = System.Drawing.Color.White;
            this.ambientSampleUnitLabel.Location = new System.Drawing.Point(452, 228);
            this.ambientSampleUnitLabel.Name = "ambientSampleUnitLabel";
            this.ambientSampleUnitLabel.Size = new System.Drawing.Size(160, 40);
            this.ambientSampleUnitLabel.Text = "sec";
            //
            // ambientPurgeUnitLabel
            //
            this.ambientPurgeUnitLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.ambientPurgeUnitLabel.ForeColor = System.Drawing.Color.White;
            this.ambientPurgeUnitLabel.Location = new System.Drawing.Point(452, 283);
            this.ambientPurgeUnitLabel.Name = "ambientPurgeUnitLabel";
            this.ambientPurgeUnitLabel.Size = new System.Drawing.Size(160, 40);
            this.ambientPurgeUnitLabel.Text = "sec";
            // 
            // maskPurgeUnitLabel
            // 
            this.maskPurgeUnitLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.maskPurgeUnitLabel.ForeColor = System.Drawing.Color.White;
            this.maskPurgeUnitLabel.Location = new System.Drawing.Point(453, 338);
            this.maskPurgeUnitLabel.Name = "maskPurgeUnitLabel";
            this.maskPurgeUnitLabel.Size = new System.Drawing.Size(160, 40);
            this.maskPurgeUnitLabel.Text = "sec";
            // 
            // OkButton
            // 
            this._okButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._okButton.Location = new System.Drawing.Point(3, 421);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(150, 56);
            this._okButton.TabIndex = 22;
            this._okButton.TabStop = false;
            this._okButton.Text = "ok";
            this._okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // ExitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 421);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            this._exitButton.TabIndex = 23;
            this._exitButton.Text = "exit";
            this._exitButton.TabStop = false;
            this._exitButton.Click += new System.EventHandler(this.exitButton_Click);

            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb((Int32)((Byte)(9)), (Int32)((Byte)(147)), (Int32)((Byte)(219))); ;
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "protocolsEdit";

            this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb((Int32)((Byte)(9)), (Int32)((Byte)(147)), (Int32)((Byte)(219))); ;
            this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimelabel.ForeColor = System.Drawing.Color.White;
            this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
            this.DateTimelabel.TextAlign = ContentAlignment.TopRight;

            // 
            // ProtocolsNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb((Int32)((Byte)(0)), (Int32)((Byte)(21)), (Int32)((Byte)(58)));  
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.maskPurgeUnitLabel);
            this.Controls.Add(this.ambientPurgeUnitLabel);
            this.Controls.Add(this.ambientSampleUnitLabel);
            this.Controls.Add(this.nextTestInUnitLabel);
            this.Controls.Add(this.maskPurgeLabel);
            this.Controls.Add(this.ambientPurgeLabel);
            this.Controls.Add(this.ambientSampleLabel);
            this.Controls.Add(this.nextTestInLabel);
            this.Controls.Add(this.__maskPurgeUpDown);
            this.Controls.Add(this.__ambientPurgeUpDown);
            this.Controls.Add(this.__ambientSampleUpDown);
            this.Controls.Add(this.__nextTestInUpDown);
            this.Controls.Add(this.protocolNameTextBox);
            this.Controls.Add(this.protocolNameLabel);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._exitButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProtocolsNew";
            this.Text = "ProtocolsNew";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }
        #endregion

        #region Constructors and Destructors

        public ProtocolsNew()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // A wait cursor is shown while the form is set up and hidden again at the end of the
            // constructor.
            System.Windows.Forms.Cursor.Show();
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            titleBarLabel.Text = Resources.ProtocolDetails;
            protocolNameLabel.Text = Resources.ProtocolName;
            nextTestInLabel.Text = Resources.NextTestIn;
            ambientSampleLabel.Text = Resources.AmbientSample;
            ambientPurgeLabel.Text = Resources.AmbientPurge;
            maskPurgeLabel.Text = Resources.MaskPurge;
            nextTestInUnitLabel.Text = Resources.months;

            ambientSampleUnitLabel.Text = Resources.UNIT_Second;
            ambientPurgeUnitLabel.Text = Resources.UNIT_Second;
            maskPurgeUnitLabel.Text = Resources.UNIT_Second;

            
            _okButton.Text =        Resources.BTN_OK;
            okButton = new MFRoundedButton(    _okButton,     true);
            okButton.Click += new EventHandler(okButton_Click);

            _exitButton.Text = Resources.BTN_Exit;
            exitButton = new MFRoundedButton(   _exitButton,    true);
            exitButton.Click += new EventHandler(exitButton_Click);

           
            nextTestInUpDown = new MFDecimalUpDown(__nextTestInUpDown);
            nextTestInUpDown.DecimalPlaces = 0;
            nextTestInUpDown.ValueChanged += new ValueChangedEvent(upDown_ValueChanged);

            ambientSampleUpDown = new MFDecimalUpDown(__ambientSampleUpDown);
            ambientSampleUpDown.DecimalPlaces = 0;
            ambientSampleUpDown.ValueChanged += new ValueChangedEvent(upDown_ValueChanged);

            ambientPurgeUpDown = new MFDecimalUpDown(__ambientPurgeUpDown);
            ambientPurgeUpDown.DecimalPlaces = 0;
            ambientPurgeUpDown.ValueChanged += new ValueChangedEvent(upDown_ValueChanged);

            maskPurgeUpDown = new MFDecimalUpDown(__maskPurgeUpDown);
            maskPurgeUpDown.DecimalPlaces = 0;
            maskPurgeUpDown.ValueChanged += new ValueChangedEvent(upDown_ValueChanged);

          
            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;

            // Finds a name not yet in the database. If the default name is taken, suffixes start
            // at 2 because id is incremented before the first check: with the name, name2 and
            // name3 all taken, the loop stops at 4 and proposes name4.
            string protocolName = Resources.DFLT_ProtocolName;
            if (!database.IsNewProtocolName(protocolName))
            {
                int id = 1;
                do
                {
                    ++id;
                }
                while (!database.IsNewProtocolName(protocolName + id));
                protocolName += id;
            }
            protocolNameTextBox.Text = protocolName;
            _defaultProtocolName = protocolName;

            // Setting the text box above fired TextChanged, so the flag is cleared to show the
            // form as unchanged.
            _hasInputChanges = false;

            // The clock pushes formatted date-time text to the title bar; the OK and Exit handlers
            // stop it and drop the reference before closing.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();

             //for keyboard
            inputPanel1.Enabled = false;
            MaskFit.Models.InputPanel mInputPanel = new MaskFit.Models.InputPanel();
            mInputPanel.SetInputPanel(200, 280);

           
            FormUtils.setDisplayStartTime();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            System.Windows.Forms.Cursor.Hide();
            
        }

        void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }

        /// <summary>
        /// Edit constructor: this() runs first and proposes a default name, which the protocol's
        /// own values then overwrite.
        /// </summary>
        public ProtocolsNew(Protocol protocol)
            : this()
        {
            _originalProtocol = protocol;

            protocolNameTextBox.Text = protocol.ProtocolName;
            // Assigning through the wrappers raises ValueChanged, which is why the dirty flag is
            // cleared again afterwards.
            nextTestInUpDown.Value = protocol.Period;
            ambientSampleUpDown.Value =  protocol.AmbientSample;
            ambientPurgeUpDown.Value = protocol.AmbientPurge;
            maskPurgeUpDown.Value = protocol.MaskPurge;
            
            _hasInputChanges = false;
        }

        #endregion


        #region Public Methods

        /// <summary>
        /// Builds the result from the current fields. When editing it mutates and returns the
        /// original object instead of a copy. The name is trimmed, and each up-down value is cast
        /// to Int32, which holds whole numbers because DecimalPlaces is 0.
        /// </summary>
        public Protocol CreateProtocol()
        {
            Protocol protocol = _originalProtocol;

            if (protocol == null)
            {
                protocol = new Protocol();
            }

            protocol.ProtocolName = protocolNameTextBox.Text.Trim();
            protocol.Period = (Int32)nextTestInUpDown.Value;
            protocol.AmbientSample = (Int32)ambientSampleUpDown.Value;
            protocol.AmbientPurge = (Int32)ambientPurgeUpDown.Value;
            protocol.MaskPurge = (Int32)maskPurgeUpDown.Value;

            return protocol;
        }

        #endregion

        #region Event Handlers

        private void okButton_Click(object sender, EventArgs e)
        {
            // FormUtils decides whether this click is ignored, and in that case nothing else runs.
            if (FormUtils.IsDisableClick()) return;

            String newProtocolName = protocolNameTextBox.Text.Trim();

            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;

            // Accepts a name that is new to the database or identical, after trimming, to the
            // edited protocol's own name. For example, editing "Fit A" and keeping "Fit A" passes
            // the second test. The comparison is exact, so a change in case alone must pass the
            // database check.
            if (database.IsNewProtocolName(newProtocolName)
                || (_originalProtocol != null && newProtocolName == _originalProtocol.ProtocolName))
            {
                // A blank name that passed the check is replaced by the default, so the text box
                // holds a name when CreateProtocol reads it.
                if (newProtocolName.Length == 0)
                {
                    newProtocolName = _defaultProtocolName;
                }
                protocolNameTextBox.Text = newProtocolName;
                // The clock task is stopped before the form closes, so no further ticks write to
                // its label.
                _datetimetask.Stop();
                _datetimetask = null;
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                String caption = Resources.CAP_BrandName;
                String text = Resources.ERR_DuplicateProtocolName;
                // The dialog stays open so the user can pick another name.
                MessageBox.Show(text, caption);
            }
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            //If use made input changes, ask him if he 
            //really wants to close the window discarding only the changes.
            if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
            {
                return;
            }
            _datetimetask.Stop();
            _datetimetask = null;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        void protocolNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter in the name box disables the on-screen input panel.
            if (e.KeyChar == '\r') inputPanel1.Enabled = false;
        }

       

        private void protocolNameTextBox_TextChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
        }

        private void upDown_ValueChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
        }

        /// <summary>
        /// Records the display start time again on close, as the constructor did on opening.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        #endregion

    }
}
