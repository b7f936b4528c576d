using System;
using System.Windows.Forms;
using HaloMap;

namespace MapViewer
{
    /// <summary>
    /// Opens the map file named on the command line and shows its tags.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Map map = new Map(args[0]);
            map.Load();

            TreeView tree = new TreeView();
            tree.Dock = DockStyle.Fill;
            map.Tags.LoadTreeView(tree);

            Form form = new Form();
            form.Text = "MapViewer - " + map.Header.InternalName;
            form.Size = new System.Drawing.Size(800, 600);
            form.Controls.Add(tree);
            Application.Run(form);
        }
    }
}
