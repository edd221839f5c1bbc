/*
 * Counts rows of the AttackEvents table with SQL aggregate queries, grouped by site (host_name),
 * by category or by server, and turns each result row into a summary object. Filters can cover
 * server, date window, categories, client IP addresses and minimum severity. Each method builds
 * one SQL string with string.Format and appends, passing text values through EscapeSqlLiteral. It
 * runs that string through ExecuteReader on a new SqlConnection, maps rows with the matching
 * Populate...FromDataReader helper and closes the connection and reader in a finally block. List
 * methods read every row, while single-site methods read only the first row; open-ended queries
 * pass Int64.MaxValue to the helpers as the end date.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotDcmBusinessObjects;
using DotDcmLib;
using System.Data.SqlClient;

namespace DotDcmDal
{
	public partial class CMDal
	{
		/// <summary>
		/// Doubles each single quote so a value can sit inside a '...' literal in the composed SQL,
		/// for example O'Brien becomes O''Brien; a null value is returned as null.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Gets the Attacks Summaries for Different DotDcm Sites
		/// </summary>
		/// <param name="server_id"></param>
		/// <param name="start_date"></param>
		/// <returns></returns>
		public List<SiteAttacksSummary> GetSitesAttacksSummaries(Int32 server_id, Int64 start_date)
		{
			List<SiteAttacksSummary> summaries = new List<SiteAttacksSummary>();
			// Counts events per host_name for one server with date strictly after start_date and
			// drops 'License Check' rows, so the busiest site comes first.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and date > {1} and category <> 'License Check' group by host_name order by Amount desc", server_id, start_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				// ExecuteReader is given the connection created above, which is why the finally
				// block below closes that connection itself.
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// Rows carry only Site and Amount, so server_id is handed to the populate
					// helper separately.
					SiteAttacksSummary summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
					summaries.Add(summary);
				}
			}
			catch (SqlException sqlEx)
			{
				// SQL errors are passed to throwDalException, and any other exception is rethrown
				// from the second catch.
				throwDalException(sqlEx);
			}

			catch (Exception ex)
			{
				throw ex;
			}

			finally
			{
				connection.Close();
				// reader is still null if ExecuteReader failed; the empty catch swallows the error
				// from calling Close on it, so the exception already in flight is the one the
				// caller sees.
				try
				{
					reader.Close();
				}
				catch{}
			}
			return summaries;
		}

		/// <summary>
		/// Get SiteAttacksSummary
		/// </summary>
		/// <param name="server_id"></param>
		/// <param name="siteName"></param>
		/// <param name="start_date"></param>
		/// <returns></returns>
		public SiteAttacksSummary GetSiteAttacksSummary(Int32 server_id, string siteName ,long start_date, string[] clientIPs, int severity)
		{
			// host_name must match siteName exactly; grouping by host_name with a single host
			// yields at most one row.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and host_name = '{1}' and date > {2} and category <> 'License Check' ", server_id, EscapeSqlLiteral(siteName), start_date);
			// A null or empty clientIPs array adds no IP filter; otherwise the addresses are
			// OR-joined inside one parenthesised group.
			if (clientIPs != null && clientIPs.Length > 0)
			{
				StringBuilder clientIPstr = new StringBuilder("");
				clientIPstr.Append("and (");
				foreach (string client in clientIPs)
				{
					// The builder still equals "and (" only before the first address, so "or "
					// goes before every later one; for {"a","b"} the result is "and
					// (client_ip_address='a' or client_ip_address='b' )".
					if (clientIPstr.ToString() != "and (") clientIPstr.Append("or ");
					clientIPstr.AppendFormat("client_ip_address='{0}' ", EscapeSqlLiteral(client));
				}
				clientIPstr.Append(")");
				sqlCmd += string.Format(" {0} ", clientIPstr.ToString());
			}
			// -1 turns the severity filter off; any other value keeps events with severity at or
			// above it.
			if(severity!=-1)
			{
				sqlCmd += string.Format(" and severity >= {0} ", severity);
			}
			sqlCmd += " group by host_name order by Amount desc";

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			SiteAttacksSummary summary = default(SiteAttacksSummary);
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				// Only the first row is read; when nothing matches, the default value of
				// SiteAttacksSummary is returned.
				if (reader.Read())
				{
					summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return summary;
		}


		public SiteAttacksSummary GetSiteAttacksSummary(Int32 server_id, string siteName, long start_date,
			AttackCategory[] categories, string[] clientIPs,int severity)
		{
			// This overload adds no 'License Check' exclusion, so those events are counted unless
			// a categories list leaves them out.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} "+
				"and host_name = '{1}' and date > {2}",
				server_id, EscapeSqlLiteral(siteName), start_date);
			// A non-null categories array becomes an OR-joined category='...' group, with the
			// length check putting "or " before every name after the first.
			if (categories != null)
			{
				StringBuilder cateStr = new StringBuilder("");
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
				sqlCmd += string.Format(" and ({0}) ", cateStr.ToString());

			}
			// In this overload the severity filter is applied whether or not categories
			// is given.
			if (severity != -1)
			{
				sqlCmd += string.Format(" and severity>={0} ", severity);
			}
			
			{
				// The bare braces only scope the IP builder, connection and reader; the IP group
				// is appended straight onto the severity or category text.
				StringBuilder clientIPstr;
				if (clientIPs != null && clientIPs.Length > 0)
				{
					clientIPstr = new StringBuilder("");
					clientIPstr.Append("and (");
					foreach (string client in clientIPs)
					{
						if (clientIPstr.ToString() != "and (") clientIPstr.Append("or ");
						clientIPstr.AppendFormat("client_ip_address='{0}' ", EscapeSqlLiteral(client));
					}
					clientIPstr.Append(")");
					sqlCmd += clientIPstr.ToString();
				}
				
				// Grouping and ordering must come last, after every WHERE fragment has been
				// appended.
				sqlCmd += " group by host_name order by Amount desc";
				SqlConnection connection = new SqlConnection(m_ConnectionString);
				SqlDataReader reader = null;
				SiteAttacksSummary summary = default(SiteAttacksSummary);
				try
				{
					reader = this.ExecuteReader(sqlCmd, connection);
					if (reader.Read())
					{
						summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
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
					connection.Close();
					try
					{
						reader.Close();
					}
					catch { }
				}
				return summary;
			}
		}


		public SiteAttacksSummary GetSiteAttacksSummary(int server_id, string siteName, long start_date, long end_date,
			DotDcmBusinessObjects.AttackCategory[] categories, string[] clientIPs, int severity)
		{
			// BETWEEN includes both ends: with start_date 100 and end_date 200, events dated 100
			// and 200 are both counted.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and host_name = '{1}' and date between {2} and {3} ",
				server_id, EscapeSqlLiteral(siteName), start_date, end_date);
			// Like the other overload that takes categories, this one applies no 'License Check'
			// exclusion.
			if (categories != null)
			{
				StringBuilder cateStr = new StringBuilder("");
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
				sqlCmd += string.Format("and ({0}) ", cateStr.ToString());
			}
			if (severity != -1)
			{
				sqlCmd += string.Format("and severity >= {0} ", severity);
			}
			if (clientIPs != null && clientIPs.Length > 0)
			{
				StringBuilder clientIPstr = new StringBuilder("");
				clientIPstr.Append("and (");
				foreach (string client in clientIPs)
				{
					if (clientIPstr.ToString() != "and (") clientIPstr.Append("or ");
					clientIPstr.AppendFormat("client_ip_address='{0}' ", EscapeSqlLiteral(client));
				}
				clientIPstr.Append(")");
				sqlCmd += string.Format(" {0} ", clientIPstr.ToString());
			}
			
			
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			SiteAttacksSummary summary = default(SiteAttacksSummary);
			// No leading space is needed because the base query and every appended fragment end
			// with a space.
			sqlCmd += "group by host_name order by Amount desc";
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				if (reader.Read())
				{
					summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return summary;
		}
		public SiteAttacksSummary GetSiteAttacksSummary(int server_id, string siteName, long start_date, long end_date,
			string[] clientIPs, int severity)
		{
			// Same date window as the overload above, but without a category filter and with
			// 'License Check' rows always left out.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and host_name = '{1}' and date between {2} and {3} and category <> 'License Check' ",
				server_id, EscapeSqlLiteral(siteName), start_date, end_date);

			if (severity != -1)
			{
				sqlCmd += string.Format("and severity >= {0} ", severity);
			}

			
			if (clientIPs != null && clientIPs.Length > 0)
			{
				StringBuilder clientIPstr = new StringBuilder("");
				clientIPstr.Append("and (");
				foreach (string client in clientIPs)
				{
					if (clientIPstr.ToString() != "and (") clientIPstr.Append("or ");
					clientIPstr.AppendFormat("client_ip_address='{0}' ", EscapeSqlLiteral(client));
				}
				clientIPstr.Append(")");
				sqlCmd += string.Format(" {0} ", clientIPstr.ToString());
			}
			// Relies on the trailing space of the preceding fragment, as in the overload above.
			sqlCmd += "group by host_name order by Amount desc";

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			SiteAttacksSummary summary = default(SiteAttacksSummary);
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				if (reader.Read())
				{
					summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return summary;
		}
		/// <summary>
		/// Gets the Attacks Summaries for Different DotDcm Sites
		/// </summary>
		/// <param name="server_id"></param>
		/// <param name="start_date"></param>
		/// <returns></returns>
		public List<SiteAttacksSummary> GetSitesAttacksSummaries(Int32 server_id, Int64 start_date, Int64 end_date)
		{
			List<SiteAttacksSummary> summaries = new List<SiteAttacksSummary>();
			// Same per-site count as the start-date-only version, over an inclusive date window,
			// with the busiest site first.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and date between {1} and {2} and category <> 'License Check' group by host_name order by Amount desc", server_id, start_date, end_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					SiteAttacksSummary summary = PopulateSiteAttacksSummaryFromDataReader(reader, server_id);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return summaries;
		}

		public List<CategoryAttacksSummary> GetTotalAttacksCategorySummary(long start_date)
		{
			List<CategoryAttacksSummary> summaries = new List<CategoryAttacksSummary>();
			// The join with servers on deleted = 0 leaves out events belonging to servers flagged
			// as deleted; the date column is the one on attackevents.
			string sqlCmd = string.Format("select a.category, count(*) Amount from attackevents a, servers s where s.deleted = 0 and s.server_id = a.server_id and a.category <> 'License Check' and date> {0} group by a.category", start_date);
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// Rows hold only category and Amount, so the populate helper is called without
					// a server or site.
					CategoryAttacksSummary summary = PopulateCategoryAttacksSummaryFromDataReader(reader);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return summaries;
		}

		public List<CategoryAttacksSummary> GetTotalAttacksCategorySummary(long start_date, int serverId)
		{
			List<CategoryAttacksSummary> summaries = new List<CategoryAttacksSummary>();
			// Same as the overload above, narrowed to one server by matching a.server_id.
			string sqlCmd = string.Format("select a.category, count(*) Amount from attackevents a, servers s where s.deleted = 0 and a.server_id = {0} and s.server_id = a.server_id and a.category <> 'License Check' and date> {1} group by a.category",
				serverId, start_date);
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					CategoryAttacksSummary summary = PopulateCategoryAttacksSummaryFromDataReader(reader);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return summaries;
		}

		public List<CategoryAttacksSummary> GetCategoryAttacksSummaries(Int32 serverID, string siteName, long start_date, long end_date, 
			AttackCategory[] categories, int severity, string[] clientIps)
		{
			List<CategoryAttacksSummary> summaries = new List<CategoryAttacksSummary>();
			// The placeholders are filled in the order dates, server, site, which differs from the
			// order of the method parameters.
			string sqlCmd = "SELECT category Category, count(*) Amount FROM AttackEvents WHERE date between {0} and {1} and server_id = {2} and host_name = '{3}'";
			sqlCmd = string.Format(sqlCmd, start_date, end_date, serverID, EscapeSqlLiteral(siteName));
			// 'License Check' rows are excluded only when categories is null; given a list, only
			// the listed categories are counted, which may include that one.
			if (categories != null)
			{
				StringBuilder cateStr = new StringBuilder("");
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
				sqlCmd += string.Format(" and ({0}) ", cateStr.ToString());
			}
			else { sqlCmd += " and category <> 'License Check' "; }
			StringBuilder clientIPstr = new StringBuilder("");
			// clientIps is read without a null check, so callers pass an empty array to skip the
			// IP filter.
			if (clientIps.Length > 0)
			{
				foreach (string clientip in clientIps)
				{
					// The builder starts empty here, so its length alone decides whether "or " is
					// needed.
					if (clientIPstr.Length != 0) clientIPstr.Append("or ");
					clientIPstr.AppendFormat("client_ip_address = '{0}' ", EscapeSqlLiteral(clientip));
				}
				sqlCmd += string.Format(" and ({0}) ", clientIPstr.ToString());
			}
			if (severity != -1)
			{
				sqlCmd += string.Format(" and severity >= {0}", severity);
			}
			sqlCmd += " group by category";
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// The server and site that were filtered on are passed along because the rows
					// only carry category and Amount.
					CategoryAttacksSummary summary = PopulateCategoryAttacksSummaryFromDataReader(reader, serverID, siteName);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return summaries;
		}


		/// <summary>
		/// Counts events per category across several sites at once; each site is a (server_id,
		/// host_name) pair, and the pairs are OR-joined.
		/// </summary>
		public List<CategoryAttacksSummary> GetCategoryAttacksSummaries(Site[] sites, long dateFrom, long dateTo, AttackCategory[] categories, string[] clientIps, int severity)
		{
			List<CategoryAttacksSummary> summaries = new List<CategoryAttacksSummary>();
			string sqlCmd;
			// Categories are collected first and added to the query only if something was built; a
			// null or empty array adds no category filter and no 'License Check' exclusion.
			StringBuilder cateStr = new StringBuilder("");
			if (categories != null)
			{
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
			}
			StringBuilder clientIPstr = new StringBuilder("");
			// clientIps and sites are iterated directly, so both must be non-null.
			foreach (string clientip in clientIps)
			{

				if (clientIPstr.Length != 0) clientIPstr.Append("or ");
				clientIPstr.AppendFormat("client_ip_address = '{0}' ", EscapeSqlLiteral(clientip));

			}
			StringBuilder siteStr = new StringBuilder("");
			foreach (Site site in sites)
			{
				if (siteStr.Length != 0) siteStr.Append("or ");
				// Each site adds a pair such as "(server_id=3 and host_name='x') ", so the same
				// host name on two servers stays distinct.
				siteStr.AppendFormat("(server_id={0} and host_name='{1}') ", site.ServerID, EscapeSqlLiteral(site.Name));
			}
			// The site group is wrapped in its own parentheses so its ORs do not mix with the
			// ANDed filters after it.
			sqlCmd = string.Format("SELECT category Category, count(*) Amount from AttackEvents WHERE ({0}) and date between {1} and {2} ", siteStr.ToString(),
			dateFrom, dateTo);
			if (severity != -1)
			{
				sqlCmd += string.Format(" and severity >= {0} ", severity);
			}

			// An empty builder means no filter; this check is what lets empty category or IP
			// arrays through without an empty "()" group.
			if(cateStr.ToString()!="") sqlCmd += string.Format("and ({0}) ", cateStr.ToString());
			
			if(clientIPstr.ToString()!="") sqlCmd += string.Format("and ({0}) ", clientIPstr.ToString());
			
			sqlCmd += " group by category";
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// Rows from different sites are combined per category, so no server or site is
					// passed to the helper.
					CategoryAttacksSummary summary = PopulateCategoryAttacksSummaryFromDataReader(reader);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return summaries;
		}

		public List<CategoryAttacksSummary> GetTotalAttacksCategorySummary(long start_date, long end_date)
		{
			List<CategoryAttacksSummary> summaries = new List<CategoryAttacksSummary>();
			// Unlike the start-date-only overload, this one does not join Servers, so events are
			// counted whatever the server's deleted flag.
			string sqlCmd = string.Format("SELECT category Category, count(*) Amount FROM AttackEvents WHERE date between {0} and {1} and category <> 'License Check' group by category", 
				start_date, end_date);
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					CategoryAttacksSummary summary = PopulateCategoryAttacksSummaryFromDataReader(reader);
					summaries.Add(summary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return summaries;
		}

		public List<ServerAttacksDetailedSummary> GetServersAttacksDetailedSummaries(Int64 start_date, 
			DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			List<ServerAttacksDetailedSummary> allDetailedSummaries = new List<ServerAttacksDetailedSummary>();
			// The inner query counts non-'License Check' events per server_id after start_date and
			// the join adds server_name; servers with no matching events produce no row.
			string sqlCmd = string.Format("select att.server_id server_id, srv.server_name server_name, att.Amount Amount from (select server_id , count(*) Amount from AttackEvents where date > {0} and category <> 'License Check' group by server_id) att, (select server_name, server_id from Servers) srv where att.server_id = srv.server_id", 
				start_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// categories and severity are not applied to the count query; they are only
					// handed to the populate helper, with Int64.MaxValue as the open end date.
					ServerAttacksDetailedSummary detailedSummary = PopulateServerAttacksDetailedSummaryFromDataReader(reader, start_date, Int64.MaxValue, categories, severity);
					allDetailedSummaries.Add(detailedSummary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return allDetailedSummaries;
		}
		public List<ServerAttacksDetailedSummary> GetServersAttacksDetailedSummaries(Int64 start_date, Int64 end_date, 
			DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			List<ServerAttacksDetailedSummary> allDetailedSummaries = new List<ServerAttacksDetailedSummary>();
            // Same per-server join as above over an inclusive date window.
            string sqlCmd = string.Format("select att.server_id server_id, srv.server_name server_name, att.Amount Amount from (select server_id , count(*) Amount from AttackEvents where date between {0} and {1} and category <> 'License Check' group by server_id) att, (select server_name, server_id from Servers) srv where att.server_id = srv.server_id",
				start_date, end_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// The real end_date is passed here, so the helper sees the same window that
					// the count used.
					ServerAttacksDetailedSummary detailedSummary = PopulateServerAttacksDetailedSummaryFromDataReader(reader, start_date, end_date, categories, severity);
					allDetailedSummaries.Add(detailedSummary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return allDetailedSummaries;
		}


		public List<SiteAttacksDetailedSummary> GetSitesAttacksDetailedSummaries(Int32 server_id, Int64 start_date, 
			DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			List<SiteAttacksDetailedSummary> allDetailedSummaries = new List<SiteAttacksDetailedSummary>();
			// Site counts ignore categories and severity; those values and the open end
			// Int64.MaxValue only reach the populate helper for each site.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and date > {1} and category <> 'License Check' group by host_name order by Amount desc",
				server_id, start_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// server_id is passed because the query selects only Site and Amount.
					SiteAttacksDetailedSummary detailedSummary = PopulateSiteAttacksDetailedSummaryFromDataReader(reader, server_id, start_date, Int64.MaxValue, categories, severity);
					allDetailedSummaries.Add(detailedSummary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return allDetailedSummaries;
		}

		public List<SiteAttacksDetailedSummary> GetSitesAttacksDetailedSummaries(Int32 server_id, Int64 start_date, Int64 end_date, 
			DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			List<SiteAttacksDetailedSummary> allDetailedSummaries = new List<SiteAttacksDetailedSummary>();
			// Same per-site count as above over an inclusive date window, with the window passed
			// through unchanged.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and date between {1} and {2} and category <> 'License Check' group by host_name order by Amount desc",
				server_id, start_date, end_date);

			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					SiteAttacksDetailedSummary detailedSummary = PopulateSiteAttacksDetailedSummaryFromDataReader(reader, server_id, start_date, end_date, categories, severity);
					allDetailedSummaries.Add(detailedSummary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return allDetailedSummaries;
		}

		public SiteAttacksDetailedSummary GetSiteAttacksDetailedSummary(Int32 server_id, string siteName, Int64 start_date, DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			// Here categories and severity do narrow the count, unlike the list version above, and
			// 'License Check' is excluded only when categories is null.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and host_name = '{1}' and date > {2}",
			server_id, EscapeSqlLiteral(siteName), start_date);
			if (categories != null)
			{
				StringBuilder cateStr = new StringBuilder("");
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
				sqlCmd += string.Format(" and ({0}) ", cateStr.ToString());
			}
			else { sqlCmd += " and category <> 'License Check'"; }
			if (severity != -1) { sqlCmd += string.Format(" and severity >= {0}", severity); }
			sqlCmd += " group by host_name order by Amount desc";
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			SiteAttacksDetailedSummary detailedSummary = default(SiteAttacksDetailedSummary);
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				if (reader.Read())
				{
					// Only the first row is used; with no matching events the default
					// SiteAttacksDetailedSummary is returned.
					detailedSummary = PopulateSiteAttacksDetailedSummaryFromDataReader(reader, server_id, start_date, Int64.MaxValue, categories, severity);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return detailedSummary;
		}

		public SiteAttacksDetailedSummary GetSiteAttacksDetailedSummary(Int32 server_id, string siteName, Int64 start_date, Int64 end_date, 
			DotDcmBusinessObjects.AttackCategory[] categories, int severity)
		{
			// Severity is added before categories here; since both are ANDed, the order does not
			// change which rows match.
			string sqlCmd = string.Format("select host_name Site, count(*) Amount from AttackEvents where server_id = {0} and host_name = '{1}' and date between {2} and {3} ",
			server_id, EscapeSqlLiteral(siteName), start_date, end_date);
			if (severity != -1)
			{
				sqlCmd += string.Format("and severity >= {0} ", severity);

			}
			// No 'License Check' exclusion is applied in this overload, even when categories is
			// null.
			if (categories != null)
			{
				StringBuilder cateStr = new StringBuilder("");
				foreach (AttackCategory category in categories)
				{
					if (cateStr.Length != 0) cateStr.Append("or ");
					cateStr.AppendFormat("category='{0}' ", EscapeSqlLiteral(category.CategoryName));
				}
				sqlCmd += string.Format("and ({0}) ", cateStr.ToString());
			}
			sqlCmd +=" group by host_name order by Amount desc";
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			SiteAttacksDetailedSummary detailedSummary = default(SiteAttacksDetailedSummary);
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				if (reader.Read())
				{
					// Uses the caller's end_date rather than Int64.MaxValue, matching the BETWEEN
					// window above.
					detailedSummary = PopulateSiteAttacksDetailedSummaryFromDataReader(reader, server_id, start_date, end_date, categories, severity);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch { }
			}
			return detailedSummary;
		}

		public List<CategoryAttacksDetailedSummary> GetCategoryAttacksDetailedSummaries(Int64 start_date)
		{
			List<CategoryAttacksDetailedSummary> allDetailedSummaries = new List<CategoryAttacksDetailedSummary>();
			// Counts every non-'License Check' event after start_date per category, across all
			// servers and sites, with no Servers join.
			string sqlCmd = string.Format("SELECT category Category, count(*) Amount FROM AttackEvents WHERE date > {0} and category <> 'License Check' group by category", 
				start_date);
			SqlConnection connection = new SqlConnection(m_ConnectionString);
			SqlDataReader reader = null;
			try
			{
				reader = this.ExecuteReader(sqlCmd, connection);
				while (reader.Read())
				{
					// Int64.MaxValue marks the window as open-ended for the detailed-summary
					// helper.
					CategoryAttacksDetailedSummary detailedSummary = PopulateCategoryAttacksDetailedSummaryFromDataReader(reader, start_date, Int64.MaxValue);
					allDetailedSummaries.Add(detailedSummary);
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
				connection.Close();
				try
				{
					reader.Close();
				}
				catch{}
			}
			return allDetailedSummaries;
		}

	}
}
