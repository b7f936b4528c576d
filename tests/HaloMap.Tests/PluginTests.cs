/*
 * Checks reading weapon meta from the sample map two ways: through the compiled weap.cs plugin and
 * through the XML layout in weap.xml. Each field is compared with the value SampleMap.Weapon
 * wrote. It also checks that RetrieveMeta gives null when no plugin applies.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LazyIO;
using Xunit;
using static HaloMap.Tests.SampleMap;

namespace HaloMap.Tests
{
    public class PluginTests
    {
        [Fact]
        public void RetrieveMetaReadsEveryFieldThroughTheCompiledPlugin()
        {
            Map map = Load(WriteTemp());

            Meta[] weapons = RetrieveWeapons(map);

            Meta rifle = weapons[0];
            // Both weapons' meta share one runtime type.
            Assert.Same(rifle.GetType(), weapons[1].GetType());
            Assert.Equal("HaloMap sample", rifle.Author);
            Assert.Equal("weap", rifle.TagClass);
            Assert.Equal("1", rifle.Version);
            // The expected values are what SampleMap.Weapon writes for the rifle: rate 2.5 and 60
            // rounds, then the fixed 1500, -3, 700, 1 and flags 5.
            Assert.Equal(2.5f, Item<Float>(rifle, "RateOfFire").Value);
            Assert.Equal(60, Item<Int>(rifle, "Rounds").Value);
            Assert.Equal(1500u, Item<UInt>(rifle, "Price").Value);
            Assert.Equal(-3, Item<Short>(rifle, "Grenades").Value);
            Assert.Equal(700, Item<UShort>(rifle, "Heat").Value);
            Assert.Equal(1, Item<Byte>(rifle, "Slot").Value);
            Assert.Equal(5, Item<BitMask8>(rifle, "Flags").Mask);
            Assert.Equal(2, Item<Enum16>(rifle, "Kind").Value);
            Assert.Equal(1, Item<StringID>(rifle, "Label").Index);
            Dependency model = Item<Dependency>(rifle, "Model");
            // The file stores the class bytes as "mtib", and they read back as "bitm".
            Assert.Equal("bitm", model.TType.Value);
            Assert.Equal(BitmapIdent, model.Value);
            Assert.Equal(PistolIdent, Item<Ident>(rifle, "Partner").Value);
            IList magazines = Item<IList>(rifle, "Magazines");
            Assert.Equal(2, magazines.Count);
            Assert.Equal(30, Item<Short>((Chunk)magazines[0], "Rounds").Value);
            Assert.Equal(12, Item<Short>((Chunk)magazines[1], "Rounds").Value);
            // Each chunk's float is 0.5 times its 1-based position, so the second magazine holds
            // 1.0.
            Assert.Equal(1.0f, Item<Float>((Chunk)magazines[1], "ReloadTime").Value);
            // The pistol has one magazine, of 8 rounds.
            Assert.Equal(8, Item<Short>((Chunk)((IList)Item<IList>(weapons[1], "Magazines"))[0], "Rounds").Value);
        }

        [Fact]
        public void RetrieveMetaGivesNullWithoutAUsablePlugin()
        {
            Map map = Load(WriteTemp());
            // The map is opened so RetrieveMeta can read from it; each case below must give null.
            map.Open();

            Assert.Null(map.RetrieveMeta(null));
            // Tags[0] is the scenario, and no meta comes back for it.
            Assert.Null(map.RetrieveMeta(map.Tags[0]));
            Assert.Null(map.RetrieveMeta(new Tag(1, 0, 0, 0, "<>", "empty")));
            Assert.Null(map.RetrieveMeta(new Tag(1, 0, 0, 0, "w/ea", "path")));
            map.Close();
        }

        [Fact]
        public void EntPluginReadsTheXmlLayout()
        {
            string path = WriteTemp();
            Map map = Load(path);

            EntPlugin plugin = RetrieveXmlRifle(path, map);

            Assert.Equal("HaloMap sample", plugin.Author);
            Assert.Equal("weap", plugin.TagClass);
            // Label takes bytes 20 to 23. The layout then gives the rest of the 44 bytes as one
            // item, "24", which is 20 bytes long, and it has no items for Model, Partner or
            // Magazines.
            Assert.Equal(new[] { "RateOfFire", "Rounds", "Price", "Grenades", "Heat", "Slot", "Flags", "Kind", "Label", "24" }, plugin.Items.Select(i => i.Name));
            // Only "true" makes a field visible: Heat says "True" and unused says nothing.
            Assert.Equal(new[] { "Heat", "24" }, plugin.Items.Where(i => !i.Visible).Select(i => i.Name));
            Assert.Equal(20, plugin.Items[9].Size);
            Assert.Equal(2.5f, Item<Float>(plugin, "RateOfFire").Value);
            Assert.Equal(700, Item<UShort>(plugin, "Heat").Value);
            Assert.Equal(5, Item<BitMask8>(plugin, "Flags").Mask);
            Assert.Equal(2, Item<Enum16>(plugin, "Kind").Value);
            Assert.Equal(1, Item<StringID>(plugin, "Label").Index);

            // The plugin file is not held open once read.
            string xml = Path.GetTempFileName();
            File.Copy(Path.Combine(Application.StartupPath, "plugins", "weap.xml"), xml, true);
            new EntPlugin(xml);
            // Overwriting the copy right after the constructor would fail if the constructor still
            // held the file open.
            File.WriteAllText(xml, "<plugin/>");
        }
    }
}
