// Stand-in for the maker's KMain UI library (not available): the base form of the dialogs.
using System.Windows.Forms;

namespace KMain
{
    public class KDialog : Form
    {
    }
}
