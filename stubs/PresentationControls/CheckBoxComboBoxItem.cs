// Part of the small working replacement of the outside check-box combo box (stubs/PresentationControls).
namespace PresentationControls
{
    /// <summary>
    /// The check of one item of a CheckBoxComboBox.
    /// </summary>
    public class CheckBoxComboBoxItem
    {
        private readonly CheckBoxComboBoxItemList list;
        private bool isChecked;

        public CheckBoxComboBoxItem(CheckBoxComboBoxItemList list)
        {
            this.list = list;
        }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                list.OnCheckBoxCheckedChanged(this);
            }
        }
    }
}
