/*
 * Stores and loads accounts with their recipients and sites, and report templates, in the SQL
 * Server tables Accounts, Accounts_Recipients, Accounts_Sites and Templates. Reads load the parent
 * rows first, and then GetAccounts fills each account's recipients and sites with one query per
 * account. Writes that span several tables share one connection and one transaction.
 * UpdateAccountData and DeleteAccount pass these to the private delete and insert helpers, which
 * never open, commit or close anything themselves. A recipient's display settings are packed into
 * a small XML string by CreatePropertiesXml and unpacked by GetPropertiesXml, so the two must use
 * the same element paths.
 */
using System.Data;
using System.Xml;
using System.Xml.XPath;

using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using DotDcmBusinessObjects;
using System.Drawing;
using DotDcmLib;

namespace DotDcmDal
{
    /// <summary>
    ///     A CMDAL component.
    /// </summary>
    public partial class CMDal
    {
        /// <summary>Values that represent Status.</summary>
        public enum Status
        {
            /// <summary>
            /// NA is listed first, so it has the value 0 and is what a Status field holds before
            /// anything is assigned.
            /// </summary>
            NA,
            Available,   // Site status is available.
            Unavailable, // Site status is unavailable.
        }

        //***************************
        #region Accounts / Sites

        /// <summary>
        ///     Adds an account emails to 'connection'.
        /// </summary>
        private void AddAccountEmails(Account account, SqlConnection connection, SqlTransaction transaction)
        {
            // Runs one INSERT per recipient on the caller's connection and transaction, so a
            // failure on any row lets the caller roll back the rows already inserted. An empty
            // Recipients list inserts nothing.
            foreach (Recipient email in account.Recipients)
            {
                // create properties xml document
                string properties = this.CreatePropertiesXml(email);

                StringBuilder sqlSelect = new StringBuilder("INSERT INTO Accounts_Recipients");
                sqlSelect.AppendFormat(" ({0}", RecipientColumn_RecipientAccountId);
                sqlSelect.AppendFormat(", {0}", RecipientColumn_RecipientAccountAddress);
                sqlSelect.AppendFormat(", {0}", RecipientColumn_RecipientAccountReportType);
                sqlSelect.AppendFormat(", {0}", RecipientColumn_RecipientAccountTemplateId);
                sqlSelect.AppendFormat(", {0}", RecipientColumn_RecipientAccountProperties);
                sqlSelect.Append(")");
                sqlSelect.Append(" VALUES (@accountId, @address, @reportType, @templateId, @properties)");
                SqlCommand sqlCmd = new SqlCommand(sqlSelect.ToString(), connection, transaction);
                sqlCmd.Parameters.AddWithValue("@accountId", account.AccountID);
                // A null address is stored as an empty string rather than a database NULL, so the
                // (string) cast in the readers never meets DBNull for rows written here.
                sqlCmd.Parameters.AddWithValue("@address", (object)email.Address ?? string.Empty);
                // Stores the enum member's name as text, which GetAccountsRecipients compares
                // against when turning the column back into a ReportTemplate.
                sqlCmd.Parameters.AddWithValue("@reportType", email.reportType.ToString());
                sqlCmd.Parameters.AddWithValue("@templateId", email.TemplateId);
                sqlCmd.Parameters.AddWithValue("@properties", (object)properties ?? string.Empty);

                // The INSERT returns no result set, so the value from ExecuteScalar is discarded
                // and the call matters only for its side effect.
                sqlCmd.ExecuteScalar();
            }
        }

