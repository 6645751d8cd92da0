/*
 * Shows the global settings screen: the constructor copies values from the shared
 * `Settings.Instance.GlobalSettings` into the controls, then clears two dirty flags, because
 * filling the controls fires the change handlers wired in `InitializeComponent`. Every edit sets
 * `_hasInputChanges`, or `_hasLanguageInputChanges` for the language combo, and `exitButton_Click`
 * asks for confirmation while either flag is set. The generator ON/OFF text boxes, and the N95
 * pair shown only when `AF9Model.ModelSel` is true, share KeyPress and Validating handlers. Those
 * handlers reject empty input, check the 100–30000 range and revert ON or OFF to its stored value
 * when ON is not below OFF. `saveButton_Click` writes the controls back, persists them, runs
 * `Language.exe` with the chosen language id and may reboot the unit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Threading;
using MaskFit.Models;
using MaskFit.Common;
using MaskFit.Forms.Setup;
using MaskFit.Tasks;
using MaskFit.Models.Settings;
using MaskFit.Models.Configuration;
using MaskFit.CustomControls;
using MF = MaskFit.Properties.Resources;
using MaskFit.Properties;
using Microsoft.Win32;
using Microsoft.WindowsCE.Forms;

namespace MaskFit.Forms.Setup
{
	public partial class Global_Settings : System.Windows.Forms.Form
	{
		//Set AF9 model condition
		private ValidationCheckSettings AF9Model = Models.Settings.Settings.Instance.ValidationCheckSettings;
		#region Constructors
		public Global_Settings() {
			InitializeComponent();

			// A wait cursor is shown while the constructor fills the controls; it goes back to the
			// default and is hidden again at the end.
			Cursor.Show();
			Cursor.Current = Cursors.WaitCursor;

			this.titleBarLabel.Text = MF.Settings;
			this.highConcWarningLevelLabel.Text = MF.TEXT_HighConcWarningLevel;
			this.saveFitTestsToDatabaseLabel.Text = MF.saveFitTestsToDatabase;
			this.languageLabel.Text = MF.Language;
			this._saveButton.Text = MF.BTN_Save;
			// The wrappers take the designer buttons and get their own `Click` subscriptions to
			// the same handlers.
			this.saveButton = new MFRoundedButton(this._saveButton, true);
			this.saveButton.Click += new EventHandler(saveButton_Click);
			this._exitButton.Text = MF.BTN_Exit;
			this.exitButton = new MFRoundedButton(this._exitButton, true);
			this.exitButton.Click += new EventHandler(exitButton_Click);

			GlobalSettings g = Models.Settings.Settings.Instance.GlobalSettings;

			// The designer gives the underlying control a range of 8000 to 200000; here it shows
			// whole numbers, steps by 1000 and starts at the stored warning level.
			this.highConcWarningLevelUpDown = new MFDecimalUpDown(this.__highConcWarningLevelUpDown);
			this.highConcWarningLevelUpDown.DecimalPlaces = 0;	// show 0 decimal place
			highConcWarningLevelUpDown.Increment = 1000;
			highConcWarningLevelUpDown.Value = g.HighConcWarningLevel;
			highConcWarningLevelUpDown.ValueChanged += new ValueChangedEvent(this.upDown_ValueChanged);

			this.automaticallyPrintCheckBox.Text = MF.TEXT_AutomaticallyPrint;
			this.automaticallyPrintCheckBox.Checked = g.AutomaticallyPrintReportForSavedFitTests;

			this.terminateEarlyCheckBox = new MFMultilineCheckBox(this.__terminateEarlyCheckBox);
			this.terminateEarlyCheckBox.Text = MF.TEXT_TerminateEarly;
			this.terminateEarlyCheckBox.Checked = g.TerminateFitTestEarly;
			this.terminateEarlyCheckBox.CheckStateChanged += new EventHandler(this.checkBox_CheckStateChanged);

			this.soundONCheckBox.Text = MF.TEXT_BuzzerONOFF;
			this.soundONCheckBox.Checked = g.BuzzerSound;

			saveFitTestsToDatabaseComboBox.DataSource =
				new string[] { MF.ITEM_saveAllFitTests, 	// Save all fit tests / Tous les tests d'ajustement / Guardar todas las pruebas / Salvar todos os testes de ajustes(rev. A) 	
							   MF.ITEM_savePassedFitTestsOnly };	// Save only the passed fit tests / Sauvegarder uniquement les tests réussis / Guardar solamente el éxito de las pruebas de ajuste / Salvar apenas os testes passados de ajustes(rev. A)
			string try1 = "";
			// The stored value is the combo text of the language active when it was saved, so
			// after a language change it may match neither item. An unmatched text defaults to
			// item 1, the passed-only option, unless it equals one of the listed texts, which
			// select item 0. For example, a value saved under another language that matches one
			// listed text selects item 0 in the current language.
			if (g.SaveFitTestsToDatabase != saveFitTestsToDatabaseComboBox.Items[0].ToString() && g.SaveFitTestsToDatabase != saveFitTestsToDatabaseComboBox.Items[0].ToString()) {
				try1 = saveFitTestsToDatabaseComboBox.Items[1].ToString();
				if (g.SaveFitTestsToDatabase == "Save all fit tests") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				} else if (g.SaveFitTestsToDatabase == "Sauvegarder tous les tests d'ajustement") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				} else if (g.SaveFitTestsToDatabase == "Guardar todas las pruebas") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				} else if (g.SaveFitTestsToDatabase == "Salvar todos os testes de ajustes") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				} else if (g.SaveFitTestsToDatabase == "全フィットテスト結果を保存します。") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				} else if (g.SaveFitTestsToDatabase == "保存全部密合度试验结果") {
					try1 = saveFitTestsToDatabaseComboBox.Items[0].ToString();
				}
				saveFitTestsToDatabaseComboBox.SelectedItem = try1;
			} else {
				// The stored text matches an item in the current language, so it is selected
				// directly.
				saveFitTestsToDatabaseComboBox.SelectedItem = g.SaveFitTestsToDatabase;
			}

			// Each `LanguageList` entry supplies `Value` as the id compared with the registry and
			// `DisplayName` as the shown text; `GetLangListIndex` depends on this list having the
			// same order.
			languageComboBox.DataSource = Config.Instance.GetLanguages();
			languageComboBox.ValueMember = "Value";
			languageComboBox.DisplayMember = "DisplayName";

			// The designer creates these generator controls hidden; the constructor makes them
			// visible.
			GeneratorcheckBox.Visible = true;
            GeneratorONLabel.Visible = true;
 
			GeneratorOFFLabel.Visible = true;
           
 
			GeneratorONtextBox.Visible = true; ;
			GeneratorOFFtextBox.Visible = true;
  
          
            GeneratorcheckBox.Text = MF.USE_GENERATOR;
            GeneratorONLabel.Text = MF.GENERATOR_ON;
			GeneratorOFFLabel.Text = MF.GENERATOR_OFF;
			GeneratorONN95Label.Text = MF.GENERATOR_ON;//Add
			GeneratorOFFN95Label.Text = MF.GENERATOR_OFF;//Add
			N95label.Text = MF.N95;//Add

                GeneratorcheckBox.Checked = g.GeneratorON;
                GeneratorONtextBox.Text = g.GeneratorONValue.ToString();
				GeneratorOFFtextBox.Text = g.GeneratorOFFValue.ToString();
				// The N95 row appears, and gets its stored values, only for the model selected by
				// `AF9Model`; otherwise its boxes keep the designer text of 3000.
				if (AF9Model.ModelSel)
				{
					this.GeneratorONN95Label.Visible = true;//Add
					this.GeneratorOFFN95Label.Visible = true;//Add show N95 Generator value 
					this.GeneratorONN95textBox.Visible = true;//Add
					this.GeneratorOFFN95textBox.Visible = true;//Add
					this.N95label.Visible = true;//Add
					GeneratorONN95textBox.Text = g.GeneratorONValueN95.ToString();//Add
					GeneratorOFFN95textBox.Text = g.GeneratorOFFValueN95.ToString();//Add
				}
				else
				{
					this.GeneratorONN95Label.Visible = false;//Add hide N95 Generator value 
					this.GeneratorOFFN95Label.Visible = false;//Add
					this.GeneratorONN95textBox.Visible = false;//Add
					this.GeneratorOFFN95textBox.Visible = false;//Add
					this.N95label.Visible = false;//Add
				}

			// Read registry for the language id of the current language
			// and select this language in the language combo control.
			object oo = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\MUI", "CurLang", "");
			// `CurLang` under `HKCU\MUI` holds the current language id; an id not in the list
			// selects entry 0.
			languageComboBox.SelectedIndex = GetLangListIndex(oo.ToString());
			// Both flags are cleared only after every control has been filled, since those
			// assignments fire the change handlers and would otherwise make the untouched form
			// look edited.
			_hasInputChanges = false;
			_hasLanguageInputChanges = false;
			// The soft input panel starts disabled; pressing Enter in a generator box disables it
			// again.
			inputPanel1.Enabled = false;
			Models.InputPanel ip = new Models.InputPanel();
			ip.SetInputPanel(200, 80);
			// These handlers are added alongside the generator KeyPress handlers wired by the
			// designer; both run on each key.
			GeneratorONtextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
			GeneratorOFFtextBox.KeyPress += new KeyPressEventHandler(textbox_Keypress);
           
            // The task raises `DateTimeTick` repeatedly until `exitButton_Click` stops it.
            _datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();

			FormUtils.setDisplayStartTime();
			Cursor.Current = Cursors.Default;
			Cursor.Hide();
		}
		#endregion

		#region Instance Methods
		private void datetimetask_DateTimeTick(object sender, DateTimeTickEventArgs e)
		{
			Models.Settings.Settings Setting = Models.Settings.Settings.Instance;
			// Shows the formatted date/time string carried by the event in the title-bar clock
			// label.
			this.DateTimelabel.Text = e.DateTime;
        }

        // 選択言語のListBoxからのIndexを返す
        private int GetLangListIndex(string localId)
		{
			// Walks the list with a running index and returns the position of the first entry
			// whose `Value` equals `localId`. For example, a match on the third entry returns 2,
			// and no match returns 0.
			int pIx = 0;
			foreach (LanguageList p in (Config.Instance).GetLanguages()) {
				if (p.Value.Equals(localId.ToString()))
					return pIx;
				pIx = pIx + 1;
			}
			return 0;
			// default English
		}
		#endregion

		#region Instance Fields
		private MFRoundedButton saveButton;
		private MFRoundedButton exitButton;
		private MFDecimalUpDown highConcWarningLevelUpDown;
		private MFMultilineCheckBox terminateEarlyCheckBox;
		private DateTimeTask _datetimetask;
		private bool _hasInputChanges;
		private bool _hasLanguageInputChanges;
		#endregion

		#region Event Handlers
		private void saveButton_Click(object sender, System.EventArgs e)
		{
            // Returns without doing anything while `FormUtils` reports clicks as disabled.
            if (FormUtils.IsDisableClick())
			{
				return;
			}
			if(AF9Model.ModelSel)
			{
				// With the N95 row shown all four generator boxes must be filled; otherwise only
				// the ON and OFF pair is checked, and a blank box stops the save before anything
				// is written.
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == "") || (GeneratorOFFN95textBox.Text == "") || (GeneratorONN95textBox.Text == ""))//Add
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;
				}
			}
			else
			{
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == ""))
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;
				}	
			}
			Models.Settings.Settings st = Models.Settings.Settings.Instance;
			GlobalSettings g = st.GlobalSettings;
			// The up-down value is a decimal, and the cast keeps only the whole part.
			g.HighConcWarningLevel = (int)highConcWarningLevelUpDown.Value;
			g.TerminateFitTestEarly = terminateEarlyCheckBox.Checked;
			g.AutomaticallyPrintReportForSavedFitTests = automaticallyPrintCheckBox.Checked;
			// The item text itself is stored, which is why the constructor has to map texts saved
			// under other languages.
			g.SaveFitTestsToDatabase = (string)saveFitTestsToDatabaseComboBox.SelectedItem;
			g.BuzzerSound = soundONCheckBox.Checked;
			g.GeneratorON = GeneratorcheckBox.Checked;
			g.GeneratorONValue = int.Parse(GeneratorONtextBox.Text);
			g.GeneratorOFFValue = int.Parse(GeneratorOFFtextBox.Text);
			// Without the N95 row, the stored N95 values are left as they were.
			if (AF9Model.ModelSel)
			{
				g.GeneratorONValueN95 = int.Parse(GeneratorONN95textBox.Text);//Add
				g.GeneratorOFFValueN95 = int.Parse(GeneratorOFFN95textBox.Text);//Add
			}

			FormUtils.Save(st, true);
			// Only `_hasInputChanges` is cleared here; the language flag is cleared after the
			// registry step below.
			_hasInputChanges = false;

			string oldLangID = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\MUI", "CurLang", "").ToString();
			string newLangID = languageComboBox.SelectedValue.ToString();
			List<LanguageList> scalLanguages = Config.Instance.GetCalLanguages();

			// The list, thousands and decimal separators are set to comma, comma and dot whenever
			// the language changes, whatever that language is.
			if (!(newLangID.Equals(oldLangID)))
			{
				lock (PowerTask.Instance.ShutdownLock)  // hold off shutdown
				{
					Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sList", ",", Microsoft.Win32.RegistryValueKind.String);
					Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sThousand", ",", Microsoft.Win32.RegistryValueKind.String);
					Microsoft.Win32.Registry.SetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sDecimal", ".", Microsoft.Win32.RegistryValueKind.String);
				}
			}
			_hasLanguageInputChanges = false;

			Cursor.Current = Cursors.WaitCursor;
			Cursor.Show();
			// `Language.exe` runs even when the language is unchanged. Parsing the id as `UInt64`
			// and formatting it again gives a plain decimal argument. The form waits up to 3000 ms
			// for the process to exit and then sleeps 3000 ms more in any case.
			Process procLang = Process.Start("Language.exe", UInt64.Parse(newLangID).ToString());
			procLang.WaitForExit(3000);
			Thread.Sleep(3000);
			Cursor.Current = Cursors.Default;

			// A reboot is offered only when the chosen id differs from the language the app is
			// currently running in, and it happens only if the user accepts.
			if (!newLangID.Equals(AppStatus.Current.LocalId))
			{
				if (FormUtils.ShowRebootMessage())
				{
					SerialCommand sc = SerialCommand.Instance;
					sc.Reboot();
				}
			}
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			if (FormUtils.IsDisableClick()) {
				return;
			}
			// Unsaved edits in either group need the user's confirmation before the form closes.
			if (_hasInputChanges || _hasLanguageInputChanges) {
				if (!FormUtils.ConfirmDisposeChanges()) {
					return;
				}
			}
			// The clock task is stopped before closing so its ticks stop updating this form's
			// label.
			_datetimetask.Stop();
			_datetimetask = null;
			Close();
		}

		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			// Shared by all four generator boxes; marks the form dirty on any text change.
			_hasInputChanges = true;
		}

		void textbox_Keypress(object sender, KeyPressEventArgs e) {
			// Character 13 is Enter; it only disables the input panel here.
			if (e.KeyChar == (char)13) {
				inputPanel1.Enabled = false;
			}
		}

//2012/02/12 BEG

		private void GeneratorONtextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Also wired to the N95 ON box, so pressing Enter in either ON box checks both pairs.
			if (e.KeyChar == (char)13)
			{
				inputPanel1.Enabled = false;

				Models.Settings.Settings st = Models.Settings.Settings.Instance;
				GlobalSettings g = st.GlobalSettings;
				// An ON value equal to or above OFF reverts to the saved ON value. For example, ON
				// 5000 with OFF 3000 puts back the stored ON value. The emptiness tests keep
				// `Int32.Parse` from seeing a blank box.
				if ((GeneratorONtextBox.Text != "") && (GeneratorOFFtextBox.Text != "") && (Int32.Parse(GeneratorONtextBox.Text) >= Int32.Parse(GeneratorOFFtextBox.Text)))
				{
					GeneratorONtextBox.Text = g.GeneratorONValue.ToString();
				}
//Add BEG
				if ((GeneratorONN95textBox.Text != "") && (GeneratorOFFN95textBox.Text != "") && (Int32.Parse(GeneratorONN95textBox.Text) >= Int32.Parse(GeneratorOFFN95textBox.Text)))
				{
					GeneratorONN95textBox.Text = g.GeneratorONValueN95.ToString();
				}
//Add END
			}
		}

		/// <summary>
		/// Shared by the main and N95 ON boxes, so leaving either box checks both pairs.
		/// </summary>
		private void GeneratorONtextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (AF9Model.ModelSel)
			{
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == "") || (GeneratorOFFN95textBox.Text == "") || (GeneratorONN95textBox.Text == ""))//Add
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;

				}
			}
			else
			{
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == ""))
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;

				}
			}
			// Accepted range is 100 to 30000, although the boxes allow up to five digits. After
			// this message the checks below still run.
			if ((Int32.Parse(GeneratorONtextBox.Text) < 100) || (Int32.Parse(GeneratorONtextBox.Text) > 30000))
			{
				string s1 = MF.CAP_BrandName;
				string st1 = string.Format(MF.ERR1_PleaseInputValidData, MF.USE_GENERATOR + " " + MF.GENERATOR_ON);
				MessageBox.Show(st1, s1);

			}
			if (AF9Model.ModelSel)
			{
				if ((Int32.Parse(GeneratorONN95textBox.Text) < 100) || (Int32.Parse(GeneratorONN95textBox.Text) > 30000))
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInputValidData, MF.USE_GENERATOR + " " + MF.GENERATOR_ON);
					MessageBox.Show(st1, s1);
				}
			}
			Models.Settings.Settings st = Models.Settings.Settings.Instance;
			GlobalSettings g = st.GlobalSettings;
			// The ON-below-OFF rule is the same as on Enter, except that no emptiness test is made
			// here, because the blank case returned above.
			if (Int32.Parse(GeneratorONtextBox.Text) >= Int32.Parse(GeneratorOFFtextBox.Text))
			{
				GeneratorONtextBox.Text = g.GeneratorONValue.ToString();
			}
			// This runs for the N95 pair even when that row is hidden, reading the designer text
			// of 3000 in each box.
			if (Int32.Parse(GeneratorONN95textBox.Text) >= Int32.Parse(GeneratorOFFN95textBox.Text))
			{
				GeneratorONN95textBox.Text = g.GeneratorONValueN95.ToString();
			}
		}

		/// <summary>
		/// Also wired to the N95 OFF box, so pressing Enter in either OFF box checks both pairs.
		/// </summary>
		private void GeneratorOFFtextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)13)
			{
				inputPanel1.Enabled = false;
				Models.Settings.Settings st = Models.Settings.Settings.Instance;
				GlobalSettings g = st.GlobalSettings;
				// An OFF value equal to or below ON reverts to the saved OFF value. For example,
				// OFF 2000 with ON 3000 puts back the stored OFF value.
				if ((GeneratorOFFtextBox.Text != "") && (GeneratorONtextBox.Text != "") && (Int32.Parse(GeneratorOFFtextBox.Text) <= Int32.Parse(GeneratorONtextBox.Text)))
				{
					GeneratorOFFtextBox.Text = g.GeneratorOFFValue.ToString();
				}
//Add BEG
				if ((GeneratorOFFN95textBox.Text != "") && (GeneratorONN95textBox.Text != "") && (Int32.Parse(GeneratorOFFN95textBox.Text) <= Int32.Parse(GeneratorONN95textBox.Text)))
				{
					GeneratorOFFN95textBox.Text = g.GeneratorOFFValueN95.ToString();
				}
//Add END
			}
		}

		private void GeneratorOFFtextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (AF9Model.ModelSel)
			{
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == "") || (GeneratorOFFN95textBox.Text == "") || (GeneratorONN95textBox.Text == ""))//Add
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;

				}
			}
			else
			{
				if ((GeneratorOFFtextBox.Text == "") || (GeneratorONtextBox.Text == ""))
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInput, "");
					MessageBox.Show(st1, s1);
					return;

				}
			}
			// Unlike the ON handler, an out-of-range OFF value returns here, so the ordering check
			// below is skipped for that event.
			if ((Int32.Parse(GeneratorOFFtextBox.Text) < 100) || (Int32.Parse(GeneratorOFFtextBox.Text) > 30000))
			{
				string s1 = MF.CAP_BrandName;
				string st1 = string.Format(MF.ERR1_PleaseInputValidData, MF.USE_GENERATOR + " " + MF.GENERATOR_OFF);
				MessageBox.Show(st1, s1);
				return;
			}
			if (AF9Model.ModelSel)
			{
				if ((Int32.Parse(GeneratorOFFN95textBox.Text) < 100) || (Int32.Parse(GeneratorOFFN95textBox.Text) > 30000))
				{
					string s1 = MF.CAP_BrandName;
					string st1 = string.Format(MF.ERR1_PleaseInputValidData, MF.USE_GENERATOR + " " + MF.GENERATOR_OFF);
					MessageBox.Show(st1, s1);
					return;
				}
			}
			Models.Settings.Settings st = Models.Settings.Settings.Instance;
			GlobalSettings g = st.GlobalSettings;
			// Equal ON and OFF values count as invalid too, so OFF must be strictly greater than
			// ON.
			if (Int32.Parse(GeneratorOFFtextBox.Text) <= Int32.Parse(GeneratorONtextBox.Text))
			{
				GeneratorOFFtextBox.Text = g.GeneratorOFFValue.ToString();
			}
			if (Int32.Parse(GeneratorOFFN95textBox.Text) <= Int32.Parse(GeneratorONN95textBox.Text))
			{
				GeneratorOFFN95textBox.Text = g.GeneratorOFFValueN95.ToString();
			}
		}

//2012/02/12 END

		private void saveFitTestsToDatabaseComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Handlers in this region only set dirty flags; language edits use a separate flag
			// from all other inputs.
			_hasInputChanges = true;
		}

		private void languageComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			_hasLanguageInputChanges = true;
		}
		
		private void checkBox_CheckStateChanged(object sender, System.EventArgs e)
		{
			_hasInputChanges = true;
		}

		private void soundONCheckBox_CheckStateChanged(object sender, System.EventArgs e)
		{
			_hasInputChanges = true;
		}

		private void upDown_ValueChanged(object sender, System.EventArgs e)
		{
			_hasInputChanges = true;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			// `setDisplayStartTime` is called here and also at the end of construction.
			FormUtils.setDisplayStartTime();
		}

		#endregion
	}

}
