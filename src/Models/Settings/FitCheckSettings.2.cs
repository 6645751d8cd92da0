/*
 * Carries the fit-check timing and pass-level settings as five strings and converts them to and
 * from a Json.Object. The getter writes a #Type entry holding the class's full name, plus one
 * entry per setting under the key fields. The constructor checks that #Type before it reads the
 * same keys back, so both sides must keep the key strings in step.
 */
using System;
using System.Windows.Forms;

namespace MaskFit.Models.Settings
{
	/// <summary>
	/// フィットチェック設定情報のデータオブジェクト
	/// </summary>
	public class FitCheckSettings : Json.ObjectConvertible
	{
		#region 定数
		/// <summary>
		/// 設定の保存先のキー
		/// </summary>
		public const string Key = "FitCheckSettings";
		#endregion

		#region メンバ変数
		/// <summary>陰圧チェックかかる時間・格納用キー</summary>
		public string APTimeKey = "APTime";
		/// <summary>陰圧チェック制御レベル・格納用キー</summary>
		public string ASTimeKey = "ASTime";
		/// <summary>陽圧チェック・格納用キー</summary>
		public string MPTimeKey = "MPTime";
		/// <summary>陽圧チェック制御レベル・格納用キー</summary>
		public string MSTimeKey = "MSTime";
		/// <summary>合格レベル・格納用キー</summary>
		public string PassLevelKey = "PassLevel";
		#endregion

		#region プロパティ
		/// <summary>陰圧チェックかかる時間・プロパティ</summary>
		public string APTime { get; set; }
		/// <summary>陰圧チェック制御レベル・プロパティ</summary>
		public string ASTime { get; set; }
		/// <summary>陽圧チェック・プロパティ</summary>
		public string MPTime { get; set; }
		/// <summary>陽圧チェック制御レベル・プロパティ</summary>
		public string MSTime { get; set; }
		/// <summary>合格レベル・プロパティ</summary>
		public string PassLevel { get; set; }
		#endregion


		#region Jsonシリアライズ対応
		/// <summary>
		/// 設定情報列を直列化した文字列に変換
		/// </summary>
		public Json.Object JsonObject
		{
			get
			{
				// A new object is built on every access, so changing the returned object never
				// alters these properties.
				Json.Object sot = new Json.Object();
				sot.Set( "#Type", this.GetType().FullName );
				sot.Set( this.APTimeKey, this.APTime );
				sot.Set( this.ASTimeKey, this.ASTime );
				sot.Set( this.MPTimeKey, this.MPTime );
				sot.Set( this.MSTimeKey, this.MSTime );
				sot.Set( this.PassLevelKey, this.PassLevel );
				return sot;
			}
		}

		/// <summary>
		/// JsonObject（JSONに変換可能なオブジェクト）から、
		/// フィットチェック設定オブジェクトを復元する。
		/// </summary>
		/// <param name="jObj">フィットチェック設定をJSONにシリアライズしたオブジェクト</param>
		public FitCheckSettings( Json.Object jObj )
		{
			string className = jObj[ "#Type" ].AsString;
			// The key fields are instance field initializers, which run before this body, so they
			// already hold their names here. The full name must match exactly, so data written for
			// a derived type is rejected with an ArgumentException naming #Type.
			if ( this.GetType().FullName != className )
			{
				// #Type が一致しなかった場合の処置
				throw new ArgumentException( "Invalid", "#Type" );
			}
			// All five values are read before any property is assigned, so the properties are set
			// only after every key has been read.
			string v1 = jObj[ this.APTimeKey ].AsString;
			string v2 = jObj[ this.ASTimeKey ].AsString;
			string v3 = jObj[ this.MPTimeKey ].AsString;
			string v4 = jObj[ this.MSTimeKey ].AsString;
			string v5 = jObj[ this.PassLevelKey ].AsString;
			this.APTime = v1;
			this.ASTime = v2;
			this.MPTime = v3;
            this.MSTime = v4;
			this.PassLevel = v5;
		}
		#endregion
	}


}
