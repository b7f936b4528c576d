/*
 * Reads and writes a fixed-size string field encoded as little-endian UTF-16. Reading takes
 * exactly Size bytes and strips the padding, and writing truncates or zero-pads the encoded value
 * back to exactly Size bytes, so the field always fills the same space.
 */
using System;
using System.Text;

using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Unicode version of the normal String
    /// </summary>
    public class Unicode256 : LazyIO.String
    {
        public Unicode256(int size) : base(256) { }

        public override void Read(EndianReader br)
        {
            Encoding encoding = Encoding.Unicode;
            string value = encoding.GetString(br.ReadBytes(Size));
            // The NUL padding is cut first, then the surrounding whitespace.
            Update(value.TrimEnd('\0').Trim());
        }

        public override void Write(EndianWriter bw)
        {
            Encoding encoding = Encoding.Unicode;
            byte[] bytes = encoding.GetBytes(Value);
            // diff compares the encoded length with the field size. With Size 256, "abc" encodes
            // to 6 bytes, so diff is -250 and 250 zero bytes follow; a value longer than the field
            // is cut at Size bytes.
            int diff = bytes.Length - Size;

            if (diff == 0)
                bw.Write(bytes);
            else if (diff > 0)
                bw.Write(bytes, 0, Size);
            else
            {
                bw.Write(bytes);
                bytes = new byte[-diff];
                bw.Write(bytes);
            }
        }
    }
}
