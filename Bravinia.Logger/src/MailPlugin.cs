/*
 * Collects log messages that pass the severity filter and sends them in batches as plain-text mail
 * over SMTP on port 25. Report appends to a queue under its lock and sends when the count reaches
 * QueueSize. A 60-second timer, started by Init, sends whatever has gathered, and Exit sends the
 * rest before stopping the timer. Each send drains the whole queue into one body with one line per
 * message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Mail;
using System.Timers;

namespace Bravinia.Logger
{
    /// <summary>
    /// Represents a mail plugin for the LogManager
    /// </summary>
    class MailPlugin : ILogPlugin
    {
        private const string MAIL_SUBJECT = "Bravinia LogManager";
        private const int SMTP_PORT = 25;
        private const int SEND_TIMEOUT = 60; //60 seconds

        //fields
        private bool m_Enable;
        private int m_MinimalSeverity;
        private string m_SMTPServerIP;
        private string m_Recipients;
        private int m_QueueSize;
        private string m_ModuleName;
        private string m_FormEmail;
        /// <summary>
        /// QueueSize decides when this queue is flushed; it is not a cap on how many messages it
        /// holds.
        /// </summary>
        private Queue<MessageEventInfo> m_Queue;
        /// <summary>
        /// Created in Init and replaced whenever SMTPServerIP is set.
        /// </summary>
        private SmtpClient m_SmtpClient;
        private bool m_IsInit;
        private System.Timers.Timer m_Timer;

        #region properties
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

        public string SMTPServerIP
        {
            get { return m_SMTPServerIP; }
            set
            {
                m_SMTPServerIP = value;
                // Setting the server address rebuilds the client at once, so the next send goes to
                // the new host.
                lock (this)
                {
                    createSMTPClient();
                }
            }
        }

        public string Recipients
        {
            get { return m_Recipients; }
            set { m_Recipients = value; }
        }

        public int QueueSize
        {
            get { return m_QueueSize; }
            set
            {
                lock (this)
                {
                    m_QueueSize = value;
                }
            }
        }

        public string ModuleName
        {
            get { return m_ModuleName; }
            set { m_ModuleName = value; }
        }

        public string FormEmail
        {
            get { return m_FormEmail; }
            set { m_FormEmail = value; }
        }
        #endregion

        /// <summary>
        /// Constructs and initializes a new instance of the MailPlugin class.
        /// </summary>
        /// <param name="enable">Enable sending log messages by mail</param>
        /// <param name="minimalSeverity">Minimal severity required to log</param>
        /// <param name="SMTPServerIP">Address of the SMTP server</param>
        /// <param name="recipients">Mail recipients</param>
        /// <param name="queueSize">Number of queued messages that triggers a mail</param>
        public MailPlugin(bool enable, int minimalSeverity, string SMTPServerIP, string recipients, int queueSize, string moduleName, string formEmail)
        {
            m_Enable = enable;
            m_MinimalSeverity = minimalSeverity;
            m_SMTPServerIP = SMTPServerIP;
            m_Recipients = recipients;
            m_QueueSize = queueSize;
            m_FormEmail = formEmail;
            m_ModuleName = moduleName;
            m_Queue = new Queue<MessageEventInfo>();
            // Interval of 60000 ms. The timer is wired here but started only by Init, so nothing
            // is sent on a schedule before then.
            m_Timer = new System.Timers.Timer(60000);
            m_Timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            m_IsInit = false;
        }

        /// <summary>
        /// Creates the SMTP client and starts the send timer.
        /// </summary>
        public bool Init()
        {
            bool ret=false;
            createSMTPClient();
            m_Timer.Start();
            LogManager.OutputDebug("MailPlugin initialized successfully");
            m_IsInit = true;
            ret = true;
            return ret;
        }

        /// <summary>
        /// Report a message to the logger
        /// </summary>
        /// <param name="message">The message to report</param>
        public void Report(MessageEventInfo message)
        {
            lock (m_Queue)
            {
                if (!m_Enable)
                    return;
                if (!m_IsInit)
                {
                    LogManager.OutputDebug("Unable to write message to mail because plugin is not initialized yet. call the init() method.");
                    return;
                }
                if (m_MinimalSeverity <= (int)message.Severity)
                {
                    m_Queue.Enqueue(message);
                    // Example: with QueueSize 10, the tenth queued message triggers a send that
                    // carries all ten messages in one body and empties the queue.
                    if (m_Queue.Count >= m_QueueSize)
                    {
                        sendMail();
                    }
                }
            }
        }

        /// <summary>
        /// Perform clean up.
        /// </summary>
        public void Exit()
        {
            LogManager.OutputDebug("Bravinia Logger - Stopping MailPlugin...");
            m_IsInit = false;

            try
            {
                // Flushes whatever is queued before the timer is stopped; Report already rejects
                // new messages because the init flag was cleared first.
                sendMail();
                m_Timer.Stop();
                m_Timer.Close();
                m_Timer = null;
                LogManager.OutputDebug("Bravinia Logger - MailPlugin stopped successfully.");
            }
            catch (Exception ex)
            {
                LogManager.OutputDebug("MailPlugin unable to close all underlying objects. Ex: " + ex.Message);
            }
        }


        /// <summary>
        /// Does nothing when the queue is empty. The body is built first, so the messages leave the
        /// queue whether or not Send then succeeds.
        /// </summary>
        private void sendMail()
        {
            string mailBody = getMailBody();

            if (mailBody == null || mailBody.Length == 0)
                return;

            try
            {
                // The subject is the module name in brackets followed by a fixed title, e.g.
                // "[Core] Bravinia LogManager".
                m_SmtpClient.Send(m_FormEmail, m_Recipients, "[" + m_ModuleName + "] Bravinia LogManager", mailBody);
            }
            catch (Exception ex)
            {
                LogManager.OutputDebug("Unable to send mail. Ex: " + ex.Message);
            }
        }

        /// <summary>
        /// Drains the queue into one body, one ToString line per message; it returns null for an
        /// empty queue and stops early at a null entry.
        /// </summary>
        private string getMailBody()
        {
            StringBuilder bodyContent = new StringBuilder();
            if (m_Queue.Count == 0)
                return null;
            try
            {
                MessageEventInfo message;
                while (m_Queue.Count > 0 && (message = (MessageEventInfo)m_Queue.Dequeue()) != null)
                {
                    bodyContent.AppendLine(message.ToString());
                }
            }
            catch (Exception ex)
            {
                LogManager.OutputDebug("Unable to build mail body. Ex: " + ex.Message);
            }
            return bodyContent.ToString();
        }

        private void createSMTPClient()
        {
            if (m_SmtpClient != null)
                m_SmtpClient = null;
            // The port is fixed at 25; only the host comes from SMTPServerIP.
            m_SmtpClient = new SmtpClient(m_SMTPServerIP, SMTP_PORT);
        }

        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The Elapsed handler runs on a thread-pool thread, so it takes the same lock as
            // Report before draining the queue.
            lock (m_Queue)
            {
                sendMail();
            }
        }
    }
}
