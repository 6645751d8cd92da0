/*
 * Shows a full-screen form for entering one person record (first, middle and last name, ID number,
 * company, a medical-clearance flag and a note) and saves it to the selected database. Text and
 * checkbox change handlers mark the form as edited and re-run validation, so the save button is
 * enabled only after an edit and while the three required fields are not blank. Saving asks for
 * confirmation, copies the field values into the People object, refuses a case-insensitive
 * duplicate of an existing entry and closes with DialogResult.OK once the save succeeds. A
 * date-time task updates the clock label and is stopped before either button closes the form.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.CustomControls;
using MaskFit.Forms.Common;
using MaskFit.Tasks;
using MaskFit.Properties;

namespace MaskFit.Forms.Database
{
	public partial class PeopleEdit : Form
	{
		#region Data members

		/// <summary>
		/// The record being filled in. It is created empty in the constructor and exposed to
		/// callers through NewEntry after the form closes.
		/// </summary>
		private People _editingPeople;
		private bool _isNew;
		/// <summary>
		/// Set by any text or checkbox change. It gates both the save button and the discard prompt
		/// on exit.
		/// </summary>
		private bool _hasInputChanges = false;
		private MFRoundedButton saveButton;
		private MFRoundedButton exitButton;
		/// <summary>
		/// These per-field flags tell errorIndicationEventHandler which label and text box to
		/// recolor. Validation and the save click both set them.
		/// </summary>
		private bool lastNameHasError = false;
		private bool firstNameHasError = false;
		private bool idNumberHasError = false;
		private ErrorIndicationTask errorIndicationTask;
		private DateTimeTask _datetimetask;

		#endregion

		#region Properties

		/// <summary>
		/// The form has no border, so its title lives in titleBarLabel. The getter returns null
		/// until InitializeComponent has created that label.
		/// </summary>
		public override string Text
		{
			get
			{
				return titleBarLabel == null ? null : titleBarLabel.Text;
			}
			set
			{
				titleBarLabel.Text = value;
			}
		}

		public People NewEntry
		{
			get
			{
				return _editingPeople;
			}
		}

		#endregion

		#region Construction / Deconstruction

		/// <param name="isNew"></param>
		public PeopleEdit(bool isNew)
		{
			// The designer controls must exist before the code below localizes them and wraps the
			// buttons.
			this.InitializeComponent();
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;
			isNew = true;
			this.lastNameLabel.Text = Resources.TTL_LastName + " " + Resources.SIGN_Required;
			this.middleNameLabel.Text = Resources.TTL_MiddleName;
			this.firstNameLabel.Text = Resources.TTL_FirstName + " " + Resources.SIGN_Required;
			this.idNumberLabel.Text = Resources.TTL_IdNumber + " " + Resources.SIGN_Required;
			this.companyLabel.Text = Resources.TTL_Company;
			this.medicalClearanceLabel.Text = Resources.TTL_DisplayMedicalClearance;
			this.noteLabel.Text = Resources.TTL_PeopleNote;

			this._exitButton.Text = Resources.BTN_Exit;
			// The designer buttons are wrapped as rounded buttons, and the save button's text and
			// enabled state are set through its wrapper.
			exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += new EventHandler(Exit_button_Click);

			saveButton = new MFRoundedButton(_saveButton, true);
            saveButton.Click += new EventHandler(Save_button_Click);

			_isNew = isNew;

			if (isNew)
			{
				saveButton.Text = Resources.BTN_Save;
				infoLabel.Text = Resources.MSG_NewPeople;
				_editingPeople = new People();

				fillEntryFields();
			}
			else
			{
				saveButton.Text = Resources.BTN_Save;
			}

			// Filling the boxes can raise TextChanged, which sets _hasInputChanges. This reset
			// makes a fresh form count as unchanged.
			_hasInputChanges = false;

			// _hasInputChanges is false at this point, so validateAllFields returns false and the
			// save button starts disabled.
			this.saveButton.Enabled = validateAllFields();

			inputPanel1.Enabled = false;            
			
			MaskFit.Models.InputPanel ip = new MaskFit.Models.InputPanel();
			ip.SetInputPanel(200, 280);
			
			// Pressing Enter in any of these text boxes disables the soft input panel.
			this.firstNameTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			this.middleNameTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			this.lastNameTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			this.idNumberTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			this.companyTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			this.noteTextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);

			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();
			FormUtils.setDisplayStartTime();
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}

		void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			this.DateTimelabel.Text = e.DateTime;
		}


		public PeopleEdit(int index)
			: this(false)
		{
		}

		#endregion

		#region Methods

		private void fillEntryFields()
		{
			this.lastNameTextBox.Text = _editingPeople.LastName;
			this.middleNameTextBox.Text = _editingPeople.MiddleName;
			this.firstNameTextBox.Text = _editingPeople.FirstName;
			this.idNumberTextBox.Text = _editingPeople.IdNumber;
			this.companyTextBox.Text = _editingPeople.Company;
			this.medicalClearanceCheckBox.Checked = _editingPeople.MedicalClearance;
			this.noteTextBox.Text = _editingPeople.PeopleNote;
		}

		/// <returns></returns>
		private bool validateAllFields()
		{
			// The values are trimmed, so whitespace-only text such as "  " counts as empty and
			// sets the error flag.
			this.lastNameHasError = string.IsNullOrEmpty(this.lastNameTextBox.Text.Trim());
			this.firstNameHasError = string.IsNullOrEmpty(this.firstNameTextBox.Text.Trim());
			this.idNumberHasError = string.IsNullOrEmpty(this.idNumberTextBox.Text.Trim());

			var isAllValid = !lastNameHasError &&
				!firstNameHasError &&
				!idNumberHasError;

			// Before any edit this returns false even if every required field is filled, which
			// keeps save disabled on an untouched form.
			if (_hasInputChanges)
			{
				return isAllValid;
			}

			return false;
		}

		private void Save_button_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{   // ignore double press
				return;
			}

			lastNameHasError = false;
			firstNameHasError = false;
			idNumberHasError = false;

			// The missing field names are joined with ", " in the order last name, first name, ID
			// number. The string is only tested for emptiness and is never displayed.
			string requiredFields = "";

			if (string.IsNullOrEmpty(this.lastNameTextBox.Text.Trim()))
			{
				requiredFields += Resources.LastName;
				lastNameHasError = true;
			}

			if (string.IsNullOrEmpty(this.firstNameTextBox.Text.Trim()))
			{
				if (requiredFields != "") requiredFields += ", ";
				requiredFields += Resources.FirstName;
				firstNameHasError = true;
			}

			if (string.IsNullOrEmpty(this.idNumberTextBox.Text.Trim()))
			{
				if (requiredFields != "") requiredFields += ", ";
				requiredFields += Resources.IDNumber;
				idNumberHasError = true;
			}

			if (requiredFields != "")
			{
				// A new task is started on each failed attempt. Its events drive
				// errorIndicationEventHandler, which recolors the flagged fields, and nothing is
				// saved.
				errorIndicationTask = new ErrorIndicationTask(500, 3);
				errorIndicationTask.ErrorIndication += new ErrorIndicationEventHandler(errorIndicationEventHandler);
				errorIndicationTask.Start();
				return;
			}

			var lastText = Resources.CAP_BrandName;
			
			var messageText = Resources.TEXT_SureToSave;

			var detailText = Resources.LastName + ": " +
				lastNameTextBox.Text + Environment.NewLine +
				Resources.FirstName + ": " +
				firstNameTextBox.Text + Environment.NewLine +
				Resources.ID + ": " +
				idNumberTextBox.Text;

			// The default button is Button2, so the user must actively choose Yes to continue.
			var returnResult = MessagePanel.Show(messageText, lastText, detailText, MaskFit.Forms.Common.MessagePanelButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

			if (returnResult != DialogResult.Yes)
			{
				return;
			}

			MaskFit.Models.Database.Database db = MaskFit.Models.AppStatus.Current.SelectedDatabase;

			_editingPeople.LastName = this.lastNameTextBox.Text.Trim();
			_editingPeople.MiddleName = this.middleNameTextBox.Text.Trim();
			_editingPeople.FirstName = this.firstNameTextBox.Text.Trim();
			_editingPeople.IdNumber = this.idNumberTextBox.Text.Trim();
			_editingPeople.Company = this.companyTextBox.Text.Trim();
			_editingPeople.MedicalClearance = this.medicalClearanceCheckBox.Checked;
			// The note is stored as typed, while the other text fields are trimmed.
			_editingPeople.PeopleNote = this.noteTextBox.Text;

			// A match needs all five text fields to be equal after ToUpper, so "smith" matches
			// "SMITH". The medical clearance flag and the note are not compared. Any match shows a
			// message and returns without saving.
			for (int i = 0; i < db.People_Data.Count; i++)
			{
				if( db.People_Data[i].LastName.ToUpper() == _editingPeople.LastName.ToUpper() &&
					db.People_Data[i].FirstName.ToUpper() == _editingPeople.FirstName.ToUpper() &&
					db.People_Data[i].MiddleName.ToUpper() == _editingPeople.MiddleName.ToUpper() &&
					db.People_Data[i].IdNumber.ToUpper() == _editingPeople.IdNumber.ToUpper() &&
					db.People_Data[i].Company.ToUpper() == _editingPeople.Company.ToUpper())
				{
					lastText = Resources.CAP_BrandName;
					messageText = Resources.MSG_Duplication;
					detailText = _editingPeople.LastName + " " + _editingPeople.FirstName;
					returnResult = MessagePanel.Show(messageText, lastText, detailText, MaskFit.Forms.Common.MessagePanelButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					return;
				}
			}

			// Only new records are saved here. If saved stays false, the form stays open.
			var saved = false;
			if (_isNew)
			{
				saved = FormUtils.SavePeople(_editingPeople, db);
			}

			if (saved)
			{
				// The clock task is stopped before the form closes.
				_datetimetask.Stop();
				_datetimetask = null;
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void Exit_button_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{   // ignore double press
				return;
			}

			// With unsaved edits, the form closes only after the user confirms discarding them.
			// Without edits it closes at once.
			if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
			{   // rejected dispose
				return;
			}

			_datetimetask.Stop();
			_datetimetask = null;
					
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			this._hasInputChanges = true;
			saveButton.Enabled = validateAllFields();
		}

		private void textbox_Keypress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Enter)
			{
				inputPanel1.Enabled = false;
			}
		}

		private void medicalClearanceCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			this._hasInputChanges = true;
			saveButton.Enabled = validateAllFields();
		}

		private void errorIndicationEventHandler(object sender, ErrorIndicationEventArgs e)
		{
			// The event's state selects highlight or normal colors. They are applied only to the
			// fields flagged by the last save attempt.
			var lastFG = e.ErrorIndicationState == ErrorIndicationState.Highlight ? Globals.DialogErrorRequiredForeColor : Globals.DialogNormalRequiredForeColor;
			var lastBG = e.ErrorIndicationState == ErrorIndicationState.Highlight ? Globals.DialogErrorBackColor : Globals.DialogNormalBackColor;
			if (lastNameHasError)
			{
				this.lastNameLabel.ForeColor = lastFG;
				lastNameTextBox.BackColor = lastBG;
			}

			if (firstNameHasError)
			{
				this.firstNameLabel.ForeColor = lastFG;
				firstNameTextBox.BackColor = lastBG;
			}

			if (idNumberHasError)
			{
				this.idNumberLabel.ForeColor = lastFG;
				idNumberTextBox.BackColor = lastBG;
			}
		}

		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			FormUtils.setDisplayStartTime();
		}

		#endregion
	}
}
