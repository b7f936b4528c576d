using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LazyIO;

namespace HaloMap.Tests
{
    /// <summary>
    /// The sample map of the tests and of examples\MapViewer\sample.map: a scenario, two weapons
    /// laid out as plugins\weap.cs reads them, a bitmap and an sbsp.
    /// </summary>
    public static class SampleMap
    {
        public const int ScenarioIdent = unchecked((int)0xE1740000);
        public const int RifleIdent = unchecked((int)0xE1750001);
        public const int PistolIdent = unchecked((int)0xE1760002);
        public const int BitmapIdent = unchecked((int)0xE1770003);
        public const int BspIdent = unchecked((int)0xE1780004);
        public static readonly string[] Strings = { "default", "rifle", "pistol", "assault" };

        public static MapBuilder Create()
        {
            MapBuilder map = new MapBuilder("sample");
            map.Strings.AddRange(Strings);
            map.AddTag("scnr", @"levels\sample\sample", ScenarioIdent, raw => new byte[16]);
            map.AddTag("weap", @"objects\weapons\rifle\rifle", RifleIdent, raw => Weapon(raw, 2.5f, 60, 2, 1, PistolIdent, 30, 12));
            map.AddTag("weap", @"objects\weapons\pistol\pistol", PistolIdent, raw => Weapon(raw, 1.0f, 12, 1, 2, -1, 8));
            map.AddTag("bitm", @"objects\weapons\rifle\bitmaps\rifle", BitmapIdent, raw => new byte[8]);
            map.AddTag("sbsp", @"levels\sample\sample_bsp", BspIdent, raw => new byte[16]);
            return map;
        }

        /// <summary>
        /// Writes the sample map to a new temporary file and gives its path.
        /// </summary>
        public static string WriteTemp()
        {
            string path = Path.GetTempFileName();
            Create().Write(path);
            return path;
        }

        public static Map Load(string path)
        {
            Map map = new Map(path);
            map.Load();
            return map;
        }

        /// <summary>
        /// The rifle's and the pistol's meta, read through plugins\weap.cs.
        /// </summary>
        public static Meta[] RetrieveWeapons(Map map)
        {
            map.Open();
            Meta[] weapons = { map.RetrieveMeta(map.Tags[1]), map.RetrieveMeta(map.Tags[2]) };
            map.Close();
            return weapons;
        }

        /// <summary>
        /// The rifle's meta, read through plugins\weap.xml.
        /// </summary>
        public static EntPlugin RetrieveXmlRifle(string path, Map map)
        {
            EntPlugin plugin = new EntPlugin(Path.Combine(Application.StartupPath, "plugins", "weap.xml"));
            using (EndianReader reader = new EndianReader(File.OpenRead(path)))
                plugin.Update(map.Tags[1], reader);
            return plugin;
        }

        public static T Item<T>(LazyIO.LazyIO meta, string name)
        {
            return (T)meta.Items.First(item => item.Name == name);
        }

        /// <summary>
        /// 44 bytes of fields, then a Magazine chunk of 8 bytes for each count of rounds given.
        /// </summary>
        public static byte[] Weapon(int raw, float rate, int rounds, short kind, short label, int partner, params short[] magazines)
        {
            return MapBuilder.Bytes(w =>
            {
                w.Write(rate);
                w.Write(rounds);
                w.Write(1500u);
                w.Write((short)-3);
                w.Write((ushort)700);
                w.Write((byte)1);
                w.Write((byte)0x05);
                w.Write(kind);
                w.Write(label);
                w.Write((byte)0);
                w.Write((byte)Strings[label].Length);
                w.Write(Encoding.ASCII.GetBytes("mtib"));
                w.Write(BitmapIdent);
                w.Write(partner);
                w.Write(magazines.Length);
                w.Write(raw + 44);
                for (int i = 0; i < magazines.Length; i++)
                {
                    w.Write(magazines[i]);
                    w.Write((short)(i + 1));
                    w.Write(0.5f * (i + 1));
                }
            });
        }
    }
}
