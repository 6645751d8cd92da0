/*
 * Keeps the most recent 32 strings as a ring with the oldest at Offset; GetNext removes from the
 * front and Add writes at Offset + Length, first consuming the oldest line when full so it gets
 * overwritten.
 */
namespace MaskFit.Common
{
    class GLineBuffer
    {
        private const int NumLines = 32;
        private string[] _lines = new string[NumLines];

        public string[] Lines
        {
            get { return _lines; }
        }

        public int Offset { get; set; }
        public int Length { get; set; }

        public void Clear()
        {
            Offset = 0;
            Length = 0;
        }

        public void Consume(int count)
        {
            if (count > Length)
            {
                count = Length;
            }
            Offset = (Offset + count) % NumLines;
            Length -= count;
        }

        public string GetNext()
        {
            if (Length > 0)
            {
                string ret = _lines[Offset];
                Consume(1);
                return ret;
            }
            return null;
        }
        
        /// <summary>
        /// When full with Offset 5, Consume(1) makes Offset 6 and Length 31, the line goes to (6 +
        /// 31) % 32 = 5, and Length returns to 32.
        /// </summary>
        public void Add(string line)
        {
            if (Length >= NumLines)
            {
                Consume(1);
            }
            int index = (Offset + Length) % NumLines;
            _lines[index] = line;
            Length++;
        }

    }
}
