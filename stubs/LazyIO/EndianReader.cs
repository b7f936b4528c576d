// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
using System;
using System.IO;

namespace LazyIO
{
    /// <summary>
    /// Little-endian reader, as the map files are.
    /// </summary>
    public class EndianReader : BinaryReader
    {
        public EndianReader(Stream stream)
            : base(stream)
        { }

        public void Seek(int offset)
        {
            BaseStream.Position = offset;
        }

        /// <summary>
        /// LittleEndian gives the chars in the reverse of the order they are stored in.
        /// </summary>
        public char[] ReadChars(int count, EndianType order)
        {
            char[] chars = ReadChars(count);
            if (order == EndianType.LittleEndian)
                Array.Reverse(chars);
            return chars;
        }
    }
}
