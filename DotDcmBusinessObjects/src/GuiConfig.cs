/*
 * Keeps the GUI's settings in one shared instance backed by a key under HKEY_LOCAL_MACHINE.
 * Creating Instance runs Load, which reads each named value from the key and creates the key if it
 * is absent. For any value that is missing, Load uses the matching Default field and writes the
 * result back. The constructor then runs Save, which rewrites every value. The properties only
 * read and change the in-memory Data struct, so a change reaches the registry only when Save is
 * called afterwards. Integers are stored as DWORD values, while the version, the priority text,
 * the URL and the two flags are stored as strings.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Bravinia.Logger;
using DotDcmLib;
using System.Web;
using System.Security.AccessControl;

namespace DotDcmBusinessObjects
{
    public class GuiConfig
    {
        /// <summary>
        /// Static initializers run in text order, so this path is set before the Instance
        /// initializer below runs the constructor; moving Instance above this line would leave the
        /// path null during Load.
        /// </summary>
        public static readonly string DOTDEFENDER_CM_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM";

        /** the configuration's data  **/
        private Data data_;


        #region Default parameters

        /// <summary>
        /// Returns the status monitor interval
        /// </summary>
        public int StatusMonitorInterval
        {
            get { return data_.StatusMonitorInterval; }
            // data_ is a field, not a property, so this setter and the others change the stored
            // struct itself rather than a copy of it.
            set { data_.StatusMonitorInterval = value; }
        }

        /// <summary>
        /// Returns the render servers interval
        /// </summary>
        public int RenderServersInterval
        {
            get { return data_.RenderServersInterval; }
            set { data_.RenderServersInterval = value; }
        }

        /// <summary>
        /// Returns the email default port
        /// </summary>
        public int SmtpDefaultPort
        {
            get { return data_.SmtpDefaultPort; }
            set { data_.SmtpDefaultPort = value; }
        }

        /// <summary>
        /// Returns the email default priority
        /// </summary>
        public string EmailDefaultPriority
        {
            get { return data_.EmailDefaultPriority; }
            set { data_.EmailDefaultPriority = value; }
        }

        /// <summary>
        /// Returns the configuration monitor interval
        /// </summary>
        public int ConfigurationMonitorInterval
        {
            get { return data_.ConfigurationMonitorInterval; }
            set { data_.ConfigurationMonitorInterval = value; }
        }

        /// <summary>
        /// Returns true if this is the first time that gui opened, otherwise false
        /// </summary>
        public bool FirstTime
        {
            get { return data_.FirstTime; }
            set { data_.FirstTime = value; }
        }

        /// <summary>
        /// Returns true if there should be an update check, otherwise false
        /// </summary>
        public bool UpdatePerformCheck
        {
            get { return data_.UpdatePerformCheck; }
            set { data_.UpdatePerformCheck = value; }
        }

        /// <summary>
        /// Returns the update interval
        /// </summary>
        public int UpdateInterval
        {
            get { return data_.UpdateInterval; }
            set { data_.UpdateInterval = value; }
        }

        /// <summary>
        /// Returns the update retries number
        /// </summary>
        public int UpdateRetries
        {
            get { return data_.UpdateRetries; }
            set { data_.UpdateRetries = value; }
        }

        /// <summary>
        /// Returns the update download URL
        /// </summary>
        public string UpdateDownloadUrl
        {
            get { return data_.UpdateDownloadUrl; }
            set { data_.UpdateDownloadUrl = value; }
        }

        #endregion Default parameters
        #region Construction -----------------------------------------

        /** apply singleton pattern **/
        public static readonly GuiConfig Instance = new GuiConfig();

        /// <summary>
        /// Creates a new instance of a <see cref="GuiConfig">GuiConfig</see> object. 
        /// </summary>
        private GuiConfig()
        {
            // Load runs after the instance field initializers, so the Default values it falls back
            // on are already set. A failure here or in Save escapes the static initializer of
            // Instance and surfaces as a TypeInitializationException on first use of the class.
            Load();
            // Save runs even when Load found every value, so each construction rewrites all values
            // in the key with what was just read.
            Save();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Saves the configuration to the registry
        /// </summary>
        public void Save()
        {
            RegistryKey localMachine = Registry.LocalMachine;
            // Opened with write access; the key must already exist, which Load ensures through
            // CreateSubKey before any Save it triggers. Nothing is caught in this method, so
            // registry errors reach the caller.
            RegistryKey dotDefenderService = localMachine.OpenSubKey(DOTDEFENDER_CM_REG_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);
            
            // Version and the two flags are stored as strings: a bool becomes "True" or "False",
            // which bool.Parse in Load reads back.
            dotDefenderService.SetValue("Version", data_.Version.ToString(), RegistryValueKind.String);
            // Integers are written as DWORD values, which Load turns back into int with
            // Convert.ToInt32.
            dotDefenderService.SetValue("ConfigurationMonitorInterval", data_.ConfigurationMonitorInterval, RegistryValueKind.DWord);
            dotDefenderService.SetValue("EmailDefaultPriority", data_.EmailDefaultPriority, RegistryValueKind.String);
            dotDefenderService.SetValue("FirstTime", data_.FirstTime.ToString(), RegistryValueKind.String);
            dotDefenderService.SetValue("RenderServersInterval", data_.RenderServersInterval, RegistryValueKind.DWord);
            dotDefenderService.SetValue("SmtpDefaultPort", data_.SmtpDefaultPort, RegistryValueKind.DWord);
            dotDefenderService.SetValue("StatusMonitorInterval", data_.StatusMonitorInterval, RegistryValueKind.DWord);
            dotDefenderService.SetValue("UpdatePerformCheck", data_.UpdatePerformCheck.ToString(), RegistryValueKind.String);
            dotDefenderService.SetValue("UpdateInterval", data_.UpdateInterval, RegistryValueKind.DWord);
            dotDefenderService.SetValue("UpdateRetries", data_.UpdateRetries, RegistryValueKind.DWord);
            dotDefenderService.SetValue("UpdateDownloadUrl", data_.UpdateDownloadUrl, RegistryValueKind.String);
            
            dotDefenderService.Close();
            localMachine.Close();
        }

        /// <summary>
        /// Loads the configuration from the registry
        /// </summary>
        public void Load()
        {
            try
            {
                // Set when any value is missing, so that the defaults are written once at the end
                // rather than after each value.
                bool bSave = false;
                RegistryKey localMachine = Registry.LocalMachine;
                // CreateSubKey opens the key if present and creates it otherwise, so a first run
                // starts from an empty key and every value below takes its default.
                RegistryKey dotDefenderService = localMachine.CreateSubKey(DOTDEFENDER_CM_REG_PATH);

                object regValue;
                // GetValue returns null when the name is absent; every block below uses that test
                // to choose between the stored value and its default.
                regValue = dotDefenderService.GetValue("Version");
                if (null != regValue)
                {
                    // A value of a non-string registry kind gives null here rather than an error.
                    data_.Version = regValue as string;
                }
                else
                {
                    bSave = true;
                    data_.Version = DefaultVersion;
                }

                regValue = dotDefenderService.GetValue("ConfigurationMonitorInterval");
                if (null != regValue)
                {
                    // Convert.ToInt32 accepts the DWORD written by Save and also a string of
                    // digits; any other text throws and is wrapped by the catch below.
                    data_.ConfigurationMonitorInterval = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.ConfigurationMonitorInterval = DefaultConfigurationMonitorInterval;
                }

                regValue = dotDefenderService.GetValue("EmailDefaultPriority");
                if (null != regValue)
                {
                    data_.EmailDefaultPriority = regValue as string;
                }
                else
                {
                    bSave = true;
                    data_.EmailDefaultPriority = DefaultEmailDefaultPriority;
                }

                regValue = dotDefenderService.GetValue("FirstTime");
                if (null != regValue)
                {
                    // bool.Parse ignores case and surrounding spaces; any other text, or a
                    // non-string value that "as string" turns into null, throws and ends the load.
                    if (bool.Parse(regValue as string))
                        data_.FirstTime = true;
                    else
                        data_.FirstTime = false;
                }
                else
                {
                    bSave = true;
                    data_.FirstTime = DefaultFirstTime;
                }

                regValue = dotDefenderService.GetValue("RenderServersInterval");
                if (null != regValue)
                {
                    data_.RenderServersInterval = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.RenderServersInterval = DefaultRenderServersInterval;
                }

                regValue = dotDefenderService.GetValue("SmtpDefaultPort");
                if (null != regValue)
                {
                    data_.SmtpDefaultPort = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.SmtpDefaultPort = DefaultSmtpDefaultPort;
                }

                regValue = dotDefenderService.GetValue("StatusMonitorInterval");
                if (null != regValue)
                {
                    data_.StatusMonitorInterval = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.StatusMonitorInterval = DefaultStatusMonitorInterval;
                }

                regValue = dotDefenderService.GetValue("UpdatePerformCheck");
                if (null != regValue)
                {
                    if (bool.Parse(regValue as string))
                        data_.UpdatePerformCheck = true;
                    else
                        data_.UpdatePerformCheck = false;
                }
                else
                {
                    bSave = true;
                    data_.UpdatePerformCheck = DefaultUpdatePerformCheck;
                }
    
                regValue = dotDefenderService.GetValue("UpdateInterval");
                if (null != regValue)
                {
                    data_.UpdateInterval = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.UpdateInterval = DefaultUpdateInterval;
                }

                regValue = dotDefenderService.GetValue("UpdateRetries");
                if (null != regValue)
                {
                    data_.UpdateRetries = System.Convert.ToInt32(regValue);
                }
                else
                {
                    bSave = true;
                    data_.UpdateRetries = DefaultUpdateRetries;
                }

                regValue = dotDefenderService.GetValue("UpdateDownloadUrl");
                if (null != regValue)
                {
                    data_.UpdateDownloadUrl = regValue as string;
                }
                else
                {
                    bSave = true;
                    data_.UpdateDownloadUrl = DefaultUpdateDownloadUrl;
                }

                dotDefenderService.Close();
                localMachine.Close();

                // Save rewrites all values, not only the missing ones. For example, a key holding
                // everything but UpdateRetries ends up with UpdateRetries set to 10 and every
                // other value rewritten unchanged.
                if (bSave)
                {
                    Save();
                }

            }
            catch (Exception ex)
            {
                // Any failure, including one inside the Save call above, is rethrown with this
                // message and the original as its inner exception. As a result, the MethodExit
                // call below is reached only after a successful load.
                throw new Exception("Failed to read dotDefender CM services configuration from registry", ex);
            }
            LogManager.Instance.MethodExit();

        }
        /// <summary>
        /// Return formatted string of configuration
        /// </summary>
        /// <returns>formatted string of configuration</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("Gui Config:");
            sb.AppendFormat(" Version: {0}", data_.Version);
            // Version is read from data_ directly because it has no property; the other settings
            // go through their properties, which read the same struct.
            sb.AppendFormat(", Configuration Monitor Interval: {0}", ConfigurationMonitorInterval.ToString());
            sb.AppendFormat(", Email Default Priority: {0}", EmailDefaultPriority);
            sb.AppendFormat(", First Time: {0}", FirstTime.ToString());
            sb.AppendFormat(", Render Servers Interval: {0}", RenderServersInterval.ToString());
            sb.AppendFormat(", Smtp Default Port: {0}", SmtpDefaultPort.ToString());
            sb.AppendFormat(", Status Monitor Interval: {0}", StatusMonitorInterval.ToString());
            sb.AppendFormat(", Update Perform Check: {0}", UpdatePerformCheck.ToString());
            sb.AppendFormat(", Update Interval: {0}", UpdateInterval.ToString());
            sb.AppendFormat(", Update Retries: {0}", UpdateRetries.ToString());
            sb.AppendFormat(", Update Download Url: {0}", UpdateDownloadUrl);
            return sb.ToString();
        }

        #endregion Public Methods

        #region Defaults
        /// <summary>
        /// Used by Load for any absent value. These are instance field initializers, so they are
        /// set before the constructor body calls Load.
        /// </summary>
        private string DefaultVersion = "2.1";
        private int DefaultConfigurationMonitorInterval = 15;
        private string DefaultEmailDefaultPriority = "Normal";
        private bool DefaultFirstTime = true;
        private int DefaultRenderServersInterval = 5000;
        private int DefaultSmtpDefaultPort = 25;
        private int DefaultStatusMonitorInterval = 1;
        private bool DefaultUpdatePerformCheck = true;
        private int DefaultUpdateInterval = 12;
        private int DefaultUpdateRetries = 10;
        private string DefaultUpdateDownloadUrl = "http://updates.example/updates/windows";
        #endregion Defaults

        #region Data

        /// <summary>
        /// all of the configuration's data
        /// </summary>
        public struct Data
        {
            /// <summary>
            /// These fields start as null, false or zero until Load assigns each one, either from
            /// the registry or from its default.
            /// </summary>
            public string Version;
            public bool FirstTime;
            public int StatusMonitorInterval;
            public int RenderServersInterval;
            public int SmtpDefaultPort;
            public string EmailDefaultPriority;
            public int ConfigurationMonitorInterval;
            public bool UpdatePerformCheck;
            public int UpdateInterval;
            public int UpdateRetries;
            public string UpdateDownloadUrl;
        }
        #endregion
    }
}
