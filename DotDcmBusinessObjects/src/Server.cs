/*
 * Models one managed web server: connection settings, dotDefender credentials and license, DSP
 * state, run status, the per-type scheduled tasks, the attack-event polling position and update
 * state. The constructor gives every field a default, including one Task for each of the three
 * non-NA task types, so Tasks is populated on a fresh instance. Two setters have side effects:
 * Status keeps the prior state and clears DspID when set to NA, and UseSSL forces port 443.
 * GetServerXml writes a subset of the fields as XML, and Clone builds a fresh instance through the
 * constructor before copying state over it, giving the copy its own Task objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotDcmBusinessObjects.Enums;

namespace DotDcmBusinessObjects
{
    public class Server : System.ICloneable
    {
        /// <summary>
        /// Initial value of UpdateDownloadUrl on every new instance, including a clone before the
        /// source's URL is copied in.
        /// </summary>
        public const string DEFAULT_DOWNLOAD_URL = "/";
        public const int DEFAULT_UPDATE_CHECK_INTERVAL = 24; //hours
        public const int DEFAULT_UPDATE_CHECK_RETRIES = 3;

        /// <summary>
        /// These bit values equal DefaultNotificationUsages Status, Configuration and Attacks (1,
        /// 2, 4), so an int built from them casts to that flags type; for example 1 | 4 = 5 casts
        /// to Status | Attacks.
        /// </summary>
        public const int UseDefaultNotificationForStatus = (1 << 0); //1
        public const int UseDefaultNotificationForConfiguration = (1 << 1); //2
        public const int UseDefaultNotificationForAttacks = (1 << 2); //4

        /// <summary>
        /// Null, so Name and Os start null; GetServerXml then writes an empty element, since
        /// string.Format renders a null argument as nothing.
        /// </summary>
        private const string DEFAULT_SERVER_NAME = null;
        /// <summary>
        /// Placeholder the constructor puts into the DSP name, IIS version, dotDefender version and
        /// license, so these read as that text rather than null until they are set.
        /// </summary>
        private const string DEFAULT = "NA";
        /// <summary>
        /// The constructor copies these nulls into the user name, password and domain fields.
        /// </summary>
        private const string DEFAULT_DOT_DEFENDER_USERNAME = null;
        private const string DEFAULT_DOT_DEFENDER_PASSWORD = null;
        private const string DEFAULT_DOT_DEFENDER_DOMAIN = null;
        
        /// <summary>
        /// Assigned to AttackEventsMaxResponseSize by the constructor; any value can be set later,
        /// as the setter has no range check.
        /// </summary>
        public const int DefaultAttackEventsMaxResponseSize = 1024; //1K

        private int id_;
        private string name_;
        private string hostName_;
        private int port_;
        private string description_;
        private string iisVersion_;
        private string os_;
        private string dotDefenderVersion_;

        private string dotDefenderUserName_;
        private string dotDefenderDomain_;
        private string dotDefenderPassword_;

        private string  dotDefenderLicence_;
        private long    dotDefenderExpire_;
        private string dotDefenderLicenseType_;

        /// <summary>
        /// Reset to DspIDType.NA whenever Status is set to NA.
        /// </summary>
        private DspIDType dspID_;
        private string dspName_;
        private ServerStatus status_;
        /// <summary>
        /// Holds the status that was in force before the latest Status assignment; it is left
        /// untouched when that prior status was NA.
        /// </summary>
        private ServerStatus lastStatus_;
        /// <summary>
        /// Keyed by TaskType, so each type maps to at most one Task; the constructor adds the three
        /// non-NA types.
        /// </summary>
        private System.Collections.Generic.Dictionary<TaskType, Task> tasks_;
        private long lastAuditQuery_;
        private bool useSSL_;

        private long lastAttackEventsQuery_;
        private ServerType serverType_;

        private DefaultNotificationUsages defaultNotificationUsages_;

        private int attackEventsMaxResponseSize_;

        /// <summary>
        /// The constructor sets this to empty and the property setter turns null into empty, so it
        /// is kept non-null.
        /// </summary>
        private string lastAtackReferenceID_;

        //Update
        private bool? updateIsAvailable_; //Tri state ~> {NA? = Hasn't reported yet. true = Available , false = Not Availabale }
        private string updateTitle_;
        private string updateDescription_;

        private bool? updateInstallStatus_; //Tri state ~>{NA? = Hasn't reported yet. true = Success , false = Failure }
        private string updateInstallFailureDescription_;
        
        private long lastUpdateCheckDate_;
        private bool? lastUpdateCheckResult_; //Tri state ~>{NA? = Hasn't reported yet. true = Success , false = Failure }
        private string lastUpdateCheckFailureDescription_;

        private long nextUpdateCheckDate_;

        private string updateDownloadUrl_;
        private long updateInstallDate_;



        #region Properties
        public int Id { get { return id_; } set { id_ = value; } } 
        public string Name { get { return name_; } set { name_ = value; } }
        public string HostName { get { return hostName_; } set { hostName_ = value; } }
        public int Port { get { return port_; } set { port_ = value; } }
        public string Description { get { return description_; } set { description_ = value; } }
        public string IISVersion { get { return iisVersion_; } set { iisVersion_ = value; } }
        public string DotDefenderVersion { get { return dotDefenderVersion_; } set { dotDefenderVersion_ = value; } }
        public string DotDefenderPassword { get { return dotDefenderPassword_; } set { dotDefenderPassword_ = value; } }
        public string DotDefenderLicense { get { return dotDefenderLicence_; } set { dotDefenderLicence_ = value; } }
        public string DotDefenderLicenseType { get { return dotDefenderLicenseType_; } set { dotDefenderLicenseType_ = value; } }
        public long DotDefenderExpire { get { return dotDefenderExpire_; } set { dotDefenderExpire_ = value; } }
        public string DspName { get { return dspName_; } set { dspName_ = value; } }
        public DspIDType DspID { get { return dspID_; } set { dspID_ = value; } }
        /// <summary>
        /// The setter keeps a one-step history. Trace: from running, setting stopped makes
        /// LastStatus running and Status stopped; setting stopped again makes LastStatus stopped as
        /// well, so LastStatus can equal Status.
        /// </summary>
        public ServerStatus Status
        {
            get { return status_; }
            set { 
                // The history step is skipped when the old value is NA, so the first assignment on
                // a fresh instance leaves LastStatus at NA.
                if (status_ != ServerStatus.NA)
                {
                    this.lastStatus_ = this.status_; 
                }
                status_ = value;
                // This test runs after the assignment, so it checks the new value; setting NA
                // leaves the server with no DSP id.
                if (status_ == ServerStatus.NA)
                {
                    dspID_ = DspIDType.NA;
                }
                
            }
        }
        public ServerStatus LastStatus { get { return lastStatus_; } set { lastStatus_ = value; } }
        public string Os { get { return os_; } set { os_ = value; } }
        public string DotDefenderUserName { get { return dotDefenderUserName_; } set { dotDefenderUserName_ = value; } }
        public string DotDefenderDomain { get { return dotDefenderDomain_; } set { dotDefenderDomain_ = value; } }
        /// <summary>
        /// The setter replaces the whole dictionary; Clone iterates it, so it must be non-null when
        /// Clone runs.
        /// </summary>
        public System.Collections.Generic.Dictionary<TaskType, Task> Tasks { get { return tasks_; } set { tasks_ = value; } }
        public long LastAuditQuery { get { return lastAuditQuery_; } set { lastAuditQuery_ = value; } }

        /// <summary>
        /// Turning SSL on overwrites Port with 443, but turning it off leaves Port as it is rather
        /// than restoring 80; a Port set after UseSSL therefore wins.
        /// </summary>
        public bool UseSSL { get { return useSSL_; } 
                             set 
                             { 
                                 useSSL_ = value;
                                 if (value)
                                 {
                                     this.port_ = 443;
                                 }
                             }
        }

        #region AttackEvents
        /// <summary>
        /// Last attack event query in seconds from 1970
        /// </summary>
        public long LastAttackEventsQuery { get { return lastAttackEventsQuery_; } set { lastAttackEventsQuery_ = value; } }
        /// <summary>
        /// Never returns null: the getter maps a null field to empty, and the setter stores empty
        /// for null.
        /// </summary>
        public string LastAttackEventsReferenceID { 
                                            get { return this.lastAtackReferenceID_ == null ? 
                                                   string.Empty : this.lastAtackReferenceID_;
                                                  } 
                                            set             
                                            { 
                                                if  ( value == null )
                                                    this.lastAtackReferenceID_ = string.Empty;
                                                else 
                                                    this.lastAtackReferenceID_ = value;
                                            }
                                          } 
        #endregion

        #region Update
        /// <summary>
        /// This tri-state flag and the ones below start null in the constructor and are copied
        /// unchanged by Clone.
        /// </summary>
        public bool? UpdateIsAvailable { get { return updateIsAvailable_; } set { updateIsAvailable_ = value; } } 
        public string UpdateTitle { get { return updateTitle_; } set { updateTitle_ = value; } }
        public string UpdateDescription { get { return updateDescription_; } set { updateDescription_ = value; } }

        public bool? UpdateInstallStatus { get { return updateInstallStatus_; } set { updateInstallStatus_ = value; } } 
        public string UpdateInstallFailureDescription { get { return updateInstallFailureDescription_; } set { updateInstallFailureDescription_ = value; } }
        
        public long LastUpdateCheckDate { get { return lastUpdateCheckDate_; } set { lastUpdateCheckDate_ = value; } }
        public bool? LastUpdateCheckResult { get { return lastUpdateCheckResult_; } set { lastUpdateCheckResult_ = value; } } 
        public string LastUpdateCheckFailureDescription { get { return lastUpdateCheckFailureDescription_; } set { lastUpdateCheckFailureDescription_ = value; } }
        
        public long NextUpdateCheckDate { get { return nextUpdateCheckDate_; } set { nextUpdateCheckDate_ = value; } }

        public string UpdateDownloadUrl { get { return updateDownloadUrl_; } set { updateDownloadUrl_ = value; } }
        public long UpdateInstallDate { get { return updateInstallDate_; } set { updateInstallDate_ = value; } }
        #endregion

        /// <summary>
        /// Starts as ServerType.NA; GetServerTypeName has names only for IIS and Apache.
        /// </summary>
        public ServerType ServerType { get { return serverType_; } set { serverType_ = value; } }

        /// <summary>
        /// Starts as Status | Configuration (value 3), so Attacks is off until it is set.
        /// </summary>
        public DefaultNotificationUsages DefaultNotificationUsages { get { return defaultNotificationUsages_; } 
                                                                    set { defaultNotificationUsages_ = value; } }

        public int AttackEventsMaxResponseSize { get { return attackEventsMaxResponseSize_; } 
                                                 set { attackEventsMaxResponseSize_ = value; } }

        
        #endregion //Properties
        
        /// <summary>
        /// Sets every field explicitly, so a new Server needs no further setup; Clone relies on
        /// this because it starts from a constructed instance.
        /// </summary>
        public Server()
        {
            this.id_ = 0;
            this.status_ = ServerStatus.NA;
            this.lastStatus_ = ServerStatus.NA;
            this.tasks_ = new Dictionary<TaskType, Task>();
            this.name_     = DEFAULT_SERVER_NAME;
            this.hostName_ = string.Empty;
            // Port starts at 80 with SSL off; the field is written directly, so UseSSL's port rule
            // plays no part here.
            this.port_ = 80;
            this.description_ = string.Empty;
            this.os_ = DEFAULT_SERVER_NAME;
            this.dotDefenderDomain_ = DEFAULT_DOT_DEFENDER_DOMAIN;
            this.dotDefenderPassword_ = DEFAULT_DOT_DEFENDER_PASSWORD;
            this.dotDefenderUserName_ = DEFAULT_DOT_DEFENDER_USERNAME;
            this.dspID_ = DspIDType.NA;
            this.dspName_ = DEFAULT;
            this.iisVersion_ = DEFAULT;
            this.dotDefenderVersion_ = DEFAULT;
            this.dotDefenderLicence_ = DEFAULT;
            // License type starts as the literal Other, not the NA placeholder used for the
            // license itself.
            this.dotDefenderLicenseType_ = "Other";
            this.dotDefenderExpire_ = 0;
            this.useSSL_ = false;
            // This second dictionary is the one kept, and the three default tasks go into it.
            this.tasks_ = new Dictionary<TaskType, Task>();
            // Each Task constructor picks schedule and notification defaults for its type; passing
            // NA would throw, so only these three types are added.
            this.tasks_[TaskType.ConfigurationChanges] = new Task(TaskType.ConfigurationChanges);
            this.tasks_[TaskType.Status] = new Task(TaskType.Status);
            this.tasks_[TaskType.AttackEvent] = new Task(TaskType.AttackEvent);

            this.updateIsAvailable_  = null;
            this.updateTitle_  = null;
            this.updateDescription_  = null;

            this.updateInstallStatus_  = null;
            this.updateInstallFailureDescription_  = null;

            this.lastUpdateCheckDate_  = 0;
            this.lastUpdateCheckResult_  = null;
            this.lastUpdateCheckFailureDescription_  = null;
            this.nextUpdateCheckDate_  = 0;

            this.updateDownloadUrl_  = DEFAULT_DOWNLOAD_URL;
            this.updateInstallDate_  = 0;

            this.serverType_ = ServerType.NA;

            this.defaultNotificationUsages_ = DefaultNotificationUsages.Status | DefaultNotificationUsages.Configuration;
            
            this.attackEventsMaxResponseSize_ = Server.DefaultAttackEventsMaxResponseSize;
            this.lastAtackReferenceID_ = string.Empty;
        }
        #region methods
        /// <summary>
        /// Maps only IIS and Apache to a display name; every other value, including DotDefender and
        /// NA, returns the fallback string from the default branch.
        /// </summary>
        public static string GetServerTypeName(ServerType serverType)
        {
            switch (serverType)
            {
                case ServerType.IIS:
                    return "IIS";
                case ServerType.Apache:
                    return "Apache";
                default:
                    return "Unknow";
            }
        }
        
        /// <summary>
        /// Returns an empty string for null. Name, host name and description are XML-escaped; other
        /// values are inserted without XML escaping. Null strings come out as empty elements.
        /// </summary>
        public static string GetServerXml(Server server)
        {
            // A null server yields an empty string instead of an exception, so callers can
            // concatenate the result directly.
            if (server == null)
            {
                return "";
            }
            // Each element goes through AppendLine, so the output has one element per line and
            // ends with a newline after the closing tag.
            System.Text.StringBuilder writer = new System.Text.StringBuilder();
            // Only the fields written below appear; DspID, ServerType, Tasks, the attack-event
            // fields and the update fields are not part of this XML.
            writer.AppendLine("<server>");
            writer.AppendLine(string.Format("<id>{0}</id>", server.Id.ToString()));
            // SecurityElement.Escape replaces XML special characters, so a name of A&B is written
            // as A&amp;B.
            writer.AppendLine(string.Format("<name>{0}</name>", System.Security.SecurityElement.Escape(server.Name)));
            writer.AppendLine(string.Format("<hostname>{0}</hostname>", System.Security.SecurityElement.Escape(server.HostName)));
            writer.AppendLine(string.Format("<port>{0}</port>", server.Port.ToString()));
            writer.AppendLine(string.Format("<description>{0}</description>", System.Security.SecurityElement.Escape(server.Description)));
            writer.AppendLine(string.Format("<iis_version>{0}</iis_version>", server.IISVersion));
            writer.AppendLine(string.Format("<dotdefender_version>{0}</dotdefender_version>", server.DotDefenderVersion));
            writer.AppendLine(string.Format("<dotdefender_password>{0}</dotdefender_password>", server.DotDefenderPassword));
            writer.AppendLine(string.Format("<dotdefender_license>{0}</dotdefender_license>", server.DotDefenderLicense));
            writer.AppendLine(string.Format("<dotdefender_license_type>{0}</dotdefender_license_type>", server.DotDefenderLicenseType));
            // Expire is a long written in plain decimal, with no date formatting.
            writer.AppendLine(string.Format("<dotdefender_expire>{0}</dotdefender_expire>", server.DotDefenderExpire.ToString()));
            writer.AppendLine(string.Format("<dsp_name>{0}</dsp_name>", server.DspName));

            // Enum values are written by name, such as running or NA, not by number.
            writer.AppendLine(string.Format("<status>{0}</status>", server.Status.ToString()));
            writer.AppendLine(string.Format("<last_status>{0}</last_status>", server.LastStatus.ToString()));
            writer.AppendLine(string.Format("<os>{0}</os>", server.Os));
            writer.AppendLine(string.Format("<dotdefender_user_name>{0}</dotdefender_user_name>", server.DotDefenderUserName));
            writer.AppendLine(string.Format("<dotdefender_domain>{0}</dotdefender_domain>", server.DotDefenderDomain));
            writer.AppendLine(string.Format("<last_audit_query>{0}</last_audit_query>", server.LastAuditQuery.ToString()));
            // bool.ToString writes True or False, with a capital first letter.
            writer.AppendLine(string.Format("<use_ssl>{0}</use_ssl>", server.UseSSL.ToString()));
            writer.AppendLine("</server>");
            return writer.ToString();
        }

        #region ICloneable Members

        /// <summary>
        /// Starts from new Server(), so every field first holds its constructor default before the
        /// source's values are copied over it; a field left out of the copying below would keep
        /// that default.
        /// </summary>
        public object Clone()
        {
            DotDcmBusinessObjects.Server  server = new Server();
            server.Id = this.id_;
            server.Name = this.name_;
            server.HostName = this.hostName_;
            server.Port = this.port_;
            server.Description = this.description_;
            server.IISVersion = this.iisVersion_;
            server.Os = this.os_;
            server.DotDefenderVersion = this.dotDefenderVersion_;
            server.DotDefenderLicense = this.dotDefenderLicence_;
            server.DotDefenderLicenseType = this.dotDefenderLicenseType_;
            server.DotDefenderExpire = this.dotDefenderExpire_;
            server.DotDefenderUserName = this.dotDefenderUserName_;
            server.DotDefenderPassword = this.dotDefenderPassword_;
            server.DotDefenderDomain = this.dotDefenderDomain_;
            // DspID is copied before Status; if the source's status is NA, the Status setter below
            // resets the copy's DspID to NA, even when the source has, say, Protection.
            server.DspID = this.dspID_;
            server.DspName = this.dspName_;
            // On the copy the old status is NA, so this assignment does not change LastStatus.
            server.Status = this.status_;
            // Assigned after Status, so the copy ends with the source's LastStatus rather than
            // whatever the setter left.
            server.LastStatus = this.lastStatus_;
            server.LastAuditQuery = this.lastAuditQuery_;
            server.lastAttackEventsQuery_ = this.lastAttackEventsQuery_;
            // Assigned to the field directly so the copy keeps the source's port.
            server.useSSL_ = this.useSSL_;
            // Replaces the default tasks by key with clones of the source's tasks, so the copy
            // shares no Task objects with the source; a default key absent from the source keeps
            // its freshly constructed task.
            foreach (KeyValuePair<TaskType, DotDcmBusinessObjects.Task> tasklet in this.Tasks)
            {
                // Task.Clone re-runs the Task constructor for the same type and also calls Clone
                // on the task's NotificationProfile.
                server.Tasks[tasklet.Key] = (DotDcmBusinessObjects.Task)tasklet.Value.Clone();
            }

            server.UpdateIsAvailable  = updateIsAvailable_;
            server.UpdateTitle  = updateTitle_;
            server.UpdateDescription  = updateDescription_;

            server.UpdateInstallStatus  = updateInstallStatus_;
            server.UpdateInstallFailureDescription  = updateInstallFailureDescription_;

            server.LastUpdateCheckDate  = lastUpdateCheckDate_;
            server.LastUpdateCheckResult  = lastUpdateCheckResult_;
            server.LastUpdateCheckFailureDescription  = lastUpdateCheckFailureDescription_;

            server.NextUpdateCheckDate  = nextUpdateCheckDate_;

            server.UpdateDownloadUrl  = updateDownloadUrl_;
            server.UpdateInstallDate  = updateInstallDate_;

            server.ServerType   = serverType_;
            server.DefaultNotificationUsages = defaultNotificationUsages_;
            server.AttackEventsMaxResponseSize = attackEventsMaxResponseSize_;
           
            // Goes through the property, so a null field in the source becomes empty in the copy.
            server.LastAttackEventsReferenceID = this.lastAtackReferenceID_;

            return server;
        }

        #endregion

        #endregion
    }
}
