/*
 * Checks writing back to the sample map. SaveChanges writes the edited fields and chunks of the
 * rifle's meta, Header and Strings write back their own parts, and Resign stores an XOR checksum.
 * Each test reloads from the path, so the checks see what reached the file rather than the objects
 * in memory.
 */
using System.Collections;
using System.IO;
using System.Linq;
using LazyIO;
using Xunit;
using static HaloMap.Tests.SampleMap;

namespace HaloMap.Tests
{
    public class SaveTests
    {
        [Fact]
        public void SaveChangesWritesEveryFieldAndChunkBack()
        {
            string path = WriteTemp();
            Map map = Load(path);
            Meta rifle = RetrieveWeapons(map)[0];
            Item<Float>(rifle, "RateOfFire").Update(3.75f);
            Item<Enum16>(rifle, "Kind").Update(3);
            Item<BitMask8>(rifle, "Flags").Update(6);
            // Index 3 is "assault"; the test checks it back by index only.
            Item<StringID>(rifle, "Label").Update(3, 7);
            Item<Ident>(rifle, "Partner").Update(-1);
            IList magazines = Item<IList>(rifle, "Magazines");
            Item<Short>((Chunk)magazines[1], "Rounds").Update(45);

            map.Open();
            map.SaveChanges(rifle);
            map.Close();

            // A fresh Map is loaded from the path, so the values come from the file.
            Meta saved = RetrieveWeapons(Load(path))[0];
            Assert.Equal(3.75f, Item<Float>(saved, "RateOfFire").Value);
            Assert.Equal(3, Item<Enum16>(saved, "Kind").Value);
            Assert.Equal(6, Item<BitMask8>(saved, "Flags").Mask);
            Assert.Equal(3, Item<StringID>(saved, "Label").Index);
            Assert.Equal(-1, Item<Ident>(saved, "Partner").Value);
            // Untouched fields, such as Model and the first magazine, must survive the write
            // unchanged.
            Assert.Equal("bitm", Item<Dependency>(saved, "Model").TType.Value);
            Assert.Equal(45, Item<Short>((Chunk)Item<IList>(saved, "Magazines")[1], "Rounds").Value);
            Assert.Equal(30, Item<Short>((Chunk)Item<IList>(saved, "Magazines")[0], "Rounds").Value);
        }

        [Fact]
        public void HeaderAndStringsAreWrittenBackAsRead()
        {
            string path = WriteTemp();
            byte[] before = File.ReadAllBytes(path);
            Map map = Load(path);
            map.Header.FilesIndexOffset = 0x1234;
            map.Strings[1].Value = "RIFLE";
            // One string is changed in case only and one gets a shorter value than the one read.
            map.Strings[3].Value = "ar";

            using (EndianWriter writer = new EndianWriter(File.OpenWrite(path)))
            {
                map.Header.Write(writer);
                map.Strings.Write(writer);
            }

            Map saved = Load(path);
            Assert.Equal(0x1234, saved.Header.FilesIndexOffset);
            Assert.Equal(new[] { "default", "RIFLE", "pistol", "ar" }, saved.Strings.Select(s => s.Value));
            byte[] after = File.ReadAllBytes(path);
            // Within the first 2048 bytes, only bytes 716 to 719 may change; every byte before and
            // after that span must come back as it was.
            Assert.Equal(before.Take(716), after.Take(716));
            Assert.Equal(before.Skip(720).Take(2048 - 720), after.Skip(720).Take(2048 - 720));
        }

        [Fact]
        public void ResignStoresTheXorOfTheWordsAfterTheHeader()
        {
            string path = WriteTemp();
            Map map = Load(path);

            map.Resign();
            byte[] bytes = File.ReadAllBytes(path);
            int expected = 0;
            // XOR of every whole four-byte word from offset 2048 to the end of the file.
            for (int i = 2048; i + 4 <= bytes.Length; i += 4)
                expected ^= System.BitConverter.ToInt32(bytes, i);
            // A zero checksum would make the check below pass even if nothing had been written.
            Assert.NotEqual(0, expected);
            Assert.Equal(expected, System.BitConverter.ToInt32(bytes, 720));

            // Up to three bytes past the last whole word are left out.
            using (FileStream file = new FileStream(path, FileMode.Append))
                file.Write(new byte[] { 1, 2, 3 }, 0, 3);
            map.Resign();
            // After appending three bytes the file ends in a partial word, which the checksum
            // leaves out, so the stored value stays the same.
            Assert.Equal(expected, System.BitConverter.ToInt32(File.ReadAllBytes(path), 720));
        }
    }
}
