using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using MaskFit.Models;
using MaskFit.Models.Database;
using MaskFit.Properties;
using MaskFit.Forms.Setup;
using MaskFit.Forms.Database;
using MaskFit.Tasks;


namespace MaskFit.Forms
{
	public partial class AdministrationWindow : Form
	{
		
		public AdministrationWindow()
		{
			InitializeComponent();
			
			// Show the cursor as a wait cursor only while the menu is built; the end of the
			// constructor resets it and hides it again.
			System.Windows.Forms.Cursor.Show();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// adjust button-labels dynamically to selected language
			peopleButton = new CustomControls.MFButton(__peopleButton);
			// Image and text come from Resources at runtime, so the localized label replaces the
			// designer text of each wrapped button.
			peopleButton.Image = Resources.MENU_PEOPLE;
			peopleButton.Text = Resources.People;
			//sets colors to be used for transparent images	
			peopleButton.KeyColor = Globals.IconKeyColor;
			peopleButton.HighlightColor = Globals.MenuHighlightColor;
			peopleButton.Click += new EventHandler(this.peopleButton_Click);
			
			respiratorsButton = new CustomControls.MFButton(__respiratorsButton);
			respiratorsButton.Image = Resources.MENU_RESPI;
			respiratorsButton.Text = Resources.Respirators;
			//sets colors to be used for transparent images	
			respiratorsButton.KeyColor = Globals.IconKeyColor;
			respiratorsButton.HighlightColor = Globals.MenuHighlightColor;
			respiratorsButton.Click += new EventHandler(this.respiratorsButton_Click);
			
			protocolButton = new CustomControls.MFButton(__protocolButton);
			protocolButton.Image = Resources.MENU_PRTCL;
			protocolButton.Text = Resources.Protocols;
			//sets colors to be used for transparent images	
			protocolButton.KeyColor = Globals.IconKeyColor;
			protocolButton.HighlightColor = Globals.MenuHighlightColor;
			protocolButton.Click += new EventHandler(this.protocolsButton_Click);
			
			fitTestReportsButton = new CustomControls.MFButton(__fitTestReportsButton);
			fitTestReportsButton.Image = Resources.MENU_RPRT;
			fitTestReportsButton.Text = Resources.FitTestReports;
			//sets colors to be used for transparent images	
			fitTestReportsButton.KeyColor = Globals.IconKeyColor;
			fitTestReportsButton.HighlightColor = Globals.MenuHighlightColor;
			fitTestReportsButton.Click +=new EventHandler(this.fitTestReportsButton_Click);
			
			selectDatabaseButton = new CustomControls.MFButton(__selectDatabaseButton);
			selectDatabaseButton.Image = Resources.MENU_DB;
			selectDatabaseButton.Text = Resources.SelectDatabase;
			//sets colors to be used for transparent images	
			selectDatabaseButton.KeyColor = Globals.IconKeyColor;
			selectDatabaseButton.HighlightColor = Globals.MenuHighlightColor;
			selectDatabaseButton.Click +=new EventHandler(this.selectDatabaseButton_Click);
			
			toolboxButton = new CustomControls.MFButton(__toolboxButton);
			toolboxButton.Image = Resources.MENU_ADV_DB;
			// フランス語・スペイン語・ポルトガル語はフォントサイズを変更する
			if (Models.AppStatus.Current.LocalId == "1036") {
				toolboxButton.Font = new Font(toolboxButton.Font.Name, 14, FontStyle.Regular);
			}else if (Models.AppStatus.Current.LocalId == "3082") {
				toolboxButton.Font = new Font(toolboxButton.Font.Name, 11, FontStyle.Regular);
			}else if (Models.AppStatus.Current.LocalId == "1046") {
				toolboxButton.Font = new Font(toolboxButton.Font.Name, 11, FontStyle.Regular);
			}
			toolboxButton.Text = Resources.Toolbox;
			//sets colors to be used for transparent images	
			toolboxButton.KeyColor = Globals.IconKeyColor;
			toolboxButton.HighlightColor = Globals.MenuHighlightColor;
			toolboxButton.Click += new EventHandler(this.toolboxButton_Click);
			
			backButton = new CustomControls.MFButton(__backButton);
			backButton.Image = Resources.MENU_Return;
			//sets colors to be used for transparent images	
			backButton.KeyColor = Globals.IconKeyColor;
			backButton.HighlightColor = Globals.MenuHighlightColor;
			backButton.Click += new EventHandler(this.backButton_Click);

			// A null selection is allowed here; updateDatabaseName then shows the no-database
			// text.
			Models.Database.Database db = AppStatus.Current.SelectedDatabase;
			this.updateDatabaseName(db);
			// 入力パネルが表示領域を覆ってしまう不具合の対処
			this.inputPanel1.Enabled = false;

			/// 日付・時刻のタイマーを起動
			this._datetimetask = new DateTimeTask();
			// Subscribe before Start so that every tick has a handler.
			this._datetimetask.DateTimeTick += new DateTimeTickEventHandler(this.datetimetask_DateTimeTick);
			this._datetimetask.Start();

			/// 表示移行の時刻を記憶
			FormUtils.setDisplayStartTime();
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			System.Windows.Forms.Cursor.Hide();
		}

