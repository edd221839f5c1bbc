/*
 * Reads attack event rows from the AttackEvents table, and counts of those rows per client address
 * or per server, for the CMDal data access class. Each public method builds a SELECT statement as
 * text by appending filters for sites, categories, client addresses, date ranges and a minimum
 * severity. It runs the statement through ExecuteReader on a new SqlConnection built from
 * m_ConnectionString and maps each row with PopulateAttackEventFromDataReader,
 * PopulateClientIPAttacksSummaryFromDataReader or PopulateServerAttacksSummaryFromDataReader. Text
 * values go through SqlLiteral before they are placed inside quotes, while numbers are formatted
 * straight into the statement. A SqlException is passed to throwDalException, and a finally block
 * closes the connection and then the reader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotDcmLib;
using DotDcmBusinessObjects;
using System.Data.SqlClient;

namespace DotDcmDal
{
    public partial class CMDal
    {
        #region Attack Packets

        /// <summary>
        /// Doubles every single quote so the value can sit between the single quotes of a T-SQL
        /// string literal; O'Neil becomes O''Neil, which the server reads back as O'Neil. A null
        /// input is returned as null, and string.Format then writes it as empty text.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Gets the attack events.
        /// </summary>
        public List<AttackEvent> GetAttackEvents(Site[] sites, string clientIP, long dateFrom, long dateTo, int severity)
        {
            // Returns events for one client address across the given sites, newest first, with
            // date between dateFrom and dateTo inclusive. License Check rows are always left out
            // here. The sites array must not be null, because the loop below enumerates it before
            // the try block.
            List<AttackEvent> aeList = new List<AttackEvent>();

            string sql;

            // Each site adds one server_id and host_name clause, and the clauses are joined with
            // 'or ', so an event matches when it belongs to any listed site. An empty sites array
            // leaves this builder empty, and the WHERE clause then holds just '()'.
            StringBuilder sitesCondition = new StringBuilder("");

            foreach (Site s in sites)
            {
                // The separator is added only before the second and later clauses, so the
                // condition never starts with 'or'.
                if (sitesCondition.Length != 0)
                {
                    sitesCondition.Append("or ");
                }
                // Two sites (1, "a") and (2, "b") give: (server_id=1 and host_name='a') or
                // (server_id=2 and host_name='b'), with a trailing space after each clause.
                sitesCondition.AppendFormat("(server_id={0} and host_name='{1}') ", s.ServerID, SqlLiteral(s.Name));
            }

            // The site clauses sit inside parentheses because AND binds tighter than OR in T-SQL.
            // Without them, the category, date and client conditions would apply only to the last
            // site in the list.
            sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and category <> 'License Check' and date between {1} and {2} and client_ip_address='{3}'",
                sitesCondition.ToString(), dateFrom, dateTo, SqlLiteral(clientIP));

            // -1 turns off the severity filter. Any other value, including 0 or a negative one,
            // keeps rows whose severity is at or above it.
            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            // Ordering is appended last because ORDER BY has to follow the whole WHERE clause.
            sql += " order by date desc";

            // A new connection is made for each call and handed to ExecuteReader together with the
            // statement. The finally block below closes it whether reading succeeds or not.
            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            // Rows are mapped one at a time as the reader advances. When
            // PopulateAttackEventFromDataReader returns null, that row is dropped instead of
            // adding a null entry to the list.
            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                // Only SqlException is handled here; any other exception leaves the method once
                // the finally block has run. If throwDalException returns, the method returns the
                // rows read so far.
                this.throwDalException(sqlEx);
            }
            finally
            {
                // The connection is closed before the reader. dr is still null when ExecuteReader
                // threw, so dr.Close() raises NullReferenceException, and the empty catch absorbs
                // it so it does not replace the exception already in flight.
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }


        /// <summary>
        /// Gets the attack events.
        /// </summary>
        public List<AttackEvent> GetAttackEvents(Site[] sites, AttackCategory[] categories, long dateFrom, long dateTo, int severity)
        {

            // Returns events for the given sites with date between dateFrom and dateTo inclusive,
            // newest first. The results can be limited to a set of categories and to a minimum
            // severity, where -1 means no severity limit.
            List<AttackEvent> aeList = new List<AttackEvent>();

            string sql;
            

            // A null categories array and an empty one both leave this builder empty. Both then
            // take the branch below that excludes License Check instead of filtering by category.
            StringBuilder categoriesCondition = new StringBuilder("");

            if (categories != null)
            {
                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    // Category names are compared as quoted text. Categories A, B and C give
                    // category='A' or category='B' or category='C'.
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }
            }

            StringBuilder sitesCondition = new StringBuilder("");

            foreach (Site s in sites)
            {
                if (sitesCondition.Length != 0)
                {
                    sitesCondition.Append("or ");
                }
                sitesCondition.AppendFormat("(server_id={0} and host_name='{1}') ", s.ServerID, SqlLiteral(s.Name));
            }

            // When categories are listed, only those categories are returned, so License Check
            // rows appear only if that name is in the list. Otherwise every category except
            // License Check is returned. The four statements cover the two category cases, each
            // with severity on or off.
            if (categoriesCondition.ToString() != "")
            {
                if (severity != -1)
                {
                    // Site group and category group each get their own parentheses, so neither
                    // 'or' list absorbs the other or the date and severity conditions.
                    sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and ({1}) and severity >= {2} and date between {3} and {4} order by date desc",
                        sitesCondition.ToString(), categoriesCondition.ToString(), severity, dateFrom, dateTo);
                }
                else
                {
                    sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and ({1}) and date between {2} and {3} order by date desc",
                        sitesCondition.ToString(), categoriesCondition.ToString(), dateFrom, dateTo);
                }
            }
            else
            {

                if (severity != -1)
                {
                    sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and category <> 'License Check' and date between {1} and {2} and severity >= {3} order by date desc",
                        sitesCondition.ToString(), dateFrom, dateTo, severity);
                }
                else
                {
                    sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and category <> 'License Check' and date between {1} and {2} order by date desc",
                        sitesCondition.ToString(), dateFrom, dateTo);
                }
            }


            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        public List<AttackEvent> GetAttackEvents(Site[] sites, AttackCategory[] categories,string[] clientIpArray, long dateFrom, long dateTo, int severity)
        {
            // Combines site, date, optional category, optional client address and optional
            // severity filters, newest first. Unlike the two overloads above, a null or empty
            // categories value adds no category condition at all, so License Check rows are
            // included.
            List<AttackEvent> aeList = new List<AttackEvent>();

            string sql = "";

            StringBuilder categoriesCondition = new StringBuilder("");

            if (categories != null)
            {
                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }
            }

            // clientIpArray must not be null, because the loop below enumerates it. An empty array
            // leaves this builder empty, and the client filter is skipped.
            StringBuilder clientConditions = new StringBuilder("");

            foreach (string clientIp in clientIpArray)
            {
                if (clientConditions.Length != 0)
                {
                    clientConditions.Append("or ");
                }
                // Each address is tested for equality and the tests are joined with 'or', so an
                // event from any listed address matches.
                clientConditions.AppendFormat("client_ip_address = '{0}' ", SqlLiteral(clientIp));
            }

            StringBuilder sitesCondition = new StringBuilder("");

            foreach (Site s in sites)
            {
                if (sitesCondition.Length != 0)
                {
                    sitesCondition.Append("or ");
                }
                sitesCondition.AppendFormat("(server_id={0} and host_name='{1}') ", s.ServerID, SqlLiteral(s.Name));
            }

            // The statement grows one optional clause at a time. Each fragment brings its own
            // leading and trailing spaces, so the pieces stay apart no matter which of them are
            // present.
            sql = string.Format("SELECT * FROM AttackEvents WHERE ({0}) and date between {1} and {2} ", 
                sitesCondition.ToString(), dateFrom, dateTo);
            if (categoriesCondition.ToString() != "")
            {
                // The category list is wrapped in parentheses for the same reason as the sites:
                // AND binds tighter than OR. Without them, only the last category would carry the
                // remaining conditions.
                sql += string.Format(" and ({0}) ", categoriesCondition.ToString());
                
            }

            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            // With one site, categories X and Y, severity 3 and clients c1 and c2, the WHERE
            // clause reads: (site) and date between F and T and (category='X' or category='Y') and
            // severity >= 3 and (client_ip_address = 'c1' or client_ip_address = 'c2').
            if (clientConditions.ToString() != "")
            {
                sql += string.Format(" and ({0}) ", clientConditions.ToString());
            }

            sql += " order by date desc";

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }

            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId)
        {
            // Returns every event for one server, with no date, site or category filter and no
            // ORDER BY, so rows come back in whatever order the server produces. License Check
            // rows are included.
            List<AttackEvent> aeList = new List<AttackEvent>();

            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0}", serverId);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, long start_date)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();

            // 'date >' is strict, so an event stamped exactly at start_date is not returned. No
            // ordering is applied.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and date > {1}", serverId, start_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        public List<AttackEvent> GetServerAttackEvents(int serverId, long start_date, long end_date)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();

            // BETWEEN includes both ends, so events at start_date and at end_date are both
            // returned. A start_date later than end_date matches nothing.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and date between {1} and {2}", serverId, start_date, end_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, long start_date)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();

            // Narrows the server to one site by host_name, with the same strict lower date bound
            // as the two-argument date overload and no ordering.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and host_name = '{1}' and date > {2}", serverId, SqlLiteral(siteName), start_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, long start_date, long end_date)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();
            // Same site filter, with a date range inclusive at both ends; the results are
            // unordered.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and host_name = '{1}' and date between {2} and {3}",
                serverId, SqlLiteral(siteName), start_date, end_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, string category, long start_date, int severity)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();
            // Matches exactly one category by name. Unlike the array overloads, nothing excludes
            // License Check, so passing that name returns those rows.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and host_name = '{1}' and category = '{2}' and date > {3}",
                serverId, SqlLiteral(siteName), SqlLiteral(category), start_date);

            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, string category, long start_date, long end_date, int severity)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();
            // The base text ends with a space, which lets the severity fragment below begin
            // directly with 'and'. This overload adds no ORDER BY.
            string sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and host_name = '{1}' and category = '{2}' and date between {3} and {4} ",
                serverId, SqlLiteral(siteName), SqlLiteral(category), start_date, end_date);

            if (severity != -1)
            {
                sql += string.Format("and severity >= {0}", severity);
            }


            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, AttackCategory[] categories, long start_date, long end_date, int severity)
        {

            List<AttackEvent> aeList = new List<AttackEvent>();
            string sql;
            // A null categories array makes this method return null rather than an empty list, so
            // callers must check for null before using the result. An empty array is not null and
            // produces '()' in the WHERE clause.
            if (categories != null)
            {
                StringBuilder categoriesCondition = new StringBuilder("");
                
                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }

                sql = string.Format("SELECT * FROM AttackEvents WHERE server_id={0} and host_name = '{1}' and ({2}) and date between {3} and {4} ",
                    serverId, SqlLiteral(siteName), categoriesCondition.ToString(), start_date, end_date);

                if (severity != -1)
                {
                    sql += string.Format(" and severity >= {0} ", severity);
                }

                // Ordering is added only in this branch, since the other branch returns before any
                // query is built or run.
                sql += " order by date desc";
            }
            else
            {
                return null;
            }

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }


        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, string siteName, AttackCategory[] categories, long start_date, long end_date, long attacksRowLimit, int severity, string[] clientIps)
        {

            // Caps the result at attacksRowLimit rows with TOP. Because the statement ends with
            // 'order by date desc', those rows are the newest matching events; a limit of 0
            // returns an empty list.
            List<AttackEvent> aeList = new List<AttackEvent>();
            string sql = string.Format("SELECT TOP {0} * FROM AttackEvents WHERE server_id={1} and host_name = '{2}' and date between {3} and {4} ",
                attacksRowLimit, serverId, SqlLiteral(siteName), start_date, end_date);

            // A null categories array means every category except License Check. A non-null array,
            // even an empty one, adds a parenthesised 'or' group instead.
            if (categories != null)
            {
                StringBuilder categoriesCondition = new StringBuilder("");

                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }

                sql += string.Format("and ({0}) ",  categoriesCondition.ToString());
            }
            else
            {
                sql += "and category <> 'License Check'";
            }

            StringBuilder clientIpCondition = new StringBuilder("");

            // clientIps must not be null, because its Length is read here. An empty array adds no
            // client condition, so all addresses are returned.
            if (clientIps.Length > 0)
            {

                foreach (string clientIp in clientIps)
                {
                    if (clientIpCondition.Length != 0)
                    {
                        clientIpCondition.Append("or ");
                    }
                    clientIpCondition.AppendFormat("client_ip_address = '{0}' ", SqlLiteral(clientIp));
                }

                sql += string.Format("and ({0}) ", clientIpCondition.ToString());
            }


            // The severity condition is appended after the client group; its position does not
            // matter, since every group is joined with 'and'.
            if (severity != -1)
            {
                sql += string.Format("and severity >= {0} ", severity);
            }

            sql += "order by date desc";
                    
            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        /// <summary>
        /// Gets the server attack events.
        /// </summary>
        public List<AttackEvent> GetServerAttackEvents(int serverId, int depth)
        {
            List<AttackEvent> aeList = new List<AttackEvent>();

            // Takes the first depth rows by ascending date, which are the oldest events for the
            // server, License Check rows included. A depth of 0 returns an empty list.
            string sql = string.Format("SELECT TOP {0} * FROM AttackEvents WHERE server_id={1} order by date",
                depth, serverId);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            AttackEvent ae = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ae = PopulateAttackEventFromDataReader(dr);
                    if (ae != null) aeList.Add(ae);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        public List<ClientIPAttacksSummary> GetClientIPAttacksSummary(int server_id, string site_name, AttackCategory[] categories, long start_date, long end_date, int severity)
        {
            // Counts events per client address for one site and returns one summary per address,
            // largest Amount first. The count comes from GROUP BY client_ip_address: an address
            // with 5 matching events gives one row with Amount 5.
            List<ClientIPAttacksSummary> aeList = new List<ClientIPAttacksSummary>();

            string sql = string.Format("select client_ip_address, count(*) Amount from AttackEvents where server_id={0} and host_name='{1}' and date between {2} and {3}",
                    server_id, SqlLiteral(site_name), start_date, end_date);

            if (categories != null)
            {
                StringBuilder categoriesCondition = new StringBuilder("");

                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }
                sql += string.Format(" and ({0}) ", categoriesCondition.ToString());
            }
            else
            {
                // Without categories, License Check rows are left out of the counts, as in the
                // per-event overloads.
                sql += " and category <> 'License Check' ";
            }
                    
            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            // GROUP BY has to follow the whole WHERE clause, so it is appended after the optional
            // severity condition. Amount is the alias given to count(*) in the select list, which
            // lets ORDER BY refer to it.
            sql += " group by client_ip_address order by Amount desc";


            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            ClientIPAttacksSummary ca;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ca = PopulateClientIPAttacksSummaryFromDataReader(dr);
                    // Summaries whose IP is null are not added to the list.
                    if (ca.IP != null)
                        aeList.Add(ca);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        public List<ClientIPAttacksSummary> GetClientIPAttacksSummary(int server_id, string site_name, AttackCategory[] categories, long start_date, long end_date, int severity,string[] clientIps)
        {
            // Same per-address counts, optionally limited to the addresses in clientIps. A null
            // clientIps fails at its Length check, while an empty array counts every address.
            List<ClientIPAttacksSummary> aeList = new List<ClientIPAttacksSummary>();

            string sql = string.Format("select client_ip_address, count(*) Amount from AttackEvents where server_id={0} and host_name='{1}' and date between {2} and {3}",
                    server_id, SqlLiteral(site_name), start_date, end_date);

            if (categories != null)
            {
                StringBuilder categoriesCondition = new StringBuilder("");

                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }
                sql += string.Format(" and ({0}) ", categoriesCondition.ToString());
            }
            else
            {
                sql += " and category <> 'License Check' ";
            }

            StringBuilder clientIpCondition = new StringBuilder("");

            if (clientIps.Length > 0)
            {

                foreach (string clientIp in clientIps)
                {
                    if (clientIpCondition.Length != 0)
                    {
                        clientIpCondition.Append("or ");
                    }
                    clientIpCondition.AppendFormat("client_ip_address = '{0}' ", SqlLiteral(clientIp));
                }

                // The address list gets its own parentheses so its 'or' terms do not detach from
                // the site, date and category conditions.
                sql += string.Format(" and ({0}) ", clientIpCondition.ToString());
            }

            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            sql += " group by client_ip_address order by Amount desc";


            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            ClientIPAttacksSummary ca;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ca = PopulateClientIPAttacksSummaryFromDataReader(dr);
                    if (ca.IP != null)
                        aeList.Add(ca);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }

        public ClientIPAttacksSummary GetClientIPAttacksSummary(int server_id, string site_name, AttackCategory[] categories, long start_date, long end_date, int severity, string ClientIp)
        {
            // Starts as the default value of ClientIPAttacksSummary, which is what the method
            // returns when no row matches.
            ClientIPAttacksSummary aeList = default(ClientIPAttacksSummary);

            // The equality test on a single client address means the GROUP BY yields at most one
            // row, so the ORDER BY has no effect here.
            string sql = string.Format("select client_ip_address, count(*) Amount from AttackEvents where server_id={0} and host_name='{1}' and date between {2} and {3} and client_ip_address = '{4}' ",
                    server_id, SqlLiteral(site_name), start_date, end_date, SqlLiteral(ClientIp));

            if (categories != null)
            {
                StringBuilder categoriesCondition = new StringBuilder("");

                foreach (AttackCategory c in categories)
                {
                    if (categoriesCondition.Length != 0)
                    {
                        categoriesCondition.Append("or ");
                    }
                    categoriesCondition.AppendFormat("category='{0}' ", SqlLiteral(c.CategoryName));
                }
                sql += string.Format(" and ({0}) ", categoriesCondition.ToString());
            }
            else
            {
                sql += " and category <> 'License Check' ";
            }

            if (severity != -1)
            {
                sql += string.Format(" and severity >= {0}", severity);
            }

            sql += " group by client_ip_address order by Amount desc";


            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            ClientIPAttacksSummary ca;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ca = PopulateClientIPAttacksSummaryFromDataReader(dr);
                    // The value is overwritten rather than collected: with at most one group, the
                    // last row read is the only one. Unlike the list overloads, there is no null
                    // IP check.
                    aeList = ca;
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            return aeList;
        }




        public List<ServerAttacksSummary> GetServersAttacksSummaries(long start_date)
        {
            List<ServerAttacksSummary> ssList = new List<ServerAttacksSummary>();

            // The inner query counts events after start_date per server_id, excluding License
            // Check. The comma join with Servers keeps only server_ids found in both tables, so
            // servers with no such events do not appear, and neither do events whose server_id has
            // no Servers row. Server 7 with 12 such events gives one row (7, its server_name, 12).
            // No ordering is applied.
            string sql = string.Format("select att.server_id server_id, srv.server_name server_name, att.Amount Amount from (select server_id , count(*) Amount from AttackEvents where date > {0} and category <> 'License Check' group by server_id) att, (select server_name, server_id from Servers) srv where att.server_id = srv.server_id",
                start_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                        // Every row is added; unlike the event methods, there is no null check on
                        // the mapped summary.
                        ServerAttacksSummary sa = PopulateServerAttacksSummaryFromDataReader(dr);
                        ssList.Add(sa);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                // Exceptions other than SqlException are thrown again to the caller; the finally
                // block still closes the connection and reader.
                throw ex;
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }
            
            return ssList;
        }


        public List<ServerAttacksSummary> GetServersAttacksSummaries(long start_date, long end_date)
        {
            List<ServerAttacksSummary> ssList = new List<ServerAttacksSummary>();

            // Same per-server count as the overload above, but with a date range inclusive at both
            // ends instead of a strict lower bound.
            string sql = string.Format("select att.server_id server_id, srv.server_name server_name, att.Amount Amount from (select server_id , count(*) Amount from AttackEvents where date between {0} and {1} and category <> 'License Check' group by server_id) att, (select server_name, server_id from Servers) srv where att.server_id = srv.server_id",
                start_date, end_date);

            SqlConnection conn = new SqlConnection(m_ConnectionString);

            SqlDataReader dr = null;

            try
            {
                dr = ExecuteReader(sql, conn);
                while (dr.Read())
                {
                    ServerAttacksSummary sa = PopulateServerAttacksSummaryFromDataReader(dr);
                    ssList.Add(sa);
                }
            }
            catch (SqlException sqlEx)
            {
                this.throwDalException(sqlEx);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
                try { dr.Close(); }
                catch { }
            }

            return ssList;
        }

         #endregion
    }
}
