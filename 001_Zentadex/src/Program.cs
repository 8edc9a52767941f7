using System;
using System.Windows.Forms;

namespace Zentadex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmBusylightMain form = new frmBusylightMain();
            try
            {
                Application.Run(form);
            }
            catch (ObjectDisposedException) when (form.IsDisposed)
            {
                // Load closed the form (configuration changed); Mono still tries to show it.
            }
        }
    }
}
