/*
 * Starts the Windows Forms application. It sets process-wide network options and configures
 * rendering, then runs MainForm until it closes. If an exception escapes, its message is shown in
 * an error box.
 */
using System;
using System.Windows.Forms;

namespace OsmSoftwareCatalog
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                System.Net.ServicePointManager.Expect100Continue = true;
                // This assignment replaces the set of allowed protocols, so HTTPS connections made
                // later in this process offer only TLS 1.2.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
