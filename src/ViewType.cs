using System;

namespace HaloMap
{
    /// <summary>
    /// The field kinds a panel shows, one flag each. Show also shows the fields whose Visible is
    /// false.
    /// </summary>
    [Flags]
    public enum ViewType
    {
        Byte = 1 << 0,
        Short = 1 << 1,
        UShort = 1 << 2,
        Int = 1 << 3,
        UInt = 1 << 4,
        Float = 1 << 5,
        StringID = 1 << 6,
        Dependency = 1 << 7,
        Ident = 1 << 8,
        BitMask8 = 1 << 9,
        BitMask16 = 1 << 10,
        BitMask32 = 1 << 11,
        Enum8 = 1 << 12,
        Enum16 = 1 << 13,
        Enum32 = 1 << 14,
        Reflexive = 1 << 15,
        Show = 1 << 16,
        All = Byte | Short | UShort | Int | UInt | Float | StringID | Dependency | Ident | BitMask8 | BitMask16 | BitMask32 | Enum8 | Enum16 | Enum32 | Reflexive
    }
}
