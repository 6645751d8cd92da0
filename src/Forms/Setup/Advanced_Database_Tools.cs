/*
 * A full-screen form that lists the stored databases in a combo box and runs maintenance actions
 * on them: create new, copy, clean copy, save, save as, delete and statistics. Picking a combo
 * entry loads that database into _selectedDatabase and sets which tool buttons are enabled.
 * Picking the blank first entry clears the selection and disables them. Copy, clean copy,
 * statistics and delete act on _selectedDatabase, while save and save as act on
 * AppStatus.Current.SelectedDatabase. Every button handler first checks FormUtils.IsDisableClick,
 * either directly or through PromptCopyDatabase, and writes to storage happen under
 * PowerTask.Instance.ShutdownLock. A DateTimeTask keeps the clock label current until Exit stops
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using MaskFit.CustomControls;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using MaskFit.Tasks;

namespace MaskFit.Forms.Setup
{
    using Database = MaskFit.Models.Database.Database;
    public class Advanced_Database_Tools : MaskFitForm
    {
        private IContainer components;
        private Label advancedWarningLabel;
        private Label availableDatabasesLabel;
        private Button _refreshButton;
        private ComboBox availableDatabasesComboBox;
        private Label databaseDescriptionLabel;
        private Button _statisticsButton;
        private Button _cleanCopyButton;
        private Button _copyButton;
        private Button _deleteButton;
        private Button _saveAsButton;
        private Button _saveButton;
        private Button _exitButton;
        private Label titleBarLabel;
        private Label infoLabel;
        private Label statisticsLeftLabel;
        private Label statisticsRightLabel;
        private Label DateTimelabel;
        private Button _createNewButton;
        /// <summary>
        /// The underscore Button fields are the designer-placed controls. These MFRoundedButton
        /// fields wrap them in the constructor, and they are the ones whose Click events and
        /// Enabled states the rest of the code uses.
        /// </summary>
        private MFRoundedButton refreshButton;
        private MFRoundedButton exitButton;
        private MFRoundedButton createNewButton;
        private MFRoundedButton cleanCopyButton;
        private MFRoundedButton copyButton;
        private MFRoundedButton statisticsButton;
        private MFRoundedButton saveAsButton;
        private MFRoundedButton saveButton;
        private MFRoundedButton deleteButton;

        /// <summary>
        /// Created and started in the constructor, then stopped and set to null by
        /// Exit_button_Click. Each tick writes its text into DateTimelabel.
        /// </summary>
        private DateTimeTask _datetimetask;
        /// <summary>
        /// Holds the database loaded for the current combo entry. It is null when the blank entry
        /// is selected or loading fails.
        /// </summary>
        private Database _selectedDatabase;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out an 800x480 borderless form. The statistics labels split the area at (28,325)
        /// that databaseDescriptionLabel also fills, so the code shows one set at a time. Button
        /// captions here are placeholders that the constructor replaces with resource text.
        /// </summary>
        private void InitializeComponent()
        {
            advancedWarningLabel = new Label();
            availableDatabasesLabel = new Label();
            _refreshButton = new Button();
            availableDatabasesComboBox = new ComboBox();
            databaseDescriptionLabel = new Label();
            _statisticsButton = new Button();
            _cleanCopyButton = new Button();
            _copyButton = new Button();
            _deleteButton = new Button();
            _saveAsButton = new Button();
            _saveButton = new Button();
            _exitButton = new Button();
            titleBarLabel = new Label();
            infoLabel = new Label();
            statisticsLeftLabel = new Label();
            statisticsRightLabel = new Label();
            DateTimelabel = new Label();
            _createNewButton = new Button();
            SuspendLayout();
            //
            // advancedWarningLabel
            //
            advancedWarningLabel.BackColor = Color.LemonChiffon;
            advancedWarningLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            advancedWarningLabel.Location = new Point(28, 255);
            advancedWarningLabel.Name = "advancedWarningLabel";
            advancedWarningLabel.Size = new Size(744, 65);
            advancedWarningLabel.Text = "advancedWarning";
            //
            // availableDatabasesLabel
            //
            availableDatabasesLabel.Font = new Font("Segoe UI", 20F, FontStyle.Regular);
            availableDatabasesLabel.ForeColor = Color.White;
            availableDatabasesLabel.Location = new Point(250, 175);
            availableDatabasesLabel.Name = "availableDatabasesLabel";
            availableDatabasesLabel.Size = new Size(300, 35);
            availableDatabasesLabel.Text = "availableDatabases";
            availableDatabasesLabel.TextAlign = ContentAlignment.TopCenter;
            //
            // _refreshButton
            //
            _refreshButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _refreshButton.Location = new Point(25, 433);
            _refreshButton.Name = "_refreshButton";
            _refreshButton.Size = new Size(155, 44);
            _refreshButton.TabIndex = 20;
            _refreshButton.TabStop = false;
            _refreshButton.Text = "refresh";
            _refreshButton.Click += new EventHandler(Refresh_button_Click);
            //
            // availableDatabasesComboBox
            //
            availableDatabasesComboBox.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            availableDatabasesComboBox.Location = new Point(28, 215);
            availableDatabasesComboBox.Name = "availableDatabasesComboBox";
            availableDatabasesComboBox.Size = new Size(744, 28);
            availableDatabasesComboBox.TabIndex = 0;
            availableDatabasesComboBox.SelectedIndexChanged += new EventHandler(availableDatabasesComboBox_SelectedIndexChanged);
            //
            // databaseDescriptionLabel
            //
            databaseDescriptionLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            databaseDescriptionLabel.ForeColor = Color.White;
            databaseDescriptionLabel.Location = new Point(28, 325);
            databaseDescriptionLabel.Name = "databaseDescriptionLabel";
            databaseDescriptionLabel.Size = new Size(744, 105);
            databaseDescriptionLabel.Text = "databaseDescription";
            //
            // _statisticsButton
            //
            _statisticsButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _statisticsButton.Location = new Point(408, 75);
            _statisticsButton.Name = "_statisticsButton";
            _statisticsButton.Size = new Size(150, 44);
            _statisticsButton.TabIndex = 20;
            _statisticsButton.TabStop = false;
            _statisticsButton.Text = "statistics";
            _statisticsButton.Click += new EventHandler(Statistics_button_Click);
            //
            // _cleanCopyButton
            //
            _cleanCopyButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _cleanCopyButton.Location = new Point(88, 75);
            _cleanCopyButton.Name = "_cleanCopyButton";
            _cleanCopyButton.Size = new Size(150, 44);
            _cleanCopyButton.TabIndex = 20;
            _cleanCopyButton.TabStop = false;
            _cleanCopyButton.Text = "cleanCopy";
            _cleanCopyButton.Click += new EventHandler(CleanCopy_button_Click);
            //
            // _copyButton
            //
            _copyButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _copyButton.Location = new Point(248, 75);
            _copyButton.Name = "_copyButton";
            _copyButton.Size = new Size(150, 44);
            _copyButton.TabIndex = 20;
            _copyButton.TabStop = false;
            _copyButton.Text = "copy";
            _copyButton.Click += new EventHandler(Copy_button_Click);
            //
            // _deleteButton
            //
            _deleteButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _deleteButton.Location = new Point(408, 125);
            _deleteButton.Name = "_deleteButton";
            _deleteButton.Size = new Size(150, 44);
            _deleteButton.TabIndex = 20;
            _deleteButton.TabStop = false;
            _deleteButton.Text = "delete";
            _deleteButton.Click += new EventHandler(Delete_button_Click);
            //
            // _saveAsButton
            //
            _saveAsButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _saveAsButton.Location = new Point(88, 125);
            _saveAsButton.Name = "_saveAsButton";
            _saveAsButton.Size = new Size(150, 44);
            _saveAsButton.TabIndex = 20;
            _saveAsButton.TabStop = false;
            _saveAsButton.Text = "saveAs";
            _saveAsButton.Click += new EventHandler(SaveAS_button_Click);
            //
            // _saveButton
            //
            _saveButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _saveButton.Location = new Point(248, 125);
            _saveButton.Name = "_saveButton";
            _saveButton.Size = new Size(150, 44);
            _saveButton.TabIndex = 20;
            _saveButton.TabStop = false;
            _saveButton.Text = "save";
            _saveButton.Click += new EventHandler(Save_button_Click);
            //
            // _exitButton
            //
            _exitButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _exitButton.Location = new Point(645, 433);
            _exitButton.Name = "_exitButton";
            _exitButton.Size = new Size(150, 44);
            _exitButton.TabIndex = 20;
            _exitButton.TabStop = false;
            _exitButton.Text = "exit";
            _exitButton.Click += new EventHandler(Exit_button_Click);
            //
            // titleBarLabel
            //
            titleBarLabel.BackColor = Color.FromArgb(9, 147, 219);
            titleBarLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            titleBarLabel.ForeColor = Color.White;
            titleBarLabel.Location = new Point(0, 0);
            titleBarLabel.Name = "titleBarLabel";
            titleBarLabel.Size = new Size(800, 25);
            titleBarLabel.Text = "label1";
            //
            // infoLabel
            //
            infoLabel.BackColor = Color.SteelBlue;
            infoLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            infoLabel.ForeColor = Color.White;
            infoLabel.Location = new Point(200, 36);
            infoLabel.Name = "infoLabel";
            infoLabel.Size = new Size(400, 25);
            infoLabel.Text = "infoLabel";
            infoLabel.TextAlign = ContentAlignment.TopCenter;
            //
            // statisticsLeftLabel
            //
            statisticsLeftLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            statisticsLeftLabel.ForeColor = Color.White;
            statisticsLeftLabel.Location = new Point(28, 325);
            statisticsLeftLabel.Name = "statisticsLeftLabel";
            statisticsLeftLabel.Size = new Size(370, 105);
            statisticsLeftLabel.Text = "statisticsLeft";
            statisticsLeftLabel.Visible = false;
            //
            // statisticsRightLabel
            //
            statisticsRightLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            statisticsRightLabel.ForeColor = Color.White;
            statisticsRightLabel.Location = new Point(402, 325);
            statisticsRightLabel.Name = "statisticsRightLabel";
            statisticsRightLabel.Size = new Size(370, 105);
            statisticsRightLabel.Text = "statisticsRight";
            statisticsRightLabel.Visible = false;
            //
            // DateTimelabel
            //
            DateTimelabel.BackColor = Color.FromArgb(9, 147, 219);
            DateTimelabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular);
            DateTimelabel.ForeColor = Color.White;
            DateTimelabel.Location = new Point(627, 0);
            DateTimelabel.Name = "DateTimelabel";
            DateTimelabel.Size = new Size(172, 24);
            DateTimelabel.TextAlign = ContentAlignment.TopRight;
            //
            // _createNewButton
            //
            _createNewButton.Font = new Font("Segoe UI", 18F, FontStyle.Regular);
            _createNewButton.Location = new Point(568, 75);
            _createNewButton.Name = "_createNewButton";
            _createNewButton.Size = new Size(150, 44);
            _createNewButton.TabIndex = 24;
            _createNewButton.TabStop = false;
            _createNewButton.Text = "createNew";
            //
            // Advanced_Database_Tools
            //
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.FromArgb(0, 21, 58);
            ClientSize = new Size(800, 480);
            ControlBox = false;
            Controls.Add(DateTimelabel);
            Controls.Add(statisticsRightLabel);
            Controls.Add(statisticsLeftLabel);
            Controls.Add(infoLabel);
            Controls.Add(titleBarLabel);
            Controls.Add(_createNewButton);
            Controls.Add(_deleteButton);
            Controls.Add(_saveAsButton);
            Controls.Add(_saveButton);
            Controls.Add(_copyButton);
            Controls.Add(_cleanCopyButton);
            Controls.Add(_statisticsButton);
            Controls.Add(databaseDescriptionLabel);
            Controls.Add(availableDatabasesComboBox);
            Controls.Add(_refreshButton);
            Controls.Add(availableDatabasesLabel);
            Controls.Add(advancedWarningLabel);
            Controls.Add(_exitButton);
            FormBorderStyle = FormBorderStyle.None;
            Name = "Advanced_Database_Tools";
            Text = "Advanced_Database_Tools";
            WindowState = FormWindowState.Maximized;
            ResumeLayout(false);
        }

        /// <summary>
        /// InitializeComponent has to run first because every later step uses its controls. The
        /// wait cursor covers the whole setup and is hidden again at the end.
        /// </summary>
        public Advanced_Database_Tools()
        {
            InitializeComponent();
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            // The title joins the Toolbox resource text with the name of the database the
            // application currently has selected.
            titleBarLabel.Text = Resources.Toolbox + " | " + AppStatus.Current.SelectedDatabaseName;
            infoLabel.Text = Resources.DATABASETOOLS;
            availableDatabasesLabel.Text = Resources.DATABASE;
            advancedWarningLabel.Text = Resources.TEXT_AdvancedWarning;
            databaseDescriptionLabel.Text = Resources.TEXT_DatabaseDescription;

            statisticsLeftLabel.Visible = false;
            statisticsRightLabel.Visible = false;

            _refreshButton.Text = Resources.BTN_refresh;
            // The rounded wrapper is built around the designer button, and the handler is attached
            // to the wrapper's Click event.
            refreshButton = new MFRoundedButton(_refreshButton, true);
            refreshButton.Click += Refresh_button_Click;

            _exitButton.Text = Resources.BTN_Exit;
            exitButton = new MFRoundedButton(_exitButton, true);
            exitButton.Click += Exit_button_Click;

            // This caption is a literal string, unlike the other captions, which come from
            // resources.
            _createNewButton.Text = "Create New";
            createNewButton = new MFRoundedButton(_createNewButton, true);
            createNewButton.Click += CreateNew_button_Click;

            _cleanCopyButton.Text = Resources.BTN_CleanCopy;
            cleanCopyButton = new MFRoundedButton(_cleanCopyButton, true);
            cleanCopyButton.Click += CleanCopy_button_Click;

            _copyButton.Text = Resources.BTN_Copy;
            copyButton = new MFRoundedButton(_copyButton, true);
            copyButton.Click += Copy_button_Click;

            _statisticsButton.Text = Resources.BTN_Statistics;
            statisticsButton = new MFRoundedButton(_statisticsButton, true);
            statisticsButton.Click += Statistics_button_Click;

            _saveButton.Text = Resources.BTN_Save;
            saveButton = new MFRoundedButton(_saveButton, true);
            saveButton.Click += Save_button_Click;

            _saveAsButton.Text = Resources.BTN_SaveAs;
            saveAsButton = new MFRoundedButton(_saveAsButton, true);
            saveAsButton.Click += SaveAS_button_Click;

            _deleteButton.Text = Resources.BTN_Delete;
            deleteButton = new MFRoundedButton(_deleteButton, true);
            deleteButton.Click += Delete_button_Click;

            // For these four LocalId values the clean copy and save as captions get their own font
            // sizes. For example, "1036" sets 17pt and 13pt. Any other value leaves the wrapper
            // fonts unchanged.
            if (AppStatus.Current.LocalId == "1036")
            {
                cleanCopyButton.Font = new Font(cleanCopyButton.Font.Name, 17.0F, FontStyle.Regular);
                saveAsButton.Font = new Font(saveAsButton.Font.Name, 13.0F, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "3082")
            {
                cleanCopyButton.Font = new Font(cleanCopyButton.Font.Name, 15.0F, FontStyle.Regular);
                saveAsButton.Font = new Font(saveAsButton.Font.Name, 16.0F, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1046")
            {
                cleanCopyButton.Font = new Font(cleanCopyButton.Font.Name, 18.0F, FontStyle.Regular);
                saveAsButton.Font = new Font(saveAsButton.Font.Name, 18.0F, FontStyle.Regular);
            }
            else if (AppStatus.Current.LocalId == "1041")
            {
                cleanCopyButton.Font = new Font(cleanCopyButton.Font.Name, 18.0F, FontStyle.Regular);
                saveAsButton.Font = new Font(saveAsButton.Font.Name, 12.0F, FontStyle.Regular);
            }

            // This must come after all wrappers exist, because changing the combo selection runs
            // availableDatabasesComboBox_SelectedIndexChanged. That handler sets Enabled on
            // saveButton and the other wrappers, so a null wrapper would throw.
            refreshDatabase();

            _datetimetask = new DateTimeTask();
            _datetimetask.DateTimeTick += datetimetask_DateTimeTick;
            _datetimetask.Start();

            FormUtils.setDisplayStartTime();
            Cursor.Current = Cursors.Default;
            Cursor.Hide();
        }

        /// <summary>
        /// e.DateTime is already a string and is shown as is in the top-right label.
        /// </summary>
        private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
        {
            DateTimelabel.Text = e.DateTime;
        }


        #region ListData Handling
        private void refreshDatabase()
        {
            // The form is disabled and repainted at once so the disabled look shows before the
            // blocking storage scan.
            Cursor.Show();
            Cursor.Current = Cursors.WaitCursor;

            Enabled = false;
            Refresh();

            List<string> list = Databases.Instance.AllDatabaseNamesWithStorage();
            // The blank entry at index 0 is the "none" sentinel that the selection handler and
            // loadSelectedDatabase test for. For example, two stored databases give the list ["",
            // A, B], where index 0 means no selection.
            list.Insert(0, "");
            availableDatabasesComboBox.DataSource = list;
            // The entry is preselected by matching the full name-with-storage string of the
            // application's current database. When there is no current database, the blank entry
            // is selected.
            if (AppStatus.Current.SelectedDatabase == null)
            {
                availableDatabasesComboBox.SelectedItem = "";
            }
            else
            {
                availableDatabasesComboBox.SelectedItem = AppStatus.Current.SelectedDatabase.DatabaseNameWithStorage;
            }

            Cursor.Current = Cursors.Default;
            Cursor.Hide();

            Enabled = true;
            FormUtils.setDisplayStartTime();
        }

        /// <summary>
        /// Refresh, exit and create new are not included here, so they stay usable when nothing is
        /// selected. Each wrapper is invalidated so its new enabled look is repainted.
        /// </summary>
        private void setAllToolButtonsEnabled(Boolean enabled)
        {
            saveButton.Enabled = enabled;
            saveButton.Invalidate();
            saveAsButton.Enabled = enabled;
            saveAsButton.Invalidate();
            copyButton.Enabled = enabled;
            copyButton.Invalidate();
            cleanCopyButton.Enabled = enabled;
            cleanCopyButton.Invalidate();
            statisticsButton.Enabled = enabled;
            statisticsButton.Invalidate();
            deleteButton.Enabled = enabled;
            deleteButton.Invalidate();
        }

        /// <summary>
        /// Hides the statistics pair and restores the single description label in the shared area.
        /// </summary>
        private void setDatabaseDescriptionText(String textMsg)
        {
            statisticsLeftLabel.Visible = false;
            statisticsRightLabel.Visible = false;
            databaseDescriptionLabel.Visible = true;
            databaseDescriptionLabel.Text = textMsg;
        }
#endregion ListData Handling

        #region Event Handling
        private void Refresh_button_Click(object sender, EventArgs e)
        {
            if(FormUtils.IsDisableClick()) 
            {
            	return; 
            }
            // The description is reset before reloading so that statistics or a message from an
            // earlier action is cleared.
            setDatabaseDescriptionText(Resources.TEXT_DatabaseDescription);
            refreshDatabase();
        }

        private void Exit_button_Click(object sender, EventArgs e)
        {
            if(FormUtils.IsDisableClick()) 
            {
                return; 
            }
    	    // The clock task is stopped before the form closes.
    	    _datetimetask.Stop();
    	    _datetimetask = null;
    	   
                Close();
        }

        /// <summary>
        /// A freshly constructed Database goes through the same dialog-and-save path as a copy. It
        /// is written under whatever name and location the user chooses.
        /// </summary>
        private void CreateNew_button_Click(object sender, EventArgs e)
        {
            Database database = new Database();
            PromptCopyDatabase(database, false);
        }

        /// <summary>
        /// Differs from Copy only in passing cleanCopy as true to Database.Save.
        /// </summary>
        private void CleanCopy_button_Click(object sender, EventArgs e)
        {
            Database database = _selectedDatabase;
            PromptCopyDatabase(database, true);
        }

        private void Copy_button_Click(object sender, EventArgs e)
        {
            Database database = _selectedDatabase;
            PromptCopyDatabase(database, false);
        }

        /// <summary>
        /// This is the shared path for create new, copy, clean copy and save as. A null database
        /// returns silently. The dialog is seeded with the database's current name, and anything
        /// other than OK does nothing. On success the list is rebuilt so the new entry appears. On
        /// failure a warning is built from the chosen storage location.
        /// </summary>
        private void PromptCopyDatabase(Database database, Boolean cleanCopy)
        {
            if(FormUtils.IsDisableClick()) { return; }

            String capMessage = Resources.CAP_BrandName;

            if (database == null) return;

            SaveDatabaseDialog saveDatabaseDialog = new SaveDatabaseDialog(database.DatabaseName, true);
            DialogResult result = saveDatabaseDialog.ShowDialog();
            if (result == DialogResult.OK)
            {
                Cursor.Show();
                Cursor.Current = Cursors.WaitCursor;

                Enabled = false;
                Refresh();

                String databaseName = saveDatabaseDialog.DatabaseName;
                DataSource saveToSource = saveDatabaseDialog.SaveToSource;
                
                Boolean success;
                // Save runs while holding PowerTask's ShutdownLock, so it cannot overlap any other
                // code that takes that lock.
                lock (PowerTask.Instance.ShutdownLock)
                {
                    success = database.Save(databaseName, saveToSource, cleanCopy);
                }
                // The cursor and the form's enabled state are restored before the outcome is
                // shown, whether it is a success text or a message box.
                Cursor.Current = Cursors.Default;
                Cursor.Hide();

                Enabled = true;
                FormUtils.setDisplayStartTime();

                if (success)
                {
                    // The list is reloaded after a successful save so that the written database
                    // can be selected at once.
                    setDatabaseDescriptionText(String.Format(Resources.FMT1_SucceededSavingDatabase, databaseName));
                    refreshDatabase();
                }
                else
                {
                    String Message = GetFailSavingDatabaseMessage(databaseName, saveToSource);
                    MessageBox.Show(Message, capMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
        }

        /// <summary>
        /// Only DataSource.UsbStorage uses the resource text. Every other location gets fixed
        /// English text; for example, the name "Lab" gives "Failed to save Database: Lab.".
        /// </summary>
        private String GetFailSavingDatabaseMessage(String databaseName, DataSource storageLocation)
        {
            String errorMessage = "";
            if (storageLocation == DataSource.UsbStorage)
            {
                errorMessage = String.Format(Resources.ERR1_FailedSavingDatabase, databaseName);
            }
            else
            {
                errorMessage = String.Format("Failed to save Database: {0}.", databaseName);
            }
            return errorMessage;
        }


        /// <summary>
        /// Builds two text columns from the counts of the loaded database's collections. The left
        /// column holds the heading plus people, respirators and protocols. The right column starts
        /// with an empty line, so its first entry sits one line lower, then lists fit tests,
        /// validation checks and the internal/external file sizes. Both labels replace the
        /// description until setDatabaseDescriptionText runs again.
        /// </summary>
        private void Statistics_button_Click(object sender, EventArgs e)
        {
            if(FormUtils.IsDisableClick())
            { return; }

            Database database = _selectedDatabase;
            if (database == null) return;

            StringBuilder builder1 = new StringBuilder();
            builder1.AppendFormat(Resources.FMT1_StatisticsFor, database.DatabaseName);
            builder1.AppendFormat(Resources.FMT1_People, database.People_Data.Count);
            builder1.AppendFormat(Resources.FMT1_Respirators, database.Respirator_Data.Count);
            builder1.AppendFormat(Resources.FMT1_Protocols, database.Protocol_Data.Count);

            StringBuilder builder2 = new StringBuilder();
            builder2.AppendLine();
            builder2.AppendFormat(Resources.FMT1_FitTestResults, database.FitTest_Data.Count);
            builder2.AppendFormat(Resources.FMT1_ValidationChecks, database.Daily_Data.Count);
            builder2.AppendFormat(Resources.FMT2_FileSize, database.InternalFileSize, database.ExternalFileSize);

            databaseDescriptionLabel.Visible = false;
            statisticsLeftLabel.Visible = true;
            statisticsRightLabel.Visible = true;
            statisticsLeftLabel.Text = builder1.ToString();
            statisticsRightLabel.Text = builder2.ToString();
        }

        /// <summary>
        /// Acts on the application's selected database, not the combo selection. It returns
        /// silently when that database is null or not writable.
        /// </summary>
        private void Save_button_Click(object sender, EventArgs e)
        {
            if(FormUtils.IsDisableClick())
            {
                return;
            }
            String capMessage = Resources.CAP_BrandName;

            Database database = AppStatus.Current.SelectedDatabase;
            if ((database == null) || (!database.IsWritable)) return;

            Boolean success;
            lock (PowerTask.Instance.ShutdownLock)
            {
                // Synchronize runs under the same ShutdownLock as Save. The list is not refreshed
                // here because no new entry is created.
                success = database.Synchronize();
            }
            if (success)
            {
                setDatabaseDescriptionText(String.Format(Resources.FMT1_SucceededSavingDatabase, database.DatabaseName));
            }
            else
            {
                String Message = String.Format(Resources.ERR1_FailedSavingDatabase, database.DatabaseName);
                MessageBox.Show(Message, capMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Copies the application's current database through the save dialog, regardless of which
        /// combo entry is selected.
        /// </summary>
        private void SaveAS_button_Click(object sender, EventArgs e)
        {
            Database database = AppStatus.Current.SelectedDatabase;
            PromptCopyDatabase(database, false);
        }

        private void Delete_button_Click(object sender, EventArgs e)
        {
            if (FormUtils.IsDisableClick())
            { return; }

            Database database = _selectedDatabase;
            // Databases not marked IsDeletable are ignored without any message.
            if ((database == null) || (!database.IsDeletable)) return;

            String capMessage = Resources.CAP_BrandName;

            DialogResult result;
            // Button2, No, is the default, so pressing Enter declines the delete. Only an explicit
            // Yes continues.
            result = MessageBox.Show(String.Format(Resources.FMT1_ConfirmDelete, database.DatabaseName),
                capMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (result != DialogResult.Yes) return;

            Boolean success = database.Delete();
            if (success)
            {
                setDatabaseDescriptionText(String.Format(Resources.FMT1_SucceededDeletingDatabase, database.DatabaseName));
                // The list is rebuilt so that the deleted entry disappears from the combo box.
                refreshDatabase();
            }
            else
            {
                String Message = String.Format(Resources.ERR1_FailedDeletingDatabase, database.DatabaseName);
                MessageBox.Show(Message, capMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Index 0 clears the selection and disables the tool buttons. Any other index enables them
        /// all, then loads the database, and loading narrows delete and save. At the end, save and
        /// save as are set again from the application's selected database. For example, loading a
        /// non-writable entry first disables save, and the final step turns it back on if the
        /// application's database is writable.
        /// </summary>
        private void availableDatabasesComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (availableDatabasesComboBox.SelectedIndex == 0) // select none
            {
            	setAllToolButtonsEnabled(false);
                _selectedDatabase = null;
            }
            else
            {
                Cursor.Show();
                Cursor.Current = Cursors.WaitCursor;

                Enabled = false;
                Refresh();

            	// Enabling every button before loading lets loadSelectedDatabase switch off delete
            	// and save for that specific database.
            	setAllToolButtonsEnabled(true);

                _selectedDatabase = loadSelectedDatabase();
                Cursor.Current = Cursors.Default;
                Cursor.Hide();

                Enabled = true;
                FormUtils.setDisplayStartTime();
            }

            saveButton.Enabled = (AppStatus.Current.SelectedDatabase != null) && (AppStatus.Current.SelectedDatabase.IsWritable);
            saveButton.Invalidate();
            saveAsButton.Enabled = !(AppStatus.Current.SelectedDatabase == null);
            saveAsButton.Invalidate();
        }

        /// <summary>
        /// Strips the storage part from the combo text with Database.GetDatabaseNameWithoutStorage
        /// and looks the database up by name. If the lookup returns null, a warning is shown and
        /// null is returned, and the buttons keep the state the caller set.
        /// </summary>
        private Database loadSelectedDatabase()
        {
            Int32 index = availableDatabasesComboBox.SelectedIndex;
            if (index == 0) return null;

            String selectedDatabaseName = (String)availableDatabasesComboBox.SelectedItem;
            String databaseName = Database.GetDatabaseNameWithoutStorage(selectedDatabaseName);
            Database databaseToLoad = Databases.Instance.Get(databaseName);
            
            String capMessage = Resources.CAP_BrandName;
            if (databaseToLoad == null)
            {
                String Message = String.Format(Resources.ERR1_FailedLoadingDatabase, databaseName);
                MessageBox.Show(Message, capMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            else
            {
                deleteButton.Enabled = databaseToLoad.IsDeletable;
                deleteButton.Invalidate();
                saveButton.Enabled = databaseToLoad.IsWritable;
                saveButton.Invalidate();
            }

            return databaseToLoad;
        }
        #endregion EventHandler

        /// <summary>
        /// The only action on close is FormUtils.setDisplayStartTime, the same call this form makes
        /// after its other long operations.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            FormUtils.setDisplayStartTime();
        }
    }
}
