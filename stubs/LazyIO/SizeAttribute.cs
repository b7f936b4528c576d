// Part of the small working replacement of the outside LazyIO library (stubs/LazyIO).
using System;

namespace LazyIO
{
    /// <summary>
    /// Size handed to the constructor of the field's type when LazyIO creates it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SizeAttribute : Attribute
    {
        public int Size { get; private set; }

        public SizeAttribute(int size)
        {
            Size = size;
        }
    }
}
