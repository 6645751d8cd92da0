/*
 * Holds application-wide settings and converts them to and from a Json.Object: warning level, save
 * and print modes, buzzer and Wi-Fi switches, admin password, pass criteria, serial link
 * parameters and generator range values. Each stored setting has a key field naming its JSON
 * entry. The JsonObject getter writes #Type and each keyed value, and the constructor reads the
 * same keys into locals before it assigns the properties. The save mode is kept as display text
 * from the localized choice list, and ShouldSaveAllFitTests turns that text back into a yes/no
 * decision, even when it was saved under another UI language.
 */
using System;

namespace MaskFit.Models.Settings
{
	/// <summary>
	/// グローバル設定情報のデータオブジェクト
	/// </summary>
	public class GlobalSettings : Json.ObjectConvertible
	{
		#region 定数
		/// <summary>
		/// 設定の保存先のキー
		/// </summary>
		public const string Key = "GlobalSettings";
		#endregion

		#region メンバ変数
		/// <summary>高濃度警告レベル 格納用キー</summary>
		public string HighConcWarningLevelKey = "HighConcWarningLevel";
		/// <summary>データベースへのフィットテスト結果の保存モード選択 格納用キー</summary>
		public string SaveFitTestsToDatabaseKey = "SaveFitTestsToDatabase";
		/// <summary>フィットテスト結果記録簿の自動印刷 格納用キー</summary>
		public string AutomaticallyPrintReportForSavedFitTestsKey = "AutomaticallyPrintReportForSavedFitTests";
		/// <summary>不合格時にフィットテストを打ち切る 格納用キー</summary>
		public string TerminateFitTestEarlyKey = "TerminateFitTestEarly";
		/// <summary>なりっ放しブザー 格納用キー</summary>
		public string BuzzerSoundKey = "BuzzerSound";
		/// <summary>Wi-Fi 格納用キー</summary>
		public string WiFiOnOffKey = "WiFiOnOff";
		/// <summary>管理者パスワード 格納用キー</summary>
		public string AdminPasswordKey = "AdminPassword";
		/// <summary>マスクサイズ&amp;レベルを１つだけ合格させる 格納用キー</summary>
		public string FitFactorONKey = "FitFactorON";
		/// <summary>マスクサイズ&amp;レベルそれぞれ合格させる 格納用キー</summary>
		public string OverallFitFactorONKey = "OverallFitFactorON";
		/// <summary>較正リマインダの使用 格納用キー</summary>
		public string CalibrationReminderONKey = "CalibrationReminderON";
		/// <summary>エクササイズサイクル数 格納用キー</summary>
		public string ExcerciseCycleKey = "ExcerciseCycle";
		/// <summary>合格ラインの格納用キー</summary>
		public string PassLebelKey = "PassLebel";
		/// <summary>ボーレート</summary>
		public string BaudRateKey = "BaudRate";
		/// <summary>ハンドシェイク 格納用キー</summary>
		public string HandshakeKey = "Handshake";
		/// <summary>プロトコル番号</summary>
		public string ProtocolNoKey = "ProtocolNo";
		/// <summary>発生装置の利用</summary>
		public string GeneratorONKey = "GeneratorON";
		/// <summary>発生装置設定範囲値１(N99)</summary>
		public string GeneratorONValueKey = "GeneratorONValue";
		/// <summary>発生装置設定範囲値２(N99)</summary>
		public string GeneratorOFFValueKey = "GeneratorOFFValue";
		/// <summary>発生装置設定範囲値１(N95)</summary>
		public string GeneratorONValueN95Key = "GeneratorONN95Value";
		/// <summary>発生装置設定範囲値２(N95)</summary>
		public string GeneratorOFFValueN95Key = "GeneratorOFFN95Value";
        #endregion

        #region 定数定義
        /// <summary>データベースへ適合性評価結果を保存する/しないの選択肢（表示順に定義）</summary>
        public static readonly string[] ValidSaveFitTestsToDatabase = new string[] { Properties.Resources.ITEM_saveAllFitTests, Properties.Resources.ITEM_savePassedFitTestsOnly };
        /// <summary>SaveFitTestsToDatabaseで使用するインデックス</summary>
        public enum SaveFitTestsToDatabaseIndex { SaveAllFitTests, SavePassedFitTestsOnly };
        #endregion

