/*
 * Models JSON values as a class hierarchy rooted at Value; the Invalid, Number, Boolean and Null
 * kinds are defined here. Value.Parse wraps the input in a StringReader, skips white space and
 * picks a parser by the first character. Parse failures come back as Invalid values carrying a
 * message, path and offset, not as exceptions. Typed getters on the base return null, and each
 * kind overrides only the ones for itself, so callers can probe a value without casting. Indexing
 * a value that has no subscripts yields an Invalid, and further subscripts on that Invalid extend
 * its path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MaskFit.Models.Json
{
    //
    // The root type of JSON value.
    public abstract class Value
    {
        //
        // to string methods
        //
        internal abstract void ToString(StringBuilder sb, int tabs);

        //
        // Value generator
        public static Value Parse(string str)
        {
            // The top-level call starts with an empty path and at the reader's starting offset,
            // which is 1 after a byte order mark.
            return Parse(new StringReader(str), "");
        }

        internal static Value Parse(StringReader sr, string path)
        {
            // At end of input this is InvalidChar. It matches no case and no digit or letter test,
            // so the result is an "invalid JSON" Invalid.
            var c = sr.SkipWhiteSpace();
            switch (c)
            {
                case '{':
                    return Object.Parse(sr, path);
                case '[':
                    return Array.Parse(sr, path);
                case '"':
                    return String.Parse(sr, path);
                default:
                    // A digit or '-' goes to Number.Parse, which checks the rest. Input "-x"
                    // reaches Double.Parse as just "-" and comes back as an Invalid.
                    if (char.IsDigit(c) || c == '-')
                    {
                        return Number.Parse(sr, path);
                    }
                    // The whole word is read first, so "trueish" matches no case and becomes
                    // Invalid, with the offset just past the word.
                    if (char.IsLetter(c))
                    {
                        var token = sr.ReadToken();
                        if (string.IsNullOrEmpty(token))
                        {
                            return new Invalid("unrecognized character", path, sr.Offset);
                        }
                        switch (token)
                        {
                            case "true":
                                // True, False and Null.Instance are shared instances, so every
                                // parsed true, false or null is the same object for its kind.
                                return Boolean.True;
                            case "false":
                                return Boolean.False;
                            case "null":
                                return Null.Instance;
                        }

                    }
                    return new Invalid("invalid JSON", path, sr.Offset);
            }
        }

        //
        // IsXXXXXX properties
        //
        public virtual bool IsInvalid { get { return false; } }
        /// <summary>
        /// Derived from IsInvalid, so only Invalid, which overrides that property, reports false
        /// here.
        /// </summary>
        public bool IsValid { get { return !IsInvalid; } }
        public virtual bool IsNull { get { return false; } }
        public bool IsNotNull { get { return !IsNull; } }

        //
        // typed value getters
        //
        public virtual Null NullValue { get { return null; } }
        /// <summary>
        /// Each getter defaults to null and a kind overrides the pair for itself. For example,
        /// Number returns its double from AsDouble and itself from NumberValue, while AsString
        /// stays null.
        /// </summary>
        public virtual string AsString { get { return null; } }
        public virtual String StringValue { get { return null; } }
        public virtual double? AsDouble { get { return null; } }
        public virtual Number NumberValue { get { return null; } }
        public virtual bool? AsBool { get { return null; } }
        public virtual Boolean BooleanValue { get { return null; } }
        public virtual List<Value> AsList { get { return null; } }
        public virtual Array ArrayValue { get { return null; } }
        public virtual Dictionary<string, Value> AsDictionary { get { return null; } }
        public virtual Object ObjectValue { get { return null; } }

        //
        // to string methods
        //
        public override string ToString()
        {
            return ToString(true);
        }

        /// <summary>
        /// A tabs value of 0 asks for indented output from depth 0, and -1 for compact output. The
        /// leaf kinds defined here ignore tabs.
        /// </summary>
        public string ToString(bool prettyPrint)
        {
            var sb = new StringBuilder();
            if (prettyPrint)
            {
                ToString(sb, 0);
            }
            else
            {
                ToString(sb, -1);
            }
            return sb.ToString();
        }

        //
        // value accessors for compound types
        //
        public virtual Value this[int i]
        {
            get
            {
                // The path is only the subscript, e.g. "[3]", and the location is 0 because no
                // reader is involved. The setter ignores the assignment.
                return new Invalid("subscript not available", "[" + i + "]", 0);
            }
            set
            {
            }
        }

        public virtual Value this[string key]
        {
            get
            {
                // The key goes through String.EscapedString before it is placed between the
                // brackets of the path.
                return new Invalid("subscript not available", "[" + String.EscapedString(key) + "]", 0);
            }
            set
            {
            }
        }
    }

    //
    // Invalid value.
    // This class is only constructed when failed parsing Invalid object instances.
    //
    public class Invalid : Value
    {
        /// <summary>
        /// Message, path and offset are public fields; ToString prints all three in one line.
        /// </summary>
        public string _message;
        public string _path;
        public int _location;

        public Invalid(string message, string path, int location)
        {
            _message = message;
            _path = path;
            _location = location;
        }

        internal override void ToString(StringBuilder sb, int tabs)
        {
            sb.Append("Invalid(message: " + _message + ", path: " + _path + ", location: " + _location + ")");
        }
        public override bool IsInvalid { get { return true; } }
        public static Value Parse(StringReader sr, string path)
        {
            // Invalid values come only from the constructor. This Parse exists to match the other
            // kinds and always throws.
            throw new NotImplementedException("Invalid instance cannot be constructed with Parse");
        }

        public override Value this[int i]
        {
            get
            {
                // The subscript is appended to this value's own path: an Invalid with path "[1]"
                // indexed by 2 yields path "[1][2]".
                return new Invalid("subscript not available", _path + "[" + i + "]", 0);
            }
            set
            {
            }
        }

        public override Value this[string key]
        {
            get
            {
                return new Invalid("subscript not available", _path + "[" + String.EscapedString(key) + "]", 0);
            }
            set
            {
            }
        }
    }

    //
    // number value(always double)
    //
    public class Number : Value
    {
        private double _value;

        public Number(double value)
        {
            _value = value;
        }

        internal override void ToString(StringBuilder sb, int tabs)
        {
            // InvariantCulture keeps '.' as the decimal separator, so the output is valid JSON on
            // any machine locale.
            sb.Append(_value.ToString(CultureInfo.InvariantCulture));
        }
        public override double? AsDouble { get { return _value; } }
        public override Number NumberValue { get { return this; } }
        /// <summary>
        /// Reads an optional '-', then digits, an optional fraction and an optional exponent,
        /// copying each consumed char into str. For example, "-12.5e+3" collects all eight chars
        /// and parses to -12500.
        /// </summary>
        public static Value Parse(StringReader sr, string path)
        {
            var str = new StringBuilder();

            // JSON number string looks like [-][0-9]+[.[0-9]+][[eE][+-][0-9]+]
            // int part
            if (sr.PeekChar == '-') str.Append(sr.ReadChar());
            var intStr = new StringBuilder();
            while (char.IsDigit(sr.PeekChar))
            {
                intStr.Append(sr.PeekChar);
                str.Append(sr.ReadChar());
            }

            {
                // leading 0 except its value is 0
                var stri = intStr.ToString();
                // Rejects "012" but accepts "0", "0.5" and "-0". The check looks only at the
                // digits before any '.'.
                if (stri.Length > 0 && stri != "0" && stri[0] == '0')
                {
                    return new Invalid("JSON number cannot start with '0' except its integral part == '0': " + str.ToString(), path, sr.Offset);
                }
            }

            // decimal part
            if (sr.PeekChar == '.')
            {
                str.Append(sr.ReadChar());
                // At least one digit must follow the point, so "1." is Invalid while "1.0" parses.
                if (char.IsDigit(sr.PeekChar))
                {
                    while (char.IsDigit(sr.PeekChar)) str.Append(sr.ReadChar());
                }
                else
                {
                    return new Invalid("JSON number needs one or more digits after '.': " + str.ToString(), path, sr.Offset);
                }
            }

            // exponential part
            if (sr.PeekChar == 'e' || sr.PeekChar == 'E')
            {
                str.Append(sr.ReadChar());
                // The exponent sign is optional, so "1e5" and "1e-5" both parse, but "1e" and
                // "1e+" are Invalid.
                if (sr.PeekChar == '+' || sr.PeekChar == '-') str.Append(sr.ReadChar());
                if (char.IsDigit(sr.PeekChar))
                {
                    while (char.IsDigit(sr.PeekChar)) str.Append(sr.ReadChar());
                }
                else
                {
                    return new Invalid("JSON number needs one or more digits after 'e/E': " + str.ToString(), path, sr.Offset);
                }
            }

            // Text that passes the checks above can still fail here, for example a lone "-". The
            // exception message becomes the Invalid's message.
            try
            {
                var d = Double.Parse(str.ToString(), CultureInfo.InvariantCulture);
                return new Number(d);
            }
            catch (Exception e)
            {
                // The offset is just past the last consumed character, not at the start of the
                // number.
                return new Invalid(e.Message + ": " + str.ToString(), path, sr.Offset);
            }
        }
    }

    //
    // boolean value (per instance)
    //
    public class Boolean : Value
    {
        /// <summary>
        /// Created lazily on first access through True or False, then reused.
        /// </summary>
        private static Boolean _true;
        private static Boolean _false;
        public static Boolean True
        {
            get
            {
                if (_true == null) _true = new Boolean(true);
                return _true;
            }
        }

        public static Boolean False
        {
            get
            {
                if (_false == null) _false = new Boolean(false);
                return _false;
            }
        }

        /// <summary>
        /// Maps a bool onto one of the two shared instances and never creates a new one.
        /// </summary>
        public static Boolean GetInstance(bool value)
        {
            return value ? Boolean.True : Boolean.False;
        }

        private bool _value;

        private Boolean(bool value)
        {
            _value = value;
        }

        internal override void ToString(StringBuilder sb, int tabs)
        {
            sb.Append(_value ? "true" : "false");
        }
        public override bool? AsBool { get { return _value; } }
        public override Boolean BooleanValue { get { return this; } }
        //
        // Never called, since per-instance Boolean are created on Value.Parse.
        //
        public static Value Parse(StringReader sr, string path)
        {
            // Value.Parse returns the shared instances directly after reading the token, so this
            // method is only a placeholder that throws.
            throw new NotImplementedException("JSON boolean cannot be constructed with Parse");
        }
    }

    //
    // null value (as a single instance)
    //
    public class Null : Value
    {
        private static Null _null;

        /// <summary>
        /// The private constructor leaves Instance as the only way to get a Null, so IsNull or a
        /// reference check both work.
        /// </summary>
        private Null()
        {
        }
        public static Null Instance
        {
            get
            {
                if (_null == null) _null = new Null();
                return _null;
            }
        }

        internal override void ToString(StringBuilder sb, int tabs)
        {
            sb.Append("null");
        }
        /// <summary>
        /// The only IsNull override in this file, so IsNotNull is false only for Null.
        /// </summary>
        public override bool IsNull { get { return true; } }
        public override Null NullValue { get { return this; } }
        //
        // Never called, since a single instance of Null is created on Value.Parse.
        //
        public static Value Parse(StringReader sr, string path)
        {
            throw new NotImplementedException("JSON null cannot be constructed with Parse");
        }
    }
}
