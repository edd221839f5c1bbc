/*
 * Maps the logger's App.config section to typed properties, one attribute per setting, covering
 * the general queue size and the debug, file, database and mail plugin settings. Each property
 * reads and writes the base ConfigurationSection indexer under the same name given in its
 * ConfigurationProperty attribute and casts the result, so that name and the indexer key must stay
 * identical. Attributes missing from the configuration file take the DefaultValue declared on
 * their property.
 */
using System;
using System.Configuration;
using System.Net.Configuration;

namespace Bravinia.Logger
{
    /// <summary>The LogManager configuration section of App.Config</summary>
    internal class LogManagerConfig : ConfigurationSection
    {
        #region properties

        [ConfigurationProperty("LoggerQueueSize", DefaultValue = 5000)]
        public int LoggerQueueSize
        {
            get { return (int)this["LoggerQueueSize"]; }
            set { this["LoggerQueueSize"] = value; }
        }

        [ConfigurationProperty("DebugPluginEnable", DefaultValue = true)]
        public Boolean DebugPluginEnable
        {
            get { return (Boolean)this["DebugPluginEnable"]; }
            set { this["DebugPluginEnable"] = value; }
        }

        /// <summary>
        /// The severity thresholds default to 10. The plugins keep a message when the threshold is
        /// at most the message's severity as an integer.
        /// </summary>
        [ConfigurationProperty("DebugPluginMinimalSeverity", DefaultValue = 10)]
        public int DebugPluginMinimalSeverity
        {
            get { return (int)this["DebugPluginMinimalSeverity"]; }
            set { this["DebugPluginMinimalSeverity"] = value; }
        }

        [ConfigurationProperty("FilePluginEnable", DefaultValue = true)]
        public Boolean FilePluginEnable
        {
            get { return (Boolean)this["FilePluginEnable"]; }
            set { this["FilePluginEnable"] = value; }
        }

        [ConfigurationProperty("FilePluginMinimalSeverity", DefaultValue = 10)]
        public int FilePluginMinimalSeverity
        {
            get { return (int)this["FilePluginMinimalSeverity"]; }
            set { this["FilePluginMinimalSeverity"] = value; }
        }

        [ConfigurationProperty("FilePluginDirectory", DefaultValue = "Logs")]
        public string FilePluginDirectory
        {
            get { return (string)this["FilePluginDirectory"]; }
            set { this["FilePluginDirectory"] = value; }
        }

        /// <summary>
        /// FilePluginMaxFileSize and FilePluginMaxDirectorySize default to 1 and 30; this section
        /// gives them no unit.
        /// </summary>
        [ConfigurationProperty("FilePluginMaxFileSize", DefaultValue = 1)]
        public int FilePluginMaxFileSize
        {
            get { return (int)this["FilePluginMaxFileSize"]; }
            set { this["FilePluginMaxFileSize"] = value; }
        }

        [ConfigurationProperty("FilePluginMaxDirectorySize", DefaultValue = 30)]
        public int FilePluginMaxDirectorySize
        {
            get { return (int)this["FilePluginMaxDirectorySize"]; }
            set { this["FilePluginMaxDirectorySize"] = value; }
        }

        /// <summary>
        /// The database plugin is off by default, while the debug and file plugins default to on.
        /// </summary>
        [ConfigurationProperty("DatabasePluginEnable", DefaultValue = false)]
        public Boolean DatabasePluginEnable
        {
            get { return (Boolean)this["DatabasePluginEnable"]; }
            set { this["DatabasePluginEnable"] = value; }
        }

        [ConfigurationProperty("DatabasePluginMinimalSeverity", DefaultValue = 10)]
        public int DatabasePluginMinimalSeverity
        {
            get { return (int)this["DatabasePluginMinimalSeverity"]; }
            set { this["DatabasePluginMinimalSeverity"] = value; }
        }

        [ConfigurationProperty("DatabasePluginQueueSize", DefaultValue = 5000)]
        public int DatabasePluginQueueSize
        {
            get { return (int)this["DatabasePluginQueueSize"]; }
            set { this["DatabasePluginQueueSize"] = value; }
        }

        /// <summary>
        /// The server address, database name, user, password and authentication mode are plain
        /// strings returned as stored; DatabasePlugin's constructor itself takes only a finished
        /// connection string.
        /// </summary>
        [ConfigurationProperty("DatabasePluginSQLServerIP", DefaultValue = "localhost")]
        public String DatabasePluginSQLServerIP
        {
            get { return (String)this["DatabasePluginSQLServerIP"]; }
            set { this["DatabasePluginSQLServerIP"] = value; }
        }

