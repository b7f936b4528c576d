using System;
using System.Text;
using LazyIO;

namespace HaloMap
{
    public class Unicode64 : LazyIO.String
    {
        public Unicode64(int size) : base(size) { }
        /// <summary>
        /// Reads exactly Size bytes as UTF-16 and trims the NUL padding and surrounding whitespace,
        /// so trailing padding is not kept in the value.
        /// </summary>
        public override void Read(EndianReader br)
        {
            Encoding unicode = Encoding.Unicode;
            string str = unicode.GetString(br.ReadBytes(base.Size));
            base.Update(str.TrimEnd('\0').Trim());
        }
        public override void Write(EndianWriter bw)
        {
            Encoding unicode = Encoding.Unicode;
            byte[] bytes = unicode.GetBytes(base.Value);
            // Keeps the field at exactly Size bytes: longer text is cut to Size bytes, shorter
            // text is padded with zero bytes.
            int diff = bytes.Length - base.Size;
            if (diff == 0)
            {
                bw.Write(bytes);
            }
            else if (diff > 0)
            {
                bw.Write(bytes, 0, base.Size);
            }
            else
            {
                bw.Write(bytes);
                bytes = new byte[-diff];
                bw.Write(bytes);
            }
        }
    }
}
