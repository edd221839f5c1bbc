using System;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DotDcmLib
{
    /// <summary>
    /// Time_t conversions, licence, address and SMTP helpers shared by the console and the service.
    /// </summary>
    public sealed class Utility
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        // database utilization values, written by the service and read by the console; kept as private
        // values, which the other process sees at once (Mono's registry keeps a process's first read of a key)
        private static readonly string DB_UTILIZATION_REG_KEY_INUSE = "DBInUse";
        private static readonly string DB_UTILIZATION_REG_KEY_ERROR = "DBError";

        // prevent instantiation of this class
        private Utility() { }

        /// <summary>
        /// Seconds since 1970 (UTC) of a local or UTC time, kept within the int range.
        /// </summary>
        public static int DateTime2LongTimeT(DateTime dateTime)
        {
            return (int)Math.Max(int.MinValue, Math.Min(int.MaxValue, DateTime2LongTimeT_long(dateTime)));
        }

        public static long DateTime2LongTimeT_long(DateTime dateTime)
        {
            return (long)(dateTime.ToUniversalTime() - Epoch).TotalSeconds;
        }

        /// <summary>
        /// Seconds since 1970 of a time that is already UTC.
        /// </summary>
        public static long DateTime2LongTimeUtc_Long(DateTime utcDateTime)
        {
            return (long)(DateTime.SpecifyKind(utcDateTime, DateTimeKind.Utc) - Epoch).TotalSeconds;
        }

        public static DateTime DateTimeFromLongTimeT_Long(long timeT)
        {
            return Epoch.AddSeconds(timeT);
        }

        public static DateTime DateTimeLocalFromLongTimeT_Long(long timeT)
        {
            return Epoch.AddSeconds(timeT).ToLocalTime();
        }

        public static string GetLicenseType(string licenseType)
        {
            return string.IsNullOrEmpty(licenseType) ? "NA" : licenseType;
        }

        /// <summary>
        /// Days left until a licence expiry given in seconds since 1970; zero or less once expired.
        /// </summary>
        public static int CheckLicenseDays(long expire)
        {
            return (int)Math.Ceiling((DateTimeFromLongTimeT_Long(expire) - DateTime.UtcNow).TotalDays);
        }

        public static bool IsEmail(string address)
        {
            return address != null && Regex.IsMatch(address.Trim(), @"^[^@\s;,]+@[A-Za-z0-9-]+(\.[A-Za-z0-9-]+)*$");
        }

        /// <summary>
        /// A host name or an IP address, optionally followed by ":port".
        /// </summary>
        public static bool IsHost(string host)
        {
            return host != null && Regex.IsMatch(host, @"^[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?)*(:\d{1,5})?$");
        }

        public static void SelectComboBoxValue(ComboBox comboBox, string value)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                if (string.Equals(comboBox.Items[i].ToString(), value, StringComparison.OrdinalIgnoreCase))
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            }
        }

        public static DatabaseUtilization GetDBUtilizationInfo()
        {
            return new DatabaseUtilization(
                "1" == RegUtil.GetStringValueDecrypted(Constants.DOTDEFENDER_SERVICE_REG_PATH, DB_UTILIZATION_REG_KEY_INUSE),
                RegUtil.GetStringValueDecrypted(Constants.DOTDEFENDER_SERVICE_REG_PATH, DB_UTILIZATION_REG_KEY_ERROR));
        }

        public static void PutDBUtilizationInfo(DatabaseUtilization utilization)
        {
            RegUtil.SetStringValueEncrypted(Constants.DOTDEFENDER_SERVICE_REG_PATH, DB_UTILIZATION_REG_KEY_INUSE, utilization.InUse ? "1" : "0");
            RegUtil.SetStringValueEncrypted(Constants.DOTDEFENDER_SERVICE_REG_PATH, DB_UTILIZATION_REG_KEY_ERROR, utilization.Error ?? string.Empty);
        }

        public static ActionResult TestSMTP(string host, int port, string to, string from)
        {
            return SendTestMail(new SmtpClient(host, port), to, from);
        }

        public static ActionResult TestSMTPWithCredentials(string host, int port, string to, string from,
                                                           string userName, string password, bool useSsl)
        {
            SmtpClient client = new SmtpClient(host, port);
            client.Credentials = new NetworkCredential(userName, password);
            client.EnableSsl = useSsl;
            return SendTestMail(client, to, from);
        }

        private static ActionResult SendTestMail(SmtpClient client, string to, string from)
        {
            try
            {
                MailMessage message = new MailMessage();
                message.From = new MailAddress(from);
                foreach (string address in to.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    message.To.Add(address.Trim());
                }
                message.Subject = "dotDefender CM test e-mail";
                message.Body = "This is a test e-mail sent by dotDefender CM to check the SMTP settings.";
                client.Send(message);
                return new ActionResult(true, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                return new ActionResult(false, ex.Message, string.Empty);
            }
        }
    } // Utility
} // namespace DotDcmLib