        #region プロパティ
        /// <summary>
        /// データベースへの適合性評価結果の保存モードプロパティ
        /// </summary>
        public bool ShouldSaveAllFitTests
        {
            // Decides whether every fit test, not only the passed ones, should be saved, by
            // reading the stored display text of SaveFitTestsToDatabase.
            get
            {
                // The stored text is first compared with the two choices in the current UI
                // language. The array holds resource strings, so its entries follow the culture
                // the resources were loaded in, with SaveAllFitTests at index 0 and
                // SavePassedFitTestsOnly at index 1.
                if ( this.SaveFitTestsToDatabase != GlobalSettings.ValidSaveFitTestsToDatabase[ (int)SaveFitTestsToDatabaseIndex.SaveAllFitTests ] &&
                     this.SaveFitTestsToDatabase != GlobalSettings.ValidSaveFitTestsToDatabase[ (int)SaveFitTestsToDatabaseIndex.SavePassedFitTestsOnly ] )
                {
                    // Reached when the text matches neither current-language choice, such as a
                    // value saved under another language. Each test returns the very string it
                    // matched, so the outer comparison is true exactly when the text is one of the
                    // listed 'save all' phrases. Otherwise the chain yields the current-language
                    // 'passed only' text, which the stored text is already known to differ from,
                    // so the result is false. Example: with Japanese resources loaded and 'Save
                    // all fit tests' stored, the English test matches and true is returned; a null
                    // value falls through and gives false.
                    return ( this.SaveFitTestsToDatabase == (
             /** English( United States ) */
                     ( this.SaveFitTestsToDatabase == "Save all fit tests" ) ? "Save all fit tests" :
             /** French */
                     ( this.SaveFitTestsToDatabase == "Sauvegarder tous les tests d'ajustement" ) ? "Sauvegarder tous les tests d'ajustement" :
             /** Spanish */
                     ( this.SaveFitTestsToDatabase == "Guardar todas las pruebas" ) ? "Guardar todas las pruebas" :
             /** Portuguese */
                     ( this.SaveFitTestsToDatabase == "Salvar todos os testes de ajustes" ) ? "Salvar todos os testes de ajustes" :
             /** Japanese */
                     ( this.SaveFitTestsToDatabase == "全フィットテスト結果を保存します。" ) ? "全フィットテスト結果を保存します。" :
             /** Chinese */
                     ( this.SaveFitTestsToDatabase == "保存全部密合度试验结果" ) ? "保存全部密合度试验结果" :
                     GlobalSettings.ValidSaveFitTestsToDatabase[ (int)SaveFitTestsToDatabaseIndex.SavePassedFitTestsOnly ]
                    ) );
                }
                // Here the text equals one of the two current choices, so true means the 'save
                // all' choice and false means 'passed only'.
                return ( this.SaveFitTestsToDatabase == GlobalSettings.ValidSaveFitTestsToDatabase[ (int)SaveFitTestsToDatabaseIndex.SaveAllFitTests ] );
            }
        }
        /// <summary>高濃度警告レベル プロパティ</summary>
        public int HighConcWarningLevel { get; set; }
        /// <summary>データベースへの適合性評価結果の保存モード プロパティ</summary>
        public string SaveFitTestsToDatabase { get; set; }
        /// <summary>フィットテスト結果記録簿の自動印刷 プロパティ</summary>
        public bool AutomaticallyPrintReportForSavedFitTests { get; set; }
        /// <summary>不合格時にフィットテストを打ち切る プロパティ</summary>
        public bool TerminateFitTestEarly { get; set; }
        /// <summary>なりっ放しブザーの有無 プロパティ</summary>
        public bool BuzzerSound { get; set; }
        /// <summary>Wi-Fi プロパティ</summary>
        public bool WiFiOnOff { get; set; }
        /// <summary>管理者パスワード プロパティ</summary>
        public string AdminPassword { get; set; }
        /// <summary>マスクサイズ&amp;レベルを１つだけ合格させる プロパティ</summary>
        public bool FitFactorON { get; set; }
        /// <summary>マスクサイズ&amp;レベルそれぞれ合格させる プロパティ</summary>
        public bool OverallFitFactorON { get; set; }
        /// <summary>較正リマインダの使用 プロパティ</summary>
        public bool CalibrationReminderON { get; set; }
        /// <summary>エクササイズサイクル数 プロパティ</summary>
        public int ExcerciseCycle { get; set; }
        /// <summary>合格ライン プロパティ</summary>
        public int PassLebel { get; set; }
        /// <summary>ボーレート プロパティ</summary>
        public double BaudRate { get; set; }
        /// <summary>ハンドシェイク プロパティ</summary>
        public string Handshake { get; set; }
        /// <summary>プロトコル番号 プロパティ</summary>
        public int ProtocolNo { get; set; }
        /// <summary>発生装置の利用 プロパティ</summary>
        public bool GeneratorON { get; set; }
        /// <summary>発生装置設定範囲値１（N99） プロパティ</summary>
        public int GeneratorONValue { get; set; }
        /// <summary>発生装置設定範囲値２（N99） プロパティ</summary>
        public int GeneratorOFFValue { get; set; }
        /// <summary>発生装置設定範囲値１（N95） プロパティ</summary>
        public int GeneratorONValueN95 { get; set; }
        /// <summary>発生装置設定範囲値２（N95） プロパティ</summary>
        public int GeneratorOFFValueN95 { get; set; }
        /// <summary>発生装置テスト状態値１ プロパティ</summary>
        public int GeneratorON_Test { get; set; }
        /// <summary>発生装置テスト状態値２ プロパティ</summary>
        public int GeneratorOFF_Test { get; set; }
        /// <summary>発生装置接続先IPアドレス プロパティ</summary>
        public string GeneratorIP { get; set; }
        /// <summary>発生装置接続ポート番号 プロパティ</summary>
        public int GeneratorPort { get; set; }
        /// <summary>発生装置接続先 Wi-Fi / USB プロパティ</summary>
        public int GeneratorConnection { get; set; }
        /// <summary>発生装置接続先IPアドレス 格納用キー</summary>
        public const string GeneratorIPKey = "GeneratorIP";
        /// <summary>発生装置接続ポート番号 格納用キー</summary>
        public const string GeneratorPortKey = "GeneratorPort";
        /// <summary>発生装置接続先 Wi-Fi / USB 格納用キー</summary>
        public const string GeneratorConnectionKey = "GeneratorConnection";
        #endregion


