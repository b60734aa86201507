/*
 * Entry point: logs the assembly file version and refuses a second instance through a named system
 * mutex, then runs the main form on an STA thread.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Configurator.Core;

namespace QG40NConfiguratorTool
{
    static class Program
    {
        public static string GetVersion()
        {
            return System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
        }

        static Mutex m = new Mutex(false, "QG40N Configurator V3");

        [STAThread]
        static void Main()
        {
            var logger = NLog.LogManager.GetCurrentClassLogger();
            logger.Info("QG40N Configurator: V " + GetVersion());
            // WaitOne returns false when another process holds the mutex for the whole second; the
            // warning then shows and Main returns before any form is created.
            if (!m.WaitOne(TimeSpan.FromSeconds(1), false))
            {
                MessageBox.Show("The application is already running.", Application.ProductName,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit();
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
