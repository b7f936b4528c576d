using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LazyIO;

namespace HaloMap
{
    // Originally StringID and it's placeholders are a read only class.
    // Although, since we're going to do this in real time, the ability
    // write the offset of the string you change the value to makes this
    // modification of XboxMap pretty trivial.
    public class StringList : List<HaloString>
    {
        private MapHeader header
        {
            get;
            set;
        }

        /// <summary>
        /// The header supplies where the string table starts and how many entries it holds.
        /// </summary>
        public StringList(MapHeader mapHeader)
        {
            header = mapHeader;
        }

        /// <summary>
        /// Reads StringsCount null-terminated strings laid end to end from StringsOffset. Each
        /// string's index is its position in this list.
        /// </summary>
        public void Read(EndianReader br)
        {
            br.Seek(header.StringsOffset);
            HaloString[] strings = new HaloString[header.StringsCount];

            for (int i = 0; i < strings.Length; i++)
            {
                strings[i] = new HaloString(i);
                strings[i].Read(br);
            }

            AddRange(strings);
        }
        /// <summary>
        /// Writes each string back at the offset it was read from, so the list's order and contents
        /// must still match what Read produced.
        /// </summary>
        public void Write( EndianWriter bw )
        {
            bw.Seek( header.StringsOffset );

            for (int i=0; i < this.Count ; i++)
            {
                this[i].Write( bw );
            }
        }
    }
    public class HaloString
    {
        private int Offset
        {
            get;
            set;
        }
        public short Index
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }

        public HaloString(int index)
        {
            Index = (short)index;
        }
        /// <summary>
        /// Records the start offset before reading, so that Write can return to it. The terminating
        /// zero character is consumed but not stored.
        /// </summary>
        public void Read(EndianReader br)
        {
            Offset = (int)br.BaseStream.Position;
            StringBuilder s = new StringBuilder();
            for (char c = br.ReadChar(); c != (char)0; c = br.ReadChar())
            {
                s.Append(c);
            }
            Value = s.ToString();
        }
        /// <summary>
        /// Writes the characters and the terminating zero at the original offset. A value longer
        /// than the one read will overwrite the strings that follow it.
        /// </summary>
        public void Write(EndianWriter bw)
        {
            bw.Seek(Offset);
            bw.Write(Value.ToCharArray());
            bw.Write((char)0);
        }
        public override string ToString()
        {
            return Value;
        }
    }
}
