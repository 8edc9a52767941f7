/*
 * Runs the main form on an STA thread, telling it whether "/visible" is among the arguments, and
 * swallows the disposed-form exception that Mono throws when loading has already closed the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Zentadex
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            frmBusylightMain form = new frmBusylightMain(args.Contains("/visible"));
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
