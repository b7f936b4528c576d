/*
 * Shows one reflexive block: a drop-down lists its chunks, and the panel below displays the
 * selected chunk's fields. SetObject fills the list, which triggers LoadChunk through the
 * selection event. LoadChunk builds the panel on the first load and afterwards only repopulates
 * it. Changing Viewing passes the new view type to nested viewers and forces a full rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LazyIO;

namespace HaloMap
{
    public class ReflexiveViewer : UserControl
    {
        private bool Reload { get; set; }

        private IList reflexive { get; set; }

        private ViewType viewing;

        private IContainer components;
        private HaloPanel panel;
        private ComboBox cmbChunks;

        public string ObjectName
        {
            get 
            {
                if(reflexive == null) return "null";
                // The reflexive list must also implement IMetaItem, or this cast throws.
                return ((IMetaItem)reflexive).Name;
            }
        }

        private TagList Tags { get; set; }
        private StringList Strings { get; set; }

        public ReflexiveViewer()
        {
            InitializeComponent();
        }

        public ReflexiveViewer(TagList tags, StringList strings) : this()
        {
            Tags = tags;
            Strings = strings;
            viewing = ViewType.All;
            Dock = DockStyle.Top;
        }

        public ViewType Viewing 
        { 
            get 
            { 
                return viewing;
            } 
            set 
            {
                ChangeViewType(value);
            }
        }

        private void LoadChunk()
        {
            if (cmbChunks.SelectedIndex == -1) return;

            // this shouldn't ever be executed, all Meta types should have at least the "unknown" chunk in each reflexive block
            if (reflexive.Count == 0) return;

            Chunk chunk = (Chunk)reflexive[cmbChunks.SelectedIndex];

            // Reload is false for the first load and after a view change; otherwise the existing
            // controls are reused.
            if (Reload)
            {
                chunk.RepopulatePanel(panel);
            }
            else
            {
                chunk.PopulatePanel(panel, Viewing, Tags, Strings);
            }

            // Undocking lets PreferredSize reflect the chunk's controls so the viewer can grow to
            // fit; Fill is restored afterwards.
            panel.Dock = DockStyle.None;
            panel.Size = panel.PreferredSize;

            Size = PreferredSize;

            panel.Dock = DockStyle.Fill;
            Reload = true;
        }

        public void SetObject(IList value)
        {
            reflexive = value;

            IMetaItem item = (IMetaItem)value;
            
            // e.g. name Weapons with description Primary gives entries like "0 : Weapons
            // (Primary)".
            string entityName = item.Name + (string.IsNullOrEmpty(item.Description) ? "" : " (" + item.Description + ")");
            // An empty block still gets one entry so the drop-down is not blank; LoadChunk then
            // returns on the empty list.
            if (value.Count == 0)
            {
                cmbChunks.Items.Clear();
                string s = string.Format("{0} : {1}", 0, entityName);
                cmbChunks.Items.Add(s);
                cmbChunks.SelectedIndex = 0;
            }
            else
            {
                cmbChunks.BeginUpdate();
                cmbChunks.Items.Clear();
                for (int i = 0; i < value.Count; i++)
                {
                    cmbChunks.Items.Add(string.Format("{0} : {1}", i, entityName));
                }
                cmbChunks.EndUpdate();
                // Clearing the items dropped the selection, so setting index 0 raises
                // SelectedIndexChanged and loads the first chunk.
                cmbChunks.SelectedIndex = 0;
            }

            // temporary limitation for unsupported complex types (ie Collision Bsp)
            Enabled = value.Count > 0;
        }

        private void ChangeViewType(ViewType update)
        {
            // Returning on an unchanged type avoids a needless rebuild.
            if (viewing == update) return;
            viewing = update;

            // Only direct children of the panel are updated; each child's Viewing setter repeats
            // this for its own nested viewers.
            foreach(Control control in panel.Controls)
            {
                if(control is ReflexiveViewer) {
                    ReflexiveViewer child = (ReflexiveViewer)control;
                    child.Viewing = update;
                }
            }

            Reload = false;
            LoadChunk();
        }

        private void SelectedChunkChanged(object sender, EventArgs e)
        {
            LoadChunk();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            cmbChunks = new ComboBox();
            panel = new HaloPanel();
            SuspendLayout();

            cmbChunks.Dock = DockStyle.Top;
            cmbChunks.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbChunks.Location = new Point(6, 6);
            cmbChunks.Margin = new Padding(6);
            cmbChunks.Name = "cmbChunks";
            cmbChunks.Size = new Size(337, 22);
            cmbChunks.TabIndex = 0;
            cmbChunks.SelectedIndexChanged += new EventHandler(SelectedChunkChanged);

            panel.BackColor = Color.Transparent;
            panel.Dock = DockStyle.Fill;
            panel.Location = new Point(6, 28);
            panel.Margin = new Padding(6);
            panel.Name = "panel";
            panel.Padding = new Padding(3);
            panel.Size = new Size(337, 2);
            panel.TabIndex = 1;

            AutoScaleDimensions = new SizeF(6F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            BorderStyle = BorderStyle.Fixed3D;
            Controls.Add(panel);
            Controls.Add(cmbChunks);
            DoubleBuffered = true;
            Margin = new Padding(6);
            MinimumSize = new Size(349, 36);
            Name = "ReflexiveViewer";
            Padding = new Padding(6);
            Size = new Size(349, 36);
            ResumeLayout(false);
        }
    }
}
