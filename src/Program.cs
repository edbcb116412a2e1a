/*
 * Starts the application. It reads the Language entry from Language.ini when that file exists in
 * the working directory and registers TransController as an observer of ComController before any
 * form opens. It then runs the Search form only if the named mutex shows no other instance is
 * running.
 */
using System;
using System.Windows.Forms;
using NoPass.CustomView;
using System.IO;
using NoPass.Properties;
using NoPass.Utils;
using NoPass.Controller;
using NoPass.Forms;
using System.Threading;
using System.Runtime.InteropServices;

namespace NoPass
{
    static class Program
    {
        [DllImport("user32", EntryPoint = "SetForegroundWindow")]
        private static extern int SetForegroundWindow(IntPtr hwnd);
        static private Mutex mutex;
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            if(File.Exists("Language.ini"))
            {
                Util.IniReadValues("Language", "Language", Directory.GetCurrentDirectory() + @"\Language.ini");
            }

            ComController.Instance().AddObserver(TransController.Instance());

            mutex = new Mutex(true, "OnlyRun");
            // WaitOne(0) tests without blocking; a second process gets false and exits at once,
            // while the first runs the Search form until it closes and then releases the mutex.
            if (mutex.WaitOne(0, false))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(Search.Instance());
                mutex.ReleaseMutex();
            }
            else
            {
                Application.Exit();
                System.Environment.Exit(0);
            }
        }
    }
}
