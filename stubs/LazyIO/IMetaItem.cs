// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    /// <summary>
    /// A field of a LazyIO object: Size bytes read and written at the current position.
    /// </summary>
    public interface IMetaItem
    {
        string Name { get; set; }
        string Description { get; set; }
        bool Visible { get; set; }
        int Size { get; }
        void Read(EndianReader br);
        void Write(EndianWriter bw);
    }
}
