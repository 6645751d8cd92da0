/*
 * Loads a JSON configuration from an embedded resource once, on first access to Instance, and
 * serves it to every caller from that one parsed object. Callers read raw values through the
 * indexer or JsonObject, or use the helpers that turn a configured list into value/display-name
 * pairs. For mask sizes and languages, each list entry is mapped through a display-key dictionary
 * to a resource string name, which is then resolved to localized text. Calibration languages skip
 * the resource lookup and show the display key itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MaskFit.Models.Json;

namespace MaskFit.Models.Configuration
{
	public class Config
	{
		public const string PICSerialKey = "PICSerial"; // PIC Version
		public const string PCToolSerialKey = "PCToolSerial"; // PC Tool Version
		public const string GS2100SerialKey = "GS2100Serial"; // GS2100 Version
		public const string DeviceNetworkKey = "DeviceNetwork";
		public const string AdaptorSubkey = "Adaptor";
		public const string MaskSizesKey = "MaskSizes";
		public const string MaskSizeDisplayKeysKey = "MaskSizeDisplayKeys";
		public const string PrintTestDataKey = "PrintTestData";
		public const string LanguagesKey = "Languages";
		public const string CalLanguagesKey = "CalLanguages";
		public const string LanguageDisplayKeysKey = "LanguageDisplayKeys";
		public const string CalLanguageDisplayKeysKey = "CalLanguageDisplayKeys";

		/// <summary>
		/// Set once in the constructor and never replaced, so the indexer and every helper read the
		/// same parsed tree.
		/// </summary>
		Json.Object _jsonObject;

		static Config _instance = null;
		static object _lock = new object();

		/// <summary>
		/// Private, so Instance is the only way to obtain a Config; the resource bytes are decoded
		/// as UTF-8 before parsing.
		/// </summary>
		Config()
		{
			byte[] rawData = Properties.Resources.ConfigJpn;
			string configJsonString = Encoding.UTF8.GetString(rawData, 0, rawData.Length);
			_jsonObject = Json.Value.Parse(configJsonString).ObjectValue;
		}

		public static Config Instance
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once the instance exists,
				// and the inner test stops two threads that both passed the outer test from each
				// building a Config.
				if (_instance == null)
				{
					lock (_lock)
					{
						if (_instance == null)
						{
							_instance = new Config();
						}
					}
				}
				return _instance;
			}
		}

		/**
		 * This is for "Language Specific" configurations: GUI appearance.
		 * 「言語固有の」設定、GUI表示に使用。
		 */
		public Json.Object JsonObject
		{
			get { return _jsonObject; }
		}

		public Value this[string key]
		{
			get
			{
				return _jsonObject[key];
			}
		}

		/// <summary>
		/// Output keeps the order of the MaskSizes list; an entry with no matching key in
		/// MaskSizeDisplayKeys makes the Dictionary indexer throw KeyNotFoundException.
		/// </summary>
		public List<MaskSize> GetMaskSizes()
		{
			List<Json.Value> maskSizes = this[MaskSizesKey].AsList;

			Dictionary<string, Json.Value> maskSizeDisplayKeys = this[MaskSizeDisplayKeysKey].AsDictionary;

			return maskSizes.Select(size =>
			{
				string displayKey = maskSizeDisplayKeys[size.AsString].AsString;
				// ResourceManager.GetString returns null when no resource has this name, so
				// DisplayName can be null.
				string displayString = MaskFit.Properties.Resources.ResourceManager.GetString(displayKey);
				MaskSize ms = new MaskSize(size.AsString, displayString);
				return ms;
			}).ToList();
		}

		public List<LanguageList> GetLanguages()
		{
			List<Json.Value> langauges = this[LanguagesKey].AsList;

			Dictionary<string, Json.Value> languageDisplayKeys = this[LanguageDisplayKeysKey].AsDictionary;

			return langauges.Select(size =>
			{
				string displayKey = languageDisplayKeys[size.AsString].AsString;
				string displayString = MaskFit.Properties.Resources.ResourceManager.GetString(displayKey);
				LanguageList ms = new LanguageList(size.AsString, displayString);
				return ms;
			}).ToList();
		}

		/// <summary>
		/// Unlike GetLanguages, the display key is passed straight through as DisplayName without a
		/// resource lookup.
		/// </summary>
		public List<LanguageList> GetCalLanguages()
		{
			List<Json.Value> langauges = this[CalLanguagesKey].AsList;

			Dictionary<string, Json.Value> languageDisplayKeys = this[CalLanguageDisplayKeysKey].AsDictionary;

			return langauges.Select(size =>
			{
				string displayKey = languageDisplayKeys[size.AsString].AsString;
				LanguageList ms = new LanguageList(size.AsString, displayKey);
				return ms;
			}).ToList();
		}	

	}

	/// <summary>
	/// Plain value/display-name pair built by GetMaskSizes; LanguageList has the same shape for
	/// languages.
	/// </summary>
	public class MaskSize
	{
		public string Value{ get; set; }
		public string DisplayName{ get; set; }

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
