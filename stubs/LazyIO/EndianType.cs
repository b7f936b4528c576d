// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    /// <summary>
    /// Order in which a run of characters is read.
    /// </summary>
    public enum EndianType
    {
        LittleEndian
    }
}
