/*
 * Starts the management GUI. A static constructor loads the application settings and records the
 * executable's folder, and Main runs the start-up checks before opening FormMain. Main refuses to
 * run after a fixed trial period, sets the Helper module name before the first log call so the
 * logger is named for the GUI, rejects users outside the Administrators role, and uses a named
 * mutex so only one instance runs at a time. Once past the trial check, exceptions escaping
 * start-up or the form are logged rather than shown, and the finally block calls Log.Exit.
 */
using System;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmLib;
using System.Diagnostics;
using System.Security.Principal;
using System.Threading;
using System.IO;

namespace dotDefenderCM
{
    public static class Program
    {
        static dotDefenderCM.Properties.Settings dotDcmSettings_;
        internal static dotDefenderCM.Properties.Settings DotDcmSettings
        {
            get
            {
                return dotDcmSettings_;
            }
        }

        /// <summary>
        /// The folder of the running executable, not the process's working directory; it is set
        /// once by the static constructor.
        /// </summary>
        public static string CurrentDirectoryPath;


        static Program()
        {
            dotDcmSettings_ = new dotDefenderCM.Properties.Settings();

            FileInfo myFile = new FileInfo(Application.ExecutablePath);
            CurrentDirectoryPath = myFile.DirectoryName;
        }// end of: static Program()


        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //for trial v:
            TimeSpan diff = System.DateTime.Now.Subtract(new System.DateTime(2009, 1, 26));
            // Days counts whole days since the fixed start, so from day 271 on the message is
            // shown and Main returns before any logging or other checks.
            if (diff.Days > 270)
            {
                System.Windows.Forms.MessageBox.Show("Your license has expired. Please contact support@vendor.example to renew your dotDefender CM license.", "dotDefender CM has expired", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //for trial ^

            bool createdNew = false;
            Mutex m = null;

            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Must come before the first Log access on the next line, because the logger takes
                // this name when it is first created.
                Helper.Instance.ModuleName = Strings.Title + "-GUI";
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Debug, "IN");

                if (false == CheckIfAdministrator()) {
                    MessageBox.Show(Strings.UserIsNotAuthorized, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The mutex is named with the title text. createdNew is false when a mutex with
                // that name already exists, meaning another instance holds it.
                m = new Mutex(true, Strings.Title, out createdNew);
                if (!createdNew)
                {
                    MessageBox.Show(Strings.ApplicationIsAlreadyRunning, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                Application.Run(new FormMain());
                // Keeps the mutex reachable until Run returns; without this, it could be collected
                // while the form is still open, letting a second instance start.
                GC.KeepAlive(m);
            }
            catch (Exception e)
            {
                // No message is shown; the error is only logged, and Main then returns, which ends
                // the application.
                if (Helper.Instance != null && Helper.Instance.Log != null)
                {
                    Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, e.Message);
                }
            }
            finally
            {
                try
                {
                    // Any exception thrown while shutting down the logger is swallowed, so exiting
                    // is never interrupted.
                    Helper.Instance.Log.Exit();
                }
                catch { }

            }
        }// end fo: Main()

        /// <summary>
        /// Returns true only when the current Windows user is in the built-in Administrators role.
        /// Any exception gives false, so the user is rejected.
        /// </summary>
        static bool CheckIfAdministrator()
        {
            bool isAdministrator = false;
            try
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Debug, "IN");

                // Makes Thread.CurrentPrincipal a WindowsPrincipal; without it the casts below
                // would fail, and the catch would return false.
                AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
                WindowsPrincipal principal = (WindowsPrincipal)Thread.CurrentPrincipal;
                WindowsIdentity identity = (WindowsIdentity)principal.Identity;

                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "identity.Name:" + identity.Name);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "Users?" + principal.IsInRole(WindowsBuiltInRole.User));
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "Administrators?" + principal.IsInRole(WindowsBuiltInRole.Administrator));
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "identity.IsAuthenticated?" + identity.IsAuthenticated);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "identity.IsAnonymous?" + identity.IsAnonymous);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Info, "identity.AuthenticationType?" + identity.AuthenticationType);

                // Under User Account Control, a token that is not elevated reports false here,
                // even for a member of Administrators.
                if (principal.IsInRole(WindowsBuiltInRole.Administrator))
                {
                    isAdministrator = true;
                }

                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Debug, "OUT");
            }
            catch (Exception e)
            {
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, e.Message);
            }
            return isAdministrator;
        }
    }// end of: class Program
}
