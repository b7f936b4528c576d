/*
 * Reads a map's index block at the offset given by MapHeader and derives two magic values from it.
 * PrimaryMagic comes from the first index field, and SecondaryMagic from a value found inside the
 * object index.
 */
using System;
using LazyIO;

namespace HaloMap
{
    public class MapIndex : LazyIO.LazyIO
    {
        private Int primaryMagicConstant;
        private Int tagListCount;
        private Int objectIndexPointer;
        private Ident scenarioID;
        private Ident firstIdent;
        private Int unknown;
        private Int objectCount;
        [Size(4)]
        private LazyIO.String tags;

        private MapHeader header;
        private int secondaryMagicConstant;

        public int ObjectIndexOffset
        {
            get
            {
                return objectIndexPointer.Value - PrimaryMagic;
            }
        }

        public int ObjectCount
        {
            get
            {
                return objectCount.Value;
            }
        }

        public int PrimaryMagic
        {
            get
            {
                // e.g. a stored constant of 0x1000 with IndexOffset 0x200 gives 0x1000 - 0x220 =
                // 0xDE0.
                return primaryMagicConstant.Value - (header.IndexOffset + 32);
            }
        }

        public int SecondaryMagic
        {
            get
            {
                return secondaryMagicConstant - header.MetaStart;
            }
        }

        public MapIndex(MapHeader header)
        {
            this.header = header;
        }

        public override void Read(EndianReader br)
        {
            br.BaseStream.Position = header.IndexOffset;
            // The seek below reads objectIndexPointer and primaryMagicConstant through
            // ObjectIndexOffset, so it has to follow base.Read.
            base.Read(br);

            // get secondary pointer for magic constant
            br.BaseStream.Position = ObjectIndexOffset + 8;
            secondaryMagicConstant = br.ReadInt32();
        }
    }
}
