/*
 * Holds a JSON object as a string-keyed dictionary of Value nodes, with parsing, text output and
 * typed setters. Parse reports problems by returning Invalid values that carry a dotted path and
 * an offset, and it does not throw. Reading a missing key through the indexer also yields an
 * Invalid value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MaskFit.Models.Json {
	public class Object : Value {
		public const string TypeKey = "#Type";

		private Dictionary<string, Value> _dictionary = new Dictionary<string, Value>();
		public Object() {
		}

		/// <summary>
		/// sr.Next() first steps past the opening brace. Each key is parsed as a general value and
		/// must read as a string, followed by ':' and a value, then either ',' or '}'. A repeated
		/// key overwrites the earlier value, and nested errors carry paths such as root.name.
		/// </summary>
		public static Value Parse(StringReader sr, string path) {
			sr.Next();
			Object obj = new Object();
			char ch = sr.SkipWhiteSpace();
			if(ch == '}') {
				sr.Next();
				return obj;
			}
			for(;;) {
				Value name = Value.Parse(sr, path);
				if(name.IsInvalid)
					return name;
				if(name.AsString == null)
					return new Invalid("Object key not string", path, sr.Offset);
				ch = sr.SkipWhiteSpace();
				if(ch != ':')
					return new Invalid("Object key needs to lead ':'", path, sr.Offset);
				sr.Next();
				string value_path = path + "." + name.AsString;
				Value val = Value.Parse(sr, value_path);
				if(val.IsInvalid)
					return val;
				obj[name.AsString] = val;
				ch = sr.SkipWhiteSpace();
				if(ch == '}') {
					sr.Next();
					break;
				}
				if(ch != ',')
					return new Invalid("Object needs to be separated by ',' or terminated by '}'", value_path, sr.Offset);
				sr.Next();
				ch = sr.SkipWhiteSpace();
			}
			return obj;
		}

		/// <summary>
		/// A negative tabs value leaves out the newline and indentation at this level. Otherwise
		/// each pair goes on its own line, one tab deeper than the braces.
		/// </summary>
		internal override void ToString(StringBuilder sb, int tabs) {
			bool needs_comma = false;
			sb.Append("{");
			foreach(KeyValuePair<string, Value> pair in _dictionary) {
				if(needs_comma)
					sb.Append(",");
				needs_comma = true;
				if(tabs >= 0) {
					sb.Append('\n');
					sb.Append('\t', tabs + 1);
				}
				sb.Append(MaskFit.Models.Json.String.EscapedString(pair.Key));
				sb.Append(":");
				pair.Value.ToString(sb, tabs + 1);
			}
			if(tabs >= 0) {
				sb.Append('\n');
				sb.Append('\t', tabs);
			}
			sb.Append("}");
		}

		public override Value this[string key] {
			get {
				if((key == null) || !_dictionary.ContainsKey(key))
					return new Invalid("value for [" + MaskFit.Models.Json.String.EscapedString(key) + "] does not exist", "[" + MaskFit.Models.Json.String.EscapedString(key) + "]", 0);
				return _dictionary[key];
			}
			set {
				// Setting a key that already exists overwrites its entry.
				_dictionary[key] = value;
			}
		}

		public void SetNull(string key) {
			this[key] = Null.Instance;
		}

		public void Set(string key, bool booleanValue) {
			this[key] = Boolean.GetInstance(booleanValue);
		}

		public void Set(string key, double numericValue) {
			this[key] = new Number(numericValue);
		}

		/// <summary>
		/// A null string is stored as the JSON null value, not as an empty string.
		/// </summary>
		public void Set(string key, string stringValue) {
			if(stringValue == null)
				this[key] = Null.Instance;
			else
				this[key] = new MaskFit.Models.Json.String(stringValue);
		}

		public void Set(string key, ObjectConvertible value) {
			this[key] = value.JsonObject;
		}

		public void Set(string key, IEnumerable<ObjectConvertible> value) {
			Array array = new Array();
			foreach(ObjectConvertible item in value)
				array.Add(item);
			this[key] = array;
		}

		/// <summary>
		/// Returns the backing dictionary itself, so changes made through it change this object.
		/// </summary>
		public override Dictionary<string, Value> AsDictionary {
			get {
				return _dictionary;
			}
		}

		public override Object ObjectValue {
			get {
				return this;
			}
		}
	}
}
