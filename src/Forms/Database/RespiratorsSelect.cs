/*
 * Lets the user pick one respirator from the database held in AppStatus.Current.SelectedDatabase
 * and, in fit-test mode, a mask size. The constructor wraps the designer buttons in rounded-button
 * controls and shows or hides them for the chosen mode. It binds a sorted respirator list to the
 * combo box and starts a clock task. Choosing an entry resolves it back to a database record,
 * shows that record in a one-row grid and enables Next. Each closing path stops the clock task and
 * returns a distinct DialogResult: OK for Next, Cancel for Back, No for Exit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using MaskFit.Properties;
using MaskFit.Models;
using MaskFit.Models.Configuration;
using MaskFit.Tasks;
using MaskFit.CustomControls;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;

namespace MaskFit.Forms.Database
{
	/// <summary>
	/// Respirators select form. Allows the user to pick a respirator from the selected
	/// database.
	/// </summary>
	public class RespiratorsSelect : Form
	{
		#region Private members

		/// <summary>
		/// Each of these wrappers is replaced in the constructor by one built around the matching
		/// designer button, so the field initializers only keep them non-null until then.
		/// </summary>
		MFRoundedButton editButton = new MFRoundedButton();
		MFRoundedButton deleteButton = new MFRoundedButton();
		MFRoundedButton printButton = new MFRoundedButton();
		MFRoundedButton newButton = new MFRoundedButton();
		MFRoundedButton exitButton = new MFRoundedButton();
		MFRoundedButton nextButton = new MFRoundedButton();
		MFButton backButton;
		private Respirator _selectedRespirator = null;							// 선택된 Respirator
		/// <summary>
		/// The grid is bound to this list, so it always shows only the current selection, which is
		/// null when nothing is chosen.
		/// </summary>
		private List<Respirator> _selectedRespiratorList = null;				// 선택된 Respirator (1개만 선택되므로 1개짜리 List, datagrid에 연동 목적 추가)
		/// <summary>
		/// Set only by the grid's current-cell handler to the selection's position in the database
		/// list, or -1; updateSelectedState enables Next from it.
		/// </summary>
		private int _selectedIndex = -1;

		/// <summary>
		/// Mask-size combo data source; the MaskSize setter searches it by Value to turn a stored
		/// value back into a combo index.
		/// </summary>
		List<MaskSize> _maskSizes = Config.Instance.GetMaskSizes();

		DateTimeTask _datetimetask;
		/// <summary>
		/// ModelSel decides whether the N95 checkbox is shown and kept in step with the selected
		/// respirator.
		/// </summary>
		ValidationCheckSettings AF9Model = Settings.Instance.ValidationCheckSettings;
		
		#endregion

		#region Private Flags

		/// <summary>
		/// The user has changed input to be updated
		/// </summary>
		bool _hasInputChanges = false;

		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the text in the title bar
		/// </summary>
		public override string Text
		{
			// The getter returns null until InitializeComponent has created the label, while the
			// setter needs the label to exist.
			get { return titleBarLabel == null ? null : titleBarLabel.Text; }
			set { titleBarLabel.Text = value; }
		}

		/// <summary>
		/// Gets or sets the selected respirator
		/// </summary>
		public Respirator SelectedRespirator
		{
			get
			{
				return _selectedRespirator;
			}
			set
			{
				Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;

				// Values not in the current database's list are silently ignored, and the previous
				// selection is kept.
				if (currDatabase.Respirator_Data.Contains(value))
				{
					_selectedRespirator = value;
					// Selecting the combo index raises SelectedIndexChanged, which resolves the
					// record again by display text and refreshes the grid and Next.
					respiratorListComboBox.SelectedIndex = GetLangListIndex(value.DisplayName);
				}
			}
		}

		/// <summary>
		/// Gets or sets the selected mask size
		/// </summary>
		public string MaskSize
		{
			get
			{
				// With an item selected, its Value is returned; otherwise the combo's free-typed
				// text is returned, since the DropDown style allows typing.
				if (maskSizeComboBox.SelectedIndex >= 0)
				{
					return maskSizeComboBox.SelectedValue as string;
				}
				return maskSizeComboBox.Text;
			}
			set
			{
				int index = _maskSizes.FindIndex(delegate(MaskSize ms) { return ms.Value == value; });
				if (index >= 0)
				{
					maskSizeComboBox.SelectedIndex = index;
					return;
				}
				// An unknown value is kept as typed text rather than being rejected.
				maskSizeComboBox.Text = value;
			}
		}

		#endregion

		#region Constructors / Dispose

		/// <summary>
		/// Ctor
		/// </summary>
		public RespiratorsSelect(bool isFitTest)
		{
			// This must run first because every step below uses the designer controls.
			InitializeComponent();
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;

			if (AppStatus.Current.LocalId != "1033")	// Language other than English
			{
                infoLabel.Height = 45;
            }

            selectListLabel.Text = Resources.RespiratorList;
			maskSizeLabel.Text = Resources.MaskSize + " " + Resources.SIGN_Required;

			AppStatus appStatus = AppStatus.Current;
			// A database must be selected before this form is built; the lookups further down all
			// read from it.
			if (appStatus.SelectedDatabase == null)
			{
				throw new ArgumentException("SelectedDatabase == null");
			}
		
			this._nextButton.Text = Resources.BTN_Next;
			// The designer button's text is set before it is handed to the wrapper, and the click
			// handler is attached to the wrapper.
			this.nextButton = new MFRoundedButton(this._nextButton, true);
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            this.nextButton.Enabled = false;
			this.nextButton.Invalidate();

			this.backButton = new MFButton(this._backButton);
			this.backButton.Image = Resources.MENU_Return;
			this.backButton.KeyColor = Globals.IconKeyColor;
			this.backButton.HighlightColor = Globals.MenuHighlightColor;
			this.backButton.Click += new EventHandler(this.backButton_Click);

			this._newButton.Text = Resources.BTN_New_Respirator;
			this.newButton = new MFRoundedButton(this._newButton, true);
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// New is disabled once the database holds 1,000,000 or more respirators; at 999,999 it
			// is still enabled.
			this.newButton.Enabled = (appStatus.SelectedDatabase.Respirator_Data.Count < 1000000);

			this._printButton.Text = Resources.BTN_Print;
			this.printButton = new MFRoundedButton(this._printButton, true);
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			this.printButton.Enabled = false;
			this.printButton.Invalidate();

			this._deleteButton.Text = Resources.BTN_Delete;
			this.deleteButton = new MFRoundedButton(this._deleteButton, true);
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);

			this._editButton.Text = Resources.BTN_Edit;
			this.editButton = new MFRoundedButton(this._editButton, true);
			this.editButton.Click += new System.EventHandler(this.editButton_Click);

			this._exitButton.Text = Resources.BTN_Exit;
			this.exitButton = new MFRoundedButton(this._exitButton, false);
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);

			maskSizeComboBox.DataSource = this._maskSizes;
			maskSizeComboBox.ValueMember = "Value";
			maskSizeComboBox.DisplayMember = "DisplayName";

			// This restores the text that nextButton_Click last saved, so a previous choice or a
			// typed size reappears.
			if (!string.IsNullOrEmpty(appStatus.MaskSize))
			{
				maskSizeComboBox.Text = appStatus.MaskSize;
			}

			if (this.AF9Model.ModelSel)
			{
				this.N95_checkBox.Visible = true;
				this.N95_checkBox.Text = Resources.TEXT_N95;
			}

			if (isFitTest)
			{
				this.infoLabel.Text = Resources.MSG_FitTestStep2;

				this.maskSizeLabel.Visible = true;
				this.maskSizeComboBox.Visible = true;

				this.nextButton.Visible = true;
				this.nextButton.Enabled = false;
				this.nextButton.Invalidate();

				this.backButton.Visible = true;
				this.backButton.Enabled = true;
				this.backButton.Invalidate();

				this.newButton.Visible = true;
				this.editButton.Visible = false;
				this.deleteButton.Visible = false;
				this.printButton.Visible = false;
				// Fit-test mode puts Exit in the middle of the bottom row, leaving the right-hand
				// slot for Next; the other mode moves Exit into that right-hand slot.
				this.exitButton.Location = new Point(340, 421);
				this.exitButton.Size = new Size(150, 56);
			}
			else
			{
                this.infoLabel.Text = Resources.HEAD_RespiratorSelect;

				this.maskSizeLabel.Visible = false;
				this.maskSizeComboBox.Visible = false;

				this.nextButton.Visible = false;

				this.backButton.Visible = false;
				
				this.newButton.Visible = true;
				this.editButton.Visible = false;
				this.deleteButton.Visible = false;
				this.printButton.Visible = false;
				this.exitButton.Location = new Point(645, 421);
				this.exitButton.Size = new Size(150, 56);
			}

			DataGridTableStyle showAllStyle = new DataGridTableStyle();
			// The DataGrid applies a table style only when MappingName matches the bound list's
			// type name, which is List<Respirator> at the grid binding below.
			showAllStyle.MappingName = typeof(List<Respirator>).Name;
			DataGridTextBoxColumn colStyle;
			colStyle = new DataGridTextBoxColumn();
			colStyle.HeaderText = Resources.ResourceManager.GetString("Description");
			colStyle.MappingName = "Description";
			// Width 0 keeps the Description column in the style but hides it.
			colStyle.Width = 0;
			colStyle.NullText = "";
			showAllStyle.GridColumnStyles.Add(colStyle);
			colStyle = new DataGridTextBoxColumn();
			colStyle.HeaderText = Resources.ResourceManager.GetString("Manufacturer");
			colStyle.MappingName = "Manufacturer";
			colStyle.Width = 110;
			colStyle.NullText = "";
			showAllStyle.GridColumnStyles.Add(colStyle);
			colStyle = new DataGridTextBoxColumn();
			colStyle.HeaderText = Resources.ResourceManager.GetString("Model");
			colStyle.MappingName = "Model";
			colStyle.Width = 100;
			colStyle.NullText = "";
			showAllStyle.GridColumnStyles.Add(colStyle);
			colStyle = new DataGridTextBoxColumn();
			colStyle.HeaderText = Resources.ResourceManager.GetString("Type");
			colStyle.MappingName = "MaskStyle";
			colStyle.Width = 100;
			colStyle.NullText = "";
			showAllStyle.GridColumnStyles.Add(colStyle);
			colStyle = new DataGridTextBoxColumn();
			colStyle.HeaderText = Resources.ResourceManager.GetString("PassValue");
			colStyle.MappingName = "FitFactorPassLevel";
			colStyle.Width = 150;
			colStyle.NullText = "";
			showAllStyle.GridColumnStyles.Add(colStyle);

			respiratorsGrid.TableStyles.Add(showAllStyle);

			// The soft keyboard starts hidden, and pressing Enter in the mask-size combo hides it
			// again.
			this.inputPanel1.Enabled = false;

			new Models.InputPanel().SetInputPanel(200, 280);

			// The tick event refreshes the title-bar clock; Back, Next and Exit each stop the task
			// and null it before the form ends.
			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();

			GC.Collect();
			setItems(appStatus.SelectedDatabase);
			// _selectedIndex is still -1 at this point, so Next starts disabled.
			updateSelectedState();

			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}

		private void RespiratorsSelect_Activated(object sender, System.EventArgs e)
		{
			FormUtils.setDisplayStartTime();
		}

		void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			DateTimelabel.Text = e.DateTime;
		}

		private void setItems(Models.Database.Database currDatabase)
		{
			this.respiratorListComboBox.DataSource = createDataSource(currDatabase.Respirator_Data);
			this.respiratorListComboBox.ValueMember = "DisplayName";
		}

		private List<Respirator> createDataSource(List<Respirator> respiratorData)
		{
			// The source list is left untouched; sorting by DisplayName, for example database [B,
			// A], gives [A, B].
			IOrderedEnumerable<Respirator> translatedOrder = respiratorData.OrderBy(rec => rec.DisplayName);
			List<Respirator> returnData = new List<Respirator>(translatedOrder);
			// The empty placeholder at index 0 gives the combo a no-selection entry, so [A, B]
			// becomes [blank, A, B]; the selection handler treats index 0 as nothing chosen.
			returnData.Insert(0, new Respirator());
			return returnData;
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			// 소프트키 더블클릭 처리
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			// The edit form is opened in its add mode and inherits this form's title.
			RespiratorsEdit newRespForm = new RespiratorsEdit(true);
			newRespForm.Text = this.Text;

			DialogResult result = newRespForm.ShowDialog();

			if (result == DialogResult.OK)
			{
				Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;
				if (currDatabase == null)
				{
					throw new ArgumentException("SelectedDatabase == null");
				}
				respiratorListComboBox.DataSource = createDataSource(currDatabase.Respirator_Data);

				// The dialog hands out the respirator it added; that very record is selected in
				// the rebuilt list.
				respiratorListComboBox.SelectedIndex = ((List<Respirator>)respiratorListComboBox.DataSource).IndexOf(newRespForm.NewEntry);

				// Calling the handler directly makes the grid, Next and _selectedRespirator
				// reflect the new record.
				this.respiratorListComboBox_SelectedIndexChanged(this.respiratorListComboBox, System.EventArgs.Empty);
			}

			GC.Collect();
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			// 소프트키 더블클릭 처리
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			// See if the user wants to cancel if they have changed something.
			if (_hasInputChanges && (!FormUtils.ConfirmDisposeChanges()))
			{
				return;
			}

			_datetimetask.Stop();
			_datetimetask = null;

			// Cancel tells the caller to step back; Exit returns No instead.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			// 소프트키 더블클릭 처리
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			// Next is disabled at once so that a repeated tap during closing has no effect.
			nextButton.Enabled = false;
			nextButton.Invalidate();

			// Save the mask size in AppStatus
			AppStatus.Current.MaskSize = this.maskSizeComboBox.Text;

			// Setting DialogResult on a form shown with ShowDialog ends the dialog, so no Close
			// call is needed.
			this.DialogResult = DialogResult.OK;

			GC.Collect();

			_datetimetask.Stop();
			_datetimetask = null;
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}

			if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
			{
				return;
			}

			// Unlike Back, Exit also clears the selected person before closing.
			AppStatus.Current.SelectedPeople = null;

			_datetimetask.Stop();
			_datetimetask = null;

			this.DialogResult = DialogResult.No;
			this.Close();
		}

		private void editButton_Click(object sender, EventArgs e)
		{
		}

		private void deleteButton_Click(object sender, EventArgs e)
		{
		}

		private void printButton_Click(object sender, EventArgs e)
		{
		}

		private void maskSizeComboBox_TextChanged(object sender, EventArgs e)
		{
			// Programmatic text changes count as well; the respirator selection handler resets the
			// flag.
			_hasInputChanges = true;
		}

		private void respiratorListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selRept = this.respiratorListComboBox.SelectedIndex;
			Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;

			// The combo holds Count + 1 items because of the placeholder, so valid picks run from
			// 1 to Count; index 0 and -1 mean nothing is chosen.
			if ((selRept <= 0) || (selRept > currDatabase.Respirator_Data.Count))
			{
				nextButton.Enabled = false;
				nextButton.Invalidate();
				_selectedRespirator = null;
			}
			else
			{
				// The first record acts as a fallback if no display name matches; this index is
				// reachable because selRept > 0 implies Count >= 1.
				Respirator resp = currDatabase.Respirator_Data[0];
				for (int i = 0; i < currDatabase.Respirator_Data.Count; i++)
				{
					// The record is found by matching display text, so with duplicate names the
					// first record in database order wins.
					if ((this.respiratorListComboBox.Text == currDatabase.Respirator_Data[i].DisplayName))
					{
						resp = currDatabase.Respirator_Data[i];
						break;
					}
				}
				nextButton.Enabled = true;
				nextButton.Invalidate();
				_selectedRespirator = resp;
				if (AF9Model.ModelSel)
				{
					// The checkbox has AutoCheck off, so only this code changes it, and it mirrors
					// the record's Class flag.
					if (_selectedRespirator.Class)//N95
					{
						this.N95_checkBox.Checked = true;
					}
					else
					{
						this.N95_checkBox.Checked = false;
					}
				}
			}

			_selectedRespiratorList = filter();
			respiratorsGrid.DataSource = _selectedRespiratorList;
			respiratorsGrid.Invalidate();
			// Picking a respirator clears pending changes, including any mask-size typing before
			// the pick.
			_hasInputChanges = false;

			GC.Collect();
		}

		private List<Respirator> filter()
		{
			List<Respirator> _filteredList = new List<Respirator>();

			_filteredList.Add(_selectedRespirator);

			return _filteredList;
		}

		private void respiratorsGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			DataGrid dg = sender as DataGrid;
			// The index is reset first so that a grid with no current row leaves Next disabled.
			_selectedIndex = -1;

			Models.Database.Database currDatabase = AppStatus.Current.SelectedDatabase;

			if (dg != null)
			{
				int currentIndex = dg.CurrentRowIndex;
				if (currentIndex >= 0)
				{
					// Select highlights the whole current row.
					dg.Select(currentIndex);

					// This is the selection's position in the database list, not the grid row; it
					// is -1 when nothing is selected or the record is absent.
					_selectedIndex = currDatabase.Respirator_Data.IndexOf(_selectedRespirator);
				}
			}

			updateSelectedState();
		}

		private void updateSelectedState()
		{
			if (_selectedIndex >= 0)
			{
				nextButton.Enabled = true;
				nextButton.Invalidate();
			}
			else
			{
				nextButton.Enabled = false;
				nextButton.Invalidate();
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			FormUtils.setDisplayStartTime();
		}

		private int GetLangListIndex(string RespratorName)
		{
			int langIndex = 0;
			for (int i = 0; i < respiratorListComboBox.Items.Count; i++)
			{
				// An item's display text can be read only by selecting it, so each step raises
				// SelectedIndexChanged.
				respiratorListComboBox.SelectedIndex = i;
				if (RespratorName.Equals(respiratorListComboBox.Text))
				{
					// For [blank, A, B] and the name B, indices 0, 1 and 2 are selected in turn
					// and 2 is returned.
					return i;
				}
				langIndex++;
			}
			// With no match, 0 (the placeholder) is returned, and the caller's assignment then
			// replaces the last item the loop selected.
			return 0;
		}

		private void maskSizeComboBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter (carriage return) ends typing by hiding the soft keyboard.
			if (e.KeyChar == '\r')
			{
				this.inputPanel1.Enabled = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label titleBarLabel;
		/// <summary>
		/// Bound to the one-element selection list and styled by the table style built in the
		/// constructor.
		/// </summary>
		private System.Windows.Forms.DataGrid respiratorsGrid;
		private System.Windows.Forms.Label infoLabel;
		private System.Windows.Forms.Button _editButton;
		private System.Windows.Forms.Button _deleteButton;
		private System.Windows.Forms.Button _printButton;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.Button _newButton;
		private System.Windows.Forms.Button _nextButton;
		private System.Windows.Forms.Button _exitButton;
		private System.Windows.Forms.Button _backButton;
		private System.Windows.Forms.Label maskSizeLabel;
		/// <summary>
		/// The DropDown style lets the user type a size that is not in the list; the MaskSize
		/// getter falls back to that text.
		/// </summary>
		private System.Windows.Forms.ComboBox maskSizeComboBox;
		private System.Windows.Forms.ComboBox respiratorListComboBox;
		private System.Windows.Forms.Label selectListLabel;
		private System.Windows.Forms.Label DateTimelabel;
		/// <summary>
		/// Shown only when ModelSel is set; the designer turns AutoCheck off so that user taps
		/// cannot change its state.
		/// </summary>
		private System.Windows.Forms.CheckBox N95_checkBox;

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.titleBarLabel = new System.Windows.Forms.Label();
			this.respiratorsGrid = new System.Windows.Forms.DataGrid();
			this.infoLabel = new System.Windows.Forms.Label();
			this._editButton = new System.Windows.Forms.Button();
			this._deleteButton = new System.Windows.Forms.Button();
			this._printButton = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this._newButton = new System.Windows.Forms.Button();
			this._nextButton = new System.Windows.Forms.Button();
			this._exitButton = new System.Windows.Forms.Button();
			this._backButton = new System.Windows.Forms.Button();
			this.maskSizeLabel = new System.Windows.Forms.Label();
			this.maskSizeComboBox = new System.Windows.Forms.ComboBox();
			this.respiratorListComboBox = new System.Windows.Forms.ComboBox();
			this.selectListLabel = new System.Windows.Forms.Label();
			this.DateTimelabel = new System.Windows.Forms.Label();
			this.N95_checkBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// titleBarLabel
			// 
			this.titleBarLabel.BackColor = System.Drawing.Color.FromArgb(9, 147, 219);
			this.titleBarLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.titleBarLabel.ForeColor = System.Drawing.Color.White;
			this.titleBarLabel.Location = new System.Drawing.Point(0, 0);
			this.titleBarLabel.Name = "titleBarLabel";
			this.titleBarLabel.Size = new System.Drawing.Size(800, 25);
			this.titleBarLabel.Text = "respiratorsSelect";
			// 
			// respiratorsGrid
			// 
			this.respiratorsGrid.BackgroundColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.respiratorsGrid.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.respiratorsGrid.HeaderBackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.respiratorsGrid.HeaderForeColor = System.Drawing.Color.White;
			this.respiratorsGrid.Location = new System.Drawing.Point(166, 286);
			this.respiratorsGrid.Name = "respiratorsGrid";
			this.respiratorsGrid.PreferredRowHeight = 25;
			this.respiratorsGrid.RowHeadersVisible = false;
			this.respiratorsGrid.Size = new System.Drawing.Size(470, 55);
			this.respiratorsGrid.TabIndex = 2;
			this.respiratorsGrid.CurrentCellChanged += new System.EventHandler(this.respiratorsGrid_CurrentCellChanged);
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
			// _editButton
			// 
			this._editButton.Enabled = false;
			this._editButton.Invalidate();
			this._editButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._editButton.Location = new System.Drawing.Point(40, 100);
			this._editButton.Name = "_editButton";
			this._editButton.Size = new System.Drawing.Size(150, 56);
			this._editButton.TabIndex = 58;
			this._editButton.TabStop = false;
			this._editButton.Text = "edit";
			this._editButton.Visible = false;
			// 
			// _deleteButton
			// 
			this._deleteButton.Enabled = false;
			this._deleteButton.Invalidate();
			this._deleteButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._deleteButton.Location = new System.Drawing.Point(230, 100);
			this._deleteButton.Name = "_deleteButton";
			this._deleteButton.Size = new System.Drawing.Size(150, 56);
			this._deleteButton.TabIndex = 57;
			this._deleteButton.TabStop = false;
			this._deleteButton.Text = "delete";
			this._deleteButton.Visible = false;
			// 
			// _printButton
			// 
			this._printButton.Enabled = false;
			this._printButton.Invalidate();
			this._printButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._printButton.Location = new System.Drawing.Point(420, 100);
			this._printButton.Name = "_printButton";
			this._printButton.Size = new System.Drawing.Size(150, 56);
			this._printButton.TabIndex = 56;
			this._printButton.TabStop = false;
			this._printButton.Text = "print";
			this._printButton.Visible = false;
			// 
			// _newButton
			// 
			this._newButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._newButton.Location = new System.Drawing.Point(610, 149);
			this._newButton.Name = "_newButton";
			this._newButton.Size = new System.Drawing.Size(150, 56);
			this._newButton.TabIndex = 53;
			this._newButton.TabStop = false;
			this._newButton.Text = "new";
			this._newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// _nextButton
			// 
			this._nextButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._nextButton.Location = new System.Drawing.Point(645, 421);
			this._nextButton.Name = "_nextButton";
			this._nextButton.Size = new System.Drawing.Size(150, 56);
			this._nextButton.TabIndex = 55;
			this._nextButton.TabStop = false;
			this._nextButton.Text = "next";
			this._nextButton.Click += new System.EventHandler(this.nextButton_Click);
			// 
			// _exitButton
			// 
			this._exitButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._exitButton.Location = new System.Drawing.Point(645, 28);
			this._exitButton.Name = "_exitButton";
			this._exitButton.Size = new System.Drawing.Size(150, 44);
			this._exitButton.TabIndex = 54;
			this._exitButton.TabStop = false;
			this._exitButton.Text = "exit";
			this._exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// _backButton
			// 
			this._backButton.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular);
			this._backButton.Location = new System.Drawing.Point(1, 400);
			this._backButton.Name = "_backButton";
			this._backButton.Size = new System.Drawing.Size(80, 80);
			this._backButton.TabIndex = 85;
			this._backButton.TabStop = false;
			this._backButton.Text = "back";
			this._backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// maskSizeLabel
			// 
			this.maskSizeLabel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.maskSizeLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.maskSizeLabel.ForeColor = System.Drawing.Color.White;
			this.maskSizeLabel.Location = new System.Drawing.Point(68, 225);
			this.maskSizeLabel.Name = "maskSizeLabel";
			this.maskSizeLabel.Size = new System.Drawing.Size(170, 28);
			this.maskSizeLabel.Text = "maskSize";
			// 
			// maskSizeComboBox
			// 
			this.maskSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
			this.maskSizeComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.maskSizeComboBox.Location = new System.Drawing.Point(245, 221);
			this.maskSizeComboBox.Name = "maskSizeComboBox";
			this.maskSizeComboBox.Size = new System.Drawing.Size(245, 28);
			this.maskSizeComboBox.TabIndex = 0;
			this.maskSizeComboBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskSizeComboBox_KeyPress);
			this.maskSizeComboBox.TextChanged += new System.EventHandler(this.maskSizeComboBox_TextChanged);
			// 
			// respiratorListComboBox
			// 
			this.respiratorListComboBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.respiratorListComboBox.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.respiratorListComboBox.Location = new System.Drawing.Point(65, 164);
			this.respiratorListComboBox.Name = "respiratorListComboBox";
			this.respiratorListComboBox.Size = new System.Drawing.Size(535, 28);
			this.respiratorListComboBox.TabIndex = 1;
			this.respiratorListComboBox.SelectedIndexChanged += new System.EventHandler(this.respiratorListComboBox_SelectedIndexChanged);
			// 
			// selectListLabel
			// 
			this.selectListLabel.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.selectListLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular);
			this.selectListLabel.ForeColor = System.Drawing.Color.White;
			this.selectListLabel.Location = new System.Drawing.Point(65, 136);
			this.selectListLabel.Name = "selectListLabel";
			this.selectListLabel.Size = new System.Drawing.Size(180, 25);
			this.selectListLabel.Text = "Respirator";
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
			this.N95_checkBox.AutoCheck = false;
			this.N95_checkBox.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular);
			this.N95_checkBox.ForeColor = System.Drawing.Color.White;
			this.N95_checkBox.Location = new System.Drawing.Point(163, 353);
			this.N95_checkBox.Name = "N95_checkBox";
			this.N95_checkBox.Size = new System.Drawing.Size(438, 21);
			this.N95_checkBox.TabIndex = 88;
			this.N95_checkBox.Text = "Filter efficiency less than 99%(N95 required)";
			this.N95_checkBox.Visible = false;
			// 
			// RespiratorsSelect
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(0, 21, 58);
			this.ClientSize = new System.Drawing.Size(800, 480);
			this.ControlBox = false;
			this.Controls.Add(this.N95_checkBox);
			this.Controls.Add(this.DateTimelabel);
			this.Controls.Add(this.selectListLabel);
			this.Controls.Add(this.respiratorListComboBox);
			this.Controls.Add(this.maskSizeComboBox);
			this.Controls.Add(this.maskSizeLabel);
			this.Controls.Add(this._backButton);
			this.Controls.Add(this.respiratorsGrid);
			this.Controls.Add(this.infoLabel);
			this.Controls.Add(this._editButton);
			this.Controls.Add(this._deleteButton);
			this.Controls.Add(this._printButton);
			this.Controls.Add(this._newButton);
			this.Controls.Add(this._nextButton);
			this.Controls.Add(this._exitButton);
			this.Controls.Add(this.titleBarLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "RespiratorsSelect";
			this.Text = "RespiratorsSelect";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Activated += new System.EventHandler(this.RespiratorsSelect_Activated);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
