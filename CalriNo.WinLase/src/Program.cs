using System;
using System.Windows.Forms;
using CalriNo.WinLase.Forms;

namespace CalriNo.WinLase
{
    static class Program
    {
        static string copyrightYear = "2019";
        static string releaseDate = "10/24/2019";
        static string releaseState = "";
        ///<Summary>
        /// The main entry point for the application.
        ///</Summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                // This must run before the first window is created, so it comes ahead of the
                // splash screen.
                Application.SetCompatibleTextRenderingDefault(false);

                SplashScreen.ShowSplash(copyrightYear, releaseDate, releaseState);

                Application.Run(new MainForm());
            }
            catch (Exception e)
            {
                using (UnhandledExceptionForm frm = new UnhandledExceptionForm(e))
                {
                    frm.ShowDialog();
                }
            }
        }
    }
}
