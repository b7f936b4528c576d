/*
 * Supplies one- and two-byte enum fields on top of a generic Enum base, plus Option, which pairs a
 * display name with a value.
 */
using System;
using LazyIO;

namespace HaloMap
{
    public class Enum8 : Enum<byte>
    {
        public sealed override int Size
        {
            get { return 1; }
        }

        public sealed override void Read(EndianReader br)
        {
            // ReadByte yields the raw stored number, unsigned from 0 to 255, which Update passes
            // to the base.
            Update(br.ReadByte());
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }

        public sealed override string ToString()
        {
            return "Enum8";
        }
    }

    public class Enum16 : Enum<short>
    {
        public sealed override int Size
        {
            get { return 2; }
        }

        public sealed override void Read(EndianReader br)
        {
            Update(br.ReadInt16());
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }

        public sealed override string ToString()
        {
            return "Enum16";
        }
    }

    public sealed class Option<T>
    {
        public string Name { get; private set; }

        public T Value { get; private set; }

        public Option(string name, T value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Formatting an option shows only its Name, which is what list controls display by
        /// default.
        /// </summary>
        public sealed override string ToString()
        {
            return Name;
        }
    }
}
