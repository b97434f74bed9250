// Stand-in for the maker's KMain UI library (not available): a modal information message.
using System.Windows.Forms;

namespace KMain
{
    public static class MessageDialog
    {
        // The callers pass false as the flag; its meaning can't be told from them, so it is not used here.
        public static DialogResult ShowDialog(string message, bool flag)
        {
            return MessageBox.Show(message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
