// Part of the small working replacement of the outside check-box combo box (stubs/PresentationControls).
using System;
using System.Collections.Generic;

namespace PresentationControls
{
    /// <summary>
    /// One check per item of the owner's Items, in the same order.
    /// </summary>
    public class CheckBoxComboBoxItemList
    {
        private readonly CheckBoxComboBox owner;
        private readonly List<CheckBoxComboBoxItem> items = new List<CheckBoxComboBoxItem>();

        public event EventHandler CheckBoxCheckedChanged;

        public CheckBoxComboBoxItemList(CheckBoxComboBox owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Items added to the owner since the last call get an unchecked entry.
        /// </summary>
        public CheckBoxComboBoxItem this[int index]
        {
            get
            {
                while (items.Count < owner.Items.Count)
                    items.Add(new CheckBoxComboBoxItem(this));
                return items[index];
            }
        }

        public void Clear()
        {
            items.Clear();
        }

        internal void OnCheckBoxCheckedChanged(CheckBoxComboBoxItem item)
        {
            EventHandler handler = CheckBoxCheckedChanged;
            if (handler != null)
                handler(item, EventArgs.Empty);
            owner.Invalidate();
        }
    }
}
