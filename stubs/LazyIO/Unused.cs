// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    /// <summary>
    /// Bytes with no known meaning: kept as read and written back unchanged.
    /// </summary>
    public class Unused : MetaItemBase
    {
        private byte[] data;

        public Unused(int size)
        {
            data = new byte[size];
        }

        public override int Size
        {
            get { return data.Length; }
        }

        public override void Read(EndianReader br)
        {
            data = br.ReadBytes(Size);
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(data);
        }
    }
}
