/*
 * Gives the JSON parser in Value.cs a forward-only cursor over a string. Past the end it returns
 * InvalidChar instead of throwing.
 */
using System;
using System.Text;

namespace MaskFit.Models.Json
{
    //
    // based on http://www.json.org/
    //

    public class StringReader
    {
        //
        // Position
        //

        public const char InvalidChar = char.MaxValue;

        private string _str;
        private int _offset;
        public int Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public StringReader(string str)
        {
            // Starting at offset 1 skips a leading byte order mark, so the first peek sees the
            // first real character.
            _str = str;
            // remove byte order mark
            if (str.Length > 0 && str[0] == '\uFEFF') _offset = 1;
        }

        public char PeekChar
        {
            get { return _offset < _str.Length ? _str[_offset] : InvalidChar; }
        }

        public char ReadChar()
        {
            var c = PeekChar;
            Next();
            return c;
        }

        public char Next()
        {
            // The offset stops at the string length, so repeated calls at the end keep returning
            // InvalidChar.
            if (_offset < _str.Length) _offset++;
            return PeekChar;
        }

        public char SkipWhiteSpace()
        {
            while (char.IsWhiteSpace(PeekChar))
            {
                Next();
            }
            return PeekChar;
        }

        public string ReadToken()
        {
            var sb = new StringBuilder();
            // Collects letters only: for "true," it returns "true" and leaves the cursor on the
            // comma. A non-letter start gives an empty string.
            while (char.IsLetter(PeekChar))
            {
                sb.Append(PeekChar);
                Next();
            }
            return sb.ToString();
        }
    }
}
