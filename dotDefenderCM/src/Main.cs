/*
 * Holds shared pieces of the management GUI: a static table of user-facing message strings, a
 * plain credentials holder, the Helper singleton, a Job base contract and a list view column
 * sorter. Helper is created once by its static constructor and reached through Instance. Its
 * logger is made lazily on the first Log access from the module name set beforehand, so ModuleName
 * must be assigned before any logging. InitDB reads the encrypted connection string from the
 * registry, caches it and initialises the data layer singleton, after which Dal returns it. The
 * four-argument SetConenctionString builds a string with BuildConnectionString and writes it back,
 * encrypted, under the same registry key InitDB reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DotDcmBusinessObjects;
using DotDcmLib;
using Utility = DotDcmLib.Utility;
using System.Security.Principal;
using System.IO;

namespace dotDefenderCM
{
    /// <summary>
    /// Static holder of user-facing text. Entries containing {0}, {1} or {2} are composite-format
    /// templates for String.Format and need that many arguments; for example FailedGettingDsp with
    /// ("srv1", 2, 5) gives "Retrieving DSP from srv1 ... (attempt 2 of 5)".
    /// </summary>
    public sealed class Strings
    {
        public static readonly string Title = "dotDefender CM";
        public static readonly string UserIsNotAuthorized = "User is not authorized - not part of the Administrators Group.";

        public static readonly string FailedToConnectToDb = "Failed to connect to database.";
        public static readonly string NoItemWasSelectedFromTheList = "Select a server from the list.";
        public static readonly string OnlyOneItemShouldBeSelectedFromTheList = "Select only one server from the list.";
        public static readonly string AreYouSureYouWantRemoveTheServerFromTheList = "Are you sure you want to remove the server(s) from the list?";
        public static readonly string ApplicationIsAlreadyRunning = "dotDefender CM is already running.";
        public static readonly string FailedToRetriveServerInfo = "Failed to retrieve server information.";

        public static readonly string GlobalNotificationSettings = "Default eMail address(es) for dotDefender CM notification";
        public static readonly string FailToRemoveServer = "Failed to remove server.";
        public static readonly string FailToReadServerInfo = "Failed to read server.";
        public static readonly string EmailTestIp = "Send test notification to eMail address defined for receiving system eventNodes.";
        public static readonly string AddToEmailIp = "Add the recipient's Email address(es), separated by semi colons (;)";
        public static readonly string AddFromEmailIp = "Add the sender's Email address";
        public static readonly string UseDefaultNotifySettingTp = "Click the Import Default Settings button to add the Default Settings.";
        public static readonly string EnterCorrectStatusMonitorSettings = "Please enter correct doc into status monitor settings";
        public static readonly string EnterCorrectConfSettings = "Please enter correct doc into configuration monitor settings";
        public static readonly string MessageWasSentSuccessfully = "Email was successfully sent to the configured System Email address(es)";
        /// <summary>
        /// The {0} sits inside escaped quotes, so the error text appears quoted, e.g. Error:
        /// "timeout".
        /// </summary>
        public static readonly string FailedSendMessage = "Failed to send an e-mail to the configured System e-mail address(es). Error: \"{0}\"";
        public static readonly string NotImplementedStill = "Sorry, this feature is currently unavailable";

        public static readonly string SucceededToConnectToDb = "Connection to database succeeded.";
        public static readonly string CantFindSqlServer = "SQL server not found.";
        public static readonly string SqlCredentialsInvalid = "Incorrect SQL username/password";
        public static readonly string NoItemWasSelectedFromTheListSrc = "Select server from the source server list.";
        public static readonly string NoItemWasSelectedFromTheListDst = "Select server from the destination server list.";
        public static readonly string OnlyOneItemShouldBeSelectedFromTheListSrc = "Select only one server from the source server list.";

        public static readonly string FailedToAddServer = "Failed to add a server to the database.";
        public static readonly string FailedToUpdateServer = "Failed to update the server in the database.";
        public static readonly string SystemConfigChanged = "System configuration has been changed. Press OK to restart the dotDefender CM server.";
        public static readonly string DstServerListContainsSrcServer = "Destination Server list already contains source server.";
        public static readonly string FailedGetDspFromSrc = "Failed retrieving Default Security Profile from source server.";
        public static readonly string FailedGetDsp = "Failed retrieving Default Security Profile.";
        /// <summary>
        /// Takes three arguments: server name, current attempt and total attempts; passing fewer
        /// makes String.Format throw a FormatException.
        /// </summary>
        public static readonly string FailedGettingDsp = "Retrieving DSP from {0} ... (attempt {1} of {2})";
        public static readonly string FailedGetDspFromServer = "Failed to retrieve DSP from {0}";
        public static readonly string PerformPublishing = "Performing publishing...";
        public static readonly string CompletedPublishing = "Completed publishing.";

        public static readonly string ServiceIsNotInstalled = "Service is not installed";
        public static readonly string ServiceRunning = "Running";
        public static readonly string ServiceNotRunning = "Not running";
        public static readonly string SmtpPortNotNumber = "Please enter a valid SMTP port number";
        public static readonly string FailedStartService = "Failed to start service";
        public static readonly string FailedStopService = "Failed to stop service";
        public static readonly string AreUSureCancelPublishing = "Are you sure you want to cancel the publishing operation?";
        public static readonly string DatabaseStatusConnected = "Connected";
        public static readonly string DatabaseStatusDisconnected = "Disconnected";
        public static readonly string UpdatingConfig = "Updating configuration, please wait";
        public static readonly string AreUSureCancelSettingsWizard = "Are you sure you want to quit the Settings Wizard?";
        public static readonly string SmtpServerNameInvalid = "SMTP server is invalid";
        public static readonly string FieldToInvalid = "The \"To\" field must contain a valid e-mail address";
        public static readonly string FieldFromInvalid = "The \"From\" field must contain a valid e-mail address";
        public static readonly string Connecting2SqlServer = "Connecting to SQL Server...";
        public static readonly string ConnectionFailed = "Connection failed";
        public static readonly string ConnectionSucceeded = "Connection succeeded";
        public static readonly string SendingTestEmail = "Sending test Email...";
        public static readonly string FailedToSendTestEmail = "Failed to send test Email";
        public static readonly string SucceededToSendTestEmail = "Succeeded to send test Email";
        public static readonly string PublishingAttempt = "Publishing... (attempt {0} of {1})";
        public static readonly string UnableConnect2SQL = "Unable to connect to SQL server. Please verify server details";
        public static readonly string DBUsageByService = "DB usage by service: {0}";
        public static readonly string ServiceUsesDBNormally = "Normal";
        public static readonly string ServiceUsesDBAbnormally = "Abnormal";
        /// <summary>
        /// Joined with Environment.NewLine, so the text shows as two lines in a message box.
        /// </summary>
        public static readonly string WaitAfterRefresh = "Please wait while server(s) updated details is gathered." + Environment.NewLine +
            "This may take a minute or two";

        /// <summary>
        /// Three lines with the {0} slot on the middle one; with UpdatingRules as the argument it
        /// reads "...prior", "to updating rules.", "Do you want to run Refresh operation now?".
        /// </summary>
        public static readonly string RecommendRefresh = "It is recommended to refresh (get updated server status) prior" + Environment.NewLine +
            "to {0}." + Environment.NewLine +
            "Do you want to run Refresh operation now?";

        public static readonly string NotAvailable = "NA";
        public static readonly string CompletedUpdating = "Completed updating.";
        public static readonly string AreUSureCancelUpdate = "Are you sure you want to cancel the update operation?";
        public static readonly string UpdateAttempt = "Updating... (attempt {0} of {1})";

        /// <summary>
        /// These phrases start in lowercase and read as sentence fragments rather than complete
        /// messages.
        /// </summary>
        public static readonly string PublishingDefaultSecurityProfile = "publishing Default Security Profile";
        public static readonly string UpdatingRules = "updating rules";
        public static readonly string NonEqualVersions = "Source server and at least one destination server have different dotDefender versions.";
        public static readonly string SettingOperationMode = "setting operation mode";
        public static readonly string GettingOperationModeAttempt = "Getting DSP... (attempt {0} of {1})";
        public static readonly string CompletedSettingOperationMode = "Completed setting operation mode.";
        public static readonly string CancelledSettingOperationMode = "Setting operation mode has been cancelled.";
        public static readonly string SettingOperaiontModeAttempt = "Setting operation mode... (attempt {0} of {1})";

        /// <summary>
        /// A private constructor blocks instances, since every member is static.
        /// </summary>
        private Strings()
        {
        }
    }

    /// <summary>
    /// Plain data holder of three public fields, with no validation and no defaults, so each field
    /// starts as null.
    /// </summary>
    public class ServerAuthorization
    {
        public string user;
        public string password;
        public string domain;
    }

    //-----------------------------------------------------------------------------------------------
    // Helper : The singelton object of the application. 
    //-----------------------------------------------------------------------------------------------
    public class Helper
    {
        /// <summary>
        /// Assigned once by the static constructor and never replaced, so every caller shares one
        /// Helper.
        /// </summary>
        private static readonly Helper instance_;
        private Bravinia.Logger.LogManager log_;
        /// <summary>
        /// Starts as an empty string and is read only when the logger is first created, so changing
        /// it after the first Log access has no effect on that logger.
        /// </summary>
        private string moduleName_;
        /// <summary>
        /// Stays null until InitDB gets past reading the registry; Dal returns this field as it
        /// stands.
        /// </summary>
        private DotDcmDal.CMDal dal_;
        /// <summary>
        /// Separate lock objects, so creating the logger and reading the data layer reference never
        /// block each other.
        /// </summary>
        private Object dalSyncer_;
        private Object logSyncer_;
        private string connectionString_;

        public static Helper Instance
        {
            get
            {
                return instance_;
            }
        }

        public string ModuleName
        {
            set
            {
                moduleName_ = value;
            }
        }

        /// <summary>
        /// Lazily creates the logger under logSyncer_, so concurrent first callers create exactly
        /// one instance and all later calls return that same object.
        /// </summary>
        public Bravinia.Logger.LogManager Log
        {
            get
            {
                lock (logSyncer_)
                {
                    if (log_ == null)
                    {
                        log_ = Bravinia.Logger.LogManager.GetLogManagerObj(moduleName_);
                    }

                    return log_;
                }
            }
            set { }
        }

        /// <summary>
        /// Returns null before InitDB has run. The lock guards only the read of the reference, not
        /// the calls made on the returned object.
        /// </summary>
        public DotDcmDal.CMDal Dal
        {
            get
            {
                lock (dalSyncer_)
                {
                    return dal_;
                }
            }
        }

        /// <summary>
        /// Runs once, before the first access to any static member, which makes Instance non-null
        /// from then on.
        /// </summary>
        static Helper()
        {
            instance_ = new Helper();
        }

        //ctor
        private Helper()
        {
            moduleName_ = "";
            dalSyncer_ = new Object();
            logSyncer_ = new Object();
        }

        /// <summary>
        /// Each failure path logs and returns IsOk false with an empty Buffer: a missing value, an
        /// exception while reading or decrypting, or an empty string. On success the decrypted
        /// connection string is in Buffer.
        /// </summary>
        private ActionResult GetConnectionStringFromRegistry()
        {
            string result;
            object val = null;

            try
            {
                val = RegUtil.GetStringValueDecrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING);
                if (val == null)
                {
                    Log.Report(Bravinia.Logger.LogSeverity.Error, "Failed to read the ConnectionString value from the registry.");
                    return new ActionResult(false, "Failed to read the ConnectionString value from the registry.", "");
                }

                result = val.ToString();
            }
            catch (Exception e)
            {
                Log.Report(Bravinia.Logger.LogSeverity.Error, e.Message);
                return new ActionResult(false, e.Message, "");
            }

            // val cannot be null here because the null case already returned, so this separately
            // rejects a value that exists but is empty.
            if (val.ToString().Length == 0)
            {
                Log.Report(Bravinia.Logger.LogSeverity.Error, "val is empty");
                return new ActionResult(false, "val is empty", "");
            }

            return new ActionResult(true, "", result);
        }

        /// <summary>
        /// Chains the registry read into the data layer. Any registry failure result is passed back
        /// unchanged, and any exception from the data layer is logged and turned into a failed
        /// result that carries its message.
        /// </summary>
        public ActionResult InitDB()
        {
            ActionResult res;
            try
            {
                res = GetConnectionStringFromRegistry();
                if (!res.IsOk)
                {
                    Log.Report(Bravinia.Logger.LogSeverity.Error, "Failed to read the ConnectionString value from the registry.");
                    return res;
                }

                // The string is cached before Init runs, so GetConnectionString returns it even if
                // initialising the data layer throws.
                SetConenctionString(res.Buffer);
                dal_ = DotDcmDal.CMDal.Instance;
                dal_.Init(res.Buffer);

                if (DotDcmDal.CMDal.Instance.Initialized == false)
                {
                    Log.Report(Bravinia.Logger.LogSeverity.Error, "CMDal.Instance.Initialized - returned false");
                    return res;
                }
            }
            catch (Exception e)
            {
                Log.Report(Bravinia.Logger.LogSeverity.Error, "", e);
                res = new ActionResult(false, e.Message, "");
                return res;
            }

            return res;
        }

        public string GetConnectionString()
        {
            return connectionString_;
        }

        /// <summary>
        /// Updates only the in-memory copy; unlike the four-argument overload, it writes nothing to
        /// the registry.
        /// </summary>
        public void SetConenctionString(string connectionString)
        {
            connectionString_ = connectionString;
        }

        /// <summary>
        /// Maps a category's display name to its icon by an exact, case-sensitive string match.
        /// Some categories share an icon, and any name not listed, including a differently spelled
        /// one, gets icon_generic1.
        /// </summary>
        public System.Drawing.Bitmap GetAttackIcon(string category)
        {
            System.Drawing.Bitmap bmp;
            switch (category)
            {
                // Whitelist, OWA Email Inspection and Session Protection all use the generic icon,
                // the same as the default case.
                case "Whitelist (Permitted Access List)":
                    bmp = Resource1.icon_generic1;
                    break;
                case "Paranoid":
                    bmp = Resource1.icon_paranoid;
                    break;
                case "OWA Email Inspection":
                    bmp = Resource1.icon_generic1;
                    break;
                case "Encoding":
                    bmp = Resource1.icon_encoding;
                    break;
                case "Buffer Overflow":
                    bmp = Resource1.icon_overflow;
                    break;
                case "SQL Injection":
                    bmp = Resource1.icon_SQL;
                    break;
                case "Cross-Site Scripting":
                    bmp = Resource1.icon_cross;
                    break;
                case "Path Traversal":
                    bmp = Resource1.icon_path;
                    break;
                case "Probing":
                    bmp = Resource1.icon_prob;
                    break;
                case "Remote Command Execution":
                    bmp = Resource1.icon_remote;
                    break;
                case "Cookie Manipulation":
                    bmp = Resource1.icon_header;
                    break;
                case "Windows Directories and Files":
                    bmp = Resource1.Icon_windows;
                    break;
                case "XML Schema":
                    bmp = Resource1.icon_xml_schema;
                    break;
                case "XPath Injection":
                    bmp = Resource1.icon_xml_sql;
                    break;
                case "XPath Cross Site Scripting":
                    bmp = Resource1.icon_xml_cross;
                    break;
                case "Compromised/Hacked Servers":
                    bmp = Resource1.icon_compromised;
                    break;
                case "Anti-Proxy Protection":
                    bmp = Resource1.icon_proxy;
                    break;
                case "Known Worms Signatures":
                    bmp = Resource1.icon_worm;
                    break;
                case "Bad User-Agents Signatures":
                    bmp = Resource1.icon_agent;
                    break;
                case "Known Spammer Crawlers":
                    bmp = Resource1.icon_spam;
                    break;
                // MPack Protection reuses the worm icon of Known Worms Signatures.
                case "MPack Protection":
                    bmp = Resource1.icon_worm;
                    break;
                case "Session Protection":
                    bmp = Resource1.icon_generic1;
                    break;
                default:
                    bmp = Resource1.icon_generic1;
                    break;
            }
            return bmp;
        }

        /// <summary>
        /// Values are appended unescaped in a fixed token order; e.g. ("db1", "sa", "pw", SQL auth)
        /// gives
        /// "Server=db1;Database=dotDefenderCM;UID=sa;PWD=pw;Trusted_Connection=False;Connection
        /// timeout=3". The OptionsWizard constructor parses this layout back into page fields.
        /// </summary>
        public string BuildConnectionString(string servername, string username, string password, DatabaseAuthenticationType authType)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Server=");
            sb.Append(servername);
            sb.Append(";Database=");
            // The database name is fixed, so only the server, credentials and authentication type
            // vary.
            sb.Append("dotDefenderCM");
            sb.Append(";UID=");
            sb.Append(username);
            sb.Append(";");

            // UID and PWD are written for both authentication types, so the stored string always
            // has the same tokens.
            sb.Append("PWD=");
            sb.Append(password);
            sb.Append(";");

            // Only WindowsNT gives Trusted_Connection=True; any other value gives False. The
            // three-second timeout applies in either case.
            if (authType == DatabaseAuthenticationType.WindowsNT)
            {
                sb.Append("Trusted_Connection=True;Connection timeout=3");
            }
            else
            {
                sb.Append("Trusted_Connection=False;Connection timeout=3");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the string, stores it in memory and persists it encrypted under the registry key
        /// that GetConnectionStringFromRegistry reads. It does not re-initialise the data layer; a
        /// later InitDB picks up the new value.
        /// </summary>
        public void SetConenctionString(string servername, string username, string password, DatabaseAuthenticationType authType)
        {
            connectionString_ = BuildConnectionString(servername, username, password, authType);
            RegUtil.SetStringValueEncrypted(Constants.DATABASE_REG_PATH, Constants.DATABASE_REG_KEY_CONNECTIONSTRING, connectionString_);
        }

        // a local helper method to check the validity of app email notification settings
        public static bool CheckDefualtAppNotificationSettings()
        {
            // rather then query the dal - we'll query the registry directly
            string aNotificationTo = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO);
            string aNotificationFrom = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM);
            string aNotificationSubject = RegUtil.GetStringValue(Constants.APPLICATION_EMAIL_NOTIFICATION_REG_PATH,
                    Constants.APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT);

            // All three values must exist and be non-empty before any format check runs; if any is
            // missing, the method returns false at once.
            bool res = (aNotificationTo != null && aNotificationFrom != null && aNotificationSubject != null &&
                0 < aNotificationTo.Length && 0 < aNotificationFrom.Length && 0 < aNotificationSubject.Length);

            if (res == true)
            {
                // The To value is limited to 1024 characters in total, counting the separators.
                if (aNotificationTo.Length > 1024)
                    res = false;

                string[] addrs = aNotificationTo.Split(';');
                foreach (string addr in addrs)
                {
                    if (addr.Length > 0 && Utility.IsEmail(addr) == false)
                        res = false;
                }

                // The sender is a single address limited to 255 characters and is checked whole,
                // without splitting.
                if (aNotificationFrom.Length > 255)
                    res = false;

                if (Utility.IsEmail(aNotificationFrom) == false)
                    res = false;

                if (aNotificationSubject.Length > 1024)
                    res = false;
            }

            return res;
        }
    }//end of: class Helper


    /// <summary>
    /// Base contract for cancellable work: subclasses supply how to begin the work and how to stop
    /// it.
    /// </summary>
    public abstract class Job
    {
        public abstract void Start();
        public abstract void Cancel();
    }


    public class LicenseManagement
    {
    }


    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// This class is used to compare function.
    /// </summary>
    public sealed class ListViewItemComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Appended to the header text of the current sort column to mark it, and stripped again
        /// when sorting moves to another column.
        /// </summary>
        public static readonly string SortCharacter = "*";

        /// <summary>
        /// Index into each item's SubItems, where 0 is the item's own text. Compare throws if an
        /// item has fewer sub-items than this index requires.
        /// </summary>
        private int column_;

        public int Column
        {
            get { return (column_); }
            set { column_ = value; }
        }

        public ListViewItemComparer()
        {
            Column = 0;
        }

        public ListViewItemComparer(int column)
        {
            Column = column;
        }

        /// <summary>
        /// Moves the sort marker and the sort column together. For example, with headers "Name*"
        /// and "IP", choosing column 1 gives "Name" and "IP*" and sets Column to 1. Choosing the
        /// already-marked column strips the star and adds it back, so the text ends unchanged.
        /// </summary>
        public static void ChangeSortColumn(ListView listView, int column)
        {
            // The "as" cast gives null both when no sorter is set and when the sorter is of
            // another type; either case takes the else branch, which installs a new comparer.
            ListViewItemComparer comparer = listView.ListViewItemSorter as ListViewItemComparer;

            if (comparer != null)
            {
                int index = comparer.Column;
                String s = listView.Columns[index].Text;

                // Only a single trailing star is removed, matching the one that was appended.
                if (s.EndsWith(SortCharacter))
                {
                    s = s.Substring(0, s.Length - 1);
                    listView.Columns[index].Text = s;
                }
                listView.Columns[column].Text = listView.Columns[column].Text + SortCharacter;
                comparer.Column = column;
            }
            else
            {
                listView.Columns[column].Text = listView.Columns[column].Text + SortCharacter;
                // Assigning a new sorter replaces any sorter of another type, and the ListView
                // sorts with it.
                listView.ListViewItemSorter = new ListViewItemComparer(column);
            }
        }

        /// <summary>
        /// Sorts by the display text of one column, ascending only, using String.Compare's
        /// culture-sensitive rules. Numbers compare as text, so "10" sorts before "9". Both
        /// arguments must be ListViewItems, or the casts throw.
        /// </summary>
        public int Compare(object x, object y)
        {
            return (String.Compare(((System.Windows.Forms.ListViewItem)x).SubItems[column_].Text, ((System.Windows.Forms.ListViewItem)y).SubItems[column_].Text));
        }
    }
}
