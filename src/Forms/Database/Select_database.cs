/*
 * Shows a full-screen dialog that lists the available databases, lets the user pick one and loads
 * it into the shared AppStatus.Current.SelectedDatabase. The constructor wraps the plain buttons
 * in MFRoundedButton objects, fills the combo box through refreshDatabase and starts a
 * DateTimeTask that keeps the clock label current. Choosing a non-blank entry enables Load. Load
 * looks up the database, stores it in the application state, raises DatabaseChanged, and relabels
 * the exit button with ExitButtonName at a font size chosen by locale. Exit closes the dialog with
 * OK when any database is selected and with Cancel otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Tasks;
using MaskFit.CustomControls;

namespace MaskFit.Forms.Database
{
	public class Select_database : MaskFitForm
	{
		private IContainer components;

		private ComboBox databaseNameCombo;

		private Label databaseLoadResultLabel;

		private Button _loadButton;

		private Button _exitButton;

		private Button _refreshButton;

		private Label availableDatabasesLabel;

		private Label titleBarLabel;

		private Label infoLabel;

		private Label DateTimelabel;

		/// <summary>
		/// Rounded wrappers around the designer buttons, created in the constructor; later code
		/// changes Enabled, Font and Text through these rather than through the plain buttons.
		/// </summary>
		public MFRoundedButton loadButton;

		public MFRoundedButton refreshButton;

		public MFRoundedButton exitButton;

		/// <summary>
		/// Becomes the exit button's text after a successful load, and is compared with resource
		/// strings to pick that button's font size.
		/// </summary>
		public string ExitButtonName;

		/// <summary>
		/// Raised with a null Database when a refresh finds the selected database gone, and with
		/// the loaded database after a successful load.
		/// </summary>
		public event DatabaseChangedEventHandler DatabaseChanged;

		private DateTimeTask _datetimetask;

		/// <summary>
		/// Set by refreshDatabase and read by the selection handler, which shows the
		/// no-removable-media message when it is false.
		/// </summary>
		private bool _isConnectUsb;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			databaseNameCombo = new ComboBox();
			databaseLoadResultLabel = new Label();
			_loadButton = new Button();
			_exitButton = new Button();
			_refreshButton = new Button();
			availableDatabasesLabel = new Label();
			titleBarLabel = new Label();
			infoLabel = new Label();
			DateTimelabel = new Label();
			base.SuspendLayout();
			databaseNameCombo.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			databaseNameCombo.Location = new Point(70, 186);
			databaseNameCombo.Name = "databaseNameCombo";
			databaseNameCombo.Size = new Size(660, 28);
			databaseNameCombo.TabIndex = 0;
			databaseNameCombo.SelectedIndexChanged += new EventHandler(databaseNameCombo_SelectedIndexChanged);
			databaseLoadResultLabel.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			databaseLoadResultLabel.ForeColor = Color.White;
			databaseLoadResultLabel.Location = new Point(70, 235);
			databaseLoadResultLabel.Name = "databaseLoadResultLabel";
			databaseLoadResultLabel.Size = new Size(660, 179);
			databaseLoadResultLabel.Text = "databaseLoadResultLabel";
			_loadButton.Font = new Font("Segoe UI", 18f, FontStyle.Regular);
			_loadButton.Location = new Point(325, 84);
			_loadButton.Name = "_loadButton";
			_loadButton.Size = new Size(150, 56);
			_loadButton.TabIndex = 10;
			_loadButton.TabStop = false;
			_loadButton.Text = "Load";
			_loadButton.Click += new EventHandler(loadButton_Click);
			_exitButton.Font = new Font("Segoe UI", 18f, FontStyle.Regular);
			_exitButton.Location = new Point(647, 421);
			_exitButton.Name = "_exitButton";
			_exitButton.Size = new Size(150, 56);
			_exitButton.TabIndex = 10;
			_exitButton.TabStop = false;
			_exitButton.Text = "Exit";
			_exitButton.Click += new EventHandler(exitButton_Click);
			_refreshButton.Font = new Font("Segoe UI", 18f, FontStyle.Regular);
			_refreshButton.Location = new Point(3, 420);
			_refreshButton.Name = "_refreshButton";
			_refreshButton.Size = new Size(150, 56);
			_refreshButton.TabIndex = 10;
			_refreshButton.TabStop = false;
			_refreshButton.Text = "refresh";
			_refreshButton.Click += new EventHandler(refreshButton_Click);
			availableDatabasesLabel.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			availableDatabasesLabel.ForeColor = Color.White;
			availableDatabasesLabel.Location = new Point(265, 150);
			availableDatabasesLabel.Name = "availableDatabasesLabel";
			availableDatabasesLabel.Size = new Size(270, 31);
			availableDatabasesLabel.Text = "availableDatabasesLabel";
			availableDatabasesLabel.TextAlign = ContentAlignment.TopCenter;
			titleBarLabel.BackColor = Color.FromArgb(9, 147, 219);
			titleBarLabel.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			titleBarLabel.ForeColor = Color.White;
			titleBarLabel.Location = new Point(0, 0);
			titleBarLabel.Name = "titleBarLabel";
			titleBarLabel.Size = new Size(800, 25);
			titleBarLabel.Text = "selectDatabase";
			infoLabel.BackColor = Color.SteelBlue;
			infoLabel.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			infoLabel.ForeColor = Color.White;
			infoLabel.Location = new Point(200, 36);
			infoLabel.Name = "infoLabel";
			infoLabel.Size = new Size(400, 25);
			infoLabel.Text = "infoLabel";
			infoLabel.TextAlign = ContentAlignment.TopCenter;
			DateTimelabel.BackColor = Color.FromArgb(9, 147, 219);
			DateTimelabel.Font = new Font("Segoe UI", 12f, FontStyle.Regular);
			DateTimelabel.ForeColor = Color.White;
			DateTimelabel.Location = new Point(627, 0);
			DateTimelabel.Name = "DateTimelabel";
			DateTimelabel.Size = new Size(172, 24);
			DateTimelabel.TextAlign = ContentAlignment.TopRight;
			base.AutoScaleMode = AutoScaleMode.None;
			base.BackColor = Color.FromArgb(0, 21, 58);
			base.ClientSize = new Size(640, 480);
			base.ControlBox = false;
			base.Controls.Add(DateTimelabel);
			base.Controls.Add(infoLabel);
			base.Controls.Add(titleBarLabel);
			base.Controls.Add(availableDatabasesLabel);
			base.Controls.Add(databaseLoadResultLabel);
			base.Controls.Add(databaseNameCombo);
			base.Controls.Add(_exitButton);
			base.Controls.Add(_loadButton);
			base.Controls.Add(_refreshButton);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "Select_database";
			base.Text = "Select_database";
			base.WindowState = FormWindowState.Maximized;
			base.ResumeLayout(false);
		}

		public Select_database()
		{
			InitializeComponent();
			// Localized resource texts replace the designer's placeholder captions.
			titleBarLabel.Text = MaskFit.Properties.Resources.SelectDatabase;
			infoLabel.Text = MaskFit.Properties.Resources.SelectDatabase;
			availableDatabasesLabel.Text = MaskFit.Properties.Resources.DATABASE;
			_refreshButton.Text = MaskFit.Properties.Resources.BTN_refresh;
			refreshButton = new MFRoundedButton(_refreshButton, true);
			refreshButton.Click += new EventHandler(refreshButton_Click);
			_loadButton.Text = MaskFit.Properties.Resources.BTN_Load;
			loadButton = new MFRoundedButton(_loadButton, true);
			loadButton.Click += new EventHandler(loadButton_Click);
			_exitButton.Text = MaskFit.Properties.Resources.BTN_Exit;
			exitButton = new MFRoundedButton(_exitButton, true);
			exitButton.Click += new EventHandler(exitButton_Click);
			// For these three locale ids the refresh caption is shrunk from the designer's 18pt to
			// 16pt; every other id keeps 18pt.
			string localId = AppStatus.Current.LocalId;
			if (localId != null)
			{
				switch (localId)
				{
				case "1041":
					refreshButton.Font = new Font(refreshButton.Font.Name, 16f, FontStyle.Regular);
					break;
				case "3082":
					refreshButton.Font = new Font(refreshButton.Font.Name, 16f, FontStyle.Regular);
					break;
				case "1036":
					refreshButton.Font = new Font(refreshButton.Font.Name, 16f, FontStyle.Regular);
					break;
				}
			}
			// Must run after loadButton exists, because refreshDatabase sets its Enabled state.
			refreshDatabase();
			// Cancel is the default result; only exitButton_Click switches it to OK.
			base.DialogResult = DialogResult.Cancel;
			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();
			FormUtils.setDisplayStartTime();
		}

		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			DateTimelabel.Text = e.DateTime;
		}

		/// <summary>
		/// Rebuilds the combo list from Databases.Instance, clears a stale selection in AppStatus,
		/// and restores the previous choice when it is still listed.
		/// </summary>
		private void refreshDatabase()
		{
			if (UsbStorage.IsConnectUsbStorages())
			{
				_isConnectUsb = true;
			}
			else
			{
				_isConnectUsb = false;
			}
			List<string> list = Databases.Instance.AllDatabaseNamesWithStorage();
			// The blank entry at index 0 stands for no selection; picking it disables Load.
			list.Insert(0, "");
			// Example: if the selected database was on removable media that is no longer listed,
			// the shared selection is cleared and listeners receive a null Database.
			if (AppStatus.Current.SelectedDatabase != null && !list.Contains(AppStatus.Current.SelectedDatabase.DatabaseNameWithStorage))
			{
				AppStatus.Current.SelectedDatabase = null;
				if (this.DatabaseChanged != null)
				{
					DatabaseChangedEventArgs databaseChangedEventArgs = new DatabaseChangedEventArgs();
					databaseChangedEventArgs.Database = null;
					this.DatabaseChanged(this, databaseChangedEventArgs);
				}
			}
			databaseNameCombo.DataSource = list;
			// After binding, the explicit SelectedItem assignments fix which entry is shown and
			// whether Load is enabled.
			if (AppStatus.Current.SelectedDatabase == null || !list.Contains(AppStatus.Current.SelectedDatabase.DatabaseNameWithStorage))
			{
				databaseNameCombo.SelectedItem = "";
				loadButton.Enabled = false;
				loadButton.Invalidate();
				return;
			}
			databaseNameCombo.SelectedItem = AppStatus.Current.SelectedDatabase.DatabaseNameWithStorage;
			loadButton.Enabled = true;
			loadButton.Invalidate();
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			// Each handler does nothing while FormUtils.IsDisableClick reports true.
			if (!FormUtils.IsDisableClick())
			{
				Cursor.Show();
				Cursor.Current = Cursors.WaitCursor;
				// Disabling the form and repainting before the blocking work keeps the wait cursor
				// visible and blocks further clicks until the work is done.
				base.Enabled = false;
				Refresh();
				refreshDatabase();
				Cursor.Current = Cursors.Default;
				Cursor.Hide();
				base.Enabled = true;
				FormUtils.setDisplayStartTime();
			}
		}

		private void loadButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick())
			{
				return;
			}
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;
			base.Enabled = false;
			Refresh();
			// Combo entries carry a storage-qualified name; the storage part is stripped before
			// the lookup.
			string text = (string)databaseNameCombo.SelectedItem;
			string databaseNameWithoutStorage = MaskFit.Models.Database.Database.GetDatabaseNameWithoutStorage(text);
			databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.FMT1_LoadingDatabase, databaseNameWithoutStorage);
			try
			{
				// A null result is turned into an exception, so a missing database and a read
				// error both reach the catch and leave AppStatus unchanged.
				MaskFit.Models.Database.Database database = Databases.Instance.Get(databaseNameWithoutStorage);
				if (database == null)
				{
					throw new ArgumentException("Failed to read: " + databaseNameWithoutStorage);
				}
				databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.FMT1_SucceededLoadingDatabase, databaseNameWithoutStorage);
				AppStatus.Current.SelectedDatabase = database;
				if (this.DatabaseChanged != null)
				{
					DatabaseChangedEventArgs databaseChangedEventArgs = new DatabaseChangedEventArgs();
					databaseChangedEventArgs.Database = database;
					this.DatabaseChanged(this, databaseChangedEventArgs);
				}
				// The font size depends on ExitButtonName and the locale id. Example: with locale
				// "1036" and ExitButtonName equal to FitTestReports, the button uses 7pt. Locales
				// that are not listed keep the current font.
				if (ExitButtonName == MaskFit.Properties.Resources.BTN_Exit)
				{
					exitButton.Font = new Font(exitButton.Font.Name, 18f, FontStyle.Regular);
				}
				else if (AppStatus.Current.LocalId == "1033")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 18f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
				}
				else if (AppStatus.Current.LocalId == "1036")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 12f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.FitTestReports)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 7f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.ValidationCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 10f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
				}
				else if (AppStatus.Current.LocalId == "3082")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.FitTestReports)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 7f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.ValidationCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 8f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
				}
				else if (AppStatus.Current.LocalId == "1046")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 18f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 12f, FontStyle.Regular);
					}
				}
				else if (AppStatus.Current.LocalId == "1041")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.Title_FitCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 18f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.ValidationCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 10f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 10f, FontStyle.Regular);
					}
				}
				else if (AppStatus.Current.LocalId == "2052")
				{
					if (ExitButtonName == MaskFit.Properties.Resources.Title_FitCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 18f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.FitTest)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
					else if (ExitButtonName == MaskFit.Properties.Resources.ValidationCheck)
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
					else
					{
						exitButton.Font = new Font(exitButton.Font.Name, 14f, FontStyle.Regular);
					}
				}
				// Runs after every successful load, so the exit button shows the caller's caption
				// once a database is loaded.
				exitButton.Text = ExitButtonName;
				exitButton.Invalidate();
			}
			catch
			{
				// Any failure while loading, including the null case, only updates the result
				// label; the previous selection stays in place.
				databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.ERR1_FailedLoadingDatabase, databaseNameWithoutStorage);
			}
			// Restores the cursor and re-enables the form on both the success and the failure
			// path.
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
			base.Enabled = true;
			FormUtils.setDisplayStartTime();
		}

		private void exitButton_Click(object sender, EventArgs e)
		{
			if (!FormUtils.IsDisableClick())
			{
				// OK tells the caller that a database is available, whether it was loaded just now
				// or was already selected.
				if (AppStatus.Current.SelectedDatabase != null)
				{
					base.DialogResult = DialogResult.OK;
				}
				// The clock task is stopped before closing so that it no longer updates the label.
				_datetimetask.Stop();
				_datetimetask = null;
				base.Close();
			}
		}

		private void databaseNameCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			string text = (string)databaseNameCombo.SelectedItem;
			string databaseNameWithoutStorage = MaskFit.Models.Database.Database.GetDatabaseNameWithoutStorage(text);
			// An empty name comes from the blank entry inserted by refreshDatabase.
			if (databaseNameWithoutStorage == "")
			{
				databaseLoadResultLabel.Text = "";
				loadButton.Enabled = false;
				loadButton.Invalidate();
				if (!_isConnectUsb)
				{
					databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.FMT1_NoRemovableMedia, Databases.Instance.DemoDatabaseName);
				}
			}
			else
			{
				// The demo database gets its own warning text instead of the plain selected
				// message.
				if (databaseNameWithoutStorage == Databases.Instance.DemoDatabaseName)
				{
					databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.FMT1_DemoDatabaseAlert, databaseNameWithoutStorage);
				}
				else
				{
					databaseLoadResultLabel.Text = string.Format(MaskFit.Properties.Resources.FMT1_DatabaseSelected, databaseNameWithoutStorage);
				}
				loadButton.Enabled = true;
				loadButton.Invalidate();
			}
		}

		/// <summary>
		/// Closing also resets the display start time, as each handled click does.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			FormUtils.setDisplayStartTime();
		}
	}
}
