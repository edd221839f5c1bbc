/*
 * Writes audit data to SQL Server through ADO.NET, using the connection string and column names
 * held by CMDal. AddAuditHistory wraps its single entry in a list and hands it to
 * AddAuditHistories. That method opens one connection and one transaction, inserts each
 * AuditHistory row, reads back the row's new identity, stamps that id on the row's parameters and
 * inserts the AuditParams rows. FillAuditEventsTable seeds AuditEvents from the DcmAuditType enum,
 * and GetAuditEventIdByName looks up an event id by name. Each public method opens its own
 * connection, closes it in a finally block and passes SqlException failures to
 * CMDal.throwDalException.
 */
namespace DotDcmDal
{
    using System;
    using DotDcmBusinessObjects;
    using DotDcmBusinessObjects.Enums;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// Audit entry points on the AuditEvents, AuditHistory and AuditParams tables of the
    /// database CMDal was initialized with.
    /// </summary>
    public sealed class DalAudit
    {
        /// <summary>
        /// The constructor is private so the class is never instantiated; every member is static.
        /// </summary>
        private DalAudit()
        {
        }

        #region public Methods

        /// <summary>
        /// Fills AuditEvents with the DcmAuditType values (id, and name as name and description).
        /// </summary>
        public static bool FillAuditEventsTable()
        {
            bool bResult = true;

            // The single @Name parameter fills both the name and the description column, so a
            // member A with value 5 gives the row (5, 'A', 'A').
            string sql = string.Format("INSERT INTO AuditEvents ({0}, {1}, {2}) VALUES (@Id, @Name, @Name)",
                CMDal.AuditEventsColumnID, CMDal.AuditEventsColumnName, CMDal.AuditEventsColumnDescription);
            SqlConnection connection = new SqlConnection(CMDal.Instance.GetConnectionString());
            try
            {
                connection.Open();
                // Each enum value runs as a separate INSERT on the open connection with no
                // transaction, so a failure part way leaves the rows already inserted in place.
                foreach (DcmAuditType auditType in Enum.GetValues(typeof(DcmAuditType)))
                {
                    SqlCommand cmd = new SqlCommand(sql, connection);
                    cmd.Parameters.AddWithValue("@Id", (int)auditType);
                    cmd.Parameters.AddWithValue("@Name", auditType.ToString());
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SqlException sqlEx)
            {
                CMDal.throwDalException(sqlEx, CMDal.Instance.GetConnectionString());
            }
            finally
            {
                connection.Close();
            }

            return bResult;
        }

        /// <summary>
        /// Returns the id of the AuditEvents row of that name, 0 (NA) when there is none.
        /// </summary>
        public static int GetAuditEventIdByName(string auditEventName)
        {
            int idAuditEvent = 0;

            SqlConnection connection = new SqlConnection(CMDal.Instance.GetConnectionString());
            SqlCommand cmd = new SqlCommand(string.Format("SELECT {0} FROM AuditEvents WHERE {1} = @Name",
                CMDal.AuditEventsColumnID, CMDal.AuditEventsColumnName), connection);
            cmd.Parameters.AddWithValue("@Name", auditEventName);
            try
            {
                connection.Open();
                // ExecuteScalar returns the first column of the first row, or null when no row
                // matches; in that case the result stays 0.
                object id = cmd.ExecuteScalar();
                if (id != null)
                {
                    // The unboxing cast needs the id column to come back as an int.
                    idAuditEvent = (int)id;
                }
            }
            catch (SqlException sqlEx)
            {
                CMDal.throwDalException(sqlEx, CMDal.Instance.GetConnectionString());
            }
            finally
            {
                connection.Close();
            }

            return idAuditEvent;
        }

        /// <summary>
        /// Stores one audit history with its parameters.
        /// </summary>
        public static bool AddAuditHistory(AuditHistory auditHistory)
        {
            bool bResult = true;

            // Going through AddAuditHistories stores the row and its parameters in one transaction
            // on one connection.
            AddAuditHistories(new List<AuditHistory> { auditHistory });

            return bResult;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs on the caller's connection and transaction, and sets auditHistory.Id as a side
        /// effect.
        /// </summary>
        private static void AddAuditHistory(AuditHistory auditHistory, SqlConnection connection, SqlTransaction transaction)
        {
            // The trailing SELECT SCOPE_IDENTITY() returns the identity created by this INSERT in
            // the same batch, so no second query is needed.
            string sql = string.Format("INSERT INTO AuditHistory ([{0}], [{1}], [{2}], [{3}], [{4}]) VALUES (@ServerId, @Source, @Date, @UserName, @AuditEventId); SELECT SCOPE_IDENTITY()",
                CMDal.AuditHistoryColumnServerID, CMDal.AuditHistoryColumnSource, CMDal.AuditHistoryColumnDate,
                CMDal.AuditHistoryColumnUserName, CMDal.AuditHistoryColumnAuditEventID);
            SqlCommand cmd = new SqlCommand(sql, connection, transaction);
            cmd.Parameters.AddWithValue("@ServerId", auditHistory.ServerId);
            cmd.Parameters.AddWithValue("@Source", (byte)auditHistory.Source);
            cmd.Parameters.AddWithValue("@Date", auditHistory.Date);
            cmd.Parameters.AddWithValue("@UserName", auditHistory.UserName);
            cmd.Parameters.AddWithValue("@AuditEventId", auditHistory.AuditEventID);
            // SCOPE_IDENTITY comes back as a decimal.
            auditHistory.Id = int.Parse(cmd.ExecuteScalar().ToString());

            // This call must come after the identity read, because every parameter row takes
            // auditHistory.Id. For example, a decimal 42 becomes "42", is parsed to 42, and each
            // parameter row is then written with AuditHistoryId 42.
            AddAuditParams(auditHistory, connection, transaction);
        }

        /// <summary>
        /// Writes one AuditParams row per entry and nothing when the collection is empty. The id is
        /// also written back onto each AuditParam object.
        /// </summary>
        private static void AddAuditParams(AuditHistory auditHistory, SqlConnection connection, SqlTransaction transaction)
        {
            string sql = string.Format("INSERT INTO AuditParams ([{0}], [{1}], [{2}]) VALUES (@AuditHistoryId, @Key, @Value)",
                CMDal.AuditParamsColumnAuditHistoryID, CMDal.AuditParamsColumnKey, CMDal.AuditParamsColumnValue);
            foreach (AuditParam auditParam in auditHistory.AuditParams)
            {
                auditParam.AuditHistoryId = auditHistory.Id;
                SqlCommand cmd = new SqlCommand(sql, connection, transaction);
                cmd.Parameters.AddWithValue("@AuditHistoryId", auditParam.AuditHistoryId);
                cmd.Parameters.AddWithValue("@Key", auditParam.Key);
                cmd.Parameters.AddWithValue("@Value", auditParam.Value);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        /// <summary>
        /// Stores the audit histories and their parameters in one transaction.
        /// </summary>
        public static void AddAuditHistories(List<AuditHistory> auditHistories)
        {
            SqlConnection connection = new SqlConnection(CMDal.Instance.GetConnectionString());
            // The transaction is declared outside the try so the catch can tell whether
            // BeginTransaction was reached; if Open fails, there is nothing to roll back.
            SqlTransaction transaction = null;
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();
                // All histories share the connection and the transaction, so a SqlException on any
                // one of them rolls back every row written earlier in this call.
                foreach (AuditHistory auditHistory in auditHistories)
                {
                    AddAuditHistory(auditHistory, connection, transaction);
                }
                // An empty list commits an empty transaction and writes nothing.
                transaction.Commit();
            }
            catch (SqlException sqlEx)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                CMDal.throwDalException(sqlEx, CMDal.Instance.GetConnectionString());
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
