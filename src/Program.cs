/*
 * Starts the WinForms message loop on an STA thread with FormSTM as the main form; closing that
 * form ends the application.
 */
using System;
using System.Windows.Forms;

namespace IKstol
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormSTM());
        }
    }
}
