/*
 * Starts the Windows Forms application on a single-threaded apartment thread and blocks in
 * MainForm's message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace SeltaVex
{
    sealed class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
