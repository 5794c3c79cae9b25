/*
 * Starts the kiosk by running MainForm on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace WebApp
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
