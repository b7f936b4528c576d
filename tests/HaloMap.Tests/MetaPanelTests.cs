/*
 * Drives MetaPanel with the weapon meta of the sample map. It checks which viewer is made for each
 * field, what each viewer shows, and how the viewers are rebound when meta of the same type is
 * loaded again. It also checks how the Viewing flags and each field's Visible setting decide what
 * is shown. Viewers reads a panel's controls back in the order they were added, so viewer indexes
 * follow the field order.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using LazyIO;
using Xunit;
using static HaloMap.Tests.SampleMap;

namespace HaloMap.Tests
{
    public class MetaPanelTests
    {
        /// <summary>
        /// The viewers of a panel from top to bottom: each one was brought to the front in turn.
        /// </summary>
        public static Control[] Viewers(Control panel)
        {
            // BringToFront moves a control to index 0 of the collection, so reversing gives the
            // order in which the controls were brought forward.
            return panel.Controls.Cast<Control>().Reverse().ToArray();
        }

        [Fact]
        public void LoadMetaShowsAViewerPerFieldAndRebindsThemForTheSameType()
        {
            Map map = Load(WriteTemp());
            Meta[] weapons = RetrieveWeapons(map);
            MetaPanel panel = new MetaPanel();

            panel.LoadMeta(weapons[0], map.Tags, map.Strings);

            Control[] viewers = Viewers(panel);
            // There is one viewer per field of the weapon layout, in field order: the Dependency
            // gets an IdentViewer with a type box, and the chunk list gets a ReflexiveViewer.
            Assert.Equal(new[] { typeof(NumberViewer<float>), typeof(NumberViewer<int>), typeof(NumberViewer<uint>), typeof(NumberViewer<short>),
                typeof(NumberViewer<ushort>), typeof(NumberViewer<byte>), typeof(BitMaskViewer<byte>), typeof(EnumViewer<short>),
                typeof(SIDViewer), typeof(IdentViewer), typeof(IdentViewer), typeof(ReflexiveViewer) }, viewers.Select(v => v.GetType()));
            Assert.Equal("2.5", viewers[0].Controls["txtNum"].Text);
            // The enum value 2 shows as its option text, and the StringID index 1 shows as the
            // string "rifle".
            Assert.Equal("Rifle", viewers[7].Controls["cmbOptions"].Text);
            Assert.Equal("rifle", viewers[8].Controls["cmbSID"].Text);
            Assert.Equal("bitm", viewers[9].Controls["cmbType"].Text);
            Assert.Equal(@"objects\weapons\rifle\bitmaps\rifle", viewers[9].Controls["cmbName"].Text);
            Assert.Equal(@"objects\weapons\pistol\pistol", viewers[10].Controls["cmbName"].Text);
            Control chunk = viewers[11].Controls["panel"];
            // The reflexive's inner panel shows the selected chunk, at first the rifle's first
            // magazine with 30 rounds; selecting chunk 1 rebinds it to show 12.
            Assert.Equal("30", Viewers(chunk)[0].Controls["txtNum"].Text);

            ((ComboBox)viewers[11].Controls["cmbChunks"]).SelectedIndex = 1;
            Assert.Equal("12", Viewers(chunk)[0].Controls["txtNum"].Text);

            panel.LoadMeta(weapons[1], map.Tags, map.Strings);

            // Loading meta of the same type reuses the very same viewer controls instead of making
            // new ones.
            Assert.Equal(viewers, Viewers(panel));
            Assert.Equal("1", viewers[0].Controls["txtNum"].Text);
            Assert.Equal("Pistol", viewers[7].Controls["cmbOptions"].Text);
            Assert.Equal("pistol", viewers[8].Controls["cmbSID"].Text);
            // The pistol's partner of -1 shows as "nulled", and its single magazine of 8 rounds
            // replaces the chunk that was selected before.
            Assert.Equal("nulled", viewers[10].Controls["cmbName"].Text);
            Assert.Equal("8", Viewers(chunk)[0].Controls["txtNum"].Text);
        }

        [Fact]
        public void ViewingDecidesTheKindsAndTheHiddenFieldsShown()
        {
            string path = WriteTemp();
            Map map = Load(path);
            EntPlugin plugin = RetrieveXmlRifle(path, map);
            Meta rifle = RetrieveWeapons(map)[0];
            IList magazines = Item<IList>(rifle, "Magazines");
            // Hides the Count field of the rifle's first magazine; this is checked later through
            // the reflexive viewer.
            Item<Short>((Chunk)magazines[0], "Count").Visible = false;

            MetaPanel panel = new MetaPanel();
            panel.LoadMeta(plugin, map.Tags, map.Strings);
            // Without ViewType.Show, the hidden Heat field gets no ushort viewer: eight of the ten
            // XML items are shown, with Heat and "24" left out.
            Assert.DoesNotContain(Viewers(panel), v => v is NumberViewer<ushort>);
            Assert.Equal(8, panel.Controls.Count);

            panel = new MetaPanel();
            panel.Viewing = ViewType.All | ViewType.Show;
            panel.LoadMeta(plugin, map.Tags, map.Strings);
            // Adding ViewType.Show brings the hidden fields in.
            Assert.Contains(Viewers(panel), v => v is NumberViewer<ushort>);

            panel = new MetaPanel();
            panel.Viewing = ViewType.All & ~ViewType.Float & ~ViewType.Dependency;
            panel.LoadMeta(rifle, map.Tags, map.Strings);
            // Clearing Float and Dependency drops the float viewer and the Model's IdentViewer,
            // which leaves only Partner's.
            Assert.DoesNotContain(Viewers(panel), v => v is NumberViewer<float>);
            Assert.Single(Viewers(panel).OfType<IdentViewer>());

            ReflexiveViewer reflexive = Viewers(panel).OfType<ReflexiveViewer>().Single();
            // Of the chunk's Rounds, Count and ReloadTime fields, Count is hidden, so the panel
            // shows two viewers.
            Assert.Equal(2, reflexive.Controls["panel"].Controls.Count);
            Control[] shown = Viewers(reflexive.Controls["panel"]);
            reflexive.Viewing = ViewType.All | ViewType.Show;
            // Setting Viewing on the reflexive rebuilds its panel at once, this time including the
            // hidden field.
            Assert.Equal(3, reflexive.Controls["panel"].Controls.Count);
            // A rebuilt panel releases the viewers it drops.
            Assert.All(shown, v => Assert.True(v.IsDisposed));
            shown = Viewers(panel);
            // Populating the outer panel again disposes every viewer it had before, in the same
            // way.
            rifle.PopulatePanel(panel, ViewType.All, map.Tags, map.Strings);
            Assert.All(shown, v => Assert.True(v.IsDisposed));
        }
    }
}
