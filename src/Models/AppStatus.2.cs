/*
 * Holds the application's current selections in one shared instance that is created lazily: the
 * chosen database, the person, respirator and protocol picked within it, and free-text mask size,
 * operator, due date and local ID. Replacing the database clears the three dependent selections,
 * so they never outlive the database they came from. GetTestInfo formats the current selections
 * into a multi-line summary for display.
 */
using MaskFit.Models.Database;
using System;

namespace MaskFit.Models
{
    /// <summary>
    /// 現在のステータスを保持するシングルトン
    /// </summary>
    public class AppStatus
    {
        private Database.Database _selectedDatabase;
        private static AppStatus _currentInstance;

        /// <summary>
        /// 現在選択中のデータベース
        /// </summary>
        public Database.Database SelectedDatabase
        {
            get
            {
                return _selectedDatabase;
            }
            set
            {
                // Compares references through object, so any == overload on Database is bypassed.
                // Assigning the same instance keeps the selections, while any different value,
                // including null, clears them.
                if ((object)_selectedDatabase != (object)value)
                {
                    this.SelectedPeople = null;
                    this.SelectedRespirator = null;
                    this.SelectedProtocol = null;
                }
                _selectedDatabase = value;
            }
        }
        /// <summary>
        /// 現在選択中のデータベース名
        /// </summary>
        public string SelectedDatabaseName
        {
            get
            {
                // With no database chosen, the localized placeholder text is returned instead of a
                // name, so callers always get a string to show.
                if (_selectedDatabase == null)
                {
                    return Properties.Resources.NoDatabaseSelected;
                }
                return _selectedDatabase.DatabaseName;
            }
        }
        /// <summary>
        /// 現在選択中の被験者
        /// </summary>
        public People SelectedPeople { get; set; }
        /// <summary>
        /// 現在選択中の呼吸用保護具
        /// </summary>
        public Respirator SelectedRespirator { get; set; }
        /// <summary>
        /// 現在選択中の試験プロトコル
        /// </summary>
        public Protocol SelectedProtocol { get; set; }
        /// <summary>
        /// マスクサイズ
        /// </summary>
        public string MaskSize { get; set; }
        /// <summary>
        /// 操作者名
        /// </summary>
        public string Operator { get; set; }
        /// <summary>
        /// 検査予定日
        /// </summary>
        public string DueDate { get; set; }
        /// <summary>
        /// ローカルID
        /// </summary>
        public string LocalId { get; set; }
        /// <summary>
        /// シングルトンのインスタンス
        /// </summary>
        public static AppStatus Current
        {
            get
            {
                // Created on first access and returned unchanged on every later call.
                if (_currentInstance == null)
                {
                    _currentInstance = new AppStatus();
                }
                return _currentInstance;
            }
        }
        /// <summary>
        /// 試験情報を文字列で返す
        /// </summary>
        /// <returns>試験情報</returns>
        public string GetTestInfo()
        {
            // Requires SelectedPeople, SelectedRespirator and SelectedProtocol to be set, because
            // a null one makes its member access throw. Every part ends with a newline, the last
            // one included. Mask size and operator go through a two-placeholder resource format
            // string.
            var strbld = new System.Text.StringBuilder();
            strbld.Append(this.SelectedPeople.DisplayName);
            strbld.Append(Environment.NewLine);
            strbld.Append(this.SelectedRespirator.DisplayName);
            strbld.Append(Environment.NewLine);
            strbld.Append(this.SelectedProtocol.ProtocolName);
            strbld.Append(Environment.NewLine);
            strbld.AppendFormat(Properties.Resources.FMT2_MaskSizeOperator, this.MaskSize, this.Operator);
            strbld.Append(Environment.NewLine);
            return strbld.ToString();
        }
    }
}
