/*
 * Reads and writes tag references: a four-character tag type followed by a 32-bit identifier, with
 * Dependency reusing Ident for the identifier part.
 */
using System;
using LazyIO;

namespace HaloMap
{
    public sealed class TagType : MetaItemBase
    {
        public string Value { get; private set; }

        public sealed override void Read(EndianReader br)
        {
            // Reads four characters using little-endian ordering.
            Value = new string(br.ReadChars(4, LazyIO.EndianType.LittleEndian));
        }

        /// <summary>
        /// Writes Value's characters in reverse order, e.g. "abcd" goes out as d, c, b, a.
        /// </summary>
        public override void Write(EndianWriter bw)
        {
            char[] chars = Value.ToCharArray();
            Array.Reverse(chars);
            bw.Write(chars);
        }
    }

    public class Ident : MetaItemBase
    {
        public override int Size
        {
            get { return 4; }
        }

        public int Value { get; protected set; }

        public void Update(int id)
        {
            Value = id;
        }

        public override void Read(EndianReader br)
        {
            Value = br.ReadInt32();
        }

        public override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }

        public override string ToString()
        {
            return "Ident";
        }
    }

    public sealed class Dependency : Ident
    {
        /// <summary>
        /// Four bytes of tag type plus Ident's four-byte value.
        /// </summary>
        public sealed override int Size
        {
            get { return 8; }
        }

        public TagType TType { get; private set; }

        public Dependency()
        {
            TType = new TagType();
        }

        /// <summary>
        /// The tag type comes first. Write keeps the same order, and swapping either side would
        /// pair the wrong bytes with each part.
        /// </summary>
        public sealed override void Read(EndianReader br)
        {
            TType.Read(br);
            base.Read(br);
        }

        public sealed override void Write(EndianWriter bw)
        {
            TType.Write(bw);
            base.Write(bw);
        }

        public override string ToString()
        {
            return "Dependency";
        }
    }
}
