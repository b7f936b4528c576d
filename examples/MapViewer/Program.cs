using System;
using System.Windows.Forms;
using HaloMap;

namespace MapViewer
{
    /// <summary>
    /// Opens the map file named on the command line, shows its tags and the meta of the chosen
    /// tag, and saves edits into the map.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Map map = new Map(args[0]);
            map.Load();

            MetaPanel panel = new MetaPanel();
            panel.Dock = DockStyle.Fill;

            TreeView tree = new TreeView();
            tree.Dock = DockStyle.Left;
            tree.Width = 300;
            map.Tags.LoadTreeView(tree);
            Meta shown = null;
            tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
            {
                Tag tag = map.Tags.FindTag(e.Node);
                if (tag == null)
                    return;
                map.Open();
                Meta meta = map.RetrieveMeta(tag);
                map.Close();
                panel.LoadMeta(meta, map.Tags, map.Strings);
                if (meta != null)
                    shown = meta;
            };

            // Writes the shown meta back into the map and re-signs it.
            Button save = new Button();
            save.Text = "Save";
            save.Dock = DockStyle.Top;
            save.Click += delegate
            {
                if (shown == null)
                    return;
                map.Open();
                map.SaveChanges(shown);
                map.Close();
                map.Resign();
            };

            Form form = new Form();
            form.Text = "MapViewer - " + map.Header.InternalName;
            form.Size = new System.Drawing.Size(800, 600);
            form.Controls.Add(panel);
            form.Controls.Add(tree);
            form.Controls.Add(save);
            Application.Run(form);
        }
    }
}
