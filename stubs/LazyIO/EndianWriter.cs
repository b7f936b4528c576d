// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
using System.IO;

namespace LazyIO
{
    /// <summary>
    /// Little-endian writer, as the map files are.
    /// </summary>
    public class EndianWriter : BinaryWriter
    {
        public EndianWriter(Stream stream)
            : base(stream)
        { }

        public void Seek(int offset)
        {
            BaseStream.Position = offset;
        }
    }
}
