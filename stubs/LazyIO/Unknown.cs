// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
namespace LazyIO
{
    /// <summary>
    /// A four-byte value whose meaning is not known.
    /// </summary>
    public class Unknown : Int
    {
    }
}
