/*
 * Provides a full-screen dialog for editing one step of a protocol's exercise list: the step's
 * name, its mask sample time in seconds and its exclude flag. The two-argument constructor fills
 * the fields from the protocol. The caller must then assign SelectedProtocol before the form
 * loads, because the Load handler and the edit handlers read that protocol. Name changes are
 * written into the shown step as they happen, OK runs Fill to write all values, Delete closes with
 * Abort, and Cancel closes after a discard prompt when something was edited. A DateTimeTask keeps
 * the header clock current, and each of the three buttons stops it before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using MaskFit.Tasks;
using Microsoft.WindowsCE.Forms;

namespace MaskFit.Forms.Database
{
    public class ProtocolsExercise : MaskFitForm
    {
        #region コントロール

        private System.ComponentModel.IContainer components;
        private Button _cancelButton;
        private Button _okButton;
        private Label maskSampleTImeUnitLabel;
        private Label maskSampleTimeLabel;
        private NumericUpDown __maskSampleTimeUpDown;
        private TextBox newExerciseNameTextBox;
        private Label newExerciseNameLabel;
        private Button _deleteButton;
        private CheckBox excludeCheckBox;
        private Label titleBarLabel;
        private Label DateTimelabel;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private Label newExerciseNolabel;
        private NumericUpDown __excerciseNoUpDown;
        /// <summary>
        /// Rounded wrappers around the designer buttons, created in ProtocolsExercise_Load; they
        /// stay null until the form loads.
        /// </summary>
        private MFRoundedButton deleteButton;
        private MFRoundedButton cancelButton;
        private MFRoundedButton okButton;
        /// <summary>
        /// Wrappers around the designer NumericUpDowns, created in the Load handler; all later
        /// value reads go through these, so none of the edit handlers can run before Load.
        /// </summary>
        private MFDecimalUpDown maskSampleTimeUpDown;
        private MFDecimalUpDown excerciseNoUpDown;

        #endregion コントロール

        #region フィールド

        /// <summary>
        /// Index of the step being edited. The two-argument constructor may move it to the first
        /// empty step, and Fill can lower it by one.
        /// </summary>
        public int exerciseIndex { get { return _exerciseIndex; } set { _exerciseIndex = value; } } 

        private DateTimeTask _datetimetask;
        private int _exerciseIndex;
        /// <summary>
        /// Set by every edit handler and read only by Cancel to decide whether to ask before
        /// discarding.
        /// </summary>
        private bool _hasInputChanges;
        private Protocol _selectedProtocol;
        /// <summary>
        /// True when the edited step has no name yet. It stays true with the parameterless
        /// constructor, so Load then hides Delete.
        /// </summary>
        private bool _new = true;

        public Protocol SelectedProtocol
        {
            get { return _selectedProtocol; }
            set
            {
                // Only a protocol held in the selected database's Protocol_Data is kept; any other
                // value stores null, so the protocol must come from that list before the form is
                // shown.
                Models.Database.Database thisDatabase = AppStatus.Current.SelectedDatabase;
                if (thisDatabase.Protocol_Data.Contains(value))
                {
                    _selectedProtocol = value;
                }
                else
                {
                    _selectedProtocol = null;
                }
            }
        }

        #endregion フィールド

        #region コンストラクタ

        /// <summary>
        ///     プロトコルエクササイズフォーム コンストラクタ
        /// </summary>
        public ProtocolsExercise()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     フォームロード
        /// </summary>
        private void ProtocolsExercise_Load(object sender, EventArgs e)
        {
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            //button label
            newExerciseNameLabel.Text = Resources.NewExerciseName;
            maskSampleTimeLabel.Text = Resources.MaskSampleTime;
            newExerciseNolabel.Text = Resources.NewExerciseNumber;
            _okButton.Text = Resources.BTN_Save;
            okButton = new MFRoundedButton(_okButton, true);
            okButton.Click += okButton_Click;

            _cancelButton.Text = Resources.BTN_Exit;
            cancelButton = new MFRoundedButton(_cancelButton, true);
            cancelButton.Click += cancelButton_Click;

            _deleteButton.Text = Resources.BTN_Delete;
            deleteButton = new MFRoundedButton(_deleteButton, true);
            deleteButton.Click += deleteButton_Click;
            // Delete is offered only for a step that already has a name.
            deleteButton.Visible = !_new;

            //button position
            okButton.Location = new Point(625,420);
            cancelButton.Location = new Point(462,420);
            deleteButton.Location = new Point(297,420);

            //excludecheckbox label
            excludeCheckBox.Text = Resources.Exclude;

            //updown
            maskSampleTimeUpDown = new MFDecimalUpDown(__maskSampleTimeUpDown);
            maskSampleTimeUpDown.DecimalPlaces = 0;
            maskSampleTimeUpDown.ValueChanged += upDown_ValueChanged;
            excerciseNoUpDown = new MFDecimalUpDown(__excerciseNoUpDown);
            excerciseNoUpDown.DecimalPlaces = 0;
            excerciseNoUpDown.ValueChanged += NoupDown_ValueChanged;
            // The number box is 1-based while steps are 0-based, so index 2 shows as 3. Its upper
            // limit comes from ValidExerciseCount, replacing the designer limit of 12.
            excerciseNoUpDown.Value = _exerciseIndex + 1;
            excerciseNoUpDown.Maximum = _selectedProtocol.ValidExerciseCount;

            inputPanel1.Enabled = false;
            var inputPanel = new Models.InputPanel();
            inputPanel.SetInputPanel(20, 280); //縦下げ位置

            // Each DateTimeTick writes the time text into the header label; every closing path
            // stops the task and drops the reference.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += datetimetask_DateTimeTick;
            _datetimetask.Start(); //DateTimeTask開始

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        /// <summary>
        ///     DateTimeTask
        /// </summary>
        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }

        /// <summary>
        ///     プロトコルエクササイズフォーム コンストラクタ
        /// </summary>
        public ProtocolsExercise(Protocol protocol, int exerciseIndex) : this()
        {
            //title
            titleBarLabel.Text = string.Format(Resources.TTL1_ExerciseNParameters, exerciseIndex + 1);

            // The handler reads excerciseNoUpDown and _selectedProtocol, which are not set until
            // after construction, so it is detached while the name is filled in.
            newExerciseNameTextBox.TextChanged -= newExerciseNameTextBox_TextChanged;
            // A step with a null or empty name is treated as new.
            _new = string.IsNullOrEmpty(protocol.Step[exerciseIndex].Exercise);
            if (_new)
            {
                // For a new step, edit the first empty step instead. With names "A", "B", "", ""
                // and index 3 passed in, the loop stops at 2, and the default name ends in 3.
                for (int i = 0; i < Protocol.MaxExerciseCount; i++)
                {
                    if (string.IsNullOrEmpty(protocol.Step[i].Exercise))
                    {
                        exerciseIndex = i;
                        break;
                    }
                }
                _deleteButton.Visible = false;

                // New steps start at 40 seconds, inside the 10–99 range set by the designer.
                __maskSampleTimeUpDown.Value = new decimal(40);
                newExerciseNameTextBox.Text = Resources.DFLT_ExerciseName + " " + (exerciseIndex + 1);
            }
            else
            {
                __maskSampleTimeUpDown.Value = protocol.Step[exerciseIndex].MaskSample;
                newExerciseNameTextBox.Text = protocol.Step[exerciseIndex].Exercise;
            }
            _exerciseIndex = exerciseIndex;
            newExerciseNameTextBox.TextChanged += newExerciseNameTextBox_TextChanged;

            //制御
            if (exerciseIndex == 0)
            {
                // The first step can never be excluded, so its checkbox is hidden; Fill also
                // forces its Exclude to false.
                excludeCheckBox.Visible = false;
            }
            else
            {
                excludeCheckBox.Checked = protocol.Step[exerciseIndex].Exclude;
            }
            
            // Filling the fields above can set this flag. Clearing it here
            // means only the user's own edits trigger the discard prompt.
            _hasInputChanges = false;
            FormUtils.setDisplayStartTime();
        }

        #endregion コンストラクタ

        #region メソッド

        /// <summary>
        ///     画面表示処理
        /// </summary>
        public int Fill(Protocol protocol)
        {
            // The number box still shows the step this form opened on. Values are written only if
            // the trimmed name is non-empty; a blank name instead lowers the returned index, so
            // index 3 returns 2.
            if ((int)excerciseNoUpDown.Value - 1 == _exerciseIndex)
            {
                if (newExerciseNameTextBox.Text.Trim() != "")
                {
                    protocol.Step[_exerciseIndex].Exercise = newExerciseNameTextBox.Text.Trim();
                    protocol.Step[_exerciseIndex].MaskSample = (int)maskSampleTimeUpDown.Value;
                    if (_exerciseIndex == 0)
                    {
                        protocol.Step[_exerciseIndex].Exclude = false;
                    }
                    else
                    {
                        protocol.Step[_exerciseIndex].Exclude = excludeCheckBox.Checked;
                    }
                }
                else
                {
                    _exerciseIndex--; //（空にした）エクササイズ名を消去したらindex削る
                }
            }
            else
            {
                // The user switched to another step, so its number minus one picks the step that
                // receives the name, sample time and exclude flag. Step 0 is again never excluded.
                protocol.Step[(int)excerciseNoUpDown.Value - 1].Exercise = newExerciseNameTextBox.Text.Trim();
                protocol.Step[(int)excerciseNoUpDown.Value - 1].MaskSample = (int)maskSampleTimeUpDown.Value;
                if ((int)excerciseNoUpDown.Value - 1 == 0)
                {
                    protocol.Step[(int)excerciseNoUpDown.Value - 1].Exclude = false;
                }
                else
                {
                    protocol.Step[(int)excerciseNoUpDown.Value - 1].Exclude = excludeCheckBox.Checked;
                }
                // If the step the form opened on was left with an empty name, the returned index
                // drops by one as in the other branch.
                if (protocol.Step[_exerciseIndex].Exercise == "") //編集中に今のexcersize編集をキャンセルすると消える（あっち脳指標とはちがう）
                {
                    _exerciseIndex--;
                }
            }

            // The index after any decrement; okButton_Click does not use it.
            return _exerciseIndex;
        }

        #endregion メソッド

        #region イベント

        /// <summary>
        ///     OKボタン・クリック
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // 2重クリック防止
            if (FormUtils.IsDisableClick()) return;

            // A blank or whitespace-only name shows a message and keeps the form open, so this
            // path never calls Fill with an empty name.
            if (newExerciseNameTextBox.Text.Trim().Length == 0)
            {
                string message = string.Format(Resources.ERR1_PleaseInput, Resources.NewExerciseName);
                MessageBox.Show(message, Resources.CAP_BrandName);
            }
            else
            {
                // Fill writes the form values into the selected protocol's step before the dialog
                // reports OK.
                Fill(_selectedProtocol);

                _datetimetask.Stop();
                _datetimetask = null;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        ///     Deleteボタン・クリック
        /// </summary>
        private void deleteButton_Click(object sender, EventArgs e)
        {
            // 2重クリック防止
            if (FormUtils.IsDisableClick()) return;

            string caption = Resources.CAP_BrandName;
            string message = Resources.TEXT_ConfirmDeleteExercise;
            // Cancel is the default button of this confirmation.
            DialogResult result = MessageBox.Show(
                message, caption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.OK)
            {
                _datetimetask.Stop();
                _datetimetask = null;
                // Abort tells the caller to remove the step; this handler itself changes nothing
                // in the protocol.
                DialogResult = DialogResult.Abort; //完全に消去 → edit-databasesページにて処理 因子追加不可なので消去のみ
                Close();
            }
        }

        /// <summary>
        /// キャンセルボタンのクリックイベント
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            // 2重クリック防止
            if (FormUtils.IsDisableClick()) return;

            // With no recorded edit Cancel closes at once; if the discard prompt is declined, the
            // form stays open.
            if (_hasInputChanges)
            {
                if (!FormUtils.ConfirmDisposeChanges())
                {
                    return;
                }
            }

            _datetimetask.Stop();
            _datetimetask = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void newExerciseNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter hides the on-screen input panel.
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }
        }

        private void newExerciseNameTextBox_TextChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
            // Both branches target the step shown in the number box, number minus one. On every
            // text change the trimmed name and current sample time are stored there, before OK is
            // pressed.
            if ((int)excerciseNoUpDown.Value - 1 == _exerciseIndex)
            {
                _selectedProtocol.Step[_exerciseIndex].Exercise = newExerciseNameTextBox.Text.Trim();
                _selectedProtocol.Step[_exerciseIndex].MaskSample = (int)maskSampleTimeUpDown.Value;
            }
            else
            {
                _selectedProtocol.Step[(int)excerciseNoUpDown.Value - 1].Exercise = newExerciseNameTextBox.Text.Trim();
                _selectedProtocol.Step[(int)excerciseNoUpDown.Value - 1].MaskSample = (int)maskSampleTimeUpDown.Value;
            }
        }

        private void excludeCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
        }

        /// <summary>
        /// Wired to the sample time box in the Load handler.
        /// </summary>
        private void upDown_ValueChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
        }

        private void NoupDown_ValueChanged(object sender, EventArgs e)
        {
            
                // Switching step numbers loads that step's sample time and name. When the name
                // differs, setting it fires the TextChanged handler, which stores the values back
                // into the same step and marks the form as changed.
                maskSampleTimeUpDown.Value = _selectedProtocol.Step[(int)excerciseNoUpDown.Value - 1].MaskSample;
                newExerciseNameTextBox.Text = _selectedProtocol.Step[(int)excerciseNoUpDown.Value - 1].Exercise;

        }

        /// <summary>
        /// フォームが閉じた時
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosed(EventArgs e)
        {
            // Runs the same FormUtils call as the end of the two-argument constructor, once the
            // form has closed.
            FormUtils.setDisplayStartTime();
        }
        #endregion イベント

        #region デザイナ

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The sample time box accepts 10–99 and the name box 32 characters, while
        /// the number box's 1–12 range is narrowed in the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._cancelButton = new System.Windows.Forms.Button();
            this._okButton = new System.Windows.Forms.Button();
            this.maskSampleTImeUnitLabel = new System.Windows.Forms.Label();
            this.maskSampleTimeLabel = new System.Windows.Forms.Label();
            this.__maskSampleTimeUpDown = new System.Windows.Forms.NumericUpDown();
            this.newExerciseNameTextBox = new System.Windows.Forms.TextBox();
            this.newExerciseNameLabel = new System.Windows.Forms.Label();
            this._deleteButton = new System.Windows.Forms.Button();
            this.excludeCheckBox = new System.Windows.Forms.CheckBox();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.newExerciseNolabel = new System.Windows.Forms.Label();
            this.__excerciseNoUpDown = new System.Windows.Forms.NumericUpDown();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._cancelButton.Location = new System.Drawing.Point(462, 420);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(150, 56);
            this._cancelButton.TabIndex = 39;
            this._cancelButton.Text = "cancel";
            this._cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // _okButton
            // 
            this._okButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._okButton.Location = new System.Drawing.Point(625, 420);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(150, 56);
            this._okButton.TabIndex = 38;
            this._okButton.TabStop = false;
            this._okButton.Text = "ok";
            this._okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // maskSampleTImeUnitLabel
            // 
            this.maskSampleTImeUnitLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.maskSampleTImeUnitLabel.ForeColor = System.Drawing.Color.White;
            this.maskSampleTImeUnitLabel.Location = new System.Drawing.Point(575, 227);
            this.maskSampleTImeUnitLabel.Name = "maskSampleTImeUnitLabel";
            this.maskSampleTImeUnitLabel.Size = new System.Drawing.Size(160, 40);
            this.maskSampleTImeUnitLabel.Text = "sec";
            // 
            // maskSampleTimeLabel
            // 
            this.maskSampleTimeLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.maskSampleTimeLabel.ForeColor = System.Drawing.Color.White;
            this.maskSampleTimeLabel.Location = new System.Drawing.Point(85, 227);
            this.maskSampleTimeLabel.Name = "maskSampleTimeLabel";
            this.maskSampleTimeLabel.Size = new System.Drawing.Size(379, 40);
            this.maskSampleTimeLabel.Text = "Tiempo de muestra de respirador";
            this.maskSampleTimeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // __maskSampleTimeUpDown
            // 
            this.__maskSampleTimeUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__maskSampleTimeUpDown.Location = new System.Drawing.Point(470, 227);
            this.__maskSampleTimeUpDown.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.__maskSampleTimeUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.__maskSampleTimeUpDown.Name = "__maskSampleTimeUpDown";
            this.__maskSampleTimeUpDown.Size = new System.Drawing.Size(100, 36);
            this.__maskSampleTimeUpDown.TabIndex = 1;
            this.__maskSampleTimeUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // newExerciseNameTextBox
            // 
            this.newExerciseNameTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.newExerciseNameTextBox.Location = new System.Drawing.Point(100, 159);
            this.newExerciseNameTextBox.MaxLength = 32;
            this.newExerciseNameTextBox.Name = "newExerciseNameTextBox";
            this.newExerciseNameTextBox.Size = new System.Drawing.Size(600, 38);
            this.newExerciseNameTextBox.TabIndex = 0;
            this.newExerciseNameTextBox.TextChanged += new System.EventHandler(this.newExerciseNameTextBox_TextChanged);
            this.newExerciseNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.newExerciseNameTextBox_KeyPress);
            // 
            // newExerciseNameLabel
            // 
            this.newExerciseNameLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.newExerciseNameLabel.ForeColor = System.Drawing.Color.White;
            this.newExerciseNameLabel.Location = new System.Drawing.Point(100, 119);
            this.newExerciseNameLabel.Name = "newExerciseNameLabel";
            this.newExerciseNameLabel.Size = new System.Drawing.Size(380, 40);
            this.newExerciseNameLabel.Text = "newExerciseName";
            // 
            // _deleteButton
            // 
            this._deleteButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._deleteButton.Location = new System.Drawing.Point(297, 420);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(150, 56);
            this._deleteButton.TabIndex = 49;
            this._deleteButton.TabStop = false;
            this._deleteButton.Text = "delete";
            this._deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // excludeCheckBox
            // 
            this.excludeCheckBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.excludeCheckBox.ForeColor = System.Drawing.Color.White;
            this.excludeCheckBox.Location = new System.Drawing.Point(289, 270);
            this.excludeCheckBox.Name = "excludeCheckBox";
            this.excludeCheckBox.Size = new System.Drawing.Size(250, 40);
            this.excludeCheckBox.TabIndex = 2;
            this.excludeCheckBox.Text = "exclude";
            this.excludeCheckBox.CheckStateChanged += new System.EventHandler(this.excludeCheckBox_CheckStateChanged);
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "exerciseNParameters";
            // 
            // DateTimelabel
            // 
            this.DateTimelabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.DateTimelabel.ForeColor = System.Drawing.Color.White;
            this.DateTimelabel.Location = new System.Drawing.Point(627, 0);
            this.DateTimelabel.Name = "DateTimelabel";
            this.DateTimelabel.Size = new System.Drawing.Size(172, 24);
            this.DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // newExerciseNolabel
            // 
            this.newExerciseNolabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.newExerciseNolabel.ForeColor = System.Drawing.Color.White;
            this.newExerciseNolabel.Location = new System.Drawing.Point(100, 67);
            this.newExerciseNolabel.Name = "newExerciseNolabel";
            this.newExerciseNolabel.Size = new System.Drawing.Size(380, 40);
            this.newExerciseNolabel.Text = "newExerciseNumber";
            // 
            // __excerciseNoUpDown
            // 
            this.__excerciseNoUpDown.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Regular);
            this.__excerciseNoUpDown.Location = new System.Drawing.Point(496, 71);
            this.__excerciseNoUpDown.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.__excerciseNoUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.__excerciseNoUpDown.Name = "__excerciseNoUpDown";
            this.__excerciseNoUpDown.Size = new System.Drawing.Size(100, 36);
            this.__excerciseNoUpDown.TabIndex = 51;
            this.__excerciseNoUpDown.Value = new decimal(new int[] {
            12,
            0,
            0,
            0});
            // 
            // ProtocolsExercise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(657, 497);
            this.ControlBox = false;
            this.Controls.Add(this.__excerciseNoUpDown);
            this.Controls.Add(this.newExerciseNolabel);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.excludeCheckBox);
            this.Controls.Add(this.maskSampleTImeUnitLabel);
            this.Controls.Add(this.maskSampleTimeLabel);
            this.Controls.Add(this.__maskSampleTimeUpDown);
            this.Controls.Add(this.newExerciseNameTextBox);
            this.Controls.Add(this.newExerciseNameLabel);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._deleteButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProtocolsExercise";
            this.Text = "exerciseNParameters";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ProtocolsExercise_Load);
            this.ResumeLayout(false);
        }

        #endregion デザイナ
    }
}
