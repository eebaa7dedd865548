/*
 * Runs a VXboot form as the main window; the process exits when it closes.
 */
using System;
using System.Windows.Forms;

namespace vxboot
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new VXboot());
        }
    }
}
