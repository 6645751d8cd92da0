/*
 * Holds the application-wide selections (database, person, respirator, protocol) and free-text
 * test fields in one lazily created instance reached through Current. Assigning a different
 * database drops the person, respirator and protocol chosen under the old one. GetTestInfo formats
 * the current selections into a multi-line summary.
 */
using System;
using System.Linq;
using System.Text;

using MaskFit.Common;
using MaskFit.Models.Database;
using MaskFit.Models.Settings;
using MaskFit.Properties;

namespace MaskFit.Models {
    public class AppStatus {

        private Database.Database _selectedDatabase;
        public Database.Database SelectedDatabase {
            get {
                return _selectedDatabase;
            }
            set {
                // Only a different database, as judged by the != operator, clears the dependent
                // selections. Reassigning the same one keeps them, and setting null after a
                // database clears them.
                if (this._selectedDatabase != value) {
                    SelectedPeople = null;
                    SelectedRespirator = null;
                    SelectedProtocol = null;
                }
                _selectedDatabase = value;
            }
        }

        public string SelectedDatabaseName {
            get {
                // Falls back to a localized placeholder while no database is set.
                if (_selectedDatabase == null)
                    return Resources.NoDatabaseSelected;
                return _selectedDatabase.DatabaseName;
            }
        }

        public People SelectedPeople { get; set; }
        public Respirator SelectedRespirator { get; set; }
        public Protocol SelectedProtocol { get; set; }
        public string MaskSize { get; set; }
        public string Operator { get; set; }
        public string DueDate { get; set; }
        public string LocalId { get; set; }

        private static AppStatus _currentInstance;
        public static AppStatus Current {
            get {
                // The instance is created on first access, and later calls return that same
                // object.
                if (_currentInstance == null)
                    _currentInstance = new AppStatus();
                return _currentInstance;
            }
        }

        /// <summary>
        /// Exports the current settings to an easy-to-read string.
        /// </summary>
        public string GetTestInfo() {
            // SelectedPeople, SelectedRespirator and SelectedProtocol must all be set, since each
            // is dereferenced unchecked. The result has four lines, each ending in
            // Environment.NewLine: person, respirator, protocol name, then MaskSize and Operator
            // formatted through the FMT2 resource.
            var dataBuilder = new StringBuilder();
            dataBuilder.Append(SelectedPeople.DisplayName);
            dataBuilder.Append(Environment.NewLine);
            dataBuilder.Append(SelectedRespirator.DisplayName);
            dataBuilder.Append(Environment.NewLine);
            dataBuilder.Append(SelectedProtocol.ProtocolName);
            dataBuilder.Append(Environment.NewLine);
            dataBuilder.AppendFormat(Resources.FMT2_MaskSizeOperator, MaskSize, Operator);
            dataBuilder.Append(Environment.NewLine);

            return dataBuilder.ToString();
        }

    }
}