        /// <summary>
        ///     Adds an account sites to 'connection'.
        /// </summary>
        private void AddAccountSites(Account account, SqlConnection connection, SqlTransaction transaction)
        {
            // Uses the same per-row pattern as AddAccountEmails: one parameterized INSERT per
            // site, inside the caller's transaction.
            foreach (Site site in account.Sites)
            {
                StringBuilder sqlSelect = new StringBuilder("INSERT INTO Accounts_Sites");
                sqlSelect.AppendFormat(" ({0}", AccountsSitesColumn_AccountSitesId);
                sqlSelect.AppendFormat(", {0}", AccountsSitesColumn_AccountSitesServerId);
                sqlSelect.AppendFormat(", {0}", AccountsSitesColumn_AccountSitesSiteName);
                sqlSelect.Append(")");
                sqlSelect.Append(" VALUES (@accountId, @serverId, @siteName)");
                SqlCommand sqlCmd = new SqlCommand(sqlSelect.ToString(), connection, transaction);
                sqlCmd.Parameters.AddWithValue("@accountId", account.AccountID);
                sqlCmd.Parameters.AddWithValue("@serverId", site.ServerID);
                // A null site name becomes an empty string, so the (string) cast in
                // PopulateAccountSitesFromDataReader does not meet DBNull for rows written here.
                sqlCmd.Parameters.AddWithValue("@siteName", (object)site.Name ?? string.Empty);

                sqlCmd.ExecuteScalar();
            }
        }

