/*
 * Writes log messages to a SQL Server log table through one background thread, so callers of
 * Report never wait on the database. Report filters by Enable, the init flag and MinimalSeverity,
 * appends to a bounded queue under its lock, and signals the worker. The worker loop waits on two
 * events and then either writes the oldest message through a stored procedure or runs table
 * maintenance. Every accepted message also advances a counter; once the counter reaches the
 * threshold, it signals the worker to call the cleanup procedure. Init must run before anything is
 * queued, and Exit waits for the queue to drain before aborting the worker.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Data;
using System.Data.SqlClient;

namespace Bravinia.Logger
{
    /// <summary>
    /// Represents a database plugin for the LogManager
    /// </summary>
    class DatabasePlugin : ILogPlugin
    {
        /// <summary>
        /// Serves two roles: it is the number of accepted messages that triggers maintenance, and
        /// it is the WaitAny timeout in milliseconds, so an idle worker wakes every 10000 ms.
        /// </summary>
        private const int MESSAGES_COUNT_BEFORE_MAINTANENCE = 10000;

        /// <summary>
        /// Static, so every instance shares this one lock object; it guards the
        /// increment-and-compare on m_MessagesCount in Report.
        /// </summary>
        private static object syncRoot = new Object();

        // The list of message events to write to the log.
        // ManualResetEvent that signals that there is a message event in the queue.
        // ManualResetEvent that signals the working thread to perform maintenance.
        // The background working thread which writes the messages to the database.
        // message records count indicates if need to run maintenance.
        private Queue<MessageEventInfo> m_Queue;
        private ManualResetEvent m_EventEnqueue;
        /// <summary>
        /// Created signalled, so the worker's first wait returns this event; if Init has not run by
        /// then, performMaintenance only resets it and leaves the counter as it is.
        /// </summary>
        private ManualResetEvent m_EventMaintenance;
        private Thread m_WorkingThread;
        /// <summary>
        /// Counts messages that pass the severity filter, including ones dropped because the queue
        /// was full; performMaintenance sets it back to zero.
        /// </summary>
        private int m_MessagesCount;

        //fields
        private bool m_Enable = false;
        private int m_MinimalSeverity;
        /// <summary>
        /// Upper bound on waiting messages; once the queue holds this many, Report discards further
        /// messages instead of blocking.
        /// </summary>
        private int m_QueueSize;
        private string m_ConnectionString = null;
        private bool m_MaintenanceEnable = false;
        private int m_MaintenanceKeepMB;
        /// <summary>
        /// Set by Init and cleared by Exit; Report and performMaintenance do nothing while it is
        /// false.
        /// </summary>
        private bool m_IsInit = false;

        public Boolean Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }

        public int MinimalSeverity
        {
            get { return m_MinimalSeverity; }
            set { m_MinimalSeverity = value; }
        }

        public int QueueSize
        {
            get { return m_QueueSize; }
            set { m_QueueSize = value; }
        }

        public String ConnectionString
        {
            get { return m_ConnectionString; }
            set { m_ConnectionString = value; }
        }

        public Boolean MaintenanceEnable
        {
            get { return m_MaintenanceEnable; }
            set { m_MaintenanceEnable = value; }
        }

        public int MaintenanceKeepMB
        {
            get { return m_MaintenanceKeepMB; }
            set { m_MaintenanceKeepMB = value; }
        }


        /// <summary>
        /// Constructs and initializes a new instance of the DatabasePlugin class.
        /// </summary>
        /// <param name="enable">Enable logging to db</param>
        /// <param name="minimalSeverity">Minimal severity required to log</param>
        /// <param name="connectionString">Connection string of the log database</param>
        /// <param name="maintenanceEnable">Enable cleaning of the log table</param>
        /// <param name="maintenanceKeepMB">Size limit passed to the clean procedure</param>
        public DatabasePlugin(bool enable, int minimalSeverity, int queueSize, string connectionString, bool maintenanceEnable, int maintenanceKeepMB)
        {
            m_Enable = enable;
            m_QueueSize = queueSize;
            m_ConnectionString = connectionString;
            m_MinimalSeverity = minimalSeverity;
            m_MaintenanceEnable = maintenanceEnable;
            m_MaintenanceKeepMB = maintenanceKeepMB;
            m_IsInit = false;

            m_Queue = new Queue<MessageEventInfo>();
            m_EventEnqueue = new ManualResetEvent(false);
            m_EventMaintenance = new ManualResetEvent(true);
            // The worker starts at construction, not in Init. It is a background thread, so it
            // does not keep the process alive on its own.
            m_WorkingThread = new Thread(new ThreadStart(workingThreadMethod));
            m_WorkingThread.Name = "Bravinia LogManager [Database Plugin]";
            m_WorkingThread.IsBackground = true;
            m_WorkingThread.Start();
        }

        /// <summary>
        /// Marks the plugin as initialized.
        /// </summary>
        public bool Init()
        {
            // Always returns true; its only effect is to let Report and performMaintenance
            // proceed.
            bool ret = false;
            LogManager.OutputDebug("Database plugin initialized successfully");
            ret = true;
            m_IsInit = true;
            return ret;
        }

        /// <summary>
        /// Report a message to the logger.
        /// </summary>
        /// <param name="message">The message to report</param>
        public void Report(MessageEventInfo message)
        {
            // Holding the queue lock for the whole call orders this method with dequeueMessage,
            // which takes the same lock to peek, dequeue and reset the enqueue event, so a Set
            // here cannot be lost to a Reset there.
            lock (m_Queue)
            {
                if (!m_Enable)
                    return;
                if (!m_IsInit)
                {
                    LogManager.OutputDebug("Unable to write message to database because plugin is not initialized yet. call the init() method.");
                    return;
                }
                try
                {
                    // A message passes when its severity value is at least the minimum; for
                    // example, with MinimalSeverity 30 a severity of 20 is skipped, while 30 or 40
                    // is kept.
                    if (m_MinimalSeverity <= (int)message.Severity)
                    {
                        // When the queue is full the message is skipped, but the event is still
                        // set and the counter still advances.
                        if (m_Queue.Count < m_QueueSize)
                            m_Queue.Enqueue(message);
                        m_EventEnqueue.Set();
                        lock (syncRoot)
                        {
                            // Example: the 10000th accepted message brings the counter to 10000
                            // and signals maintenance; later messages keep incrementing it until
                            // performMaintenance resets it.
                            if (++m_MessagesCount >= MESSAGES_COUNT_BEFORE_MAINTANENCE)
                            {
                                m_EventMaintenance.Set();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.OutputDebug("Database plugin failed to enqueue message. Ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Perform clean up.
        /// </summary>
        public void Exit()
        {
            LogManager.OutputDebug("Bravinia Logger - Stopping DatabasePlugin...");
            
            //dequeue all the messages till queue is empty
            m_IsInit = false;
            // Clearing the init flag just above makes Report refuse new messages; setting the
            // event wakes the worker at once rather than after its timeout.
            m_EventEnqueue.Set();
            // Each message leaves the queue once its write has ended, failed or not, so this waits
            // for the write in progress and still finishes if the writes keep failing.
            while (m_Queue.Count > 0)
            {
                // Polls the count every 100 ms without taking the queue lock.
                Thread.Sleep(100);
            }
            // Abort raises ThreadAbortException in the worker, and the runtime rethrows it at the
            // end of the loop's catch block, which ends the thread.
            m_WorkingThread.Abort();
            LogManager.OutputDebug("Bravinia Logger - DatabasePlugin stopped successfully.");
        }

        /// <summary>
        /// The function being run by the working thread.
        /// </summary>
        private void workingThreadMethod()
        {
            // Order matters: WaitAny returns the lowest index among signalled handles, so queued
            // messages are written first, and maintenance waits until the enqueue event is reset
            // on an empty queue.
            WaitHandle[] eventList = new WaitHandle[2] { m_EventEnqueue, m_EventMaintenance };

            while (true)
            {
                try
                {

                    int eventIndex;
                    //Waits for one of the events, at most ten seconds.
                    lock (eventList)
                    {
                        eventIndex = WaitHandle.WaitAny(eventList, MESSAGES_COUNT_BEFORE_MAINTANENCE, true);
                    }
                    // Each pass handles at most one message; the enqueue event stays set while the
                    // queue is non-empty, so the loop keeps returning here until dequeueMessage
                    // finds the queue empty.
                    switch (eventIndex)
                    {
                        case 0: //m_EventEnqueue
                            dequeueMessage();
                            break;
                        case 1: //m_EventMaintenance
                            performMaintenance();
                            break;
                        // On timeout the worker still calls dequeueMessage, which writes a message
                        // if one is queued and otherwise resets the enqueue event.
                        case WaitHandle.WaitTimeout:
                            dequeueMessage();
                            break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // do nothing and let this thread terminate
                }
                catch (Exception ex)
                {
                    // Any other failure is logged and the loop continues, so one bad pass does not
                    // stop the worker.
                    LogManager.OutputDebug("Database plugin: Main loop thread error. Ex: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Dequeue the message from the queue.
        /// </summary>
        private void dequeueMessage()
        {
            // Handles one message: it peeks under the lock, then writes outside the lock so Report
            // is not blocked during the database call, then removes the entry in the finally
            // block.
            try
            {
                object item;
                lock (m_Queue)
                {
                    if (m_Queue.Count == 0)
                    {
                        // The event is reset only here, when the queue is empty, so the worker
                        // keeps looping without waiting while messages remain.
                        m_EventEnqueue.Reset();
                        return;
                    }

                    // Peek rather than Dequeue keeps the entry counted during the write, so Exit's
                    // wait on the count covers the write in progress.
                    item = m_Queue.Peek();
                }
                try
                {
                    // A null entry also clears the event and returns; the finally block below
                    // still removes it.
                    if (item == null)
                    {
                        m_EventEnqueue.Reset();
                        return;
                    }
                    writeMessageToDatabase((MessageEventInfo)item);
                }
                finally
                {
                    lock (m_Queue)
                    {
                        // Runs after a success, a failure, or the early return on an empty
                        // connection string, so a failed write drops the message rather than
                        // retrying it.
                        m_Queue.Dequeue();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebug("Database plugin failed to dequeue log message. Ex: " + ex.Message);
            }
        }

        /// <summary>
        /// Perform log maintenance
        /// </summary>
        private void performMaintenance()
        {
            // Reset comes first, so a signal that Report raises during cleanup is not lost.
            m_EventMaintenance.Reset();
            if (!m_IsInit)
            {
                LogManager.OutputDebug("Unable to perform database maintenance because plugin is not initialized yet. call the init() method.");
                return;
            }
            // Cleanup runs only when both Enable and MaintenanceEnable are true; the counter is
            // reset either way.
            if (m_Enable && m_MaintenanceEnable)
            {
                LogManager.OutputDebug("Database plugin: Performing log maintenance...");
                clearLogTable();
            }
            m_MessagesCount = 0;
        }

        /// <summary>
        /// Clean the log table by calling the clean stored procedure.
        /// </summary>
        private void clearLogTable()
        {
            SqlConnection sqlConnection = null;

            try
            {
                sqlConnection = new SqlConnection(m_ConnectionString);
                // Calls spLog_CLEAN as a stored procedure with MaintenanceKeepMB passed as the Int
                // parameter @limit.
                SqlCommand sqlCommand = new SqlCommand("spLog_CLEAN", sqlConnection);
                sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
                SqlParameter sqlParam = new SqlParameter("@limit", m_MaintenanceKeepMB);
                sqlParam.SqlDbType = System.Data.SqlDbType.Int;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);
                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
                LogManager.OutputDebug("Database plugin: Maintenance finish successfully.");
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, and the close below is wrapped as well, so
                // maintenance does not throw into the worker loop.
                LogManager.OutputDebug("Database plugin failed to clean log entries from database. Ex: " + ex.Message);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Joins the severities' hash codes with commas, so two entries give "a,b". The loop leaves
        /// a trailing comma that is then removed, and an empty array yields null.
        /// </summary>
        private static string logSeverityArrayToSqlString(LogSeverity[] list)
        {
            StringBuilder sb = new StringBuilder();
            if (list.Length > 0)
            {
                foreach (LogSeverity logSeverity in list)
                {
                    sb.Append(logSeverity.GetHashCode().ToString());
                    sb.Append(",");
                }
                sb.Remove(sb.Length - 1, 1);
                return sb.ToString();
            }
            else
                return null;
        }

        /// <summary>
        /// Write message to the database.
        /// This method is called by the working thread only!!
        /// </summary>
        /// <param name="message">The message to write</param>
        private void writeMessageToDatabase(MessageEventInfo message)
        {
            // With no connection string nothing is written, and dequeueMessage still removes the
            // message.
            if (m_ConnectionString == null || m_ConnectionString.Length == 0)
                return;

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            try
            {
                // A new connection is opened and closed for each message; the finally block closes
                // it even when opening or executing fails.
                sqlConnection.Open();
                SqlCommand sqlCommand = new SqlCommand("spLog_CREATE", sqlConnection);
                sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;

                // These parameter types fix the call's contract: severity as TinyInt, the
                // timestamp as a BigInt tick count, names as VarChar(255), and the message as
                // Text.
                SqlParameter sqlParam = new SqlParameter("@st_severity_id", message.Severity);
                sqlParam.SqlDbType = System.Data.SqlDbType.TinyInt;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_date_time", message.DateAndTime);
                sqlParam.SqlDbType = System.Data.SqlDbType.BigInt;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_module_name", message.ModuleName);
                sqlParam.SqlDbType = System.Data.SqlDbType.VarChar;
                sqlParam.Size = 255;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_method_name", message.MethodName);
                sqlParam.SqlDbType = System.Data.SqlDbType.VarChar;
                sqlParam.Size = 255;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_file_name", message.FileName);
                sqlParam.SqlDbType = System.Data.SqlDbType.VarChar;
                sqlParam.Size = 255;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_line_number", message.LineNumber);
                sqlParam.SqlDbType = System.Data.SqlDbType.Int;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlParam = new SqlParameter("@log_message", message.Message);
                sqlParam.SqlDbType = System.Data.SqlDbType.Text;
                sqlParam.Direction = System.Data.ParameterDirection.Input;
                sqlCommand.Parameters.Add(sqlParam);

                sqlCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller's finally block still dequeues
                // the message.
                LogManager.OutputDebug("Database plugin failed to write message to database. Ex: " + ex.Message);
            }
            finally
            {
                try
                {
                    sqlConnection.Close();
                }
                catch { }
            }
        }
    }
}
