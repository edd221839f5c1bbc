/*
 * Holds the service's row-limit settings for attack events and audits, plus a notification flag,
 * and keeps them in a registry key under HKEY_LOCAL_MACHINE. The constructor runs Load, which
 * reads each value into the Data struct and falls back to a default for any value that is absent.
 * When at least one default was used, Load calls Save once, so the missing values get written
 * back. The properties read and write the struct in memory only, and nothing reaches the registry
 * until Save runs. The static Instance slot is shared by callers and is filled only by assignment.
 */
using System;
using System.Linq;
using System.Text;
using Bravinia.Logger;
using Microsoft.Win32;
using DotDcmLib;
using System.Web;
using System.Security.AccessControl;


namespace dotDCMServiceCore
{
    /// <summary>
    /// Singleton holding service configuration.
    /// </summary>
    public class ServiceConfig
    {
        /// <summary>
        /// Load fills every field except Version from the registry. Save writes the same nine
        /// fields to registry values of the same names.
        /// </summary>
        public struct Data
        {
            public string Version;
            public bool LimitAttackEventsRows;
            public long MaxRows;
            public long CheckInterval;
            public long PercentToDelete;
            public bool SendConfigNotificaton4NA;
            public bool LimitAuditsRows;
            public long MaxRowsAudits;
            public long CheckIntervalAudits;
            public long PercentToDeleteAudits;
        }

        #region DefaultParameters

        /// <summary>
        /// Load uses these defaults when a value is missing. The audit limits are smaller than the
        /// attack-event ones (70000 rows against 350000, 100 against 500), with the same 10 for
        /// both. The numbers carry no unit here.
        /// </summary>
        const long DefaultMaxRows = 350000;
        const long DefaultCheckInterval = 500;
        const long DefaultPercentToDelete = 10;
        const bool DefaultSendConfigNotificaton4NA = true;

        const long DefaultMaxRowsAudits = 70000;
        const long DefaultCheckIntervalAudits = 100;
        const long DefaultPercentToDeleteAudits = 10;

        #endregion DefaultParameters
        /// <summary>
        /// This is a struct field, so the properties update it in place, and each ServiceConfig
        /// holds its own copy of the values.
        /// </summary>
        private Data data_;
        /// <summary>
        /// The constructor does not set this; a caller has to assign Instance after creating a
        /// ServiceConfig.
        /// </summary>
        public static ServiceConfig m_Instance;

        #region Accesors
        /// <summary>
        /// Returns the SendConfigNotificaton4NA value
        /// </summary>
        public bool SendConfigNotificaton4NA
        {
            // The setters change only the in-memory value. Call Save to persist it; a later Load
            // replaces it with what the registry holds.
            get { return data_.SendConfigNotificaton4NA;  }
            set { data_.SendConfigNotificaton4NA = value;  }
        }

        /// <summary>
        /// Returns the LimitAttackEventsRows value
        /// </summary>
        public bool LimitAttackEventsRows
        {
            get { return data_.LimitAttackEventsRows;  }
            set { data_.LimitAttackEventsRows = value;  }
        }

        /// <summary>
        /// Returns the LimitAuditsRows value
        /// </summary>
        public bool LimitAuditsRows
        {
            get { return data_.LimitAuditsRows; }
            set { data_.LimitAuditsRows = value; }
        }

        /// <summary>
        /// Returns the MaxRows value
        /// </summary>
        public long MaxRows
        {
            get { return data_.MaxRows; }
            set { data_.MaxRows = value; }
        }

        /// <summary>
        /// Returns the CheckInterval value
        /// </summary>
        public long CheckInterval
        {
            get { return data_.CheckInterval; }
            set { data_.CheckInterval = value; }
        }

        /// <summary>
        /// Returns the PercentToDelete value
        /// </summary>
        public long PercentToDelete
        {
            get { return data_.PercentToDelete; }
            set { data_.PercentToDelete = value; }
        }

        /// <summary>
        /// Returns the MaxRowsAudits value
        /// </summary>
        public long MaxRowsAudits
        {
            get { return data_.MaxRowsAudits;  }
            set { data_.MaxRowsAudits = value; }
        }

