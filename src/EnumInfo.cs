/*
 * Enum<T> holds one value and a list of named options. Subclasses fill that list by overriding
 * AddOptions, which the base constructor calls. Enum32 reads and writes the value as a 4-byte int
 * through the endian reader and writer.
 */
using System;
using System.Collections.Generic;
using LazyIO;

namespace HaloMap
{
    public abstract class Enum<T> : MetaItemBase
    {
        public T Value
        {
            get;
            private set;
        }

        public List<Option<T>> Options
        {
            get;
            private set;
        }

        public Enum()
        {
            Options = new List<Option<T>>();
            // This runs inside the base constructor, before the body of any subclass constructor.
            // An override can therefore add only fixed options and cannot use fields that those
            // constructors set.
            AddOptions();
        }

        protected virtual void AddOptions()
        {
        }
        protected void AddOption(string name, T value)
        {
            Options.Add(new Option<T>(name, value));
        }

        /// <summary>
        /// The value is stored as given and is not checked against Options.
        /// </summary>
        public void Update(T value)
        {
            Value = value;
        }
    }
    public class Enum32 : Enum<int>
    {
        public sealed override int Size { get { return 4; } }

        public sealed override void Read(EndianReader br)
        {
            Update(br.ReadInt32());
        }
        public sealed override void Write(EndianWriter bw)
        {
            bw.Write(Value);
        }

        public sealed override string ToString()
        {
            return "Enum32";
        }
    }
}
