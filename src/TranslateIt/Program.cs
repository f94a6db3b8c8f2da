using System;
using System.IO;
using System.Windows.Forms;

namespace TranslateIt
{
    internal static class Program
    {
        /// <summary>
        /// Opens the dictionary named on the command line (path without extension), or the
        /// sample dictionary next to the exe.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new MainForm(args.Length > 0 ? args[0] : Path.Combine(Application.StartupPath, "sample")));
        }
    }
}
