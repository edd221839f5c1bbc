using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using DotDcmLib;


namespace DotDcmBusinessObjects
{
    /// <summary>
    /// Represents an account. The account determines the scope of objects available to the user.
    /// </summary>
    public class Account
    {
        #region Members

        /// <summary>
        /// Used as the account's key; Clone copies it, so an original and its clone share the same
        /// ID.
        /// </summary>
        private int mAccountID;                                     // a unique identifier for looking up the account
        private string mAccountName;                                // name of account 
        private List<Site> mAccountSites;                           // list of sites that account has privileges for
        /// <summary>
        /// Measured in hours; CreatePdfReportXml uses it as the length of the report window.
        /// </summary>
        private int mSchedulingTime;                                // scheduling time of automatic report sending
        private List<Recipient> recipients;                         // list of report recipients for this account
        /// <summary>
        /// Clone does not copy this value, so a clone starts at 0.
        /// </summary>
        private long lastTime;                                      // last sending report time

        #endregion

        #region Construction -----------------------------------------

        /// <summary>
        /// Creates a new instance of <see cref="Account">Account</see>. 
        /// </summary>
        public Account()
        {
            mAccountName = "Default Name";
            SchedulingTime = 24;
            // Line 43 replaces this null with an empty list, so Sites is never null after
            // construction.
            mAccountSites = null;
            Recipients = new List<Recipient>();

            Sites = new List<Site>();

            LastTime = 0;

        }
        #endregion
        #region Properties -----------------------------------------

        /// <summary>
        /// Accessor for the account's unique identifier.
        /// </summary>
        public int AccountID
        {
            get { return mAccountID; }
            set { mAccountID = value; }
        }

        /// <summary>
        /// Accessor for the account name.
        /// </summary>
        public string Name
        {
            get { return mAccountName; }
            set { mAccountName = value; }
        }
        

        /// <summary>
        /// Accessor for the Recipient list
        /// </summary>
        public List<Recipient> Recipients
        {
            get { return recipients; }
            set { recipients = value; }
        }


        /// <summary>
        /// Accessor for the site list.
        /// </summary>
        public List<Site> Sites
        {
            get { return mAccountSites; }
            set { mAccountSites = value; }
        }

        /// <summary>
        /// Accessor for the Scheduling Time.
        /// </summary>
        public int SchedulingTime
        {
            get { return mSchedulingTime; }
            set
            {
                mSchedulingTime = value;
            }
        }
        /// <summary>
        /// Accessor for the Last report Time.
        /// </summary>
        public long LastTime
        {
            get { return lastTime; }
            set { lastTime = value; }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Create the selected report with all parameters.
        /// </summary>
        /// <param name="account">The requested account</param>
        /// <param name="recipientIndex">Index of selected report</param>
        /// <returns>the Xml that represent the report that should be created</returns>
        public static string CreatePdfReportXml(Account account, int recipientIndex)
        {
            StringBuilder createPdfXmlStr = new StringBuilder();

            try
            {
                createPdfXmlStr.Append("<ReportParameters><sites>");
                // Each site becomes one site element holding its server id, name and host name, in
                // list order.
                foreach (Site site in account.Sites)
                {
                    createPdfXmlStr.Append(string.Format("<site><Server_id>{0}</Server_id>", site.ServerID));
                    createPdfXmlStr.Append(string.Format("<Site_name>{0}</Site_name>", System.Security.SecurityElement.Escape(site.Name)));
                    createPdfXmlStr.Append(string.Format("<hostname>{0}</hostname></site>", System.Security.SecurityElement.Escape(site.Hostname)));
                }
                createPdfXmlStr.Append("</sites>");

                // The window ends now in UTC and starts SchedulingTime hours earlier. TimeSpan(0,
                // h, 0, 0) is days, hours, minutes, seconds. With the default of 24 the report
                // covers the last 24 hours.
                createPdfXmlStr.Append(string.Format("<dates><from>{0}</from><to>{1}</to></dates>",
                                                    DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime().Subtract(new TimeSpan(0, account.SchedulingTime, 0, 0))),
                                                    DotDcmLib.Utility.DateTime2LongTimeUtc_Long(DateTime.Now.ToUniversalTime())));

                createPdfXmlStr.Append(string.Format("<report>{0}</report>", account.Recipients[recipientIndex].reportType.ToString()));

                createPdfXmlStr.Append(string.Format("<Events>{0}</Events>", account.Recipients[recipientIndex].Events));
                // When the logo file does not exist, a single quote character is sent in place of
                // a path.
                if (!System.IO.File.Exists(account.Recipients[recipientIndex].Logo))
                {
                   createPdfXmlStr.Append("<logo>\"</logo>");
                }
                else
                {
                    createPdfXmlStr.Append(string.Format("<logo>{0}</logo>", System.Security.SecurityElement.Escape(account.Recipients[recipientIndex].Logo)));
                }
                createPdfXmlStr.Append(string.Format("<severity>{0}</severity>", account.Recipients[recipientIndex].Severity));
                // Only R, G and B are written; alpha is dropped.
                createPdfXmlStr.Append(string.Format("<colors><Header1><R>{0}</R><G>{1}</G><B>{2}</B></Header1>", account.Recipients[recipientIndex].MajorbackgroundColor.R, account.Recipients[recipientIndex].MajorbackgroundColor.G, account.Recipients[recipientIndex].MajorbackgroundColor.B));
                createPdfXmlStr.Append(string.Format("<Header2><R>{0}</R><G>{1}</G><B>{2}</B></Header2></colors>", account.Recipients[recipientIndex].MinorbackgroundColor.R, account.Recipients[recipientIndex].MinorbackgroundColor.G, account.Recipients[recipientIndex].MinorbackgroundColor.B));

                createPdfXmlStr.Append("</ReportParameters>");
            }
            catch
            {
            }
            return createPdfXmlStr.ToString();
        }
        /// <summary>
        /// Clone the current account object
        /// </summary>
        /// <returns>a new clone account object</returns>
        public Account Clone()
        {
            Account newAcc = new Account();
            newAcc.AccountID = this.AccountID;
            newAcc.Name = this.Name;
            newAcc.SchedulingTime = this.SchedulingTime;
            foreach (Site adapter in this.Sites)
            {
                newAcc.Sites.Add(adapter.Clone() as Site);
            }
            foreach (Recipient recpient in this.Recipients)
            {
                newAcc.Recipients.Add(recpient.Clone());
            }
            return newAcc;
        }
        #endregion Public Methods
    }
}