        /// <summary>
        ///     return a list of accounts.
        /// </summary>
        ///
        /// <returns>   The accounts. </returns>
        public List<Account> GetAccounts()
        {
            this.throwIfNotInitialized();

            List <Account> accountsList = new List<Account>();

            // build sql
            StringBuilder sqlSelect = new StringBuilder("SELECT * FROM Accounts");

            // The connection is created here and handed to ExecuteReader, and the finally block
            // closes it whether or not reading succeeded.
            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;

            Account account = null;

            // All account rows are read and the connection is closed before any recipient or site
            // query runs.
            try
            {
                dr = this.ExecuteReader(sqlSelect.ToString(), sqlConn);
                while (dr.Read())
                {
                    // PopulateAccountFromDataReader returns object, so the result is cast back. A
                    // NULL or wrongly typed column throws InvalidCastException, which is not a
                    // SqlException, so it leaves this method once the finally block has run.
                    account = (Account)PopulateAccountFromDataReader(dr);
                    if (account != null)
                    {
                        accountsList.Add(account);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
                // dr stays null when ExecuteReader fails, so Close would throw
                // NullReferenceException; the empty catch keeps that from replacing the exception
                // already in flight.
                try { dr.Close(); }
                catch { }
            }

            // get the addresses of each account
            this.GetAccountsRecipients(accountsList);

            // get the sites of each account
            this.GetAccountsSites(accountsList);

            return accountsList;
        }

        /// <summary>
        ///     return a list of Template.
        /// </summary>
        ///
        /// <returns>   The Templates. </returns>
        public List<Template> GetTemplates()
        {
            this.throwIfNotInitialized();

            List<Template> TemplateList = new List<Template>();

            // build sql
            StringBuilder sqlSelect = new StringBuilder("SELECT * FROM Templates");

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlDataReader dr = null;

            Template Template = null;

            try
            {
                // Uses the same read loop as GetAccounts. Templates have no child rows, so the
                // list is returned as soon as the reader is closed.
                dr = this.ExecuteReader(sqlSelect.ToString(), sqlConn);
                while (dr.Read())
                {
                    Template = PopulateTemplateFromDataReader(dr);
                    if (Template != null)
                    {
                        TemplateList.Add(Template);
                    }
                }
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
                try { dr.Close(); }
                catch { }
            }

            return TemplateList;
        }

        /// <summary>
        ///     Populates an account from data reader.
        /// </summary>
        private object PopulateAccountFromDataReader(SqlDataReader dr)
        {
            Account account = new Account();
            // The direct casts need non-NULL values of the exact column types. Account id and
            // scheduling time must unbox as int and last time as long, so a NULL, or a last-time
            // column stored as int, throws InvalidCastException.
            account.AccountID = (int)dr[AccountsColumn_AccountId];
            account.Name = (string)dr[AccountsColumn_AccountName];

            account.SchedulingTime = (int)dr[AccountColumn_AccountSchedulingTime];
            account.LastTime = (long)dr[AccountColumn_AccountLastTime];

            return account;
        }

        /// <summary>
        ///     Populates an template from data reader.
        /// </summary>
        private Template PopulateTemplateFromDataReader(SqlDataReader dr)
        {
            Template template = new Template();
            template.Id = (int)dr[TemplateColumnTemplateId];
            // Name and logo are read with 'as string', so a NULL column gives null instead of
            // throwing. The header columns go to Template.GetColorFromXml in the same way, and may
            // be null.
            template.Name = dr[TemplateColumnTemplateName] as string;
            template.Header1 = Template.GetColorFromXml(dr[TemplateColumnTemplateHeader1] as string);
            template.Header2 = Template.GetColorFromXml(dr[TemplateColumnTemplateHeader2] as string);
            // Events and severity use direct int casts, so these columns must not be NULL.
            template.Events = (int)dr[TemplateColumnTemplateEvents];
            template.Logo = dr[TemplateColumnTemplateLogo] as string;
            template.Severity = (int)dr[TemplateColumnTemplateSeverity];            
            return template;
        }

        /// <summary>
        ///     Populates an email from data reader.
        /// </summary>
        private Recipient PopulateEmailFromDataReader(SqlDataReader dr)
        {
            Recipient email = new Recipient();

            email.Address = (string)dr[RecipientColumn_RecipientAccountAddress];
            string properties = (string)dr[RecipientColumn_RecipientAccountProperties];

            // GetPropertiesXml fills email in place and returns the same object, so its result can
            // be ignored here. This reader sets only the address and the XML-based fields;
            // TemplateId and reportType keep their defaults.
            this.GetPropertiesXml(email, properties);            

            return email;
        }

        /// <summary>
        ///     Gets the properties XML.
        /// </summary>
        ///
        /// <param name="recipient">the email object.</param>
        /// <param name="propertiesXml">the properties xml.</param>
        ///
        /// <returns>the updated email object with the values in the xml. </returns>
        private Recipient GetPropertiesXml(Recipient recipient, string propertiesXml)
        {
            int bgColorR, bgColorG, bgColorB;

            System.Xml.XmlDocument propsXmlDoc = new System.Xml.XmlDocument();
            // With XmlResolver set to null, LoadXml does not fetch external DTDs or entities named
            // in the stored string.
            propsXmlDoc.XmlResolver = null;
            try
            {
                // A null or malformed string throws here, and the empty catch returns the
                // recipient unchanged.
                propsXmlDoc.LoadXml(propertiesXml);
                System.Xml.XPath.XPathNavigator nav = propsXmlDoc.CreateNavigator();
                System.Xml.XPath.XPathExpression expr;
                System.Xml.XPath.XPathNodeIterator iterator;


                // Each lookup compiles an absolute path from the document root, so it finds its
                // node even though nav was moved to the previous match. These paths must match the
                // elements that CreatePropertiesXml writes.
                expr = nav.Compile("/properties/events");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                // int.Parse throws on empty or non-numeric text. The catch then stops all reading,
                // so every field after this point keeps its prior value.
                recipient.Events = int.Parse(nav.Value);

                expr = nav.Compile("/properties/major/r");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorR = int.Parse(nav.Value);

                expr = nav.Compile("/properties/major/g");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorG = int.Parse(nav.Value);

                expr = nav.Compile("/properties/major/b");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorB = int.Parse(nav.Value);

                // Color.FromArgb(r, g, b) sets alpha to 255 and throws ArgumentException if any
                // component is outside 0..255. For example, an r of 300 aborts here: Events is
                // already set, but the major, minor and default colors, the logo and the severity
                // stay unchanged.
                recipient.MajorbackgroundColor = Color.FromArgb(bgColorR, bgColorG, bgColorB);

                expr = nav.Compile("/properties/minor/r");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorR = int.Parse(nav.Value);

                expr = nav.Compile("/properties/minor/g");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorG = int.Parse(nav.Value);

                expr = nav.Compile("/properties/minor/b");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorB = int.Parse(nav.Value);

                // The minor color is assigned only after all three of its components parse, so a
                // bad g value leaves the previous minor color in place.
                recipient.MinorbackgroundColor = Color.FromArgb(bgColorR, bgColorG, bgColorB);

                expr = nav.Compile("/properties/default/r");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorR = int.Parse(nav.Value);

                expr = nav.Compile("/properties/default/g");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorG = int.Parse(nav.Value);

                expr = nav.Compile("/properties/default/b");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                bgColorB = int.Parse(nav.Value);

                recipient.DefaultbackgroundColor = Color.FromArgb(bgColorR, bgColorG, bgColorB);

                expr = nav.Compile("/properties/logo");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                // The logo is taken from the node's text, which XmlDocument has already unescaped,
                // so the &amp; written by CreatePropertiesXml reads back as &.
                recipient.Logo = nav.Value;

                expr = nav.Compile("/properties/severity");
                iterator = nav.Select(expr);
                iterator.MoveNext();
                nav = iterator.Current.Clone();
                recipient.Severity = int.Parse(nav.Value);
            }
            catch { }

            // Returns the same instance it was given, filled as far as parsing got, which lets
            // callers pass the result straight into a list.
            return recipient;
        }

        /// <summary>
        ///     Gets the accounts recipients.
        /// </summary>
        ///
        /// <param name="accounts"> The accounts.</param>
        private void GetAccountsRecipients(List<Account> accounts)
        {
            this.throwIfNotInitialized();

            // One connection object serves every account. It is closed in each iteration's
            // finally, so each later query is handed a connection closed after the previous
            // account.
            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);

            // Issues one SELECT per account, so n accounts cost n round trips. Rows are appended
            // to account.Recipients without clearing it first.
            foreach (Account account in accounts)
            {
                StringBuilder sqlSelect = new StringBuilder(string.Format("SELECT * FROM Accounts_Recipients WHERE {0} = {1}",
                                                                       RecipientColumn_RecipientAccountId, account.AccountID));
                SqlDataReader dr = null;
                try
                {
                    dr = this.ExecuteReader(sqlSelect.ToString(), sqlConn);
                    while (dr.Read())
                    {
                        Recipient email = new Recipient();

                        // Address and template id use direct casts, so a NULL in either column
                        // throws InvalidCastException, which this method does not catch.
                        email.Address = (string)dr[RecipientColumn_RecipientAccountAddress];
                        email.TemplateId = (int)dr[RecipientColumn_RecipientAccountTemplateId];

                        // Only the exact strings "Full" and "Technical" are matched; any other
                        // value, including a different case, maps to Executive.
                        // AddAccountEmails stores reportType.ToString(), which produces these
                        // names.
                        if((string)dr[RecipientColumn_RecipientAccountReportType] == "Full")
                        {
                            email.reportType = ReportTemplate.Full;
                        }
                        else if ((string)dr[RecipientColumn_RecipientAccountReportType] == "Technical")
                        {
                            email.reportType = ReportTemplate.Technical;
                        }
                        else
                        {
                            email.reportType = ReportTemplate.Executive;
                        }

                        // A NULL properties column throws at the cast before parsing starts. If
                        // the XML is malformed, the recipient is still added, with its address,
                        // template id and report type set and the other fields at their defaults.
                        account.Recipients.Add(this.GetPropertiesXml(email,(string)dr[RecipientColumn_RecipientAccountProperties]));
                    }
                }
                catch (SqlException ex)
                {
                    // A SqlException for one account goes to throwDalException, and the finally
                    // block still closes that iteration's reader and connection.
                    this.throwDalException(ex);
                }
                finally
                {
                    sqlConn.Close();
                    try { dr.Close(); }
                    catch { }
                }
            }
        }

        /// <summary>
        ///     Gets the accounts sites.
        /// </summary>
        ///
        /// <param name="accounts"> The accounts.</param>
        private void GetAccountsSites(List<Account> accounts)
        {
            this.throwIfNotInitialized();

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);

            foreach (Account account in accounts)
            {
                // Uses the same per-account query pattern as GetAccountsRecipients, against
                // Accounts_Sites and keyed on the account id column.
                StringBuilder sqlSelect = new StringBuilder(string.Format("SELECT * FROM Accounts_Sites WHERE {0} = {1}",
                                                                           AccountsSitesColumn_AccountSitesId, account.AccountID));

                SqlDataReader dr = null;
                try
                {
                    dr = this.ExecuteReader(sqlSelect.ToString(), sqlConn);
                    while (dr.Read())
                    {
                        Site site = this.PopulateAccountSitesFromDataReader(dr);
                        if (site != null)
                        {
                            account.Sites.Add(site);
                        }
                    }
                }
                catch (SqlException ex)
                {
                    this.throwDalException(ex);
                }
                finally
                {
                    sqlConn.Close();
                    try { dr.Close(); }
                    catch { }
                }
            }
        }

