/*
 * Holds one tag's index entry: ident, type, name, meta size, the raw meta offset and the map's
 * magic. MetaOffset turns the raw offset into a position in the stream by subtracting Magic. Open
 * copies the tag's meta bytes from that position into OriginalData, and Close releases that copy,
 * so Open must come before Close.
 */
using System;
using System.IO;

using LazyIO;

namespace HaloMap
{
    public class Tag
    {
        public string Type
        {
            get;
            private set;
        }
        public string Name
        {
            get;
            private set;
        }
        public int Ident
        {
            get;
            private set;
        }
        public int RawMetaOffset
        {
            get;
            private set;
        }
        public int MetaSize
        {
            get;
            private set;
        }
        public int Magic
        {
            get;
            private set;
        }
        public int MetaOffset
        {
            get
            {
                // For example, a raw offset of 0x5000 with Magic 0x1000 gives stream position
                // 0x4000.
                return RawMetaOffset - Magic;
            }
        }

        public Tag(int ident, int rawMetaOffset, int metaSize, int magic, string type, string name)
        {
            this.Ident = ident;
            RawMetaOffset = rawMetaOffset;
            MetaSize = metaSize;
            Magic = magic;
            Type = type;
            Name = name;
        }
        public MemoryStream OriginalData
        {
            get;
            private set;
        }

        public void Open(EndianReader er)
        {
            er.BaseStream.Position = MetaOffset;
            // The bytes are copied into their own MemoryStream, so later writes to the map stream
            // do not change OriginalData.
            OriginalData = new MemoryStream(er.ReadBytes(MetaSize));
        }
        public void Close()
        {
            // Close needs an earlier Open, because OriginalData is null before Open and again
            // after Close.
            OriginalData.Close();
            OriginalData = null;
        }
    }
}
