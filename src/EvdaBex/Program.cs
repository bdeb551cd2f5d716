/*
 * Creates the shared FeliCa port and initializes its library before running the login form. Any
 * exception thrown during startup or while the form runs is shown in a message box, and the static
 * port reference is then cleared.
 */
using System;
using System.Windows.Forms;

namespace EvdaBex
{
    static class Program
    {
        public static Byte[] cryptKey = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,
                                         0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00 };

        /// <summary>
        /// Shared by the rest of the program through this static field, and valid only while Main
        /// is running.
        /// </summary>
        public static Felica.Port felica_port;

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                felica_port = new Felica.Port();
                // The result of Init is not checked here, so later code must test IsInit before
                // relying on the reader.
                felica_port.Init();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new frmLogin());
            }
            catch (Exception e)
            {
                // Catching here means a failure in Port construction, Init or the form ends the
                // program after the message, instead of with an unhandled exception.
                MessageBox.Show(e.ToString());
            }
            felica_port = null;
        }
    }
}
