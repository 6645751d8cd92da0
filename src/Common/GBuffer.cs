/*
 * Holds up to 1024 bytes as a circular queue. Offset marks the oldest byte in the fixed array and
 * Length counts the stored bytes, so the data can wrap past the array end back to index 0. Callers
 * write into Bytes and set Length themselves. The indexer, IndexOf, ReadBytes and DebugString read
 * from Offset and wrap modulo Size, without removing anything; Consume drops bytes from the front.
 */
using System;
using System.Text;

namespace MaskFit.Common
{
    class GBuffer
    {
        public const int Size = 1024;

        public byte[] Bytes
        {
            get { return _bytes; }
        }

        public int Offset { get; set; }
        public int Length { get; set; }


        public bool IsFull
        {
            get
            {
                return Length >= Size;
            }
        }

        /// <summary>
        /// True when numBytes more, written after the data at Offset + Length, would reach or pass
        /// Size, e.g. Offset 0, Length 1000 + 24 → true.
        /// </summary>
        public bool CannotAppendContiguously(int numBytes)
        {
            return Offset + Length + numBytes >= Size;
        }

        public void Clear()
        {
            Offset = 0;
            Length = 0;
        }

        /// <summary>
        /// Drops up to count bytes from the front, never more than Length. Emptying resets Offset
        /// to 0 so new data starts contiguously; otherwise Offset wraps, e.g. Offset 1020, Length
        /// 10, Consume(6) gives Offset 2, Length 4.
        /// </summary>
        public void Consume(int count)
        {
            if (count > Length)
            {
                count = Length;
            }
            Length -= count;
            if (Length == 0)
            {
                Offset = 0;
            }
            else
            {
                Offset = (Offset + count) % Size;
            }
        }

        /// <summary>
        /// Copies up to count bytes without consuming them and returns the number copied. A span
        /// crossing the array end takes two copies: Offset 1000, count 50 copies 24 bytes from
        /// 1000, then 26 from index 0.
        /// </summary>
        public int ReadBytes(byte[] buffer, int destOffset, int count)
        {
            if (count > Length)
            {
                count = Length;
            }
            if (Offset + count > Size)
            {
                int lenHigh = Size - Offset;
                System.Array.Copy(_bytes, Offset, buffer, destOffset, lenHigh);
                System.Array.Copy(_bytes, 0, buffer, destOffset + lenHigh, count - lenHigh);
            }
            else
            {
                System.Array.Copy(_bytes, Offset, buffer, destOffset, count);
            }
            return count;
        }


        public byte PeekNext()
        {
            if (Length == 0)
            {
                return 0;
            }
            return _bytes[Offset];
        }


        public int IndexOf(byte[] subArray)
        {
            return IndexOf(subArray, 0);
        }

        /// <summary>
        /// The result is relative to Offset, or -1. The last start tried is Length minus the
        /// pattern length, so a match never runs past the stored data.
        /// </summary>
        public int IndexOf(byte[] subArray, int offset)
        {
            if (offset >= Length)
            {
                return -1;
            }
            bool isMatch;
            for (int ndx = offset; ndx <= Length - subArray.Length; ndx++)
            {
                isMatch = true;
                for (int subNdx = 0; subNdx < subArray.Length; subNdx++)
                {
                    if (Bytes[(Offset + ndx + subNdx) % GBuffer.Size] != subArray[subNdx])
                    {
                        isMatch = false;
                        break;
                    }
                }
                if (isMatch)
                {
                    return ndx;
                }
            }
            return -1;
        }


        public string DebugString
        {
            get
            {
                if (Offset + Length > GBuffer.Size)
                {
                    return Encoding.ASCII.GetString(Bytes, Offset, GBuffer.Size - Offset) +
                        Encoding.ASCII.GetString(Bytes, 0, Offset + Length - GBuffer.Size);
                }
                return Encoding.ASCII.GetString(Bytes, Offset, Length);
            }
        }



        private byte[] _bytes = new byte[Size];

        /// <summary>
        /// index counts from Offset and wraps modulo Size; it is not checked against Length.
        /// </summary>
        public byte this[int index]
        {
            get
            {
                int ndx = (Offset + index) % Size;
                return this.Bytes[ndx];
            }
        }

    }
}