        /// <summary>
        ///     Populates an account sites from data reader.
        /// </summary>
        private Site PopulateAccountSitesFromDataReader(SqlDataReader dr)
        {
            Site site = new Site();
            // Server id must be a non-NULL int and site name a non-NULL string. AddAccountSites
            // writes an empty string for a null name, so the second cast holds for rows it
            // inserted.
            site.ServerID = (int)dr[AccountsSitesColumn_AccountSitesServerId];
            site.Name = (string)dr[AccountsSitesColumn_AccountSitesSiteName];

            return site;
        }

        /// <summary>
        ///     Updates the account data described by account.
        /// </summary>
        ///
        /// <param name="account">  The account.</param>
        public void UpdateAccountData(Account account)
        {
            this.throwIfNotInitialized();

            // Only the name is a parameter; scheduling time, last time and the account id are
            // formatted into the statement text. With no matching account_id, the UPDATE changes
            // no rows, but the child tables are still rewritten for that id.
            StringBuilder sqlUpdate = new StringBuilder("UPDATE Accounts");
            sqlUpdate.Append(" SET ");
            sqlUpdate.AppendFormat(" {0} = @accountName", AccountsColumn_AccountName);
            sqlUpdate.AppendFormat(", {0} = {1}", AccountColumn_AccountSchedulingTime, account.SchedulingTime);
            sqlUpdate.AppendFormat(", {0} = {1}", AccountColumn_AccountLastTime, account.LastTime);
            sqlUpdate.Append(" WHERE account_id = ");
            sqlUpdate.Append(account.AccountID);

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;

            try
            {
                sqlConn.Open();
                // Every write below shares this transaction, so the account row, its recipients
                // and its sites are replaced together or not at all.
                transaction = sqlConn.BeginTransaction();

                // update the Account Table
                SqlCommand sqlCmd = new SqlCommand(sqlUpdate.ToString(), sqlConn, transaction);
                sqlCmd.Parameters.AddWithValue("@accountName", (object)account.Name ?? string.Empty);
                sqlCmd.ExecuteNonQuery();

                // delete the account's email addresses (will be re-added below)
                this.DeleteRecipientEmails(account.AccountID, sqlConn, transaction);

                // add the account's email addresses
                this.AddAccountEmails(account, sqlConn, transaction);

                // delete the account's sites (will be re-added below)
                this.DeleteAccountSites(account.AccountID, sqlConn, transaction);

                // add the account's sites
                this.AddAccountSites(account, sqlConn, transaction);


                // Commits only after both child tables are rewritten. Because they are deleted and
                // then inserted, the stored recipients and sites match the account's lists
                // exactly, including entries removed from them.
                transaction.Commit();
            }
            catch (SqlException ex)
            {
                // transaction is null when Open or BeginTransaction failed, so there is nothing to
                // roll back. A failing Rollback is swallowed so that the original SqlException is
                // the one passed on. Other exception types skip this block, and closing the
                // connection in finally discards the uncommitted transaction.
                if (transaction != null)
                {
                    try { transaction.Rollback(); }
                    catch { }
                }
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
            }
        }

