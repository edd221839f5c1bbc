namespace DotDcmDal
{
    using DotDcmBusinessObjects;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    /// <summary>
    /// Audit entry points that do no database work; every method returns straight away.
    /// </summary>
    public sealed class DalAudit
    {
        private DalAudit()
        {
        }

        #region public Methods

        /// <summary>
        /// Always returns true and fills nothing.
        /// </summary>
        public static bool FillAuditEventsTable()
        {
            bool bResult = true;

            return bResult;
        }

        /// <summary>
        /// Always returns 0, whatever the name.
        /// </summary>
        public static int GetAuditEventIdByName(string auditEventName)
        {
            int idAuditEvent = 0;

            return idAuditEvent;
        }

        /// <summary>
        /// Always returns true and records nothing.
        /// </summary>
        public static bool AddAuditHistory(AuditHistory auditHistory)
        {
            bool bResult = true;

            return bResult;
        }

        #endregion

        #region Private Methods

        private static void AddAuditHistory(AuditHistory auditHistory, SqlConnection connection, SqlTransaction transaction)
        {
        }

        private static void AddAuditParams(AuditHistory auditHistory, SqlConnection connection, SqlTransaction transaction)
        {
        }

        #endregion

        /// <summary>
        /// Takes the list and does nothing with it, including when it is empty or null.
        /// </summary>
        public static void AddAuditHistories(List<AuditHistory> auditHistories)
        {
        }
    }
}
