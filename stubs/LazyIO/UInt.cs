// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    public class UInt : Number<uint>
    {
        public override int Size
        {
            get { return 4; }
        }

        public override void Read(EndianReader br)
        {
            Update(br.ReadUInt32());
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }
    }
}
