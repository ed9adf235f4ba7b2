using System;
using System.Windows.Forms;

namespace FATCA_Return
{
    static class Program
    {
        /// <summary>
        /// Opens the screen whose class name is the first argument, FrmGenerateInstance by default.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run((Form)Activator.CreateInstance(Type.GetType("FATCA_Return." + (args.Length > 0 ? args[0] : "FrmGenerateInstance"), true)));
        }
    }
}
