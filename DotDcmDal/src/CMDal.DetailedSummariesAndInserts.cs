/*
 * Gives the data layer its read queries over AttackEvents, its maintenance deletes, and the insert
 * and update statements for servers, tasks, notification profiles and attack events. Each public
 * method builds its SQL, opens a new SqlConnection from m_ConnectionString, maps rows through the
 * Populate* helpers and closes the connection in finally. SqlExceptions are passed to
 * throwDalException. The private Add* and Update* helpers instead run on a connection and
 * transaction that the caller has already opened, and the caller commits or rolls back. A new
 * server flows through AddServer, then AddTask for each task, then AddNotificationProfile, which
 * reuses a matching profile or calls AddNotification.
 */
namespace DotDcmDal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;

    using DotDcmBusinessObjects;
    using DotDcmBusinessObjects.Enums;
    using DotDcmLib;
    using Utility = DotDcmLib.Utility;

    /// <summary>
    ///  Simple data access layer to handle the AttackEvent objects.
    /// </summary>
    public partial class CMDal
    {
        #region Functions

        /// <summary>
        /// Counts attack events per category over the inclusive range start_date to end_date, on
        /// the same long scale as the date column, leaving out 'License Check' rows. It returns one
        /// summary per category that has at least one event, so a category with no events is absent
        /// rather than reported as zero. An empty range gives an empty list.
        /// </summary>
        public List<CategoryAttacksDetailedSummary> GetCategoryAttacksDetailedSummaries(long start_date, long end_date)
        {
            List<CategoryAttacksDetailedSummary> attacksDetailedSummary = new List<CategoryAttacksDetailedSummary>();
            // BETWEEN includes both ends, so an event stamped exactly at end_date is counted.
            string sql = string.Format("SELECT category Category, count(*) Amount FROM AttackEvents WHERE date between {0} and {1} and category <> 'License Check' group by category", start_date, end_date);

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                // ExecuteReader opens sqlConnection itself; the connection must stay open while
                // rows are read and is closed only in finally.
                reader = ExecuteReader(sql, sqlConnection);
                while (reader.Read())
                {
                    CategoryAttacksDetailedSummary summary = PopulateCategoryAttacksDetailedSummaryFromDataReader(reader, start_date, end_date);
                    attacksDetailedSummary.Add(summary);
                }
            }
            catch (SqlException sqlEx)
            {
                // SqlExceptions are converted by throwDalException; any other exception is
                // rethrown by the next clause.
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    // reader is still null when ExecuteReader threw before returning, and the
                    // empty catch absorbs the resulting exception so it does not replace the one
                    // already propagating.
                    reader.Close();
                }
                catch { }
            }

            return attacksDetailedSummary;
        }

        /// <summary>
        /// Per-site variant: counts events for one server and host name whose date is strictly
        /// greater than start_date, with no upper bound, again leaving out 'License Check'.
        /// </summary>
        public List<CategoryAttacksDetailedSummary> GetCategoryAttacksDetailedSummaries(int serverID, string siteName, long start_date)
        {
            List<CategoryAttacksDetailedSummary> attacksDetailedSummary = new List<CategoryAttacksDetailedSummary>();
            // server_id and start_date are numbers formatted into the text, while the host name is
            // sent through the @siteName parameter.
            string sql = string.Format("SELECT category Category, count(*) Amount FROM AttackEvents WHERE date > {0} and server_id = {1} and host_name = @siteName and category <> 'License Check' group by category", start_date, serverID);

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                // A null siteName is sent as the empty string, which matches events stored with an
                // empty host_name, since AddAttackEvent writes '' when HostName is missing.
                reader = ExecuteReader(sql, sqlConnection, new SqlParameter("@siteName", (object)siteName ?? string.Empty));
                while (reader.Read())
                {
                    // The query has no upper date bound, so long.MaxValue is passed as the end of
                    // the window. Severity is passed as -1, the value the filtered overload below
                    // treats as no severity filter.
                    CategoryAttacksDetailedSummary summary = PopulateCategoryAttacksDetailedSummaryFromDataReader(reader, serverID, siteName, start_date, long.MaxValue, -1);
                    attacksDetailedSummary.Add(summary);
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return attacksDetailedSummary;
        }

        /// <summary>
        /// Most general variant: inclusive date range, one server and host, an optional list of
        /// categories and an optional minimum severity. Parameters are gathered in a list so that
        /// each category name gets its own placeholder.
        /// </summary>
        public List<CategoryAttacksDetailedSummary> GetCategoryAttacksDetailedSummaries(int serverID, string siteName, long start_date, long end_date, AttackCategory[] categories, int severity) {
            List<CategoryAttacksDetailedSummary> attacksDetailedSummary = new List<CategoryAttacksDetailedSummary>();
            string sql = string.Format("SELECT category Category, count(*) Amount FROM AttackEvents WHERE date between {0} and {1} and server_id = {2} and host_name = @siteName ", start_date, end_date, serverID);
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@siteName", (object)siteName ?? string.Empty));
            // With a category list, only those names are matched and 'License Check' is not
            // excluded. With null, every category except 'License Check' is counted.
            if (categories != null) {
                StringBuilder category_where = new StringBuilder("");
                foreach (AttackCategory category in categories) {
                    if (category_where.Length != 0) {
                        // The separator goes before every term except the first, so terms join as
                        // "a or b or c".
                        category_where.Append("or ");
                    }
                    // Placeholder names come from the current parameter count, so they stay
                    // unique. @siteName sits at index 0, so categories A and B become @category1
                    // and @category2, giving " and (category=@category1 or category=@category2 )
                    // ".
                    string parameterName = "@category" + parameters.Count;
                    category_where.AppendFormat("category={0} ", parameterName);
                    parameters.Add(new SqlParameter(parameterName, (object)category.CategoryName ?? string.Empty));
                }
                sql += String.Format(" and ({0}) ", category_where.ToString());
            } else {
                sql += " and category <> 'License Check' ";
            }

            // -1 disables the filter. Any other value keeps rows at or above it; for example, 3
            // appends " and severity >= 3 ".
            if (severity != -1) {
                sql += String.Format(" and severity >= {0} ", severity);
            }

            // The group by has to come last, after every optional WHERE term has been appended.
            sql += " group by category";

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;
            try {
                // The array holds @siteName followed by one parameter per category, in the same
                // order as the placeholders.
                reader = ExecuteReader(sql, sqlConnection, parameters.ToArray());
                while (reader.Read()) {
                    CategoryAttacksDetailedSummary summary = PopulateCategoryAttacksDetailedSummaryFromDataReader(reader, serverID, siteName, start_date, end_date, severity);
                    attacksDetailedSummary.Add(summary);
                }
            } catch (SqlException sqlEx) {
                throwDalException(sqlEx);
            } catch (Exception ex) {
                throw ex;
            } finally {
                sqlConnection.Close();
                try {
                    reader.Close();
                } catch { }
            }

            return attacksDetailedSummary;
        }

        /// <summary>
        /// Returns each distinct client IP address in AttackEvents, leaving out 'License Check'
        /// rows. Grouping by the only selected column yields one row per address, in no guaranteed
        /// order.
        /// </summary>
        public List<string> GetAttackersSourceIPList()
        {
            List<string> attakcerSoruceIPList = new List<string>();
            string sql = "SELECT client_ip_address FROM AttackEvents where category <> 'License Check' group by client_ip_address";

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                reader = ExecuteReader(sql, sqlConnection);
                while (reader.Read())
                {
                    string clientIP = PopulateClientIPFromDataReader(reader);
                    attakcerSoruceIPList.Add(clientIP);
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return attakcerSoruceIPList;
        }

        /// <summary>
        /// Distinct client IPs in the inclusive range fromDate to toDate. The join keeps only
        /// events whose server row exists with deleted = 0, so events of deleted servers are
        /// ignored.
        /// </summary>
        public List<string> GetAttackersSourceIPList(long fromDate, long toDate)
        {
            List<string> attakcerSoruceIPList = new List<string>();
            string sql = string.Format("SELECT a.client_ip_address FROM AttackEvents a, Servers s where s.server_id = a.server_id and s.deleted = 0 and a.date between {0} and {1} and a.category <> 'License Check' group by a.client_ip_address", fromDate, toDate);

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                reader = ExecuteReader(sql, sqlConnection);
                while (reader.Read())
                {
                    string clientIP = PopulateClientIPFromDataReader(reader);
                    attakcerSoruceIPList.Add(clientIP);
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return attakcerSoruceIPList;
        }

        /// <summary>
        /// Same as the previous overload, further restricted to the single server serverId; it
        /// returns an empty list when that server is marked deleted.
        /// </summary>
        public List<string> GetAttackersSourceIPList(long fromDate, long toDate, int serverId)
        {
            List<string> attakcerSoruceIPList = new List<string>();
            string sql = string.Format("SELECT a.client_ip_address FROM AttackEvents a, Servers s where s.server_id = a.server_id and s.deleted = 0 and a.server_id = {0} and a.date between {1} and {2} and a.category <> 'License Check' group by a.client_ip_address", serverId, fromDate, toDate);

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                reader = ExecuteReader(sql, sqlConnection);
                while (reader.Read())
                {
                    string clientIP = PopulateClientIPFromDataReader(reader);
                    attakcerSoruceIPList.Add(clientIP);
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return attakcerSoruceIPList;
        }

        /// <summary>
        /// Distinct category names across all attack events except 'License Check', each turned
        /// into an AttackCategory by PopulateCategoryFromDataReader.
        /// </summary>
        public List<AttackCategory> GetAttackCategories()
        {
            List<AttackCategory> attakcerCategoryList = new List<AttackCategory>();
            string sql = "SELECT category Category FROM AttackEvents where category <> 'License Check' group by Category";

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                reader = ExecuteReader(sql, sqlConnection);
                while (reader.Read())
                {
                    AttackCategory category = PopulateCategoryFromDataReader(reader);
                    attakcerCategoryList.Add(category);
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return attakcerCategoryList;
        }

        /// <summary>
        /// Lists the distinct host names seen in one server's events, each paired with that
        /// server's name. Unlike the parameterless overload, it does not check the server's deleted
        /// flag.
        /// </summary>
        public List<Site> GetServerSites(int server_id)
        {
            List<Site> siteList = new List<Site>();
            // The correlated subquery fetches server_name for each group. "order by 1" sorts on
            // the first selected column, host_name, in ascending order.
            string sql = "select a.host_name, a.server_id, (select server_name from Servers where server_id = a.server_id) server_name from attackEvents a "
                        + String.Format("where server_id = {0} ", server_id) 
                        + "group by host_name,server_id order by 1 asc";

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            // Only SqlException is converted here; any other exception propagates unchanged.
            try {
                reader = ExecuteReader(sql, sqlConnection);
                Site site = null;
                while (reader.Read()) {
                    site = PopulateSiteFromDataReader(reader);
                    // Null results and sites with an empty Name are skipped; the parameterless
                    // overload below keeps empty names.
                    if (site != null && site.Name != "") {
                        siteList.Add(site);
                    }
                }
            }
            catch (SqlException sqlEx) {
                throwDalException(sqlEx);
            }
            finally {
                sqlConnection.Close();
                try {
                    reader.Close();
                }
                catch { }
            }

            return siteList;
        }

        /// <summary>
        /// Lists every distinct combination of server_id, host_name and server_name for servers not
        /// marked deleted, with no ordering. It keeps empty host names and does not exclude
        /// 'License Check' events.
        /// </summary>
        public List<Site> GetServerSites()
        {
            List<Site> siteList = new List<Site>();
            string sql = "select DISTINCT s.server_id, a.host_name, s.server_name from AttackEvents a, Servers s where s.deleted = 0 and a.server_id = s.server_id";

            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlDataReader reader = null;

            try
            {
                reader = ExecuteReader(sql, sqlConnection);
                Site site = null;
                while (reader.Read())
                {
                    site = PopulateSiteFromDataReader(reader);
                    if (site != null)
                    {
                        siteList.Add(site);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
                try
                {
                    reader.Close();
                }
                catch { }
            }

            return siteList;
        }

        /// <summary>
        /// Runs the given SQL text and returns the first result table that SqlDataAdapter fills. A
        /// statement that produces no result set leaves ds.Tables empty, so Tables[0] throws, and
        /// because that exception is not a SqlException it passes straight through.
        /// </summary>
        public DataTable ExecuteSqlDataTable(string sql)
        {
            DataTable dataTable = null;
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            DataSet ds = new DataSet();

            try
            {
                // Opening the connection before Fill makes Fill use it as it is; the finally block
                // then closes it.
                sqlConnection.Open();
                adapter.Fill(ds);
                dataTable = ds.Tables[0];
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }

            return dataTable;
        }

        /// <summary>
        /// Deletes events whose date lies from "from" to "to", both ends included. Each DateTime is
        /// first converted by Utility.DateTime2LongTimeT to the long scale stored in the date
        /// column.
        /// </summary>
        public void CleanAttackEvents(DateTime from, DateTime to)
        {
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);

            StringBuilder sqlBuilder = new StringBuilder("DELETE FROM AttackEvents");
            sqlBuilder.Append(" WHERE date BETWEEN ")
                    .Append(Utility.DateTime2LongTimeT(from))
                    .Append(" AND ")
                    .Append(Utility.DateTime2LongTimeT(to));

            SqlCommand cmd = new SqlCommand(sqlBuilder.ToString(), sqlConnection);
            // 600 seconds gives a large delete ten minutes instead of the default 30 seconds
            // before the command times out.
            cmd.CommandTimeout = 600;
            try
            {
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Deletes every event dated strictly before "to"; an event stamped exactly at "to" is
        /// kept.
        /// </summary>
        public void CleanAttackEvents(DateTime to)
        {
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);

            StringBuilder sqlBuilder = new StringBuilder("DELETE FROM AttackEvents");
            sqlBuilder.Append(" WHERE date < ")
                    .Append(Utility.DateTime2LongTimeT(to));

            SqlCommand cmd = new SqlCommand(sqlBuilder.ToString(), sqlConnection);
            cmd.CommandTimeout = 600;
            try
            {
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Deletes the toDelete events with the lowest attack_event_id values. A count above the
        /// number of rows removes all of them, and 0 removes none.
        /// </summary>
        public void CleanAttackEvents(long toDelete)
        {
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);

            // TOP inside the subquery picks the ids and the outer DELETE removes those rows;
            // toDelete is formatted into the text as a number.
            string sqlBuilder = string.Format("DELETE FROM AttackEvents WHERE attack_event_id in (SELECT TOP({0}) attack_event_id FROM AttackEvents ORDER BY attack_event_id)",
                                                  toDelete);

            SqlCommand cmd = new SqlCommand(sqlBuilder.ToString(), sqlConnection);
            // Same ten-minute timeout as the date-based deletes.
            cmd.CommandTimeout = 600;
            try
            {
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Deletes the toDelete audit histories with the lowest ids, their parameters first.
        /// </summary>
        public void CleanAudits(long toDelete)
        {
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);

            // AuditParams rows go first so that no parameter row is left pointing at a removed
            // history row. The first statement leaves AuditHistory untouched, so both TOP
            // subqueries select the same ids; for example, toDelete = 500 removes the 500 lowest
            // ids together with their parameters.
            string sql = "DELETE FROM AuditParams WHERE audit_history_id in (SELECT TOP(@ToDelete) id FROM AuditHistory ORDER BY id);"
                       + " DELETE FROM AuditHistory WHERE id in (SELECT TOP(@ToDelete) id FROM AuditHistory ORDER BY id)";

            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            // The single @ToDelete value feeds both statements in the batch.
            cmd.Parameters.AddWithValue("@ToDelete", toDelete);
            cmd.CommandTimeout = 600;
            try
            {
                sqlConnection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Checks that the server can be reached by opening, then closing, a connection to the
        /// master database, made by replacing DATABASE_NAME in the connection string. Any failure
        /// to open propagates to the caller, and the connection is closed either way.
        /// </summary>
        private void ConnectToServer()
        {
            string conString = m_ConnectionString.Replace(DATABASE_NAME, "master");
            SqlConnection sqlConnection = new SqlConnection(conString);

            try
            {
                sqlConnection.Open();
            }
            catch
            {
                throw;
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Asks master's sysdatabases whether the named database exists. SELECT 1 or SELECT 0
        /// yields an int, which the cast unboxes, so the result is true only when the scalar is
        /// exactly 1; a SqlException is rethrown as is.
        /// </summary>
        private bool DatabaseExists()
        {
            string sql = "IF EXISTS (SELECT dbid FROM sysdatabases WHERE name = 'dotDefenderCM') SELECT 1 ELSE SELECT 0";

            string conString = m_ConnectionString.Replace(DATABASE_NAME, "master");
            SqlConnection sqlConnection = new SqlConnection(conString);
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            bool returnValue = false;

            try
            {
                sqlConnection.Open();
                object obCount = cmd.ExecuteScalar();

                if ((obCount != null) && ((int)obCount == 1))
                {
                    returnValue = true;
                }
            }
            catch (SqlException)
            {
                throw;
            }
            finally
            {
                sqlConnection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Opens the given connection and runs a statement that returns no rows. Open throws if the
        /// connection is already open, so the caller must pass a closed connection and close it
        /// afterwards.
        /// </summary>
        private void ExecuteNonQuery(String sql, SqlConnection sqlConnection)
        {
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            sqlConnection.Open();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens the connection and returns a reader that works only while that connection stays
        /// open. This is why every caller reads all rows first and closes the connection in
        /// finally.
        /// </summary>
        private SqlDataReader ExecuteReader(String sql, SqlConnection sqlConnection)
        {
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);

            sqlConnection.Open();
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Same as the overload above with parameters attached. A call that passes no parameters
        /// binds to the two-argument overload, because C# prefers the non-params form.
        /// </summary>
        private SqlDataReader ExecuteReader(String sql, SqlConnection sqlConnection, params SqlParameter[] parameters)
        {
            SqlCommand cmd = new SqlCommand(sql, sqlConnection);
            cmd.Parameters.AddRange(parameters);

            sqlConnection.Open();
            return cmd.ExecuteReader();
        }

        #region SqlStatements

        /// <summary>
        /// Inserts one Servers row inside the caller's transaction and writes the generated
        /// identity back to server.Id, then inserts each of its tasks under that id. The column
        /// list and the VALUES list are built separately and must stay aligned: 15 columns and 15
        /// values, in the same order.
        /// </summary>
        private void AddServer(Server server, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder sql = new StringBuilder("INSERT INTO Servers");
            sql.AppendFormat(" ({0}", ServersColumnServerName);
            sql.AppendFormat(", {0}", ServersColumnServerHostName);
            sql.AppendFormat(", {0}", ServersColumnServerPort);
            sql.AppendFormat(", {0}", ServersColumnServerDescription);
            sql.AppendFormat(", {0}", ServersColumnDotDefenderPassword);
            sql.AppendFormat(", {0}", ServersColumnDotDefenderUserName);
            sql.AppendFormat(", {0}", ServersColumnDotDefenderDomain);
            sql.AppendFormat(", {0}", ServersColumnServerStatus);
            sql.AppendFormat(", {0}", ServersColumnServerLastStatus);
            sql.AppendFormat(", {0}", "deleted");
            sql.AppendFormat(", {0}", ServersColumnUseSsl);
            sql.AppendFormat(", {0}", ServersColumnServerType);
            sql.AppendFormat(", {0}", ServersColumnDefaultNotificationUsages);
            sql.AppendFormat(", {0}", ServersColumnAttackEventsMaxResponseSize);
            sql.AppendFormat(", {0}", ServersColumnLastAttackEventsReferenceID);
            sql.Append(")");

            sql.Append(" VALUES ( ");
            sql.Append("@ServerName");
            sql.Append(" ,");
            sql.Append("@ServerHostName");
            sql.Append(" ,");
            sql.Append("@ServerPort");
            sql.Append(" ,");
            sql.Append("@ServerDescription");

            // Password and user name are stored encrypted and only as a pair. If either is null or
            // empty, both columns get NULL.
            if (!string.IsNullOrEmpty(server.DotDefenderPassword) && !string.IsNullOrEmpty(server.DotDefenderUserName))
            {
                // The encrypted password comes before the user name here, matching the column
                // order above.
                sql.Append(" ,'" + EncryptionUtil.Encrypt(server.DotDefenderPassword));
                sql.Append("' ,'" + EncryptionUtil.Encrypt(server.DotDefenderUserName) + "'");
            }
            else
            {
                sql.Append(" ,NULL,NULL");
            }

            sql.Append(" ,'");
            // An empty domain is stored as the empty string without encryption; any other value is
            // stored encrypted.
            if (server.DotDefenderDomain == "")
                sql.Append(server.DotDefenderDomain);
            else
                sql.Append(EncryptionUtil.Encrypt(server.DotDefenderDomain));
            sql.Append("' ,");
            // Enum values are written as their integer codes.
            sql.Append(Convert.ToInt32(server.Status));
            sql.AppendFormat(" ,{0}", Convert.ToInt32(server.LastStatus));
            // The literal 0 fills the deleted column, so a new server starts out not deleted;
            // BoolToBit's result fills the SSL column.
            sql.Append(",0," + BoolToBit(server.UseSSL));
            sql.Append("," + Convert.ToInt32(server.ServerType));
            sql.Append("," + Convert.ToInt32(server.DefaultNotificationUsages));
            sql.Append("," + server.AttackEventsMaxResponseSize);
            sql.Append(",@LastAttackEventsReferenceID");
            // SELECT SCOPE_IDENTITY() in the same batch returns the identity generated by this
            // insert, which ExecuteScalar then reads.
            sql.Append("); SELECT SCOPE_IDENTITY()");

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.Parameters.AddWithValue("@ServerName", (object)server.Name ?? string.Empty);
            cmd.Parameters.AddWithValue("@ServerHostName", (object)server.HostName ?? string.Empty);
            cmd.Parameters.AddWithValue("@ServerPort", (object)server.Port ?? string.Empty);
            cmd.Parameters.AddWithValue("@ServerDescription", (object)server.Description ?? string.Empty);
            cmd.Parameters.AddWithValue("@LastAttackEventsReferenceID", (object)server.LastAttackEventsReferenceID ?? string.Empty);
            object serverId = cmd.ExecuteScalar();
            if (serverId == null)
            {
                throw new DalException("Failed to insert server into database");
            }

            // SCOPE_IDENTITY arrives as a decimal, so it is parsed through its string form; for
            // example, 42m becomes "42" and then 42.
            server.Id = int.Parse(serverId.ToString());

            // Insert tasks
            foreach (KeyValuePair<TaskType, Task> pair in server.Tasks)
            {
                // Tasks need the new server.Id, so they can only be inserted after the server row.
                // They share the transaction, so the caller can roll back a failed task together
                // with the server.
                AddTask(server.Id, pair.Value, transaction, connection);
            }
        }

        /// <summary>
        /// Resolves the task's notification profile first and stores its id on
        /// task.Notification.Id, either reusing an identical row or inserting a new one. It then
        /// inserts the task row referencing that id. Every value is numeric or a bit and is
        /// appended inline, in the order of the column list.
        /// </summary>
        private void AddTask(int serverId, Task task, SqlTransaction transaction, SqlConnection connection)
        {
            task.Notification.Id = AddNotificationProfile(task.Notification, transaction, connection);

            StringBuilder sql = new StringBuilder("INSERT INTO Tasks");
            sql.Append(" (server_id, type_id, schedule_every_minutes, notification_id, enabled, notification_status, notification_enabled, notification_date, last_run, internal_status, force)");
            sql.Append(" VALUES (");
            sql.Append(serverId);
            sql.Append(" ,");
            sql.Append((int)task.Type);
            sql.Append(" ,");
            sql.Append(task.SchedlueEvery);
            sql.Append(" ,");
            sql.Append(task.Notification.Id);
            sql.Append(" ,");
            sql.Append(BoolToBit(task.Enabled));
            sql.Append(" ,");
            sql.Append((int)task.NotificationStatus);
            sql.Append(" ,");
            sql.Append(BoolToBit(task.NotificationEnabled));
            sql.Append(" ,");
            sql.Append(task.NotificationDate);
            sql.Append(" ,");
            sql.Append(task.LastRun);
            sql.Append(" ,");
            sql.Append((int)task.Status);
            sql.Append(" ,");
            sql.Append(BoolToBit(task.Force));
            sql.Append(")");

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Looks for an existing profile with the same To, From, Subject, Priority and
        /// SendAsAttachment and returns its id. Only when none matches does it insert one, so tasks
        /// with identical settings share a single row. Null strings are searched as empty strings,
        /// which is how AddNotification stores them.
        /// </summary>
        private int AddNotificationProfile(NotificationProfile profile, SqlTransaction transaction, SqlConnection connection)
        {
            // Check if profile already exists
            StringBuilder sql = new StringBuilder("SELECT TOP 1 notification_id FROM NotificationProfiles");
            sql.Append(" WHERE email_to = @EmailTo");
            sql.Append(" AND email_from = @EmailFrom");
            sql.Append(" AND email_subject = @EmailSubject");
            sql.Append(" AND priority_id = ");
            sql.Append((int)profile.Priority);
            sql.Append(" AND send_as_attachment = ");
            sql.Append(BoolToBit(profile.SendAsAttachment));

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.Parameters.AddWithValue("@EmailTo", (object)profile.To ?? string.Empty);
            cmd.Parameters.AddWithValue("@EmailFrom", (object)profile.From ?? string.Empty);
            cmd.Parameters.AddWithValue("@EmailSubject", (object)profile.Subject ?? string.Empty);
            int notificationId = 0;

            try
            {
                object result = cmd.ExecuteScalar();
                if (result == null)
                {
                    // Add
                    notificationId = AddNotification(profile, transaction, connection);
                }
                else
                {
                    // A null result means no row matched. Otherwise, the direct cast requires
                    // notification_id to come back as an int.
                    notificationId = (int)result;
                }
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }

            return notificationId;
        }

        /// <summary>
        /// Inserts a profile row within the caller's transaction and returns its identity. Null
        /// strings become empty strings, the same form the lookup in AddNotificationProfile
        /// searches for.
        /// </summary>
        private int AddNotification(NotificationProfile profile, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder sql = new StringBuilder("INSERT INTO NotificationProfiles");
            sql.Append(" (email_to, email_from, email_subject, priority_id, send_as_attachment)");
            sql.Append(" VALUES (");
            sql.Append("@EmailTo");
            sql.Append(",");
            sql.Append("@EmailFrom");
            sql.Append(",");
            sql.Append("@EmailSubject");
            sql.Append(",");
            sql.Append((int)profile.Priority);
            sql.Append(",");
            sql.Append(BoolToBit(profile.SendAsAttachment));
            sql.Append("); SELECT SCOPE_IDENTITY()");

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.Parameters.AddWithValue("@EmailTo", (object)profile.To ?? string.Empty);
            cmd.Parameters.AddWithValue("@EmailFrom", (object)profile.From ?? string.Empty);
            cmd.Parameters.AddWithValue("@EmailSubject", (object)profile.Subject ?? string.Empty);
            int notificationId = 0;
            try
            {
                object serverId = cmd.ExecuteScalar();
                if (serverId == null)
                {
                    throw new DalException("Failed to add notification profile");
                }

                // As in AddServer, the decimal from SCOPE_IDENTITY is parsed through its string
                // form.
                notificationId = int.Parse(serverId.ToString());
            }
            catch (SqlException sqlEx)
            {
                throwDalException(sqlEx);
            }

            return notificationId;
        }

        /// <summary>
        /// Inserts one attack event row within the caller's transaction. Numeric fields are
        /// appended inline. Text fields go through parameters when they have content and become
        /// literals when they do not.
        /// </summary>
        private void AddAttackEvent(AttackEvent attackEvent, SqlTransaction transaction, SqlConnection connection)
        {
            // Convert.ToString turns the reference id into text; a null or empty result takes the
            // '' branch below.
            string referenceId = Convert.ToString(attackEvent.ReferenceId);

            StringBuilder sql = new StringBuilder("INSERT INTO AttackEvents");
            // There are 20 columns, and the VALUES list built below must produce exactly 20
            // entries in this order.
            sql.Append(" (server_id, date, gmt_diff, match_start, match_end, category, sub_category, policy, client_ip_address, client_port, request_method_id, dsp_name, host_name, dest_url, matched_pattern, reference_id, error_string, http_header, text_data, severity)");
            sql.Append(" VALUES (");
            sql.Append(attackEvent.ServerId);
            sql.Append(", ");
            sql.Append(attackEvent.Date);
            sql.Append(", ");
            sql.Append(attackEvent.GmtDiff);
            sql.Append(", ");
            sql.Append(attackEvent.MatchStart);
            sql.Append(", ");
            sql.Append(attackEvent.MatchEnd);
            sql.Append(", ");
            // Each text column gets a placeholder only when it has content; otherwise a literal ''
            // is written. Each matching parameter is added further down under the same test, so
            // the two conditions must stay identical or the command refers to a parameter that was
            // never added.
            if (!string.IsNullOrEmpty(attackEvent.Category))
                sql.Append("@Category");
            else
                sql.Append("''");
            sql.Append(", ");
            if (!string.IsNullOrEmpty(attackEvent.SubCategory))
                sql.Append("@SubCategory");
            else
                sql.Append("''");
            sql.Append(", ");
            sql.Append((int)attackEvent.Policy);
            sql.Append(", ");
            if (!string.IsNullOrEmpty(attackEvent.ClientIPAddress))
                sql.Append("@ClientIPAddress");
            else
                sql.Append("''");
            sql.Append(", ");
            sql.Append(attackEvent.ClientPort);
            sql.Append(", ");
            sql.Append(Convert.ToInt32(attackEvent.RequestMethod));
            sql.Append(", ");
            // dsp_name is the one text column stored as NULL, not '', when empty.
            if (!string.IsNullOrEmpty(attackEvent.DspName))
                sql.Append("@DspName");
            else
                sql.Append("NULL");

            if (!string.IsNullOrEmpty(attackEvent.HostName))
                sql.Append(", @HostName");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(attackEvent.DestUrl))
                sql.Append(", @DestUrl");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(attackEvent.MatchedPattern))
                sql.Append(", @MatchedPattern");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(referenceId))
                sql.Append(", @ReferenceId");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(attackEvent.ErrorString))
                sql.Append(", @ErrorString");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(attackEvent.HttpHeaders))
                sql.Append(", @HttpHeaders");
            else
                sql.Append(", ''");

            if (!string.IsNullOrEmpty(attackEvent.TextData))
                sql.Append(", @TextData");
            else
                sql.Append(", ''");

            // Severity 0 and -1 are both stored as -1; for example, 0 becomes "-1)", while 3
            // becomes "@Severity)" with the parameter set to 3. Both branches also close the
            // VALUES list.
            if (attackEvent.Severity != 0 && attackEvent.Severity != -1)
                sql.Append(", @Severity)");
            else
                sql.Append(", -1)");

            SqlCommand sqlCommand = new SqlCommand(sql.ToString(), connection, transaction);
            #region SQL Builder parameter

            if (!string.IsNullOrEmpty(attackEvent.Category))
            {
                // Each Text parameter is given the value's length as its size, because
                // SqlCommand.Prepare requires an explicit size on variable-length parameters.
                SqlParameter SqlParamter = new SqlParameter("@Category", SqlDbType.Text, attackEvent.Category.Length);
                SqlParamter.Value = attackEvent.Category;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.SubCategory))
            {
                SqlParameter SqlParamter = new SqlParameter("@SubCategory", SqlDbType.Text, attackEvent.SubCategory.Length);
                SqlParamter.Value = attackEvent.SubCategory;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.ClientIPAddress))
            {
                SqlParameter SqlParamter = new SqlParameter("@ClientIPAddress", SqlDbType.Text, attackEvent.ClientIPAddress.Length);
                SqlParamter.Value = attackEvent.ClientIPAddress;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.DspName))
            {
                SqlParameter SqlParamter = new SqlParameter("@DspName", SqlDbType.Text, attackEvent.DspName.Length);
                SqlParamter.Value = attackEvent.DspName;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.HostName))
            {
                SqlParameter SqlParamter = new SqlParameter("@HostName", SqlDbType.Text, attackEvent.HostName.Length);
                SqlParamter.Value = attackEvent.HostName;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.DestUrl))
            {
                SqlParameter SqlParamter = new SqlParameter("@DestUrl", SqlDbType.Text, attackEvent.DestUrl.Length);
                SqlParamter.Value = attackEvent.DestUrl;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.MatchedPattern))
            {
                SqlParameter SqlParamter = new SqlParameter("@MatchedPattern", SqlDbType.Text, attackEvent.MatchedPattern.Length);
                SqlParamter.Value = attackEvent.MatchedPattern;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(referenceId))
            {
                SqlParameter SqlParamter = new SqlParameter("@ReferenceId", SqlDbType.Text, referenceId.Length);
                SqlParamter.Value = referenceId;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.ErrorString))
            {
                SqlParameter SqlParamter = new SqlParameter("@ErrorString", SqlDbType.Text, attackEvent.ErrorString.Length);
                SqlParamter.Value = attackEvent.ErrorString;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.HttpHeaders))
            {
                SqlParameter SqlParamter = new SqlParameter("@HttpHeaders", SqlDbType.Text, attackEvent.HttpHeaders.Length);
                SqlParamter.Value = attackEvent.HttpHeaders;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (!string.IsNullOrEmpty(attackEvent.TextData))
            {
                SqlParameter SqlParamter = new SqlParameter("@TextData", SqlDbType.Text, attackEvent.TextData.Length);
                SqlParamter.Value = attackEvent.TextData;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            if (attackEvent.Severity != 0 && attackEvent.Severity != -1)
            {
                // Int has a fixed size, so this parameter needs no length.
                SqlParameter SqlParamter = new SqlParameter("@Severity", SqlDbType.Int);
                SqlParamter.Value = attackEvent.Severity;
                sqlCommand.Parameters.Add(SqlParamter);
            }

            #endregion

            // Prepare runs on the caller's open connection and transaction and relies on every
            // parameter having been added and sized above.
            sqlCommand.Prepare();

            sqlCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Writes a task's run-time fields to its row by task_id, inside the caller's transaction:
        /// notification status and date, last run, internal status and force. Settings such as the
        /// schedule and the enabled flag are left untouched. A task_id with no row updates nothing
        /// and raises no error.
        /// </summary>
        private void UpdateTaskStatuses(Task task, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder sql = new StringBuilder("UPDATE Tasks");
            sql.Append(" SET ");
            sql.Append(" notification_status = ");
            sql.Append((int)task.NotificationStatus);
            sql.Append(" ,notification_date = ");
            sql.Append(task.NotificationDate);
            sql.Append(" ,last_run = ");
            sql.Append(task.LastRun);
            sql.Append(" ,internal_status = ");
            sql.Append((int)task.Status);
            sql.Append(" ,force = ");
            sql.Append(BoolToBit(task.Force));
            sql.Append(" WHERE task_id = ");
            sql.Append(task.Id);

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Runs UpdateTaskStatuses on its own connection and transaction and commits, so the five
        /// columns change together or not at all.
        /// </summary>
        public void UpdateTaskStatus(Task task)
        {
            SqlConnection sqlConnection = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                sqlConnection.Open();
                transaction = sqlConnection.BeginTransaction();

                UpdateTaskStatuses(task, transaction, sqlConnection);

                transaction.Commit();
            }
            catch (SqlException sqlEx)
            {
                // transaction is still null when Open or BeginTransaction failed, leaving nothing
                // to roll back. A failing Rollback is ignored so that the original SqlException is
                // the one reported.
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
                // Closing the connection also rolls back a transaction still pending, for example
                // after an exception that is not a SqlException.
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Updates only the force flag of one task by task_id, inside the caller's transaction,
        /// leaving the other status columns as they are. UpdateTaskStatuses writes force as well,
        /// together with the other status fields.
        /// </summary>
        private void UpdateTaskForce(Task task, SqlTransaction transaction, SqlConnection connection)
        {
            StringBuilder sql = new StringBuilder("UPDATE Tasks");
            sql.Append(" SET ");
            sql.Append(" force = ");
            sql.Append(BoolToBit(task.Force));
            sql.Append(" WHERE task_id = ");
            sql.Append(task.Id);

            SqlCommand cmd = new SqlCommand(sql.ToString(), connection, transaction);
            cmd.ExecuteNonQuery();
        }

        #endregion
        #endregion
    }
}
