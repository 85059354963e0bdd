/*
 * Starts the desktop program: it sets the Windows Forms rendering defaults, then runs an SYS06A
 * form as the main window.
 */
namespace Obdalin.Forms
{
	using System;
	using System.Windows.Forms;

    internal static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
		private static void Main() 
        {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new SYS06A());
        }
	}
}
