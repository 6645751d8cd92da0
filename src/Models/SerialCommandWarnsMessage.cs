/*
 * Localized warning texts kept in a fixed order, so a warning's index picks its message.
 */
namespace MaskFit.Models
{
	/// <summary>
	/// シリアル通信コマンド（test＠ドライブ）該当エリアができて、LCDウインドウを追加開発したので、
	///  【警告のコメント】が、ハードコーディングになった
	/// </summary>
	public static class SerialCommandWarnsMessage
	{
		/// <summary>
		/// Indexes 2 and the last entry hold empty strings.
		/// </summary>
		public static string[] FCommandWarnsMessage = new string[] {  
			Properties.Resources.WARN_PowerSupplyVoltage,	// 0
			Properties.Resources.WARN_CountOver,    		// 1
			"",           // 2
			Properties.Resources.WARN_Alcohol,      		// 3
			Properties.Resources.WARN_Peltier,     			// 4
			Properties.Resources.WARN_Pump,         		// 5
			Properties.Resources.WARN_PdLd,         		// 6
			"",            // last
		};
	}
}
