/*
 * Provides a full-screen dialog for entering a respirator (manufacturer, model, type and pass
 * value) and saving it into the selected database. Typing in any text box sets a change flag and
 * re-runs field validation, which enables or disables the save button. Saving shows a
 * confirmation, rejects entries that match an existing database record, and then writes the record
 * through FormUtils. The validation flags on the form decide which fields flash during error
 * indication. A DateTimeTask updates the clock label until the form is saved or exited, and the
 * caller reads NewEntry after a DialogResult of OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Forms.Common;
using MaskFit.Properties;
using MaskFit.Tasks;

namespace MaskFit.Forms.Database
{
    public class RespiratorsEdit : MaskFitForm
    {
        #region Designer Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button _saveButton;
        private System.Windows.Forms.Button _exitButton;
        private System.Windows.Forms.Label titleBarLabel;
        private System.Windows.Forms.Label infoLabel;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.TextBox manufacturerTextBox;
        private System.Windows.Forms.Label manufacturerLabel;
        private System.Windows.Forms.TextBox passValueTextBox;
        private System.Windows.Forms.Label passValueLabel;
        private System.Windows.Forms.TextBox typeTextBox;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.TextBox modelTextBox;
        private System.Windows.Forms.Label modelLabel;
        private System.Windows.Forms.Label DateTimelabel;
        private System.Windows.Forms.CheckBox N95_checkBox;

        #endregion

        private MFRoundedButton exitButton;
        private MFRoundedButton saveButton;
        /// <summary>
        /// Settings captured at construction; when ModelSel is true, the N95 check box is shown,
        /// its state is stored in the respirator's Class, and duplicate detection also compares
        /// Class.
        /// </summary>
        private ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;
        #region Fields
               
        /// <summary>
        /// The record built from the text boxes on save; it is the object returned through
        /// NewEntry.
        /// </summary>
        private Respirator _editingRespirator;        
        private bool _isNew;        
        /// <summary>
        /// Stays false until a text box changes; while false, validateAllFields reports invalid and
        /// exit skips the discard confirmation.
        /// </summary>
        private bool _hasInputChanges;

        // error field attributes
        private bool manufacturerHasError = false;
        /// <summary>
        /// These flags are written by validateAllFields and saveButton_Click and read by
        /// errorIndicationEventHandler to choose which fields to recolor.
        /// </summary>
        private bool modelHasError = false;
        private bool typeHasError = false;
        private bool passValueError = false;
        private ErrorIndicationTask errorIndicationTask = null;
        private DateTimeTask _datetimetask;
        #endregion

        #region Designer

        /// <summary>
        /// Releases the container that owns the input panel before the base form disposes its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-pixel layout; the closing this.Text assignment goes through the
        /// overridden Text property, so the title bar shows "RespiratorsEdit" rather than
        /// "respiratorsEdit".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._saveButton = new System.Windows.Forms.Button();
            this._exitButton = new System.Windows.Forms.Button();
            this.titleBarLabel = new System.Windows.Forms.Label();
            this.infoLabel = new System.Windows.Forms.Label();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.manufacturerTextBox = new System.Windows.Forms.TextBox();
            this.manufacturerLabel = new System.Windows.Forms.Label();
            this.passValueTextBox = new System.Windows.Forms.TextBox();
            this.passValueLabel = new System.Windows.Forms.Label();
            this.typeTextBox = new System.Windows.Forms.TextBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.modelTextBox = new System.Windows.Forms.TextBox();
            this.modelLabel = new System.Windows.Forms.Label();
            this.DateTimelabel = new System.Windows.Forms.Label();
            this.N95_checkBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // _saveButton
            // 
            this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._saveButton.Location = new System.Drawing.Point(5, 421);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(150, 56);
            this._saveButton.TabIndex = 101;
            this._saveButton.TabStop = false;
            this._saveButton.Text = "save";
            this._saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // _exitButton
            // 
            this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._exitButton.Location = new System.Drawing.Point(647, 421);
            this._exitButton.Name = "_exitButton";
            this._exitButton.Size = new System.Drawing.Size(150, 56);
            this._exitButton.TabIndex = 102;
            this._exitButton.TabStop = false;
            this._exitButton.Text = "exit";
            this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
            // 
            // titleBarLabel
            // 
            this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
            this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.titleBarLabel.ForeColor = System.Drawing.Color.White;
            this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
            this.titleBarLabel.Name = "titleBarLabel";
            this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
            this.titleBarLabel.Text = "respiratorsEdit";
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.SteelBlue;
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.infoLabel.ForeColor = System.Drawing.Color.White;
            this.infoLabel.Location = new System.Drawing.Point(200, 35);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.Size = new System.Drawing.Size(400, 25);
            this.infoLabel.Text = "infoLabel";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // manufacturerTextBox
            // 
            this.manufacturerTextBox.BackColor = System.Drawing.Color.White;
            this.manufacturerTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturerTextBox.ForeColor = System.Drawing.Color.Black;
            this.manufacturerTextBox.Location = new System.Drawing.Point(40, 187);
            this.manufacturerTextBox.MaxLength = 32;
            this.manufacturerTextBox.Name = "manufacturerTextBox";
            this.manufacturerTextBox.Size = new System.Drawing.Size(180, 28);
            this.manufacturerTextBox.TabIndex = 0;
            this.manufacturerTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.manufacturerTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.manufacturerTextBox_KeyPress);
            // 
            // manufacturerLabel
            // 
            this.manufacturerLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.manufacturerLabel.ForeColor = System.Drawing.Color.White;
            this.manufacturerLabel.Location = new System.Drawing.Point(40, 159);
            this.manufacturerLabel.Name = "manufacturerLabel";
            this.manufacturerLabel.Size = new System.Drawing.Size(180, 25);
            this.manufacturerLabel.Text = "manufacturer";
            // 
            // passValueTextBox
            // 
            this.passValueTextBox.BackColor = System.Drawing.Color.White;
            this.passValueTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.passValueTextBox.ForeColor = System.Drawing.Color.Black;
            this.passValueTextBox.Location = new System.Drawing.Point(580, 187);
            this.passValueTextBox.MaxLength = 32;
            this.passValueTextBox.Name = "passValueTextBox";
            this.passValueTextBox.Size = new System.Drawing.Size(180, 28);
            this.passValueTextBox.TabIndex = 3;
            this.passValueTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.passValueTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.passValueTextBox_KeyPress);
            // 
            // passValueLabel
            // 
            this.passValueLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.passValueLabel.ForeColor = System.Drawing.Color.White;
            this.passValueLabel.Location = new System.Drawing.Point(580, 159);
            this.passValueLabel.Name = "passValueLabel";
            this.passValueLabel.Size = new System.Drawing.Size(180, 25);
            this.passValueLabel.Text = "passValue";
            // 
            // typeTextBox
            // 
            this.typeTextBox.BackColor = System.Drawing.Color.White;
            this.typeTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.typeTextBox.ForeColor = System.Drawing.Color.Black;
            this.typeTextBox.Location = new System.Drawing.Point(400, 187);
            this.typeTextBox.MaxLength = 32;
            this.typeTextBox.Name = "typeTextBox";
            this.typeTextBox.Size = new System.Drawing.Size(180, 28);
            this.typeTextBox.TabIndex = 2;
            this.typeTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.typeTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.typeTextBox_KeyPress);
            // 
            // typeLabel
            // 
            this.typeLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.typeLabel.ForeColor = System.Drawing.Color.White;
            this.typeLabel.Location = new System.Drawing.Point(400, 159);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Size = new System.Drawing.Size(180, 25);
            this.typeLabel.Text = "type";
            // 
            // modelTextBox
            // 
            this.modelTextBox.BackColor = System.Drawing.Color.White;
            this.modelTextBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.modelTextBox.ForeColor = System.Drawing.Color.Black;
            this.modelTextBox.Location = new System.Drawing.Point(220, 187);
            this.modelTextBox.MaxLength = 32;
            this.modelTextBox.Name = "modelTextBox";
            this.modelTextBox.Size = new System.Drawing.Size(180, 28);
            this.modelTextBox.TabIndex = 1;
            this.modelTextBox.TextChanged += new System.EventHandler(this.textBox_TextChanged);
            this.modelTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.modelTextBox_KeyPress);
            // 
            // modelLabel
            // 
            this.modelLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.modelLabel.ForeColor = System.Drawing.Color.White;
            this.modelLabel.Location = new System.Drawing.Point(220, 159);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(180, 25);
            this.modelLabel.Text = "model";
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
            // N95_checkBox
            // 
            this.N95_checkBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
            this.N95_checkBox.ForeColor = System.Drawing.Color.White;
            this.N95_checkBox.Location = new System.Drawing.Point(67, 231);
            this.N95_checkBox.Name = "N95_checkBox";
            this.N95_checkBox.Size = new System.Drawing.Size(476, 26);
            this.N95_checkBox.TabIndex = 105;
            this.N95_checkBox.Text = "Filter efficiency less than 99%(N95 required)";
            this.N95_checkBox.Visible = false;
            // 
            // RespiratorsEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(808, 480);
            this.ControlBox = false;
            this.Controls.Add(this.N95_checkBox);
            this.Controls.Add(this.DateTimelabel);
            this.Controls.Add(this.modelTextBox);
            this.Controls.Add(this.modelLabel);
            this.Controls.Add(this.typeTextBox);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.passValueTextBox);
            this.Controls.Add(this.passValueLabel);
            this.Controls.Add(this.manufacturerTextBox);
            this.Controls.Add(this.manufacturerLabel);
            this.Controls.Add(this._saveButton);
            this.Controls.Add(this._exitButton);
            this.Controls.Add(this.titleBarLabel);
            this.Controls.Add(this.infoLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RespiratorsEdit";
            this.Text = "RespiratorsEdit";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructors

        public RespiratorsEdit(bool isNew)
        {
            InitializeComponent();

            // Show the wait cursor
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            isNew = true;
            
            // Any locale id other than "1033" gets a taller info label.
            if (AppStatus.Current.LocalId != "1033")
            {
                infoLabel.Height = 45;
            }
            //Label
            manufacturerLabel.Text = Resources.Manufacturer;
            modelLabel.Text = Resources.Model;
            typeLabel.Text = Resources.Type;
            passValueLabel.Text = Resources.PassValue;
            _exitButton.Text = Resources.BTN_Exit;
            // Each plain button is wrapped in an MFRoundedButton, and the wrapper gets its own
            // Click handler besides the one wired in InitializeComponent.
            exitButton = new MFRoundedButton(_exitButton, true);
            this.exitButton.Click += new EventHandler(exitButton_Click);
            saveButton = new MFRoundedButton(_saveButton, true);
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this.saveButton.Enabled = false;            
            this.saveButton.Invalidate();

            if (AF9Model.ModelSel)
            {
                N95_checkBox.Visible = true;
                N95_checkBox.Text = Resources.TEXT_N95;
            }

            _isNew = isNew;
            if (isNew)
            {
                saveButton.Text = Resources.BTN_Save;
                infoLabel.Text = Resources.MSG_NewRespirator;
                _editingRespirator = new Respirator();
            }
            else
            {
                saveButton.Text = Resources.BTN_Save;
            }

            _hasInputChanges = false;
            // _hasInputChanges was just cleared, so this always evaluates to false and save starts
            // disabled.
            saveButton.Enabled = validateAllFields();
            inputPanel1.Enabled = false;
            var InputPanel = new Models.InputPanel();
            InputPanel.SetInputPanel(320, 230);

            // The tick handler writes the current time text into DateTimelabel; the task is
            // stopped in both the save and exit paths.
            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
            _datetimetask.Start();
            FormUtils.setDisplayStartTime();

            // Set cursor as hide
            Cursor.Current = Cursors.Default;
            Cursor.Hide();


        }
        #endregion

        #region Events

        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }
        /// <summary>
        /// Maps the form's Text onto the title bar label; the getter returns null while that label
        /// has not been created yet, but the setter expects it to exist.
        /// </summary>
        public override string Text
        {
            get { return titleBarLabel == null ? null : titleBarLabel.Text; }
            set { titleBarLabel.Text = value; }
        }

        // new respirator to return while exit
        public Respirator NewEntry
        {
            get
            {
                return _editingRespirator;
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Returns true only when the user has edited something and every field passes:
        /// manufacturer, model and type must be non-blank after trimming, and the pass value must
        /// parse as a decimal. For example, a pass value of "100" passes and "abc" sets
        /// passValueError. The error flags are updated even when the result is false.
        /// </summary>
        private bool validateAllFields()
        {
            // flag required fields
            manufacturerHasError = string.IsNullOrEmpty(manufacturerTextBox.Text.Trim());
            modelHasError = string.IsNullOrEmpty(modelTextBox.Text.Trim());
            typeHasError = string.IsNullOrEmpty(typeTextBox.Text.Trim());
            try
            {
                decimal.Parse(passValueTextBox.Text.Trim());
                passValueError = false;
            }
            catch
            {
                passValueError = true;
            }           

            var  isValid = !manufacturerHasError && !typeHasError && !modelHasError && !passValueError;
            // Check changes
            if (_hasInputChanges)
            {
                return isValid;
            }
            return false;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Returns early while FormUtils reports that clicks are blocked.
            if (FormUtils.IsDisableClick())
            {
                return;
            }

            // Clears the flags left by validateAllFields so that only the blank fields found below
            // are highlighted.
            manufacturerHasError = false;
            modelHasError = false;
            typeHasError = false;
            passValueError = false;

            // Collects the names of the blank fields joined by ", ", for example "Manufacturer,
            // Style" when only those two are empty; here it is only tested for being empty. Pass
            // value is checked only for blankness, not parsed.
            string errors = "";
            if (string.IsNullOrEmpty(manufacturerTextBox.Text.Trim()))
            {
                errors = errors + Resources.Manufacturer;
                manufacturerHasError = true;
            }
            if (string.IsNullOrEmpty(modelTextBox.Text.Trim()))
            {
                if (errors != "")
                {
                    errors = errors + ", ";
                }
                errors = errors + Resources.Model;
                modelHasError = true;
            }
            if (string.IsNullOrEmpty(typeTextBox.Text.Trim()))
            {
                if (errors != "")
                {
                    errors = errors + ", ";
                }
                errors = errors + Resources.Style;
                typeHasError = true;
            }
            if (string.IsNullOrEmpty(passValueTextBox.Text.Trim()))
            {
                if (errors != "")
                {
                    errors = errors + ", ";
                }

                errors = errors + Resources.PassValue;
                passValueError = true;
            }

            if (errors != "")
            {
                // Starts a task that raises ErrorIndication events, and
                // errorIndicationEventHandler recolors the flagged fields on each event.
                errorIndicationTask = new ErrorIndicationTask(500, 3);
                errorIndicationTask.ErrorIndication += errorIndicationEventHandler;
                errorIndicationTask.Start();
                return;
            }
            string title = Resources.CAP_BrandName;
            string message = Resources.TEXT_SureToSave;
            string detail = "";

            // set the new respirator
            _editingRespirator.Manufacturer = manufacturerTextBox.Text.Trim();
            _editingRespirator.Model = modelTextBox.Text.Trim();
            _editingRespirator.MaskStyle = typeTextBox.Text.Trim();
            // Parsed as decimal and converted to double, so "100.0" and "100" store the same level
            // and compare equal in the duplicate check.
            _editingRespirator.FitFactorPassLevel = (double)decimal.Parse(passValueTextBox.Text.Trim());
            _editingRespirator.Approval = "";
            _editingRespirator.Description = _editingRespirator.DisplayName;
            _editingRespirator.DbInfo = "";
            _editingRespirator.Future2 = "";
            if (AF9Model.ModelSel)
            {
                _editingRespirator.Class = N95_checkBox.Checked;
            }
            detail = _editingRespirator.DisplayName;
            DialogResult result = MessagePanel.Show(message, title, detail,
                                                 MessagePanelButtons.YesNo, MessageBoxIcon.Question,
                                                 MessageBoxDefaultButton.Button2);

            // Any answer other than Yes leaves the form open with its input unchanged.
            if (result != DialogResult.Yes)
                return;


            // check for duplication
            Models.Database.Database db = AppStatus.Current.SelectedDatabase;
            // The duplicate check runs after the user confirms. Text fields match
            // case-insensitively through ToUpper, so "abc" and "ABC" collide, while the pass level
            // must be exactly equal. The first match shows a message and stops the save.
            for (int i = 0; i < db.Respirator_Data.Count; i++)
            {
                if (AF9Model.ModelSel)
                {
                    if ((db.Respirator_Data[i].Manufacturer.ToUpper() == _editingRespirator.Manufacturer.ToUpper()) &&
                      (db.Respirator_Data[i].Model.ToUpper() == _editingRespirator.Model.ToUpper()) &&
                      (db.Respirator_Data[i].MaskStyle.ToUpper() == _editingRespirator.MaskStyle.ToUpper()) &&
                      (db.Respirator_Data[i].FitFactorPassLevel == _editingRespirator.FitFactorPassLevel) &&
                      (db.Respirator_Data[i].Class == _editingRespirator.Class))
                    {
                        title = Resources.CAP_BrandName;
                        message = Resources.MSG_Duplication;
                        detail = _editingRespirator.Description;
                        result = MessagePanel.Show(message, title, detail,
                                             MessagePanelButtons.OK, MessageBoxIcon.Question,
                                             MessageBoxDefaultButton.Button2);
                        return;
                    }
                }
                else
                {
                    if ((db.Respirator_Data[i].Manufacturer.ToUpper() == _editingRespirator.Manufacturer.ToUpper()) &&
                        (db.Respirator_Data[i].Model.ToUpper() == _editingRespirator.Model.ToUpper()) &&
                        (db.Respirator_Data[i].MaskStyle.ToUpper() == _editingRespirator.MaskStyle.ToUpper()) &&
                        (db.Respirator_Data[i].FitFactorPassLevel == _editingRespirator.FitFactorPassLevel))
                    {
                        title = Resources.CAP_BrandName;
                        message = Resources.MSG_Duplication;
                        detail = _editingRespirator.Description;
                        result = MessagePanel.Show(message, title, detail,
                                             MessagePanelButtons.OK, MessageBoxIcon.Question,
                                             MessageBoxDefaultButton.Button2);
                        return;
                    }
                }

            }

            // The form closes only when a new record was saved successfully; otherwise it stays
            // open.
            bool bresult = false;
            if (_isNew)
            {
                bresult = FormUtils.SaveRespirator(_editingRespirator, db);
            }

            if (bresult)
            {
                // The timer is stopped and released before closing so that no more ticks update
                // the label.
                _datetimetask.Stop();
                _datetimetask = null;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Asks for confirmation before discarding once anything has been typed; declining keeps
        /// the form open. Otherwise it stops the clock task and closes with Cancel.
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            {
                return;
            }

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

        /// <summary>
        /// Shared by all four text boxes. Every keystroke marks the form as changed and recomputes
        /// whether save is allowed.
        /// </summary>
        private void textBox_TextChanged(object sender, EventArgs e)
        {
            _hasInputChanges = true;
            saveButton.Enabled = validateAllFields();
        }

        /// <summary>
        /// The Highlight state applies the error colors, and any other state restores the normal
        /// colors. Only fields whose flag is set change, so correct fields keep their look.
        /// </summary>
        private void errorIndicationEventHandler(object sender, ErrorIndicationEventArgs e)
        {
            Color fColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorRequiredForeColor : Globals.DialogNormalRequiredForeColor;
            Color bColor = (e.ErrorIndicationState == ErrorIndicationState.Highlight) ? Globals.DialogErrorBackColor : Globals.DialogNormalBackColor;

            if (manufacturerHasError)
            {
                manufacturerLabel.ForeColor = fColor;
                manufacturerTextBox.BackColor = bColor;
            }
            if (modelHasError)
            {
                modelLabel.ForeColor = fColor;
                modelTextBox.BackColor = bColor;
            }
            if (typeHasError)
            {
                typeLabel.ForeColor = fColor;
                typeTextBox.BackColor = bColor;
            }
            if (passValueError)
            {
                passValueLabel.ForeColor = fColor;
                passValueTextBox.BackColor = bColor;
            }
        }
        #endregion

        /// <summary>
        /// Repeats the display start-time call made in the constructor when the form closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Pressing Enter in any of the four text boxes turns off the on-screen input panel; the
        /// other three handlers do the same.
        /// </summary>
        private void manufacturerTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }
        }
        private void modelTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }
        }
        private void typeTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }
        }
        private void passValueTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }

        }
    }
}
