// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    public class UShort : Number<ushort>
    {
        public override int Size
        {
            get { return 2; }
        }

        public override void Read(EndianReader br)
        {
            Update(br.ReadUInt16());
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }
    }
}
