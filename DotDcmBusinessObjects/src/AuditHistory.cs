using System;
using System.Collections.Generic;
using System.Text;

using DotDcmBusinessObjects.Enums;
using System.Security.Principal;
using System.Threading;

namespace DotDcmBusinessObjects
{
    /// <summary>
    /// AuditHistory record from the Dextra
    /// </summary>
    public sealed class AuditHistory : ICloneable
    {
        private int id_;
        /// <summary>
        /// The Id of the record
        /// </summary>
        public int Id
        {
            get { return id_; }
            set { id_ = value; }
        }

        private int serverId_;
        /// <summary>
        /// The Id of the server this record is associated with
        /// </summary>
        public int ServerId
        {
            get { return serverId_; }
            set { serverId_ = value; }
        }

        private long date_;
        /// <summary>
        /// The time of the event
        /// </summary>
        public long Date
        {
            get { return date_; }
            set { date_ = value; }
        }

        private string userName_;
        /// <summary>
        /// The user who is associated with this record
        /// 
        /// Populated automatically in CreateAuditHistory
        /// </summary>
        public string UserName
        {
            get { return userName_; }
            set { userName_ = value; }
        }

        private int auditEventId_;
        /// <summary>
        /// The ID of the audit event
        /// </summary>
        public int AuditEventID
        {
            get { return auditEventId_; }
            set { auditEventId_ = value; }
        }

        private AuditSource source_;

        /// <summary>
        /// An indication of where the event orginated
        /// 
        /// Populated automatically in CreateAuditHistory
        /// </summary>
        public AuditSource Source
        {
            get { return source_; }
            set { source_ = value; }
        }
        private readonly List<AuditParam> auditParams_;

        /// <summary>
        /// Access the collection of audit parameters
        /// </summary>
        public List<AuditParam> AuditParams
        {
            get { return auditParams_; }
        }

        /// <summary>
        /// c'tor
        /// </summary>
        public AuditHistory()
        {
            Id = 0;
            AuditEventID = 0;
            // A new record is stamped with the current time at construction. CreateAuditHistory
            // stamps it again.
            Date = DotDcmLib.Utility.DateTime2LongTimeT_long(DateTime.Now);
            ServerId = 0;
            UserName = string.Empty;
            Source = AuditSource.NA;
            // The list is readonly, but it is exposed mutable through AuditParams. Callers add to
            // it directly or through AddAuditParam(s).
            this.auditParams_ = new List<AuditParam>();
        }

        /// <summary>
        /// Add an AuditParam record to the collection of tag/value pairs
        /// 
        /// This is to allow the caller of the audit function more flexibility
        /// of XML tags used in the AuditParams element, so new events can be audited
        /// without requiring recompilation an redeployment
        /// </summary>
        /// <param name="key">The parameter name</param>
        /// <param name="value">The parameter value</param>
        public void AddAuditParam(string key, string value)
        {
            AuditParams.Add(new AuditParam(key, value));
        }

        /// <summary>
        /// Add all the items in the collection passed to the collection of AuditParams associated with this record
        /// </summary>
        /// <param name="parameters">Items to be added to the collection of AuditParams</param>
        public void AddAuditParams(List<AuditParam> parameters)
        {
            // A null or empty argument is ignored rather than treated as an error.
            if ((null != parameters) && (0 < parameters.Count))
            {
                AuditParams.AddRange(parameters);
            }
        }

        /// <summary>
        /// Test if two objects are equal when tested against each other
        /// </summary>
        /// <param name="obj">The object to test for equality</param>
        /// <returns>true if objects are equal, false otherwise</returns>
        public override bool Equals(Object obj)
        {
            bool ret = (null != obj);

            if (ret)
            {
                try
                {
                    AuditHistory o = obj as AuditHistory;

                    if (ret = (null != o))
                    {
                        // UserName is not part of equality, while it does appear in ToString and
                        // hence in the hash.
                        ret = ((o.Date == Date) &&
                                (o.Source == Source) &&
                                (o.Id == Id) &&
                                (o.ServerId == ServerId) &&
                                (o.AuditEventID == AuditEventID) &&
                                (o.Source == Source));

                        if (ret)
                        {
                            // The params must match in count, and each one must be found in the
                            // other list. Order does not matter.
                            ret = AuditParams.Count == o.AuditParams.Count;
                        }

                        for (int i = 0; ((ret) && (i < AuditParams.Count)); i++)
                        {
                            ret = o.AuditParams.Contains(AuditParams[i]);
                        }
                    }
                }
                catch (Exception)
                {
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Return the hash code of this object
        /// </summary>
        /// <returns>the hashcode</returns>
        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Return the object in string form
        /// </summary>
        /// <returns>object in string form</returns>
        public override string ToString()
        {
            StringBuilder str = new StringBuilder("AuditHistory: ");

            // Catches failures such as a null UserName, so ToString never throws and the error
            // message is appended to the text instead.
            try
            {
                str.AppendFormat(" Id={0}", Id.ToString());
                str.AppendFormat(", Source={0}", Source.ToString());
                str.AppendFormat(", Date={0}", Date.ToString());
                str.AppendFormat(", UserName=\"{0}\"", UserName.ToString());
                
                str.AppendFormat(", ServerId={0}", ServerId.ToString());
                str.AppendFormat(", AuditEventID={0}", AuditEventID.ToString());

                str.Append(", AuditParams: ");
                foreach (AuditParam p in AuditParams)
                {
                    str.AppendFormat(", {0}", p.ToString());
                }
            }
            catch (Exception ex)
            {
                str.AppendFormat(" Exception: {0}", ex.Message);
            }

            return str.ToString();
        }

        /// <summary>
        /// Create a full audit history item, fully populated
        /// </summary>
        /// <param name="server">The server associated with this record</param>
        /// <param name="source">The source of this audit history item</param>
        /// <param name="auditEventID">The ID of the event associated with this record</param>
        /// <returns>The new audit history item</returns>
        public static AuditHistory CreateAuditHistory(Server server, AuditSource source, int auditEventID)
        {
            AuditHistory ret = new AuditHistory();

            // A null server is recorded as server id 0.
            ret.ServerId = (server == null) ? 0 : server.Id;

            ret.Source = source;
            ret.AuditEventID = auditEventID;
            ret.Date = DotDcmLib.Utility.DateTime2LongTimeT_long(DateTime.Now);

            // This sets the principal policy for the whole AppDomain and must run before
            // Thread.CurrentPrincipal is read, or the casts below may see a non-Windows principal.
            // If a different principal was already attached to the thread, the casts throw
            // InvalidCastException.
            AppDomain.CurrentDomain.SetPrincipalPolicy(PrincipalPolicy.WindowsPrincipal);
            WindowsPrincipal currentUser = (WindowsPrincipal)Thread.CurrentPrincipal;
            WindowsIdentity identity = (WindowsIdentity)currentUser.Identity;
            ret.UserName = identity.Name;

            return ret;
        }

        /// <summary>
        /// Create an exact of this object, with copies of all member variables and collections
        /// </summary>
        /// <returns>A new object with the same values as the original</returns>
        public object Clone()
        {
            AuditHistory cloned = new AuditHistory();

            cloned.AuditEventID = this.AuditEventID;
            cloned.Date = this.Date;
            cloned.Id = this.Id;
            cloned.ServerId = this.ServerId;
            cloned.Source = this.Source;
            cloned.UserName = this.UserName;
            // The copy gets its own list, but the AuditParam items themselves are the same
            // references as in the original.
            cloned.AddAuditParams(this.AuditParams);

            return cloned;
        }
    };
}
