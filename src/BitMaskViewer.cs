/*
 * A user control that shows one bit-mask item as a drop-down of checkboxes, with a label for the
 * item's name and one for its width. SetObject fills the list from the mask's Bits and ticks each
 * bit set in Mask. It attaches the checkbox handler only after that filling is done. When the user
 * ticks or clears a box, the handler rebuilds an int from the ticked flags and pushes it back into
 * the item through Update.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using LazyIO;

namespace HaloMap
{
    public partial class BitMaskViewer<T> : UserControl
    {
        private BitMask<T> Value
        {
            get;
            set;
        }

        public string ObjectName
        {
            get
            {
                // Meta.RepopulatePanel finds the item for this viewer by this name. The text
                // "null" is returned before any mask has been set.
                return Value == null ? "null" : Value.Name;
            }
        }

        public BitMaskViewer()
        {
            InitializeComponent();

            Dock = DockStyle.Top;
        }
        public void SetObject(BitMask<T> bitmask)
        {
            Value = bitmask;

            int flags = bitmask.Mask;

            int maxSize = 0;

            // Detaching the handler here stops the clearing and ticking below from firing it and
            // writing half-built values back into the item. It is attached again at the end.
            cb.CheckBoxItems.CheckBoxCheckedChanged -= cb_CheckBoxCheckedChanged;
            cb.BeginUpdate();
            cb.Items.Clear();
            cb.CheckBoxItems.Clear();
            // The items are added in Bits order, so checkbox i stands for Bits[i]. Both the loop
            // below and the handler depend on that.
            cb.Items.AddRange(bitmask.Bits.ToArray());

            Graphics g = Graphics.FromHwnd(Handle);
            for (int i = 0; i < bitmask.Bits.Count; i++)
            {
                // For example, with Mask 0x5 and Flag 0x4 the result is 4, so the box is ticked.
                // With Flag 0x2 the result is 0, so it is cleared.
                int result = flags & bitmask.Bits[i].Flag;
                cb.CheckBoxItems[i].Checked = result != 0;

                int size = (int)g.MeasureString(bitmask.Bits[i].Name, cb.Font).Width;

                if (size > maxSize)
                {
                    maxSize = size;
                }
            }

            // The width is that of the widest bit name in pixels, plus 50 pixels.
            cb.Width = maxSize + 50;

            cb.EndUpdate();
            lblName.Text = bitmask.Name;
            g.Dispose();

            // Every type argument other than short or byte is labelled BitMask32.
            string type = "BitMask32";
            type = typeof(T) == typeof(short) ? "BitMask16" : type;
            type = typeof(T) == typeof(byte) ? "BitMask8" : type;
            lblType.Text = type;

            cb.CheckBoxItems.CheckBoxCheckedChanged += cb_CheckBoxCheckedChanged;
        }

        void cb_CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The value is built from nothing, so clearing a box clears its flag. For example,
            // ticked flags 0x1 and 0x4 give 0x5.
            int result = 0;
            for (int i = 0; i < Value.Bits.Count; i++)
            {
                if (cb.CheckBoxItems[i].Checked)
                {
                    result |= Value.Bits[i].Flag;
                }
            }

            Value.Update(result);
        }
    }
}
