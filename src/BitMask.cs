/*
 * Models bit-flag fields of one, two or four bytes. Each subclass fills the shared Bits list with
 * one named entry per bit through AddBit. It reads the raw value from an EndianReader into Mask
 * through Update, and writes Mask back at its own width. Bits only describes the bit positions;
 * the current value lives in Mask, and a bit's Flag can be tested against it.
 */
using System;
using System.Collections.Generic;
using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// The base constructor creates Bits before calling the abstract AddBits, so each override runs
    /// against an empty list before the derived constructor body; overrides must not rely on
    /// derived fields set in those constructors.
    /// </summary>
    public abstract class BitMask<T> : MetaItemBase
    {
        protected abstract void AddBits();

        /// <summary>
        /// Held as an int at every width; subclasses cast on write, so Mask bits above the field's
        /// width are dropped.
        /// </summary>
        public int Mask { get; private set; }

        public List<Bit> Bits { get; private set; }

        public BitMask()
        {
            Bits = new List<Bit>();

            AddBits();
        }

        protected void AddBit(string name, int index)
        {
            Bits.Add(new Bit(name, index));
        }

        public void Update(int value)
        {
            Mask = value;
        }
    }

    public class BitMask8 : BitMask<byte>
    {
        public sealed override int Size
        {
            get { return 1; }
        }

        protected override void AddBits()
        {
            Bits.Clear();

            // Produces entries named "Bit 0" through "Bit 7" with indexes 0 to 7.
            for (int i = 0, count = 8; i < count; i++)
            {
                AddBit(string.Format("Bit {0}", i), i);
            }
        }

        public sealed override void Read(EndianReader br)
        {
            Update(br.ReadByte());
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write((byte)Mask);
        }

        public sealed override string ToString()
        {
            return "BitMask8";
        }
    }

    public class BitMask16 : BitMask<short>
    {
        public sealed override int Size
        {
            get { return 2; }
        }

        protected override void AddBits()
        {
            Bits.Clear();

            for (int i = 0, count = 16; i < count; i++)
            {
                AddBit(string.Format("Bit {0}", i), i);
            }
        }

        /// <summary>
        /// ReadInt16 sign-extends, so a stored 0xFFFF becomes a Mask of -1; the cast back to short
        /// in Write restores 0xFFFF.
        /// </summary>
        public sealed override void Read(EndianReader br)
        {
            Update(br.ReadInt16());
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write((short)Mask);
        }

        public sealed override string ToString()
        {
            return "BitMask16";
        }
    }

    public class BitMask32 : BitMask<int>
    {
        protected override void AddBits()
        {
            Bits.Clear();

            for (int i = 0, count = 32; i < count; i++)
            {
                AddBit(string.Format("Bit {0}", i), i);
            }
        }

        public sealed override void Read(EndianReader br)
        {
            Update(br.ReadInt32());
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write(Mask);
        }

        public sealed override string ToString()
        {
            return "BitMask32";
        }
    }

    public sealed class Bit
    {
        public string Name { get; private set; }

        public int Index { get; private set; }

        /// <summary>
        /// Single-bit value for this position, e.g. Index 3 gives 8 and Index 31 gives
        /// int.MinValue.
        /// </summary>
        public int Flag
        {
            get { return 1 << Index; }
        }

        public Bit(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public override bool Equals(object obj)
        {
            if (obj is Bit)
            {
                Bit other = (Bit)obj;
                return other.Name.Equals(Name) && other.Index == Index;
            }

            return false;
        }

        /// <summary>
        /// Hashes the Name through ToString; bits that are equal share a name, so this agrees with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
