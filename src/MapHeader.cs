/*
 * Describes the map file header as LazyIO fields with fixed byte widths given by SizeAttribute.
 * Read and Write always move the stream to position 0 and then hand the fields to the LazyIO base.
 * The public properties expose the offsets and counts that other code uses to find the index, the
 * file table and the string table. The setters change the field through Update, so a later Write
 * stores the new value.
 */
using System;
using LazyIO;


namespace HaloMap
{
    public class MapHeader : LazyIO.LazyIO
    {
        [SizeAttribute(4)]
        LazyIO.String head;

        Int version;
        Int filesize;
        Int zero;
        Int indexHeaderOffset;
        Int indexHeaderSize;
        Int metaSize;
        Int nonRawSize;

        [SizeAttribute(32)]
        LazyIO.String mapOrigin;

        [SizeAttribute(224)]
        Unused unknown1;

        [SizeAttribute(32)]
        LazyIO.String buildDate;

        MapType mapType;

        [SizeAttribute(16)]
        Unused unknown2;

        Int fileStringsSize;
        Int fileStringsOffset;
        Int unknown4;
        Int string128Offset;

        Int stringsCount;
        Int stringTableSize;
        Int stringTableIndexOffset;
        Int stringTableOffset;

        [SizeAttribute(36)]
        Unused unknown5;

        [SizeAttribute(36)]
        LazyIO.String mapName;

        [SizeAttribute(256)]
        LazyIO.String scenarioPath;

        Int unknown;

        // End of file/"folder" table
        Int fileTableCount;
        Int fileTableOffset;
        Int fileTableSize;
        Int filesIndexOffset;

        Int signature;

        [SizeAttribute(1320)]
        Unused zero3;

        [SizeAttribute(4)]
        LazyIO.String foot;

        public int IndexOffset
        {
            // Reads and writes go through the Int field, so the header stays the one place where
            // this offset is held.
            get { return indexHeaderOffset.Value; }
            set { indexHeaderOffset.Update(value); }
        }

        public int FileTableSize
        {
            get { return fileTableSize.Value; }
            set { fileTableSize.Update(value); }
        }
        public int FileTableOffset
        {
            get { return fileTableOffset.Value; }
            set { fileTableOffset.Update(value); }
        }
        public int FilesIndexOffset
        {
            get { return filesIndexOffset.Value; }
            set { filesIndexOffset.Update(value); }
        }

        public int MetaStart
        {
            get
            {
                // The meta starts right after the index header. For example, an index offset of
                // 0x10000 and a size of 0x20 give 0x10020.
                return indexHeaderOffset.Value + indexHeaderSize.Value;
            }
        }

        public int StringsOffset
        {
            get { return stringTableOffset.Value; }
            set { stringTableOffset.Update(value); }
        }
        public int StringsCount
        {
            get { return stringsCount.Value; }
            set { stringsCount.Update(value); }
        }

        public string InternalName
        {
            // The name comes from the fixed 36-byte mapName field through its own ToString.
            get { return mapName.ToString(); }
        }

        public override void Read(EndianReader br)
        {
            // Resetting the position lets the header be read correctly even after other reads have
            // moved the stream.
            br.BaseStream.Position = 0;
            base.Read(br);
        }
        public override void Write(EndianWriter bw)
        {
            // Writing also starts at 0, so the header overwrites the start of the stream in place.
            bw.BaseStream.Position = 0;
            base.Write(bw);
        }

        /// <summary>
        /// The map type is stored as a 4-byte enum with five named values, 0 to 4.
        /// </summary>
        public class MapType : Enum32
        {
            protected override void AddOptions()
            {
                this.AddOption("Single Player", 0);
                this.AddOption("Multiplayer", 1);
                this.AddOption("Shared", 2);
                this.AddOption("SP Shared", 3);
                this.AddOption("Mainmenu", 4);
            }
        }
    }
}
