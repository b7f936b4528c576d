// Part of the small working replacement of the outside check-box combo box (stubs/PresentationControls).
using System.Drawing;

namespace PresentationControls
{
    /// <summary>
    /// How the check boxes of a CheckBoxComboBox are drawn.
    /// </summary>
    public class CheckBoxProperties
    {
        public bool AutoSize { get; set; }
        public Color ForeColor { get; set; }

        public CheckBoxProperties()
        {
            ForeColor = SystemColors.ControlText;
        }
    }
}
