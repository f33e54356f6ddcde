/*
 * Starts the measurement form only when no other process holds the named mutex, so a second launch
 * shows a warning and exits.
 */
using System;
using System.Windows.Forms;

namespace MultiChannelAnemomaster
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            const string programName = "MultiChannelAnemomasterPRO";
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, programName);

            bool isLocked = false;
            try
            {
                // A zero timeout tests ownership without blocking, and an abandoned mutex still
                // passes ownership to this thread, so it counts as locked.
                try { isLocked = mutex.WaitOne(0, false); }
                catch (System.Threading.AbandonedMutexException) { isLocked = true; }

                if (!isLocked)
                {
                    MessageBox.Show(
                        Properties.Resources.MSG_MULTI_START,
                        Properties.Resources.MSG_MULTI_START_TITLE,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);

                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // Run blocks until the form closes, so the mutex stays held while the program runs
                // and is released in finally only if it was acquired.
                Application.Run(new FormMeasure());
            }
            finally { if (isLocked) mutex.ReleaseMutex(); }
        }
    }
}