		/// <summary>日付・時刻の更新
		/// </summary>
		void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e) {
			this.DateTimelabel.Text = e.DateTime;
		}
	
		/// <summary>
		/// go to people database
		/// </summary>
		private void peopleButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			// Records open only once a database is chosen. The select dialog shows the target's
			// name on its exit button, and any result but OK cancels opening the form.
			if (AppStatus.Current.SelectedDatabase == null) {
				// show dialog box asking user to select a database
				if (this.showSelectDatabase(Resources.People) != DialogResult.OK) {
					return;
				}
			}

			PeopleSelect frmPeopleSelect = new PeopleSelect(false);
			// The title is read after the select dialog, so it carries a database just chosen
			// there.
			frmPeopleSelect.Text = Resources.PeopleData + " | " + AppStatus.Current.SelectedDatabaseName;
			frmPeopleSelect.Owner = this;
			frmPeopleSelect.ShowDialog();
		}

		/// <summary>
		/// go to respirators database
		/// </summary>
		private void respiratorsButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			if (AppStatus.Current.SelectedDatabase == null) {
				// show dialog box asking user to select a database
				if (this.showSelectDatabase(Resources.Respirators) != DialogResult.OK) {
					return;
				}
			}
			
			RespiratorsSelect frmRespiratorsSelect = new RespiratorsSelect(false);
			frmRespiratorsSelect.Text = Resources.Respirators + " | " + AppStatus.Current.SelectedDatabaseName;
			frmRespiratorsSelect.Owner = this;
			frmRespiratorsSelect.ShowDialog();
		}

		/// <summary>
		/// go to protocol database
		/// </summary>
		private void protocolsButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			if (AppStatus.Current.SelectedDatabase == null) {
				// show dialog box asking user to select a database
				if (this.showSelectDatabase(Resources.Protocols) != DialogResult.OK) {
					return;
				}
			}

			ProtocolsSelect frmProtocolsSelect = new ProtocolsSelect(false);
			frmProtocolsSelect.Text = Resources.Protocols + " | " + AppStatus.Current.SelectedDatabaseName;
			frmProtocolsSelect.Owner = this;
			frmProtocolsSelect.ShowDialog();
		}

		/// <summary>
		/// go to fit test reports database
		/// </summary>
		private void fitTestReportsButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			if (AppStatus.Current.SelectedDatabase == null) {
				// show dialog box asking user to select a database
				if (this.showSelectDatabase(Resources.FitTestReports) != DialogResult.OK) {
					return;
				}
			}

			// Unlike the other record forms, the reports form gets no title with the database
			// name.
			Fit_Test_ReportsSelect frmFitTestReports = new Fit_Test_ReportsSelect();
			frmFitTestReports.Owner = this;
			frmFitTestReports.ShowDialog();
		}

		/// <summary>
		/// go to select database form
		/// </summary>
		private void selectDatabaseButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			// Here the dialog is only for choosing, so its exit button reads Exit and its result
			// is ignored; DatabaseChanged already updates the top bar.
			this.showSelectDatabase(Resources.BTN_Exit);
		}
		
		/// <summary>
		/// ButtonName labels the dialog's exit button. Each call makes a new dialog and subscribes
		/// to its DatabaseChanged, so the top bar follows changes made while it is open. The caller
		/// goes on only when this returns OK.
		/// </summary>
		private DialogResult showSelectDatabase(String ButtonName)
		{
			Select_database frmSelectDatabase = new Select_database();
			frmSelectDatabase.Owner = this;
			// listen the database changed
			frmSelectDatabase.DatabaseChanged += new DatabaseChangedEventHandler(this.selectDatabase_Changed);
			// 終了ボタンのテキストを選択
            frmSelectDatabase.ExitButtonName = ButtonName;
			
			return frmSelectDatabase.ShowDialog();
		}

		void selectDatabase_Changed(object sender, DatabaseChangedEventArgs e)
		{
			// A null Database is handled by updateDatabaseName, which falls back to the
			// no-database text.
			this.updateDatabaseName(e.Database);
		}
		
		/// <summary>
		/// update the database name on the top bar of form
		/// </summary>
		void updateDatabaseName(Models.Database.Database newDatabase) {
			string texttoshow;
			if (newDatabase != null) {
				// show database name on the form
				texttoshow = newDatabase.DatabaseName;
			}else{
				texttoshow = Resources.NoDatabaseSelected;
			}
			activitiesTabLabel.Text = texttoshow;
		}

		private void toolboxButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
			// The toolbox opens even with no database selected, unlike the record forms.
			Advanced_Database_Tools frmAdvDBTools = new Advanced_Database_Tools();
			frmAdvDBTools.Owner = this;
			frmAdvDBTools.ShowDialog();
		}

		/// <summary>
		/// go back to Main form
		/// </summary>
		private void backButton_Click(object sender, EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			
            // The clock is stopped on this path, before Close; OnClosed only records the display
            // time.
            this._datetimetask.Stop();
            this._datetimetask = null;
            
			this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			// 終了時刻を記録
			FormUtils.setDisplayStartTime();
		}
	}
}
