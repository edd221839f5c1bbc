/*
 * Stores Server records, their tasks and attack events in SQL Server, and can also build the
 * database. Each update method builds an UPDATE statement one clause at a time and runs it inside
 * a transaction. The same transaction and connection are then passed to the per-task helpers, so a
 * server row and its tasks commit or roll back together. Each read method runs a query through
 * ExecuteReader and maps the rows with PopulateServerFromDataReader or
 * PopulateAttackEventFromDataReader. Servers are soft-deleted through a deleted flag: GetServers
 * and GetServer filter on it, and RestoreServer clears it. Every method opens and closes its own
 * connection from m_ConnectionString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotDcmDal;
using System.Data.SqlClient;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmLib;
using System.Data.SqlTypes;

namespace DotDcmDal
{
    public partial class CMDal
    {
        #region Update Servers

        /// <summary>
        /// Writes a server's last-audit marker and refreshes the status of each of its tasks, all
        /// in one transaction. If LastAuditQuery is 0, no statement is built or run, so the task
        /// statuses are not refreshed either.
        /// </summary>
        public void UpdateServerAuditsStatuses(Server server)
        {
            throwIfNotInitialized();

            StringBuilder query = new StringBuilder("UPDATE Servers");
            query.Append(" SET ");
            if (0 != server.LastAuditQuery)
            {
                query.AppendFormat(" {0} = {1}", ServersColumnLastAuditQuery, server.LastAuditQuery);
                // The WHERE clause is appended only inside this branch. Because the whole
                // statement runs only here, a zero marker can never produce an UPDATE without a
                // server filter.
                query.Append(" WHERE server_id = ");
                query.Append(server.Id);

                // The connection is opened only inside the try block. The finally block's Close is
                // therefore also reached when Open itself throws.
                SqlConnection conn = new SqlConnection(m_ConnectionString);
                SqlTransaction sqlTransaction = null;
                try
                {
                    conn.Open();

                    sqlTransaction = conn.BeginTransaction();

                    SqlCommand updateCmd = new SqlCommand(query.ToString(), conn, sqlTransaction);
                    updateCmd.ExecuteNonQuery();

                    // Each task is updated on this connection and transaction. A SqlException from
                    // any task rolls back the server row as well.
                    foreach (KeyValuePair<TaskType, Task> pair in server.Tasks)
                    {
                        UpdateTaskStatuses(pair.Value, sqlTransaction, conn);
                    }

                    sqlTransaction.Commit();
                }
                catch (SqlException ex)
                {
                    // sqlTransaction is still null when Open or BeginTransaction failed, and then
                    // there is nothing to roll back. Errors from Rollback itself are swallowed, so
                    // the SqlException that caused the failure is the one passed on.
                    if (sqlTransaction != null)
                    {
                        try
                        {
                            sqlTransaction.Rollback();
                        }
                        catch
                        {

                        }
                    }

                    // Only SqlException reaches this rollback path. Any other exception passes
                    // straight through; the finally block still closes the connection, and closing
                    // a connection discards its pending transaction.
                    throwDalException(ex);
                }
                finally
                {
                    conn.Close();
                }
            }
        }

        /// <summary>
        /// Writes a server's attack-event markers and refreshes the status of each of its tasks in
        /// one transaction. Unlike the audit variant it always runs: the reference id is written on
        /// every call, while the numeric marker is written only when it is non-zero.
        /// </summary>
        public void UpdateServerAttackEventsStatuses(Server server)
        {
            throwIfNotInitialized();

            StringBuilder query = new StringBuilder("UPDATE Servers");
            query.Append(" SET ");
            if (0 != server.LastAttackEventsQuery)
            {
                // This clause carries the trailing comma because the reference-id assignment
                // always follows it. For LastAttackEventsQuery 1700 and Id 5 the text becomes
                // "UPDATE Servers SET  <marker> = 1700, <reference> = @last_reference_id WHERE
                // server_id = 5". With 0, only the reference assignment remains.
                query.AppendFormat(" {0} = {1},", ServersColumnLastAttackEventsQuery, server.LastAttackEventsQuery);
            }

            query.AppendFormat(" {0} = @last_reference_id", ServersColumnLastAttackEventsReferenceID);

            query.Append(" WHERE server_id = ");
            query.Append(server.Id);

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlTransaction sqlTransaction = null;
            try
            {
                conn.Open();

                sqlTransaction = conn.BeginTransaction();

                SqlCommand updateCmd = new SqlCommand(query.ToString(), conn, sqlTransaction);
                // A null reference id is stored as an empty string. SqlClient treats a parameter
                // whose Value is null as a parameter that was never supplied.
                updateCmd.Parameters.AddWithValue("@last_reference_id", server.LastAttackEventsReferenceID ?? string.Empty);
                updateCmd.ExecuteNonQuery();

                // Task status updates share this transaction, so they commit together with the
                // marker update.
                foreach (KeyValuePair<TaskType, Task> pair in server.Tasks)
                {
                    UpdateTaskStatuses(pair.Value, sqlTransaction, conn);
                }

                sqlTransaction.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlTransaction != null)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {

                    }
                }

                throwDalException(ex);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Overwrites a server's stored settings and update-check state from the Server object,
        /// then rewrites each task's data in the same transaction. Text values go through
        /// SqlParameters, while numbers, dates and enum values are formatted straight into the SQL
        /// text. Optional text fields that are null or empty are left out, so their stored values
        /// stay as they were.
        /// </summary>
        public void UpdateServerData(Server server)
        {
            throwIfNotInitialized();

            // Collects one SqlParameter for every @name placeholder appended below. The two must
            // stay in step, because a placeholder without its parameter fails when the command
            // runs.
            List<SqlParameter> parameters = new List<SqlParameter>();

            StringBuilder query = new StringBuilder("UPDATE Servers");
            query.Append(" SET ");
            query.AppendFormat(" {0} = @server_name", ServersColumnServerName);
            parameters.Add(new SqlParameter("@server_name", server.Name ?? string.Empty));
            query.AppendFormat(", {0} = @server_hostname", ServersColumnServerHostName);
            parameters.Add(new SqlParameter("@server_hostname", server.HostName ?? string.Empty));
            // Port and DotDefenderExpire are inserted using their default string formatting.
            query.AppendFormat(", {0} = {1}", ServersColumnServerPort, server.Port);
            query.AppendFormat(", {0} = {1}", ServersColumnDotDefenderLicenseExpire, server.DotDefenderExpire);
            if (!string.IsNullOrEmpty(server.Description))
            {
                query.AppendFormat(", {0} = @server_description", ServersColumnServerDescription);
                parameters.Add(new SqlParameter("@server_description", server.Description));
            }
            // An empty password overwrites the column with an empty string rather than leaving it
            // unchanged, unlike Description above. A non-empty password is stored encrypted, and a
            // null result from Encrypt becomes an empty string.
            if (!string.IsNullOrEmpty(server.DotDefenderPassword))
            {
                query.AppendFormat(", {0} = @password", ServersColumnDotDefenderPassword);
                parameters.Add(new SqlParameter("@password", EncryptionUtil.Encrypt(server.DotDefenderPassword) ?? string.Empty));
            }
            else
            {
                query.AppendFormat(", {0} = ''", ServersColumnDotDefenderPassword);
            }
            // The user name follows the same rule as the password: cleared when empty, stored
            // encrypted otherwise.
            if (!string.IsNullOrEmpty(server.DotDefenderUserName))
            {
                query.AppendFormat(", {0} = @username", ServersColumnDotDefenderUserName);
                parameters.Add(new SqlParameter("@username", EncryptionUtil.Encrypt(server.DotDefenderUserName) ?? string.Empty));
            }
            else
            {
                query.AppendFormat(", {0} = ''", ServersColumnDotDefenderUserName);
            }
            query.AppendFormat(", {0} = {1}", ServersColumnUseSsl, BoolToBit(server.UseSSL));
            // The domain is always written and always passed through EncryptionUtil.Encrypt, even
            // when it is empty or null.
            query.AppendFormat(", {0} = @domain", ServersColumnDotDefenderDomain);
            parameters.Add(new SqlParameter("@domain", EncryptionUtil.Encrypt(server.DotDefenderDomain) ?? string.Empty));

            // A null UpdateIsAvailable is stored as 0, the same value as false, so the row keeps
            // no difference between the two.
            if (!server.UpdateIsAvailable.HasValue)
            {
                query.AppendFormat(", {0} = {1}", ServersColumnUpdateIsAvailable, 0);
            }
            else
            {
                query.AppendFormat(", {0} = {1}", ServersColumnUpdateIsAvailable, BoolToBit(server.UpdateIsAvailable.Value));
            }

            if (!string.IsNullOrEmpty(server.UpdateTitle))
            {
                query.AppendFormat(", {0} = @update_title", ServersColumnUpdateTitle);
                parameters.Add(new SqlParameter("@update_title", server.UpdateTitle));
            }
            if (!string.IsNullOrEmpty(server.UpdateDescription))
            {
                query.AppendFormat(", {0} = @update_description", ServersColumnUpdateDescription);
                parameters.Add(new SqlParameter("@update_description", server.UpdateDescription));
            }
            // UpdateInstallStatus, and LastUpdateCheckResult below, are written only when they
            // have a value. Null leaves the stored bit as it was.
            if (server.UpdateInstallStatus.HasValue)
            {
                query.AppendFormat(", {0} = {1}", ServersColumnUpdateInstallStatus, BoolToBit(server.UpdateInstallStatus.Value));
            }
            if (!string.IsNullOrEmpty(server.UpdateInstallFailureDescription))
            {
                query.AppendFormat(", {0} = @install_failure", ServersColumnUpdateInstallFailureDescription);
                parameters.Add(new SqlParameter("@install_failure", server.UpdateInstallFailureDescription));
            }
            // LastUpdateCheckDate is written on every call. NextUpdateCheckDate and
            // UpdateInstallDate below are skipped when they are 0; for example,
            // NextUpdateCheckDate 0 keeps whatever next-check date is already stored.
            query.AppendFormat(", {0} = {1}", ServersColumnLastUpdateCheckDate, server.LastUpdateCheckDate);
            if (server.LastUpdateCheckResult.HasValue)
            {
                query.AppendFormat(", {0} = {1}", ServersColumnLastUpdateCheckResult, BoolToBit(server.LastUpdateCheckResult.Value));
            }
            if (!string.IsNullOrEmpty(server.LastUpdateCheckFailureDescription))
            {
                query.AppendFormat(", {0} = @check_failure", ServersColumnLastUpdateCheckFailureDescription);
                parameters.Add(new SqlParameter("@check_failure", server.LastUpdateCheckFailureDescription));
            }
            if (0 != server.NextUpdateCheckDate)
            {
                query.AppendFormat(", {0} = {1}", ServersColumnNextUpdateCheckDate, server.NextUpdateCheckDate);
            }
            if (!string.IsNullOrEmpty(server.UpdateDownloadUrl))
            {
                query.AppendFormat(", {0} = @download_url", ServersColumnUpdateDownloadUrl);
                parameters.Add(new SqlParameter("@download_url", server.UpdateDownloadUrl));
            }
            if (0 != server.UpdateInstallDate)
            {
                query.AppendFormat(", {0} = {1}", ServersColumnUpdateInstallDate, server.UpdateInstallDate);
            }

            // Enum values are stored as their underlying integers.
            query.AppendFormat(", {0} = {1}", ServersColumnServerType, (int)server.ServerType);
            query.AppendFormat(", {0} = {1}", ServersColumnDefaultNotificationUsages, (int)server.DefaultNotificationUsages);
            query.AppendFormat(", {0} = {1}", ServersColumnAttackEventsMaxResponseSize, server.AttackEventsMaxResponseSize);
            // As in UpdateServerAttackEventsStatuses, a null reference id is written as an empty
            // string.
            query.AppendFormat(", {0} = @last_reference_id", ServersColumnLastAttackEventsReferenceID);
            parameters.Add(new SqlParameter("@last_reference_id", server.LastAttackEventsReferenceID ?? string.Empty));

            query.Append(" WHERE server_id = ");
            query.Append(server.Id);

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlTransaction sqlTransaction = null;
            try
            {
                conn.Open();

                sqlTransaction = conn.BeginTransaction();

                SqlCommand updateCmd = new SqlCommand(query.ToString(), conn, sqlTransaction);
                updateCmd.Parameters.AddRange(parameters.ToArray());
                updateCmd.ExecuteNonQuery();

                foreach (KeyValuePair<TaskType, Task> pair in server.Tasks)
                {
                    // UpdateTaskData receives the open transaction, so every task row commits or
                    // rolls back with the server row.
                    UpdateTaskData(pair.Value, sqlTransaction, conn);
                }

                sqlTransaction.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlTransaction != null)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {

                    }
                }

                throwDalException(ex);
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion Update Servers

        #region Get

        /// <summary>
        /// Returns every server whose deleted flag is 0, each with its task map loaded. An empty
        /// table gives an empty list, not null.
        /// </summary>
        public List<Server> GetServers()
        {
            throwIfNotInitialized();

            List<Server> servers = new List<Server>();

            StringBuilder query = new StringBuilder("SELECT * FROM Servers WHERE deleted=0");



            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            Server server = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    // Rows that PopulateServerFromDataReader maps to null are skipped.
                    server = PopulateServerFromDataReader(dr);
                    
                    if (null != server)
                    {
                        // GetServerTasks is called once per server while this reader is still
                        // open.
                        server.Tasks = GetServerTasks(server.Id);
                        servers.Add(server);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                // dr is still null if ExecuteReader threw. The empty catch absorbs the failing
                // Close in that case, so the earlier error is the one that surfaces.
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {
                    // ignore!
                }
            }

            return servers;
        }

        /// <summary>
        /// Find a server in the repository with the same host name.
        /// </summary>
        /// <param name="_server">server to search</param>
        /// <returns>true if server was cached</returns>
        public bool ServerWasCached(Server _server, ref Int32 serverId)
        {
            // Scans every row of Servers, deleted ones included, and stops at the first whose
            // HostName equals the given server's HostName. The comparison uses the string ==
            // operator, which is ordinal and case-sensitive. serverId is set only on a match;
            // otherwise the caller's value stays as it was and false is returned.
            throwIfNotInitialized();

            bool ret = false;

            StringBuilder query = new StringBuilder("SELECT * FROM Servers");

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            Server server = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);

                while (dr.Read())
                {
                    server = PopulateServerFromDataReader(dr);

                    // The == operator treats two null host names as equal, so a null HostName
                    // matches the first stored row whose host name is also null.
                    if (null != server && (server.HostName == _server.HostName))
                    {
                        serverId = server.Id;
                        ret = true;
                        break;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {
                }
            }

            return ret;
        }

        /// <summary>
        /// Reports the deleted flag of one server row. A missing row returns false, the same result
        /// as a row that exists and is not deleted.
        /// </summary>
        public bool IsServerDeleted(Int32 serverId)
        {
            throwIfNotInitialized();

            bool ret = false;
            StringBuilder query = new StringBuilder(string.Format("SELECT {0} FROM Servers WHERE {1} = {2}", 
                                                                    "deleted",
                                                                    "server_id",
                                                                    serverId));

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr  = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);

                while (dr.Read())
                {
                    // The flag is read by casting to bool, which is how SqlClient returns a bit
                    // column.
                    if ((bool)dr["deleted"])
                    {
                        ret = true;
                    }
                }
            }
            catch (SqlException sqlE)
            {
                this.throwDalException(sqlE);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {
                    // ignore!
                }
            }

            return ret;
        }

        /// <summary>
        /// Loads one server by id without checking the deleted flag, so it also finds servers that
        /// RemoveServer has marked. Tasks are not loaded. It returns null when no row matches or
        /// when the row maps to null.
        /// </summary>
        public Server GetDeletedServer(Int32 serverId)
        {
            throwIfNotInitialized();
            StringBuilder query = new StringBuilder(string.Format("SELECT * FROM Servers WHERE {0} = {1}", 
                                                                        "server_id",
                                                                        serverId));

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            Server server = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    server = PopulateServerFromDataReader(dr);
                    if (null != server)
                    {
                        break;
                    }
                }
            }
            catch (SqlException sqlE)
            {
                this.throwDalException(sqlE);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {
                    // ignore!
                }
            }

            return server;
        }

        /// <summary>
        /// Clears the deleted flag of row ServerID and, in the same statement, overwrites its name,
        /// host, port, credentials, statuses, settings and attack-event markers from server.
        /// server.Id is ignored; the row is chosen only by ServerID. No transaction is used, and
        /// task rows are not touched.
        /// </summary>
        public bool RestoreServer(Int32 ServerID, Server server)
        {
            bool ret = false;
            
            throwIfNotInitialized();

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            List<SqlParameter> parameters = new List<SqlParameter>();

            StringBuilder query = new StringBuilder("UPDATE Servers");
            query.AppendFormat(" SET {0} = 0", "deleted");

            query.AppendFormat(", {0} = @server_name", ServersColumnServerName);
            parameters.Add(new SqlParameter("@server_name", server.Name ?? string.Empty));
            query.AppendFormat(", {0} = @server_hostname", ServersColumnServerHostName);
            parameters.Add(new SqlParameter("@server_hostname", server.HostName ?? string.Empty));
            query.AppendFormat(", {0} = {1}", ServersColumnServerPort, server.Port);
            // An empty Description leaves the stored description unchanged.
            if (!string.IsNullOrEmpty(server.Description))
            {
                query.AppendFormat(", {0} = @server_description", ServersColumnServerDescription);
                parameters.Add(new SqlParameter("@server_description", server.Description));
            }
            // A non-empty user name, password or domain is stored encrypted through a parameter.
            // An empty one is replaced by the literal written in the SQL text.
            if (!string.IsNullOrEmpty(server.DotDefenderUserName))
            {
                query.AppendFormat(", {0} = @username", ServersColumnDotDefenderUserName);
                parameters.Add(new SqlParameter("@username", EncryptionUtil.Encrypt(server.DotDefenderUserName) ?? string.Empty));
            }
            else
            {
                query.AppendFormat(", {0} = 'NULL'", ServersColumnDotDefenderUserName);
            }
            if (!string.IsNullOrEmpty(server.DotDefenderPassword))
            {
                query.AppendFormat(", {0} = @password", ServersColumnDotDefenderPassword);
                parameters.Add(new SqlParameter("@password", EncryptionUtil.Encrypt(server.DotDefenderPassword) ?? string.Empty));
            }
            else
            {
                query.AppendFormat(", {0} = 'NULL'", ServersColumnDotDefenderPassword);
            }
            if (!string.IsNullOrEmpty(server.DotDefenderDomain))
            {
                query.AppendFormat(", {0} = @domain", ServersColumnDotDefenderDomain);
                parameters.Add(new SqlParameter("@domain", EncryptionUtil.Encrypt(server.DotDefenderDomain) ?? string.Empty));
            }
            else
            {
                query.AppendFormat(", {0} = 'NULL'", ServersColumnDotDefenderDomain);
            }

            // Status and LastStatus are written here, although UpdateServerData does not write
            // them.
            query.AppendFormat(", {0} = {1}", ServersColumnServerStatus, (int)server.Status);
            query.AppendFormat(", {0} = {1}", ServersColumnServerLastStatus, (int)server.LastStatus);
            query.AppendFormat(", {0} = {1}", ServersColumnUseSsl, BoolToBit(server.UseSSL));
            query.AppendFormat(", {0} = {1}", ServersColumnServerType, (int)server.ServerType);

            query.AppendFormat(", {0} = {1}", ServersColumnDefaultNotificationUsages, (int)server.DefaultNotificationUsages);
            query.AppendFormat(", {0} = {1}", ServersColumnAttackEventsMaxResponseSize, server.AttackEventsMaxResponseSize);
            query.AppendFormat(", {0} = @last_reference_id", ServersColumnLastAttackEventsReferenceID);
            parameters.Add(new SqlParameter("@last_reference_id", server.LastAttackEventsReferenceID ?? string.Empty));

            query.AppendFormat(" WHERE {0} = {1}",
                                "server_id",
                                    ServerID.ToString());


            try
            {
                conn.Open();

                SqlCommand updateStatusCmd = new SqlCommand(query.ToString(), conn);
                updateStatusCmd.Parameters.AddRange(parameters.ToArray());
                updateStatusCmd.ExecuteNonQuery();

                // ret becomes true as soon as the statement runs without a SqlException. The
                // affected row count is not examined, so a ServerID with no matching row still
                // returns true.
                ret = true;
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        /// <summary>
        /// Loads one non-deleted server together with its tasks. When no row matches, the
        /// default-constructed Server created above is returned rather than null. Null comes back
        /// only if the matching row itself maps to null.
        /// </summary>
        public Server GetServer(int server_id)
        {
            throwIfNotInitialized();

            Server server = new Server();

            StringBuilder query = new StringBuilder(
                String.Format(@"SELECT * FROM Servers WHERE deleted=0 and server_id={0}",
                                server_id));            

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    server = PopulateServerFromDataReader(dr);
                    if (null != server)
                    {
                        // Tasks are loaded only for the first row that maps successfully, and the
                        // loop then stops.
                        server.Tasks = GetServerTasks(server.Id);
                        break;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {
                    // ignore!
                }
            }

            return server;
        }

        #endregion


        #region Delete

        /// <summary>
        /// Soft-deletes a server by setting its deleted flag to 1; the row, its tasks and its
        /// attack events stay in place. GetServers, GetServer and the GetAttackEvents overloads
        /// that join Servers then leave it out. IsServerDeleted, GetDeletedServer and RestoreServer
        /// still find it.
        /// </summary>
        public void RemoveServer(int serverId)
        {
            throwIfNotInitialized();

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            StringBuilder query = new StringBuilder("UPDATE Servers");
            query.AppendFormat(" SET {0} = 1", "deleted");
            query.AppendFormat(" WHERE {0} = {1}",
                                "server_id",
                                    serverId.ToString());


            try
            {
                conn.Open();

                SqlCommand updateStatusCmd = new SqlCommand(query.ToString(), conn);
                updateStatusCmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion Delete


        #region Database

        /// <summary>
        /// Creates the database and its schema. The database itself is created over a connection to
        /// master; then the tables, the view, the seed rows and the indexes are created in one
        /// transaction on the new database. If that transaction fails, the new database is dropped
        /// and CreateTableDalException is thrown. Unlike the other methods, it does not call
        /// throwIfNotInitialized.
        /// </summary>
        public void CreateDatabase()
        {
            // Connect to master to create the database
            string connString = m_ConnectionString.Replace(DATABASE_NAME, "master");

            // connString was built by replacing every occurrence of DATABASE_NAME in the
            // connection string with master. It only points at master as long as the name appears
            // nowhere else in that string.
            SqlConnection masterConn = new SqlConnection(connString);
            try
            {
                // If CREATE fails, nothing has been built yet, so the error is wrapped and thrown
                // without attempting a drop.
                this.ExecuteNonQuery(CMDal.CREATE_DATABASE, masterConn);
            }
            catch (SqlException ex)
            {
                throw new CreateTableDalException("Failed to create database", ex);
            }
            finally
            {
                masterConn.Close();
            }

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlTransaction sqlTransaction = null;
            try
            {
                conn.Open();

                sqlTransaction = conn.BeginTransaction();

                // The statements run in a fixed order: the tables first, then the attack-events
                // view, the seed inserts for the policy and request-method tables, the audit
                // tables, the attack-event indexes and the account tables. Any view, insert or
                // index must follow the tables it uses.
                SqlCommand cmd = new SqlCommand(m_CreateServersTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateTasksTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateNotificationProfilesTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAttackEventsTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreatePolicyTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateRequestMethodTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAttackEventsView, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_InsertPolicyTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_InsertRequestMethodTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAuditEventsTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAuditHistoryTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAuditParamsTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAttackEventsHostnameIndex, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAttackEventsDate, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAttackEventsReference, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAccountsTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAccountsRecipientsTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAccountsSitesTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                cmd = new SqlCommand(m_CreateAccountsTemplatesTable, conn, sqlTransaction);
                cmd.ExecuteNonQuery();

                sqlTransaction.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlTransaction != null)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {

                    }
                }

                // Close alone returns the connection to the pool, where it stays open against the
                // new database. ClearPool closes it for real, because SQL Server refuses to drop a
                // database that still has open connections.
                conn.Close();
                SqlConnection.ClearPool(conn);

                // Drop the database
                try
                {
                    // masterConn is used again after its earlier Close. Any failure of the drop is
                    // ignored, so the creation error thrown below is the one reported.
                    this.ExecuteNonQuery(DROP_DATABASE, masterConn);
                }
                catch (SqlException)
                {

                }
                finally
                {
                    masterConn.Close();
                }
                
                throw new CreateTableDalException("Failed to create database", ex);
            }
            finally
            {
                // This Close also runs after the catch block has already closed the connection;
                // closing twice is allowed.
                conn.Close();
            }
        }

        #endregion Database


        #region Attacks Events

        /// <summary>
        /// Add attack events and update the server's last attack events markers
        /// </summary>
        /// <param name="server"></param>
        /// <param name="attackEvents"></param>
        public void AddAttackEvents(Server server, List<AttackEvent> attackEvents)
        {
            // Inserts the events in one transaction, then records the newest event date and the
            // last reference id as the server's markers. UpdateServerAttackEventsStatuses opens
            // its own connection and transaction. The marker update is therefore committed on its
            // own before this transaction commits the inserts.
            throwIfNotInitialized();

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlTransaction sqlTransaction = null;
            try
            {
                conn.Open();

                sqlTransaction = conn.BeginTransaction();

                
                // lastDate starts at DateTime.MinValue converted by DateTime2LongTimeT, so any
                // later event date replaces it. For events dated 300, 500 and 400, lastDate ends
                // at 500.
                int lastDate = DotDcmLib.Utility.DateTime2LongTimeT(DateTime.MinValue);
                string lastId = string.Empty;

                foreach (AttackEvent attackEvent in attackEvents)
                {
                    AddAttackEvent(attackEvent, sqlTransaction, conn);
                    if (attackEvent.Date > lastDate)
                    {
                        lastDate = (int)attackEvent.Date;
                    }
                    // lastId comes from whichever event is last in the list, not from the newest
                    // one. In the example above, it is the id of the event dated 400. With an
                    // empty list, both markers keep their starting values and are still written.
                    lastId = attackEvent.ReferenceId;
                }

                // The caller's Server object is changed in place before its row is written.
                server.LastAttackEventsQuery = Convert.ToInt64(lastDate);
                server.LastAttackEventsReferenceID = lastId;

                UpdateServerAttackEventsStatuses(server);


                sqlTransaction.Commit();
            }
            catch (SqlException ex)
            {
                if (sqlTransaction != null)
                {
                    try
                    {
                        sqlTransaction.Rollback();
                    }
                    catch
                    {

                    }
                }

                throwDalException(ex);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns every attack event, including those of deleted servers, newest first. It does
        /// not call throwIfNotInitialized.
        /// </summary>
        public List<AttackEvent> GetAttackEvents()
        {
            List<AttackEvent> attackEvents = new List<AttackEvent>();

            StringBuilder query = new StringBuilder("SELECT * FROM AttackEvents order by date desc");


            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            AttackEvent attackEvent = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                    if (null != attackEvent)
                    {
                        attackEvents.Add(attackEvent);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvents;
        }
        
        /// <summary>
        /// Get the attack events newer than start_date
        /// </summary>
        /// <returns>attack events sorted by date, newest first</returns>
        public List<AttackEvent> GetAttackEvents(Int64 start_date)
        {
            // Keeps events dated strictly after start_date, from all servers including deleted
            // ones, with no category filter. With start_date 1000, an event dated exactly 1000 is
            // excluded.
            List<AttackEvent> attackEvents = new List<AttackEvent>();

            StringBuilder query = new StringBuilder(
                String.Format(@"SELECT * FROM AttackEvents WHERE date > {0} order by date desc",
                                                start_date));


            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            AttackEvent attackEvent = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                    if (null != attackEvent)
                    {
                        attackEvents.Add(attackEvent);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvents;
        }

        /// <summary>
        /// Get a list of attack events in database
        /// </summary>
        /// <returns>A sorted collection</returns>
        public List<AttackEvent> GetAttackEvents(Int64 start_date, Int64 end_time)
        {
            // Joins Servers so that events of deleted servers and events in the 'License Check'
            // category are left out. BETWEEN includes both ends: with 100 and 200, events dated
            // 100 and 200 are both returned. SELECT * also brings the Servers columns into each
            // row.
            List<AttackEvent> attackEvents = new List<AttackEvent>();

            StringBuilder query = new StringBuilder(
                String.Format(@"SELECT * FROM AttackEvents a, Servers s WHERE date between {0} and {1} and s.server_id =a.server_id and s.deleted = 0 and category <> 'License Check' order by date desc",
                                    start_date,
                                    end_time));


            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            AttackEvent attackEvent = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                    if (null != attackEvent)
                    {
                        attackEvents.Add(attackEvent);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvents;
        }

        /// <summary>
        /// Get a rowLimit records of attack events from database
        /// </summary>
        public List<AttackEvent> GetAttackEvents(Int64 start_date, int rowLimit)
        {
            // Returns at most rowLimit of the newest events dated after start_date, from
            // non-deleted servers and excluding 'License Check'. A call such as GetAttackEvents(x,
            // 50), with an int second argument, binds to this overload. Passing 50L binds to the
            // start and end overload instead.
            List<AttackEvent> attackEvents = new List<AttackEvent>();

            StringBuilder query = new StringBuilder(
                String.Format(@"SELECT TOP {0} * FROM AttackEvents a, Servers s WHERE s.server_id = a.server_id and s.deleted <> 1 and a.date > {1} and a.category <> 'License Check' order by date desc",
                                rowLimit,
                                start_date));

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            AttackEvent attackEvent = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                    if (null != attackEvent)
                    {
                        attackEvents.Add(attackEvent);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvents;
        }

        /// <summary>
        /// Get a rowLimit records of attack events from database
        /// </summary>
        public List<AttackEvent> GetAttackEvents(Int64 start_date, Int64 end_date, int rowLimit)
        {
            // Returns at most rowLimit events inside the inclusive date range, newest first. There
            // is no join and no category filter, so events of deleted servers and 'License Check'
            // events are included, unlike the two-argument overloads.
            List<AttackEvent> attackEvents = new List<AttackEvent>();

            StringBuilder query = new StringBuilder(
                String.Format(@"SELECT TOP {0} * FROM AttackEvents WHERE date between {1} and {2} order by date desc",
                                rowLimit,
                                start_date,
                                end_date));

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;
            AttackEvent attackEvent = null;

            try
            {
                dr = this.ExecuteReader(query.ToString(), conn);
                while (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                    if (null != attackEvent)
                    {
                        attackEvents.Add(attackEvent);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvents;
        }

        /// <summary>
        /// Finds one event by its reference id using a SqlParameter; a null id is searched for as
        /// an empty string. Only the first row read is mapped, and null is returned when nothing
        /// matches. The command is opened directly on the connection rather than through
        /// ExecuteReader.
        /// </summary>
        public AttackEvent GetAttackEvent(string reference_id)
        {
            StringBuilder query = new StringBuilder(
                @"select * from AttackEvents where reference_id = @reference_id");

            SqlConnection conn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;

            AttackEvent attackEvent = null;

            try
            {
                conn.Open();

                SqlCommand selectCmd = new SqlCommand(query.ToString(), conn);
                selectCmd.Parameters.AddWithValue("@reference_id", reference_id ?? string.Empty);
                dr = selectCmd.ExecuteReader();
                if (dr.Read())
                {
                    attackEvent = PopulateAttackEventFromDataReader(dr);
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                conn.Close();
                try
                {
                    dr.Close();
                }
                catch
                {

                }
            }

            return attackEvent;
        }

        #endregion Attacks Events

    }
}