        /// <summary>
        /// Returns the CheckIntervalAudits value
        /// </summary>
        public long CheckIntervalAudits
        {
            get { return data_.CheckIntervalAudits; }
            set { data_.CheckIntervalAudits = value; }
        }

        /// <summary>
        /// Returns the PercentToDeleteAudits value
        /// </summary>
        public long PercentToDeleteAudits
        {
            get { return data_.PercentToDeleteAudits; }
            set { data_.PercentToDeleteAudits = value; }
        }


        /// <summary>
        /// Instance holding active Config instance
        /// </summary>
        public static ServiceConfig Instance
        {
            get { return m_Instance; }
            set { m_Instance = value; }
        }
        #endregion Accesors

        #region Public Methods

        /// <summary>
        /// Returns an instance of ServiceConfig instance
        /// </summary>
        public ServiceConfig()
        {
            // Load runs from the constructor, so creating a ServiceConfig reads the registry at
            // once and may write to it. A failure there makes the constructor throw.
            Load();
        }

        /// <summary>
        /// Loads the configuration from a registry set by the setup program or external source.
        /// </summary>
        public void Load()
        {
            try
            {

                bool bSave = false;
                RegistryKey localMachine = Registry.LocalMachine;
                // The key is opened read-only. If it does not exist, OpenSubKey returns null and
                // the first GetValue throws, which the catch below wraps.
                RegistryKey dotDefenderService = localMachine.OpenSubKey(Constants.DOTDEFENDER_SERVICE_REG_PATH);

                object regValue;
                // Booleans are stored as strings and parsed with bool.Parse, which accepts only
                // "True" or "False" (ignoring case), the form Save writes with bool.ToString. A
                // DWord value here would make the as-cast yield null, and the parse would throw.
                regValue = dotDefenderService.GetValue("LimitAttackEventsRows");
                if (null != regValue)
                {
                    if (bool.Parse(regValue as string))
                        data_.LimitAttackEventsRows = true;
                    else
                        data_.LimitAttackEventsRows = false;
                }
                else
                {
                    bSave = true;
                    // The two row-limit switches default to true through literals rather than
                    // through the constants above.
                    data_.LimitAttackEventsRows = true;
                }

                regValue = dotDefenderService.GetValue("MaxRows");
                if (null != regValue)
                {
                    // Convert.ToInt64 accepts the int that a DWord value comes back as, and also a
                    // numeric string. Text that is not a number throws FormatException and ends
                    // the load.
                    data_.MaxRows = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.MaxRows = DefaultMaxRows;
                }

                regValue = dotDefenderService.GetValue("CheckInterval");
                if (null != regValue)
                {
                    data_.CheckInterval = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.CheckInterval = DefaultCheckInterval;
                }

                regValue = dotDefenderService.GetValue("PercentToDelete");
                if (null != regValue)
                {
                    data_.PercentToDelete = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.PercentToDelete = DefaultPercentToDelete;
                }

                regValue = dotDefenderService.GetValue("SendConfigNotificaton4NA");
                if (null != regValue)
                {
                    if (bool.Parse(regValue as string))
                        data_.SendConfigNotificaton4NA = true;
                    else
                        data_.SendConfigNotificaton4NA = false;
                }
                else
                {
                    bSave = true;
                    data_.SendConfigNotificaton4NA = DefaultSendConfigNotificaton4NA;
                }

                regValue = dotDefenderService.GetValue("LimitAuditsRows");
                if (null != regValue)
                {
                    if (bool.Parse(regValue as string))
                        data_.LimitAuditsRows = true;
                    else
                        data_.LimitAuditsRows = false;
                }
                else
                {
                    bSave = true;
                    data_.LimitAuditsRows = true;
                }


                regValue = dotDefenderService.GetValue("MaxRowsAudits");
                if (null != regValue)
                {
                    data_.MaxRowsAudits = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.MaxRowsAudits = DefaultMaxRowsAudits;
                }

                regValue = dotDefenderService.GetValue("CheckIntervalAudits");
                if (null != regValue)
                {
                    data_.CheckIntervalAudits = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.CheckIntervalAudits = DefaultCheckIntervalAudits;
                }

                regValue = dotDefenderService.GetValue("PercentToDeleteAudits");
                if (null != regValue)
                {
                    data_.PercentToDeleteAudits = System.Convert.ToInt64(regValue);
                }
                else
                {
                    bSave = true;
                    data_.PercentToDeleteAudits = DefaultPercentToDeleteAudits;
                }

                dotDefenderService.Close();
                localMachine.Close();

                // Load writes back only when at least one value was absent, so a complete key is
                // left untouched. Save reopens the key with write access after this read handle
                // has been closed.
                if (bSave)
                {
                    Save();
                }

            }
            catch (Exception ex)
            {
                // Every failure inside the try, including one raised inside Save, surfaces as this
                // wrapper, with the original kept as the inner exception.
                throw new Exception("Failed to read dotDefender CM services configuration from registry", ex);
            }
            // This line is reached only when loading succeeded, since failures leave through the
            // throw above.
            LogManager.Instance.MethodExit();

        }

