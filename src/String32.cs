using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// The size argument is ignored; the field is always 32 long.
    /// </summary>
    public class String32 : String
    {
        /// <summary>
        /// Halo PC/CE String
        /// </summary>
        /// <param name="size"></param>
        public String32(int size)
            : base(32)
        { }
    }
}
