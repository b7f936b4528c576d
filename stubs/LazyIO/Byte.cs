// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    public class Byte : Number<byte>
    {
        public override int Size
        {
            get { return 1; }
        }

        public override void Read(EndianReader br)
        {
            Update(br.ReadByte());
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }
    }
}
