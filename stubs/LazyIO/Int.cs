// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    public class Int : Number<int>
    {
        public override int Size
        {
            get { return 4; }
        }

        public override void Read(EndianReader br)
        {
            Update(br.ReadInt32());
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }
    }
}
