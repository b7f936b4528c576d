// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
using System;
using System.Text;

namespace LazyIO
{
    /// <summary>
    /// Text in a fixed run of Size bytes, ended by the first zero byte and padded with zeros.
    /// </summary>
    public class String : MetaItemBase
    {
        private readonly int size;

        public String(int size)
        {
            this.size = size;
            Value = "";
        }

        public override int Size
        {
            get { return size; }
        }

        public string Value { get; private set; }

        public void Update(string value)
        {
            Value = value;
        }

        public override void Read(EndianReader br)
        {
            string text = Encoding.ASCII.GetString(br.ReadBytes(Size));
            int end = text.IndexOf('\0');
            Update(end < 0 ? text : text.Substring(0, end));
        }

        public override void Write(EndianWriter bw)
        {
            byte[] bytes = new byte[Size];
            Encoding.ASCII.GetBytes(Value, 0, Math.Min(Value.Length, Size), bytes, 0);
            bw.Write(bytes);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
