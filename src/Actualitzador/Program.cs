/*
 * Entry point that runs the update form on a single-threaded message loop.
 */
using System;
using System.Windows.Forms;

namespace DalroTro.Act
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmActualitzador());
        }
    }
}
