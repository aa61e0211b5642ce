/*
 * Enables visual styles, then runs the message loop with a new Garvevia until it ends.
 */
using System;
using System.Windows.Forms;

namespace SollaNor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Garvevia());
        }
    }
}
