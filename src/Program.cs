/*
 * Shows the menu window, then runs the main form with that menu and the Windows user name.
 */
using System;
using System.Windows.Forms;

namespace Obsalin
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var menu = new FrmMenu();
            menu.Show();
            Application.Run(new FrmAutoscout24Es { FrmMenu = menu, Account = Environment.UserName });
        }
    }
}
