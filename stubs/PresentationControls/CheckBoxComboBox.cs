// Part of the small working replacement of the outside check-box combo box (stubs/PresentationControls).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PresentationControls
{
    /// <summary>
    /// A combo box whose drop-down shows a check box before each item; choosing an item toggles
    /// its check.
    /// </summary>
    public class CheckBoxComboBox : ComboBox
    {
        public CheckBoxProperties CheckBoxProperties { get; set; }
        public string DisplayMemberSingleItem { get; set; }
        public CheckBoxComboBoxItemList CheckBoxItems { get; private set; }

        public CheckBoxComboBox()
        {
            CheckBoxProperties = new CheckBoxProperties();
            CheckBoxItems = new CheckBoxComboBoxItemList(this);
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                // The closed box lists the checked items.
                List<string> names = new List<string>();
                for (int i = 0; i < Items.Count; i++)
                    if (CheckBoxItems[i].Checked)
                        names.Add(GetItemText(Items[i]));
                TextRenderer.DrawText(e.Graphics, string.Join(", ", names), Font, e.Bounds.Location, CheckBoxProperties.ForeColor);
            }
            else if (e.Index >= 0)
            {
                CheckBoxState state = CheckBoxItems[e.Index].Checked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal;
                CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.X + 1, e.Bounds.Y + 1), state);
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, new Point(e.Bounds.X + 18, e.Bounds.Y), CheckBoxProperties.ForeColor);
            }
            base.OnDrawItem(e);
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            if (SelectedIndex >= 0)
                CheckBoxItems[SelectedIndex].Checked = !CheckBoxItems[SelectedIndex].Checked;
            base.OnSelectionChangeCommitted(e);
        }
    }
}