        #region Jsonシリアライズ対応
        /// <summary>
        /// 設定情報列を直列化した文字列に変換
        /// </summary>
        public Json.Object JsonObject
        {
            get
            {
                // A fresh object is built on every access, so edits to the returned object never
                // reach these properties. Entries go under the key field strings, which the
                // constructor must read with the same names.
                Json.Object jObj = new Json.Object();
                jObj.Set( "#Type", this.GetType().FullName );
                jObj.Set( this.HighConcWarningLevelKey, this.HighConcWarningLevel );
                // The save mode is stored as its display text, not as an enum index, which is why
                // ShouldSaveAllFitTests has to recognise text from several languages.
                jObj.Set( this.SaveFitTestsToDatabaseKey, this.SaveFitTestsToDatabase );
                jObj.Set( this.AutomaticallyPrintReportForSavedFitTestsKey, this.AutomaticallyPrintReportForSavedFitTests );
                jObj.Set( this.TerminateFitTestEarlyKey, this.TerminateFitTestEarly );
                jObj.Set( this.BuzzerSoundKey, this.BuzzerSound );
                jObj.Set( this.WiFiOnOffKey, this.WiFiOnOff );
                jObj.Set( this.AdminPasswordKey, this.AdminPassword );
                jObj.Set( this.FitFactorONKey, this.FitFactorON );
                jObj.Set( this.OverallFitFactorONKey, this.OverallFitFactorON );
                jObj.Set( this.CalibrationReminderONKey, this.CalibrationReminderON );
                jObj.Set( this.ExcerciseCycleKey, this.ExcerciseCycle );
                jObj.Set( this.PassLebelKey, this.PassLebel );
                // The serial link settings follow: baud rate as a double, protocol number as an
                // int and handshake as text.
                jObj.Set( BaudRateKey, BaudRate );
                jObj.Set( ProtocolNoKey, ProtocolNo );
                jObj.Set( HandshakeKey, Handshake );
                jObj.Set( GeneratorONKey, GeneratorON );
                jObj.Set( GeneratorONValueKey, GeneratorONValue );
                jObj.Set( GeneratorOFFValueKey, GeneratorOFFValue );
                jObj.Set( GeneratorONValueN95Key, GeneratorONValueN95 );
                jObj.Set( GeneratorOFFValueN95Key, GeneratorOFFValueN95 );
                return jObj;
            }
        }
        /// <summary>
        /// JsonObject（JSONに変換可能なオブジェクト）から、
        /// グローバル設定オブジェクトを復元する。
        /// </summary>
        /// <param name="jObj">グローバル設定をJSONにシリアライズしたオブジェクト</param>
        public GlobalSettings( Json.Object jObj )
        {
            // Field initializers run before this body, so the key fields already hold their entry
            // names here. Every value is read first and assigned only afterwards, so no property
            // is set until every entry has been read.
            string className = jObj[ "#Type" ].AsString;
            // Numeric entries come back as doubles, and the int casts truncate toward zero, so a
            // stored 2.9 becomes 2 and -2.9 becomes -2.
            int v1 = (int)jObj[ this.HighConcWarningLevelKey ].AsDouble;
            string v2 = jObj[ this.SaveFitTestsToDatabaseKey ].AsString;
            bool v3 = (bool)jObj[ this.AutomaticallyPrintReportForSavedFitTestsKey ].AsBool;
            bool v4 = (bool)jObj[ this.TerminateFitTestEarlyKey ].AsBool;
            bool v5 = (bool)jObj[ this.BuzzerSoundKey ].AsBool;
            bool v6 = (bool)jObj[ this.WiFiOnOffKey ].AsBool;
            string v7 = jObj[ this.AdminPasswordKey ].AsString;
            bool v8 = (bool)jObj[ this.FitFactorONKey ].AsBool;
            bool v9 = (bool)jObj[ this.OverallFitFactorONKey ].AsBool;
            bool v10 = (bool)jObj[ this.CalibrationReminderONKey ].AsBool;
            int v11 = (int)jObj[ this.ExcerciseCycleKey ].AsDouble;
            int v12 = (int)jObj[ this.PassLebelKey ].AsDouble;
            // BaudRate keeps the full double without truncation, unlike the integer settings.
            double v18 = (double)jObj[ BaudRateKey ].AsDouble;
            // ProtocolNo is written as an int but read back as a double and then truncated. Whole
            // numbers round-trip unchanged: 3 is read as 3.0 and cast back to 3.
            int v19 = (int)jObj[ ProtocolNoKey ].AsDouble;
            string v20 = jObj[ HandshakeKey ].AsString;
            bool v21 = (bool)jObj[ GeneratorONKey ].AsBool;
            // The four generator range values, the N99 pair and then the N95 pair, are restored as
            // integers in the same way.
            int v22 = (int)jObj[ GeneratorONValueKey ].AsDouble;
            int v23 = (int)jObj[ GeneratorOFFValueKey ].AsDouble;
            int v24 = ( int )jObj[ GeneratorONValueN95Key ].AsDouble;
            int v25 = ( int )jObj[ GeneratorOFFValueN95Key ].AsDouble;

            // Each assignment matches one read above. A new setting needs a key field, a line in
            // the JsonObject getter, a read here and an assignment here, all using the same key.
            this.HighConcWarningLevel = v1;
            this.SaveFitTestsToDatabase = v2;
            this.AutomaticallyPrintReportForSavedFitTests = v3;
            this.TerminateFitTestEarly = v4;
            this.BuzzerSound = v5;
            this.WiFiOnOff = v6;
            this.AdminPassword = v7;
            this.FitFactorON = v8;
            this.OverallFitFactorON = v9;
            this.CalibrationReminderON = v10;
            this.ExcerciseCycle = v11;
            this.PassLebel = v12;
            this.BaudRate = v18;
            this.ProtocolNo = v19;
            this.Handshake = v20;
            this.GeneratorON = v21;
            this.GeneratorONValue = v22;
            this.GeneratorOFFValue = v23;
            this.GeneratorONValueN95 = v24;
            this.GeneratorOFFValueN95 = v25;
        }
        #endregion
    }
}
