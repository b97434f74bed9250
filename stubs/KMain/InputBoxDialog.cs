// Stand-in for the maker's KMain UI library (not available): a modal prompt with one text box.
using System.Drawing;
using System.Windows.Forms;

namespace KMain
{
    public static class InputBoxDialog
    {
        // The callers pass 1 and true for number and flag; their meaning can't be told from them, so they are not used here.
        public static DialogResult ShowDialog(IWin32Window owner, string prompt, ref string value, int number, bool flag, int maxLength)
        {
            using (Form form = new Form())
            {
                Label label = new Label();
                label.Text = prompt;
                label.AutoSize = true;
                label.Location = new Point(12, 12);

                TextBox textBox = new TextBox();
                textBox.MaxLength = maxLength;
                textBox.Text = value;
                textBox.Location = new Point(12, 36);
                textBox.Width = 260;

                Button ok = new Button();
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                ok.Location = new Point(116, 70);

                Button cancel = new Button();
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.Location = new Point(197, 70);

                form.Text = prompt;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(284, 105);
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = form.ShowDialog(owner);
                if (result == DialogResult.OK)
                    value = textBox.Text;
                return result;
            }
        }
    }
}
