/*
 * Shows one protocol from the selected database in a borderless, maximized form: its name, four
 * timing values, twelve exercise steps and two option check boxes. The form is either read-only
 * or, in edit mode, offers Append and Save. The constructor builds the layout and two label grids.
 * protocolTextBox_TextChanged then fills every value from the protocol's entry in
 * AppStatus.Current.SelectedDatabase.Protocol_Data, and setting SelectedProtocol changes the text
 * box, which triggers that refresh. In edit mode, an exercise cell or Append opens
 * ProtocolsExercise at the shared ExerNumber index, takes back the edited protocol and redraws.
 * Save stores it through FormUtils.SaveProtocol, and exit turns the _hasSave and _hasInputChanges
 * flags into the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Tasks;
using MaskFit.Common;
using MaskFit.CustomControls;
using MaskFit.Properties;

namespace MaskFit.Forms.Database
{
    /// <summary>
    /// The protocol is not a constructor argument; it arrives through SelectedProtocol, and the
    /// DialogResult set on exit reports whether anything was saved.
    /// </summary>
    public class ProtocolsDetail : Form
    {
        private System.ComponentModel.IContainer components;

        private Label titleBarLabel;
        private Label infoLabel;
        private DataColumn dataColumn6;
        private Button _exitButton;
        private Label CurrentProtocolConboboxTitle_label;
        private DataColumn dataColumn5;
        private DataColumn dataColumn1;
        private DataColumn dataColumn2;
        private DataColumn dataColumn3;
        private DataColumn dataColumn4;
        private TextBox protocolTextBox;
        /// <summary>
        /// The exercise rows sit at slot j*6 + (row - 1), so column 0 holds slots 0–5 top to bottom
        /// and column 1 holds slots 6–11. The constructor writes slots 0 to 11, so
        /// Protocol.MaxExerciseCount must be at least 12.
        /// </summary>
        private MFLabelCell[] labelCells = new MFLabelCell[Protocol.MaxExerciseCount];
        private CheckBox use2SamplesCheckBox;
        private CheckBox stopImmediatelyCheckBox;
        private Label DateTimelabel;
        private Button _Savebutton;
        private Button _Appendbutton;
        /// <summary>
        /// Rounded wrappers around the plain buttons; the constructor toggles Visible and Enabled
        /// through these, not through the plain buttons.
        /// </summary>
        private MFRoundedButton saveButton;
        private MFRoundedButton appendButton;
        private MFRoundedButton exitButton;
        /// <summary>
        /// Each of these cells shows its number in label 1, between a caption in label 0 and a unit
        /// in label 2.
        /// </summary>
        private MFLabelCell nextTestInCell;
        private MFLabelCell ambientPurgeTimeCell;
        private MFLabelCell ambientSampleTimeCell;
        private MFLabelCell maskPurgeTimeCell;
        private DateTimeTask _datetimetask;
        /// <summary>
        /// True means read-only: inputs disabled, Save and Append hidden, exercise cells not
        /// clickable, and exit always returns OK.
        /// </summary>
        private bool _isDetail = true;
        private Protocol _selectedProtocol;
        /// <summary>
        /// Set when an exercise edit is accepted and cleared by Save; changing a check box alone
        /// sets neither flag.
        /// </summary>
        private bool _hasInputChanges = false;
        private bool _hasSave = false;
        //用于追加Exercise时，记录追加的个数，防止越界
        private int ExerNumber;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the fixed controls with placeholder texts; the constructor replaces these
        /// with resource strings and adds both label grids. protocolTextBox accepts at most 32
        /// characters.
        /// </summary>
        private void InitializeComponent()
        {
            titleBarLabel = new System.Windows.Forms.Label();
            infoLabel = new System.Windows.Forms.Label();
            CurrentProtocolConboboxTitle_label = new System.Windows.Forms.Label();
            dataColumn6 = new System.Data.DataColumn();
            _exitButton = new System.Windows.Forms.Button();
            dataColumn5 = new System.Data.DataColumn();
            dataColumn1 = new System.Data.DataColumn();
            dataColumn2 = new System.Data.DataColumn();
            dataColumn3 = new System.Data.DataColumn();
            dataColumn4 = new System.Data.DataColumn();
            protocolTextBox = new System.Windows.Forms.TextBox();
            use2SamplesCheckBox = new System.Windows.Forms.CheckBox();
            stopImmediatelyCheckBox = new System.Windows.Forms.CheckBox();
            DateTimelabel = new System.Windows.Forms.Label();
            _Savebutton = new System.Windows.Forms.Button();
            _Appendbutton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // titleBarLabel
            // 
            titleBarLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(9)), ((System.Byte)(147)), ((System.Byte)(219)));
            titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            titleBarLabel.ForeColor = System.Drawing.Color.White;
            titleBarLabel.Location = new System.Drawing.Point(0, 0);
            titleBarLabel.Name = "titleBarLabel";
            titleBarLabel.Size = new System.Drawing.Size(800, 25);
            titleBarLabel.Text = "protocolsDetail";
            // 
            // infoLabel
            // 
            infoLabel.BackColor = System.Drawing.Color.SteelBlue;
            infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            infoLabel.ForeColor = System.Drawing.Color.White;
            infoLabel.Location = new System.Drawing.Point(200, 35);
            infoLabel.Name = "infoLabel";
            infoLabel.Size = new System.Drawing.Size(400, 25);
            infoLabel.Text = "infoLabel";
            infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // CurrentProtocolConboboxTitle_label
            // 
            CurrentProtocolConboboxTitle_label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            CurrentProtocolConboboxTitle_label.ForeColor = System.Drawing.Color.White;
            CurrentProtocolConboboxTitle_label.Location = new System.Drawing.Point(25, 75);
            CurrentProtocolConboboxTitle_label.Name = "CurrentProtocolConboboxTitle_label";
            CurrentProtocolConboboxTitle_label.Size = new System.Drawing.Size(181, 28);
            CurrentProtocolConboboxTitle_label.Text = "ProtocolName";
            // 
            // dataColumn6
            // 
            dataColumn6.ColumnMapping = System.Data.MappingType.Element;
            dataColumn6.ColumnName = "";
            dataColumn6.DataType = typeof(string);
            dataColumn6.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn6.Expression = "";
            dataColumn6.Prefix = "";
            // 
            // _exitButton
            // 
            _exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            _exitButton.Location = new System.Drawing.Point(647, 421);
            _exitButton.Name = "_exitButton";
            _exitButton.Size = new System.Drawing.Size(150, 56);
            _exitButton.TabIndex = 115;
            _exitButton.TabStop = false;
            _exitButton.Text = "Exit";
            _exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // dataColumn5
            // 
            dataColumn5.ColumnMapping = System.Data.MappingType.Element;
            dataColumn5.ColumnName = "";
            dataColumn5.DataType = typeof(string);
            dataColumn5.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn5.Expression = "";
            dataColumn5.Prefix = "";
            // 
            // dataColumn1
            // 
            dataColumn1.ColumnMapping = System.Data.MappingType.Element;
            dataColumn1.ColumnName = "";
            dataColumn1.DataType = typeof(string);
            dataColumn1.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn1.Expression = "";
            dataColumn1.Prefix = "";
            // 
            // dataColumn2
            // 
            dataColumn2.ColumnMapping = System.Data.MappingType.Element;
            dataColumn2.ColumnName = "";
            dataColumn2.DataType = typeof(string);
            dataColumn2.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn2.Expression = "";
            dataColumn2.Prefix = "";
            // 
            // dataColumn3
            // 
            dataColumn3.ColumnMapping = System.Data.MappingType.Element;
            dataColumn3.ColumnName = "";
            dataColumn3.DataType = typeof(string);
            dataColumn3.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn3.Expression = "";
            dataColumn3.Prefix = "";
            // 
            // dataColumn4
            // 
            dataColumn4.ColumnMapping = System.Data.MappingType.Element;
            dataColumn4.ColumnName = "";
            dataColumn4.DataType = typeof(string);
            dataColumn4.DateTimeMode = System.Data.DataSetDateTime.UnspecifiedLocal;
            dataColumn4.Expression = "";
            dataColumn4.Prefix = "";
            // 
            // protocolTextBox
            // 
            protocolTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            protocolTextBox.Location = new System.Drawing.Point(212, 75);
            protocolTextBox.MaxLength = 32;
            protocolTextBox.Name = "protocolTextBox";
            protocolTextBox.Size = new System.Drawing.Size(560, 28);
            protocolTextBox.TabIndex = 0;
            protocolTextBox.TextChanged += new System.EventHandler(this.protocolTextBox_TextChanged);
            // 
            // use2SamplesCheckBox
            // 
            use2SamplesCheckBox.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            use2SamplesCheckBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            use2SamplesCheckBox.Location = new System.Drawing.Point(7, 396);
            use2SamplesCheckBox.Name = "use2SamplesCheckBox";
            use2SamplesCheckBox.Size = new System.Drawing.Size(588, 25);
            use2SamplesCheckBox.TabIndex = 2;
            use2SamplesCheckBox.Text = "use2Samples";
            // 
            // stopImmediatelyCheckBox
            // 
            stopImmediatelyCheckBox.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            stopImmediatelyCheckBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            stopImmediatelyCheckBox.Location = new System.Drawing.Point(7, 375);
            stopImmediatelyCheckBox.Name = "stopImmediatelyCheckBox";
            stopImmediatelyCheckBox.Size = new System.Drawing.Size(598, 22);
            stopImmediatelyCheckBox.TabIndex = 1;
            stopImmediatelyCheckBox.Text = "stopImmediately";
            // 
            // DateTimelabel
            // 
            DateTimelabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(9)), ((System.Byte)(147)), ((System.Byte)(219)));
            DateTimelabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            DateTimelabel.ForeColor = System.Drawing.Color.White;
            DateTimelabel.Location = new System.Drawing.Point(627, 0);
            DateTimelabel.Name = "DateTimelabel";
            DateTimelabel.Size = new System.Drawing.Size(172, 24);
            DateTimelabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Savebutton
            // 
            _Savebutton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            _Savebutton.Location = new System.Drawing.Point(343, 421);
            _Savebutton.Name = "_Savebutton";
            _Savebutton.Size = new System.Drawing.Size(150, 56);
            _Savebutton.TabIndex = 116;
            _Savebutton.Text = "SAVE";
            _Savebutton.Click += new System.EventHandler(this.Savebutton_Click);
            // 
            // _Appendbutton
            // 
            _Appendbutton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            _Appendbutton.Location = new System.Drawing.Point(495, 421);
            _Appendbutton.Name = "_Appendbutton";
            _Appendbutton.Size = new System.Drawing.Size(150, 56);
            _Appendbutton.TabIndex = 121;
            _Appendbutton.Text = "APPEND";
            _Appendbutton.Click += new System.EventHandler(this.Appendbutton_Click);
            // 
            // ProtocolsDetail
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(21)), ((System.Byte)(58)));

            this.ClientSize = new System.Drawing.Size(657, 480);

            this.ControlBox = false;
            this.Controls.Add(_Appendbutton);
            this.Controls.Add(_Savebutton);
            this.Controls.Add(DateTimelabel);
            this.Controls.Add(use2SamplesCheckBox);
            this.Controls.Add(stopImmediatelyCheckBox);
            this.Controls.Add(titleBarLabel);
            this.Controls.Add(infoLabel);
            this.Controls.Add(CurrentProtocolConboboxTitle_label);
            this.Controls.Add(_exitButton);
            this.Controls.Add(protocolTextBox);

            this.FormBorderStyle = FormBorderStyle.None;

            this.Name = "ProtocolsDetail";
            this.Text = "ProtocolsDetail";
            this.WindowState = FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// With FormBorderStyle.None there is no system caption, so the text is kept in
        /// titleBarLabel. This also means InitializeComponent's final this.Text assignment lands on
        /// that label. The getter returns null while the label does not yet exist.
        /// </summary>
        public override string Text
        {
            get
            {
                return this.titleBarLabel == null ? null : this.titleBarLabel.Text;
            }
            set
            {
                this.titleBarLabel.Text = value;
            }
        }

        /// <summary>
        /// The value must not be null, since its ProtocolName is read. Writing the name raises
        /// TextChanged only when it differs from the current text, and that event is what redraws
        /// all the fields.
        /// </summary>
        public Protocol SelectedProtocol
        {
            get
            {
                return this._selectedProtocol;
            }
            set
            {
                MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
                this._selectedProtocol = value;
                protocolTextBox.Text = value.ProtocolName;
            }
        }

        /// <summary>
        /// The wait cursor shows while the grids are built, and the cursor is hidden again at the
        /// end.
        /// </summary>
        public ProtocolsDetail(bool isDetail)
        {
            InitializeComponent();
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;
            _isDetail = isDetail;
            this.infoLabel.Text = MaskFit.Properties.Resources.ProtocolDetails;
            this.CurrentProtocolConboboxTitle_label.Text = MaskFit.Properties.Resources.ProtocolName;
            this._exitButton.Text = MaskFit.Properties.Resources.BTN_Exit;
            exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += new EventHandler(this.exitButton_Click);
            this._Savebutton.Text = MaskFit.Properties.Resources.BTN_Save;
            saveButton = new MFRoundedButton(_Savebutton, true);
            saveButton.Click += new System.EventHandler(this.Savebutton_Click);
            this._Appendbutton.Text = MaskFit.Properties.Resources.BTN_Append;
            appendButton = new MFRoundedButton(_Appendbutton, true);
            appendButton.Click += new System.EventHandler(this.Appendbutton_Click);


            this.stopImmediatelyCheckBox.Text = MaskFit.Properties.Resources.TEXT_StopImmediately;
            this.use2SamplesCheckBox.Text = MaskFit.Properties.Resources.TEXT_Use2Samples;
            // A 2 x 2 grid of timing values. Each cell has a caption label, a value label (index
            // 1) and a unit label. The captions below are reset from the loop's 14pt to 8pt.
            MFLabelGrid protocolInfoGrid = new MFLabelGrid();
            protocolInfoGrid.Location = new Point(19, 115);
            protocolInfoGrid.ColumnCount = 2;
            protocolInfoGrid.RowCount = 2;
            for (int j = 0; j < 2; j++) {
                for (int i = 0; i < 2; i++) {
                    MFLabelCell cell = new MFLabelCell();
                    cell.Size = new Size(380, 26);
                    cell.TopMargin = 2;
                    cell.BottomMargin = 0;
                    cell.AddLabel(10, 180);
                    cell.AddLabel(10, 90);
                    cell.AddLabel(10, 70);
                    cell.GetLabel(0).Font = new Font("Segoe UI", 14F, FontStyle.Bold);
                    cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                    cell.GetLabel(2).TextAlign = ContentAlignment.TopCenter;
                    protocolInfoGrid.SetCell(i, j, cell);
                }
            }
            // GetCell takes the same (first, second) order as SetCell(i, j). Next test and ambient
            // sample share first index 0; mask purge and ambient purge share first index 1.
            nextTestInCell = protocolInfoGrid.GetCell(0, 0);
            nextTestInCell.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            nextTestInCell.GetLabel(0).Text = MaskFit.Properties.Resources.NextTestIn;
            nextTestInCell.GetLabel(2).Text = Resources.UNIT_Month;
            ambientSampleTimeCell = protocolInfoGrid.GetCell(0, 1);
            ambientSampleTimeCell.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            ambientSampleTimeCell.GetLabel(0).Text = MaskFit.Properties.Resources.AmbientSampleTime;
            ambientSampleTimeCell.GetLabel(2).Text = Resources.UNIT_Second;
            maskPurgeTimeCell = protocolInfoGrid.GetCell(1, 0);
            maskPurgeTimeCell.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            maskPurgeTimeCell.GetLabel(0).Text = MaskFit.Properties.Resources.MaskPurgeTime;
            maskPurgeTimeCell.GetLabel(2).Text = Resources.UNIT_Second;
            ambientPurgeTimeCell = protocolInfoGrid.GetCell(1, 1);
            ambientPurgeTimeCell.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            ambientPurgeTimeCell.GetLabel(0).Text = MaskFit.Properties.Resources.AmbientPurgeTime;
            ambientPurgeTimeCell.GetLabel(2).Text = Resources.UNIT_Second;
            this.Controls.Add(protocolInfoGrid);

            // RowCount is 7 and the first SetCell index runs 0–6, so index 0 is a taller header
            // cell in each column and indexes 1–6 are exercise rows.
            MFLabelGrid exerciseGrid = new MFLabelGrid();
            exerciseGrid.Location = new Point(19, 175);
            exerciseGrid.ColumnCount = 2;
            exerciseGrid.RowCount = 7;
            for (int i = 0; i < 2; i++) {
                MFLabelCell cell = new MFLabelCell();
                cell.Size = new Size(380, 34);
                cell.TopMargin = 2;
                cell.BottomMargin = 0;
                cell.AddLabel(10, 180);
                cell.AddLabel(10, 90);
                cell.AddLabel(10, 70);
                cell.GetLabel(0).Font = new Font("Segoe UI", 14F, FontStyle.Bold);
                cell.GetLabel(0).Text = MaskFit.Properties.Resources.ExercizeName;
                // The header's sample-time caption uses 10pt for LocalId 1041 and 2052 and 8pt
                // otherwise.
                if (AppStatus.Current.LocalId == "1041") {
                    cell.GetLabel(1).Font = new Font("Segoe UI", 10F, FontStyle.Bold);
                } else if (AppStatus.Current.LocalId == "2052") {
                    cell.GetLabel(1).Font = new Font("Segoe UI", 10F, FontStyle.Bold);
                } else {
                    cell.GetLabel(1).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
                }
                cell.GetLabel(1).Text = MaskFit.Properties.Resources.TTL_SampleTime;
                cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                cell.GetLabel(2).Font = new Font("Segoe UI", 8F, FontStyle.Bold);
                cell.GetLabel(2).Text = MaskFit.Properties.Resources.TTL_Excl;
                cell.GetLabel(2).TextAlign = ContentAlignment.TopCenter;
                exerciseGrid.SetCell(0, i, cell);
            }
            for (int j = 0; j < 2; j++) {
                for (int i = 1; i < 7; i++) {
                    MFLabelCell cell = new MFLabelCell();
                    cell.Size = new Size(380, 26);
                    cell.TopMargin = 2;
                    cell.BottomMargin = 2;
                    cell.AddLabel(10, 180);
                    cell.AddLabel(10, 90);
                    cell.AddLabel(10, 70);
                    cell.GetLabel(1).TextAlign = ContentAlignment.TopCenter;
                    cell.GetLabel(2).TextAlign = ContentAlignment.TopCenter;
                    // Only edit mode makes the exercise rows clickable.
                    if (!isDetail) {
                        cell.Click += new EventHandler(this.exerciseCell_Click);
                    }
                    exerciseGrid.SetCell(i, j, cell);
                    // Example: row i = 1 in column j = 1 gives slot 6, the top of the right
                    // column, and row 6 in column 0 gives slot 5. Tag stores the same slot number.
                    labelCells[j * 6 + i - 1] = cell;
                    cell.Tag = j * 6 + i - 1;
                }
            }
            exerciseGrid.SetHorizontalGrid(0, true);
            exerciseGrid.SetHorizontalGrid(1, true);
            exerciseGrid.SetHorizontalGrid(7, true);
            exerciseGrid.SetVerticalGrid(1, true);
            this.Controls.Add(exerciseGrid);

            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
            // Edit mode still locks the name box and starts with Save disabled until an exercise
            // edit is accepted. Invalidate makes the wrapper repaint in its new state.
            if (isDetail) {
                protocolTextBox.Enabled = false;
                stopImmediatelyCheckBox.Enabled = false;
                use2SamplesCheckBox.Enabled = false;
                saveButton.Visible = false;
                appendButton.Visible = false;
            } else {
                protocolTextBox.Enabled = false;
                saveButton.Enabled = false;
                saveButton.Invalidate();
            }
            if (this._selectedProtocol != null) {
                protocolTextBox.Text = this._selectedProtocol.ProtocolName;
            }
            // The clock task writes each tick into DateTimelabel until exitButton_Click stops it.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();
            FormUtils.setDisplayStartTime();
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }

        /// <summary>
        /// Opens the exercise editor at the shared ExerNumber index, as Append does. On OK it
        /// adopts the returned protocol and index and calls protocolTextBox_TextChanged directly,
        /// because the protocol name may be unchanged and the event would then not fire. It then
        /// advances the index and enables Save.
        /// </summary>
        private void exerciseCell_Click(object sender, System.EventArgs e)
        {
            ProtocolsExercise ExcersizeForm = new ProtocolsExercise();
            ExcersizeForm.SelectedProtocol = this._selectedProtocol;
            ExcersizeForm.exerciseIndex = this.ExerNumber;
            if (ExcersizeForm.ShowDialog() == DialogResult.OK) {
                this._selectedProtocol = ExcersizeForm.SelectedProtocol;
                this.ExerNumber = ExcersizeForm.exerciseIndex;
                this.protocolTextBox_TextChanged(sender, e);
                // Example: with steps 0–11, a returned index of 11 becomes 12 and is pulled back
                // to 11.
                this.ExerNumber++;
                if (this.ExerNumber > 11)
                {
                    this.ExerNumber = 11;
                }
                this._hasInputChanges = true;
                this.saveButton.Enabled = true;
                this.saveButton.Invalidate();
            }
        }

        /// <summary>
        /// Same flow as exerciseCell_Click: edit at ExerNumber, redraw, advance with the clamp at
        /// 11, enable Save.
        /// </summary>
        private void Appendbutton_Click(object sender, System.EventArgs e)
        {
            ProtocolsExercise ExcersizeForm = new ProtocolsExercise();
            ExcersizeForm.SelectedProtocol = this._selectedProtocol;
            ExcersizeForm.exerciseIndex = this.ExerNumber;
            if (ExcersizeForm.ShowDialog() == DialogResult.OK) {
                this._selectedProtocol = ExcersizeForm.SelectedProtocol;
                this.ExerNumber = ExcersizeForm.exerciseIndex;
                this.protocolTextBox_TextChanged(sender, e);
                this.ExerNumber++;
                if (this.ExerNumber > 11)
                {
                    this.ExerNumber = 11;
                }
                this._hasInputChanges = true;
                this.saveButton.Enabled = true;
                this.saveButton.Invalidate();
            }
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) {
                return;
            }
            // Edit mode asks for confirmation when nothing was saved or edits followed the last
            // save. The result is OK once
            // any save has happened, so the caller can tell that the database changed. Read-only
            // mode always returns OK.
            if (!_isDetail) {
                if ((!_hasSave || _hasInputChanges) && !FormUtils.ConfirmDisposeChanges()) {
                    return;
                }
                if (_hasSave) {
                    this.DialogResult = DialogResult.OK;
                }
                else {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else {
                this.DialogResult = DialogResult.OK;
            }
            // Stopping the clock before Close ends the ticks that write into DateTimelabel.
            _datetimetask.Stop();
            _datetimetask = null;
            this.Close();
        }

        /// <summary>
        /// Redraws every value from the database's entry for SelectedProtocol, found with IndexOf
        /// in Protocol_Data. When the index is -1, every cell shows "-", stop-immediately is
        /// unchecked and _selectedProtocol becomes null. When the protocol is found, the list entry
        /// is displayed and stored back into _selectedProtocol.
        /// </summary>
        private void protocolTextBox_TextChanged(object sender, EventArgs e)
        {
            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;

            var protocol = database.Protocol_Data.IndexOf(SelectedProtocol);
            if (protocol < 0 || protocol > database.Protocol_Data.Count) {
                nextTestInCell.GetLabel(1).Text = "-";
                ambientPurgeTimeCell.GetLabel(1).Text = "-";
                ambientSampleTimeCell.GetLabel(1).Text = "-";
                maskPurgeTimeCell.GetLabel(1).Text = "-";
                // Dashes go into all MaxExerciseCount slots, not only the twelve that the found
                // branch fills.
                for (int i = 0; i < Protocol.MaxExerciseCount; i ++) {
                    MFLabelCell listItem = labelCells[i];
                    listItem.GetLabel(0).Text = "-";
                    listItem.GetLabel(1).Text = "-";
                    listItem.GetLabel(2).Text = "-";
                }
                stopImmediatelyCheckBox.Checked = false;
                use2SamplesCheckBox.Capture = false;
                _selectedProtocol = null;
            } else {
                Protocol selectedProtocol = database.Protocol_Data[protocol];
                nextTestInCell.GetLabel(1).Text = selectedProtocol.Period.ToString();
                ambientPurgeTimeCell.GetLabel(1).Text = selectedProtocol.AmbientPurge.ToString();
                ambientSampleTimeCell.GetLabel(1).Text = selectedProtocol.AmbientSample.ToString();
                maskPurgeTimeCell.GetLabel(1).Text = selectedProtocol.MaskPurge.ToString();
                // Left column: slot i shows step i*2, numbered i*2+1, so slots 0–5 show steps
                // numbered 1, 3, 5, 7, 9 and 11. A step with an empty Exercise shows dashes.
                for (int i = 0; i < 6; i++) {
                    MFLabelCell listItem = labelCells[i];
                    if (string.IsNullOrEmpty(selectedProtocol.Step[i * 2].Exercise)) {
                        listItem.GetLabel(0).Text = "-";
                        listItem.GetLabel(1).Text = "-";
                        listItem.GetLabel(2).Text = "-";
                    } else {
                        // Names over 20 characters drop to 8pt. The shown name is cut to 24
                        // characters for LocalId 1041 and 2052 and to 30 otherwise.
                        if (selectedProtocol.Step[i * 2].Exercise.Length > 20) {
                            listItem.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Regular);
                        } else { 
                            listItem.GetLabel(0).Font = new Font("Segoe UI", 10F, FontStyle.Regular);
                        }
                        if (AppStatus.Current.LocalId == "1041") {
                            listItem.GetLabel(0).Text = ((i * 2) + 1).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[i * 2].Exercise), 24);
                        } else if (AppStatus.Current.LocalId == "2052") {
                            listItem.GetLabel(0).Text = ((i * 2) + 1).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[i * 2].Exercise), 24);
                        } else { 
                            listItem.GetLabel(0).Text = ((i * 2) + 1).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[i * 2].Exercise), 30);
                        }
                        listItem.GetLabel(1).Text = selectedProtocol.Step[i * 2].MaskSample.ToString();
                        listItem.GetLabel(2).Text = selectedProtocol.Step[i * 2].Exclude ? MaskFit.Properties.Resources.BTN_Yes : MaskFit.Properties.Resources.BTN_No;
                    }
                }
                // The right column fills bottom-up. i = 0 puts step index 11, numbered 12, in slot
                // 11 at the bottom; i = 5 puts step index 1, numbered 2, in slot 6 at the top.
                // Each row thus pairs an odd number on the left with the next even one on the
                // right, from 1|2 down to 11|12.
                for (int i = 0; i < 6; i++)
                {
                    MFLabelCell listItem = labelCells[11 - (i)];
                    if (string.IsNullOrEmpty(selectedProtocol.Step[11 - (i * 2)].Exercise))
                    {
                        listItem.GetLabel(0).Text = "-";
                        listItem.GetLabel(1).Text = "-";
                        listItem.GetLabel(2).Text = "-";
                    }
                    else
                    {
                        if (selectedProtocol.Step[11 - (i * 2)].Exercise.Length > 20)
                        {
                            listItem.GetLabel(0).Font = new Font("Segoe UI", 8F, FontStyle.Regular);
                        } 
                        else 
                        { 
                            listItem.GetLabel(0).Font = new Font("Segoe UI", 10F, FontStyle.Regular);
                        }
                        if (AppStatus.Current.LocalId == "1041") 
                        {
                            listItem.GetLabel(0).Text = (12 - (i*2)).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[11 - (i * 2)].Exercise), 24);
                        }
                        else if (AppStatus.Current.LocalId == "2052")
                        {
                            listItem.GetLabel(0).Text = (12 - (i * 2)).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[11 - (i * 2)].Exercise), 24);
                        }
                        else 
                        {
                            listItem.GetLabel(0).Text = (12 - (i * 2)).ToString("##") + ":" + Utils.StrCut(Exercise.DisplayNameForExercise(selectedProtocol.Step[11 - (i * 2)].Exercise), 30);
                        }
                        listItem.GetLabel(1).Text = selectedProtocol.Step[11 - (i * 2)].MaskSample.ToString();
                        listItem.GetLabel(2).Text = selectedProtocol.Step[11 - (i * 2)].Exclude ? MaskFit.Properties.Resources.BTN_Yes : MaskFit.Properties.Resources.BTN_No;
                    }
                }
                stopImmediatelyCheckBox.Checked = selectedProtocol.EndOnExFitFactorFail;
                // Only Algorithm 1 checks the two-sample box. Savebutton_Click writes back 1 or 0,
                // so any other value shows unchecked and becomes 0 on the next save.
                use2SamplesCheckBox.Checked = (1 == selectedProtocol.Algorithm);
                _selectedProtocol = selectedProtocol;
            }
        }

        /// <summary>
        /// Repeats the FormUtils.setDisplayStartTime call that the constructor makes, so it runs
        /// both when the form opens and when it closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Expects _selectedProtocol to be set. The check boxes are not bound to the protocol, so
        /// their state is copied in here just before saving. Afterwards _hasSave is true and
        /// _hasInputChanges false, so exiting without further edits skips the confirmation and
        /// returns OK.
        /// </summary>
        private void Savebutton_Click(object sender, System.EventArgs e)
        {
            MaskFit.Models.Database.Database database = AppStatus.Current.SelectedDatabase;
            _selectedProtocol.EndOnExFitFactorFail = this.stopImmediatelyCheckBox.Checked;
            _selectedProtocol.Algorithm = this.use2SamplesCheckBox.Checked ? 1 : 0;
            FormUtils.SaveProtocol(_selectedProtocol, database, false, true);
            _hasInputChanges = false;
            _hasSave = true;
        }
    }
}
