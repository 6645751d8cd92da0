/*
 * Shows a borderless confirmation screen with localized brand, message and yes/no text, plus a
 * date-time label in the title bar kept current by a DateTimeTask. The buttons carry DialogResult
 * Yes and No, so closing through ShowDialog returns the choice. The constructor starts the task
 * and OnClosed stops it; both record the display time through FormUtils.
 */
using System;
using System.Windows.Forms;

namespace MaskFit.Forms.Activities
{
	public partial class ValidationCheckConfirm : Form
	{
		public ValidationCheckConfirm()
		{
			InitializeComponent();
			
			// タイトル等を動的に設定する
			this.titleBarLabel.Text = Properties.Resources.CAP_BrandName;
	        this.messageLabel.Text = Properties.Resources.MSG_WantToValidate;
	        this.yesButton.Text = Properties.Resources.BTN_Yes;
	        this.yesButton.BackColor = Globals.ButtonDefaultBackColor;
			this.yesButton.ForeColor = Globals.ButtonDefaultForeColor;
		
	        this.noButton.Text = Properties.Resources.BTN_No;
	        this.noButton.BackColor = Globals.ButtonDefaultBackColor;
			this.noButton.ForeColor = Globals.ButtonDefaultForeColor;

			/// 日付・時刻のタイマーを起動
			_datetimetask = new Tasks.DateTimeTask();
			// The handler is attached before Start, so ticks raised once the task runs reach the
			// label.
			_datetimetask.DateTimeTick += new Tasks.DateTimeTickEventHandler(this.datetimetask_DateTimeTick);
			_datetimetask.Start();

			/// 表示移行の時刻を記憶
			FormUtils.setDisplayStartTime();
		}
		
		/// <summary>日付・時刻の更新
		/// </summary>
		void datetimetask_DateTimeTick(object sender, Tasks.DateTimeTickEventArgs e) {
			this.DateTimelabel.Text = e.DateTime;
		}
		
		protected override void OnClosed(EventArgs e)
		{
			// Stops the task the constructor started before dropping the reference.
			_datetimetask.Stop();
			_datetimetask = null;

			// 終了時刻を記憶
			FormUtils.setDisplayStartTime();
		}
	}
}