         /// <summary>
        ///     Updates the Template data described by Template.
        /// </summary>
        ///
        /// <param name="template">  The Template.</param>
        public void UpdateTemplateData(Template template)
        {
            this.throwIfNotInitialized();

            StringBuilder sqlUpdate = new StringBuilder("UPDATE Templates");
            sqlUpdate.Append(" SET ");
            // Name, header colors and logo are parameters; events, severity and the template id
            // are formatted into the SQL text.
            sqlUpdate.AppendFormat(" {0} = @templateName", TemplateColumnTemplateName);
            sqlUpdate.AppendFormat(", {0} = @templateHeader1", TemplateColumnTemplateHeader1);
            sqlUpdate.AppendFormat(", {0} = @templateHeader2", TemplateColumnTemplateHeader2);
            sqlUpdate.AppendFormat(", {0} = {1}", TemplateColumnTemplateEvents, template.Events);
            sqlUpdate.AppendFormat(", {0} = @templateLogo", TemplateColumnTemplateLogo);         
            sqlUpdate.AppendFormat(", {0} = {1}", TemplateColumnTemplateSeverity, template.Severity);
            sqlUpdate.Append(" WHERE template_id = ");
            sqlUpdate.Append(template.Id);

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;

            try
            {
                sqlConn.Open();
                transaction = sqlConn.BeginTransaction();
                
                // update the Template Table
                SqlCommand sqlCmd = new SqlCommand(sqlUpdate.ToString(), sqlConn, transaction);
                sqlCmd.Parameters.AddWithValue("@templateName", (object)template.Name ?? string.Empty);
                // Header colors are stored as Template.GetXmlFromColor returns them, and
                // PopulateTemplateFromDataReader reads them back through Template.GetColorFromXml.
                // A null result is stored as an empty string.
                sqlCmd.Parameters.AddWithValue("@templateHeader1", (object)Template.GetXmlFromColor(template.Header1) ?? string.Empty);
                sqlCmd.Parameters.AddWithValue("@templateHeader2", (object)Template.GetXmlFromColor(template.Header2) ?? string.Empty);
                sqlCmd.Parameters.AddWithValue("@templateLogo", (object)template.Logo ?? string.Empty);
                sqlCmd.ExecuteNonQuery();

                // A missing template id updates zero rows and still commits without error.
                transaction.Commit();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                {
                    try { transaction.Rollback(); }
                    catch { }
                }
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
            }
        }

