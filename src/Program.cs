/*
 * Entry point that turns on visual styles, keeps GDI text rendering as the control default, and
 * runs Form1 on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace SQLTool
{
    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
