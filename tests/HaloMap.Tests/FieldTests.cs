using System;
using System.IO;
using System.Linq;
using System.Text;
using LazyIO;
using Xunit;

namespace HaloMap.Tests
{
    public class FieldTests
    {
        /// <summary>
        /// Reads the bytes into the field, checks that it writes the same bytes back, and gives it.
        /// </summary>
        private static T RoundTrip<T>(T item, byte[] bytes) where T : IMetaItem
        {
            item.Read(new EndianReader(new MemoryStream(bytes)));
            MemoryStream written = new MemoryStream();
            item.Write(new EndianWriter(written));
            Assert.Equal(bytes, written.ToArray());
            // Size must match the bytes read, so text fields report their full fixed width.
            Assert.Equal(bytes.Length, item.Size);
            return item;
        }

        private static byte[] Text(Encoding encoding, string text, int size)
        {
            byte[] bytes = new byte[size];
            encoding.GetBytes(text, 0, text.Length, bytes, 0);
            return bytes;
        }

        [Fact]
        public void FieldTypesWriteBackTheBytesTheyRead()
        {
            Assert.Equal(0x81, RoundTrip(new Enum8(), new byte[] { 0x81 }).Value);
            // Fields read little endian: FE FF is -2, and 1 2 3 4 is 0x04030201.
            Assert.Equal(-2, RoundTrip(new Enum16(), new byte[] { 0xFE, 0xFF }).Value);
            Assert.Equal(0x04030201, RoundTrip(new Enum32(), new byte[] { 1, 2, 3, 4 }).Value);
            Assert.Equal(0x81, RoundTrip(new BitMask8(), new byte[] { 0x81 }).Mask);
            Assert.Equal(-32768, RoundTrip(new BitMask16(), new byte[] { 0, 0x80 }).Mask);
            Assert.Equal(int.MinValue + 1, RoundTrip(new BitMask32(), new byte[] { 1, 0, 0, 0x80 }).Mask);
            Assert.Equal(3, RoundTrip(new StringID(), new byte[] { 3, 0, 0, 7 }).Index);
            Assert.Equal(SampleMap.RifleIdent, RoundTrip(new Ident(), new byte[] { 1, 0, 0x75, 0xE1 }).Value);
            // A tag type is stored with its characters reversed.
            Assert.Equal("weap", RoundTrip(new TagType(), Encoding.ASCII.GetBytes("paew")).Value);
            // A dependency is a reversed tag type followed by a 4-byte ident.
            Dependency dependency = RoundTrip(new Dependency(), new byte[] { 0x6D, 0x74, 0x69, 0x62, 3, 0, 0x77, 0xE1 });
            Assert.Equal("bitm", dependency.TType.Value);
            Assert.Equal(SampleMap.BitmapIdent, dependency.Value);
            Assert.Equal("rifle", RoundTrip(new String32(0), Text(Encoding.ASCII, "rifle", 32)).Value);
            Assert.Equal("levels", RoundTrip(new String256(0), Text(Encoding.ASCII, "levels", 256)).Value);
            // Unicode fields hold UTF-16, two bytes per character.
            Assert.Equal("Rifle", RoundTrip(new Unicode64(64), Text(Encoding.Unicode, "Rifle", 64)).Value);
            Assert.Equal("Rifle", RoundTrip(new Unicode256(0), Text(Encoding.Unicode, "Rifle", 256)).Value);
        }

        [Fact]
        public void TextFieldsKeepTheirSize()
        {
            Unicode64 unicode = new Unicode64(64);
            String32 ascii = new String32(0);
            // 40 characters are more than either field holds; the write is cut to the field's
            // size.
            unicode.Update(new string('x', 40));
            ascii.Update(new string('x', 40));
            MemoryStream written = new MemoryStream();
            EndianWriter writer = new EndianWriter(written);

            unicode.Write(writer);
            ascii.Write(writer);
            unicode.Update("short");
            unicode.Write(writer);

            // 64 + 32 + 64 = 160: each write gives the field's fixed width, whatever the text.
            Assert.Equal(64 + 32 + 64, written.Length);
            // A shorter text is zero-padded, so nothing of the earlier 40 characters remains.
            Assert.Equal(Text(Encoding.Unicode, "short", 64), written.ToArray().Skip(96).ToArray());
        }
    }
}
