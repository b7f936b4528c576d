/*
 * Edits one Ident reference through two combo boxes, one for the tag type and one for the tag
 * name, both filled from the shared TagList. SetObject loads an Ident and shows its tag's type and
 * name, or the "nulled" placeholder when the value is -1 or unknown, and fills the name list with
 * every tag of that type. Changing the type refills the name list, sorts it and selects its first
 * entry, which fires Name_Changed. Name_Changed looks the tag up by type and name and writes its
 * ident into the Ident, or writes -1 when "nulled" is chosen. The type list is filled only on its
 * first drop-down, and SetSize widens the name box to fit its text after each change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Displays a pretty Tag index - Clever.
    /// </summary>
    public partial class IdentViewer : UserControl
    {
        /// <summary>
        /// Supplies the type lists, name lists and ident lookups; only the constructor that takes a
        /// list sets it, so the parameterless one leaves it null.
        /// </summary>
        TagList Tags { get; set; }
        Ident Value { get; set; }

        /// <summary>
        /// Name of the loaded Ident, or the literal text "null" before SetObject has run.
        /// </summary>
        public string ObjectName
        {
            get
            {
                if (Value == null) return "null";
                return Value.Name;
            }
        }

        public IdentViewer()
        {
            InitializeComponent();
        }

        public IdentViewer(TagList tags)
        {
            InitializeComponent();
            this.Tags = tags;
            cmbType.SelectedIndexChanged += new EventHandler(Type_Changed);
            cmbName.SelectedIndexChanged += new EventHandler(Name_Changed);
            cmbType.DropDown += new EventHandler(cmbType_DropDown);

            this.Dock = DockStyle.Top;
        }

        public void SetObject(Ident value)
        {
            // Removing and then re-adding leaves each handler attached exactly once, whichever
            // constructor ran, because removing a delegate with the same target and method
            // detaches the earlier subscription.
            cmbType.SelectedIndexChanged -= new EventHandler(Type_Changed);
            cmbName.SelectedIndexChanged -= new EventHandler(Name_Changed);

            this.Value = value;
            lblType.Text = value is Dependency ? "Dependency" : "Ident";
            lblNameAndComments.Text = MetaItemBase.GetNameLabel(value);
            cmbName.Items.Clear();

            cmbType.SelectedIndexChanged += new EventHandler(Type_Changed);
            cmbName.SelectedIndexChanged += new EventHandler(Name_Changed);

            Tag t = null;
            // -1 is the empty reference; an ident that is missing from the tag list is shown as
            // "nulled" as well.
            if (Value.Value != -1 && (t = Tags.FindTag(Value.Value)) != null)
            {
                cmbType.Text = t.Type;
                cmbName.Text = t.Name;
                cmbName.Items.AddRange(Tags.GetAllTagsOfType(t.Type));
            }
            else
            {
                cmbType.Text = "nulled";
                cmbName.Text = "nulled";
            }

            SetSize();
            cmbName.SelectedText = cmbName.SelectedText;
        }

        void Type_Changed(object sender, EventArgs e)
        {
            // "nulled" is the placeholder entry appended to both lists; picking it clears the name
            // list and writes -1.
            if (cmbType.Text.Equals("nulled"))
            { 
                cmbName.Items.Clear();
                cmbName.Text = "nulled";
                SetSize();

                Value.Update(-1);
                return;
            }

            cmbName.Items.Clear();
            // Sorting is on while the names are added and off before "nulled" is added, so the
            // names stay alphabetical with "nulled" last; for example, names b and a give a, b,
            // nulled.
            cmbName.Sorted = true;
            string[] names = Tags.GetAllTagsOfType(cmbType.Text);
            if (names != null)
                cmbName.Items.AddRange(names);
            cmbName.Sorted = false;

            cmbName.Items.Add("nulled");
            // After Clear the selection is -1, so setting index 0 raises SelectedIndexChanged and
            // Name_Changed writes the first name's ident at once; when the type has no tags, index
            // 0 is "nulled".
            cmbName.SelectedIndex = 0;
        }

        void Name_Changed(object sender, EventArgs e)
        {
            // Linear lookup on type plus name; for "nulled" no tag is found, so only the branch
            // below changes the value.
            Tag tag = Tags.FindTag(cmbType.Text, cmbName.Text);
            if (tag != null)
                Value.Update(tag.Ident);

            if(cmbName.Text.Equals("nulled"))
            {
                cmbType.Text = "nulled";
                Value.Update(-1);
            }
            SetSize();
        }

        void cmbType_DropDown(object sender, EventArgs e)
        {
            // The list is filled the first time it drops down, and the handler then detaches
            // itself so the types are not appended a second time.
            cmbType.Sorted = true;
            cmbType.Items.AddRange(Tags.TagTypes.ToArray());
            cmbType.Sorted = false;
            cmbType.Items.Add("nulled");

            cmbType.DropDown -= new EventHandler(cmbType_DropDown);
        }

        void SetSize()
        {
            Graphics g = Graphics.FromHwnd(this.Handle);
            // The width is the measured text plus 40 pixels; for example, text 100 px wide gives
            // 140. The whole control is then resized to its preferred size.
            cmbName.Width = (int)g.MeasureString(cmbName.Text, this.Font).Width + 40;
            g.Dispose();

            this.Size = this.PreferredSize;
        }
    }
}
