/*
 * Runs one process-wide logger that takes messages from callers and hands them to four output
 * plugins (debug, file, database and mail) on a single background thread. The manager is built
 * lazily by Instance or GetLogManagerObj. Its constructor loads the "Main" section of
 * LogManager.config, builds the plugins from it, then starts the worker. Each logging method
 * records the caller's stack frame in a MessageEventInfo, enqueues it under the queue lock and
 * signals an event; the worker wakes, dequeues one message and passes it to every plugin. The
 * static Status gates intake: messages are accepted only while it is Started, and Exit moves it
 * through Stopping to Stopped while it drains the queue, shuts the plugins and clears the
 * singleton. GetConfiguration and SetConfigurationXML read and change settings as XML, updating
 * live plugins and the saved file, and getLogEntries reads stored entries back from SQL Server.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Diagnostics;

namespace Bravinia.Logger
{
    /// <summary>
    /// Sealed with a private constructor, so the only instances are the ones the static accessors
    /// store in m_log.
    /// </summary>
    public sealed class LogManager
    {
        /// <summary>
        /// Exit polls the queue at most this many times, 100 ms apart, so it waits roughly 5
        /// seconds (50 × 100 ms) for the worker to drain messages before the plugins are shut down.
        /// </summary>
        private const int DEFAULT_NUMBER_OF_ATTEMPTS_TO_EMPTY_QUEUE = 50;
        /// <summary>
        /// The single instance. It is created under syncRoot by Instance or GetLogManagerObj, and
        /// Exit sets it back to null, so the next access builds a fresh manager with new plugins
        /// and a new thread.
        /// </summary>
        private static LogManager m_log;
        /// <summary>
        /// Plugins in creation order: debug, file, database, mail. A plugin whose Init fails is not
        /// added, so a lookup through getPlugin can come back null for it.
        /// </summary>
        private List<ILogPlugin> m_LogPlugins;
        /// <summary>
        /// Messages waiting for the worker thread. It is also the lock object shared by every
        /// enqueue path and by dequeueMessage.
        /// </summary>
        private Queue<MessageEventInfo> m_Queue;
        /// <summary>
        /// Manual-reset event, set on every enqueue and reset only by dequeueMessage when it finds
        /// the queue empty. With three messages queued, the worker wakes four times in a row: three
        /// wakes dequeue a message each, and the fourth sees an empty queue and resets the event.
        /// </summary>
        private ManualResetEvent m_EventEnqueue;
        private Thread m_WorkingThread;
        /// <summary>
        /// Stamped onto every message at enqueue time. Changing it through ModuleName or
        /// ModuleNameWithBravinia affects only messages enqueued afterwards.
        /// </summary>
        private string m_ModuleName;
        /// <summary>
        /// Mapped configuration file opened by loadConfiguration; SaveConfiguration writes it back
        /// to disk.
        /// </summary>
        private Configuration m_Configuration;
        /// <summary>
        /// The "Main" section of m_Configuration. SetConfigurationXML changes it alongside the live
        /// plugins so that saved values and running values stay the same.
        /// </summary>
        private LogManagerConfig m_Con;
        /// <summary>
        /// Rebuilt by setConnectionString whenever a connection setting changes. It is used
        /// directly by getLogEntries and copied into the database plugin.
        /// </summary>
        private string m_ConnectionString;
        /// <summary>
        /// Static and shared by all instances. Every enqueue path checks it. Before any manager
        /// exists it holds the enum default, Unknown.
        /// </summary>
        private static LogManagerStatus m_Status;

        /// <summary>
        /// Static, so callers can check the state without creating a manager through Instance.
        /// </summary>
        public static LogManagerStatus Status
        {
            get { return m_Status; }
        }

        /// <summary>
        /// Every plugin is created at startup with its Enable setting, so SetConfigurationXML finds
        /// it and can switch it later. A disabled file plugin opens its file when it is enabled.
        /// </summary>
        private LogManager(string ModuleName)
        {
            // Set first so that any report made while the constructor runs is dropped.
            m_Status = LogManagerStatus.Starting;
            try
            {

                // A null or empty name falls back to a fixed default here. GetLogManagerObj
                // substitutes its own default before it gets this far.
                if (ModuleName == null || ModuleName.Length == 0)
                    m_ModuleName = "Default LogManager";
                else
                    m_ModuleName = ModuleName;

                // Must run before the plugins are built, because every plugin argument comes from
                // m_Con or from the connection string that this call derives.
                loadConfiguration();
                m_LogPlugins = new List<ILogPlugin>();

                /* Debug Plugin */
                {
                    // Init is called even when the debug plugin is disabled; the plugin is listed
                    // only if Init returns true.
                    ILogPlugin plugin = new DebugPlugin(m_Con.DebugPluginEnable, m_Con.DebugPluginMinimalSeverity);
                    if (plugin.Init())
                        m_LogPlugins.Add(plugin);
                    else
                        OutputDebug("Unable to init debug plugin");
                }

                /* File Plugin */
                {
                    // Trace markers around the file plugin's construction and Init show in the
                    // debug output which of the two steps was reached.
                    OutputDebug("before ctor: FilePlugin");
                    ILogPlugin plugin = new FilePlugin(m_Con.FilePluginEnable, m_Con.FilePluginMinimalSeverity, m_Con.FilePluginDirectory, m_Con.FilePluginMaxFileSize, m_Con.FilePluginMaxDirectorySize);
                    OutputDebug("before Init: FilePlugin");
                    // Short-circuit: when the file plugin is disabled, Init is not called here and
                    // the plugin is added anyway. When it is enabled, it is added only if Init
                    // succeeds.
                    if (!m_Con.FilePluginEnable || plugin.Init())
                        m_LogPlugins.Add(plugin);
                    else
                        OutputDebug("Unable to init file plugin");
                }

                /* Database Plugin */
                {
                    // Receives the connection string built in loadConfiguration. Later changes
                    // reach it only through updateDatabasePluginConnectionString.
                    ILogPlugin plugin = new DatabasePlugin(m_Con.DatabasePluginEnable, m_Con.DatabasePluginMinimalSeverity, m_Con.DatabasePluginQueueSize, m_ConnectionString, m_Con.DatabasePluginMaintenanceEnable, m_Con.DatabasePluginMaintenanceKeepMB);
                    if (plugin.Init())
                        m_LogPlugins.Add(plugin);
                    else
                        OutputDebug("Unable to init database plugin");
                }

                /* Mail Plugin */
                {
                    // The mail plugin gets the module name as it is now. Later changes to
                    // ModuleName only update m_ModuleName and are not passed to this plugin.
                    ILogPlugin plugin = new MailPlugin(m_Con.MailPluginEnable, m_Con.MailPluginMinimalSeverity, m_Con.MailPluginSMTPServerIP, m_Con.MailPluginRecipients, m_Con.MailPluginQueueSize, m_ModuleName, m_Con.MailPluginFromEmail);
                    if (plugin.Init())
                        m_LogPlugins.Add(plugin);
                    else
                        OutputDebug("Unable to init mail plugin");
                }

                /* Main thread */
                m_Queue = new Queue<MessageEventInfo>(128);
                // Starts unsignalled, so the worker sleeps until the first enqueue or the
                // 10-second timeout.
                m_EventEnqueue = new ManualResetEvent(false);
                // The queue and the event must exist before Start, because the worker reads
                // m_EventEnqueue as soon as it runs.
                m_WorkingThread = new Thread(new ThreadStart(workingThreadMethod));
                m_WorkingThread.Name = "Bravinia LogManager";
                // As a background thread it does not keep the process alive, so messages still
                // queued when the process ends without Exit are not delivered.
                m_WorkingThread.IsBackground = true;
                m_WorkingThread.Priority = ThreadPriority.AboveNormal;
                m_WorkingThread.Start();

                // Reached only if nothing above threw. Otherwise Status stays Starting and every
                // logging method returns without enqueueing.
                m_Status = LogManagerStatus.Started;
            }
            catch (Exception Ex)
            {
                // The exception is swallowed, so the accessor still stores and returns this partly
                // built instance.
                OutputDebug("FATAL: Unhandled exception in LogManager constructor. Ex: " + Ex.Message);
            }
            
        }

        /// <summary>
        /// The finalizer runs the same shutdown as an explicit call. Exit's guard makes it return
        /// at once if Status is already Stopping or Stopped.
        /// </summary>
        ~LogManager()
        {
            Exit();
        }

        /// <summary>
        /// Read and write access to the name stamped on new messages; the setter takes the value as
        /// given, with no empty-name default.
        /// </summary>
        public string ModuleName
        {
            get
            {
                return m_ModuleName;
            }
            set
            {
                m_ModuleName = value;
            }
        }

        /// <summary>
        /// Lazily creates the manager with the fixed name "Bravinia". If GetLogManagerObj ran
        /// first, the instance it made is returned and keeps its own name.
        /// </summary>
        public static LogManager Instance
        {
            get
            {
                // Creation happens inside the lock, so two threads arriving together cannot both
                // construct a manager.
                lock (syncRoot)
                {
                    if (m_log == null) m_log = new LogManager("Bravinia");
                }
                return m_log;
            }
        }

        /// <summary>
        /// Disables the first FilePlugin in the list. The plugin stays in the list and m_Con is not
        /// touched, so GetConfiguration still reports the configured value and nothing is saved.
        /// </summary>
        public void DisableFilePlugin()
        {
            lock (syncRoot)
            {
                foreach (ILogPlugin logPlugin in m_LogPlugins)
                {
                    // An "is" test, so a subclass of FilePlugin matches here, unlike getPlugin's
                    // exact type match.
                    if ((object)logPlugin is FilePlugin)
                    {
                        (logPlugin as FilePlugin).Enable = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Write-only. It prefixes the value, so "Orders" becomes "Bravinia.Orders".
        /// </summary>
        public string ModuleNameWithBravinia
        {
            set
            {
                m_ModuleName = "Bravinia."+value;
            }
        }

        /// <summary>
        /// The name takes effect only if this call creates the manager. When an instance already
        /// exists, it is returned unchanged and the argument is ignored.
        /// </summary>
        public static LogManager GetLogManagerObj(string ModuleName)
        {
            if(string.IsNullOrEmpty(ModuleName))
            {
                OutputDebugString("No Name supplied, using DefaultLoggerName");
                ModuleName = "DefaultLoggerName";
            }   
            lock (syncRoot)
            {
                if (m_log == null) m_log = new LogManager(ModuleName);
            }
            return m_log;
        }
        
        /// <summary>
        /// Shuts down in order: refuse new messages, drain the queue for a limited time, close the
        /// plugins, stop the worker, release the singleton.
        /// </summary>
        public void Exit()
        {
            // Makes repeat calls, including the finalizer's after an explicit Exit, return without
            // doing anything.
            if(m_Status == LogManagerStatus.Stopped || m_Status == LogManagerStatus.Stopping) return;
            // Setting Stopping first makes every logging method reject new messages while the
            // queue drains.
            m_Status = LogManagerStatus.Stopping; 
            OutputDebug("Bravinia Logger - Stopping log manager...");
            // Wakes the worker so draining starts at once instead of after the 10-second timeout.
            m_EventEnqueue.Set();
            Thread.Sleep(100);

            int nNumOfAttempts = 0;
            // Ends when the queue is empty or after 50 checks. Anything still queued after that is
            // not passed to the plugins.
            while (m_Queue.Count > 0 && nNumOfAttempts < DEFAULT_NUMBER_OF_ATTEMPTS_TO_EMPTY_QUEUE)
            {
                nNumOfAttempts++;
                Thread.Sleep(100);
            }

            // Each plugin's Exit is called in creation order.
            foreach (ILogPlugin logPlugin in m_LogPlugins)
                logPlugin.Exit();

            // Abort raises ThreadAbortException inside the worker; workingThreadMethod catches it
            // and leaves its loop.
            m_WorkingThread.Abort();
            m_Status = LogManagerStatus.Stopped;

            Thread.Sleep(100);
            // Clearing the singleton lets the next Instance or GetLogManagerObj call build a new
            // manager, whose constructor sets Status back to Starting.
            m_log = null;
            OutputDebug("Bravinia Logger - Log manager stopped successfully.");
        }

        /// <summary>
        /// Records the direct caller of this method as the message's origin. Null or empty text is
        /// dropped, and text longer than 4096 characters is cut to its first 4096.
        /// </summary>
        public void Report(LogSeverity severity, string message)
        {
            if (m_Status != LogManagerStatus.Started) return;
            if (string.IsNullOrEmpty(message))
            {
                OutputDebug("Warn: message was empty or null");
                return;
            }
            // Limit message to 4096 characters
            if (message.Length > 4096)
            {
                message = message.Substring(0, 4096);
                OutputDebug("Warn: message was truncated to 4096 chars");
            }
            try
            {
                lock (m_Queue)
                {
                    // Frame 0 is this method and frame 1 is its caller. File name and line number
                    // come from debug symbols; without them the file name is null and the line is
                    // 0.
                    StackFrame frame = new StackFrame(1, true);
                    MessageEventInfo message_info = new MessageEventInfo(message, severity, DateTime.Now.Ticks, Path.GetFileName(frame.GetFileName()), frame.GetMethod().Name, frame.GetFileLineNumber(), m_ModuleName);
                    // Enqueue and signal happen under the same lock that dequeueMessage holds
                    // while it checks for an empty queue and resets the event. That way a new
                    // message can never be left behind an event that has just been reset.
                    m_Queue.Enqueue(message_info);
                    m_EventEnqueue.Set();
                }

            }
            catch (Exception Ex)
            {
                // On failure the message is only written to trace output and is dropped; the
                // caller sees no exception.
                OutputDebug("Error: (1) Unable to enqueue log message. Ex: " + Ex.Message);
                OutputDebug("Error: Logger Queue Size is " + m_Queue.Count);
                OutputDebug("Error: Original message was: " + message);
            }
        }
        
        
        /// <summary>
        /// Logs an entry marker at Debug3, attributed to the method that called MethodEntrance.
        /// </summary>
        public void MethodEntrance()
        {
           MakeReport(LogSeverity.Debug3, "<===");
        }

        /// <summary>
        /// Skips two frames: frame 0 is this method, frame 1 the public wrapper (Debug, Info and so
        /// on), frame 2 the wrapper's caller. It must therefore be called from exactly one wrapper
        /// level, or the wrong location is recorded.
        /// </summary>
        private void MakeReport(LogSeverity severity, string message)
        {
            if (m_Status != LogManagerStatus.Started) return;

            if (string.IsNullOrEmpty(message))
            {
                OutputDebug("Warn: message was empty or null");
                return;
            }
            // Limit message to 4096 characters
            if (message.Length > 4096)
            {
                message = message.Substring(0, 4096);
                OutputDebug("Warn: message was truncated to 4096 chars");
            }
            try
            {
                lock (m_Queue)
                {
                    StackFrame frame = new StackFrame(2, true);
                    MessageEventInfo message_info = new MessageEventInfo(message, severity, DateTime.Now.Ticks, Path.GetFileName(frame.GetFileName()), frame.GetMethod().Name, frame.GetFileLineNumber(), m_ModuleName);
                    m_Queue.Enqueue(message_info);
                    m_EventEnqueue.Set();
                }

            }
            catch (Exception Ex)
            {
                OutputDebug("Error: (1) Unable to enqueue log message. Ex: " + Ex.Message);
                OutputDebug("Error: Logger Queue Size is " + m_Queue.Count);
                OutputDebug("Error: Original message was: " + message);
            }
        }

        /// <summary>
        /// Logs an exit marker at Debug3, the counterpart of MethodEntrance.
        /// </summary>
        public void MethodExit()
        {
            MakeReport(LogSeverity.Debug3, "===>");
        }

        /// <summary>
        /// This wrapper and each wrapper after it, through Warn, adds exactly one stack frame.
        /// MakeReport's skip count of 2 depends on that.
        /// </summary>
        public void Debug(string message)
        {
            MakeReport(LogSeverity.Debug, message);
        }

        public void Debug2(string message)
        {
            MakeReport(LogSeverity.Debug2, message);
        }

        public void Debug3(string message)
        {
            MakeReport(LogSeverity.Debug3, message);
        }

        public void Error(string message)
        {
            MakeReport(LogSeverity.Error, message);
        }

        public void Fatal(string message)
        {
            MakeReport(LogSeverity.Fatal, message);
        }

        public void Info(string message)
        {
            MakeReport(LogSeverity.Info, message);
        }

        public void Warn(string message)
        {
            MakeReport(LogSeverity.Warn, message);
        }

        /// <summary>
        /// If exception is not null, its message and the messages of its inner exceptions will be added to the report
        /// </summary>
        /// <param name="severity">report severity level</param>
        /// <param name="message">report title</param>
        /// <param name="exception">exception to be appended to message</param>
        public void Report(LogSeverity severity, string message, Exception exception)
        {
            // These checks repeat the ones in the private Report, so an over-long title is already
            // cut to 4096 characters before it is passed on.
            if (m_Status != LogManagerStatus.Started) return;

            if (string.IsNullOrEmpty(message))
            {
                OutputDebug("Warn: message was empty or null");
                return;
            }
            // Limit message to 4096 characters
            if (message.Length > 4096)
            {
                message = message.Substring(0, 4096);
                OutputDebug("Warn: message was truncated to 4096 chars");
            }
            try
            {
                // Skip count 2: frame 0 is the private Report, frame 1 this overload, frame 2 the
                // caller. Each message is queued as a separate entry, so a title plus an exception
                // with one inner exception gives three entries, all with the same caller location.
                Report(severity, message, 2);

                if (exception != null)
                {
                    // Each exception line is its type name, a colon and its message. The private
                    // overload truncates it to 4096 characters on its own.
                    Report(severity, exception.GetType().Name + ": " + exception.Message, 2);
                    var innerException = exception.InnerException;
                    // Follows InnerException until it is null, adding one entry per level in order
                    // from outermost to innermost.
                    while (innerException != null)
                    {
                        Report(severity, innerException.GetType().Name + ": " + innerException.Message, 2);
                        innerException = innerException.InnerException;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Failures are only traced. Entries already queued before the failure stay queued.
                OutputDebug("Error: (2) Unable to enqueue log message. Ex: " + Ex.Message);
                OutputDebug("Error: Logger Queue Size is " + m_Queue.Count);
                OutputDebug("Error: Original message was: " + message);
            }
        }



        /// <summary>
        /// Runs the stored procedure spLog_READ on the caller's thread, separate from the queue and
        /// the worker. It returns every matching row as an array and wraps any database error in a
        /// new exception.
        /// </summary>
        public MessageEventInfo[] getLogEntries(LogCriteria logCriteria)
        {

            SqlConnection readConnection = new SqlConnection(m_ConnectionString);
            SqlCommand readCommand = new SqlCommand("spLog_READ", readConnection);
            readCommand.CommandType = CommandType.StoredProcedure;


            // Severities are sent as one comma-separated string of their integer values (see
            // prepareSeverities); null or empty input sends null.
            SqlParameter s_Severity = new SqlParameter("@st_severity_ids", prepareSeverities(logCriteria.Severities));
            s_Severity.SqlDbType = SqlDbType.VarChar;
            s_Severity.Size = 255;
            s_Severity.Direction = ParameterDirection.Input;
            readCommand.Parameters.Add(s_Severity);

            // A default DateTime has Ticks 0, so an unset FromDateTime or ToDateTime adds no
            // parameter. Bounds are passed as ticks, the same unit that Report stores from
            // DateTime.Now.Ticks.
            if (logCriteria.FromDateTime.Ticks > 0)
            {
                s_Severity = new SqlParameter("@log_from_date_time", logCriteria.FromDateTime.Ticks);
                s_Severity.SqlDbType = SqlDbType.BigInt;
                s_Severity.Direction = ParameterDirection.Input;
                readCommand.Parameters.Add(s_Severity);
            }

            if (logCriteria.ToDateTime.Ticks > 0)
            {
                s_Severity = new SqlParameter("@log_to_date_time", logCriteria.ToDateTime.Ticks);
                s_Severity.SqlDbType = SqlDbType.BigInt;
                s_Severity.Direction = ParameterDirection.Input;
                readCommand.Parameters.Add(s_Severity);
            }

            // Module, method and file names are always added, each limited to 255 characters as a
            // VarChar parameter.
            s_Severity = new SqlParameter("@log_module_name", logCriteria.ModuleName);
            s_Severity.SqlDbType = SqlDbType.VarChar;
            s_Severity.Size = 255;
            s_Severity.Direction = ParameterDirection.Input;
            readCommand.Parameters.Add(s_Severity);

            s_Severity = new SqlParameter("@log_method_name", logCriteria.MethodName);
            s_Severity.SqlDbType = SqlDbType.VarChar;
            s_Severity.Size = 255;
            s_Severity.Direction = ParameterDirection.Input;
            readCommand.Parameters.Add(s_Severity);

            s_Severity = new SqlParameter("@log_file_name", logCriteria.FileName);
            s_Severity.SqlDbType = SqlDbType.VarChar;
            s_Severity.Size = 255;
            s_Severity.Direction = ParameterDirection.Input;
            readCommand.Parameters.Add(s_Severity);

            s_Severity = new SqlParameter("@log_message", logCriteria.Message);
            s_Severity.SqlDbType = SqlDbType.Text;
            s_Severity.Direction = ParameterDirection.Input;
            readCommand.Parameters.Add(s_Severity);

            // Rows are gathered in an ArrayList and copied to a typed array once the reader is
            // exhausted.
            ArrayList logEntries = new ArrayList();
            MessageEventInfo logEntry = null;
            MessageEventInfo[] logEntriesArray = null;

            try
            {
                readConnection.Open();
                SqlDataReader dr = readCommand.ExecuteReader();
                while (dr.Read())
                {
                    logEntry = PopulateLogEntryFromSqlDataReader(dr);
                    logEntries.Add(logEntry);
                }
                // The array is built only after every row has been read. An error partway through
                // returns nothing and goes to the catch below.
                logEntriesArray = new MessageEventInfo[logEntries.Count];
                logEntries.CopyTo(logEntriesArray, 0);
            }
            catch(Exception ex)
            {
                OutputDebug("Unable to retrieve log rows from database."+ex);
                // The exception is traced and then rethrown wrapped, so callers of this method and
                // of getLogEntriesasXML see the failure.
                throw new Exception("Unable to retrieve log rows from database.",ex);
            }
            finally
            {
                // Closing the connection in finally happens on success and on failure alike.
                readConnection.Close();
            }

            return logEntriesArray;
        }

        /// <summary>
        /// Produces an XML fragment without a root element: one Log element per entry, whose child
        /// elements hold severity, date, time, module, file, method, line and message. Date and
        /// time are formatted from the stored ticks with the current culture's short-date and
        /// long-time patterns.
        /// </summary>
        public string getLogEntriesasXML(LogCriteria logCriteria)
        {
            // Called outside the try, so a database failure reaches the caller as getLogEntries'
            // wrapped exception, not through this method's catch.
            MessageEventInfo[] logentries = getLogEntries(logCriteria);

            StringBuilder sb = new System.Text.StringBuilder();
            XmlWriter writer = null;

            try
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Encoding = Encoding.UTF8;
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                // Fragment conformance lets several top-level Log elements be written with no XML
                // declaration.
                writer = XmlWriter.Create(sb, settings);

                foreach (MessageEventInfo logentry in logentries)
                {
                    writer.WriteStartElement("Log");
                        writer.WriteElementString("Sevirity", logentry.Severity.ToString());
                        writer.WriteElementString("Date", new DateTime(logentry.DateAndTime).ToShortDateString());
                        writer.WriteElementString("Time", new DateTime(logentry.DateAndTime).ToLongTimeString());
                        writer.WriteElementString("ModuleName", logentry.ModuleName);
                        writer.WriteElementString("FileName", logentry.FileName);
                        writer.WriteElementString("MethodName", logentry.MethodName);
                        writer.WriteElementString("Line", logentry.LineNumber.ToString());
                        writer.WriteElementString("Message", logentry.Message);
                    writer.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                OutputDebugString("Unable to output XML from log."+ex);
                throw new Exception("Unable to output XML from log.", ex);
            }
            finally
            {
                // Closing flushes the writer's buffer into sb; sb.ToString below would miss
                // buffered output without it.
                writer.Close();
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Builds a LogCriteria from the string through its string constructor, whose parsing
        /// decides the accepted format.
        /// </summary>
        public string getLogEntriesasXML(string logCriteria)
        {
            LogCriteria l_criteria = new LogCriteria(logCriteria);
            return getLogEntriesasXML(l_criteria);
        }

        /// <summary>
        /// Writes every setting of m_Con as an XML fragment. The root is a LogManager element and
        /// each setting is a child element with a Description attribute. Element names match the
        /// cases in SetConfigurationXML, so this output can be passed back there unchanged.
        /// </summary>
        public string GetConfiguration()
        {
            StringBuilder sb = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = Encoding.UTF8;
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            
            writer.WriteStartElement("LogManager");
            writer.WriteAttributeString("Description", "LogManager");

            writer.WriteStartElement("LoggerQueueSize");
            writer.WriteAttributeString("Description", "LogManager queue size");
            // WriteValue writes typed values in XML form, for example booleans as "true" or
            // "false", which bool.TryParse in SetConfigurationXML accepts.
            writer.WriteValue(m_Con.LoggerQueueSize);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginEnable");
            writer.WriteAttributeString("Description", "Database plugin enable");
            writer.WriteValue(m_Con.DatabasePluginEnable);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginMinimalSeverity");
            writer.WriteAttributeString("Description", "Database plugin minimal severity");
            writer.WriteValue(m_Con.DatabasePluginMinimalSeverity);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginQueueSize");
            writer.WriteAttributeString("Description", "Database plugin maximum queue size");
            writer.WriteValue(m_Con.DatabasePluginQueueSize);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginSQLServerIP");
            writer.WriteAttributeString("Description", "SQL server IP or Hostname and instance");
            writer.WriteValue(m_Con.DatabasePluginSQLServerIP);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginDatabaseName");
            writer.WriteAttributeString("Description", "Database plugin - database name");
            writer.WriteValue(m_Con.DatabasePluginDatabaseName);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginSQLServerUser");
            writer.WriteAttributeString("Description", "Database plugin - SQL Server user");
            writer.WriteValue(m_Con.DatabasePluginSQLServerUser);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginSQLServerPassword");
            writer.WriteAttributeString("Description", "Database plugin - SQL Server password");
            writer.WriteValue(m_Con.DatabasePluginSQLServerPassword);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginSQLServerAuthenticationMode");
            writer.WriteAttributeString("Description", "Database plugin - SQL Server Authentication Mode");
            writer.WriteValue(m_Con.DatabasePluginSQLServerAuthenticationMode);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginMaintenanceEnable");
            writer.WriteAttributeString("Description", "Database plugin - Maintenance Enable");
            writer.WriteValue(m_Con.DatabasePluginMaintenanceEnable);
            writer.WriteEndElement();

            writer.WriteStartElement("DatabasePluginMaintenanceKeepMB");
            writer.WriteAttributeString("Description", "Database plugin - Maintenance Keep MB in log database");
            writer.WriteValue(m_Con.DatabasePluginMaintenanceKeepMB);
            writer.WriteEndElement();

            writer.WriteStartElement("FilePluginEnable");
            writer.WriteAttributeString("Description", "File plugin enable");
            writer.WriteValue(m_Con.FilePluginEnable);
            writer.WriteEndElement();

            writer.WriteStartElement("FilePluginMinimalSeverity");
            writer.WriteAttributeString("Description", "File plugin - minimal severity");
            writer.WriteValue(m_Con.FilePluginMinimalSeverity);
            writer.WriteEndElement();

            writer.WriteStartElement("FilePluginDirectory");
            writer.WriteAttributeString("Description", "File plugin - directory path");
            writer.WriteValue(m_Con.FilePluginDirectory);
            writer.WriteEndElement();

            writer.WriteStartElement("FilePluginMaxFileSize");
            writer.WriteAttributeString("Description", "File plugin - Max file size [MB]");
            writer.WriteValue(m_Con.FilePluginMaxFileSize);
            writer.WriteEndElement();

            writer.WriteStartElement("FilePluginMaxDirectorySize");
            writer.WriteAttributeString("Description", "File plugin - Max directory size [MB]");
            writer.WriteValue(m_Con.FilePluginMaxDirectorySize);
            writer.WriteEndElement();

            writer.WriteStartElement("DebugPluginEnable");
            writer.WriteAttributeString("Description", "Debug plugin - enable");
            writer.WriteValue(m_Con.DebugPluginEnable);
            writer.WriteEndElement();

            writer.WriteStartElement("DebugPluginMinimalSeverity");
            writer.WriteAttributeString("Description", "Debug plugin - minimal severity");
            writer.WriteValue(m_Con.DebugPluginMinimalSeverity);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginEnable");
            writer.WriteAttributeString("Description", "Mail plugin - enable");
            writer.WriteValue(m_Con.MailPluginEnable);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginMinimalSeverity");
            writer.WriteAttributeString("Description", "Mail plugin - minimal severity");
            writer.WriteValue(m_Con.MailPluginMinimalSeverity);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginSMTPServerIP");
            writer.WriteAttributeString("Description", "Mail plugin - SMTP server IP");
            writer.WriteValue(m_Con.MailPluginSMTPServerIP);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginRecipients");
            writer.WriteAttributeString("Description", "Mail plugin - recipients");
            writer.WriteValue(m_Con.MailPluginRecipients);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginQueueSize");
            writer.WriteAttributeString("Description", "Mail plugin - queue size [# of message/mail]");
            writer.WriteValue(m_Con.MailPluginQueueSize);
            writer.WriteEndElement();

            writer.WriteStartElement("MailPluginFromEmail");
            writer.WriteAttributeString("Description", "Mail plugin - from email address");
            writer.WriteValue(m_Con.MailPluginFromEmail);
            writer.WriteEndElement();

            writer.WriteEndElement();

            // Close flushes the writer into sb before the text is read.
            writer.Close();

            return sb.ToString();
        }

        /// <summary>
        /// Walks the children of a LogManager element in document order and applies each recognised
        /// setting to both m_Con and the matching live plugin. With OnlyValidate true, it only
        /// parses the numeric and boolean values and changes nothing. It returns false at the first
        /// value that fails to parse. In apply mode, settings from earlier elements stay applied in
        /// memory and the file is not saved.
        /// </summary>
        public bool SetConfigurationXML(System.Xml.XmlNode Config, bool OnlyValidate)
        {
            // A null node or a root with another name is rejected before anything changes.
            if (Config == null) return false;
            if (Config.Name != "LogManager") return false;

            XmlNode ThisNode = Config.FirstChild;

            do
            {
                // Unrecognised element names, and text, whitespace or comment nodes (whose names
                // begin with "#"), fall to default and are skipped.
                switch (ThisNode.Name)
                {
                    case "LoggerQueueSize":
                        int logger_queue_size = 0;
                        // Only the format is checked, so any int, including zero or a negative
                        // number, is accepted.
                        if (!int.TryParse(ThisNode.InnerText, out logger_queue_size)) return false;
                        if (!OnlyValidate)
                        {
                            // Only the stored setting changes; no plugin receives this value.
                            m_Con.LoggerQueueSize = logger_queue_size;
                        }
                        break;
                    case "DatabasePluginEnable":
                        bool database_plugin_enable = false;
                        if (!bool.TryParse(ThisNode.InnerText, out database_plugin_enable)) return false;
                        if (!OnlyValidate)
                        {
                            // Each plugin setting is written to m_Con, which is persisted, and to
                            // the live plugin found by getPlugin, so the change applies without a
                            // restart.
                            m_Con.DatabasePluginEnable = database_plugin_enable;
                            ((DatabasePlugin)(getPlugin(typeof(DatabasePlugin)))).Enable = database_plugin_enable;
                        }
                        break;
                    case "DatabasePluginMinimalSeverity":
                        int dp_minimal_severity = 0;
                        if (!int.TryParse(ThisNode.InnerText, out dp_minimal_severity)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginMinimalSeverity = dp_minimal_severity;
                            ((DatabasePlugin)(getPlugin(typeof(DatabasePlugin)))).MinimalSeverity = dp_minimal_severity;
                        }
                        break;
                    case "DatabasePluginQueueSize":
                        int dp_queue_size = 0;
                        if (!int.TryParse(ThisNode.InnerText, out dp_queue_size)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginQueueSize = dp_queue_size;
                            ((DatabasePlugin)(getPlugin(typeof(DatabasePlugin)))).QueueSize = dp_queue_size;
                        }
                        break;
                    // String settings are not validated, so OnlyValidate skips them entirely. Each
                    // connection part rebuilds the string and pushes it to the database plugin
                    // straight away; changing server and database in one call rebuilds it twice.
                    case "DatabasePluginSQLServerIP":
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginSQLServerIP = ThisNode.InnerText;
                            setConnectionString();
                            updateDatabasePluginConnectionString();
                        }
                        break;
                    case "DatabasePluginDatabaseName":
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginDatabaseName = ThisNode.InnerText;
                            setConnectionString();
                            updateDatabasePluginConnectionString();
                        }
                        break;
                    case "DatabasePluginSQLServerUser":
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginSQLServerUser = ThisNode.InnerText;
                            setConnectionString();
                            updateDatabasePluginConnectionString();
                        }
                        break;
                    case "DatabasePluginSQLServerPassword":
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginSQLServerPassword = ThisNode.InnerText;
                            setConnectionString();
                            updateDatabasePluginConnectionString();
                        }
                        break;
                    // setConnectionString switches to SQL login only on the exact text "SQL". Any
                    // other value selects a trusted connection.
                    case "DatabasePluginSQLServerAuthenticationMode":
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginSQLServerAuthenticationMode = ThisNode.InnerText;
                            setConnectionString();
                            updateDatabasePluginConnectionString();
                        }
                        break;
                    case "DatabasePluginMaintenanceEnable":
                        bool dp_maintenance_enable = false;
                        if (!bool.TryParse(ThisNode.InnerText, out dp_maintenance_enable)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginMaintenanceEnable = dp_maintenance_enable;
                            ((DatabasePlugin)(getPlugin(typeof(DatabasePlugin)))).MaintenanceEnable = dp_maintenance_enable;
                        }
                        break;
                    case "DatabasePluginMaintenanceKeepMB":
                        // Parsed as a byte, so only 0 to 255 is accepted; "300" fails and the
                        // method returns false.
                        byte dp_maintenance_keep_mb = 0;
                        if (!byte.TryParse(ThisNode.InnerText, out dp_maintenance_keep_mb)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DatabasePluginMaintenanceKeepMB = dp_maintenance_keep_mb;
                            ((DatabasePlugin)(getPlugin(typeof(DatabasePlugin)))).MaintenanceKeepMB = dp_maintenance_keep_mb;
                        }
                        break;
                    case "FilePluginEnable":
                        bool file_plugin_enable = false;
                        if (!bool.TryParse(ThisNode.InnerText, out file_plugin_enable)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.FilePluginEnable = file_plugin_enable;
                            ((FilePlugin)(getPlugin(typeof(FilePlugin)))).Enable = file_plugin_enable;
                        }
                        break;
                    case "FilePluginMinimalSeverity":
                        int fp_minimal_severity = 0;
                        if (!int.TryParse(ThisNode.InnerText, out fp_minimal_severity)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.FilePluginMinimalSeverity = fp_minimal_severity;
                            ((FilePlugin)(getPlugin(typeof(FilePlugin)))).MinimalSeverity = fp_minimal_severity;
                        }
                        break;
                    case "FilePluginDirectory":
                        if (!OnlyValidate)
                        {
                            m_Con.FilePluginDirectory = ThisNode.InnerText;
                            ((FilePlugin)(getPlugin(typeof(FilePlugin)))).Directory = m_Con.FilePluginDirectory;
                        }
                        break;
                    case "FilePluginMaxFileSize":
                        int fp_max_file_size = 0;
                        if (!int.TryParse(ThisNode.InnerText, out fp_max_file_size)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.FilePluginMaxFileSize = fp_max_file_size;
                            ((FilePlugin)(getPlugin(typeof(FilePlugin)))).MaxFileSize = fp_max_file_size;
                        }
                        break;
                    case "FilePluginMaxDirectorySize":
                        int fp_max_dir_size = 0;
                        if (!int.TryParse(ThisNode.InnerText, out fp_max_dir_size)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.FilePluginMaxDirectorySize = fp_max_dir_size;
                            ((FilePlugin)(getPlugin(typeof(FilePlugin)))).MaxDirectorySize = fp_max_dir_size;
                        }
                        break;
                    case "DebugPluginEnable":
                        bool debug_plugin_enable = false;
                        if (!bool.TryParse(ThisNode.InnerText, out debug_plugin_enable)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DebugPluginEnable = debug_plugin_enable;
                            ((DebugPlugin)(getPlugin(typeof(DebugPlugin)))).Enable = debug_plugin_enable;
                        }
                        break;
                    case "DebugPluginMinimalSeverity":
                        int debug_plugin_severity = 0;
                        if (!int.TryParse(ThisNode.InnerText, out debug_plugin_severity)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.DebugPluginMinimalSeverity = debug_plugin_severity;
                            ((DebugPlugin)(getPlugin(typeof(DebugPlugin)))).MinimalSeverity = debug_plugin_severity;
                        }
                        break;
                    case "MailPluginEnable":
                        bool mail_plugin_enable = false;
                        if (!bool.TryParse(ThisNode.InnerText, out mail_plugin_enable)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginEnable = mail_plugin_enable;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).Enable = mail_plugin_enable;
                        }
                        break;
                    case "MailPluginMinimalSeverity":
                        int mail_min_severity = 0;
                        if (!int.TryParse(ThisNode.InnerText, out mail_min_severity)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginMinimalSeverity = mail_min_severity;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).MinimalSeverity = mail_min_severity;
                        }
                        break;
                    case "MailPluginSMTPServerIP":
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginSMTPServerIP = ThisNode.InnerText;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).SMTPServerIP = m_Con.MailPluginSMTPServerIP;
                        }
                        break;
                    case "MailPluginRecipients":
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginRecipients = ThisNode.InnerText;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).Recipients = m_Con.MailPluginRecipients;
                        }
                        break;
                    case "MailPluginQueueSize":
                        int mail_queue_size = 0;
                        if (!int.TryParse(ThisNode.InnerText, out mail_queue_size)) return false;
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginQueueSize = mail_queue_size;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).QueueSize = mail_queue_size;
                        }
                        break;
                    case "MailPluginFromEmail":
                        if (!OnlyValidate)
                        {
                            m_Con.MailPluginFromEmail = ThisNode.InnerText;
                            ((MailPlugin)(getPlugin(typeof(MailPlugin)))).FormEmail = m_Con.MailPluginFromEmail;
                        }
                        break;
                    default:
                        break;
                }

                ThisNode = ThisNode.NextSibling;

            } while (ThisNode != null);

            // The file is saved once, after every element has been applied; a validation-only call
            // never writes it.
            if (!OnlyValidate) SaveConfiguration();

            return true;
        }

        /// <summary>
        /// Applies and saves in one pass. A prior call with OnlyValidate true checks every value
        /// first, since this pass stops at the first bad value with earlier ones already applied.
        /// </summary>
        public bool SetConfigurationXML(System.Xml.XmlNode Config)
        {
            return SetConfigurationXML(Config, false);
        }

        /// <summary>
        /// Static, so it works before a manager exists. Any exception from the trace output is
        /// swallowed, so diagnostics never throw into the caller.
        /// </summary>
        public static void OutputDebug(string message)
        {
            try
            {
                if (message != null)
                {
                    // Long messages are split into 247-character pieces. Every continuation gets a
                    // "[Bravinia] " prefix, so a 500-character message produces pieces of 247, 247
                    // and 26 characters, the last two starting with the prefix.
                    while (message.Length > 247) // Avoid buffer overflow
                    {
                        OutputDebugString(message.Substring(0, 247));
                        message = "[Bravinia] " + message.Substring(247);
                    }
                    OutputDebugString(message);
                }
            }
            catch { }
        }

        /// <summary>
        /// Shared by the exception overload of Report. The caller passes skipFrames counted from
        /// this method, so 0 would name this method itself.
        /// </summary>
        private void Report(LogSeverity severity, string message, int skipFrames)
        {
            if (m_Status != LogManagerStatus.Started) return;

            if (string.IsNullOrEmpty(message))
            {
                OutputDebug("Warn: message was empty or null");
                return;
            }
            // Limit message to 4096 characters
            if (message.Length > 4096)
            {
                message = message.Substring(0, 4096);
                OutputDebug("Warn: message was truncated to 4096 chars");
            }
            try
            {
                lock (m_Queue)
                {
                    // With skipFrames 2 from the exception overload, frame 1 is that overload and
                    // frame 2 is its caller.
                    StackFrame frame = new StackFrame(skipFrames, true);
                    MessageEventInfo message_info = new MessageEventInfo(message, severity, DateTime.Now.Ticks, Path.GetFileName(frame.GetFileName()), frame.GetMethod().Name, frame.GetFileLineNumber(), m_ModuleName);
                    m_Queue.Enqueue(message_info);
                    m_EventEnqueue.Set();
                }
            }
            catch (Exception Ex)
            {
                OutputDebug("Error:(R3) Unable to enqueue log message. Ex: " + Ex.Message);
                OutputDebug("Error: Logger Queue Size is " + m_Queue.Count);
                OutputDebug("Error: Original message was: " + message);
            }
        }

        /// <summary>
        /// Writes through Trace, so the configured trace listeners decide where the text goes.
        /// </summary>
        private static void OutputDebugString(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        /// <summary>
        /// Full mode writes every property of the sections, defaults included. The lock on syncRoot
        /// keeps this save from overlapping singleton creation.
        /// </summary>
        private void SaveConfiguration()
        {
            lock (syncRoot)
            {
                m_Configuration.Save(ConfigurationSaveMode.Full);
            }
        }

        /// <summary>
        /// Exact runtime type match, so a subclass does not match. Returns the first match, or null
        /// when that plugin was never added.
        /// </summary>
        private ILogPlugin getPlugin(Type type)
        {
            foreach (ILogPlugin p in m_LogPlugins)
            {
                if (p.GetType().Equals(type))
                {
                    return p;
                }
            }

            return null;
        }

        /// <summary>
        /// Under ASP.NET the file is App_Data/LogManager.config below the site root. If MapPath
        /// returns null or throws, the relative name "LogManager.config" is used, which resolves
        /// against the current directory.
        /// </summary>
        private void loadConfiguration()
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            try
            {
                map.ExeConfigFilename = System.Web.Hosting.HostingEnvironment.MapPath("~/App_Data/LogManager.config");
                if (map.ExeConfigFilename == null)
                    map.ExeConfigFilename = "LogManager.config";
            }
            catch (System.Exception)
            {
                map.ExeConfigFilename = "LogManager.config";
            }

            m_Configuration = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            // On first use the "Main" section is missing. It is created with its defaults, marked
            // ForceSave and saved at once, so the file gets a complete set of settings before
            // m_Con reads the section back.
            if (m_Configuration.Sections["Main"] == null)
            {
                LogManagerConfig lmc = new LogManagerConfig();
                lmc.SectionInformation.ForceSave = true;
                m_Configuration.Sections.Add("Main", lmc);
                m_Configuration.Save(ConfigurationSaveMode.Full);
                m_Con = (LogManagerConfig)m_Configuration.Sections["Main"];
            }
            else
            {
                m_Con = (LogManagerConfig)m_Configuration.Sections["Main"];
            }

            // Derived after m_Con is set because it reads the server, database, user, password and
            // authentication mode from it.
            setConnectionString();
        }

        /// <summary>
        /// Builds one of two connection strings, both with a 5-second connect timeout. Mode "SQL"
        /// embeds the configured user and password; any other mode uses Windows authentication.
        /// Config values are inserted into the string as they are.
        /// </summary>
        private void setConnectionString()
        {
            if (m_Con.DatabasePluginSQLServerAuthenticationMode == "SQL")
            {
                m_ConnectionString = String.Format("Server={0};Database={1};Connect Timeout=5;Integrated Security=False;user={2};password={3}", m_Con.DatabasePluginSQLServerIP, m_Con.DatabasePluginDatabaseName, m_Con.DatabasePluginSQLServerUser, m_Con.DatabasePluginSQLServerPassword);
            }
            else
            {
                m_ConnectionString = String.Format("Server={0};Database={1};Connect Timeout=5;Trusted_Connection=True;", m_Con.DatabasePluginSQLServerIP, m_Con.DatabasePluginDatabaseName);
            }


        }

        /// <summary>
        /// Copies the current connection string into the live database plugin, found by exact type
        /// through getPlugin.
        /// </summary>
        private void updateDatabasePluginConnectionString()
        {
            (getPlugin(typeof(DatabasePlugin)) as DatabasePlugin).ConnectionString = m_ConnectionString;
        }

        /// <summary>
        /// Worker loop: it waits up to 10 seconds on the enqueue event and then calls
        /// dequeueMessage whether it woke from the signal or from the timeout, so a queued message
        /// is still picked up within 10 seconds without a signal. Each pass delivers at most one
        /// message.
        /// </summary>
        private void workingThreadMethod()
        {
            WaitHandle[] wait_handles = new WaitHandle[1];
            wait_handles[0] = m_EventEnqueue;


            bool thread_abort = false;
            while (!thread_abort)
            {
                try
                {
                    int num;
                    lock (wait_handles)
                    {
                        // WaitAny returns 0 when the event is signalled and WaitHandle.WaitTimeout
                        // when 10 seconds pass without a signal.
                        num = WaitHandle.WaitAny(wait_handles, 10000 /* 10 Seconds */, true /* Exit context sync */);
                    }
                    switch (num)
                    {
                        case 0: // Event Enqueue
                            dequeueMessage();
                            break;

                        case WaitHandle.WaitTimeout:
                            dequeueMessage();
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // ThreadAbortException, raised by Exit's Abort, is the only thing that ends
                    // the loop. Any other exception is traced and the loop goes on.
                    thread_abort = true;
                }
                catch (Exception Ex)
                {
                    OutputDebug("Error: Main loop thread error. Ex: " + Ex.Message);
                }
            }
        }

        /// <summary>
        /// Removes one message and passes it to every plugin's Report while still holding the queue
        /// lock. Callers that enqueue therefore wait while the plugins process the message.
        /// </summary>
        private void dequeueMessage()
        {
            try
            {
                lock (m_Queue)
                {
                    if (m_Queue.Count == 0)
                    {
                        // The event is reset only here, under the lock, when the queue is empty,
                        // so a set event always means a message may be waiting.
                        m_EventEnqueue.Reset();
                        return;
                    }
                    object o_message = m_Queue.Dequeue();

                    if (o_message == null)
                    {
                        m_EventEnqueue.Reset();
                        return;
                    }

                    MessageEventInfo message = (MessageEventInfo)o_message;

                    // An exception from one plugin skips the remaining plugins for this message.
                    // The message has already been dequeued, so it is not retried.
                    foreach (ILogPlugin logPlugin in m_LogPlugins)
                    {
                        logPlugin.Report(message);
                    }
                }
            }
            catch (Exception Ex)
            {
                OutputDebug("Error: Unable to dequeue log message. Ex: " + Ex.Message);
            }
        }

        /// <summary>
        /// Joins severities as their integer values with commas, e.g. two severities whose values
        /// are 3 and 5 become "3,5": the loop appends "3,5," and Remove drops the last comma. Null
        /// or empty input returns null.
        /// </summary>
        private static string prepareSeverities(LogSeverity[] severities)
        {
            StringBuilder sb = new StringBuilder();
            if (severities != null && severities.Length > 0)
            {
                foreach (LogSeverity severity in severities)
                {
                    sb.Append((int)severity);
                    sb.Append(",");
                }
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            return null;
        }

        /// <summary>
        /// Maps one result row. The severity column is unboxed as a byte, so it must arrive as a
        /// tinyint, and the date is read as ticks. Module, method, file and line columns that are
        /// null leave the defaults in place.
        /// </summary>
        private static MessageEventInfo PopulateLogEntryFromSqlDataReader(SqlDataReader dr)
        {
            MessageEventInfo logEntry = new MessageEventInfo();

            logEntry.Severity = (LogSeverity)(byte)dr["st_severity_id"];
            logEntry.DateAndTime = Convert.ToInt64(dr["log_date_time"]);
            if (dr["log_module_name"] != DBNull.Value) logEntry.ModuleName = dr["log_module_name"].ToString();
            if (dr["log_method_name"] != DBNull.Value) logEntry.MethodName = dr["log_method_name"].ToString();
            if (dr["log_file_name"] != DBNull.Value) logEntry.FileName = dr["log_file_name"].ToString();
            if (dr["log_line_number"] != DBNull.Value) logEntry.LineNumber = Convert.ToInt32(dr["log_line_number"]);
            // A null message column gives an empty string, since DBNull's ToString returns an
            // empty string.
            logEntry.Message = dr["log_message"].ToString();

            return logEntry;
        }

        // Static members use this for locking
        private static object syncRoot = new object();

        /// <summary>
        /// Lifecycle order: Starting in the constructor, Started once it completes, Stopping and
        /// then Stopped in Exit.
        /// </summary>
        public enum LogManagerStatus
        {
            Unknown = 0,
            Starting = 1,
            Started = 2,
            Stopping = 3,
            Stopped = 4
        };
    }
}
