/*
 * Shows a dialog that asks for a database name and a storage target, and checks the name as it is
 * typed. The constructor builds the controls, loads the demo database and every existing name from
 * Databases.Instance, and pre-fills the name box. It then wraps the plain buttons in
 * MFRoundedButton and runs validateDatabaseName once. After that, each TextChanged reruns the
 * validation, which sets the message, the Save button state and the box colour. Callers read
 * DatabaseName and SaveToSource once ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Common;

namespace MaskFit.Forms.Setup
{
    using Database = MaskFit.Models.Database.Database;
    public class SaveDatabaseDialog : MaskFitForm
    {
        /// <summary>
        /// Passed to Utils.CreateNewName as the joiner when a name is derived from defaultName.
        /// </summary>
        const string connectorForModifiedDatabaseName = "_";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label databaseNameLabel;
        private System.Windows.Forms.TextBox databaseNameTextBox;
        private System.Windows.Forms.Button _saveButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.TextBox descriptionTextBox;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Panel storageRadioPanel;
        private System.Windows.Forms.RadioButton sdRadioButton;
        private System.Windows.Forms.RadioButton usbRadioButton;

        private MFRoundedButton saveButton = new MFRoundedButton();
        private MFRoundedButton cancelButton = new MFRoundedButton();

        private Database _demoDatabase;
        private List<string> _allDatabaseNames;

        /// <summary>
        /// inputPanel1 was created with this.components, so disposing components also releases the
        /// input panel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.databaseNameLabel = new System.Windows.Forms.Label();
            this.databaseNameTextBox = new System.Windows.Forms.TextBox();
            this._saveButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.storageRadioPanel = new System.Windows.Forms.Panel();
            this.sdRadioButton = new System.Windows.Forms.RadioButton();
            this.usbRadioButton = new System.Windows.Forms.RadioButton();
            this.storageRadioPanel.SuspendLayout();
            this.SuspendLayout();
            this.databaseNameLabel.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.databaseNameLabel.ForeColor = System.Drawing.Color.White;
            this.databaseNameLabel.Location = new System.Drawing.Point(30, 20);
            this.databaseNameLabel.Name = "databaseNameLabel";
            this.databaseNameLabel.Size = new System.Drawing.Size(425, 40);
            this.databaseNameLabel.Text = "Database Name";
            this.databaseNameTextBox.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.databaseNameTextBox.Location = new System.Drawing.Point(30, 60);
            this.databaseNameTextBox.MaxLength = 32;
            this.databaseNameTextBox.Name = "databaseNameTextBox";
            this.databaseNameTextBox.Size = new System.Drawing.Size(580, 38);
            this.databaseNameTextBox.TabIndex = 0;
            this.databaseNameTextBox.TextChanged += new System.EventHandler(this.databaseNameTextBox_TextChanged);
            this.databaseNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.databaseNameTextBox_KeyPress);
            this._saveButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._saveButton.Location = new System.Drawing.Point(30, 238);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(160, 40);
            this._saveButton.TabIndex = 20;
            this._saveButton.TabStop = false;
            this._saveButton.Text = "save";
            this._saveButton.Click += new System.EventHandler(this.saveButton_Click);
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this._cancelButton.Location = new System.Drawing.Point(450, 238);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(160, 40);
            this._cancelButton.TabIndex = 20;
            this._cancelButton.TabStop = false;
            this._cancelButton.Text = "cancel";
            this._cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            this.descriptionTextBox.Enabled = false;
            this.descriptionTextBox.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular);
            this.descriptionTextBox.Location = new System.Drawing.Point(30, 170);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            this.descriptionTextBox.Size = new System.Drawing.Size(580, 60);
            this.descriptionTextBox.TabIndex = 1;
            this.storageRadioPanel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.storageRadioPanel.Controls.Add(this.sdRadioButton);
            this.storageRadioPanel.Controls.Add(this.usbRadioButton);
            this.storageRadioPanel.Location = new System.Drawing.Point(30, 100);
            this.storageRadioPanel.Name = "storageRadioPanel";
            this.storageRadioPanel.Size = new System.Drawing.Size(580, 56);
            this.sdRadioButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.sdRadioButton.ForeColor = System.Drawing.Color.White;
            this.sdRadioButton.Location = new System.Drawing.Point(298, 13);
            this.sdRadioButton.Name = "sdRadioButton";
            this.sdRadioButton.Size = new System.Drawing.Size(279, 31);
            this.sdRadioButton.TabIndex = 1;
            this.sdRadioButton.TabStop = false;
            this.sdRadioButton.Tag = "1";
            this.sdRadioButton.Text = "Internal SD";
            this.usbRadioButton.Checked = true;
            this.usbRadioButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
            this.usbRadioButton.ForeColor = System.Drawing.Color.White;
            this.usbRadioButton.Location = new System.Drawing.Point(16, 14);
            this.usbRadioButton.Name = "usbRadioButton";
            this.usbRadioButton.Size = new System.Drawing.Size(147, 31);
            this.usbRadioButton.TabIndex = 0;
            this.usbRadioButton.Tag = "0";
            this.usbRadioButton.Text = "serial";
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
            this.ClientSize = new System.Drawing.Size(638, 455);
            this.ControlBox = false;
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.databaseNameTextBox);
            this.Controls.Add(this.databaseNameLabel);
            this.Controls.Add(this.storageRadioPanel);
            this.Controls.Add(this._saveButton);
            this.Controls.Add(this._cancelButton);
            this.Name = "SaveDatabaseDialog";
            this.Text = "SaveDatabaseDialog";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.storageRadioPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Returns the text box contents untrimmed; callers should trust it only after
		/// DialogResult.OK, because Save is disabled for invalid names.
		/// </summary>
		public string DatabaseName
		{
			get
			{
                return databaseNameTextBox.Text;
			}
		}

        /// <summary>
        /// Only the SD radio is tested, so any other state, including the designer default of
        /// serial checked, maps to UsbStorage.
        /// </summary>
        public DataSource SaveToSource
        {
            get
            {
                if (sdRadioButton.Checked)
                {
                    return DataSource.InternalSdCard;
                }
                else
                {
                    return DataSource.UsbStorage;
                }
            }
        }

        public SaveDatabaseDialog(string defaultName, bool createNewName)
        {
			
            InitializeComponent();

            // The wait cursor covers the database lookups below and is hidden again at the end of
            // the constructor.
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            Text = Properties.Resources.AdvancedDatabaseTools;
            databaseNameLabel.Text = Properties.Resources.DatabaseName;

            Databases databases = Databases.Instance;
            _demoDatabase = databases.GetDemoDatabase();
            _allDatabaseNames = databases.AllDatabaseNames();

            if (string.IsNullOrEmpty(defaultName))
            {
                databaseNameTextBox.Text = "";
            }
            else
            {
                if (createNewName)
                {
                    // The text box MaxLength (32) is passed in so the generated name still fits
                    // the box.
                    databaseNameTextBox.Text = Utils.CreateNewName(_allDatabaseNames, 
                        defaultName, databaseNameTextBox.MaxLength, connectorForModifiedDatabaseName);
                }
                else
                {
                    databaseNameTextBox.Text = defaultName;
                }
            }

            _saveButton.Text = Properties.Resources.BTN_Save;
            saveButton = new MFRoundedButton(_saveButton, true);
            saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // Needed here because any validation fired by setting the text above ran against the
            // placeholder button, not the real saveButton.
            validateDatabaseName();
            

            _cancelButton.Text = Properties.Resources.BTN_Cancel;
            cancelButton = new MFRoundedButton(_cancelButton, true);
            cancelButton.Click += new System.EventHandler(this.cancelButton_Click);

			usbRadioButton.Text = Properties.Resources.TTL_Serial;
            sdRadioButton.Text = "Internal SD";

            inputPanel1.Enabled = false;

            InputPanel ip = new InputPanel();
            ip.SetInputPanel(320, 250);
            FormUtils.setDisplayStartTime();

            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        /// <summary>
        /// Validates new database name. Sets Save button enabled/disabled and shows a message.
        /// </summary>
        private void validateDatabaseName()
        {
            // Database name can't be empty.
            string name = databaseNameTextBox.Text;
            checkBadCharacters(name);
            if (string.IsNullOrEmpty(name))
            {
                descriptionTextBox.Text = string.Format(Properties.Resources.ERR1_PleaseInput, 
                                                        Properties.Resources.DatabaseName);
                saveButton.Enabled = false;
                saveButton.Invalidate();
                databaseNameTextBox.BackColor = Globals.DialogErrorBackColor;
                return;
            }

            // New database name can't be the same as demo database.
            if (_demoDatabase != null && string.Equals(_demoDatabase.DatabaseName, name, System.StringComparison.OrdinalIgnoreCase))
            {
                descriptionTextBox.Text = string.Format(Properties.Resources.ERR1_SameAsDemo,
                                                        _demoDatabase.DatabaseName);
                saveButton.Enabled = false;
                saveButton.Invalidate();
                databaseNameTextBox.BackColor = Globals.DialogErrorBackColor;
                return;
            }
            
            //New Database name can not have "<>:\"/\\|?*." or control and non-ASCII characters
            if (!checkBadCharacters(name))
            {
                descriptionTextBox.Text = Properties.Resources.ERR_BadCharacter;
                saveButton.Enabled = false;
                saveButton.Invalidate();
                databaseNameTextBox.BackColor = Globals.DialogErrorBackColor;
                return;
            }

            // New database name can't be the same as old database names.
            if (_allDatabaseNames.Contains(name, System.StringComparer.OrdinalIgnoreCase))
            {
                Database db = Databases.Instance.Get(name);
                // A read-only match is blocked and shows the same message as the demo-name case.
                if (db != null && !db.IsWritable)
                {
                    descriptionTextBox.Text = string.Format(
                        Properties.Resources.ERR1_SameAsDemo, _demoDatabase.DatabaseName);
                    saveButton.Enabled = false;
                    saveButton.Invalidate();
                    databaseNameTextBox.BackColor = Globals.DialogErrorBackColor;
                    return;
                }

                descriptionTextBox.Text = Properties.Resources.TEXT_SameAsExisting;
                saveButton.Enabled = true;
                saveButton.Invalidate();
                databaseNameTextBox.BackColor = Globals.DialogWarningBackColor;
            }
            else
            {
                descriptionTextBox.Text = Properties.Resources.TEXT_ClickSave;
                saveButton.Enabled = true;
                saveButton.Invalidate();
                databaseNameTextBox.BackColor = System.Drawing.SystemColors.Window;
            }
        }

        /// <summary>
        /// Returns true when every character is allowed. For example, "My DB" passes, "My.DB" fails
        /// on '.', a tab (9) fails as a control character and 'é' (233) fails as non-ASCII.
        /// </summary>
        private bool checkBadCharacters(string checkedText)
        {
            foreach (char c in checkedText)
            {
                // Space is 32, so without this skip the range test below would reject it.
                if (" ".Contains(c))
                {
                    continue;
                }
                // This rejects control characters and anything outside printable ASCII; space has
                // already been let through above.
                if (c <= 32 || c >= 127)
                {
                    return false;
                }
                if ("<>:\"/\\|?*.".Contains(c))
                {
                    return false;
                }
            }
            return true;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Returns early, without setting a result, when FormUtils.IsDisableClick says the
            // click should be ignored.
            if (FormUtils.IsDisableClick()) return;

            // Setting DialogResult before Close is what makes the caller see OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick()) return;

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void databaseNameTextBox_TextChanged(object sender, EventArgs e)
        {
            validateDatabaseName();
        }

        private void databaseNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter. Done.
            if (e.KeyChar == '\r')
            {
                inputPanel1.Enabled = false;
            }
        }

        /// <summary>
        /// Calls the same FormUtils.setDisplayStartTime as the constructor, so it runs both when
        /// the dialog opens and when it closes.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }
    }
}
