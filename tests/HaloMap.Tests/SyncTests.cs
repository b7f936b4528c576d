/*
 * Checks that Map.Sync sends only the bytes of a tag's meta that differ, as Setmem lines captured
 * from Console, while Meta.Sync sends the whole meta in one line. It also checks how MetaPPF
 * splits two byte streams of equal length into runs of changed bytes.
 */
using System;
using System.IO;
using System.Linq;
using LazyIO;
using Xunit;
using YeloDebug;
using static HaloMap.Tests.SampleMap;

namespace HaloMap.Tests
{
    public class SyncTests
    {
        /// <summary>
        /// The lines the console stand-in prints while the action runs.
        /// </summary>
        private static string[] Sent(Action action)
        {
            // Console.Out is restored in finally, so a failing action doesn't leave output
            // redirected for the tests that run after it.
            TextWriter console = Console.Out;
            StringWriter sent = new StringWriter();
            Console.SetOut(sent);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return sent.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void SyncSendsOnlyTheChangedRuns()
        {
            string path = WriteTemp();
            Map map = Load(path);
            Tag tag = map.Tags[1];
            // The tag is opened before the edit is saved, and Sync afterwards sends only what the
            // save changed.
            map.OpenTag(tag);
            Meta rifle = RetrieveWeapons(map)[0];
            // 2.5 to 3.75 changes byte 2; the last chunk's 1.0 to -1.5 changes the tag's last two bytes.
            Item<Float>(rifle, "RateOfFire").Update(3.75f);
            Item<Float>((Chunk)Item<System.Collections.IList>(rifle, "Magazines")[1], "ReloadTime").Update(-1.5f);
            map.Open();
            map.SaveChanges(rifle);
            map.Close();

            string[] sent = Sent(() => map.Sync(tag, new Xbox()));

            // 2.5f is 0x40200000 and 3.75f is 0x40700000, so only byte 2 changes, from 20 to 70.
            // 1.0f to -1.5f turns bytes 00 00 80 3F into 00 00 C0 BF, which changes bytes 58 and
            // 59 of the 60-byte meta (44 + 8 + 4 + 2), at 0x80061010 + 0x3A.
            Assert.Equal(new[] { "Setmem 0x80061012 70", "Setmem 0x8006104A C0BF" }, sent);

            using (EndianReader reader = new EndianReader(File.OpenRead(path)))
                sent = Sent(() => rifle.Sync(new Xbox(), reader));
            byte[] meta = File.ReadAllBytes(path).Skip(tag.MetaOffset).Take(tag.MetaSize).ToArray();
            // Meta.Sync sends every byte of the meta as read from the file, as one hex run
            // starting at the tag's address.
            Assert.Equal(new[] { "Setmem 0x80061010 " + BitConverter.ToString(meta).Replace("-", "") }, sent);
        }

        [Fact]
        public void MetaPPFFindsEveryChangedRun()
        {
            Func<byte[], EndianReader> reader = bytes => new EndianReader(new MemoryStream(bytes));
            byte[] original = { 1, 2, 3, 4, 5, 6 };

            MetaPPF none = new MetaPPF(reader(original), reader(new byte[] { 1, 2, 3, 4, 5, 6 }));
            MetaPPF runs = new MetaPPF(reader(original), reader(new byte[] { 9, 2, 8, 8, 5, 6 }));
            MetaPPF last = new MetaPPF(reader(original), reader(new byte[] { 1, 2, 3, 4, 5, 7 }));
            MetaPPF all = new MetaPPF(reader(original), reader(new byte[] { 0, 0, 0, 0, 0, 0 }));

            Assert.Empty(none);
            // Byte 1 is unchanged, so the differences split into a run at 0 and a run at 2.
            Assert.Equal(new[] { 0, 2 }, runs.Select(c => c.Offset));
            Assert.Equal(new[] { new byte[] { 9 }, new byte[] { 8, 8 } }, runs.Select(c => c.Data));
            Assert.Equal(5, last.Single().Offset);
            Assert.Equal(new byte[] { 7 }, last.Single().Data);
            // When every byte differs, a single run covers all six bytes.
            Assert.Equal(new byte[6], all.Single().Data);
        }
    }
}
