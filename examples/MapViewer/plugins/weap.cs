using HaloMap;
using LazyIO;

/// <summary>
/// The sample map's weapon tags: 44 bytes of fields, then the magazine chunks.
/// </summary>
[Plugin("HaloMap sample", "weap", 1.0)]
public class Weapon : Meta
{
    /// <summary>
    /// Declaration order is byte order: RateOfFire is at 0, Label at 20, and the fields fill 36
    /// bytes before Magazines.
    /// </summary>
    public Float RateOfFire;
    public Int Rounds;
    public UInt Price;
    public Short Grenades;
    public UShort Heat;
    public Byte Slot;
    public WeaponFlags Flags;
    public WeaponKind Kind;
    public StringID Label;
    public Dependency Model;
    public Ident Partner;
    public Reflexive<Magazine> Magazines;

    public class WeaponFlags : BitMask8
    {
        protected override void AddBits()
        {
            Bits.Clear();
            // Bit numbers count from the lowest bit, so the sample rifle's mask 5 is Automatic and
            // Scoped.
            AddBit("Automatic", 0);
            AddBit("Two handed", 1);
            AddBit("Scoped", 2);
        }
    }

    public class WeaponKind : Enum16
    {
        protected override void AddOptions()
        {
            AddOption("Pistol", 1);
            AddOption("Rifle", 2);
            AddOption("Launcher", 3);
        }
    }

    /// <summary>
    /// Each magazine takes 2 + 2 + 4 = 8 bytes.
    /// </summary>
    public class Magazine : Chunk
    {
        public Short Rounds;
        public Short Count;
        public Float ReloadTime;
    }
}
