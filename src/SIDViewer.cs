/*
 * Shows one StringID as the text of a combo box, looked up by index in the shared StringList, and
 * writes the chosen string's index and length back when the user picks another entry. The list
 * items are added only on the first drop-down, in StringList order, so a combo index maps directly
 * to a StringList index. SetSize widens the box to fit its text after each load or selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Displays a pretty StringID.
    /// </summary>
    public partial class SIDViewer : UserControl
    {
        StringList Strings { get; set; }
        StringID Value { get; set; }

        public string ObjectName
        {
            get
            {
                if (Value == null) return "null";
                return Value.Name;
            }
        }

        public SIDViewer()
        {
            InitializeComponent();
        }

        public SIDViewer(StringList strings)
        {
            InitializeComponent();

            Strings = strings;
            this.Dock = DockStyle.Top;
        }

        public void SetObject(StringID sid)
        {
            Value = sid;

            lblNameAndComments.Text = MetaItemBase.GetNameLabel(sid);
            // Indices outside 0 to Count-1 show an empty box rather than throwing.
            if (sid.Index >= 0 && sid.Index < Strings.Count)
                cmbSID.Text = Strings[sid.Index].Value;
            else cmbSID.Text = "";
            cmbSID.Size = cmbSID.PreferredSize;
            SetSize();
        }

        private void SetSize()
        {
            Graphics g = Graphics.FromHwnd(this.Handle);
            // The width is the measured text width plus 40 pixels, and the control then takes its
            // preferred size.
            cmbSID.Width = (int)g.MeasureString(cmbSID.Text, this.Font).Width + 40;
            g.Dispose();

            this.Size = this.PreferredSize;
        }

        void Selected_StringID_Changed(object sender, EventArgs e)
        {
            int index = cmbSID.SelectedIndex;
            // A selection of -1, for example before the list has been filled, writes nothing.
            if (index < Strings.Count && index >= 0)
            {
                HaloString hstr = Strings[index];
                // The length is cast to byte, so it is kept modulo 256; for example, 300
                // characters becomes 44.
                Value.Update(hstr.Index, (byte)hstr.Value.Length);
            }
            SetSize();
        }

        void cmbSID_DropDown(object sender, EventArgs e)
        {
            // Fills the items once, in StringList order, and then detaches so later drop-downs do
            // not append duplicates.
            cmbSID.Items.AddRange(Strings.ToArray());
            cmbSID.DropDown -= new EventHandler(cmbSID_DropDown);
        }
    }
}
