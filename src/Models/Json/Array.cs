using System;
using System.Collections.Generic;
using System.Text;

namespace MaskFit.Models.Json {
	public class Array : Value {
		private List<Value> _list = new List<Value>();
		public Array() {
		}

		/// <summary>
		/// Expects the reader on the opening '[', which the first Next() skips. Errors come back as
		/// an Invalid value rather than an exception, so callers must check IsInvalid.
		/// </summary>
		public static Value Parse(StringReader sr, string path) {
			sr.Next();
			Array array = new Array();
			char ch = sr.SkipWhiteSpace();
			if(ch == ']') {
				sr.Next();
				return array;
			}
			for(;;) {
				// Path of this element, e.g. ".People_Data[3]", carried into error messages.
				string value_path = path + "[" + array._list.Count + "]";
				Value val = Value.Parse(sr, value_path);
				if(val.IsInvalid)
					return val;
				array.Add(val);
				ch = sr.SkipWhiteSpace();
				if(ch == ']') {
					sr.Next();
					break;
				}
				if(ch != ',')
					return new Invalid("Array needs to be separated by ',' or terminated by ']'", value_path, sr.Offset);
				sr.Next();
				ch = sr.SkipWhiteSpace();
			}
			return array;
		}

		internal override void ToString(StringBuilder sb, int tabs) {
			bool needs_comma = false;
			sb.Append("[");
			foreach(Value value in _list) {
				if(needs_comma)
					sb.Append(",");
				needs_comma = true;
				// A negative tabs value writes the array, and what it holds, with no newlines or
				// indentation.
				if(tabs >= 0) {
					sb.Append('\n');
					sb.Append('\t', tabs + 1);
				}
				value.ToString(sb, tabs < 0 ? tabs : tabs + 1);
			}
			if(tabs >= 0) {
				sb.Append('\n');
				sb.Append('\t', tabs);
			}
			sb.Append("]");
		}

		public void Add(Value value) {
			_list.Add(value);
		}

		public void Add(ObjectConvertible value) {
			_list.Add(value.JsonObject);
		}

		/// <summary>
		/// An index out of range yields an Invalid value on get and is ignored on set, as on a
		/// non-container.
		/// </summary>
		public override Value this[int i] {
			get {
				if(i < 0 || i >= _list.Count)
					return new Invalid("value for [" + i + "] does not exist", "[" + i + "]", 0);
				return _list[i];
			}
			set {
				if(i >= 0 && i < _list.Count)
					_list[i] = value;
			}
		}

		public override List<Value> AsList {
			get {
				return _list;
			}
		}

		public override Array ArrayValue {
			get {
				return this;
			}
		}
	}
}