        /// <summary>
        /// Saves the current configuration to the registry
        /// </summary>
        public void Save()
        {
            RegistryKey localMachine = Registry.LocalMachine;
            // Save needs write access to a key under HKEY_LOCAL_MACHINE. Unlike Load it has no
            // catch, so errors from opening or writing reach the caller directly.
            RegistryKey dotDefenderService = localMachine.OpenSubKey(Constants.DOTDEFENDER_SERVICE_REG_PATH, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl);

            // Booleans are written as strings and numbers as DWord, matching how Load parses them.
            // The long fields are therefore written as 32-bit DWord values.
            dotDefenderService.SetValue("LimitAttackEventsRows", data_.LimitAttackEventsRows.ToString(), RegistryValueKind.String);
            dotDefenderService.SetValue("MaxRows", data_.MaxRows, RegistryValueKind.DWord);
            dotDefenderService.SetValue("CheckInterval", data_.CheckInterval, RegistryValueKind.DWord);
            dotDefenderService.SetValue("PercentToDelete", data_.PercentToDelete, RegistryValueKind.DWord);
            dotDefenderService.SetValue("SendConfigNotificaton4NA", data_.SendConfigNotificaton4NA.ToString(), RegistryValueKind.String);
            dotDefenderService.SetValue("LimitAuditsRows", data_.LimitAuditsRows.ToString(), RegistryValueKind.String);
            dotDefenderService.SetValue("MaxRowsAudits", data_.MaxRowsAudits, RegistryValueKind.DWord);
            dotDefenderService.SetValue("CheckIntervalAudits", data_.CheckIntervalAudits, RegistryValueKind.DWord);
            dotDefenderService.SetValue("PercentToDeleteAudits", data_.PercentToDeleteAudits, RegistryValueKind.DWord);

            dotDefenderService.Close();
            localMachine.Close();
        }
        /// <summary>
        /// Returns formatted string of ServiceConfig data
        /// </summary>
        /// <returns>formatted string of ServiceConfig data</returns>
        public override string ToString()
        {
            // The output lists Version and every setting except the two row-limit switches,
            // LimitAttackEventsRows and LimitAuditsRows.
            StringBuilder sb = new StringBuilder("Config:");
            sb.AppendFormat(" Version: {0}", data_.Version);
            sb.AppendFormat(", CheckInterval: {0}", CheckInterval);
            sb.AppendFormat(", MaxRows: {0}", MaxRows);
            sb.AppendFormat(", PercentToDelete: {0}", PercentToDelete);
            sb.AppendFormat(", SendConfigNotificaton4NA: {0}",SendConfigNotificaton4NA.ToString());
            sb.AppendFormat(", CheckIntervalAudits: {0}", CheckIntervalAudits);
            sb.AppendFormat(", MaxRowsAudits: {0}", MaxRowsAudits);
            sb.AppendFormat(", PercentToDeleteAudits: {0}", PercentToDeleteAudits);
            return sb.ToString();
        }


        #endregion
    }
}
