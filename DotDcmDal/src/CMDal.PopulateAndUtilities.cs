/*
 * Reads and writes a server-monitoring database through SqlClient: it maps reader rows to business
 * objects, builds task, template and account SQL, and checks whether the database and its server
 * can be reached. Each public write opens its own connection and transaction, passes both to a
 * private overload that does the SQL, commits, and on a SqlException rolls back before handing the
 * error to throwDalException. The detailed-summary populators are static but call instance queries
 * through m_Instance, so reading one server row can fan out into nested site, category and
 * attack-event queries. Most SQL errors are turned into DalException types by error number or
 * message prefix.
 */
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmLib;
using DotDcmBusinessObjects.Enums;
using System;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace DotDcmDal
{
    public partial class CMDal
    {
        #region Task Force
        /// <summary>
        /// Opens a fresh connection, runs the transactional UpdateTaskForce overload inside one
        /// transaction, and commits only if it returns. If a SqlException occurs, any failure
        /// during rollback is swallowed so that the original error is the one reported;
        /// throwDalException always throws, so the caller never sees a silent failure. Exceptions
        /// other than SqlException pass through uncaught, while the finally block still closes the
        /// connection.
        /// </summary>
        public void UpdateTaskForce(Task task)
        {
            SqlConnection connection = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                UpdateTaskForce(task, transaction, connection);
                transaction.Commit();
            }
            catch (SqlException sqlEx)
            {
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch { }
                }
                throwDalException(sqlEx);
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Uses the caller's connection and transaction and does not commit. The notification
        /// profile is stored first and its returned id is written into task.Notification.Id, so the
        /// UPDATE below points notification_id at that row. Every inlined value is numeric. For
        /// example, SchedlueEvery 30, Enabled true, NotificationEnabled false, notification id 7,
        /// Force false and Id 12 give "UPDATE Tasks SET  schedule_every_minutes = 30 ,enabled = 1
        /// ,notification_enabled = 0 ,notification_id = 7 ,force = 0 WHERE task_id = 12".
        /// </summary>
        private void UpdateTaskData(Task task, SqlTransaction transaction, SqlConnection connection)
        {
            task.Notification.Id = AddNotificationProfile(task.Notification, transaction, connection);
            StringBuilder queryBuffer = new StringBuilder("UPDATE Tasks");
            queryBuffer.Append(" SET ");
            queryBuffer.Append(" schedule_every_minutes = ");
            queryBuffer.Append(task.SchedlueEvery);
            queryBuffer.Append(" ,enabled = ");
            queryBuffer.Append(BoolToBit(task.Enabled));
            queryBuffer.Append(" ,notification_enabled = ");
            queryBuffer.Append(BoolToBit(task.NotificationEnabled));
            queryBuffer.Append(" ,notification_id = ");
            queryBuffer.Append(task.Notification.Id);
            queryBuffer.Append(" ,force = ");
            queryBuffer.Append(BoolToBit(task.Force));
            queryBuffer.Append(" WHERE task_id = ");
            queryBuffer.Append(task.Id);
            SqlCommand command = new SqlCommand(queryBuffer.ToString(), connection, transaction);
            command.ExecuteNonQuery();
        }
        /// <summary>
        /// Builds one Task per TaskType for a server, each with its NotificationProfile read from
        /// the same joined row. The INNER JOIN drops tasks whose notification_id has no matching
        /// profile. Because entries are stored through the indexer, a later row with the same type
        /// replaces an earlier one instead of throwing.
        /// </summary>
        private Dictionary<TaskType, Task> GetServerTasks(int serverId)
        {
            Dictionary<TaskType, Task> serverTasks = new Dictionary<TaskType, Task>();
            StringBuilder query = new StringBuilder("SELECT Tasks.*, NP.email_to, NP.email_from, NP.email_subject, NP.priority_id, NP.send_as_attachment FROM Tasks");
            query.Append(" INNER JOIN NotificationProfiles NP ON NP.notification_id = Tasks.notification_id");
            query.Append(" WHERE server_id = ");
            query.Append(serverId);
            SqlConnection connection = new SqlConnection(m_ConnectionString);
            SqlDataReader dataReader = null;
            try
            {
                dataReader = ExecuteReader(query.ToString(), connection);
                while (dataReader.Read())
                {
                    // The task fields and the profile fields come from the same row, so both
                    // populators read the one current record.
                    Task task = PopulateTaskFromDataReader(dataReader);
                    if (task != null)
                    {
                        task.Notification = PopulateNotificationProfileFromDataReader(dataReader);
                        serverTasks[task.Type] = task;
                    }
                }
            }
            catch (SqlException ex)
            {
                // throwDalException always throws, so the empty dictionary below is returned only
                // when no SqlException occurred.
                throwDalException(ex);
            }
            finally
            {
                connection.Close();
                // dataReader is still null if ExecuteReader failed, and the empty catch absorbs
                // the resulting exception so that it does not hide the original error.
                try { dataReader.Close(); }
                catch { }
            }
            return serverTasks;
        }
        #endregion

        /// <summary>
        /// Guard called first by public entry points such as AddAccount and AddTemplate. It throws
        /// DalNotInitializedException while m_Initialized is false, which stops any database work
        /// before Init() has run.
        /// </summary>
        internal void throwIfNotInitialized()
        {
            if (!m_Initialized)
            {
                throw new DalNotInitializedException("Dal is not initialize. Execute the Init() method.");
            }
        }
        #region Populate Methods
        /// <summary>
        /// Maps one Servers row to a Server, reading columns through the ServersColumn* name
        /// constants. The domain, user name and password columns pass through
        /// EncryptionUtil.Decrypt; license, version and the other text columns are copied as they
        /// are. id, UseSSL, Status, LastStatus and DefaultNotificationUsages are cast without a
        /// DBNull check, so a NULL in any of them throws InvalidCastException.
        /// </summary>
        private static Server PopulateServerFromDataReader(SqlDataReader dr)
        {
            Server server = new Server();
            server.Id = (int)dr["server_id"];
            server.UseSSL = (bool)dr[ServersColumnUseSsl];
            server.Description = dr[ServersColumnServerDescription].ToString();
            // Only the literal text "NULL" is mapped to an empty domain; any other value is handed
            // to Decrypt.
            if (dr[ServersColumnDotDefenderDomain] as string != "NULL")
            {
                server.DotDefenderDomain = EncryptionUtil.Decrypt(dr[ServersColumnDotDefenderDomain].ToString());
            }
            else
            {
                server.DotDefenderDomain = "";
            }
            if (dr[ServersColumnDotDefenderLicense] != DBNull.Value)
            {
                server.DotDefenderLicense = dr[ServersColumnDotDefenderLicense].ToString();
            }
            if (dr[ServersColumnDotDefenderUserName] != DBNull.Value)
            {
                server.DotDefenderUserName = EncryptionUtil.Decrypt(dr[ServersColumnDotDefenderUserName].ToString());
            }
            if (dr[ServersColumnDotDefenderPassword] != DBNull.Value)
            {
                server.DotDefenderPassword = EncryptionUtil.Decrypt(dr[ServersColumnDotDefenderPassword].ToString());
            }
            if (dr[ServersColumnDotDefenderVersion] != DBNull.Value)
            {
                server.DotDefenderVersion = dr[ServersColumnDotDefenderVersion].ToString();
            }
            if (dr[ServersColumnDspID] != DBNull.Value)
            {
                // A tinyint column comes back boxed as byte, and a boxed byte can only be unboxed
                // as byte. It is therefore unboxed as byte first, then widened to int and cast to
                // the enum; a direct (int) unbox would throw InvalidCastException.
                server.DspID = (DspIDType)(int)(byte)dr[ServersColumnDspID];
            }
            if (dr[ServersColumnDspName] != DBNull.Value)
            {
                server.DspName = dr[ServersColumnDspName].ToString();
            }
            server.HostName = dr[ServersColumnServerHostName].ToString();
            if (dr[ServersColumnServerPort] != DBNull.Value)
            {
                server.Port = (int)dr[ServersColumnServerPort];
            }
            if (dr[ServersColumnIisVersion] != DBNull.Value)
            {
                server.IISVersion = dr[ServersColumnIisVersion].ToString();
            }
            server.Name = dr[ServersColumnServerName].ToString();
            if (dr[ServersColumnOSVersion] != DBNull.Value)
            {
                server.Os = dr[ServersColumnOSVersion].ToString();
            }

            server.Status = (ServerStatus)(int)(byte)dr[ServersColumnServerStatus];
            server.LastStatus = (ServerStatus)(int)(byte)dr[ServersColumnServerLastStatus];

            if (dr[ServersColumnLastAuditQuery] != DBNull.Value)
            {
                server.LastAuditQuery = (long)dr[ServersColumnLastAuditQuery];
            }
            if (DBNull.Value != dr[ServersColumnUpdateIsAvailable])
            {
                server.UpdateIsAvailable = (bool)dr[ServersColumnUpdateIsAvailable];
            }
            if (DBNull.Value != dr[ServersColumnUpdateTitle])
            {
                server.UpdateTitle = dr[ServersColumnUpdateTitle].ToString();
            }
            if (DBNull.Value != dr[ServersColumnUpdateDescription])
            {
                server.UpdateDescription = dr[ServersColumnUpdateDescription].ToString();
            }
            if (DBNull.Value != dr[ServersColumnUpdateInstallStatus])
            {
                server.UpdateInstallStatus = (bool)dr[ServersColumnUpdateInstallStatus];
            }
            if (DBNull.Value != dr[ServersColumnUpdateInstallFailureDescription])
            {
                server.UpdateInstallFailureDescription = dr[ServersColumnUpdateInstallFailureDescription].ToString();
            }
            if (DBNull.Value != dr[ServersColumnDotDefenderLicenseExpire])
            {
                server.DotDefenderExpire = (long)dr[ServersColumnDotDefenderLicenseExpire];
            }
            else
            {
                // -1 marks a server whose license expiry column is NULL.
                server.DotDefenderExpire = -1;
            }
            if (DBNull.Value != dr[ServersColumnLastUpdateCheckResult])
            {
                // Unboxes the stored bool straight into the nullable property; NULL rows leave the
                // property at its prior value.
                server.LastUpdateCheckResult = (bool?)dr[ServersColumnLastUpdateCheckResult];
            }
            if (DBNull.Value != dr[ServersColumnLastUpdateCheckFailureDescription])
            {
                server.LastUpdateCheckFailureDescription = dr[ServersColumnLastUpdateCheckFailureDescription].ToString();
            }
            if (DBNull.Value != dr[ServersColumnLastUpdateCheckDate])
            {
                server.LastUpdateCheckDate = (long)dr[ServersColumnLastUpdateCheckDate];
            }
            if (DBNull.Value != dr[ServersColumnNextUpdateCheckDate])
            {
                server.NextUpdateCheckDate = (long)dr[ServersColumnNextUpdateCheckDate];
            }
            if (DBNull.Value != dr[ServersColumnUpdateDownloadUrl])
            {
                server.UpdateDownloadUrl = dr[ServersColumnUpdateDownloadUrl].ToString();
            }
            if (DBNull.Value != dr[ServersColumnUpdateInstallDate])
            {
                server.UpdateInstallDate = (long)dr[ServersColumnUpdateInstallDate];
            }
            if (dr[ServersColumnServerType] != DBNull.Value)
            {
                server.ServerType = (ServerType)(int)(byte)dr[ServersColumnServerType];
            }
            server.DefaultNotificationUsages = (DefaultNotificationUsages)(int)dr[ServersColumnDefaultNotificationUsages];

            // A DBNull value is not null, so it passes this test, and its ToString gives an empty
            // string.
            if (dr[ServersColumnLastAttackEventsReferenceID] != null)
            {
                server.LastAttackEventsReferenceID = dr[ServersColumnLastAttackEventsReferenceID].ToString();
            }

            if (DBNull.Value != dr[ServersColumnLastAttackEventsQuery])
            {
                server.LastAttackEventsQuery = (long)dr[ServersColumnLastAttackEventsQuery];
            }

            // A DBNull value falls to the else branch and is stored as -1.
            if (dr[ServersColumnAttackEventsMaxResponseSize] != DBNull.Value)
            {
                server.AttackEventsMaxResponseSize = (int)dr[ServersColumnAttackEventsMaxResponseSize];
            }
            else
            {
                server.AttackEventsMaxResponseSize = -1;
            }

            // Repeats the earlier expiry read; a NULL leaves the -1 set above in place.
            if (dr[ServersColumnDotDefenderLicenseExpire] != DBNull.Value)
            {
                server.DotDefenderExpire = (long)dr[ServersColumnDotDefenderLicenseExpire];
            }

            if (dr[ServersColumnDotDefenderLicenseType] != DBNull.Value)
            {
                server.DotDefenderLicenseType = dr[ServersColumnDotDefenderLicenseType].ToString();
            }
            else
            {
                // "Other" is the license type used when the column is NULL.
                server.DotDefenderLicenseType = "Other";
            }

            return server;
        }

        /// <summary>
        /// Builds a Task from Tasks columns; type_id is a tinyint, so it is unboxed as byte and
        /// then passed as a TaskType to the constructor. The nullable columns notification_date and
        /// last_run leave their properties unset when NULL; every other column is cast directly and
        /// throws on NULL.
        /// </summary>
        private static Task PopulateTaskFromDataReader(SqlDataReader dr)
        {
            Task task = new Task((TaskType)(int)(byte)dr["type_id"]);
            task.Id = (int)dr["task_id"];
            task.Enabled = (bool)dr["enabled"];
            if (dr["notification_date"] != DBNull.Value)
            {
                task.NotificationDate = (long)dr["notification_date"];
            }
            task.NotificationEnabled = (bool)dr["notification_enabled"];
            task.NotificationStatus = (NotificationStatusType)(int)(byte)dr["notification_status"];
            task.SchedlueEvery = (int)dr["schedule_every_minutes"];
            if (dr["last_run"] != DBNull.Value)
            {
                task.LastRun = (long)dr["last_run"];
            }
            task.Force = (bool)dr["force"];

            return task;
        }

        /// <summary>
        /// Reads the NotificationProfiles columns that GetServerTasks adds to each Tasks row;
        /// priority_id is a tinyint unboxed as byte before the enum cast. NULL text columns become
        /// empty strings through DBNull.ToString.
        /// </summary>
        private static NotificationProfile PopulateNotificationProfileFromDataReader(SqlDataReader dr)
        {
            NotificationProfile notification = new NotificationProfile();
            notification.Id = (int)dr["notification_id"];
            notification.To = dr["email_to"].ToString();
            notification.From = dr["email_from"].ToString();
            notification.Subject = dr["email_subject"].ToString();
            notification.Priority = (EmailPriority)(int)(byte)dr["priority_id"];
            notification.SendAsAttachment = (bool)dr["send_as_attachment"];
            return notification;
        }

        /// <summary>
        /// Maps one attack-event row; the date column is named by AuditHistoryColumnDate and the
        /// DSP name by the Servers column constant, so the reader must expose those names. Text
        /// columns without a DBNull check become empty strings when NULL, and numeric ones throw.
        /// </summary>
        private static AttackEvent PopulateAttackEventFromDataReader(SqlDataReader dr)
        {
            AttackEvent attackEvent = new AttackEvent();
            attackEvent.ServerId = (int)dr["server_id"];
            attackEvent.Date = (long)dr[AuditHistoryColumnDate];
            attackEvent.GmtDiff = (int)dr["gmt_diff"];
            attackEvent.MatchStart = (int)dr["match_start"];
            attackEvent.MatchEnd = (int)dr["match_end"];
            attackEvent.Category = dr["category"].ToString();
            attackEvent.SubCategory = dr["sub_category"].ToString();
            attackEvent.Policy = (PolicyType)(int)(byte)dr["policy"];
            attackEvent.ClientIPAddress = dr["client_ip_address"].ToString();
            // The port is parsed from its text form, so it works for either a numeric or a text
            // column. A NULL port yields empty text, which int.Parse rejects with a
            // FormatException.
            attackEvent.ClientPort = int.Parse(dr["client_port"].ToString());
            attackEvent.RequestMethod = (RequestMethodType)(int)(byte)dr["request_method_id"];
            if (dr[ServersColumnDspName] != DBNull.Value)
            {
                attackEvent.DspName = dr[ServersColumnDspName].ToString();
            }
            attackEvent.HostName = dr["host_name"].ToString();
            attackEvent.DestUrl = dr["dest_url"].ToString();
            attackEvent.MatchedPattern = dr["matched_pattern"].ToString();
            attackEvent.ReferenceId = dr["reference_id"].ToString();
            attackEvent.ErrorString = dr["error_string"].ToString();
            attackEvent.HttpHeaders = dr["http_header"].ToString();

            if (dr["text_data"] != DBNull.Value)
            {
                attackEvent.TextData = dr["text_data"].ToString();
            }

            if (dr["severity"] != DBNull.Value)
            {
                attackEvent.Severity = (int)dr["severity"];
            }
            return attackEvent;
        }

        /// <summary>
        /// Site.Name is taken from the row's host_name and Site.Hostname from the server name
        /// column; either one becomes an empty string when NULL. server_id is required.
        /// </summary>
        private static Site PopulateSiteFromDataReader(SqlDataReader dr)
        {
            Site site = new Site();
            if (dr["host_name"] != DBNull.Value)
            {
                site.Name = dr["host_name"].ToString();
            }
            else
            {
                site.Name = "";
            }

            if (dr[ServersColumnServerName] != DBNull.Value)
            {
                site.Hostname = dr[ServersColumnServerName].ToString();
            }
            else
            {
                site.Hostname = "";
            }
            site.ServerID = (int)dr["server_id"];
            return site;
        }

        /// <summary>
        /// Server id and Amount are parsed from text, so the columns may be any numeric type whose
        /// value fits in an int, such as a COUNT result. NULL columns leave the defaults in place.
        /// </summary>
        private static ServerAttacksSummary PopulateServerAttacksSummaryFromDataReader(SqlDataReader dr)
        {
            ServerAttacksSummary summary = new ServerAttacksSummary();
            if (dr["server_id"] != DBNull.Value)
            {
                summary.ServerID = int.Parse(dr["server_id"].ToString());
            }
            if (dr[ServersColumnServerName] != DBNull.Value)
            {
                summary.ServerName = dr[ServersColumnServerName].ToString();
            }
            if (dr["Amount"] != DBNull.Value)
            {
                summary.Amount = int.Parse(dr["Amount"].ToString());
            }
            return summary;
        }

        /// <summary>
        /// Returns the client IP as text, or an empty string when the column is NULL.
        /// </summary>
        private static string PopulateClientIPFromDataReader(SqlDataReader dr)
        {
            if (dr["client_ip_address"] != DBNull.Value)
            {
                return dr["client_ip_address"].ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Amount is parsed as a long, so counts above int.MaxValue still fit here, unlike the
        /// int-based summaries.
        /// </summary>
        private static ClientIPAttacksSummary PopulateClientIPAttacksSummaryFromDataReader(SqlDataReader dr)
        {
            ClientIPAttacksSummary summary = new ClientIPAttacksSummary();
            if (dr["Amount"] != DBNull.Value)
            {
                summary.AttacksAmount = long.Parse(dr["Amount"].ToString());
            }
            if (dr["client_ip_address"] != DBNull.Value)
            {
                summary.IP = dr["client_ip_address"].ToString();
            }
            return summary;
        }
        /// <summary>
        /// The server id comes from the caller rather than the row, because the site-level query
        /// only returns Site and Amount.
        /// </summary>
        private static SiteAttacksSummary PopulateSiteAttacksSummaryFromDataReader(SqlDataReader dr, int server_id)
        {
            SiteAttacksSummary summary = new SiteAttacksSummary();
            summary.ServerID = server_id;
            if (dr["Site"] != DBNull.Value)
            {
                summary.SiteName = dr["Site"].ToString();
            }
            if (dr["Amount"] != DBNull.Value)
            {
                summary.Amount = int.Parse(dr["Amount"].ToString());
            }


            return summary;
        }
        /// <summary>
        /// Amount is cast straight to int, so the column must be an int and not NULL. The server id
        /// and site come from the caller.
        /// </summary>
        private static CategoryAttacksSummary PopulateCategoryAttacksSummaryFromDataReader(SqlDataReader dr, int serverID, string siteName)
        {
            CategoryAttacksSummary summary = new CategoryAttacksSummary();
            summary.ServerID = 0;
            if (dr["Category"] != DBNull.Value)
            {
                summary.Category = dr["Category"].ToString();
            }
            else
            {
                summary.Category = "";
            }
            summary.Amount = (int)dr["Amount"];
            summary.ServerID = serverID;
            summary.Site = siteName;



            return summary;
        }
        /// <summary>
        /// Reading a column the query did not select makes SqlDataReader throw
        /// IndexOutOfRangeException. The empty catch lets rows without server_id or host_name still
        /// yield a summary with ServerID 0 and no Site. Any later column is also skipped if an
        /// earlier one is missing.
        /// </summary>
        private static CategoryAttacksSummary PopulateCategoryAttacksSummaryFromDataReader(SqlDataReader dr)
        {
            CategoryAttacksSummary summary = new CategoryAttacksSummary();
            summary.ServerID = 0;
            if (dr["Category"] != DBNull.Value)
            {
                summary.Category = dr["Category"].ToString();
            }
            else
            {
                summary.Category = "";
            }
            summary.Amount = (int)dr["Amount"];
            try
            {
                if (dr["server_id"] != DBNull.Value)
                {
                    summary.ServerID = (int)dr["server_id"];
                }
                if (dr["host_name"] != DBNull.Value)
                {
                    summary.Site = dr["host_name"].ToString();
                }
            }
            catch (Exception) { }



            return summary;
        }
        /// <summary>
        /// Each server row triggers a site-level query through m_Instance, which in turn loads
        /// categories and then attack events, so one summary builds a server, site, category and
        /// event tree with one query per nested row.
        /// </summary>
        private static ServerAttacksDetailedSummary PopulateServerAttacksDetailedSummaryFromDataReader(SqlDataReader dr, long start_date, long end_time, AttackCategory[] categories, int severity)
        {
            ServerAttacksDetailedSummary summary = new ServerAttacksDetailedSummary();
            if (dr["server_id"] != DBNull.Value)
            {
                summary.ServerID = int.Parse(dr["server_id"].ToString());
            }
            if (dr[ServersColumnServerName] != DBNull.Value)
            {
                summary.ServerName = dr[ServersColumnServerName].ToString();
            }
            if (dr["Amount"] != DBNull.Value)
            {
                summary.Amount = int.Parse(dr["Amount"].ToString());
            }
            // end_time equal to long.MaxValue means the range has no end, so the overload without
            // an end date is used.
            if (end_time != long.MaxValue)
            {
                summary.SitesSummaries = m_Instance.GetSitesAttacksDetailedSummaries(summary.ServerID, start_date, end_time, categories, severity);
            }
            else
            {
                summary.SitesSummaries = m_Instance.GetSitesAttacksDetailedSummaries(summary.ServerID, start_date, categories, severity);
            }
            return summary;
        }
        /// <summary>
        /// The site name read from the row is passed on to the category query, which fills
        /// AttacksCategories for this server and site.
        /// </summary>
        private static SiteAttacksDetailedSummary PopulateSiteAttacksDetailedSummaryFromDataReader(SqlDataReader dr, int server_id, long start_date, long end_time, AttackCategory[] categories, int severity)
        {
            SiteAttacksDetailedSummary summary = new SiteAttacksDetailedSummary();
            summary.ServerID = server_id;
            if (dr["Site"] != DBNull.Value)
            {
                summary.SiteName = dr["Site"].ToString();
            }
            if (dr["Amount"] != DBNull.Value)
            {
                summary.AttacksAmount = int.Parse(dr["Amount"].ToString());
            }
            summary.AttacksCategories = m_Instance.GetCategoryAttacksDetailedSummaries(summary.ServerID, summary.SiteName, start_date, end_time, categories, severity);

            return summary;
        }
        /// <summary>
        /// Wraps the Category column in an AttackCategory, using an empty name for NULL.
        /// </summary>
        private static AttackCategory PopulateCategoryFromDataReader(SqlDataReader dr)
        {
            AttackCategory cat = new AttackCategory();
            if (dr["Category"] != DBNull.Value)
            {
                cat.CategoryName = dr["Category"].ToString();
            }
            else
            {
                cat.CategoryName = "";
            }
            return cat;
        }
        /// <summary>
        /// Loads attack events for each category row with severity -1. The catch covers both the
        /// optional columns and the event query, so any failure leaves Attacks unset while the
        /// counts stay filled.
        /// </summary>
        private static CategoryAttacksDetailedSummary PopulateCategoryAttacksDetailedSummaryFromDataReader(SqlDataReader dr, long start_date, long end_time)
        {
            CategoryAttacksDetailedSummary summary = new CategoryAttacksDetailedSummary();
            summary.ServerID = 0;
            if (dr["Category"] != DBNull.Value)
            {
                summary.Category = dr["Category"].ToString();
            }
            else
            {
                summary.Category = "";
            }
            summary.Amount = (int)dr["Amount"];
            try
            {
                if (dr["server_id"] != DBNull.Value)
                {
                    summary.ServerID = (int)dr["server_id"];
                }
                if (dr["host_name"] != DBNull.Value)
                {
                    summary.Site = dr["host_name"].ToString();
                }
                if (end_time != long.MaxValue)
                {
                    summary.Attacks = m_Instance.GetServerAttackEvents(summary.ServerID, summary.Site, summary.Category, start_date, end_time, -1);
                }
                else
                {
                    summary.Attacks = m_Instance.GetServerAttackEvents(summary.ServerID, summary.Site, summary.Category, start_date, -1);
                }
            }
            catch (Exception) { }



            return summary;
        }
        /// <summary>
        /// The server and site come from the caller. The catch covers only the event lookup, so a
        /// failing query leaves Attacks unset but keeps Category and Amount; end_time equal to
        /// long.MaxValue selects the open-ended overload.
        /// </summary>
        private static CategoryAttacksDetailedSummary PopulateCategoryAttacksDetailedSummaryFromDataReader(SqlDataReader dr, int server_id, string site_name,
            long start_date, long end_time, int severity)
        {
            CategoryAttacksDetailedSummary summary = new CategoryAttacksDetailedSummary();
            summary.ServerID = 0;
            if (dr["Category"] != DBNull.Value)
            {
                summary.Category = dr["Category"].ToString();
            }
            else
            {
                summary.Category = "";
            }
            summary.Amount = (int)dr["Amount"];
            summary.ServerID = server_id;
            summary.Site = site_name;
            try
            {
                if (end_time != long.MaxValue)
                {
                    summary.Attacks = m_Instance.GetServerAttackEvents(summary.ServerID, summary.Site, summary.Category, start_date, end_time, severity);
                }
                else
                {
                    summary.Attacks = m_Instance.GetServerAttackEvents(summary.ServerID, summary.Site, summary.Category, start_date, severity);
                }
            }
            catch (Exception) { }



            return summary;
        }

        private static OperatingSystem IntToOperatingSystem(int value)
        {
            return new OperatingSystem(PlatformID.Win32NT, new Version(5, 1));
        }

        #endregion

        #region Conversion Methods
        /// <summary>
        /// Turns a bool into the 1 or 0 that SQL bit columns take when values are inlined into
        /// query text.
        /// </summary>
        private static int BoolToBit(bool value)
        {
            if (value)
                return 1;
            else
                return 0;
        }

        /// <summary>
        /// A missing date becomes the unquoted SQL keyword NULL; any other date becomes a quoted
        /// literal. In a .NET custom format, "/" and ":" are replaced by the current culture's date
        /// and time separators, so the text depends on the thread culture.
        /// </summary>
        private static string DateTimeToString(DateTime? date)
        {
            if (!date.HasValue)
                return "NULL";
            DateTime dYear = (DateTime)date;

            return "'" + dYear.ToString("yyyy/MM/dd HH:mm:ss") + "'";
        }

        #endregion

        #region DataBase Utilities Methods
        /// <summary>
        /// Succeeds quietly if a connection can be opened. A SqlException is mapped by the static
        /// throwDalException. The constructor runs outside the try, so a malformed connection
        /// string throws its own exception before any connection attempt.
        /// </summary>
        public static void TestConnection(string connectionString)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            try
            {
                connection.Open();
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx, connectionString);
            }
            finally
            {
                connection.Close();
            }
        }

        public static Status GetDatabaseServerStatus(string connectionString)
        {
            // Every occurrence of DATABASE_NAME in the string is replaced with master, so this
            // tests the server itself even when the application database is missing.
            return GetStatus(connectionString.Replace(DATABASE_NAME, "master"));
        }

        public static Status GetDatabaseStatus(string connectionString)
        {
            return GetStatus(connectionString);
        }

        /// <summary>
        /// Any exception, including a malformed string or a DalException from TestConnection, is
        /// reported as Unavailable. Both paths assign a value, so NA is never returned.
        /// </summary>
        private static Status GetStatus(string connectionString)
        {
            Status status = Status.NA;
            try
            {
                TestConnection(connectionString);
                status = Status.Available;
            }
            catch (Exception)
            {
                status = Status.Unavailable;
            }
            return status;
        }

        /// <summary>
        /// 18456 is the SQL Server error number for a failed login. Every path throws, so callers
        /// can treat a call to this method as ending the block.
        /// </summary>
        internal static void throwDalException(SqlException sqlEx, string connectionString)
        {
            int errorCode = sqlEx.Number;
            switch (errorCode)
            {
                case 18456:
                    throw new DalLoginFailException("Failed to init Dal. Reason: Login failed.", sqlEx);
                default:
                    // The server-not-found case is detected by the message prefix, which is
                    // English text (Mono's client shows the name of that text, Snix_Connect). A
                    // localized client message falls through to the generic DalException.
                    if (sqlEx.Message.StartsWith("An error has occurred while establishing a connection to the server") || sqlEx.Message.StartsWith("Snix_Connect"))
                    {
                        throw new DalCannotFindServerException("Failed to init Dal. Reason: Error locating server.", sqlEx);
                    }
                    throw new DalException("Unknown error. Code: " + sqlEx.Number, sqlEx);

            }
        }

        /// <summary>
        /// Applies the same mapping as the static overload, without taking a connection string.
        /// </summary>
        internal void throwDalException(SqlException sqlEx)
        {
            int errorCode = sqlEx.Number;
            switch (errorCode)
            {
                case 18456:
                    throw new DalLoginFailException("Failed to init Dal. Reason: Login failed.", sqlEx);
                default:
                    if (sqlEx.Message.StartsWith("An error has occurred while establishing a connection to the server") || sqlEx.Message.StartsWith("Snix_Connect"))
                    {
                        throw new DalCannotFindServerException("Failed to init Dal. Reason: Error locating server.", sqlEx);
                    }
                    throw new DalException("Unknown error. Code: " + sqlEx.Number, sqlEx);

            }


        }

        /// <summary>
        /// Appends a bracketed column name, its definition and a trailing comma.
        /// </summary>
        private void AddColumnDefinition(StringBuilder buffer, string name, string definition)
        {
            buffer.AppendFormat(" [{0}] {1},", name, definition);
        }

        /// <summary>
        /// Leaves out the trailing comma, so the last column of a list ends cleanly.
        /// </summary>
        private void AddColumnDefinitionLast(StringBuilder buffer, string name, string definition)
        {
            buffer.AppendFormat(" [{0}] {1}", name, definition);
        }

        /// <summary>
        /// Returns null for null or empty input. Otherwise single and double quotes are replaced
        /// with HTML numeric character references, so O'Brien becomes O&amp;#39;Brien and the quote
        /// never reaches the SQL text.
        /// </summary>
        private static string PrepareSql(string sql)
        {
            if (string.IsNullOrEmpty(sql))
                return null;
            sql = sql.Replace("\'", "&#39;");
            sql = sql.Replace("\"", "&#34;");
            return sql;
        }
        #endregion
        #region Connection Methods
        public string GetConnectionString()
        {
            return m_ConnectionString;
        }
        #endregion

        #region Account

        /// <summary>
        /// Add the given Account to the database.
        /// </summary>
        /// <param name="account">The Account to add.</param>
        /// <returns>true if the action performed.</returns>
        /// <exception cref="DalNotInitializedException">
        /// When executing the method before Init().
        /// </exception>
        /// <exception cref="DalException">
        /// Unknown.
        /// </exception> 


        public bool AddAccount(Account account)
        {
            // Never set to false, so the method either returns true or throws.
            bool isOperationSucceed = true;

            throwIfNotInitialized();

            SqlConnection connection = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                // Inserts the account and its related email and site rows inside one transaction.
                AddAccount(account, transaction, connection);
                transaction.Commit();
            }
            catch (SqlException sqlEx)
            {
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch { }
                }
                throwDalException(sqlEx);
            }
            finally
            {
                connection.Close();
            }

            return isOperationSucceed;
        }
        #endregion

        #region TemplateMethods

        /// <summary>
        /// Add the given Template to the database.
        /// </summary>
        /// <param name="template">The Template to add.</param>
        /// <returns>true if the action performed.</returns>
        /// <exception cref="DalNotInitializedException">
        /// When executing the method before Init().
        /// </exception>
        /// <exception cref="DalException">
        /// Unknown.
        /// </exception> 


        public bool AddTemplate(Template template)
        {
            // Never set to false, so the method either returns true or throws.
            bool isOperationSucceed = true;

            throwIfNotInitialized();

            SqlConnection connection = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {

                connection.Open();
                transaction = connection.BeginTransaction();
                AddTemplate(template, transaction, connection);
                transaction.Commit();
            }
            catch (SqlException sqlEx)
            {
                if (transaction != null)
                {
                    try
                    {
                        transaction.Rollback();
                    }
                    catch { }
                }
                throwDalException(sqlEx);
            }
            finally
            {
                connection.Close();
            }

            return isOperationSucceed;
        }

        /// <summary>
        /// Inserts one Templates row with parameters and stores the new identity in template.Id.
        /// Concatenating with "" turns each value into a string, and a null into an empty string.
        /// Header colors are stored as the XML that Template.GetXmlFromColor produces.
        /// </summary>
        private void AddTemplate(Template template, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder queryBuffer = new StringBuilder("INSERT INTO Templates");

            queryBuffer.AppendFormat(" ({0}", TemplateColumnTemplateName);
            queryBuffer.AppendFormat(", {0}", TemplateColumnTemplateHeader1);
            queryBuffer.AppendFormat(", {0}", TemplateColumnTemplateHeader2);
            queryBuffer.AppendFormat(", {0}", TemplateColumnTemplateEvents);
            queryBuffer.AppendFormat(", {0}", TemplateColumnTemplateLogo);
            queryBuffer.AppendFormat(", {0}", TemplateColumnTemplateSeverity);

            queryBuffer.Append(")");
            queryBuffer.Append(" VALUES ( @Name");
            queryBuffer.Append(" ,@Header1");
            queryBuffer.Append(" ,@Header2");
            queryBuffer.Append(" ,@Events");
            queryBuffer.Append(" ,@Logo");
            queryBuffer.Append(" ,@Severity");

            // SCOPE_IDENTITY returns the identity created by this INSERT in the same scope, and
            // ExecuteScalar returns it as the command's first value.
            queryBuffer.Append("); SELECT SCOPE_IDENTITY()");
            SqlCommand command = new SqlCommand(queryBuffer.ToString(), connection, transaction);
            command.Parameters.AddWithValue("@Name", "" + template.Name);
            command.Parameters.AddWithValue("@Header1", "" + Template.GetXmlFromColor(template.Header1));
            command.Parameters.AddWithValue("@Header2", "" + Template.GetXmlFromColor(template.Header2));
            command.Parameters.AddWithValue("@Events", "" + template.Events);
            command.Parameters.AddWithValue("@Logo", "" + template.Logo);
            command.Parameters.AddWithValue("@Severity", "" + template.Severity);

            object obj = command.ExecuteScalar();
            if (obj == null)
            {
                throw new DalException("Failed to insert Template into database");
            }
            // SCOPE_IDENTITY yields a decimal, so the id is parsed from its text form.
            template.Id = int.Parse(obj.ToString());
        }

        #endregion TemplateMethods

        #region AccountMethods

        /// <summary>
        /// Inserts the Accounts row with parameters and reads its identity in the same batch. The
        /// new AccountID is assigned before the email and site inserts, which run on the same
        /// connection and transaction. A SqlException from any of these steps reaches the public
        /// AddAccount, which rolls back the whole account.
        /// </summary>
        private void AddAccount(Account account, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder queryBuffer = new StringBuilder("INSERT INTO Accounts");

            queryBuffer.AppendFormat(" ({0}", AccountsColumn_AccountName);
            queryBuffer.AppendFormat(", {0}", AccountColumn_AccountSchedulingTime);
            queryBuffer.AppendFormat(", {0}", AccountColumn_AccountLastTime);

            queryBuffer.Append(")");
            queryBuffer.Append(" VALUES ( @Name");
            queryBuffer.Append(" ,@SchedulingTime");
            queryBuffer.Append(" ,@LastTime");
            queryBuffer.Append("); SELECT SCOPE_IDENTITY()");
            SqlCommand command = new SqlCommand(queryBuffer.ToString(), connection, transaction);
            command.Parameters.AddWithValue("@Name", "" + account.Name);
            command.Parameters.AddWithValue("@SchedulingTime", "" + account.SchedulingTime);
            command.Parameters.AddWithValue("@LastTime", "" + account.LastTime);

            object obj = command.ExecuteScalar();
            if (obj == null)
            {
                throw new DalException("Failed to insert Account into database");
            }
            account.AccountID = int.Parse(obj.ToString());
            // Runs only after AccountID holds the new identity, so the related email and site rows
            // are written for this account.
            AddAccountEmails(account, connection, transaction);
            AddAccountSites(account, connection, transaction);
        }

        #endregion AccountMethods
    }
}
