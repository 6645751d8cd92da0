/*
 * Edits the three daily-check thresholds held in Settings.Instance.DailyCheckSettings. The
 * constructor wraps the designer's buttons and up-downs in custom controls, narrows their ranges,
 * and loads stored values. When the validation model flag is set, an N95 check box switches the
 * ranges, the loaded values and the fields saved to a second set. Any edit marks the form dirty;
 * Save clears the flag, and Exit asks before discarding changes. A DateTimeTask keeps the clock
 * label current until Exit stops it.
 */
using System;
using System.Windows.Forms;
using MaskFit.Models.Settings;
using MaskFit.CustomControls;
using MaskFit.Tasks;
using MaskFit.Properties;

namespace MaskFit.Forms.Activities
{
	public partial class DailyCheckSettings : MaskFitForm
	{


		/// <summary>
		/// Wrappers built around the designer controls in the constructor; values are read and
		/// written through these rather than the designer fields.
		/// </summary>
		private MFRoundedButton saveButton;
		private MFRoundedButton exitButton;
		private MFDecimalUpDown minimumAmbientParticleUpDown;
		private MFDecimalUpDown zeroCheckUpDown;
		private MFDecimalUpDown maximumFitFactorUpDown;
		private Tasks.DateTimeTask _datetimetask;

		/// <summary>
		/// Set by any up-down change and cleared by a successful save; Exit checks it before
		/// closing.
		/// </summary>
		private bool _hasInputChanges;

    public DailyCheckSettings()
		{
			InitializeComponent();

      // Shows a wait cursor while the form is built; the cursor is reset and hidden again at the
      // end of the constructor.
      System.Windows.Forms.Cursor.Show();
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			//localize non control texts
			titleBarLabel.Text = Properties.Resources.ValidationCheckSettings;
			minimumAmbientLabel.Text = Properties.Resources.TEXT_ValidationSettingMinimumAmbient;
			zeroCheckLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingZeroCheck, 30);
			maximumFitFactorLabel.Text = Properties.Resources.TEXT_ValidationSettingFitFactor;

