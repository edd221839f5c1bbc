/*
 * Runs a timer-driven loop that polls a set of managed servers and stores what they report through
 * the CMDal data layer. Start hands setup to a new thread: StartCore reads SMTP, system-mail and
 * timer settings from the registry, brings up the data layer, loads and trims the attack and audit
 * row counts, and only then enables the timer. Each tick disables the timer and starts one thread
 * per due task. Each thread runs ExecuteTask, which fetches status, audit or attack data through a
 * Communicator and writes it back. The tick then waits a bounded time, aborts threads still alive,
 * and runs account reports, a daily ping and a 30-day license report. Stop, Pause and Resume share
 * m_InsideIteration, m_Paused, the m_Timer lock and m_StopEvent with the tick, so shutdown is
 * finished by whichever thread is active.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DotDcmDal;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Net.NetworkInformation;
using System.Net;

using Bravinia.Logger;
using DotDcmComm;
using DotDcmLib;
using System.Timers;
using DotDcmBusinessObjects.Enums;
using ReportUsages = DotDcmBusinessObjects.Enums.DefaultNotificationUsages;
using DotDcmBusinessObjects;
using System.Net.Mail;
using Microsoft.Win32;
using System.Runtime.InteropServices;


namespace dotDCMServiceCore
{
    /// <summary>
    /// Singleton service core that runs on a System.Timers.Timer. Each tick polls every managed
    /// server's tasks on separate threads, waits for them up to a bounded time, then does customer
    /// reports, a daily ping and a monthly license report.
    /// </summary>
    public class CMServiceCore : IService
    {
        #region Const Members

        /// <summary>
        /// Tick period in seconds, used by StartCore only when GetTimerInterval throws. It is
        /// converted to milliseconds in the same place as the registry value.
        /// </summary>
        private const int DEFAULT_TIMER_INTERVAL_IN_SECONDS = 30;

		/// <summary>
		/// In seconds
		/// </summary>
		private const int TASK_TIME_OUT_IN_SECONDS = 15;
		/// <summary>
		/// These two set how long a tick waits for its task threads. TASK_SURVIVAL_TREUSHOLD caps
		/// the number of polls. TASK_SURVIVAL_Devider splits TASK_TIME_OUT_IN_SECONDS into the
		/// length of one poll. Raising either lengthens the time before the abort pass runs, and
		/// during that time the timer stays off.
		/// </summary>
		private const int TASK_SURVIVAL_TREUSHOLD = 100;
		private const int TASK_SURVIVAL_Devider = 10;

        /// <summary>
        /// Fallback SMTP settings applied when their registry reads throw: a host on the local
        /// machine, the standard SMTP port, and no SSL. Each setting falls back on its own, so a
        /// configured host can still be paired with the default port.
        /// </summary>
        private const string DEFAULT_SMTP_HOSTNAME = "127.0.0.1";
        private const int DEFAULT_SMTP_PORT = 25;
        private const bool DEFAULT_SMTP_USE_SSL = false;

        /// <summary>
        /// Subject and body texts for system mails about the database connection. They are sent
        /// through NotifySystem, which sends nothing unless both system addresses were read at
        /// startup.
        /// </summary>
        private const string SYSTEM_EMAIL_NOTIFICATION_SUBJECT = "dotDefender CM System Notification";
        private const string SYSTEM_EMAIL_NOTIFICATION_BODY_WORNG_DB_CONNECTION_DETAILS = "Invalid database connection parameters";
        private const string SYSTEM_EMAIL_NOTIFICATION_BODY_DAL_STATUS_UNAVAILABLE = "Failed to establish connection to the dotDefender CM database.";
        private const string SYSTEM_EMAIL_NOTIFICATION_BODY_DAL_STATUS_AVAILABLE = "Succeeded to establish connection to the dotDefender CM database.";

        private const int DefaultAttackEventsCheckIntervals = 10000;
        private const int DefaultAttackEventsBeforeDays = 30;
        private const int DefaultAttackEventsBeforeMins = 0;
        #endregion
        #region Event's members
        /// <summary>
        /// Element and attribute names used to read an audit reply. The root audit element holds an
        /// events element whose children carry id, time, user and text attributes.
        /// AuditSelectNodesTag selects every event element anywhere in the document, which is how
        /// GetAuditHistoryList and DefineLastDateFromAudits walk the events.
        /// </summary>
        private const string AuditEventTagAudit = "audit";
        private const string AuditEventTagEvents = "events";
        private const string AuditEventAttributeEventID = "eventid";
        private const string AuditEventAttributeDateTime = "datetime";
        private const string AuditEventAttributeUserName = "user";
        private const string AuditEventAttributeEventString = "eventstring";
        private const string AuditSelectNodesTag = "//event";
        #endregion

        #region AttackEvent Members
        /// <summary>
        /// Root element of an attack-events reply and the name its event children must have.
        /// ConvertXmlToListOfAttackEvents skips children with any other name.
        /// </summary>
        private const string AttackEventsTagAttackEvents = "attackEvents";
        private const string AttackEventsTagAttackEvent = "attackEvent";
        /// <summary>
        /// Cached row counts of the AttackEvents and AuditHistory tables. The Define...Status
        /// methods load them from the database. Each stored batch adds its size, and the cleaners
        /// compare them against the configured caps, so they only approximate the tables between
        /// recounts.
        /// </summary>
        private long totalAttackEventsCount_;
        private long totalAuditHistoryCount_;
        /// <summary>
        /// Countdowns of events stored since the last trim. They start at 0, so the first non-empty
        /// batch drives them negative and triggers a cleanup check. For example, a batch of 5 gives
        /// -5. After the check they are reloaded from the configured check intervals.
        /// </summary>
        private long attackEventsCount = 0;
        private long auditHistoryCount = 0;
        /// <summary>
        /// Held by a task thread while it stores its rows and counts and trims them, so two
        /// servers of one tick never trim from a stale total.
        /// </summary>
        private readonly object m_RowsLock = new object();
        #endregion AttackEvent Members

        #region Static Members

        /// <summary>
        /// Audit event ids that BuildAuditMailBody lists in configuration-change mails. Events with
        /// other ids are still stored as audit history but left out of the mail, and a batch with
        /// no listed id sends no mail at all.
        /// </summary>
        static readonly List<string> auditEventIDToSendNotification_;
        /// <summary>
        /// The only instance. It is created by the static constructor, so the private constructor's
        /// side effects happen on the first use of the type.
        /// </summary>
        static readonly CMServiceCore m_Instance;

        #endregion
        #region Private Members

        /// <summary>
        /// Fires the ticks and also serves as the lock object for Pause, Resume and the tick's
        /// re-enable step. Sharing one lock means a tick that finishes while Pause runs cannot
        /// switch the timer back on after the pause has turned it off.
        /// </summary>
        private System.Timers.Timer m_Timer;
        /// <summary>
        /// SMTP settings read once in StartCore and shared by every mail path: account attack
        /// reports, task notifications and system mails. Credentials are used only when both the
        /// user name and the password are non-empty.
        /// </summary>
        private string m_SmtpHostName;
        private int m_SmtpPort;
        private string m_SmtpUserName;
        private string m_SmtpPassword;
        private bool m_SmtpUseSsl;
        /// <summary>
        /// Sender and recipients for system mails. The recipient value may list several addresses
        /// separated by semicolons, which SendSystemEmail turns into commas. m_SystemEmailFrom is
        /// also the sender of the per-account attack report mails.
        /// </summary>
        private string m_SystemEmailFrom;
        private string m_SystemEmailTo;

        /// <summary>
        /// Lifecycle state. The start thread moves it from Starting to Running, or to Stopped on
        /// failure. StopCore sets Stopping, and either StopCore or the tick that was running when
        /// Stop arrived sets Stopped.
        /// </summary>
        private ServiceCoreStatus m_Status;
        /// <summary>
        /// True while m_Timer_Elapsed runs its task phase, up to the end of its finally. StopCore
        /// and Resume read it to decide whether they finish their own work or leave it to the tick.
        /// </summary>
        private bool m_InsideIteration;
        /// <summary>
        /// Set by Pause and cleared by Resume. It is read on timer threads both at the start of a
        /// tick and before each task launch, so a pause also stops further launches within a tick
        /// already in progress.
        /// </summary>
        private volatile bool m_Paused;
        /// <summary>
        /// DAL status recorded by the previous tick. The tick's finally mails a system notification
        /// when the current status differs from it, except on the first tick.
        /// </summary>
        private CMDal.Status m_LastDalStatus;

        /// <summary>
        /// Signaled by StopCore and reset by StartCore. Task threads test it with a zero timeout
        /// between steps and return early with the task marked Stopped. The tick's finally tests it
        /// to decide whether to complete a stop.
        /// </summary>
        private System.Threading.ManualResetEvent m_StopEvent = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Keeps the status-change mail from firing on the first tick, when m_LastDalStatus still
        /// holds its default value.
        /// </summary>
        private bool m_FirstTime = true;
        
        /// <summary>
        /// True while a not-initialized mail may still be sent. It is cleared after the first such
        /// mail and restored on the first tick that finds the DAL initialized again, so each outage
        /// produces one mail and one utilization update.
        /// </summary>
        private bool m_NotifyDalNotInitialized = true;


        #endregion Private Members


        #region Ctor & Dtor

        /// <summary>
        /// Exits the logger only when it still reports Started, so a logger already closed by
        /// StopCore or by a stopping tick is not exited a second time.
        /// </summary>
        ~CMServiceCore()
        {
            if (LogManager.Status == LogManager.LogManagerStatus.Started)
            {
                LogManager.Instance.Exit();
            }
        }
        #endregion

        #region Properties
        #region Status
        public ServiceCoreStatus Status
        {
            get { return m_Status; }
        }
        #endregion
        #region Instance
        public static CMServiceCore Instance
        {
            get { return m_Instance; }
        }
        #endregion Instance
        #endregion Properties

        /// <summary>
        /// Runs once, on the first use of the type. It builds the singleton and the fixed list of
        /// audit event ids that may appear in configuration-change mails.
        /// </summary>
        static CMServiceCore()
        {
            m_Instance = new CMServiceCore();

            auditEventIDToSendNotification_ = new List<string>();
            auditEventIDToSendNotification_.Add("dotdefender_stopped");
            auditEventIDToSendNotification_.Add("dotdefender_started");
            auditEventIDToSendNotification_.Add("session_protection_enabled");
            auditEventIDToSendNotification_.Add("session_protection_disabled");
            auditEventIDToSendNotification_.Add("dsp_set_to_protection");
            auditEventIDToSendNotification_.Add("dsp_set_to_disable");
            auditEventIDToSendNotification_.Add("dsp_set_to_monitor");
            auditEventIDToSendNotification_.Add("configuration_changed");
        }

        /// <summary>
        /// Sets up the configuration holder and a disabled timer wired to m_Timer_Elapsed, without
        /// reading the registry; that waits for Start. It also publishes a database utilization
        /// record marked usable with an empty message, which the tick replaces when the DAL fails
        /// or recovers.
        /// </summary>
        private CMServiceCore()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Constructing CMServiceCore");

            ServiceConfig.Instance = new ServiceConfig();

            m_Timer = new System.Timers.Timer();
            m_Timer.Enabled = false;
            m_Timer.Elapsed += new System.Timers.ElapsedEventHandler(m_Timer_Elapsed);

            DotDcmLib.Utility.PutDBUtilizationInfo(new DatabaseUtilization(true, ""));
        }

        #region Public Methods

        #region Start()
        /// <summary>
        /// Returns at once. Configuration and database setup run on a new thread in StartCore, so
        /// the caller sees Starting until that thread sets Running or Stopped. The catch here only
        /// covers creating or starting that thread.
        /// </summary>
        public void Start()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Starting CMServiceCore");
            try
            {
                m_Status = ServiceCoreStatus.Starting;
                Thread startThread = new Thread(new ThreadStart(StartCore));
                startThread.Start();
            }
            catch (Exception ex)
            {
                m_Status = ServiceCoreStatus.Stopped;
                LogManager.Instance.Report(LogSeverity.Fatal, "Failed to start CMServiceCore", ex);
            }
        }

        #endregion

        #region Stop()
        public void Stop()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Stopping CMServiceCore");
            StopCore();
        }

        #endregion

        /// <summary>
        /// Stops further ticks without interrupting a tick in progress. The flag and the timer
        /// change together under the m_Timer lock, and the tick's finally takes the same lock, so
        /// the finally cannot re-enable the timer after this has run.
        /// </summary>
        public void Pause()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Pausing CMServiceCore");
            lock (m_Timer)
            {
                m_Paused = true;
                m_Timer.Enabled = false;
            }
        }

        /// <summary>
        /// Clears the pause under the same lock that Pause and the tick's finally use, so exactly
        /// one of them turns the timer back on.
        /// </summary>
        public void Resume()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Resuming CMServiceCore");
            lock (m_Timer)
            {
                m_Paused = false;
                // An iteration in progress re-enables the timer in its finally.
                if (!m_InsideIteration)
                {
                    m_Timer.Enabled = true;
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        #region StartCore()
        /// <summary>
        /// Each setting is read in its own try, so one missing registry value falls back to a
        /// default without stopping the rest. The order matters: mail settings are set before
        /// StartDAL so startup failures can already be mailed, and the DAL is started before the
        /// row counts are read and before the timer starts. An exception that escapes, such as a
        /// failed connection-string read inside StartDAL, ends here with status Stopped and the
        /// timer never enabled.
        /// </summary>
        private void StartCore()
        {
            try
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Reading CMServiceCore configuration");

                int timerInterval;
                try
                {
                    timerInterval = GetTimerInterval();
                }
                catch (Exception ex)
                {
                    timerInterval = DEFAULT_TIMER_INTERVAL_IN_SECONDS;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: TimerInterval. Using default value: " + DEFAULT_TIMER_INTERVAL_IN_SECONDS.ToString() + " seconds.", ex);
                }

                // The registry value is in seconds, the timer wants milliseconds. For example, 30
                // becomes 30000.
                m_Timer.Interval = timerInterval * 1000;

                // Every registry reader below throws on a missing key or subkey, and each catch
                // keeps startup going with a default or an empty value.
                try
                {
                    m_SmtpHostName = GetSmtpHostName();
                }
                catch (Exception ex)
                {
                    m_SmtpHostName = DEFAULT_SMTP_HOSTNAME;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: SmtpHostName. Using default value: " + DEFAULT_SMTP_HOSTNAME, ex);
                }

                try
                {
                    m_SmtpPort = GetSmtpPort();
                }
                catch (Exception ex)
                {
                    m_SmtpPort = DEFAULT_SMTP_PORT;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: SmtpPortName. Using default value: " + DEFAULT_SMTP_PORT.ToString(), ex);
                }

                try
                {
                    m_SmtpUserName = GetSmtpUserName();
                    // An empty or missing value from the registry falls back to sending without
                    // authentication.
                    if (m_SmtpUserName.Length == 0)
                        m_SmtpUserName = string.Empty;
                }
                catch (Exception ex)
                {
                    m_SmtpUserName = string.Empty;
                    LogManager.Instance.Report(LogSeverity.Error, "Failed to read registry key. Name: SmtpUserName. Emails will be sent without authentication", ex);
                }

                try
                {
                    m_SmtpPassword = GetSmtpPassword();
                    if (m_SmtpPassword.Length == 0)
                        m_SmtpPassword = string.Empty;
                }
                catch (Exception ex)
                {
                    m_SmtpPassword = string.Empty;
                    LogManager.Instance.Report(LogSeverity.Error, "Failed to read registry key. Name: SmtpPassword. Emails will be sent without authentication", ex);
                }

                try
                {
                    m_SmtpUseSsl = GetSmtpUseSsl();
                }
                catch (Exception ex)
                {
                    m_SmtpUseSsl = DEFAULT_SMTP_USE_SSL;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: SmtpUseSsl. Using default value: " + DEFAULT_SMTP_USE_SSL.ToString(), ex);
                }

                try
                {
                    m_SystemEmailFrom = GetSystemEmailFrom();
                }
                catch (Exception ex)
                {
                    m_SystemEmailFrom = string.Empty;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: SystemEmailFrom. No system email notifications will be sent.", ex);
                }

                try
                {
                    m_SystemEmailTo = GetSystemEmailTo();
                }
                catch (Exception ex)
                {
                    m_SystemEmailTo = string.Empty;
                    LogManager.Instance.Report(LogSeverity.Warn, "Failed to read registry key. Name: SystemEmailTo. No system email notifications will be sent.", ex);
                }

                // StartDAL logs and returns on a DalException, so startup continues without a
                // database. Each tick then retries StartDAL until it succeeds.
                StartDAL();

                // Row counts are loaded, and over-limit tables trimmed (when their switch is on),
                // before the first tick so the cleanup math starts from real totals.
                DefineAttackEventsStatus();
                CleanAttackEvents();

                DefineAuditHistoryStatus();
                CleanAuditHistory();

                // Cleared here so that a Stop followed by a new Start lets task threads run again
                // instead of returning at their first stop check.
                m_StopEvent.Reset();

                LogManager.Instance.Report(LogSeverity.Debug, "Starting CMServiceCore timer");
                // On a System.Timers.Timer, setting Enabled and calling Start have the same
                // effect. The first tick arrives one full interval later, not immediately.
                m_Timer.Enabled = true;
                m_Timer.Start();

                

                // Names the start thread for logging. This thread ends when the method returns,
                // and the ticks themselves run on thread-pool threads raised by the timer.
                System.Threading.Thread.CurrentThread.Name = "CMServiceCore Main Thread";
                m_Status = ServiceCoreStatus.Running;
                LogManager.Instance.Report(LogSeverity.Debug3, "CMServiceCore was started successfully");
            }
            catch (Exception ex)
            {
                m_Status = ServiceCoreStatus.Stopped;
                LogManager.Instance.Report(LogSeverity.Fatal, "Failed to start CMServiceCore", ex);
            }
        }
        #endregion

        #region StartDAL()
        /// <summary>
        /// Connects the DAL using the decrypted connection string and creates the database when the
        /// first Init leaves it uninitialized. It runs at startup and again from any tick that
        /// finds the DAL down. Only DalException is caught here, so other failures, including a
        /// failed connection-string read, propagate to the caller.
        /// </summary>
        private void StartDAL()
        {
            LogManager.Instance.Report(LogSeverity.Debug3, "Starting DotCMDal");

            string connectionString = GetDatabaseConnectionString();

            if (string.IsNullOrEmpty(connectionString))
            {
                LogManager.Instance.Report(LogSeverity.Error, "The system will be running without the database. Set the connection string and restart the service");
                return;
            }
            try
            {
                CMDal.Instance.Init(connectionString);
                // An uninitialized DAL after Init means the database is absent. It is created
                // once, Init is retried, and the audit events table is seeded.
                if (!CMDal.Instance.Initialized)
                {
                    CMDal.Instance.CreateDatabase();
                    CMDal.Instance.Init(connectionString);
                    if (!CMDal.Instance.Initialized)
                    {
                        throw new DalException("Failed to init CMDal after database creation");
                    }
                    else
                    {
                        // when database is created, the auditEvents table should be filled
                        DalAudit.FillAuditEventsTable();
                    }
                }
                LogManager.Instance.Report(LogSeverity.Debug3, "DotCMDal was started successfully");
            }
            catch (DalException dEx)
            {
                LogManager.Instance.Report(LogSeverity.Warn, "Failed to initialize CMDal.", dEx);
                LogManager.Instance.Report(LogSeverity.Error, "The system will be running without the database. Check the connection string / database access and restart the service");
            }
        }
        #endregion

        #region StopCore()

        /// <summary>
        /// The timer is stopped first so that no new tick starts. Setting the stop event then makes
        /// running task threads return at their next check.
        /// </summary>
        private void StopCore()
        {
            m_Status = ServiceCoreStatus.Stopping;
            m_Timer.Stop();

            m_StopEvent.Set();


            // With an iteration in progress, the shutdown is finished by that iteration's finally
            // instead of here.
            if (!m_InsideIteration)
            {
                m_Status = ServiceCoreStatus.Stopped;
                LogManager.Instance.Report(LogSeverity.Debug3, "CMServiceCore was stopped successfully");
                m_Timer.Enabled = false;
                LogManager.Instance.Exit();
            }
        }

        #endregion

        #region GetDatabaseConnectionString()

        /// <summary>
        /// Reads and decrypts the connection string. Any failure, including an empty value that is
        /// turned into KeyNotFoundException, is rethrown as a plain Exception that wraps the cause.
        /// Callers can tell a missing value from an unreadable one only through the inner
        /// exception.
        /// </summary>
        private string GetDatabaseConnectionString()
        {
            LogManager.Instance.Report(LogSeverity.Debug, "Reading CMServiceCore database connection string from registry");

            string connectionString = string.Empty;
            try
            {
                connectionString = EncryptionUtil.GetStringValueDecrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING);
                if (string.IsNullOrEmpty(connectionString))
                {
                    throw new KeyNotFoundException();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read database connection string value from registry", ex);
            }

            return connectionString;
        }

        #endregion

        #region GetSmtpHostName()

        /// <summary>
        /// Reads the SMTP host from the local-machine hive. When the subkey is missing, OpenSubKey
        /// returns null and the NullReferenceException that follows is wrapped the same way as a
        /// missing value, so StartCore sees one kind of failure either way.
        /// </summary>
        private string GetSmtpHostName()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.SMTPSERVER_REG_PATH);
                object objValue = Key3.GetValue(Constants.SMTPSERVER_REG_KEY_IP);

                if (objValue != null)
                {
                    return objValue.ToString();
                }
                else
                {
                    throw new KeyNotFoundException();
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read smtp hostname from registry", ex);
            }
        }

        #endregion

        #region GetSmtpPort()

        /// <summary>
        /// The value is unboxed straight to int, so only a DWORD registry value works. A string
        /// value throws InvalidCastException, which is wrapped, and StartCore then uses the default
        /// port.
        /// </summary>
        private int GetSmtpPort()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.SMTPSERVER_REG_PATH);
                object objValue = Key3.GetValue(Constants.SMTPSERVER_REG_KEY_PORT);

                if (objValue != null)
                {
                    return (int)objValue;
                }
                else
                {
                    throw new KeyNotFoundException();
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read smtp port from registry", ex);
            }
        }

        #endregion

        #region GetSmtpUserName()

        /// <summary>
        /// Unlike the host and port, the user name and password are stored encrypted. An empty
        /// decrypted value throws, so StartCore sees a failure rather than an empty string and logs
        /// that mails go out without authentication.
        /// </summary>
        private string GetSmtpUserName()
        {
            string smtpUser = string.Empty;

            try
            {
                smtpUser = EncryptionUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH,
                        Constants.SMTPSERVER_REG_KEY_USER);
                if (string.IsNullOrEmpty(smtpUser))
                {
                    throw new KeyNotFoundException();
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read smtp username from registry", ex);
            }

            return smtpUser;
        }

        #endregion

        #region GetSmtpPassword()

        /// <summary>
        /// Same encrypted read and empty check as the user name. Either one failing is enough to
        /// send mail without credentials.
        /// </summary>
        private string GetSmtpPassword()
        {
            string smtpPassword = string.Empty;

            try
            {
                smtpPassword = EncryptionUtil.GetStringValueDecrypted(Constants.SMTPSERVER_REG_PATH,
                    Constants.SMTPSERVER_REG_KEY_PASSWORD);
                if (string.IsNullOrEmpty(smtpPassword))
                {
                    throw new KeyNotFoundException();
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read smtp password from registry", ex);
            }

            return smtpPassword;
        }

        #endregion

        #region GetTimerInterval()

        /// <summary>
        /// Tick interval in seconds from the service key. It is unboxed as a DWORD like the port,
        /// so any other value type falls back to the default interval.
        /// </summary>
        private int GetTimerInterval()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.DOTDEFENDER_SERVICE_REG_PATH);
                object objValue = Key3.GetValue(Constants.DOTDEFENDER_SERVICE_REG_KEY_TICKINTERVAL);

                if (objValue != null)
                {
                    return (int)objValue;
                }
                else
                {
                    throw new KeyNotFoundException();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read timer interval from registry", ex);
            }
        }

        #endregion

        #region GetSystemEmailFrom()

        /// <summary>
        /// String read. Any registry value type is accepted because the result goes through
        /// ToString, unlike the numeric keys.
        /// </summary>
        private string GetSystemEmailFrom()
        {
            try
            {

                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH);
                object objValue = Key3.GetValue(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM);

                if (objValue != null)
                {
                    return objValue.ToString();
                }
                else
                {
                    throw new KeyNotFoundException();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read system email [from] value from registry", ex);
            }
        }

        #endregion

        #region GetSystemEmailTo()

        private string GetSystemEmailTo()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_PATH);
                object objValue = Key3.GetValue(Constants.SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO);

                if (objValue != null)
                {
                    return objValue.ToString();
                }
                else
                {
                    throw new KeyNotFoundException();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read system email [to] value from registry", ex);
            }
        }

        #endregion

        #region GetSmtpUseSsl()

        /// <summary>
        /// Reads the SSL switch as a DWORD. The null and range failures are both reported as
        /// FormatException and then wrapped like every other reader's errors.
        /// </summary>
        private bool GetSmtpUseSsl()
        {
            try
            {
                RegistryKey LocalMachine = Registry.LocalMachine;
                RegistryKey Key3 = LocalMachine.OpenSubKey(Constants.SMTPSERVER_REG_PATH);
                object objValue = Key3.GetValue(Constants.SMTPSERVER_REG_KEY_USESLL);

                if (objValue != null)
                {
                    // Only 1 and 0 are accepted. Any other value throws, and the caller falls back
                    // to DEFAULT_SMTP_USE_SSL.
                    if ((int)objValue == 1)
                    {
                        return true;
                    }
                    else if ((int)objValue == 0)
                    {
                        return false;
                    }
                    else
                    {
                        throw new FormatException("value is out of range");
                    }
                }
                else
                {
                    throw new FormatException("key not found");
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read system email [to] value from registry", ex);
            }
        }

        #endregion

        #region GenerateCMReport()

        /// <summary>
        /// Writes the most-active-licenses spreadsheet into the configured reports directory after
        /// pruning old report files there. It returns true whenever a directory name is configured
        /// and BuildReport returns, and that result is what lets ProduceExecutiveReports advance
        /// its timestamp. A failed CreateDirectory is only logged.
        /// </summary>
        private bool GenerateCMReport()
        {
            bool res = false;
            DateTime now = DateTime.Now;

            string reportsDir = RegUtil.GetStringValue(Constants.CM_REPORTS_REG_PATH, Constants.CM_REPORTS_KEY_REPORTSDIR);
            if (reportsDir != null && reportsDir != String.Empty)
            {
                if (!System.IO.Directory.Exists(reportsDir))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(reportsDir);
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.Error(string.Format("Failed to create CM Reports directory, Exception: {0}", e.ToString()));
                    }
                }

                System.IO.DirectoryInfo reportsDirInfo = new System.IO.DirectoryInfo(reportsDir);
                System.IO.FileInfo[] oldReports = reportsDirInfo.GetFiles("CM Report*.xls");
                if (oldReports.Length > 0)
                {
                    // Report files matching the pattern are deleted once their creation time is
                    // older than 90 days. The report is then written with the current date in its
                    // name.
                    DateTime expiryDate = now.Subtract(TimeSpan.FromDays(90));
                    foreach (System.IO.FileInfo oldReport in oldReports)
                    {
                        if (oldReport.CreationTime < expiryDate)
                        {
                            oldReport.Delete();
                        }
                    }
                }

                // The file name joins the directory, a fixed prefix and the current date as
                // year_month_day with underscores. A second run on the same day therefore targets
                // the same file.
                dotDcmReporter.LicensesReporter.Instance.BuildReport(dotDcmReporter.ReportType.MostActiveLicenses,
                        string.Format(@"{0}\{1}_{2}.xls", reportsDir, "CM Report", now.ToString("yyyy_MM_dd")));
                res = true;
            }
            else
            {
                LogManager.Instance.Warn("Invalid reports dir");
            }

            return res;
        }

        #endregion

        #region m_Timer_Elapsed()

        /// <summary>
        /// One tick. The task phase sits inside try/finally, so the DAL status bookkeeping, stop
        /// completion and timer re-enable run on every path, including the early return when the
        /// DAL cannot be initialized. The reporting steps after the finally run only when the task
        /// phase did not return early.
        /// </summary>
        private void m_Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // A tick already queued when the service was paused does nothing.
            if (m_Paused)
            {
                return;
            }
            LogManager.Instance.Report(LogSeverity.Debug3, "Timer elapsed.");

            // StopCore reads this flag. While it is true, StopCore leaves the final shutdown
            // (status Stopped, logger exit) to the finally block of this handler.
            m_InsideIteration = true;
            // Stays NA unless the task phase completes (Available) or a DalException is caught
            // (Unavailable). Any other exception, or the early return, leaves NA, which the
            // finally then compares with the previous tick's status.
            CMDal.Status currentDalStatus = CMDal.Status.NA;
            Exception firstDalException = null;
            // The timer is disabled for the whole iteration, so a slow tick never overlaps the
            // next one. It is re-enabled in the finally below, unless a stop or a pause was
            // requested meanwhile.
            m_Timer.Enabled = false;
            // Holds only the threads started in this tick. The wait loop and the abort pass look
            // at nothing else, so task threads from earlier ticks are not waited for.
            List<Thread> taskThreads = new List<Thread>();
            try
            {
                try
                {

                    if (!CMDal.Instance.Initialized)
                    {
                        // restart the connection with database
                        LogManager.Instance.Report(LogSeverity.Error, "CMDal is not initialized.");
                        StartDAL();
                        if (!CMDal.Instance.Initialized)
                        {
                            LogManager.Instance.Report(LogSeverity.Error, "Unable to execute tasks because dal is not initialized.");
                            // if it was not initialized then send email notification
                            // use the m_NotifyDalNotInitialized so as not to notify in all iterations
                            if (this.m_NotifyDalNotInitialized)
                            {
                                LogManager.Instance.Debug3("Notification is send");
                                NotifySystem(SYSTEM_EMAIL_NOTIFICATION_BODY_WORNG_DB_CONNECTION_DETAILS, SYSTEM_EMAIL_NOTIFICATION_SUBJECT);
                                m_NotifyDalNotInitialized = false;

                                // Published together with the first failure mail, so the
                                // utilization record turns false once per outage, not on every
                                // tick.
                                DotDcmLib.Utility.PutDBUtilizationInfo(new DatabaseUtilization(false, "DB is not initialized"));
                            }

                            // Returning from the try still runs the finally, so m_LastDalStatus
                            // becomes Unknown. The reporting steps after the finally are skipped
                            // for this tick.
                            return;
                        }


                    }
                    // when the database is initialized [after it was not initialized]
                    // the m_NotifyDalNotInitialized variable should be restored
                    else if (!this.m_NotifyDalNotInitialized)
                    {
                        // Runs only on the first healthy tick after a failed one, because the flag
                        // is cleared only when a failure mail was sent.
                        DotDcmLib.Utility.PutDBUtilizationInfo(new DatabaseUtilization(true, "DB is initialized"));
                        m_NotifyDalNotInitialized = true;
                    }


                    // Servers and their tasks are read fresh on every tick. shouldRunTask
                    // therefore sees the Running status and LastRun that earlier task threads
                    // wrote to the database.
                    List<DotDcmBusinessObjects.Server> allServers = CMDal.Instance.GetServers();

                    bool tasksRan = false;

                    foreach (DotDcmBusinessObjects.Server server in allServers)
                    {
                        foreach (KeyValuePair<TaskType, DotDcmBusinessObjects.Task> kvp in server.Tasks)
                        {
                            DotDcmBusinessObjects.Task task = kvp.Value;
                            // No task starts once the service is paused, even within this tick.
                            if (!m_Paused && shouldRunTask(task))
                            {
                                LogManager.Instance.Report(LogSeverity.Debug, "Executing task for server: " + server.Name + ". Type: " + task.Type.ToString());
                                tasksRan = true;
                                // Each due task gets its own thread. The thread receives the task
                                // and the server as an object array in that order, which
                                // ExecuteTask unpacks by position. Tasks of one server share that
                                // server's object across their threads.
                                Thread taskThread = new Thread(new ParameterizedThreadStart(this.ExecuteTask));
                                // This name is what the abort pass logs when it gives up on a
                                // thread.
                                taskThread.Name = "Server:" + server.Name + "-" + task.Type.ToString();
                                taskThreads.Add(taskThread);
                                object[] threadParams = new object[] { task, server };
                                taskThread.Start(threadParams);
                            }
                        }
                    }

                    bool isAnyThreadRunning = checkHasRunningThread(taskThreads);

                    // The wait is bounded at TASK_SURVIVAL_TREUSHOLD polls of
                    // TASK_TIME_OUT_IN_SECONDS * 1000 / TASK_SURVIVAL_Devider ms each. That is 100
                    // polls of 1500 ms, so task threads get at most about 150 seconds before the
                    // abort pass below.
                    int times = 1;
                    while (isAnyThreadRunning && times <= TASK_SURVIVAL_TREUSHOLD)
                    {
                        LogManager.Instance.Report(LogSeverity.Debug, "Waiting for task to be done");
                        Thread.Sleep(TASK_TIME_OUT_IN_SECONDS * 1000 / TASK_SURVIVAL_Devider);
                        ++times;
                        isAnyThreadRunning = checkHasRunningThread(taskThreads);
                    }

                    // Any task thread still Running or WaitSleepJoin after the wait is aborted.
                    // ExecuteTask catches ThreadAbortException, marks the server NA, and its
                    // finally block still writes the statuses.
                    foreach (Thread taskThread in taskThreads)
                    {
                        if (taskThread.ThreadState == System.Threading.ThreadState.Running ||
                            taskThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                        {
                            LogManager.Instance.Report(LogSeverity.Debug, "Aborting task: " + taskThread.Name);
                            taskThread.Abort();
                        }
                    }

                    if (tasksRan)
                        LogManager.Instance.Report(LogSeverity.Debug, "All tasks were done. Continuing with iterations.");

                    // Reached only when GetServers and the launches did not throw. A DAL failure
                    // inside a task thread stays on that thread and does not change this status.
                    currentDalStatus = CMDal.Status.Available;
                }


                catch (DalException dalEx)
                {
                    // Its message goes into the status-change mail built in the finally below.
                    currentDalStatus = CMDal.Status.Unavailable;
                    firstDalException = dalEx;
                    LogManager.Instance.Report(LogSeverity.Warn, "Error while executing tasks due to database error.", dalEx);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.Report(LogSeverity.Warn, "Error while executing tasks", ex);
                }

            }

            finally
            {
                // After iterating over servers
                if (m_LastDalStatus != currentDalStatus && !m_FirstTime)
                {
                    LogManager.Instance.Report(LogSeverity.Debug3, "Last DAL status: " + m_LastDalStatus.ToString() + ". Current DAL status: " + currentDalStatus.ToString());

                    // This branch is reached only when the status changed and this is not the
                    // first tick. With a caught DalException the mail carries its message;
                    // otherwise the fixed available text is sent.
                    if (firstDalException != null)
                    {
                        NotifySystem("Failed to establish connection to the dotDefender CM database. Internal error: " + firstDalException.Message, SYSTEM_EMAIL_NOTIFICATION_SUBJECT);
                    }
                    else
                    {
                        NotifySystem(SYSTEM_EMAIL_NOTIFICATION_BODY_DAL_STATUS_AVAILABLE, SYSTEM_EMAIL_NOTIFICATION_SUBJECT);
                    }
                }


                // Stored after the comparison so the next tick compares against this tick's
                // result.
                m_LastDalStatus = currentDalStatus;
                m_FirstTime = false;


                taskThreads.Clear();
                m_InsideIteration = false;

                // Stop arrived while this iteration ran. The shutdown that StopCore skipped is
                // finished here, and the timer stays off.
                if (m_Status == ServiceCoreStatus.Stopping && m_StopEvent.WaitOne(0, true))
                {
                    LogManager.Instance.Report(LogSeverity.Debug3, "CMService was stoped successfully during iteration.");
                    m_Status = ServiceCoreStatus.Stopped;
                    m_Timer.Enabled = false;
                    LogManager.Instance.Exit();
                }
                else
                {
                    lock (m_Timer)
                    {
                        // A pause that arrived during this iteration keeps the timer off.
                        if (!m_Paused)
                        {
                            m_Timer.Enabled = true;
                        }
                    }
                }
            }

            // These run outside the try/finally. An exception here escapes the timer handler, but
            // the timer has already been re-enabled above, unless the service is paused or stopped.
            HandleCustomersReporting();


            // report to Service Core PingBravinia
            PingBravinia();

            //Produce Executive Reports
            ProduceExecutiveReports();
        }

        #endregion

        #region HandleCustomersReporting()

        /// <summary>
        /// Runs after every tick whose task phase did not return early, including ticks where that
        /// phase caught an exception. shouldSendReport both decides and restamps the account, so a
        /// failed send is not retried before the next period.
        /// </summary>
        private void HandleCustomersReporting()
        {
            List<Account> allAccounts = CMDal.Instance.GetAccounts();

            foreach (Account account in allAccounts)
            {
                if (shouldSendReport(account))
                {
                    SendAttackReports(account);
                }
            }
        }

        #endregion

        /// <summary>
        /// Sends one PDF per recipient over a single SmtpClient built here with the shared
        /// settings. The mail body is empty and the report travels as the attachment. A failure for
        /// one recipient is logged, and the loop moves on to the next.
        /// </summary>
        private void SendAttackReports(Account account)
        {
            LogManager.Instance.Report(LogSeverity.Debug, string.Format("Sending attack reports of \"{0}\" customer", account.Name));

            CheckAccountSites(account);

            // Checked after CheckAccountSites has dropped sites on deleted servers, so an account
            // whose only sites were on deleted servers gets no report.
            if (account.Sites.Count > 0)
            {

                string subject = "dotDefender CM Attacks Report";
                string body = "";

                // Configured once per account and reused for every recipient of that account.
                SmtpClient smtp = new SmtpClient();
                smtp.Host = m_SmtpHostName;
                smtp.Port = m_SmtpPort;
                // Credentials are set only when both the user and the password are non-empty.
                // Otherwise the client's default credentials apply.
                if (!string.IsNullOrEmpty(m_SmtpUserName) && !string.IsNullOrEmpty(m_SmtpPassword))
                {
                    NetworkCredential SMTPUserInfo = new NetworkCredential(m_SmtpUserName, m_SmtpPassword);
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = SMTPUserInfo;
                }
                smtp.EnableSsl = m_SmtpUseSsl;

                dotDcmReporter.PdfReporter reporter = new dotDcmReporter.PdfReporter();

                for (int recipientCount = 0; recipientCount < account.Recipients.Count; ++recipientCount)
                {
                    Recipient recipient = account.Recipients[recipientCount];

                    System.IO.MemoryStream ms = new System.IO.MemoryStream();

                    // The report XML is built from the account and the recipient's index, and a
                    // new PDF stream is generated for each recipient.
                    ms = reporter.GeneratePdfReport(Account.CreatePdfReportXml(account, recipientCount), true);
                    
                    System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(ms, "AttackReport.pdf");
                    try
                    {
                        // The sender is the system mail address. When it is empty, MailMessage
                        // throws and this recipient's send is logged as failed.
                        MailMessage Msg = new MailMessage(m_SystemEmailFrom, recipient.Address);
                        Msg.Subject = subject;
                        Msg.Priority = MailPriority.Normal;
                        Msg.IsBodyHtml = true;
                        Msg.Body = body;
                        Msg.Attachments.Add(attachment);
                        smtp.Send(Msg);
                        LogManager.Instance.Report(LogSeverity.Debug, string.Format("Sending attack reports of \"{0}\" customer was sent successfully", account.Name));
                    }
                    catch (Exception ex)
                    {
                        DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToSendEmail, ex.Message));
                        LogManager.Instance.Report(LogSeverity.Warn, "Failed to send attack report to: " + recipient.ToString() + ". Body: " + body, ex);
                    }

                    // Disposed for each recipient whether or not the send succeeded. The
                    // attachment goes first, then the stream it reads from.
                    attachment.Dispose();
                    ms.Dispose();
                }

            }
            else
            {
                dotDcmReporter.Helper.Instance.Log.Report(LogSeverity.Debug3, string.Format("Account (\"{0}\") have empty sites list. Cancel sending", account.Name));
            }
        }

        /// <summary>
        /// Drops the account's sites that sit on deleted servers. This costs one deleted-server
        /// query per site, and the account is written back only when at least one site was removed.
        /// </summary>
        private void CheckAccountSites(Account account)
        {
            List<Site> tmpSitesList = new List<Site>();

            bool isChange = false;
            for (int i = 0; i < account.Sites.Count; i++)
            {
                // Sites on deleted servers are dropped, and the account is saved only when
                // something was removed.
                if (!CMDal.Instance.IsServerDeleted(account.Sites[i].ServerID))
                {
                    tmpSitesList.Add(account.Sites[i]);
                }
                else
                {
                    isChange = true;
                }
            }

            if (isChange)
            {
                account.Sites.Clear();
                account.Sites = tmpSitesList;
                // The filtered list replaces the old one before the account is saved.
                CMDal.Instance.UpdateAccountData(account);
            }

        }
        #region PingBravinia()

        /// <summary>
        /// Contacts the ping address at most once a day. The last-ping time lives in the registry,
        /// so the daily limit holds across service restarts.
        /// </summary>
        private void PingBravinia()
        {
            // Stored as DateTime ticks, the same unit as now, so adding TicksPerDay gives the next
            // allowed ping time.
            long lastPing = RegUtil.GetLongValue(Constants.DOTDEFENDER_SERVICE_REG_PATH, Constants.DOTDEFENDER_SERVICE_REG_KEY_LASTPING);
            long now = DateTime.Now.Ticks;

            // The ping runs at most once a day. The timestamp is saved only after a response, so a
            // failed ping is retried on the next tick.
            if (lastPing + TimeSpan.TicksPerDay < now)
            {
                try
                {
                    string pingUrl = RegUtil.GetStringValue(Constants.DOTDEFENDER_SERVICE_REG_PATH, Constants.DOTDEFENDER_SERVICE_REG_KEY_PINGURL);
                    // An empty or missing registry URL falls back to the built-in constant.
                    WebRequest Page = WebRequest.Create(string.IsNullOrEmpty(pingUrl) ? Constants.PingUrl : pingUrl);
                    // Only the round trip matters. The response is closed without being read.
                    Page.GetResponse().Close();
                    RegUtil.SetLongValue(Constants.DOTDEFENDER_SERVICE_REG_PATH, Constants.DOTDEFENDER_SERVICE_REG_KEY_LASTPING, now);
                }
                catch (Exception ex)
                {
                    LogManager.Instance.Report(LogSeverity.Warn, "Ping failed!", ex);
                    // An error reply holds its connection until it is closed.
                    if (ex is WebException && null != ((WebException)ex).Response)
                    {
                        ((WebException)ex).Response.Close();
                    }
                }
            }
        }

        #endregion

        #region ProduceExecutiveReports()

        private void ProduceExecutiveReports()
        {
            long lastReport = RegUtil.GetLongValue(Constants.CM_REPORTS_REG_PATH, Constants.CM_REPORTS_KEY_LASTREPORT);
            // Compared in DateTime ticks, the unit written back after a successful run.
            DateTime thirtyDaysAgo = DateTime.Now.Subtract(TimeSpan.FromDays(30));

            // The report runs when the last stored report is more than 30 days old. The timestamp
            // is only advanced when generation succeeds, so a missing reports dir retries every
            // tick.
            if (lastReport < thirtyDaysAgo.Ticks)
            {
                if (GenerateCMReport())
                {
                    RegUtil.SetLongValue(Constants.CM_REPORTS_REG_PATH, Constants.CM_REPORTS_KEY_LASTREPORT, DateTime.Now.Ticks);
                }
            }
        }

        #endregion

        #region NotifySystem(...)

        private void NotifySystem(string body, string subject)
        {
            // System mails need both addresses. Either being empty, as after a failed registry
            // read, silently disables them.
            if (!string.IsNullOrEmpty(m_SystemEmailFrom)
                && !string.IsNullOrEmpty(m_SystemEmailTo))
            {
                SendSystemEmail(body, subject);
            }
        }

        #endregion

        /// <summary>
        /// Runs one task for one server on its own thread. It marks the task Running, checks the
        /// stop event between network and database steps, and branches on the task type: audit
        /// events are stored and mailed, status replies update the server fields and may mail, and
        /// attack events are stored. For every type except attack events, the finally writes the
        /// server statuses and sets the task back to Stopped even after a failure or an abort.
        /// </summary>
        private void ExecuteTask(object o)
        {
            DotDcmBusinessObjects.Task task = null;
            DotDcmBusinessObjects.Server server = null;

            try
            {
                // Unpacks the array built by the tick: the task first, the server second.
                object[] objects = (object[])o;

                // An as cast gives null on a wrong type. That null then throws on the log line
                // below and lands in the generic catch.
                task = objects[0] as DotDcmBusinessObjects.Task;
                server = objects[1] as DotDcmBusinessObjects.Server;
                LogManager.Instance.Report(LogSeverity.Debug3, "Task was started. Server: " + server.Name + ". Type: " + task.Type.ToString());


                // The task is persisted as Running before work starts. shouldRunTask skips Running
                // tasks, so the next ticks do not start a second thread for it. Force is cleared
                // so a forced run happens once.
                task.Force = false;
                task.Status = DotDcmBusinessObjects.Task.StatusType.Running;
                // LastRun is stamped at the start of a run, so the SchedlueEvery interval counts
                // from when a run began, not from when it ended.
                task.LastRun = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.Now);
                CMDal.Instance.UpdateTaskStatus(task);

                // A stop can be requested between scheduling and start. The task is recorded as
                // Stopped before any server is contacted.
                if (m_StopEvent.WaitOne(0, true))
                {
                    task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                    CMDal.Instance.UpdateTaskStatus(task);
                    return;
                }

                // Only the three types below do any work. Any other type falls through to the
                // finally, which writes the statuses and sets the task back to Stopped.
                switch (task.Type)
                {
                    case TaskType.ConfigurationChanges:
                        {
                            System.Threading.Thread.Sleep(1000);

                            long end;
                            // end receives the newest event time found in the reply, or the old
                            // position when the query failed.
                            XmlDocument responseAudit = GetAudit(server, out end);
                            // A null reply skips storing and leaves LastAuditQuery untouched. The
                            // finally still writes the server statuses and the task status.
                            if (responseAudit != null)
                            {

                                // Tested after the network call, so a stop requested while the
                                // audit query ran skips storing its batch.
                                if (m_StopEvent.WaitOne(0, true))
                                {
                                    task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                                    CMDal.Instance.UpdateTaskStatus(task);
                                    return;
                                }

                                int eventNodesNum = 0;
                                try
                                {
                                    // A response without an audit/events element makes the indexer
                                    // return null. The resulting NullReferenceException is treated
                                    // as zero events.
                                    eventNodesNum = responseAudit[AuditEventTagAudit][AuditEventTagEvents].ChildNodes.Count;
                                }
                                catch (System.NullReferenceException)
                                {
                                    eventNodesNum = 0;
                                }

                                if (eventNodesNum > 0)
                                {
                                    LogManager.Instance.Report(LogSeverity.Debug, eventNodesNum.ToString() + " eventNodes were found in auditHistories response from server: " + server.Name);
                                    
                                    lock (m_RowsLock)
                                    {
                                        try
                                        {
                                            // GetAuditHistoryList turns every event element into a
                                            // row. The cached total grows only when that
                                            // conversion and the insert both finish without
                                            // throwing, yet the countdown below is still decreased
                                            // after a failure.
                                            DalAudit.AddAuditHistories(GetAuditHistoryList(server, responseAudit));
                                            totalAuditHistoryCount_ += eventNodesNum;
                                        }
                                        catch (Exception dalAuditEx)
                                        {
                                            LogManager.Instance.Report(LogSeverity.Warn, dalAuditEx.Message, dalAuditEx);
                                        }

                                        // Counts down the events added since the last cleanup. When it
                                        // drops below zero, the audit table is trimmed and the counter
                                        // is reloaded from CheckIntervalAudits.
                                        auditHistoryCount -= eventNodesNum;
                                        if (auditHistoryCount < 0)
                                        { // count completed
                                            CleanAuditHistory();
                                            // CheckIntervalAudits is used as a number of events,
                                            // not as a time span.
                                            auditHistoryCount = ServiceConfig.Instance.CheckIntervalAudits;
                                        }
                                    }

                                    // Sent after storing, so a mail failure cannot lose the rows.
                                    // The body lists only ids from the notification list, and no
                                    // mail goes out when none of them match.
                                    SendNotificationEmail(server, task, responseAudit, BuildAuditMailBody);

                                    // An end of 0 keeps the previous audit position. GetAudit
                                    // returns start as end, and start is -1 when LastAuditQuery
                                    // was 0, so the first query's position comes only from the
                                    // event dates.
                                    if (0 != end)
                                        server.LastAuditQuery = end;
                                    CMDal.Instance.UpdateServerAuditsStatuses(server);
                                }
                                else
                                {
                                    LogManager.Instance.Report(LogSeverity.Debug, "There are no eventNodes in auditHistory response from server: " + server.Name);
                                    // With no events, end equals the start GetAudit used. This
                                    // writes back the same position, or -1 for a server that was
                                    // never queried before.
                                    server.LastAuditQuery = end;
                                    CMDal.Instance.UpdateServerAuditsStatuses(server);
                                }
                            }

                        }
                        break;

                    case TaskType.Status:
                        {
                            // A null result means the server did not answer. It is also what
                            // GetServerStatus returns when a stop is signaled during the call.
                            XmlDocument responseServerStatus = GetServerStatus(server);

                            // Tested right after the status call so a stop skips both the mail
                            // logic and the field updates.
                            if (m_StopEvent.WaitOne(0, true))
                            {
                                task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                                CMDal.Instance.UpdateTaskStatus(task);
                                return;
                            }

                            string newStatus = string.Empty;
                            ServerStatus newServerStatus = ServerStatus.NA;

                            if (responseServerStatus == null)
                            {
                                LogManager.Instance.Report(LogSeverity.Error, "responseServerStatus is null");
                                // A null response means the server did not answer. A mail is sent
                                // only when the stored status was not already NA and NA
                                // notifications are enabled, so each outage reports once.
                                if (server.Status != ServerStatus.NA
                                                && ServiceConfig.Instance.SendConfigNotificaton4NA)
                                {
                                    // BuildServerStatusMailBody receives the null reply here and
                                    // writes NA as the current status.
                                    SendNotificationEmail(server, task, responseServerStatus, BuildServerStatusMailBody);
                                }
                                newServerStatus = ServerStatus.NA;
                            }
                            else
                            {
                                // GetResponseValue returns the val attribute of the node, or an
                                // empty string when the node or the attribute is missing.
                                newStatus = GetResponseValue(responseServerStatus, "status/dotDefender_status");
                                LogManager.Instance.Report(LogSeverity.Debug, "serverStatusString:" + newStatus);

                                // Enum.Parse throws on an empty or unknown status string. The
                                // outer catch then marks the server NA and logs a warning.
                                newServerStatus = (ServerStatus)Enum.Parse(typeof(ServerStatus), newStatus, true);
                                LogManager.Instance.Report(LogSeverity.Debug, "serverStatus:" + newServerStatus.ToString());

                                // Compares against the status stored by the previous run, as read
                                // with the server at the start of this tick.
                                if (newServerStatus != server.Status)
                                {
                                    LogManager.Instance.Report(LogSeverity.Debug3, "Server status has been changed to " + newServerStatus + ". Sending email.");
                                    LogManager.Instance.Debug3(string.Format("Previous server status is \"{0}\", current server status is \"{1}\"", server.Status.ToString(), newServerStatus.ToString()));
                                    // With NA notifications on, every status change mails. With
                                    // them off, changes to or from NA are silent and only changes
                                    // between two real statuses mail.
                                    if (ServiceConfig.Instance.SendConfigNotificaton4NA)
                                    {
                                        SendNotificationEmail(server, task, responseServerStatus, BuildServerStatusMailBody);
                                    }
                                    else if (newServerStatus != ServerStatus.NA
                                            && server.Status != ServerStatus.NA)
                                    {
                                        SendNotificationEmail(server, task, responseServerStatus, BuildServerStatusMailBody);
                                    }
                                }
                                else
                                {
                                    LogManager.Instance.Report(LogSeverity.Debug, "Server status has not been changed. Status: " + newServerStatus);
                                }
                            }

                            // A second check before any field is assigned, so nothing from this
                            // reply reaches the server object after a stop. The finally still
                            // writes the statuses the server already had.
                            if (m_StopEvent.WaitOne(0, true))
                            {
                                task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                                CMDal.Instance.UpdateTaskStatus(task);
                                return;
                            }

                            // Assigned only after the change check so the mail logic above could
                            // compare against the old value. The finally persists the new one.
                            server.Status = newServerStatus;

                            if (responseServerStatus != null)
                            {
                                server.IISVersion = GetResponseValue(responseServerStatus, "status/IIS_version");
                                server.DspName = GetResponseValue(responseServerStatus, "status/SecurityPorofile_name");
                                server.DotDefenderVersion = GetResponseValue(responseServerStatus, "status/dotdefender_version");
                                server.DotDefenderLicense = GetResponseValue(responseServerStatus, "status/dD_License");
                                // A Registered license is stored as Licensed, and the status mails
                                // show that form.
                                if (server.DotDefenderLicense == "Registered")
                                    server.DotDefenderLicense = "Licensed";
                                // Get LicenseType from the status
                                string strLicenseType = GetResponseValue(responseServerStatus, "status/LicenseType");
                                // GetResponseValue yields empty rather than null when LicenseType
                                // is absent, so in practice the empty check decides between the
                                // reply's value and Other.
                                if (strLicenseType != null && strLicenseType != string.Empty)
                                    server.DotDefenderLicenseType = strLicenseType;
                                else
                                    server.DotDefenderLicenseType = "Other";

                                // Enum.Parse throws on an empty or unknown mode. The generic catch
                                // then marks the server NA, and every update field below keeps its
                                // previous value for this run.
                                server.DspID = (DspIDType)Enum.Parse(typeof(DspIDType), GetResponseValue(responseServerStatus, "status/SecurityProfile_Mode"), true);
                                // SelectSingleNode returns null when there is no OS element, and
                                // ParseOperationSystem turns that into an empty string.
                                server.Os = ParseOperationSystem(responseServerStatus.SelectSingleNode("status/OS"));

                                string strDotDefenderExpire = GetResponseValue(responseServerStatus, "status/dotDefenderExpire");
                                if (strDotDefenderExpire != null && strDotDefenderExpire != string.Empty)
                                {
                                    try
                                    {
                                        server.DotDefenderExpire = Int64.Parse(strDotDefenderExpire);
                                    }
                                    catch (Exception parseEx)
                                    {
                                        LogManager.Instance.Report(LogSeverity.Warn, "Error occur when attempt to convert expire date. Server: " + server.Name + ". Type: " + task.Type.ToString(), parseEx);
                                        // -999 marks an expiry that is missing or unparsable.
                                        server.DotDefenderExpire = -999;
                                    }
                                }
                                else
                                {
                                    server.DotDefenderExpire = -999;
                                }

                                //
                                // dotDefender update
                                //
                                string strUpdateIsAvailable = GetResponseAttribute(responseServerStatus, "status/update", "available");
                                if (strUpdateIsAvailable != null)
                                {
                                    // string.Equals is an exact, case-sensitive comparison, so
                                    // only the text Yes sets true. Any other value, including the
                                    // empty string for a missing attribute, stores false.
                                    server.UpdateIsAvailable = "Yes".Equals(strUpdateIsAvailable);
                                }
                                else
                                {
                                    server.UpdateIsAvailable = null;
                                }

                                string strUpdateInstallStatus = GetResponseAttribute(responseServerStatus, "status/update", "installStatus");
                                if (strUpdateInstallStatus != null)
                                {
                                    // Only the exact text Succeeded counts as success. Every other
                                    // value stores false.
                                    server.UpdateInstallStatus = "Succeeded".Equals(strUpdateInstallStatus);
                                }
                                else
                                {
                                    server.UpdateInstallStatus = null;
                                }

                                string strNextUpdateCheckDate = GetResponseAttribute(responseServerStatus, "status/update", "nextUpdateCheckDate");
                                if (strNextUpdateCheckDate != null)
                                {
                                    try
                                    {
                                        // An empty attribute, which GetResponseAttribute returns
                                        // when the attribute is missing, also reaches Int64.Parse.
                                        // It throws FormatException there and stores 0.
                                        server.NextUpdateCheckDate = Int64.Parse(strNextUpdateCheckDate);
                                    }
                                    catch (FormatException)
                                    {
                                        // this should not happen since its format is checked by server
                                        server.NextUpdateCheckDate = 0;
                                    }
                                }
                                else
                                {
                                    server.NextUpdateCheckDate = 0;
                                }

                                string strUpdateInstallDate = GetResponseAttribute(responseServerStatus, "status/update", "installDate");
                                if (strUpdateInstallDate != null)
                                {
                                    // this should not happen since its format is checked by server
                                    try
                                    {
                                        server.UpdateInstallDate = Int64.Parse(strUpdateInstallDate);
                                    }
                                    catch (FormatException)
                                    {
                                        server.UpdateInstallDate = 0;
                                    }
                                }
                                else
                                {
                                    server.UpdateInstallDate = 0;
                                }

                                // GetResponseText returns the element's inner text, or an empty
                                // string when the element is missing.
                                server.UpdateTitle = GetResponseText(responseServerStatus, "status/update/details/title");

                                server.UpdateDescription = GetResponseText(responseServerStatus, "status/update/details/description");

                                server.UpdateInstallFailureDescription = GetResponseText(responseServerStatus, "status/update/installationFailureDescription");

                                //          <lastUpdateCheck result="Succeeded" date="1297786000000">
                                //             <!--description in case Result is Failure-->
                                //             <failureDescription/>
                                //           </lastUpdateCheck>
                                string strLastUpdateCheckDate = GetResponseAttribute(responseServerStatus, "status/update/lastUpdateCheck", "date");
                                if (strLastUpdateCheckDate != null)
                                {
                                    try
                                    {
                                        server.LastUpdateCheckDate = Int64.Parse(strLastUpdateCheckDate);
                                    }
                                    catch (FormatException)
                                    {
                                        // this should not happen since its format is checked by server
                                        server.LastUpdateCheckDate = 0;
                                    }
                                }
                                else
                                {
                                    server.LastUpdateCheckDate = 0;
                                }

                                string strLastUpdateCheckResult = GetResponseAttribute(responseServerStatus, "status/update/lastUpdateCheck", "result");
                                if (strLastUpdateCheckResult != null)
                                {
                                    server.LastUpdateCheckResult = "Succeeded".Equals(strLastUpdateCheckResult);
                                }
                                else
                                {
                                    server.LastUpdateCheckResult = null;
                                }

                                server.LastUpdateCheckFailureDescription = GetResponseText(responseServerStatus, "status/update/lastUpdateCheck/failureDescription");
                            }
                        }
                        break;

                    case TaskType.AttackEvent:
                        {
                            XmlDocument responseAttackEvents = null;
                            try
                            {
                                // The query is shaped by three values kept on the server record:
                                // the start time, the largest response accepted, and a reference
                                // id.
                                responseAttackEvents =
                               GetAttackEvents(server, server.LastAttackEventsQuery,
                               server.AttackEventsMaxResponseSize,
                               server.LastAttackEventsReferenceID);
                            }
                            catch
                            {
                                LogManager.Instance.Debug("Incorrect response on the request GetAttackEvents from server: " + server.Name);
                                // A failed GetAttackEvents call only ends this case. The finally
                                // block skips the status writes for AttackEvents tasks anyway.
                                break;
                            }
                            if (responseAttackEvents == null)
                                LogManager.Instance.Debug("No response on the request GetAttackEvents from server: " + server.Name);
                            else
                            {

                                // On stop the task is written as Stopped here, because the finally
                                // skips attack tasks and would not do it.
                                if (m_StopEvent.WaitOne(0, true))
                                {
                                    task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                                    CMDal.Instance.UpdateTaskStatus(task);
                                    return;
                                }

                                int eventNodesNum = 0;
                                // The element indexer returns null when the document has no
                                // attackEvents root, so such a reply counts as zero events instead
                                // of throwing.
                                if (responseAttackEvents[AttackEventsTagAttackEvents] != null && responseAttackEvents[AttackEventsTagAttackEvents].ChildNodes.Count > 0)
                                {
                                    List<AttackEvent> attackEventsList = ConvertXmlToListOfAttackEvents(responseAttackEvents, server.Id);

                                    eventNodesNum = attackEventsList.Count;

                                    if (0 < eventNodesNum)
                                    {
                                        LogManager.Instance.Report(LogSeverity.Debug, eventNodesNum.ToString() + " attack eventNodes were found in server response. Server: " + server.Name);
                                        lock (m_RowsLock)
                                        {
                                            // Unlike the audit branch, the insert has no local
                                            // catch. A DAL error here leaves the totals unchanged,
                                            // releases the lock, and goes to the generic catch,
                                            // which marks the server NA.
                                            CMDal.Instance.AddAttackEvents(server, attackEventsList);
                                            totalAttackEventsCount_ += eventNodesNum;
                                            // Same countdown scheme as audits. When it drops below
                                            // zero, the attack table is trimmed and the counter is
                                            // reset from CheckInterval.
                                            attackEventsCount -= eventNodesNum;
                                            if (attackEventsCount < 0)
                                            { // count completed
                                                // The cleaner recounts the table inside the same
                                                // lock, so the next batch from any server starts
                                                // from the recounted total.
                                                CleanAttackEvents();
                                                attackEventsCount = ServiceConfig.Instance.CheckInterval;
                                            }
                                        }
                                    }
                                }
                                // Also reached when the list came back empty because every node
                                // failed to parse.
                                if (eventNodesNum == 0)
                                {
                                    LogManager.Instance.Report(LogSeverity.Debug, "There are no attack eventNodes in response from server: " + server.Name);
                                }
                            }
                        }
                        break;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // An abort from the tick's abort pass lands here. The runtime raises the abort
                // again when this catch ends, and the finally still runs first.
                LogManager.Instance.Report(LogSeverity.Error, "Task was aborted. Server: " + server.Name + ". Type: " + task.Type.ToString());
                if (server != null)
                    server.Status = ServerStatus.NA;
            }
            catch (Exception ex)
            {
                // Other failures, such as a parse error in the status branch, mark the server NA
                // so that the finally persists NA for it.
                string taskName = "NA";
                TaskType taskType = TaskType.NA;

                if (server != null)
                {
                    if (!string.IsNullOrEmpty(server.Name))
                    {
                        taskName = server.Name;
                    }

                    server.Status = ServerStatus.NA;
                }

                if (task != null)
                {
                    taskType = task.Type;
                }

                LogManager.Instance.Report(LogSeverity.Warn, "Unhandled error occur when execting task. Server: " + taskName + ". Type: " + taskType.ToString(), ex);

            }

            finally
            {
                LogManager.Instance.Report(LogSeverity.Debug, "In Finally");
                // For AttackEvents tasks, neither the server statuses nor the task's Stopped
                // status are written back here.
                if (TaskType.AttackEvent != task.Type)
                {
                    // Errors while writing back are logged and swallowed so that the thread ends
                    // without an unhandled exception.
                    try
                    {
                        if (server != null)
                        {
                            LogManager.Instance.Report(LogSeverity.Debug, "UpdateServerStatuses in the Database");
                            CMDal.Instance.UpdateServerStatuses(server);
                        }
                        else
                        {
                            LogManager.Instance.Report(LogSeverity.Debug, "In Finally - Server is null");
                        }

                        if (task != null)
                        {
                            task.Status = DotDcmBusinessObjects.Task.StatusType.Stopped;
                            LogManager.Instance.Report(LogSeverity.Debug, "UpdateTaskStatus in the Database");
                            CMDal.Instance.UpdateTaskStatus(task);
                            LogManager.Instance.Report(LogSeverity.Debug, "Task was done. Server: " + server.Name + ". Type: " + task.Type.ToString());
                        }
                    }
                    catch (Exception finallyEx)
                    {
                        LogManager.Instance.Report(LogSeverity.Warn, "In Finally. Ex:" + finallyEx.Message);
                    }
                }
                else
                {
                    LogManager.Instance.Debug("This is AttackEvent task - do nothing");
                }
            }
        }

        #region GetServerStatus()

        /// <summary>
        /// Builds a Communicator over HTTPS when the server is set to use SSL, otherwise over HTTP,
        /// and adds credentials only when both the user name and the password are set. After a
        /// failed call outside shutdown it traces, logs and sleeps one second before returning
        /// null.
        /// </summary>
        private XmlDocument GetServerStatus(DotDcmBusinessObjects.Server server)
        {
            LogManager.Instance.Report(LogSeverity.Debug, "Getting status from server: " + server.Name);

            XmlDocument responseXML = new XmlDocument();

            DotDcmComm.Transport.TransportProtocol protocol = DotDcmComm.Transport.TransportProtocol.Http;
            if (server.UseSSL)
            {
                protocol = DotDcmComm.Transport.TransportProtocol.Https;
            }

            Communicator communicator = new Communicator(server.HostName, server.Port, protocol);
            if (!string.IsNullOrEmpty(server.DotDefenderUserName)
                && !string.IsNullOrEmpty(server.DotDefenderPassword))
            {
                communicator.SetCredentional(server.DotDefenderUserName, server.DotDefenderPassword, server.DotDefenderDomain);
            }

            // Any result that is not an XmlDocument becomes null and is handled like no answer.
            responseXML = communicator.GetStatus() as XmlDocument;
            if (responseXML == null)
            {
                // During shutdown a null status response is returned silently, without the failure
                // trace.
                if (m_StopEvent.WaitOne(0, true))
                {
                    return null;
                }

                DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToRetriveStatus, string.Empty), server);
                LogManager.Instance.Report(LogSeverity.Error, "Failed to get status from server: " + server.Name);
                System.Threading.Thread.Sleep(1000);
            }
            if (responseXML == null)
            {
                LogManager.Instance.Report(LogSeverity.Warn, string.Format("Failed to get status from server: {0}.", server.Name));
            }
            else
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Getting status from server: " + server.Name + " succeeded.");
            }

            return responseXML;
        }

        #endregion

        #region GetAudit(...)

        /// <summary>
        /// Queries audit events newer than the stored position. Through DefineLastDateFromAudits
        /// the out value becomes the newest event time in the reply, so the next query starts where
        /// this one stopped.
        /// </summary>
        private XmlDocument GetAudit(DotDcmBusinessObjects.Server server, out long end)
        {
            XmlDocument responseXML = null;

            DotDcmComm.Transport.TransportProtocol protocol = DotDcmComm.Transport.TransportProtocol.Http;
            if (server.UseSSL)
            {
                protocol = DotDcmComm.Transport.TransportProtocol.Https;
            }

            Communicator communicator = new Communicator(server.HostName, server.Port, protocol);
            if (!string.IsNullOrEmpty(server.DotDefenderUserName)
                && !string.IsNullOrEmpty(server.DotDefenderPassword))
            {
                communicator.SetCredentional(server.DotDefenderUserName, server.DotDefenderPassword, server.DotDefenderDomain);
            }

            long start;
            if (server.LastAuditQuery == 0)
            {
                start = -1;
            }
            else
            {
                start = server.LastAuditQuery;
            }
            // end starts equal to start, so a failed query leaves the stored audit position where
            // it was.
            end = start;

            LogManager.Instance.Report(LogSeverity.Debug, "Getting auditHistories from server: " + server.Name + ". Dates: " + start.ToString("yyyy-MM-dd hh:mm:ss"));

            responseXML = communicator.GetAudits(start) as XmlDocument;
            if (responseXML == null)
            {
                DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToRetriveConfiguration, string.Empty), server);
                LogManager.Instance.Report(LogSeverity.Warn, "Failed to get auditHistories from server: " + server.Name);

                end = start;
            }
            else
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Getting auditHistories from server: " + server.Name + " succeeded.");

                end = DefineLastDateFromAudits(responseXML, start);
            }

            return responseXML;
        }

        /// <summary>
        /// Returns the largest datetime attribute among all event nodes, never less than start. For
        /// example, start 100 with events 120 and 90 gives 120. Unparsable dates are logged and
        /// skipped.
        /// </summary>
        private long DefineLastDateFromAudits(XmlDocument response, long start)
        {
            long lastDate = start;
            long auditNodeDate = start;

            XmlNodeList messageNodes = response.SelectNodes(AuditSelectNodesTag);
            if (messageNodes != null)
            {
                string strAuditNodeDate;
                foreach (XmlNode node in messageNodes)
                {
                    // Events without a datetime attribute are skipped and do not move the
                    // position.
                    if (node.Attributes[AuditEventAttributeDateTime] != null)
                    {
                        strAuditNodeDate = node.Attributes[AuditEventAttributeDateTime].Value;
                        try
                        {
                            auditNodeDate = Int64.Parse(strAuditNodeDate);
                            if (auditNodeDate > lastDate)
                                lastDate = auditNodeDate;
                        }
                        catch (Exception)
                        {
                            // this should not happen since its format is checked by server
                            LogManager.Instance.Error(string.Format("Invalid event datetime: {0}", strAuditNodeDate));
                        }
                    }
                }
            }

            return lastDate;
        }

        #endregion

        #region GetAttackEvents(...)

        /// <summary>
        /// Same connection setup as GetServerStatus. Unlike GetServerStatus, after a failed call it
        /// neither sleeps nor tests the stop event; it traces, logs a warning and returns null.
        /// </summary>
        private XmlDocument GetAttackEvents(DotDcmBusinessObjects.Server server, long start, int maxResponseSize, string referenceId)
        {
            LogManager.Instance.Report(LogSeverity.Debug, "Getting attack eventNodes from server: " + server.Name + ". Start date: "
                + DotDcmLib.Utility.DateTimeFromLongTimeT_Long(start).ToString("yyyy-MM-dd HH:mm:ss")
                + ". maxResponseSize: " + maxResponseSize.ToString()
                + ". referenceID: " + referenceId.ToString());

            XmlDocument responseXML = new XmlDocument();

            DotDcmComm.Transport.TransportProtocol protocol = DotDcmComm.Transport.TransportProtocol.Http;
            if (server.UseSSL)
            {
                protocol = DotDcmComm.Transport.TransportProtocol.Https;
            }

            Communicator communicator = new Communicator(server.HostName, server.Port, protocol);

            if (!string.IsNullOrEmpty(server.DotDefenderUserName)
                && !string.IsNullOrEmpty(server.DotDefenderPassword))
            {
                communicator.SetCredentional(server.DotDefenderUserName, server.DotDefenderPassword, server.DotDefenderDomain);
            }

            responseXML = communicator.GetAttackEvents(start, maxResponseSize, referenceId) as XmlDocument;
            if (responseXML == null)
            {
                DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToRetriveEvents, string.Empty), server);
                LogManager.Instance.Report(LogSeverity.Warn, "Failed to get attack eventNodes from server: " + server.Name);
            }
            else
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Getting attack eventNodes from server: " + server.Name + " succeeded.");
            }

            return responseXML;
        }

        #endregion

        #region ConvertXmlToListOfAttackEvents(...)

        private List<AttackEvent> ConvertXmlToListOfAttackEvents(XmlDocument attackEventsXml, int serverId)
        {
            List<AttackEvent> attackEventsList = new List<AttackEvent>();
            // Only attackEvent children are converted. A node that fails to parse is logged with
            // the whole response text and dropped, and the rest are kept.
            for (XmlNode node = attackEventsXml[AttackEventsTagAttackEvents].FirstChild; node != null; node = node.NextSibling)
            {
                if (AttackEventsTagAttackEvent == node.Name)
                {
                    try
                    {
                        AttackEvent attackEvent = AttackEvent.ParseXml(node);
                        // An event with an empty reference id is still stored, only logged.
                        if (attackEvent.ReferenceId == null || attackEvent.ReferenceId.Length == 0)
                        {
                            LogManager.Instance.Error(string.Format("Attack Event: reference Id is undefined. serverId={0}", serverId));
                        }
                        // The server id is assigned here from the caller after parsing.
                        attackEvent.ServerId = serverId;
                        attackEventsList.Add(attackEvent);
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.Report(LogSeverity.Warn, "Invalid Attacks Event XML: " + attackEventsXml.InnerText);
                        LogManager.Instance.Report(LogSeverity.Warn, "Invalid Attacks Event Exception: ", e);
                        LogManager.Instance.Report(LogSeverity.Warn, "serverId=" + serverId.ToString());
                    }
                }
            }

            return attackEventsList;
        }

        #endregion

        #region SendNotificationEmail(...)

        /// <summary>
        /// Emails one notification built by the given body method. An empty body sends nothing but
        /// still returns true. The task's notification date and status are always persisted in the
        /// finally, even when sending fails.
        /// </summary>
        private bool SendNotificationEmail(DotDcmBusinessObjects.Server server, DotDcmBusinessObjects.Task task, XmlDocument data, BuildMessageBodyMethod buildMessageBodyMethod)
        {
            // A disabled notification returns before the try, so the finally never runs and
            // neither the notification date nor the status is written.
            if (!task.NotificationEnabled)
            {
                return false;
            }

            bool bReturn = false;
            try
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Sending notification for server: " + server.Name + ". Type: " + task.Type.ToString() + " email.To: " + task.Notification.To.Replace(';', ','));


                bool bReportUsage;
                switch (task.Type)
                {
                    case TaskType.ConfigurationChanges:
                        // The server's usage flags decide whether the registry-level application
                        // addresses replace the task's own From/To/Subject/Priority.
                        bReportUsage = (server.DefaultNotificationUsages & ReportUsages.MostAttacked) == ReportUsages.MostAttacked;
                        break;
                    case TaskType.Status:
                        // Status tasks test the Executive flag instead. Every other task type
                        // keeps the task's own addresses.
                        bReportUsage = (server.DefaultNotificationUsages & ReportUsages.Executive) == ReportUsages.Executive;
                        break;
                    default:
                        bReportUsage = false;
                        break;
                }
                MailMessage Msg;
                // In this branch From, To, Subject and Priority all come from the registry as
                // strings. Priority must name a MailPriority member, in any letter case, or
                // Enum.Parse throws and the task is recorded as Failed.
                if (bReportUsage)
                {
                    Msg = new MailMessage(
                                    RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM),
                                    RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO).Replace(';', ','));

                    Msg.Subject = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT);

                    Msg.Priority = (MailPriority)Enum.Parse(typeof(MailPriority),
                                 RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                                Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY), true);
                }
                else
                {
                    // Semicolon-separated recipient lists become comma-separated, the form
                    // MailMessage accepts for several addresses in one string.
                    Msg = new MailMessage(task.Notification.From, task.Notification.To.Replace(';', ','));
                    Msg.Subject = task.Notification.Subject;
                    // The priority goes through its string name, so it must name a MailPriority
                    // member or Enum.Parse throws.
                    Msg.Priority = (MailPriority)Enum.Parse(typeof(MailPriority), task.Notification.Priority.ToString(), true);
                }
                
                // Plain-text body, unlike the HTML account report mails.
                Msg.IsBodyHtml = false;
                Msg.Body = buildMessageBodyMethod.Invoke(server, data);

                if ( 0 < Msg.Body.Length)
                {
                    SmtpClient client = new SmtpClient();
                    client.Host = m_SmtpHostName;
                    client.Port = m_SmtpPort;

                    if (!string.IsNullOrEmpty(m_SmtpUserName)
                        && !string.IsNullOrEmpty(m_SmtpPassword))
                    {
                        NetworkCredential SMTPUserInfo = new NetworkCredential(m_SmtpUserName, m_SmtpPassword);
                        client.UseDefaultCredentials = false;
                        client.Credentials = SMTPUserInfo;
                    }

                    client.EnableSsl = m_SmtpUseSsl;
                    client.Send(Msg);
                    // Only a real send records Sent. An empty body keeps the previous
                    // NotificationStatus and still returns true.
                    task.NotificationStatus = DotDcmBusinessObjects.Enums.NotificationStatusType.Sent;
                    LogManager.Instance.Report(LogSeverity.Debug, "Sending notification for server: " + server.Name + ". Type: " + task.Type.ToString() + " succeeded.");
                }
                else
                {
                    LogManager.Instance.Report(LogSeverity.Debug, "Noothing to send notification for server: " + server.Name + ". Type: " + task.Type.ToString());
                }
                bReturn = true;
            }
            catch (Exception ex)
            {
                DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToSendEmail, ex.Message));
                string taskName = "NA";
                TaskType taskType = TaskType.NA;

                if (server != null)
                {
                    if (!string.IsNullOrEmpty(server.Name))
                    {
                        taskName = server.Name;
                    }
                }

                if (task != null)
                {
                    taskType = task.Type;
                }

                LogManager.Instance.Report(LogSeverity.Warn, "Failed to send notification for server: " + taskName + ". Type: " + taskType.ToString(), ex);
                // A failed send records Failed and returns false. The callers in ExecuteTask do
                // not look at the result.
                task.NotificationStatus = DotDcmBusinessObjects.Enums.NotificationStatusType.Failed;
                bReturn = false;
            }
            finally
            {
                task.NotificationDate = DotDcmLib.Utility.DateTime2LongTimeT_long(DateTime.Now);
                CMDal.Instance.UpdateTaskStatus(task);
            }

            return bReturn;
        }


        /// <summary>
        /// Builds its own SmtpClient with the shared settings. Failures are traced and logged,
        /// never thrown, and NotifySystem ignores the returned flag.
        /// </summary>
        private bool SendSystemEmail(string body, string subject)
        {
            bool bReturn = false;

            try
            {
                LogManager.Instance.Report(LogSeverity.Debug, "Sending system notification");

                // Semicolons in the registry recipient list become commas for MailMessage.
                MailMessage Msg = new MailMessage(m_SystemEmailFrom, m_SystemEmailTo.Replace(';', ','));
                Msg.Subject = subject;
                Msg.Priority = MailPriority.Normal;
                Msg.IsBodyHtml = false;
                Msg.Body = body;

                SmtpClient client = new SmtpClient();
                client.Host = m_SmtpHostName;
                client.Port = m_SmtpPort;

                if (!string.IsNullOrEmpty(m_SmtpUserName)
                    && !string.IsNullOrEmpty(m_SmtpPassword))
                {
                    NetworkCredential SMTPUserInfo = new NetworkCredential(m_SmtpUserName, m_SmtpPassword);
                    client.UseDefaultCredentials = false;
                    client.Credentials = SMTPUserInfo;
                }

                client.EnableSsl = m_SmtpUseSsl;
                client.Send(Msg);
                bReturn = true;
                LogManager.Instance.Report(LogSeverity.Debug, "System notification was sent successfully");
            }
            catch (Exception ex)
            {
                DotDcmBusinessObjects.Utility.Trace(string.Format(Constants.MsgFailedToSendEmail, ex.Message));
                LogManager.Instance.Report(LogSeverity.Warn, "Failed to send system notification. Body: " + body, ex);
            }

            return bReturn;
        }

        #endregion

        #region Event cleaners

        private void CleanAttackEvents()
        {
            // With LimitAttackEventsRows off, no trim happens, whatever the count.
            if (ServiceConfig.Instance.LimitAttackEventsRows && totalAttackEventsCount_ >= ServiceConfig.Instance.MaxRows)
            {
                // Deletes the overflow plus PercentToDelete of the cap. For example, with
                // 1,050,000 rows, MaxRows 1,000,000 and 10 percent, this is 50,000 + 100,000 =
                // 150,000 rows. The count is then re-read from the table.
                long forDelete = totalAttackEventsCount_ - ServiceConfig.Instance.MaxRows
                     + (ServiceConfig.Instance.MaxRows * ServiceConfig.Instance.PercentToDelete / 100);

                LogManager.Instance.Debug3(string.Format("Total number of rows in AttackEvents table is {0}, to delete - {1}",
                    totalAttackEventsCount_, forDelete));

                // The recount replaces the running estimate with the table's real size after the
                // delete.
                CMDal.Instance.CleanAttackEvents(forDelete);
                DefineAttackEventsStatus();
            }
        }

        private void CleanAuditHistory()
        {
            if (ServiceConfig.Instance.LimitAuditsRows && totalAuditHistoryCount_ >= ServiceConfig.Instance.MaxRowsAudits)
            {
                // Same formula as attack events, using the audit limits. For example, 520 rows,
                // MaxRowsAudits 500 and 20 percent give 20 + 100 = 120 rows.
                long forDelete = totalAuditHistoryCount_ - ServiceConfig.Instance.MaxRowsAudits
                     + (ServiceConfig.Instance.MaxRowsAudits * ServiceConfig.Instance.PercentToDeleteAudits / 100);

                LogManager.Instance.Debug3(string.Format("Total number of rows in Audits table is {0}, to delete - {1}",
                    totalAuditHistoryCount_, forDelete));

                CMDal.Instance.CleanAudits(forDelete);
                DefineAuditHistoryStatus();
            }
        }

        #endregion

        #region DB utilization

        /// <summary>
        /// Counts the rows with a plain SQL query through the DAL and caches the number. It runs at
        /// startup and after each trim.
        /// </summary>
        private void DefineAttackEventsStatus()
        {
            try
            {
                LogManager.Instance.Debug3("Getting total AttackEvents rows count...");
                // The count arrives as the first cell of the first row of the result table.
                System.Data.DataTable dt = CMDal.Instance.ExecuteSqlDataTable("select count(*) from AttackEvents");
                LogManager.Instance.Debug3("Completed getting total AttackEvents rows count...");

                // A failed count leaves the cached total at 0, so no cleanup happens until counted
                // again.
                totalAttackEventsCount_ = int.Parse(dt.Rows[0].ItemArray[0].ToString());
            }
            catch (Exception ex)
            {
                LogManager.Instance.Report(LogSeverity.Warn, ex.Message, ex);
                totalAttackEventsCount_ = 0;
            }

            LogManager.Instance.Debug3(String.Format("AttackEvents contains {0} rows", totalAttackEventsCount_));
        }

        /// <summary>
        /// Same count-and-cache step as for attack events, for the audit table. A failure also
        /// resets the cache to 0.
        /// </summary>
        private void DefineAuditHistoryStatus()
        {
            try
            {
                LogManager.Instance.Debug3("Getting total AuditHistory rows count...");
                System.Data.DataTable dt = CMDal.Instance.ExecuteSqlDataTable("select count(*) from AuditHistory");
                LogManager.Instance.Debug3("Completed getting total AuditHistory rows count...");

                totalAuditHistoryCount_ = int.Parse(dt.Rows[0].ItemArray[0].ToString());
            }
            catch (Exception ex)
            {
                LogManager.Instance.Report(LogSeverity.Warn, ex.Message, ex);
                totalAuditHistoryCount_ = 0;
            }

            LogManager.Instance.Debug3(String.Format("AuditHistory contains {0} rows", totalAuditHistoryCount_));
        }

        #endregion DB utilization

        #endregion Private Methods

        #region Static Methods

        /// <summary>
        /// Force beats every other check, including Enabled and Running. A LastRun of 0 means the
        /// task never ran, so it runs at once. Otherwise it waits SchedlueEvery minutes after
        /// LastRun.
        /// </summary>
        private static bool shouldRunTask(DotDcmBusinessObjects.Task task)
        {
            if (task.Force)
            {
                return true;
            }

            if (false == task.Enabled)
            {
                return false;
            }

            if (task.Status == DotDcmBusinessObjects.Task.StatusType.Running)
            {
                return false;
            }

            if (task.LastRun != 0)
            {
                DateTime lastRun = DotDcmLib.Utility.DateTimeFromLongTimeT_Long(task.LastRun);
                DateTime lastRunPlusInterval = lastRun.AddMinutes(task.SchedlueEvery);
                // For example, a LastRun of 10:00 with SchedlueEvery 15 gives 10:15. A tick at
                // 10:14 gets a negative span and waits; a tick at 10:15 or later runs the task.
                TimeSpan timer = DateTime.Now.Subtract(lastRunPlusInterval);
                if (timer.TotalSeconds < 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The first call only stamps LastTime and does not send. Later calls send once
        /// SchedulingTime hours have passed and restamp LastTime before the report is sent.
        /// </summary>
        private static bool shouldSendReport(Account account)
        {
            DateTime now = DateTime.Now;

            bool shouldSend = true;

            if (account.LastTime != 0)
            {
                // For example, SchedulingTime 24 with LastTime at 08:00 makes the next send due at
                // 08:00 the following day. If that tick comes at 08:00:30, the stamp moves to
                // 08:00:30, so the schedule drifts by up to one tick interval per send.
                DateTime lastTime = DotDcmLib.Utility.DateTimeFromLongTimeT_Long(account.LastTime).AddHours(account.SchedulingTime);
                TimeSpan timer = now.Subtract(lastTime);
                if (timer.TotalSeconds < 0)
                {
                    shouldSend = false;
                }
                else
                {
                    account.LastTime = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(now);
                    CMDal.Instance.UpdateAccountData(account);
                }
            }
            else
            {
                account.LastTime = DotDcmLib.Utility.DateTime2LongTimeUtc_Long(now);
                CMDal.Instance.UpdateAccountData(account);
                shouldSend = false;
            }

            return shouldSend;
        }

        /// <summary>
        /// Returns at the first thread found Running or WaitSleepJoin; an empty list returns false.
        /// </summary>
        private static bool checkHasRunningThread(List<Thread> threads)
        {
            bool bhadRunninng = false;

            foreach (Thread taskThread in threads)
            {
                if (taskThread.ThreadState == System.Threading.ThreadState.Running ||
                taskThread.ThreadState == System.Threading.ThreadState.WaitSleepJoin)
                {
                    bhadRunninng = true;
                    break;
                }
            }

            return bhadRunninng;

        }
        #endregion Static Methods

        #region Body - Building
        /// <summary>
        /// Builds the status-change mail body. With no reply the current status reads NA. Otherwise
        /// the val attribute of status/dotDefender_status is read directly from the reply. The
        /// other fields come from the server object, which ExecuteTask updates only after this mail
        /// is built.
        /// </summary>
        private static string BuildServerStatusMailBody(DotDcmBusinessObjects.Server server, XmlDocument data)
        {
            StringBuilder Body = new StringBuilder();
            Body.AppendLine("This message has been automatically generated by dotDefender CM system.");
            Body.AppendLine("");
            Body.AppendLine(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
            Body.AppendLine("");
            Body.AppendLine("dotDefender status has been changed.");
            Body.AppendLine("");
            // The element indexers return null for a missing element, so a reply without that
            // element or without its val attribute throws here. SendNotificationEmail catches it
            // and records the send as Failed.
            Body.AppendLine("Current Status: " + ((data == null) ? "NA" : data["status"]["dotDefender_status"].Attributes["val"].Value));

            Body.AppendLine("");

            Body.AppendLine("Server name: " + server.Name);
            Body.AppendLine("Hostname: " + server.HostName);
            Body.AppendLine("Port: " + server.Port.ToString());
            if (!String.IsNullOrEmpty(server.DotDefenderLicense))
                Body.AppendLine("dotDefender license: " + server.DotDefenderLicense);
            if (!String.IsNullOrEmpty(server.DotDefenderLicenseType))
                Body.AppendLine("dotDefender license Type: " + server.DotDefenderLicenseType);
            Body.AppendLine("Security profile mode: " + server.DspID.ToString());
            if (!String.IsNullOrEmpty(server.DspName))
                Body.AppendLine("Security profile name: " + server.DspName);
            if (!String.IsNullOrEmpty(server.IISVersion))
                Body.AppendLine("IIS version: " + server.IISVersion);
            if (!String.IsNullOrEmpty(server.Os))
                Body.AppendLine("Operating system version: " + server.Os);
           

            Body.AppendLine("");
            return Body.ToString();
        }

        /// <summary>
        /// Builds the configuration-change body. The server header is followed by one numbered
        /// entry per listed event, each with its time, event text and user.
        /// </summary>
        private static string BuildAuditMailBody(DotDcmBusinessObjects.Server server, XmlDocument data)
        {
            StringBuilder Body = new StringBuilder();
            Body.AppendLine("This message has been automatically generated by dotDefender CM system.");
            Body.AppendLine("");
            Body.AppendLine(DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss"));
            Body.AppendLine("");
            Body.AppendLine("The dotDefender Configuration has been changed.");

            Body.AppendLine("");

            Body.AppendLine("Server name: " + server.Name);
            Body.AppendLine("Hostname: " + server.HostName);
            Body.AppendLine("Port: " + server.Port);
            if (!String.IsNullOrEmpty(server.DotDefenderLicense))
                Body.AppendLine("dotDefender license: " + server.DotDefenderLicense);
            if (!String.IsNullOrEmpty(server.DotDefenderLicenseType))
                Body.AppendLine("dotDefender license Type: " + server.DotDefenderLicenseType);
            Body.AppendLine("Security profile mode: " + server.DspID.ToString());
            if (!String.IsNullOrEmpty(server.DspName))
                Body.AppendLine("Security profile name: " + server.DspName);
            if (!String.IsNullOrEmpty(server.IISVersion))
                Body.AppendLine("IIS version: " + server.IISVersion);
            if (!String.IsNullOrEmpty(server.Os))
                Body.AppendLine("Operating system version: " + server.Os);



            Body.AppendLine("");
            Body.AppendLine("The following is a list of auditHistories eventNodes:");

            // Only event ids in auditEventIDToSendNotification_ are listed. If none match, the
            // body is cleared so SendNotificationEmail sends nothing.
            XmlNode node = data[AuditEventTagAudit][AuditEventTagEvents].FirstChild;
            int eventCount = 1;
            int eventToSendCounter = 0;
            string eventID;
            while (node != null)
            {
                eventID = node.Attributes[AuditEventAttributeEventID].Value;
                if (null != eventID && auditEventIDToSendNotification_.Contains(eventID))
                {
                    Body.AppendLine("");
                    // Numbers only the listed events, starting at 1, so the entry numbers have no
                    // gaps even when events in between are skipped.
                    Body.AppendLine(eventCount++ + ".");

                    LogManager.Instance.Report(LogSeverity.Debug, "Datetime: " + FormatEventTime(long.Parse(node.Attributes[AuditEventAttributeDateTime].Value)).ToString("dd-MMM-yyyy HH:mm:ss"));
                    // Times are shown in the service machine's local time through FormatEventTime.
                    Body.AppendLine("Time: " + FormatEventTime(long.Parse(node.Attributes[AuditEventAttributeDateTime].Value)).ToString("dd-MMM-yyyy HH:mm:ss"));

                    Body.AppendLine("Event : " + node.Attributes[AuditEventAttributeEventString].Value);
                    Body.AppendLine("User: " + node.Attributes[AuditEventAttributeUserName].Value);

                    ++eventToSendCounter;
                }
                node = node.NextSibling;
            }

            if (0 == eventToSendCounter)
            {
                Body = new StringBuilder();
            }
            return Body.ToString();
        }

        #endregion

        /// <summary>
        /// One of three readers of the status XML. This one returns the val attribute of the node,
        /// GetResponseText returns its inner text, and GetResponseAttribute returns a named
        /// attribute. All three return an empty string when the reply is null or the node is
        /// missing.
        /// </summary>
        private static string GetResponseValue(XmlDocument response, string XPath)
        {
            string value = string.Empty;
            if (response != null)
            {
                XmlNode node = response.SelectSingleNode(XPath);
                if (node != null && node.Attributes["val"] != null)
                {
                    value = node.Attributes["val"].Value;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the element's inner text. An element that is present but empty also yields an
        /// empty string.
        /// </summary>
        private static string GetResponseText(XmlDocument response, string XPath)
        {
            string value = string.Empty;
            if (response != null)
            {
                XmlNode node = response.SelectSingleNode(XPath);
                if (node != null)
                {
                    value = node.InnerText;
                }
            }
            return value;
        }

        private static string GetResponseAttribute(XmlDocument response, string XPath, string attribute)
        {
            // Returns an empty string, never null, when the node or attribute is absent. So the
            // null checks on its results always pass, and an empty value ends up in the
            // "Yes"/"Succeeded" comparisons or in Int64.Parse.
            string value = string.Empty;
            if (response != null)
            {
                XmlNode node = response.SelectSingleNode(XPath);
                if (node != null && node.Attributes[attribute] != null)
                {
                    value = node.Attributes[attribute].Value;
                }
            }
            return value;
        }

        /// <summary>
        /// Joins the OS attributes into one line. For example, platform P with 6, 1, 1 and an empty
        /// minor service pack gives "P 6.1 Service Pack 1". An empty major service pack drops the
        /// whole service pack part.
        /// </summary>
        private static string ParseOperationSystem(XmlNode OSNode)
        {
            StringBuilder sb = new StringBuilder();
            if (OSNode != null)
            {
                // The attribute indexer yields null for a missing attribute, so an OS node without
                // all five attributes throws here.
                string platform = OSNode.Attributes["platform"].Value;
                string osMajor = OSNode.Attributes["osmajor"].Value;
                string osMinor = OSNode.Attributes["osminor"].Value;
                string spMajor = OSNode.Attributes["spmajor"].Value;
                string spMinor = OSNode.Attributes["spminor"].Value;

                sb.Append(platform);
                sb.Append(" " + osMajor);
                sb.Append("." + osMinor);
                if (!string.IsNullOrEmpty(spMajor) && spMajor.Length > 0)
                    sb.Append(" Service Pack " + spMajor);
                if (!string.IsNullOrEmpty(spMinor) && spMinor.Length > 0)
                    sb.Append("." + spMinor);
            }
            return sb.ToString();
        }

        #region LongTimeT to dateTime

        #region struct SystemTime
        /// <summary>
        /// Field order and two-byte sizes follow the Win32 SYSTEMTIME layout that
        /// TimeZoneInformation embeds.
        /// </summary>
        struct SystemTime
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short milliseconds;
        }
        /// <summary>
        /// Mirrors the Win32 TIME_ZONE_INFORMATION structure. The sequential layout and the two
        /// 32-character inline name buffers let GetTimeZoneInformation fill it in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct TimeZoneInformation
        {
            /// <summary>
            /// Win32 bias values are in minutes, with UTC equal to local time plus the bias.
            /// </summary>
            public int bias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string standardName;
            public SystemTime standardDate;
            public int standardBias;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string daylightName;
            public SystemTime daylightDate;
            public int daylightBias;
        }
        #endregion STRUCT

        /// <summary>
        /// Called only from GetTime in the shown code.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern int GetTimeZoneInformation(out TimeZoneInformation lpTimeZoneInformation);

        static private DateTime FormatEventTime(long value)
        {
            // Local time through .NET: GetTime's kernel32 call exists on Windows only.
            return DotDcmLib.Utility.DateTimeLocalFromLongTimeT_Long(value);
        }

        /// <summary>
        /// Converts seconds since 1970 to local time using the Win32 bias minus the daylight bias.
        /// The base is 01:00 on 1 Jan 1970 and the arithmetic is unsigned. For example, bias -120
        /// and daylightBias -60 give an offset of -7200 + 3600, which as a uint wraps so the
        /// subtraction adds 3600 seconds.
        /// </summary>
        static private DateTime GetTime(uint time)
        {
            TimeZoneInformation timeZone;
            GetTimeZoneInformation(out timeZone);

            uint timeOffsetInSec = (uint)(timeZone.bias * 60 - timeZone.daylightBias * 60);
            DateTime dateTime = new DateTime(1970, 1, 1, 1, 0, 0);
            time -= timeOffsetInSec;
            dateTime = dateTime.AddSeconds(time);

            return dateTime;
        }
        #endregion

        /// <summary>
        /// Each row takes its date straight from the datetime attribute. An event with that
        /// attribute missing or badly formed throws, the audit branch catches and logs the error,
        /// and none of the batch is stored.
        /// </summary>
        private List<AuditHistory> GetAuditHistoryList(DotDcmBusinessObjects.Server server, XmlDocument data)
        {
            List<AuditHistory> listToReturn = new List<AuditHistory>();

            // One history row per event: the event id names its AuditEvents row (NA when the
            // name is not there) and is kept, with the event text, as parameters.
            foreach (XmlNode node in data.SelectNodes(AuditSelectNodesTag))
            {
                AuditHistory auditHistory = new AuditHistory();
                // Each row is tagged with the server's id and a fixed source value.
                auditHistory.ServerId = server.Id;
                auditHistory.Source = AuditSource.SourceDotDefender;
                auditHistory.Date = long.Parse(node.Attributes[AuditEventAttributeDateTime].Value);
                auditHistory.UserName = node.Attributes[AuditEventAttributeUserName].Value;
                auditHistory.AuditEventID = DalAudit.GetAuditEventIdByName(node.Attributes[AuditEventAttributeEventID].Value);
                auditHistory.AddAuditParam(AuditEventAttributeEventID, node.Attributes[AuditEventAttributeEventID].Value);
                auditHistory.AddAuditParam(AuditEventAttributeEventString, node.Attributes[AuditEventAttributeEventString].Value);
                listToReturn.Add(auditHistory);
            }

            return listToReturn;
        }

        #region Nested
        /// <summary>
        /// Signature shared by BuildServerStatusMailBody and BuildAuditMailBody, so
        /// SendNotificationEmail can take either body builder. An empty result means nothing is
        /// mailed.
        /// </summary>
        public delegate string BuildMessageBodyMethod(DotDcmBusinessObjects.Server server, XmlDocument data);
        #endregion Nested
    }
}