        /// <summary>
        ///     Deletes the account sites described by accountID.
        /// </summary>
        ///
        /// <param name="accountID">    Identifier for the account.</param>
        private void DeleteAccountSites(int accountID, SqlConnection connection, SqlTransaction transaction)
        {
            this.throwIfNotInitialized();

            StringBuilder sqlDelete = new StringBuilder(string.Format("DELETE FROM Accounts_Sites WHERE {0} = {1}",
                                                                      AccountsSitesColumn_AccountSitesId, accountID));

            try
            {
                SqlCommand sqlCmd = new SqlCommand(sqlDelete.ToString(), connection, transaction);
                // Runs on the caller's connection and transaction and neither commits nor closes.
                // An account with no sites deletes zero rows without error.
                sqlCmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
        }

        /// <summary>
        ///     Deletes the email addresses described by accountID.
        /// </summary>
        ///
        /// <param name="accountID">    Identifier for the account.</param>
        public void DeleteRecipientEmails(int accountID, SqlConnection connection, SqlTransaction transaction)
        {
            this.throwIfNotInitialized();

            StringBuilder sqlDelete = new StringBuilder(string.Format("DELETE FROM Accounts_Recipients WHERE {0} = {1}",
                                                           RecipientColumn_RecipientAccountId, accountID));
            try
            {
                SqlCommand sqlCmd = new SqlCommand(sqlDelete.ToString(), connection, transaction);
                // This method is public, but it needs an open connection and, if one is active on
                // that connection, its transaction. The caller decides whether the delete is
                // committed.
                sqlCmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                this.throwDalException(ex);
            }
        }

        /// <summary>
        ///     Deletes the account described by accountID.
        /// </summary>
        ///
        /// <param name="accountID">    Identifier for the account.</param>
        public void DeleteAccount(int accountID)
        {
            this.throwIfNotInitialized();

            StringBuilder sqlDelete = new StringBuilder(string.Format("DELETE FROM Accounts WHERE {0} = {1}",
                                                                      AccountsColumn_AccountId, accountID));

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                sqlConn.Open();
                transaction = sqlConn.BeginTransaction();

                // delete the account's email addresses
                this.DeleteRecipientEmails(accountID, sqlConn, transaction);

                // delete the account's sites
                this.DeleteAccountSites(accountID, sqlConn, transaction);

                // delete the account
                SqlCommand sqlCmd = new SqlCommand(sqlDelete.ToString(), sqlConn, transaction);
                // The Accounts row is deleted last, after its recipients and sites, so no child
                // rows for the id remain once the transaction commits. An unknown id deletes
                // nothing in any table and still commits.
                sqlCmd.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                {
                    try { transaction.Rollback(); }
                    catch { }
                }
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
            }
        }

