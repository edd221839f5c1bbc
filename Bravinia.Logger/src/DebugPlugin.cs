using System;

namespace Bravinia.Logger
{
    /// <summary>
    /// Represents a debug plugin for the LogManager
    /// </summary>
    class DebugPlugin : ILogPlugin
    {
        #region properties
        private bool m_Enable;
        private int m_MinimalSeverity;
        private bool m_IsInit;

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
        #endregion

        /// <summary>
        /// Constructs and initializes a new instance of the DebugPlugin class.
        /// </summary>
        /// <param name="enable">Enable logging to debug output</param>
        /// <param name="minimalSeverity">Minimal severity required to log</param>
        public DebugPlugin(bool enable, int minimalSeverity)
        {
            m_Enable = enable;
            m_MinimalSeverity = minimalSeverity;
            m_IsInit = false;
        }

        /// <summary>
        /// Marks the plugin as initialized.
        /// </summary>
        public bool Init()
        {
            bool ret = false;
            m_IsInit = true;
            LogManager.OutputDebug("DebugPlugin initialized successfully");
            ret = true;
            return ret;
        }

        /// <summary>
        /// Report a message to the logger
        /// </summary>
        /// <param name="message">The message to report</param>
        public void Report(MessageEventInfo message)
        {
            if (!m_Enable)
                return;
            if (!m_IsInit)
            {
                LogManager.OutputDebug("Unable to write message to debug because plugin is not initialized yet. call the Init() method.");
                return;
            }
            // A message is written when its numeric severity is at least MinimalSeverity.
            if (m_MinimalSeverity <= (int)message.Severity)
            {
                LogManager.OutputDebug(message.ToString());
            }
        }

        /// <summary>
        /// Perform clean up.
        /// </summary>
        public void Exit()
        {
            LogManager.OutputDebug("Bravinia Logger - Stopping DebugPlugin...");
            m_IsInit = false;
            LogManager.OutputDebug("Bravinia Logger - DebugPlugin stopped successfully.");
        }
    }
}
