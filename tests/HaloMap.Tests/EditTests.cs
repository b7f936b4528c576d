using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LazyIO;
using PresentationControls;
using Xunit;
using static HaloMap.Tests.SampleMap;

namespace HaloMap.Tests
{
    public class EditTests
    {
        /// <summary>
        /// The viewers come back in Weapon's field order: 0 RateOfFire, 5 Slot, 6 Flags, 7 Kind, 8
        /// Label, 9 Model, 10 Partner.
        /// </summary>
        private static Control[] ShowRifle(out Meta rifle)
        {
            Map map = Load(WriteTemp());
            rifle = RetrieveWeapons(map)[0];
            MetaPanel panel = new MetaPanel();
            panel.LoadMeta(rifle, map.Tags, map.Strings);
            return MetaPanelTests.Viewers(panel);
        }

        /// <summary>
        /// Opens a combo box's list, as a user does before picking, and picks the item.
        /// </summary>
        private static void Pick(Control viewer, string combo, string item)
        {
            ComboBox box = (ComboBox)viewer.Controls[combo];
            box.DroppedDown = true;
            box.DroppedDown = false;
            // An item not in the list gives -1, which clears the selection rather than throwing.
            box.SelectedIndex = box.Items.Cast<object>().Select(i => i.ToString()).ToList().IndexOf(item);
        }

        [Fact]
        public void ViewersWriteWhatTheUserEntersIntoTheFields()
        {
            Meta rifle;
            Control[] viewers = ShowRifle(out rifle);

            viewers[0].Controls["txtNum"].Text = "3.75";
            Assert.Equal(3.75f, Item<Float>(rifle, "RateOfFire").Value);

            // Launcher is option 3 of WeaponKind, so the field stores 3.
            Pick(viewers[7], "cmbOptions", "Launcher");
            Assert.Equal(3, Item<Enum16>(rifle, "Kind").Value);

            ((CheckBoxComboBox)viewers[6].Controls["cb"]).CheckBoxItems[1].Checked = true;
            ((CheckBoxComboBox)viewers[6].Controls["cb"]).CheckBoxItems[0].Checked = false;
            // Checking Two handed and unchecking Automatic turns the rifle's mask 5 into 2 | 4 =
            // 6.
            Assert.Equal(6, Item<BitMask8>(rifle, "Flags").Mask);

            Pick(viewers[8], "cmbSID", "assault");
            Assert.Equal(3, Item<StringID>(rifle, "Label").Index);

            Pick(viewers[10], "cmbType", "bitm");
            Assert.Equal(BitmapIdent, Item<Ident>(rifle, "Partner").Value);
            // Picking only a type moves the dependency to that type's first tag by path, here the
            // pistol.
            Pick(viewers[9], "cmbType", "weap");
            Assert.Equal(PistolIdent, Item<Dependency>(rifle, "Model").Value);
            Pick(viewers[9], "cmbName", @"objects\weapons\rifle\rifle");
            Assert.Equal(RifleIdent, Item<Dependency>(rifle, "Model").Value);
            // Nulled stores -1 and also resets the type box.
            Pick(viewers[9], "cmbName", "nulled");
            Assert.Equal(-1, Item<Dependency>(rifle, "Model").Value);
            Assert.Equal("nulled", viewers[9].Controls["cmbType"].Text);
        }

        [Fact]
        public void BadNumberKeepsTheValueAndTurnsTheBoxYellow()
        {
            Meta rifle;
            Control[] viewers = ShowRifle(out rifle);
            Control rate = viewers[0].Controls["txtNum"];
            Control slot = viewers[5].Controls["txtNum"];
            Color normal = rate.BackColor;
            int shown = 0;
            // Closes the message box that each bad entry shows.
            Timer closer = new Timer { Interval = 50 };
            closer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    form.Close();
                    shown++;
                }
            };
            closer.Start();

            rate.Text = "2.5x";
            // 300 does not fit the Byte field, so it is refused like 2.5x.
            slot.Text = "300";
            closer.Stop();

            Assert.Equal(2.5f, Item<Float>(rifle, "RateOfFire").Value);
            Assert.Equal(1, Item<LazyIO.Byte>(rifle, "Slot").Value);
            Assert.Equal(Color.Yellow, rate.BackColor);
            Assert.Equal(Color.Yellow, slot.BackColor);
            // One message box for each bad entry.
            Assert.Equal(2, shown);

            // A lone minus sign is refused too; -4 is then accepted and the colour returns.
            rate.Text = "-";
            Assert.Equal(Color.Yellow, rate.BackColor);
            rate.Text = "-4";
            Assert.Equal(-4f, Item<Float>(rifle, "RateOfFire").Value);
            Assert.Equal(normal, rate.BackColor);
        }
    }
}
