// Stand-in for the third-party IP-address box (iptb.IPTextBox), which can't be had here.
// It is a plain TextBox: the form uses only Text, Enabled and BackColor, which TextBox has.
using System.Windows.Forms;

namespace iptb
{
    public class IPTextBox : TextBox
    {
    }
}
