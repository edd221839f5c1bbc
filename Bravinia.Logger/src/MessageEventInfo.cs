/*
 * Carries one log event: its text, its severity, a tick-based timestamp, and the module, file,
 * method and line it came from. The full constructor also turns the severity into a name that
 * ToString uses. ToString formats the event as one tab-separated line, which the debug and mail
 * plugins print.
 */
using System;
using System.Text;

namespace Bravinia.Logger
{
    /// <summary>
    /// Holds message event info
    /// </summary>
    public class MessageEventInfo
    {
        #region fields
        /// <summary>
        /// A tick count that ToString turns into a date by adding it to DateTime.MinValue;
        /// DatabasePlugin stores it as a BigInt.
        /// </summary>
        private long m_DateAndTime;
        private string m_Message;
        /// <summary>
        /// Has no property, and only the seven-argument constructor sets it. An event built with
        /// the parameterless constructor, or with a severity outside the switch cases, prints with
        /// no type name, and a later change to Severity does not update it.
        /// </summary>
        private string m_EventType;
        private string m_FileName;
        private string m_MethodName;
        private string m_ModuleName;
        private int m_LineNumber;
        private LogSeverity m_Severity;
        #endregion

        #region properties
        public long DateAndTime
        {
            get { return m_DateAndTime; }
            set { m_DateAndTime = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string MethodName
        {
            get { return m_MethodName; }
            set { m_MethodName = value; }
        }

        public string ModuleName
        {
            get { return m_ModuleName; }
            set { m_ModuleName = value; }
        }

        public int LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; }
        }

        public LogSeverity Severity
        {
            get { return m_Severity; }
            set { m_Severity = value; }
        }
        #endregion

        public MessageEventInfo()
        {
        }

        public MessageEventInfo(string message, LogSeverity severity, long dateAndTime, string fileName, string methodName, int lineNumber, string moduleName)
        {
            m_Message = message;
            switch (severity)
            {
                case LogSeverity.Debug:
                    m_EventType = "Debug";
                    break;

                case LogSeverity.Debug2:
                    m_EventType = "Debug2";
                    break;

                case LogSeverity.Debug3:
                    m_EventType = "Debug3";
                    break;

                case LogSeverity.Info:
                    m_EventType = "Info";
                    break;

                case LogSeverity.Warn:
                    m_EventType = "Warn";
                    break;

                case LogSeverity.Error:
                    m_EventType = "Error";
                    break;

                case LogSeverity.Fatal:
                    m_EventType = "Fatal";
                    break;
            }
            m_Severity = severity;
            m_FileName = fileName;
            m_MethodName = methodName;
            m_LineNumber = lineNumber;
            m_DateAndTime = dateAndTime;
            m_ModuleName = moduleName;
        }

        /// <summary>
        /// Returns a string represntation of the instance
        /// </summary>
        /// <returns>A string representation of this instance</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(m_EventType);
            sb.Append(" ");
            // The date and time text follow the current culture's formats; for example, a value of
            // 0 prints as the first day of year 1 at midnight.
            sb.Append((DateTime.MinValue + TimeSpan.FromTicks(m_DateAndTime)).ToShortDateString());
            sb.Append(" ");
            sb.Append((DateTime.MinValue + TimeSpan.FromTicks(m_DateAndTime)).ToLongTimeString());
            sb.Append("\t");
            sb.Append("LID(" + m_LineNumber.ToString() + ")");
            sb.Append("\t");
            sb.Append(m_ModuleName);
            sb.Append("\t");
            sb.Append(m_FileName);
            sb.Append("\t");
            sb.Append(m_MethodName);
            sb.Append("\t");
            sb.Append(m_Message);

            return sb.ToString();
        }
    }
}
