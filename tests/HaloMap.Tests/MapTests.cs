/*
 * Checks what Map.Load reads from the sample map built by MapBuilder: the header fields, the index
 * count and offsets, the string list, and each tag's type, name, ident and meta span. It then
 * checks the tag tree and the lookups built over the tags. The last test uses
 * BiDirectionalHashtable on its own to show that re-pairing either side drops the old partner.
 */
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace HaloMap.Tests
{
    public class MapTests
    {
        [Fact]
        public void LoadReadsHeaderIndexStringsAndTags()
        {
            Map map = SampleMap.Load(SampleMap.WriteTemp());

            Assert.Equal("sample", map.Header.InternalName);
            Assert.Equal(MapBuilder.IndexOffset, map.Header.IndexOffset);
            // SampleMap.Create adds five tags in the order scenario, rifle, pistol, bitmap, sbsp,
            // and Tags keeps that order.
            Assert.Equal(5, map.Index.ObjectCount);
            Assert.Equal(MapBuilder.IndexOffset + 32, map.Index.ObjectIndexOffset);
            Assert.Equal(SampleMap.Strings, map.Strings.Select(s => s.Value));
            // TagTypes holds each type once, sorted, rather than in the order the tags were added
            // (scnr, weap, weap, bitm, sbsp).
            Assert.Equal(new[] { "bitm", "sbsp", "scnr", "weap" }, map.Tags.TagTypes);

            // Meta is expected right after the 32-byte index header and five 16-byte entries:
            // IndexOffset + 32 + 80.
            int metaStart = MapBuilder.IndexOffset + 32 + 16 * 5;
            Tag scenario = map.Tags[0];
            Assert.Equal("scnr", scenario.Type);
            Assert.Equal(@"levels\sample\sample", scenario.Name);
            Assert.Equal(SampleMap.ScenarioIdent, scenario.Ident);
            Assert.Equal(metaStart, scenario.MetaOffset);
            // The scenario's stored pointer equals SecondaryBase itself, while its file offset is
            // metaStart.
            Assert.Equal(unchecked((int)MapBuilder.SecondaryBase), scenario.RawMetaOffset);
            Assert.Equal(16, scenario.MetaSize);

            Tag rifle = map.Tags[1];
            Assert.Equal(metaStart + 16, rifle.MetaOffset);
            // The rifle follows the 16 bytes of scenario meta, and its size is 60 = 44 bytes of
            // fields plus two 8-byte magazine chunks.
            Assert.Equal(60, rifle.MetaSize);

            // The sbsp's pointer goes through the primary magic, the others through the secondary.
            Tag bsp = map.Tags[4];
            Assert.Equal("sbsp", bsp.Type);
            Assert.Equal(MapBuilder.PrimaryMagic, bsp.Magic);
            // The bitmap's meta is 8 bytes long, so the sbsp starts 8 bytes after it.
            Assert.Equal(map.Tags[3].MetaOffset + 8, bsp.MetaOffset);
        }

        [Fact]
        public void TreeAndLookupsFindTheTags()
        {
            Map map = SampleMap.Load(SampleMap.WriteTemp());
            TreeView tree = new TreeView();

            map.Tags.LoadTreeView(tree);

            TreeNode root = tree.Nodes[0];
            Assert.Equal("sample", root.Text);
            // The root is named by the header's internal name, and the type nodes under it come
            // sorted alphabetically.
            Assert.Equal(new[] { "bitm", "sbsp", "scnr", "weap" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode weapons = root.Nodes[3];
            // Names under a type node are sorted too, so the pistol comes before the rifle.
            Assert.Equal(new[] { @"objects\weapons\pistol\pistol", @"objects\weapons\rifle\rifle" }, weapons.Nodes.Cast<TreeNode>().Select(n => n.Text));

            Tag pistol = map.Tags.FindTag(weapons.Nodes[0]);
            Assert.Equal(SampleMap.PistolIdent, pistol.Ident);
            Assert.Same(weapons.Nodes[0], map.Tags.FindTreeNode(pistol));
            // Only tag nodes map back to a tag; a type node and the root give null.
            Assert.Null(map.Tags.FindTag(weapons));
            Assert.Null(map.Tags.FindTag(root));

            Assert.Same(pistol, map.Tags.FindTag(SampleMap.PistolIdent));
            Assert.Null(map.Tags.FindTag(12345));
            Assert.Same(pistol, map.Tags.FindTag("weap", @"objects\weapons\pistol\pistol"));
            Assert.Null(map.Tags.FindTag("bitm", @"objects\weapons\pistol\pistol"));
            // Any offset from MetaOffset to MetaOffset + MetaSize - 1 finds the pistol. One past
            // the end already lies in the next tag's meta, and offset 0 lies in no tag.
            Assert.Same(pistol, map.Tags.FindTagByOffset(pistol.MetaOffset + pistol.MetaSize - 1));
            Assert.NotSame(pistol, map.Tags.FindTagByOffset(pistol.MetaOffset + pistol.MetaSize));
            Assert.Null(map.Tags.FindTagByOffset(0));
            // Unlike the tree, GetAllTagsOfType gives names in tag order, and it gives null rather
            // than an empty result for a type with no tags.
            Assert.Equal(new[] { @"objects\weapons\rifle\rifle", @"objects\weapons\pistol\pistol" }, map.Tags.GetAllTagsOfType("weap"));
            Assert.Null(map.Tags.GetAllTagsOfType("vehi"));
        }

        [Fact]
        public void TagsAndTreeNodesKeepOnePartnerEach()
        {
            BiDirectionalHashtable<string, int> table = new BiDirectionalHashtable<string, int>();
            table.AddItem("rifle", 1);
            table.AddItem("pistol", 2);

            // Re-adding "rifle" with 3 drops its pairing with 1, and pairing 2 with "sword" drops
            // "pistol", which leaves the pairs rifle-3 and sword-2.
            table.AddItem("rifle", 3);
            table.AddItem("sword", 2);

            Assert.False(table.Contains(1));
            Assert.False(table.ContainsKey("pistol"));
            Assert.Equal(2, table.Values.Count);
        }
    }
}
