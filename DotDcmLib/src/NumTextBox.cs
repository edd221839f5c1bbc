using System.Windows.Forms;

namespace DotDcmLib
{
    public class NumTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // allowed numbers keys only
            if (8 != (int)e.KeyChar && 13 != (int)e.KeyChar) // 8=BACKSPACE, 13=ENTER
            {
                // Handled true drops the key, so only digits, Backspace and Enter reach the box.
                e.Handled = !char.IsDigit(e.KeyChar);
            }
            base.OnKeyPress(e);
        } // OnkeyPress
    } // NumTextBox
} // DotDcmLib
