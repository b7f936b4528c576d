/*
 * Displays one Enum<T> item as a type label, a drop-down of its options and a name label, and
 * writes a chosen option back through the item's Update. SetObject fills the list with the
 * selection handler detached, so binding an item never writes to it; only a later user selection
 * does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LazyIO;

namespace HaloMap
{
    public partial class EnumViewer<T> : UserControl
    {
        private Enum<T> Value { get; set; }
        public string ObjectName 
        {
            get 
            {   
                // Until SetObject has run there is no item, and this placeholder name is returned
                // instead.
                if (Value == null)
                    return "null";
                return Value.Name; 
            }
        }
        public EnumViewer()
        {
            InitializeComponent();
            this.Dock = DockStyle.Top;
        }

        public void SetObject(Enum<T> e)
        {
            this.Value = e;

            string typeName = "Enum";
            Type t = e.GetType();
            if (typeof(Enum8).IsAssignableFrom(t))
                typeName = "Enum8";
            else if (typeof(Enum16).IsAssignableFrom(t))
                typeName = "Enum16";
            else if (typeof(Enum32).IsAssignableFrom(t))
                typeName = "Enum32";
            lblType.Text = typeName;

            lblNameAndComments.Text = MetaItemBase.GetNameLabel(e);

            cmbOptions.Items.Clear();
            cmbOptions.Items.AddRange(this.Value.Options.ToArray());

            int selectedIndex = -1;
            // The loop does not stop at a match, so if two options share the value, the last of
            // them is selected.
            for (int i = 0; i < e.Options.Count; i++)
            {
                T curValue = e.Options[i].Value;
                if (curValue.Equals(e.Value))
                {
                    selectedIndex = i;
                }
            }
            this.cmbOptions.SelectedIndexChanged -= this.cmbOptions_SelectedIndexChanged;
            this.cmbOptions.SelectedIndex = selectedIndex;

            // A value with no matching option is shown as its raw text. That entry is a string
            // rather than an Option<T>, so selecting it later writes nothing.
            if (selectedIndex == -1)
            {
                this.cmbOptions.Items.Add(e.Value.ToString());
                this.cmbOptions.SelectedIndex = this.cmbOptions.Items.Count - 1;
            }

            SetSize();
            this.cmbOptions.SelectedIndexChanged += this.cmbOptions_SelectedIndexChanged;
        }

        private void SetSize()
        {//resize the comboboxes to have a minimum size
            Graphics g = Graphics.FromHwnd(this.cmbOptions.Handle);
            // The combo box is widened to the measured width of its current text plus 50 pixels,
            // and then the control takes its preferred size.
            this.cmbOptions.Width = (int)g.MeasureString(this.cmbOptions.Text, this.cmbOptions.Font).Width + 50;
            g.Dispose();
            
            this.Size = this.PreferredSize;
        }
        private void cmbOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            Option<T> option = cmbOptions.SelectedItem as Option<T>;
            if (option != null)
            {
                Value.Update(option.Value);
                SetSize();
            }
        }
    }
}
