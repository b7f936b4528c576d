/*
 * Holds a repeated chunk field: an 8-byte count and pointer stored in place, plus a list of T
 * chunks that are read from and written to the position the pointer gives once Magic is
 * subtracted. Because it is itself an IMetaItem, it sits in a Chunk's Items and can nest to any
 * depth.
 */
using System;
using System.Collections.Generic;
using LazyIO;

namespace HaloMap
{
    public sealed class Reflexive<T> : List<T>, IMetaItem, IMagicReadWrite where T : Chunk
    {
        private const int ChunksAllowed = 1000000;

        public int ChunkCount { get; set; }
        public int Offset { get; set; }
        /// <summary>
        /// Example: an Offset of 5000 with a Magic of 3000 places the chunks at stream position
        /// 2000.
        /// </summary>
        public int Translation { get { return Offset - Magic; } }
        public int Magic { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Visible { get; set; }
        public int Size { get { return 8 + GetSize(); } }

        private int GetSize()
        {
            int size = 0;
            foreach (T item in this)
            {
                size += item.Size;
            }
            return size;
        }
        public void Read(EndianReader br)
        {
            ChunkCount = br.ReadInt32();
            Offset = br.ReadInt32();
            // Counts above the limit throw, while a zero or negative count leaves the list as it
            // was and reads nothing more.
            if (ChunkCount > ChunksAllowed) throw new Exception(string.Format("Reflexive Chunk Size Over {0}..  Check your plugin", ChunksAllowed));
            if (ChunkCount > 0)
            {
                long pos = br.BaseStream.Position;
                br.BaseStream.Position = Translation;
                this.Clear();
                for (int i = 0; i < ChunkCount; i++)
                {
                    T item = (T)Activator.CreateInstance(typeof(T));
                    item.Read(br, Magic);
                    this.Add(item);
                }
                // The position is restored to just after the 8-byte header, so the enclosing chunk
                // continues with its next field.
                br.BaseStream.Position = pos;
            }
        }
        public void Read(EndianReader br, int magic)
        {
            Magic = magic;
            Read(br);
        }
        public void Write(EndianWriter bw)
        {
            bw.Write(ChunkCount);
            bw.Write(Offset);
            if (ChunkCount > 0)
            {
                long pos = bw.BaseStream.Position;
                bw.BaseStream.Position = Translation;
                foreach (T item in this)
                {
                    item.Write(bw);
                }
                bw.BaseStream.Position = pos;
            }
        }
        public override string ToString()
        {
            if(string.IsNullOrEmpty(Description))
                return Name;
            else
                return Name + " {" + Description + "}";
        }
    }
}
