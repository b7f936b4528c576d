/*
 * Edits one Number<T> in a text box and writes each change straight back through Number<T>.Update,
 * which takes the text and returns a success flag. SetObject fills the labels and the text with
 * the TextChanged handler detached, so loading a value never writes it back. Key_Press blocks
 * characters that cannot occur in T: digits and control keys always pass, '-' passes only for
 * signed types and '.' only for float and double. A failed update turns the box yellow and shows
 * one message box, and a later successful update restores the normal color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LazyIO;

namespace HaloMap
{
    /// <summary>
    /// Provides a pretty viewer for any type of number Type.
    /// Had to use a Generic Class because of the way the event handlers are setup for T.TryParse(). 
    /// Controller event handlers would break if string was returned instead of float, therefore such a class.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class NumberViewer<T> : UserControl
    {
        Number<T> Value { get; set; }
        public string ObjectName
        {
            get
            {
                if (Value == null) return "null";
                return Value.Name;
            }
        }

        /// <summary>
        /// Type name shown in the label and in the error message, taken from
        /// Number&lt;T&gt;.GetStringType.
        /// </summary>
        string type { get; set; }

        Color NormalColor { get; set; }
        Color ErrorColor { get; set; }

        public NumberViewer()
        {
            InitializeComponent();

            // The designer's background color is kept so that a valid entry can restore it after
            // an error.
            NormalColor = txtNum.BackColor;
            ErrorColor = Color.Yellow;

            type = "";
            this.Dock = DockStyle.Top;
        }

        public void SetObject(Number<T> number)
        {
            // Detached while loading, so setting the text below does not call Update with the
            // value that was just read.
            txtNum.TextChanged -= new EventHandler(Text_Changed);

            Value = number;
            type = number.GetStringType();
            lblType.Text = type;
            lblNameAndComments.Text = MetaItemBase.GetNameLabel(Value);
            txtNum.Text = number.ToString();

            txtNum.BackColor = NormalColor;

            this.PerformLayout();

            txtNum.TextChanged += new EventHandler(Text_Changed);
            this.Size = this.PreferredSize;
        }

        private void SetError()
        {
            // The yellow background also serves as the "already reported" flag, so typing more
            // invalid characters does not raise a message box on every keystroke.
            if (txtNum.BackColor == ErrorColor)
                return;
                
            txtNum.BackColor = ErrorColor;
            string msg = string.Format("{0}: You must enter a valid {1}", Value.Name, type);
            MessageBox.Show(msg, "Invalid Input");
            txtNum.SelectAll();
        }

        private void Text_Changed(object sender, EventArgs e)
        {
            string text = txtNum.Text.Trim();
            // An empty box or a lone "-" is an unfinished entry, such as the first key of "-5",
            // and is neither written nor flagged.
            if (string.IsNullOrEmpty(text))
                return;
            else if (text.Equals("-"))
                return;

            Value.Update(text);

            // A successful update clears the error color, which also lets SetError report the next
            // invalid entry.
            if (Value.Update(text))
                txtNum.BackColor = NormalColor;
            else SetError();
        }

        /// <summary>
        /// select all
        /// </summary>
        private void Key_Down(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.A)
                txtNum.SelectAll();
        }

        /// <summary>
        /// only accept number separator
        /// </summary>
        private void Key_Press(object sender, KeyPressEventArgs e)
        {
            Type t = typeof(T);
            bool isFloating = t == typeof(float) || t == typeof(double);
            // Negatives are allowed for every T except the four unsigned types listed; for uint
            // '-' is dropped, while for int it passes. Setting Handled to true discards the key.
            bool allowsNegatives = t != typeof(byte) && t != typeof(ushort) && t != typeof(uint) && t != typeof(ulong);

            char key = e.KeyChar;
            if (char.IsControl(key) || char.IsNumber(key))
            { e.Handled = false; return; }
            if (key == '-')
            { if (allowsNegatives) { e.Handled = false; return; } }
            if (key == '.')
            { if (isFloating) { e.Handled = false; return; } }
            e.Handled = true;
        }
    }
}
