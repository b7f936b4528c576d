using System;
using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Four bytes on disk: a two-byte index, one filler byte, then a one-byte length.
    /// </summary>
    public sealed class StringID : MetaItemBase
    {
        public short Index { get; private set; }

        private byte Length { get; set; }

        public void Update(short index, byte length)
        {
            this.Index = index;
            this.Length = length;
        }

        public sealed override void Read(EndianReader br)
        {
            Index = br.ReadInt16();

            #region Weird Values
            // Makes no sense whatsoever but the values below are always the same
            // 0 since we're dealing with 4-byte chunks of data rather than 6-byte
            br.ReadByte();
            #endregion

            // Length is read after the filler byte, so the byte order must match Write.
            Length = br.ReadByte();
        }

        public sealed override void Write(EndianWriter bw)
        {
            bw.Write(Index);

            #region Weird Values
            // Makes no sense whatsoever but the values below are always the same
            // 0 since we're dealing with 4-byte chunks of data rather than 6-byte
            bw.Write(byte.MinValue);
            #endregion

            bw.Write(Length);
        }
    }
}