         /// <summary>
        ///     Deletes the Template described by templateId.
        /// </summary>
        ///
        /// <param name="templateId">    Identifier for the template.</param>
        public void DeleteTemplate(int templateId)
        {
            this.throwIfNotInitialized();

            StringBuilder sqlDelete = new StringBuilder(string.Format("DELETE FROM Templates WHERE {0} = {1}",
                                                                      TemplateColumnTemplateId, templateId));

            SqlConnection sqlConn = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                sqlConn.Open();
                transaction = sqlConn.BeginTransaction();
                
                // delete the template
                SqlCommand sqlCmd = new SqlCommand(sqlDelete.ToString(), sqlConn, transaction);
                // Only the Templates row is removed; Accounts_Recipients rows that carry this
                // template id keep it.
                sqlCmd.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                {
                    try { transaction.Rollback(); }
                    catch { }
                }
                this.throwDalException(ex);
            }
            finally
            {
                sqlConn.Close();
            }
        }

        /// <summary>
        ///     Creates the properties XML.
        /// </summary>
        ///
        /// <param name="recipient">The email object.</param>
        ///
        /// <returns>The properties xml.</returns>
        private string CreatePropertiesXml(Recipient recipient)
        {
            StringBuilder xml = new StringBuilder();

            xml.Append("<properties>");

            // Element names and nesting must match the XPath paths that GetPropertiesXml reads
            // back one by one.
            xml.Append(string.Format("<events>{0}</events>", recipient.Events));

            xml.Append("<major>");
            // Each component is a byte (0..255), which Color.FromArgb accepts on reading. Alpha is
            // not stored, so a color comes back with alpha 255. For example, a major color of
            // (255, 128, 0) is written as <major><r>255</r><g>128</g><b>0</b></major>.
            xml.Append(string.Format("<r>{0}</r>", recipient.MajorbackgroundColor.R));
            xml.Append(string.Format("<g>{0}</g>", recipient.MajorbackgroundColor.G));
            xml.Append(string.Format("<b>{0}</b>", recipient.MajorbackgroundColor.B));
            xml.Append("</major>");
            
            xml.Append("<minor>");
            xml.Append(string.Format("<r>{0}</r>", recipient.MinorbackgroundColor.R));
            xml.Append(string.Format("<g>{0}</g>", recipient.MinorbackgroundColor.G));
            xml.Append(string.Format("<b>{0}</b>", recipient.MinorbackgroundColor.B));                         
            xml.Append("</minor>");

            xml.Append("<default>");
            xml.Append(string.Format("<r>{0}</r>", recipient.DefaultbackgroundColor.R));
            xml.Append(string.Format("<g>{0}</g>", recipient.DefaultbackgroundColor.G));
            xml.Append(string.Format("<b>{0}</b>", recipient.DefaultbackgroundColor.B));                       
            xml.Append("</default>");

            // The logo is escaped for XML element text. A null logo gives an empty
            // <logo></logo>.
            xml.Append(string.Format("<logo>{0}</logo>", System.Security.SecurityElement.Escape(recipient.Logo)));
            // Events and severity are written as plain integers so that int.Parse in
            // GetPropertiesXml can read them back.
            xml.Append(string.Format("<severity>{0}</severity>", recipient.Severity));
            xml.Append("</properties>");

            return xml.ToString();
        }

        #endregion Accounts / Sites
        //***************************
    }
}
