/*
 * Shared constants: Win32 message and scroll-bar codes for list-view scrolling, registry subkey
 * paths and value names, service polling settings, and message format strings. The registry paths
 * are relative; RegUtil prefixes them with HKEY_LOCAL_MACHINE and EncryptionUtil opens them under
 * that hive. Every member is a const or static readonly, and the private constructor prevents
 * instances.
 */
namespace DotDcmLib
{
    public sealed class Constants
    {
        // helper constants
        public const int WM_VSCROLL=0x115;
        public const int WM_HSCROLL=0x114;
        /// <summary>
        /// This scroll-bar request code means the thumb was dragged to a position and goes in the
        /// low word of wParam with WM_VSCROLL or WM_HSCROLL.
        /// </summary>
        public const int SB_THUMBPOSITION = 4;

        public const int LVM_FIRST = 0x1000;
        /// <summary>
        /// This list-view message is 0x1014; its wParam and lParam give the horizontal and vertical
        /// scroll amounts in pixels.
        /// </summary>
        public const int LVM_SCROLL=LVM_FIRST + 20;



        /// <summary>
        /// These match the Win32 SB_* bar identifiers that scroll-bar functions take to choose the
        /// horizontal bar, the vertical bar, a scroll-bar control or both bars.
        /// </summary>
        public enum ScrollBarDirection
        {
            SB_HORZ = 0,
            SB_VERT = 1,
            SB_CTL = 2,
            SB_BOTH = 3
        }

        // database connection mode
        public static readonly string AuthenticationTypeWindows = "Windows Authentication";

        // Database registry 
        public static readonly string DATABASE_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\Database";
        /// <summary>
        /// This value name is read under DATABASE_REG_PATH.
        /// </summary>
        public static readonly string DATABASE_REG_KEY_CONNECTIONSTRING = "ConnectionString";

        // SMTP server registry:
        public static readonly string SMTPSERVER_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\SMTPServer";
        /// <summary>
        /// The SMTP value names below are all looked up under SMTPSERVER_REG_PATH.
        /// </summary>
        public static readonly string SMTPSERVER_REG_KEY_IP = "Ip";
        public static readonly string SMTPSERVER_REG_KEY_PORT = "Port";
        public static readonly string SMTPSERVER_REG_KEY_PASSWORD = "Password";
        public static readonly string SMTPSERVER_REG_KEY_USER = "Username";
        public static readonly string SMTPSERVER_REG_KEY_USESLL = "UseSSL";

        // email notification (for system messages)
        public static readonly string SYSTEM_EMAIL_NOTIFICATION_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\Notification\Email\System";
        /// <summary>
        /// The system and application notification paths use the same From and To value names, so
        /// only the path tells them apart.
        /// </summary>
        public static readonly string SYSTEM_EMAIL_NOTIFICATION_REG_KEY_FROM = "From";
        public static readonly string SYSTEM_EMAIL_NOTIFICATION_REG_KEY_TO = "To";

        // email notification (for application messages)
        public static readonly string APPLICATION_EMAIL_NOTIFICATION_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\Notification\Email\Application";
        public static readonly string APPLICATION_EMAIL_NOTIFICATION_REG_KEY_FROM = "From";
        public static readonly string APPLICATION_EMAIL_NOTIFICATION_REG_KEY_TO = "To";
        public static readonly string APPLICATION_EMAIL_NOTIFICATION_REG_KEY_SUBJECT = "Subject";
        public static readonly string APPLICATION_EMAIL_NOTIFICATION_REG_KEY_PRIORITY = "Priority";


        /// <summary>
        /// This count of status checks is paired with ServiceStatusCheckInterval below.
        /// </summary>
        public static readonly int ServiceStatusCheckReplies = 3;

        public static readonly int ServiceStatusCheckInterval = 10 * 1000;    //1000 == 1 sec   // interval in milliseconds

        /// <summary>
        /// ServiceManager compares service names case-insensitively, so this name matches
        /// regardless of the installed casing.
        /// </summary>
        public static readonly string DcmServiceName = "dotDefender.CM.Service";

        // deployment service directory values
        public static readonly string DOTDEFENDER_SERVICE_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\dotDefenderCMService";
        /// <summary>
        /// These value names live under DOTDEFENDER_SERVICE_REG_PATH, as do LastPing and PingUrl
        /// further down.
        /// </summary>
        public static readonly string DOTDEFENDER_SERVICE_REG_KEY_TICKINTERVAL = "TickInterval";
        public static readonly string DOTDEFENDER_SERVICE_REG_KEY_DEF_MAX_ROWS = "DefaultMaxRows";

        public static readonly string CM_REPORTS_REG_PATH = @"SOFTWARE\Bravinia\dotDefender CM\Reports";
        /// <summary>
        /// These report value names are read under CM_REPORTS_REG_PATH.
        /// </summary>
        public static readonly string CM_REPORTS_KEY_LASTREPORT = "LastReport";
        public static readonly string CM_REPORTS_KEY_REPORTSDIR = "ReportsDir";

        public static readonly string DOTDEFENDER_SERVICE_REG_KEY_LASTPING = "LastPing";
        public static readonly string DOTDEFENDER_SERVICE_REG_KEY_PINGURL = "PingUrl";   // overrides PingUrl when set
        public static readonly string PingUrl = "http://updates.example/updates/cm/version.php";

        // Messages 
        public static readonly string MsgFailedToAddRemoteInformation = "Failed to add remote dotDefender information ({0})";
        /// <summary>
        /// Messages ending in "({0})" are format strings for string.Format, and the placeholder
        /// takes the error detail.
        /// </summary>
        public static readonly string MsgFailedToEditRemoteInformation = "Failed to edit remote dotDefender information ({0})";
        public static readonly string MsgFailedToRemoveRemoteInformation = "Failed to remove remote dotDefender information ({0})";
        public static readonly string MsgFailedToRetriveStatus = "Failed to retrieve status information ({0})";
        public static readonly string MsgFailedToRetriveConfiguration = "Failed to retrieve configuration information ({0})";
        public static readonly string MsgFailedToRetriveEvents = "Failed to retrieve Events details ({0})";
        public static readonly string MsgFailedToRetriveUpdateAvailability = "Failed to retrieve update availability ({0})";
        /// <summary>
        /// Status messages without a placeholder are used as they stand.
        /// </summary>
        public static readonly string MsgServiceStopped = "Service is stopped";
        public static readonly string MsgServiceStarted = "Service is started";
        public static readonly string MsgFailedToConnectToDB = "Failed to connect to database ({0})";
        public static readonly string MsgDBIsConnected = "Database is connected";
        public static readonly string MsgFailedToSendEmail = "Failed to send Email notification ({0})";
        /// <summary>
        /// A private constructor stops anyone from creating an instance of a type that holds only
        /// constants.
        /// </summary>
        private Constants() { }
    } // Constants
} // namespace DotDcmLib
