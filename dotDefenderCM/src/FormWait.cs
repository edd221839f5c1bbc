/*
 * Shows a wait dialog that, once loaded, starts a worker thread to save the wizard pages' settings
 * and restart the service and database. The worker writes the SMTP, notification and SQL Server
 * values from the four wizard pages to the registry, encrypting the credentials and the connection
 * string. It then polls the named Windows service and stops it if it is running. It starts it
 * again if it is not running, and retries database initialization up to ten times. Failures are
 * shown in message boxes and logged rather than thrown. The form cancels every close until the
 * worker sets completed_, and the final close is marshalled back to the UI thread through Invoke.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using Bravinia.Logger;

namespace dotDefenderCM
{
    /// <summary>
    /// Holds references to the four wizard pages; their properties are read only inside DoWork, on
    /// the worker thread.
    /// </summary>
    public class FormWait : Form
    {
        /// <summary>
        /// Number of passes in each of the three service loops (polling, stopping, starting). At
        /// 1500 ms per pass, the stop or start loop can sleep up to 4.5 seconds.
        /// </summary>
        private const int ServiceStatusCheckReplies = 3;

        private const int ServiceStatusCheckInterval = 1500; // 1.5 seconds

        /// <summary>
        /// Service name passed to every ServiceManager call in DoWork.
        /// </summary>
        private const string DcmServiceName = "dotDefender.CM.Service";

        /// <summary>
        /// Compared with Win32Exception.NativeErrorCode when starting fails; a match suppresses the
        /// warning box but the error is still logged.
        /// </summary>
        private const int ERROR_SERVICE_ALREADY_RUNNING = 0x420;

        private readonly FormOptionsWizardPageApplicationMail pageApplicationEmail_;
        private readonly FormOptionsWizardPageSmtp pageSmtp_;
        private readonly FormOptionsWizardPageSqlServer pageSqlServer_;
        private readonly FormOptionsWizardPageSystemEmail pageSystemEmail_;

        /// <summary>
        /// Close gate read by OnClosing. It is false until DoWork reaches its end, so any close
        /// attempt before then is cancelled. It is written on the worker thread and read on the UI
        /// thread.
        /// </summary>
        private bool completed_;

        /// <summary>
        /// Only stores the pages; their values are read later, when DoWork runs after the form
        /// loads.
        /// </summary>
        public FormWait(FormOptionsWizardPageApplicationMail pageApplicationEmail,
                        FormOptionsWizardPageSqlServer pageSqlServer, FormOptionsWizardPageSmtp pageSmtp,
                        FormOptionsWizardPageSystemEmail pageSystemEmail)
        {
            InitializeComponent();

            pageApplicationEmail_ = pageApplicationEmail;
            pageSmtp_ = pageSmtp;
            pageSqlServer_ = pageSqlServer;
            pageSystemEmail_ = pageSystemEmail;

            completed_ = false;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The label is set on the UI thread before the worker starts, replacing the designer
            // placeholder text.
            labelStatus.Text = Strings.UpdatingConfig;
            // A new Thread is a foreground thread by default, so the process stays alive until
            // DoWork returns.
            new Thread(DoWork).Start();
        }

        private void DoWork()
        {
            // Paired with MethodExit at the end of DoWork; no early return exists between them.
            Helper.Instance.Log.MethodEntrance();
            // Save SMTP settings

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                                DotDcmLib.Constants.SMTPSERVER_REG_KEY_IP, pageSmtp_.HostName);

            DotDcmLib.RegUtil.SetIntValue(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_PORT, pageSmtp_.Port);

            // With authentication off, the user and password values are overwritten with empty
            // strings, so credentials saved earlier do not remain in the registry.
            if (pageSmtp_.Authentication)
            {
                DotDcmLib.RegUtil.SetStringValueEncrypted(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_USER,
                                                            pageSmtp_.UserName);

                DotDcmLib.RegUtil.SetStringValueEncrypted(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_PASSWORD,
                                                            pageSmtp_.UserPassword);
            }
            else
            {
                DotDcmLib.RegUtil.SetStringValueEncrypted(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_USER, "");

                DotDcmLib.RegUtil.SetStringValueEncrypted(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_PASSWORD,
                                                            "");
            }

            // The SSL flag is stored as an integer value, 1 for true and 0 for false.
            DotDcmLib.RegUtil.SetIntValue(DotDcmLib.Constants.SMTPSERVER_REG_PATH,
                                            DotDcmLib.Constants.SMTPSERVER_REG_KEY_USESLL,
                                            pageSmtp_.UseSsl ? 1 : 0);

            // Save System E-Mail Notification settings

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO,
                                                pageSystemEmail_.To);

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM,
                                                pageSystemEmail_.From);

            // Save Application E-Mail Notification settings

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO,
                                                pageApplicationEmail_.To);

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM,
                                                pageApplicationEmail_.From);

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT,
                                                pageApplicationEmail_.Subject);

            DotDcmLib.RegUtil.SetStringValue(DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                                DotDcmLib.Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY,
                                                pageApplicationEmail_.Priority);

            // Save SQL Server settings

            string connectionString = Helper.Instance.BuildConnectionString(
                pageSqlServer_.DatabaseServerName, pageSqlServer_.DatabaseLogin,
                pageSqlServer_.DatabasePassword,
                pageSqlServer_.DatabaseAuthentication == 0
                    ? DatabaseAuthenticationType.Windows
                    : DatabaseAuthenticationType.Sql);

            // DatabaseAuthentication 0 selects Windows authentication and any other value selects
            // SQL. The login and password are passed to BuildConnectionString in both cases.
            DotDcmLib.RegUtil.SetStringValueEncrypted(DotDcmLib.Constants.DATABASE_REG_PATH,
                                                        DotDcmLib.Constants.DATABASE_REG_KEY_CONNECTIONSTRING,
                                                        connectionString);

            // Manage service state
            bool serviceIsAvailable = false;
            // Set by either catch to end the polling loop after the first failure.
            bool exceptionOccurred = false;
            // Starts as 0, which is not a named ServiceControllerStatus member. If the first
            // status read throws, 0 is what the debug log below prints.
            ServiceControllerStatus serviceStatus = 0;
            // The loop does not break on a stable status; it reads three times and keeps the last
            // value. Example: StartPending, StartPending, Running sleeps 3 seconds and leaves
            // serviceStatus Running.
            for (int i = 1; !exceptionOccurred && i <= ServiceStatusCheckReplies; ++i)
            {
                try
                {
                    serviceStatus = DotDcmLib.ServiceManager.GetServiceStatus(DcmServiceName);
                    if ((ServiceControllerStatus.StartPending == serviceStatus)
                        || (ServiceControllerStatus.StopPending == serviceStatus))
                    {
                        Thread.Sleep(ServiceStatusCheckInterval); // let the service to either start or stop
                    }
                    serviceIsAvailable = true;
                }
                catch (DotDcmLib.ServiceManager.ServiceNotFoundException)
                {
                    // ServiceNotFoundException means the service is not installed; it ends polling
                    // without logging.
                    serviceIsAvailable = false;
                    exceptionOccurred = true;
                }
                catch (Exception exc)
                {
                    Helper.Instance.Log.Report(LogSeverity.Error,
                        "Getting Dcm Service",
                        exc);
                    serviceIsAvailable = false;
                    exceptionOccurred = true;
                }
            }
            // After this warning, both service blocks below are skipped, but the database step
            // still runs.
            if (!serviceIsAvailable)
            {
                MessageBox.Show(Strings.ServiceIsNotInstalled,
                    Strings.Title, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            Helper.Instance.Log.Debug3(
                string.Format("(P 001): serviceIsAvailable: {0}, serviceStatus: {1}",
                    serviceIsAvailable.ToString(), serviceStatus.ToString()));
            // Stopping happens only when the last polled status was Running.
            if (serviceIsAvailable && (ServiceControllerStatus.Running == serviceStatus))
            {
                try
                {
                    // Each pass reads the status first and breaks once it is no longer Running.
                    // Example: pass 1 reads Running, stops, sleeps; pass 2 reads Stopped and
                    // breaks, leaving serviceStatus Stopped for the start block.
                    for (int i = 1; i <= ServiceStatusCheckReplies; ++i)
                    {
                        Helper.Instance.Log.Debug3(
                            string.Format("Stopping service, attempt # {0}", i));

                        serviceStatus = DotDcmLib.ServiceManager.GetServiceStatus(DcmServiceName);
                        if (serviceStatus != ServiceControllerStatus.Running)
                        {
                            break;
                        }

                        // serviceStatus still holds the value read before this call. If the third
                        // pass read Running, the loop ends with Running and the start block below
                        // is skipped.
                        DotDcmLib.ServiceManager.StopService(DcmServiceName);

                        // need to wait for a while, before repeating the check
                        Helper.Instance.Log.Debug3(
                            string.Format("Stopping service, waiting {0} milliseconds ...",
                                ServiceStatusCheckInterval));
                        Thread.Sleep(ServiceStatusCheckInterval);
                    }
                }
                catch (DotDcmLib.ServiceManager.ServiceNotFoundException snfex)
                {
                    // Any exception ends the remaining stop passes; serviceStatus keeps whatever
                    // was last read.
                    MessageBox.Show(Strings.ServiceIsNotInstalled,
                        Strings.Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Helper.Instance.Log.Report(LogSeverity.Error,
                        Strings.ServiceIsNotInstalled, snfex);
                }
                catch (Win32Exception w32ex)
                {
                    MessageBox.Show(Strings.FailedStopService,
                        Strings.Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Helper.Instance.Log.Report(LogSeverity.Error, Strings.FailedStopService,
                        w32ex);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Strings.FailedStopService,
                        Strings.Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Helper.Instance.Log.Report(LogSeverity.Error, Strings.FailedStopService,
                        ex);
                }
            }
            Helper.Instance.Log.Debug3(
                string.Format("(P 002): serviceIsAvailable: {0}, serviceStatus: {1}",
                    serviceIsAvailable, serviceStatus));
            // Covers both a service that was already stopped and one just stopped above, since
            // both leave serviceStatus not Running.
            if (serviceIsAvailable && (ServiceControllerStatus.Running != serviceStatus))
            {
                try
                {
                    for (int i = 1; i <= ServiceStatusCheckReplies; ++i)
                    {
                        Helper.Instance.Log.Debug3(
                            string.Format("Starting service, attempt # {0}", i));

                        // Mirrors the stop loop: read first, break once Running, otherwise start
                        // and wait 1.5 seconds before checking again.
                        serviceStatus = DotDcmLib.ServiceManager.GetServiceStatus(DcmServiceName);
                        if (serviceStatus == ServiceControllerStatus.Running)
                        {
                            break;
                        }

                        DotDcmLib.ServiceManager.StartService(DcmServiceName);

                        // need to wait for a while, before repeating the check
                        Helper.Instance.Log.Debug3(
                            string.Format("Starting service, waiting {0} milliseconds ...",
                                ServiceStatusCheckInterval));
                        Thread.Sleep(ServiceStatusCheckInterval);
                    }
                }
                catch (DotDcmLib.ServiceManager.ServiceNotFoundException snfex)
                {
                    MessageBox.Show(Strings.ServiceIsNotInstalled,
                        Strings.Title, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    Helper.Instance.Log.Report(LogSeverity.Error,
                        Strings.ServiceIsNotInstalled, snfex);
                }
                catch (Win32Exception w32ex)
                {
                    // An already-running service is recognised by either the native code or the
                    // message text. The text match works only where the system message has exactly
                    // that wording.
                    if (ERROR_SERVICE_ALREADY_RUNNING != w32ex.NativeErrorCode
                        && !w32ex.Message.Contains("An instance of the service is already running"))
                    {
                        MessageBox.Show(Strings.FailedStartService,
                                        Strings.Title, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                    Helper.Instance.Log.Report(LogSeverity.Error, Strings.FailedStartService,
                        w32ex);
                }
                catch (Exception ex)
                {
                    // Non-Win32 exceptions carry no native code, so only the message text can
                    // suppress the warning here.
                    if (!ex.Message.Contains("An instance of the service is already running"))
                    {
                        MessageBox.Show(Strings.FailedStartService,
                                        Strings.Title, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                    }
                    Helper.Instance.Log.Report(LogSeverity.Error, Strings.FailedStartService,
                        ex);
                }
            }

            // Restart database

            DotDcmLib.ActionResult res = new DotDcmLib.ActionResult();

            // Up to ten initialization attempts, 500 ms apart. The loop runs at least once, so res
            // always holds a real InitDB result when checked below.
            for (int i = 1; i <= 10; ++i)
            {
                if (pageSqlServer_.DatabaseAuthentication == 0)
                {
                    // Windows authentication passes empty login and password. InitDB then runs
                    // against the connection string just set on Helper.
                    Helper.Instance.SetConenctionString(pageSqlServer_.DatabaseServerName, "", "",
                                                        DatabaseAuthenticationType.Windows);
                    res = Helper.Instance.InitDB();
                }
                else
                {
                    Helper.Instance.SetConenctionString(pageSqlServer_.DatabaseServerName,
                                                        pageSqlServer_.DatabaseLogin,
                                                        pageSqlServer_.DatabasePassword,
                                                        DatabaseAuthenticationType.Sql);
                    res = Helper.Instance.InitDB();
                }
                // The first success stops further attempts; each failure logs res.Error before
                // waiting.
                if (res.IsOk)
                {
                    break;
                }
                Helper.Instance.Log.Debug3(
                    string.Format("Error during restart DB: {0}. Wait...", res.Error));
                Thread.Sleep(500);
            }
            // After ten failures the error box is shown, but the window still closes below.
            if (!res.IsOk)
            {
                MessageBox.Show(Strings.FailedToConnectToDb, Strings.Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Must be set before CloseWindow, or OnClosing would cancel the close.
            completed_ = true;
            CloseWindow();
            Helper.Instance.Log.MethodExit();
        }

        /// <summary>
        /// When InvokeRequired is true, the call comes from the worker thread. Invoke blocks that
        /// thread while CloseWindow runs again on the UI thread, where it takes the else branch and
        /// closes.
        /// </summary>
        private void CloseWindow()
        {
            if (labelStatus.InvokeRequired)
            {
                FinishWindowDelegate d = CloseWindow;
                Invoke(d);
            }
            else
            {
                Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancels every close, from any source, until the worker has finished. The designer
            // also sets ControlBox false, so there is no close button.
            e.Cancel = !completed_;

            base.OnClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this check keeps Dispose
            // from touching a null container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer code

        private IContainer components;
        private Infragistics.Win.Misc.UltraLabel labelStatus;
        private Infragistics.Win.Misc.UltraGroupBox grpBackground;

        /// <summary>
        /// The designer sets wait cursors on both the form and the label, and gives the label
        /// placeholder text that OnLoad replaces. StartPosition is Manual, so any placement is left
        /// to the caller.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStatus = new Infragistics.Win.Misc.UltraLabel();
            this.grpBackground = new Infragistics.Win.Misc.UltraGroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(12, 78);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(35, 13);
            this.labelStatus.TabIndex = 0;
            this.labelStatus.Text = "label1";
            this.labelStatus.UseWaitCursor = true;
            // 
            // grpBackground
            // 
            this.grpBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpBackground.Location = new System.Drawing.Point(0, 0);
            this.grpBackground.Name = "grpBackground";
            this.grpBackground.Size = new System.Drawing.Size(421, 192);
            this.grpBackground.TabIndex = 1;
            this.grpBackground.Controls.Add(this.labelStatus);
            // 
            // FormWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 192);
            this.ControlBox = false;
            this.Controls.Add(this.grpBackground);
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormWait";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Updating settings...";
            this.UseWaitCursor = true;
            ((System.ComponentModel.ISupportInitialize)(this.grpBackground)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Matches CloseWindow's signature so that method can be passed to Invoke.
        /// </summary>
        private delegate void FinishWindowDelegate();
        #endregion
    }
}