			// Overrides the designer's ">= 1000" hint to match the minimum of 350 set below.
			minimumAmbientCommentLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingComment, 350);
      zeroCheckCommentLabel.Text = String.Format("{0} - {1}", 1, 30);
			maximumFitFactorCommentLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingComment, 10000);

			_saveButton.Text = Properties.Resources.BTN_Save;
			saveButton = new MFRoundedButton(_saveButton, true);
			saveButton.Click += new System.EventHandler(this.saveButton_Click);

			_exitButton.Text = Properties.Resources.BTN_Exit;
			exitButton = new MFRoundedButton(_exitButton, true);
			exitButton.Click += new System.EventHandler(this.exitButton_Click);

			var settings = MaskFit.Models.Settings.Settings.Instance;

			minimumAmbientParticleUpDown = new MFDecimalUpDown(__minimumAmbientParticleUpDown);
			minimumAmbientParticleUpDown.DecimalPlaces = 0;
      // Replaces the designer range (minimum 1000, step 100) with 350 and step 50.
      minimumAmbientParticleUpDown.Minimum = 350;
      minimumAmbientParticleUpDown.Maximum = 999999000;
      minimumAmbientParticleUpDown.Increment = 50;
      minimumAmbientParticleUpDown.Value = settings.DailyCheckSettings.MinimumAmbientParticle;
			// The handler is attached only after the stored Value is assigned, so loading cannot
			// reach upDown_ValueChanged and mark the form dirty.
			minimumAmbientParticleUpDown.ValueChanged += new CustomControls.ValueChangedEvent(upDown_ValueChanged);

			zeroCheckUpDown = new MFDecimalUpDown(__zeroCheckUpDown);
			zeroCheckUpDown.DecimalPlaces = 0;
			zeroCheckUpDown.Minimum = 1;
			zeroCheckUpDown.Maximum = 30;
			zeroCheckUpDown.Increment = 1;
			zeroCheckUpDown.Value = settings.DailyCheckSettings.ZeroCheckThreshold;
			zeroCheckUpDown.ValueChanged += new CustomControls.ValueChangedEvent(upDown_ValueChanged);

			maximumFitFactorUpDown = new MFDecimalUpDown(__maximumFitFactorUpDown);
			maximumFitFactorUpDown.DecimalPlaces = 0;
      maximumFitFactorUpDown.Minimum = 10000;
      maximumFitFactorUpDown.Maximum = 100000;
			maximumFitFactorUpDown.Increment = 1000;
			maximumFitFactorUpDown.Value = settings.DailyCheckSettings.MaximumFitFactor;
			maximumFitFactorUpDown.ValueChanged += new CustomControls.ValueChangedEvent(upDown_ValueChanged);

			// AF9Model is a field initializer, so it is already set when the constructor body
			// runs.
			if (AF9Model.ModelSel)
			{
				N95checkBox.Visible = true;
				N95checkBox.Text = Properties.Resources.TEXT_ValidationSettingN95;
			}

			FormUtils.setDisplayStartTime();
			_datetimetask = new DateTimeTask();
			_datetimetask.DateTimeTick += new DateTimeTickEventHandler(datetimetask_DateTimeTick);
			_datetimetask.Start();

      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      System.Windows.Forms.Cursor.Hide();
		}

		private void datetimetask_DateTimeTick(object sender, MaskFit.Tasks.DateTimeTickEventArgs e)
		{
			var settings = MaskFit.Models.Settings.Settings.Instance;
			//Date-Time Label
			DateTimelabel.Text = e.DateTime;
		}

	    private Models.Settings.ValidationCheckSettings AF9Model = MaskFit.Models.Settings.Settings.Instance.ValidationCheckSettings;
		/// <summary>
		/// Saves settings to disk.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void saveButton_Click(object sender, System.EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			var settings = MaskFit.Models.Settings.Settings.Instance;

			// N95 fields are written only when the model flag is set and the box is checked;
			// otherwise the standard fields are written. The casts drop no digits because
			// DecimalPlaces is 0.
			if ((AF9Model.ModelSel) && (N95checkBox.Checked))
			{
				settings.DailyCheckSettings.MinimumAmbientParticleN95 = (int)minimumAmbientParticleUpDown.Value;
				settings.DailyCheckSettings.ZeroCheckThresholdN95 = (int)zeroCheckUpDown.Value;
        		settings.DailyCheckSettings.MaximumFitFactorN95 = (int)maximumFitFactorUpDown.Value;
			}
			else
			{
				settings.DailyCheckSettings.MinimumAmbientParticle = (int)minimumAmbientParticleUpDown.Value;
				settings.DailyCheckSettings.ZeroCheckThreshold = (int)zeroCheckUpDown.Value;
				settings.DailyCheckSettings.MaximumFitFactor = (int)maximumFitFactorUpDown.Value;
			}

			// The dirty flag is cleared only after FormUtils.Save returns.
			FormUtils.Save(settings, true);
			_hasInputChanges = false;
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
			if (FormUtils.IsDisableClick()) return;
			//stop all ui activities
			if (_hasInputChanges && !FormUtils.ConfirmDisposeChanges())
				return; //user does not want to close

			// Stops the clock task before closing so no further ticks update the label.
			_datetimetask.Stop();
			_datetimetask = null;
			this.Close();
		}

		private void upDown_ValueChanged(object sender, System.EventArgs e)
		{
			_hasInputChanges = true;
		}

		protected override void OnClosed(System.EventArgs e)
		{
			// Resets the display start time on close, as was done when the form opened.
			FormUtils.setDisplayStartTime();
		}

		/// <summary>
		/// Swaps between the standard and N95 value sets. Each Minimum is lowered before the N95
		/// Value is loaded, so that a stored N95 ambient level of 100 is not below the standard
		/// minimum of 350. The zero-check range stays 1 to 30 in both modes.
		/// </summary>
		private void N95checkBox_CheckStateChanged(object sender, EventArgs e)
		{
			var settings = MaskFit.Models.Settings.Settings.Instance;
			
			if (N95checkBox.Checked == false)
			{
				minimumAmbientParticleUpDown.Minimum = 350;
				minimumAmbientParticleUpDown.Increment = 50;
				minimumAmbientParticleUpDown.Value = settings.DailyCheckSettings.MinimumAmbientParticle;

				zeroCheckUpDown.Value = settings.DailyCheckSettings.ZeroCheckThreshold;

				maximumFitFactorUpDown.Minimum = 10000;
				maximumFitFactorUpDown.Maximum = 100000;
				maximumFitFactorUpDown.Increment = 1000;
				maximumFitFactorUpDown.Value = settings.DailyCheckSettings.MaximumFitFactor;
				maximumFitFactorUpDown.Enabled = true;

				minimumAmbientCommentLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingComment, 350);
				maximumFitFactorCommentLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingComment, 10000);
			}
			else
			{
				minimumAmbientParticleUpDown.Minimum = 10;
				minimumAmbientParticleUpDown.Increment = 10;
				minimumAmbientParticleUpDown.Value = settings.DailyCheckSettings.MinimumAmbientParticleN95;

				zeroCheckUpDown.Value = settings.DailyCheckSettings.ZeroCheckThresholdN95;

				maximumFitFactorUpDown.Minimum = 10;
				maximumFitFactorUpDown.Maximum = 100000;
				maximumFitFactorUpDown.Increment = 10;
				maximumFitFactorUpDown.Value = settings.DailyCheckSettings.MaximumFitFactorN95;
				// In N95 mode the fit factor is shown but cannot be edited, and its hint is
				// cleared.
				maximumFitFactorUpDown.Enabled = false;

				minimumAmbientCommentLabel.Text = String.Format(Properties.Resources.TEXT_ValidationSettingComment, 10);
				maximumFitFactorCommentLabel.Text = "";
			}
		}
	}
}
