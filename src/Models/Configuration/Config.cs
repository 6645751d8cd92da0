/*
 * Loads a JSON configuration once, from the UTF-8 bytes of the ConfigJpn resource, and exposes it
 * through a lazily created singleton. Callers read raw values by key through the indexer or
 * JsonObject. They can also use the list helpers, which pair each configured code with a display
 * name taken from a companion lookup object. MaskSize and LanguageList are simple value and
 * display-name pairs built by those helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MaskFit.Properties;
using MaskFit.Models.Json;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Configuration
{
    public class Config
    {
        /// <summary>
        /// Private, so instances come only from Instance. Parsing happens here, so any exception
        /// from Value.Parse surfaces on the first read of Instance.
        /// </summary>
        private Config()
        {
            byte[] ary = Resources.ConfigJpn;
            string content = Encoding.UTF8.GetString(ary, 0, ary.Length);
            _jsonObject = Value.Parse(content).ObjectValue;
        }
        /// <summary>
        /// Key names used with the indexer to reach top-level entries of the configuration JSON.
        /// </summary>
        public const string PICSerialKey = "PICSerial";
        public const string PCToolSerialKey = "PCToolSerial";
        public const string GS2100SerialKey = "GS2100Serial";
        public const string DeviceNetworkKey = "DeviceNetwork";
        public const string AdaptorSubkey = "Adaptor";
        public const string MaskSizesKey = "MaskSizes";
        public const string MaskSizeDisplayKeysKey = "MaskSizeDisplayKeys";
        public const string PrintTestDataKey = "PrintTestData";
        public const string LanguagesKey = "Languages";
        public const string CalLanguagesKey = "CalLanguages";
        public const string LanguageDisplayKeysKey = "LanguageDisplayKeys";
        public const string CalLanguageDisplayKeysKey = "CalLanguageDisplayKeys";
        private Object _jsonObject;

        private static object _lock = new object();

        private static Config _instance;
        /// <summary>
        /// Double-checked locking: the outer null test skips the lock once the instance exists. The
        /// inner test stops two threads that both saw null from each building an instance.
        /// </summary>
        public static Config Instance {
            get {
                if (_instance == null) {
                    lock (_lock) {
                        if (_instance == null) {
                            _instance = new Config();
                        }
                    }
                }
                return _instance;
            }
        }
        public Object JsonObject { 
            get {
                return _jsonObject;
            }
        }
        /// <summary>
        /// Passes the key straight to the parsed object, so a key missing from the JSON behaves as
        /// the Json Object indexer does.
        /// </summary>
        public Value this[string key]
        {
            get
            {
                return _jsonObject[key];
            }
        }

        /// <summary>
        /// For each code in MaskSizes, in order, looks up its resource key in MaskSizeDisplayKeys,
        /// then loads the localized string. For example, if MaskSizes held "M" and the lookup
        /// mapped "M" to "SizeM", the result pairs "M" with the current-culture text of resource
        /// SizeM. ResourceManager.GetString returns null for a resource name it cannot find.
        /// </summary>
        public List<MaskSize> GetMaskSizes()
        {
            List<Value> sizes = this[MaskSizesKey].AsList;
            var maskSizeDisplayKeys = this[MaskSizeDisplayKeysKey].AsDictionary;
            return sizes.Select(size =>
            {
                string key = maskSizeDisplayKeys[size.AsString].AsString;
                string displayName = global::MaskFit.Properties.Resources.ResourceManager.GetString(key);
                var maskSize = new MaskSize(size.AsString, displayName);
                return maskSize;
            }).ToList();
        }

        /// <summary>
        /// Follows the same pattern for Languages and LanguageDisplayKeys; the lambda and variable
        /// names are reused from the mask-size version but hold language codes.
        /// </summary>
        public List<LanguageList> GetLanguages()
        {
            List<Value> languages = this[LanguagesKey].AsList;
            var languageDisplayKeysKey = this[LanguageDisplayKeysKey].AsDictionary;
            return languages.Select(size =>
            {
                string key = languageDisplayKeysKey[size.AsString].AsString;
                string displayName = global::MaskFit.Properties.Resources.ResourceManager.GetString(key);
                var maskSize = new LanguageList(size.AsString, displayName);
                return maskSize;
            }).ToList();
        }

        /// <summary>
        /// Unlike GetLanguages, this uses the value mapped in CalLanguageDisplayKeys directly as
        /// the display name, with no resource lookup, so the name does not change with the UI
        /// culture.
        /// </summary>
        public List<LanguageList> GetCalLanguages()
        {
            List<Value> languages = this[CalLanguagesKey].AsList;
            var languageDisplayKeysKey = this[CalLanguageDisplayKeysKey].AsDictionary;
            return languages.Select(size =>
            {
                string key = languageDisplayKeysKey[size.AsString].AsString;
                var maskSize = new LanguageList(size.AsString, key);
                return maskSize;
            }).ToList();
        }
    }

    public class MaskSize
    {
        public string Value { get; set; }
        public string DisplayName { get; set; }

        public MaskSize(string value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }
    }

    public class LanguageList
    {
        public string Value { get; set; }
        public string DisplayName { get; set; }

        public LanguageList(string value, string displayName)
        {
            Value = value;
            DisplayName = displayName;
        }
    }
}
