/*
 * Shows the state of the service named by Constants.DcmServiceName and of its database, and lets
 * the user start or stop that service. SetEnables does all the reading: it runs once when the form
 * loads and again after every Start or Stop click, whether or not the click succeeded. It polls
 * ServiceManager for the service status, derives the Start/Stop enabled states from it, and then
 * asks Utility and CMDal for database usage, SQL Server state and database state. The Stop
 * button's Enabled flag is set from the status and then read back to choose the status text.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using DotDcmLib;
using System.ServiceProcess;
using System.Data.OleDb;
using DotDcmDal;

namespace dotDefenderCM
{
    public partial class FormStatus : Form
    {
        #region Constructors

        public FormStatus()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEnables();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Start Dcm Service
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonServiceStart_Click(object sender, EventArgs e)
        {
            // The caller's cursor is saved and restored after SetEnables. SetEnables saves and
            // restores the wait cursor itself, so the wait cursor stays up until the original
            // cursor is put back here.
            Cursor currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                // The catch blocks go from most to least specific. A missing service gets its own
                // message, while Win32Exception and every other failure show the same
                // start-failure message. Every failure is also logged.
                ServiceManager.StartService(Constants.DcmServiceName);
            }
            catch (ServiceManager.ServiceNotFoundException ex)
            {
                MessageBox.Show(Strings.ServiceIsNotInstalled, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.ServiceIsNotInstalled, ex);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show(Strings.FailedStartService, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.FailedStartService, ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.FailedStartService, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.FailedStartService, ex);
            }
            // Runs after failures too, so the buttons and text always match the service's real
            // state rather than the requested one.
            SetEnables();

            Cursor = currentCursor;
        }

        /// <summary>
        /// Stop Dcm Service
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonServiceStop_Click(object sender, EventArgs e)
        {
            Cursor currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                // Mirrors the start handler, with the stop-failure message for Win32Exception and
                // other errors.
                ServiceManager.StopService(Constants.DcmServiceName);
            }
            catch (ServiceManager.ServiceNotFoundException ex)
            {
                MessageBox.Show(Strings.ServiceIsNotInstalled, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.ServiceIsNotInstalled, ex);
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show(Strings.FailedStopService, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.FailedStopService, ex);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.FailedStopService, Strings.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, Strings.FailedStopService, ex);
            }
            SetEnables();

            Cursor = currentCursor;
        }

        private void SetEnables()
        {
            Cursor currentCursor = Cursor;
            Cursor = Cursors.WaitCursor;
            // This default is only shown if some reading succeeds. When every reading throws, the
            // not-installed branch sets the text instead.
            ServiceControllerStatus status = ServiceControllerStatus.Stopped;
            bool isServiceInstalled = false;
            bool stopChecking = false;
            int numberOfCheckTries;
            // The loop stops early only when a read throws. Otherwise it reads the status
            // Constants.ServiceStatusCheckReplies times, and the last reading decides the buttons
            // and text.
            for (numberOfCheckTries = 1; !stopChecking && numberOfCheckTries <= Constants.ServiceStatusCheckReplies; numberOfCheckTries++)
            {
            try
            {
                status = ServiceManager.GetServiceStatus(Constants.DcmServiceName);
                if (status == ServiceControllerStatus.StartPending || status == ServiceControllerStatus.StopPending)
                {
                    // After the pause, this pass still sets the buttons from the pending status:
                    // Stop is disabled and Start is enabled. The next pass reads the status again.
                    System.Threading.Thread.Sleep(Constants.ServiceStatusCheckInterval);
                }
                // Service installed
                isServiceInstalled = true;
                // Stop is enabled only when the status is Running, and Start is its inverse. So
                // Paused or StopPending leaves Start enabled.
                buttonServiceStop.Enabled = (status == ServiceControllerStatus.Running);
                buttonServiceStart.Enabled = (!buttonServiceStop.Enabled);
            }
            catch (ServiceManager.ServiceNotFoundException)
            {
                // Service not installed
                isServiceInstalled = false;
                // A missing service ends polling at once with no retry, so the buttons are never
                // set from a stale reading.
                stopChecking = true;
            }
            catch (Exception ex)
            {
                // Any other error is logged and handled exactly like a missing service, which
                // leaves both buttons disabled.
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Getting Dcm Service", ex);
                isServiceInstalled = false;
                stopChecking = true;
            }
            }
            // Runs after the loop, so it overrides any button states set on an earlier pass that
            // succeeded.
            if (!isServiceInstalled)
            {
                // Service not installed
                buttonServiceStop.Enabled = false;
                buttonServiceStart.Enabled = false;
                textBoxServiceStatus.Text = Strings.ServiceIsNotInstalled;
            }
            else if (buttonServiceStop.Enabled)
            {
                // Running
                textBoxServiceStatus.Text = status.ToString();
            }
            else
            {
                // Stopped
                textBoxServiceStatus.Text = status.ToString();
            }

            // Database
            DatabaseUtilization dbUsage = Utility.GetDBUtilizationInfo();
            // The tooltip is cleared on success so that an error text from an earlier refresh does
            // not stay attached to the box.
            if (dbUsage.InUse)
            {
                textBoxDBUsageByService.Text = Strings.ServiceUsesDBNormally;
                toolTip.SetToolTip(textBoxDBUsageByService, "");
            }
            else
            {
                textBoxDBUsageByService.Text = Strings.ServiceUsesDBAbnormally;
                toolTip.SetToolTip(textBoxDBUsageByService, dbUsage.Error);
            }

            try
            {
                // If a NullReferenceException is thrown here, the box is cleared so that neither
                // earlier text nor the designer's "Running" is shown.
                textBoxSqlServerStatus.Text = CMDal.GetDatabaseServerStatus(Helper.Instance.GetConnectionString()).ToString();
            }
            catch (System.NullReferenceException ex)
            {
                textBoxSqlServerStatus.Text = string.Empty;
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Getting Database Server Status", ex);
            }
            try
            {
                // Only NullReferenceException is caught, as in the SQL Server lookup above. The
                // connection string is fetched again for this call.
                textBoxDatabaseStatus.Text = CMDal.GetDatabaseStatus(Helper.Instance.GetConnectionString()).ToString();
            }
            catch (System.NullReferenceException ex)
            {
                textBoxDatabaseStatus.Text = string.Empty;
                Helper.Instance.Log.Report(Bravinia.Logger.LogSeverity.Error, "Getting Database Status", ex);
            }
            // Restores the cursor that was current on entry, which is the wait cursor when called
            // from a button handler.
            Cursor = currentCursor;
        }

        #endregion
    }
}
