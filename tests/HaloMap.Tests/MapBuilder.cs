using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace HaloMap.Tests
{
    /// <summary>
    /// Writes a small synthetic map laid out as MapHeader, MapIndex and TagList read it: the
    /// 2048-byte header, the index header and its 16-byte tag entries, the metas, the tag paths
    /// and the strings. The first tag must not be an sbsp, whose meta uses the primary magic.
    /// </summary>
    public class MapBuilder
    {
        public const int IndexOffset = 2048;
        public const int PrimaryMagicConstant = 0x20000000;
        /// <summary>
        /// Chosen so that the index pointer written below comes out as 0x20000000: 2080 +
        /// PrimaryMagic.
        /// </summary>
        public const int PrimaryMagic = PrimaryMagicConstant - (IndexOffset + 32);
        public const uint SecondaryBase = 0x80061000;

        private readonly List<Tuple<string, string, int, Func<int, byte[]>>> tags = new List<Tuple<string, string, int, Func<int, byte[]>>>();

        public string Name { get; set; }
        public List<string> Strings { get; private set; }

        public MapBuilder(string name)
        {
            Name = name;
            Strings = new List<string>();
        }

        /// <summary>
        /// The meta is built from the address it gets in memory, so that it can point into itself.
        /// </summary>
        public void AddTag(string type, string name, int ident, Func<int, byte[]> meta)
        {
            tags.Add(Tuple.Create(type, name, ident, meta));
        }

        public static byte[] Bytes(Action<BinaryWriter> write)
        {
            MemoryStream ms = new MemoryStream();
            write(new BinaryWriter(ms));
            return ms.ToArray();
        }

        public void Write(string path)
        {
            int count = tags.Count;
            // With 5 tags the metas start at 2048 + 32 + 16 × 5 = 2160.
            int metaStart = IndexOffset + 32 + 16 * count;
            // Chosen so that the first meta's raw pointer is exactly SecondaryBase; unchecked
            // because the address is negative as an int.
            int secondaryMagic = unchecked((int)SecondaryBase - metaStart);
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            // Reserves header and index as zeros; they are filled in once every offset is known.
            w.Write(new byte[metaStart]);

            int[] raws = new int[count];
            int[] sizes = new int[count];
            for (int i = 0; i < count; i++)
            {
                // A meta read through the primary magic must not come first (see the class
                // summary).
                int magic = tags[i].Item1 == "sbsp" ? PrimaryMagic : secondaryMagic;
                raws[i] = unchecked((int)ms.Position + magic);
                byte[] meta = tags[i].Item4(raws[i]);
                sizes[i] = meta.Length;
                w.Write(meta);
                // Every meta, and the path and string tables after them, start on a 4-byte
                // boundary.
                Pad(w);
            }
            int fileTableOffset = (int)ms.Position;
            foreach (var tag in tags)
                w.Write(Encoding.ASCII.GetBytes(tag.Item2 + "\0"));
            int fileTableSize = (int)ms.Position - fileTableOffset;
            Pad(w);
            int stringsOffset = (int)ms.Position;
            foreach (string s in Strings)
                w.Write(Encoding.ASCII.GetBytes(s + "\0"));
            int stringsSize = (int)ms.Position - stringsOffset;
            Pad(w);

            w.Seek(IndexOffset, SeekOrigin.Begin);
            w.Write(PrimaryMagicConstant);
            w.Write(count);
            w.Write(IndexOffset + 32 + PrimaryMagic);
            w.Write(tags[0].Item3);
            w.Write(tags[0].Item3);
            w.Write(0);
            w.Write(count);
            w.Write(Encoding.ASCII.GetBytes("sgat"));
            for (int i = 0; i < count; i++)
            {
                // Reversed to match how TagType reads a type.
                char[] type = tags[i].Item1.ToCharArray();
                Array.Reverse(type);
                w.Write(Encoding.ASCII.GetBytes(type));
                w.Write(tags[i].Item3);
                w.Write(raws[i]);
                w.Write(sizes[i]);
            }

            // Put seeks back to absolute positions, so ms.Length here is already the final file
            // size.
            Put(w, 0, Encoding.ASCII.GetBytes("head"));
            Put(w, 4, 8);
            Put(w, 8, (int)ms.Length);
            Put(w, 16, IndexOffset);
            Put(w, 20, metaStart - IndexOffset);
            Put(w, 24, fileTableOffset - metaStart);
            Put(w, 356, Strings.Count);
            Put(w, 360, stringsSize);
            Put(w, 368, stringsOffset);
            Put(w, 408, Encoding.ASCII.GetBytes(Name));
            Put(w, 444, Encoding.ASCII.GetBytes(tags[0].Item2));
            Put(w, 704, count);
            Put(w, 708, fileTableOffset);
            Put(w, 712, fileTableSize);
            Put(w, 716, fileTableOffset + fileTableSize);
            Put(w, 2044, Encoding.ASCII.GetBytes("foot"));
            File.WriteAllBytes(path, ms.ToArray());
        }

        /// <summary>
        /// Writes zeros up to the next multiple of 4; writes nothing when already aligned.
        /// </summary>
        private static void Pad(BinaryWriter w)
        {
            while (w.BaseStream.Position % 4 != 0)
                w.Write((byte)0);
        }

        private static void Put(BinaryWriter w, int position, int value)
        {
            Put(w, position, BitConverter.GetBytes(value));
        }

        private static void Put(BinaryWriter w, int position, byte[] value)
        {
            w.Seek(position, SeekOrigin.Begin);
            w.Write(value);
        }
    }
}