        [ConfigurationProperty("DatabasePluginDatabaseName", DefaultValue = "DefaultLogManager")]
        public String DatabasePluginDatabaseName
        {
            get { return (String)this["DatabasePluginDatabaseName"]; }
            set { this["DatabasePluginDatabaseName"] = value; }
        }

        [ConfigurationProperty("DatabasePluginSQLServerUser", DefaultValue = "sa")]
        public String DatabasePluginSQLServerUser
        {
            get { return (String)this["DatabasePluginSQLServerUser"]; }
            set { this["DatabasePluginSQLServerUser"] = value; }
        }

        [ConfigurationProperty("DatabasePluginSQLServerPassword", DefaultValue = "<password>")]
        public String DatabasePluginSQLServerPassword
        {
            get { return (String)this["DatabasePluginSQLServerPassword"]; }
            set { this["DatabasePluginSQLServerPassword"] = value; }
        }

        [ConfigurationProperty("DatabasePluginSQLServerAuthenticationMode", DefaultValue = "SQL")]
        public String DatabasePluginSQLServerAuthenticationMode
        {
            get { return (String)this["DatabasePluginSQLServerAuthenticationMode"]; }
            set { this["DatabasePluginSQLServerAuthenticationMode"] = value; }
        }

        /// <summary>
        /// On by default, but DatabasePlugin runs its cleanup only when both its Enable and
        /// MaintenanceEnable flags are true.
        /// </summary>
        [ConfigurationProperty("DatabasePluginMaintenanceEnable", DefaultValue = true)]
        public Boolean DatabasePluginMaintenanceEnable
        {
            get { return (Boolean)this["DatabasePluginMaintenanceEnable"]; }
            set { this["DatabasePluginMaintenanceEnable"] = value; }
        }

        [ConfigurationProperty("DatabasePluginMaintenanceKeepMB", DefaultValue = 100)]
        public int DatabasePluginMaintenanceKeepMB
        {
            get { return (int)this["DatabasePluginMaintenanceKeepMB"]; }
            set { this["DatabasePluginMaintenanceKeepMB"] = value; }
        }

        [ConfigurationProperty("MailPluginEnable", DefaultValue = false)]
        public Boolean MailPluginEnable
        {
            get { return (Boolean)this["MailPluginEnable"]; }
            set { this["MailPluginEnable"] = value; }
        }

        /// <summary>
        /// Default 60, above the other thresholds of 10, so with defaults mail gets only messages
        /// whose severity value is 60 or more.
        /// </summary>
        [ConfigurationProperty("MailPluginMinimalSeverity", DefaultValue = 60)]
        public int MailPluginMinimalSeverity
        {
            get { return (int)this["MailPluginMinimalSeverity"]; }
            set { this["MailPluginMinimalSeverity"] = value; }
        }

        [ConfigurationProperty("MailPluginSMTPServerIP", DefaultValue = "localhost")]
        public String MailPluginSMTPServerIP
        {
            get { return (String)this["MailPluginSMTPServerIP"]; }
            set { this["MailPluginSMTPServerIP"] = value; }
        }

        /// <summary>
        /// MailPlugin hands its recipients string to SmtpClient.Send as a single argument, so
        /// several addresses go in as one comma-separated string.
        /// </summary>
        [ConfigurationProperty("MailPluginRecipients", DefaultValue = "")]
        public String MailPluginRecipients
        {
            get { return (String)this["MailPluginRecipients"]; }
            set { this["MailPluginRecipients"] = value; }
        }

        /// <summary>
        /// Default 10. MailPlugin sends once its queue reaches its QueueSize, so this sets how many
        /// messages usually go into one mail.
        /// </summary>
        [ConfigurationProperty("MailPluginQueueSize", DefaultValue = 10)]
        public int MailPluginQueueSize
        {
            get { return (int)this["MailPluginQueueSize"]; }
            set { this["MailPluginQueueSize"] = value; }
        }

        [ConfigurationProperty("MailPluginFromEmail", DefaultValue = "")]
        public String MailPluginFromEmail
        {
            get { return (String)this["MailPluginFromEmail"]; }
            set { this["MailPluginFromEmail"] = value; }
        }
        #endregion
    }
}
