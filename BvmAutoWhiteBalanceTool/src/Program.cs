using System;
using System.Windows.Forms;

namespace BvmAutoWhiteBalanceTool
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The constructor disposes the form when the offset files can't be loaded.
            MainFormAutoWhiteBalance form = new MainFormAutoWhiteBalance();
            if (!form.IsDisposed)
            {
                Application.Run(form);
            }
        }
    }
}
