/*
 * Holds the SQL Server schema text and the first entry points of a singleton data-access class.
 * The private constructor builds CREATE TABLE, CREATE INDEX, CREATE VIEW and seed INSERT
 * statements into readonly strings, mostly from the column-name constants, so one set of names
 * serves both the schema and the queries. Callers reach the single instance through Instance and
 * call Init with a connection string; Init sets Initialized only when DatabaseExists returns true.
 * AddServer and UpdateServerStatuses each start with throwIfNotInitialized, open their own
 * connection, do all their work in one transaction, roll back on a SqlException and close the
 * connection in every case.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using String = System.String;
using System.Collections.Generic;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;

namespace DotDcmDal
{
    public partial class CMDal
    {
        /// <summary>
        /// Public database name; CREATE_DATABASE and DROP_DATABASE are concatenated from it at
        /// compile time, so renaming it changes the database both statements target.
        /// </summary>
        public const string DATABASE_NAME = "dotDefenderCM";
        private const string CREATE_DATABASE = "CREATE DATABASE " + DATABASE_NAME;
        private const string DROP_DATABASE = "DROP DATABASE " + DATABASE_NAME;

        // Servers table
        private const string ServersColumnServerId = "server_id";
        /// <summary>
        /// Column names of the Servers table; the constructor uses them in the CREATE TABLE text
        /// and UpdateServerStatuses uses the same names in its SET list and as parameter names.
        /// </summary>
        private const string ServersColumnUseSsl = "use_ssl";
        private const string ServersColumnServerDescription = "server_description";
        private const string ServersColumnDotDefenderDomain = "dotdefender_domain";
        private const string ServersColumnDotDefenderLicense = "dotdefender_license";
        private const string ServersColumnDotDefenderLicenseType = "dotdefender_license_type";
        private const string ServersColumnDotDefenderLicenseExpire = "dotdefender_license_expire_date";
        private const string ServersColumnDotDefenderUserName = "dotdefender_username";
        private const string ServersColumnDotDefenderPassword = "dotdefender_password";
        private const string ServersColumnDotDefenderVersion = "dotdefender_version";
        private const string ServersColumnDspID = "dsp_id";
        private const string ServersColumnDspName = "dsp_name";
        private const string ServersColumnServerHostName = "server_hostname";
        private const string ServersColumnServerPort = "port";
        private const string ServersColumnIisVersion = "iis_version";
        private const string ServersColumnServerName = "server_name";
        private const string ServersColumnOSVersion = "os_version";
        /// <summary>
        /// Status and last status are tinyint NOT NULL columns; UpdateServerStatuses always writes
        /// both as the integer value of the enum.
        /// </summary>
        private const string ServersColumnServerStatus = "server_status";
        private const string ServersColumnServerLastStatus = "last_server_status";
        private const string ServersColumnServerDeleted = "deleted";
        private const string ServersColumnLastAuditQuery = "last_audit_query";
        private const string ServersColumnUpdateIsAvailable = "update_is_available";
        private const string ServersColumnUpdateTitle = "update_title";
        private const string ServersColumnUpdateDescription = "update_description";
        private const string ServersColumnUpdateInstallStatus = "update_install_status";
        private const string ServersColumnUpdateInstallFailureDescription = "update_install_failure_description";
        private const string ServersColumnLastUpdateCheckDate = "last_update_check_date";
        private const string ServersColumnLastUpdateCheckResult = "last_update_check_result";
        private const string ServersColumnLastUpdateCheckFailureDescription = "last_update_check_failure_description";
        private const string ServersColumnNextUpdateCheckDate = "next_update_check_date";
        /// <summary>
        /// Holds the same "deleted" name as ServersColumnServerDeleted, so both constants refer to
        /// one column.
        /// </summary>
        private const string ServersColumnDeleted = "deleted";
        private const string ServersColumnUpdateDownloadUrl = "update_download_url";
        private const string ServersColumnUpdateInstallDate = "update_install_date";
        private const string ServersColumnLastAttackEventsQuery = "last_attack_events_query";
        private const string ServersColumnServerType = "server_type";
        private const string ServersColumnDefaultNotificationUsages = "default_notification_usages";
        /// <summary>
        /// Like the next column, this one is NOT NULL with no default in the Servers table, so any
        /// insert must give it a value.
        /// </summary>
        private const string ServersColumnAttackEventsMaxResponseSize = "max_attacks_events_response_size";
        private const string ServersColumnLastAttackEventsReferenceID = "last_attacks_events_reference_id";
                

        // AuditTypesTable columns
        public const string AuditTypesColumnID = "id";
        /// <summary>
        /// The audit column constants are public, unlike the Servers, Accounts and Templates
        /// constants, so code outside this class can name these columns too.
        /// </summary>
        public const string AuditTypesColumnName = "name";

        // AuditParamsTable columns
        public const string AuditParametersColumnID = "id";
        public const string AuditParametersColumnAuditsID = "audits_id";
        public const string AuditParametersColumnParamName = "param_name";
        public const string AuditParametersColumnParamValue = "param_value";
        
        // AuditEvents columns
        public const string AuditEventsColumnID = "id";
        public const string AuditEventsColumnName = "name";
        public const string AuditEventsColumnDescription = "description";
        
        // AuditParams columns
        public const string AuditParamsColumnID = "id";
        /// <summary>
        /// Links each AuditParams row to its AuditHistory row; the constructor enforces this with
        /// the FK_AuditParams_AuditHistory foreign key.
        /// </summary>
        public const string AuditParamsColumnAuditHistoryID = "audit_history_id";
        public const string AuditParamsColumnKey = "key";
        public const string AuditParamsColumnValue = "value";
        
        // AuditHistory table columns
        public const string AuditHistoryColumnID = "id";
        public const string AuditHistoryColumnServerID = "server_id";
        public const string AuditHistoryColumnSource = "source";
        public const string AuditHistoryColumnDate = "date";
        public const string AuditHistoryColumnUserName = "user_name";
        /// <summary>
        /// Points at AuditEvents.id; the FK_AuditHistory_AuditEvents constraint built in the
        /// constructor enforces it.
        /// </summary>
        public const string AuditHistoryColumnAuditEventID = "audit_event_id";

        // Table Accounts Columns
        private const string AccountsColumn_AccountId = "account_id";
        /// <summary>
        /// Accounts rows carry a scheduling time as int and a last time as bigint, both NOT NULL in
        /// the created table.
        /// </summary>
        private const string AccountsColumn_AccountName = "account_name";
        private const string AccountColumn_AccountSchedulingTime = "account_scheduling_time";
        private const string AccountColumn_AccountLastTime = "account_last_time";

        // Table Accounts Recipients Columns
        private const string RecipientColumn_RecipientAccountId = "account_recipient_id";
        /// <summary>
        /// Recipient rows are keyed by account_recipient_id but the created table declares no
        /// primary key on it.
        /// </summary>
        private const string RecipientColumn_RecipientAccountAddress = "recipient_email";
        private const string RecipientColumn_RecipientAccountReportType = "recipient_report_type";
        private const string RecipientColumn_RecipientAccountTemplateId = "recipient_template_id";
        private const string RecipientColumn_RecipientAccountProperties = "properties_xml";

        // Table Accounts Sites Columns
        private const string AccountsSitesColumn_AccountSitesId = "account_sites_id";
        /// <summary>
        /// Each Accounts_Sites row pairs a server id with a site name under an account_sites_id.
        /// </summary>
        private const string AccountsSitesColumn_AccountSitesServerId = "account_sites_server_id";
        private const string AccountsSitesColumn_AccountSitesSiteName = "account_site_name";

        // Table Templates Columns
        private const string TemplateColumnTemplateId = "template_id";
        /// <summary>
        /// Template rows hold a name, two headers, an event value, a logo string and a severity,
        /// all NOT NULL.
        /// </summary>
        private const string TemplateColumnTemplateName = "template_name";
        private const string TemplateColumnTemplateHeader1 = "template_header1";
        private const string TemplateColumnTemplateHeader2 = "template_header2";
        private const string TemplateColumnTemplateEvents = "template_events";
        private const string TemplateColumnTemplateLogo = "template_logo";
        private const string TemplateColumnTemplateSeverity = "template_severity";



        /// <summary>
        /// Created once by the static initializer, so the private constructor runs a single time
        /// and every schema string is ready before Instance is first read.
        /// </summary>
        private static readonly CMDal m_Instance = new CMDal();
        /// <summary>
        /// Stays false until Init finds the database; Init clears it first, so a later Init that
        /// fails or finds no database leaves it false.
        /// </summary>
        private bool m_Initialized = false;

        /// <summary>
        /// Set by Init; each write method opens a fresh SqlConnection from this string instead of
        /// keeping one open.
        /// </summary>
        private string m_ConnectionString;

        /// <summary>
        /// Schema statements are built once in the constructor and are readonly, so they cannot
        /// change after construction.
        /// </summary>
        private readonly string m_CreateServersTable;
        private readonly string m_CreateTasksTable;
        private readonly string m_CreateNotificationProfilesTable;
        private readonly string m_CreateAttackEventsTable;
        private readonly string m_CreateAttackEventsView;
        private readonly string m_CreatePolicyTable;
        private readonly string m_CreateRequestMethodTable;

        /// <summary>
        /// Seed statements for the lookup tables that the log view joins against.
        /// </summary>
        private readonly string m_InsertPolicyTable;
        private readonly string m_InsertRequestMethodTable;

        private readonly string m_CreateAuditEventsTable;
        private readonly string m_CreateAuditParamsTable;
        private readonly string m_CreateAuditHistoryTable;

        private readonly string m_CreateAccountsTable;
        private readonly string m_CreateAccountsRecipientsTable;
        private readonly string m_CreateAccountsSitesTable;
        private readonly string m_CreateAccountsTemplatesTable;

        /// <summary>
        /// Index statements for AttackEvents; they must run after the AttackEvents table exists.
        /// </summary>
        private readonly string m_CreateAttackEventsHostnameIndex;
        private readonly string m_CreateAttackEventsDate;
        private readonly string m_CreateAttackEventsReference;



        

        /// <summary>
        /// Only builds strings; nothing here touches the database, so creating the instance cannot
        /// fail on connection errors.
        /// </summary>
        private CMDal()
        {
            // Reassigned to a new builder for each table so one table's columns never carry into
            // the next statement.
            StringBuilder columns;

            // init CreateServerTable
            columns = new StringBuilder();
            // Identity column that becomes the clustered primary key; the id is generated by SQL
            // Server, and UpdateServerStatuses later locates the row by it.
            AddColumnDefinition(columns, ServersColumnServerId,                              "[int] IDENTITY(1,1) NOT NULL");
            AddColumnDefinition(columns, ServersColumnServerName,                            "[nvarchar](256) NOT NULL");
            AddColumnDefinition(columns, ServersColumnServerHostName,                        "[varchar](50) NOT NULL");
            // Rows inserted without a port get 80.
            AddColumnDefinition(columns, ServersColumnServerPort,                            "[int] NOT NULL DEFAULT 80");
            AddColumnDefinition(columns, ServersColumnServerDescription,                     "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnOSVersion,                             "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnIisVersion,                            "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDotDefenderVersion,                    "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDotDefenderPassword,                   "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDotDefenderLicense,                    "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDotDefenderUserName,                   "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDotDefenderDomain,                     "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnDspID,                                 "[tinyint] NULL");
            AddColumnDefinition(columns, ServersColumnDspName,                               "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnServerStatus,                          "[tinyint] NOT NULL");
            AddColumnDefinition(columns, ServersColumnServerLastStatus,                      "[tinyint] NOT NULL");
            AddColumnDefinition(columns, ServersColumnServerDeleted,                         "[bit] NOT NULL");
            AddColumnDefinition(columns, ServersColumnLastAuditQuery,                        "[bigint] NULL");
            AddColumnDefinition(columns, ServersColumnLastAttackEventsQuery,                 "[bigint] NULL");
            AddColumnDefinition(columns, ServersColumnUseSsl,                                "[bit] NOT NULL");
            AddColumnDefinition(columns, ServersColumnUpdateIsAvailable,                     "[bit] NULL");
            AddColumnDefinition(columns, ServersColumnUpdateTitle,                           "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnUpdateDescription,                     "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnUpdateInstallStatus,                   "[bit] NULL");
            AddColumnDefinition(columns, ServersColumnUpdateInstallFailureDescription,       "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnLastUpdateCheckDate,                   "[bigint] NULL");
            AddColumnDefinition(columns, ServersColumnLastUpdateCheckResult,                 "[bit] NULL");
            AddColumnDefinition(columns, ServersColumnLastUpdateCheckFailureDescription,     "[nvarchar](256) NULL");
            AddColumnDefinition(columns, ServersColumnNextUpdateCheckDate,                   "[bigint] NULL");
            AddColumnDefinition(columns, ServersColumnUpdateInstallDate,                     "[bigint] NULL");
            AddColumnDefinition(columns, ServersColumnUpdateDownloadUrl,                     "[varchar](50) NULL");
            AddColumnDefinition(columns, ServersColumnServerType,                            "[tinyint] NULL");
            AddColumnDefinition(columns, ServersColumnDefaultNotificationUsages,             "[int] NULL");
            // This column and the next are NOT NULL with no default, unlike most optional server
            // fields.
            AddColumnDefinition(columns, ServersColumnAttackEventsMaxResponseSize,           "[int] NOT NULL");
            AddColumnDefinition(columns, ServersColumnLastAttackEventsReferenceID,           "[varchar](50) NOT NULL");
            // Rows inserted without an expire value get -999; UpdateServerStatuses always
            // overwrites it with server.DotDefenderExpire.
            AddColumnDefinition(columns, ServersColumnDotDefenderLicenseExpire,              "[bigint] NULL DEFAULT -999");
            // The final column uses the Last variant; the text appended below then supplies its
            // own leading comma before CONSTRAINT, whereas the audit tables follow a plain
            // AddColumnDefinition with " CONSTRAINT" and no comma.
            AddColumnDefinitionLast(columns, ServersColumnDotDefenderLicenseType,            "[varchar](50) NULL");
            // Wraps the column list in CREATE TABLE and adds PK_Servers_1, a clustered primary key
            // on server_id.
            m_CreateServersTable = "CREATE TABLE Servers(";
            m_CreateServersTable += columns.ToString();
            m_CreateServersTable += ", CONSTRAINT [PK_Servers_1] PRIMARY KEY CLUSTERED ";
            m_CreateServersTable += " (";
            m_CreateServersTable += "  [" + ServersColumnServerId + "] ASC";
            m_CreateServersTable += " ) ON [PRIMARY]";
            m_CreateServersTable += ") ON [PRIMARY]";

            // init CreateTasksTable
            m_CreateTasksTable = "CREATE TABLE Tasks (";
            // Task columns are written inline; the class declares no constants for them.
            m_CreateTasksTable += " [task_id] [int] IDENTITY(1,1) NOT NULL,";
            m_CreateTasksTable += " [server_id] [int] NOT NULL,";
            m_CreateTasksTable += " [type_id] [tinyint] NOT NULL,";
            m_CreateTasksTable += " [schedule_every_minutes] [int] NOT NULL,";
            m_CreateTasksTable += " [notification_id] [int] NOT NULL,";
            m_CreateTasksTable += " [enabled] [bit] NOT NULL,";
            m_CreateTasksTable += " [notification_status] [tinyint] NOT NULL,";
            m_CreateTasksTable += " [notification_enabled] [bit] NOT NULL,";
            // Dates here and in the Servers table are bigint columns, and UpdateServerStatuses
            // treats 0 as no date.
            m_CreateTasksTable += " [notification_date] [bigint] NULL,";
            m_CreateTasksTable += " [last_run] [bigint] NULL,";
            m_CreateTasksTable += " [internal_status] [int] NOT NULL,";
            m_CreateTasksTable += " [force] [bit] NOT NULL,";
            m_CreateTasksTable += " CONSTRAINT [PK_Tasks] PRIMARY KEY CLUSTERED ";
            m_CreateTasksTable += " (";
            m_CreateTasksTable += "   [task_id] ASC";
            m_CreateTasksTable += " ) ON [PRIMARY]";
            m_CreateTasksTable += ") ON [PRIMARY]";

            // CreateNotificationsTable
            m_CreateNotificationProfilesTable = "CREATE TABLE NotificationProfiles (";
            // Notification profiles get an identity key; tasks refer to a profile through their
            // notification_id column.
            m_CreateNotificationProfilesTable += " [notification_id] [int] IDENTITY(1,1) NOT NULL,";
            m_CreateNotificationProfilesTable += " [email_to] [varchar](1024) NOT NULL,";
            m_CreateNotificationProfilesTable += " [email_from] [varchar](255) NOT NULL,";
            m_CreateNotificationProfilesTable += " [email_subject] [nvarchar](1024) NOT NULL,";
            m_CreateNotificationProfilesTable += " [priority_id] [tinyint] NOT NULL,";
            m_CreateNotificationProfilesTable += " [send_as_attachment] [bit] NOT NULL,";
            m_CreateNotificationProfilesTable += " CONSTRAINT [PK_NotificationProfiles] PRIMARY KEY CLUSTERED ";
            m_CreateNotificationProfilesTable += " (";
            m_CreateNotificationProfilesTable += " [notification_id] ASC";
            m_CreateNotificationProfilesTable += " ) ON [PRIMARY]";
            m_CreateNotificationProfilesTable += " ) ON [PRIMARY]";

            // CreateAttackEventsTable
            m_CreateAttackEventsTable = @"CREATE TABLE [AttackEvents](
	                                    [attack_event_id] [int] IDENTITY(1,1) NOT NULL, 
	                                    server_id int NOT NULL, 
	                                    date bigint NOT NULL,
	                                    gmt_diff int NOT NULL,
	                                    match_start int NOT NULL,
	                                    match_end int NOT NULL,
	                                    category varchar(64) NOT NULL,
	                                    sub_category varchar(64) NOT NULL,
	                                    policy tinyint NOT NULL,
	                                    client_ip_address varchar(16) NOT NULL,
	                                    client_port int NOT NULL,
	                                    request_method_id tinyint NOT NULL,
	                                    dsp_name nvarchar(256) NULL,
	                                    host_name varchar(50) NOT NULL,
	                                    dest_url varchar(MAX) NOT NULL,
	                                    matched_pattern ntext NOT NULL,
	                                    reference_id varchar(19) NOT NULL,
	                                    error_string varchar(MAX) NOT NULL,
	                                    http_header varchar(MAX) NOT NULL,
	                                    text_data varchar(MAX) NULL,
                                        severity int NOT NULL DEFAULT -1) ON [PRIMARY];";
            
            // Keyed by server, host and date with client IP and category included, so a lookup for
            // one server and host over a date range that reads only those columns can be served
            // from this index alone.
            m_CreateAttackEventsHostnameIndex = @"CREATE NONCLUSTERED INDEX IX_Server_host_date ON AttackEvents
                                                 (server_id ASC, host_name ASC, date ASC)
                                                 INCLUDE (client_ip_address,category)";

            // Date-only index with category included, for date range scans that need only the
            // category.
            m_CreateAttackEventsDate = @"CREATE NONCLUSTERED INDEX IX_Date ON AttackEvents
                                         (date ASC) INCLUDE (category)";

            // Nonunique index for finding attack events by reference_id.
            m_CreateAttackEventsReference = @"CREATE NONCLUSTERED INDEX IX_Reference ON AttackEvents (reference_id ASC)";
            
            // Policy ids are what AttackEvents.policy holds; the log view turns them into names
            // through this table.
            m_CreatePolicyTable = @"CREATE TABLE [dbo].[Policy](
	[policy_id] [int] NOT NULL,
	[policy_name] [nvarchar](1024) NOT NULL,
 CONSTRAINT [PK_Policy] PRIMARY KEY CLUSTERED 
(
	[policy_id] ASC
)WITH (IGNORE_DUP_KEY = OFF) ON [PRIMARY]
) ON [PRIMARY];";
                     
            // RequestMethod has no primary key; its ids match AttackEvents.request_method_id.
            m_CreateRequestMethodTable = "CREATE TABLE [RequestMethod](";
            m_CreateRequestMethodTable += "  request_method_id int NOT NULL,";
            m_CreateRequestMethodTable += "\t request_method_name nvarchar(1024) NOT NULL) ON [PRIMARY]";

            // The view uses inner joins, so an attack event appears only if its server, policy and
            // request method ids all have rows: with only policies 0 and 1 seeded, an event with
            // policy 2 is left out. Both peer_ip and server_name come from
            // Servers.server_hostname.
            m_CreateAttackEventsView = @"CREATE VIEW [dbo].[log]	AS
 SELECT Servers.server_hostname AS peer_ip, AttackEvents.date, AttackEvents.gmt_diff, AttackEvents.match_start,
        AttackEvents.match_end, Servers.server_hostname As server_name, AttackEvents.category AS category, 
        AttackEvents.sub_category AS subcategory, Policy.policy_name AS policy, AttackEvents.client_ip_address AS client_ip, AttackEvents.client_port, 
        AttackEvents.host_name, AttackEvents.dest_url, 
        RequestMethod.request_method_name AS request_method, 
        AttackEvents.dsp_name AS site_profile, AttackEvents.matched_pattern, 
        AttackEvents.error_string, AttackEvents.reference_id, AttackEvents.http_header AS http_headers,
		AttackEvents.text_data AS text, AttackEvents.attack_event_id AS rowId
 FROM   AttackEvents INNER JOIN
        Servers ON AttackEvents.server_id = Servers.server_id INNER JOIN
        Policy ON AttackEvents.policy = Policy.policy_id INNER JOIN
        RequestMethod ON AttackEvents.request_method_id = RequestMethod.request_method_id";

            // Seeds policy 0 as NA and 1 as Deny; Policy's primary key rejects a second run of
            // these inserts.
            m_InsertPolicyTable = "INSERT INTO Policy VALUES (0,'NA');";
            m_InsertPolicyTable += " INSERT INTO Policy VALUES (1,'Deny');";

            // Seeds methods 0, 1 and 2; RequestMethod has no key, so repeated runs add duplicate
            // rows.
            m_InsertRequestMethodTable = "INSERT INTO RequestMethod VALUES (0,'NA');";
            m_InsertRequestMethodTable += " INSERT INTO RequestMethod VALUES (1,'GET');";
            m_InsertRequestMethodTable += " INSERT INTO RequestMethod VALUES (2,'POST');";

            //Create audit events table string
            columns = new StringBuilder("CREATE TABLE [dbo].[AuditEvents](");
            // The audit tables pass the CREATE TABLE opening to the builder and end with a
            // CONSTRAINT clause that follows with no comma.
            AddColumnDefinition(columns, AuditEventsColumnID,         "[int] NOT NULL");
            AddColumnDefinition(columns, AuditEventsColumnName,       "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, AuditEventsColumnDescription, "[varchar](max) NOT NULL");
            // Clustered primary key on id; AuditEvents ids are not identity values, so callers
            // supply them.
            columns.Append(@" CONSTRAINT [PK_AuditEvents] PRIMARY KEY CLUSTERED 
(
	[id] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY];");
            m_CreateAuditEventsTable = columns.ToString();


            //Create audit history table string
            columns = new StringBuilder("CREATE TABLE [dbo].[AuditHistory](");
            // AuditHistory ids are identity values generated on insert.
            AddColumnDefinition(columns, AuditHistoryColumnID,           "[int] IDENTITY(1,1) NOT NULL");
            AddColumnDefinition(columns, AuditHistoryColumnServerID,     "[int] NOT NULL");
            AddColumnDefinition(columns, AuditHistoryColumnSource,       "[tinyint] NOT NULL");
            AddColumnDefinition(columns, AuditHistoryColumnDate,         "[bigint] NOT NULL");
            AddColumnDefinition(columns, AuditHistoryColumnUserName,     "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, AuditHistoryColumnAuditEventID, "[int] NOT NULL");
            // Adds three statements to one batch: create the table, add the foreign key to
            // AuditEvents with existing rows checked, then enable the constraint. AuditEvents must
            // already exist when this runs.
            columns.Append(@" CONSTRAINT [PK_AuditHistory] PRIMARY KEY CLUSTERED 
(
	[id] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY];
ALTER TABLE [dbo].[AuditHistory]  WITH CHECK ADD  CONSTRAINT [FK_AuditHistory_AuditEvents] FOREIGN KEY([audit_event_id])
REFERENCES [dbo].[AuditEvents] ([id]);
ALTER TABLE [dbo].[AuditHistory] CHECK CONSTRAINT [FK_AuditHistory_AuditEvents];");
            m_CreateAuditHistoryTable = columns.ToString();


            //Create audit params table string
            columns = new StringBuilder("CREATE TABLE [dbo].[AuditParams](");
            // Each parameter row stores a key and value for one AuditHistory entry.
            AddColumnDefinition(columns, AuditParamsColumnID,             "[int] IDENTITY(1,1) NOT NULL");
            AddColumnDefinition(columns, AuditParamsColumnAuditHistoryID, "[int] NOT NULL");
            AddColumnDefinition(columns, AuditParamsColumnKey,            "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, AuditParamsColumnValue,          "[varchar](max) NOT NULL");
            // References AuditHistory, so this table must be created after AuditHistory, which in
            // turn needs AuditEvents.
            columns.Append(@" CONSTRAINT [PK_AuditParams_1] PRIMARY KEY CLUSTERED 
(
	[id] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY];
ALTER TABLE [dbo].[AuditParams]  WITH CHECK ADD  CONSTRAINT [FK_AuditParams_AuditHistory] FOREIGN KEY([audit_history_id])
REFERENCES [dbo].[AuditHistory] ([id]);
ALTER TABLE [dbo].[AuditParams] CHECK CONSTRAINT [FK_AuditParams_AuditHistory];");
            m_CreateAuditParamsTable = columns.ToString();

                   

            // CreateAccountsTable
            columns = new StringBuilder("CREATE TABLE [dbo].[Accounts](");
            // Identity key that becomes the clustered primary key PK_Account_1.
            AddColumnDefinition(columns, AccountsColumn_AccountId, "[int] IDENTITY(1,1) NOT NULL");
            AddColumnDefinition(columns, AccountsColumn_AccountName, "[varchar](256) NOT NULL");
            AddColumnDefinition(columns, AccountColumn_AccountSchedulingTime, "[int] NOT NULL");
            // Last column uses the Last variant, and the CONSTRAINT text below adds its own
            // leading comma.
            AddColumnDefinitionLast(columns, AccountColumn_AccountLastTime, "[bigint] NOT NULL");
            m_CreateAccountsTable = columns.ToString();
            m_CreateAccountsTable += ", CONSTRAINT [PK_Account_1] PRIMARY KEY CLUSTERED ";
            m_CreateAccountsTable += " (";
            m_CreateAccountsTable += "  [" + AccountsColumn_AccountId + "] ASC";
            m_CreateAccountsTable += " ) ON [PRIMARY]";
            m_CreateAccountsTable += ") ON [PRIMARY]";


            // CreateRecipientsTable
            columns = new StringBuilder("CREATE TABLE [dbo].[Accounts_Recipients](");
            // Accounts_Recipients is built with no primary key or foreign key to Accounts.
            AddColumnDefinition(columns, RecipientColumn_RecipientAccountId, "[int] NOT NULL");
            AddColumnDefinition(columns, RecipientColumn_RecipientAccountAddress, "[varchar](256) NOT NULL");
            AddColumnDefinition(columns, RecipientColumn_RecipientAccountReportType, "[varchar](15) NOT NULL");
            AddColumnDefinition(columns, RecipientColumn_RecipientAccountTemplateId, "[int] NOT NULL");
            AddColumnDefinitionLast(columns, RecipientColumn_RecipientAccountProperties, "[varchar](1024) NOT NULL");
            m_CreateAccountsRecipientsTable = columns.ToString();
            m_CreateAccountsRecipientsTable += ",)";

            // CreateSitesTable
            columns = new StringBuilder("CREATE TABLE [dbo].[Accounts_Sites](");
            // Accounts_Sites, like Accounts_Recipients, gets no key or constraint.
            AddColumnDefinition(columns, AccountsSitesColumn_AccountSitesId, "[int] NOT NULL");
            AddColumnDefinition(columns, AccountsSitesColumn_AccountSitesServerId, "[int] NOT NULL");
            AddColumnDefinitionLast(columns, AccountsSitesColumn_AccountSitesSiteName, "[varchar](256) NOT NULL");
            m_CreateAccountsSitesTable = columns.ToString();
            m_CreateAccountsSitesTable += ",)";

            // CreateTemplatesTable
            columns = new StringBuilder("CREATE TABLE [dbo].[Templates](");
            // Template ids are identity values and form the clustered primary key PK_template_1.
            AddColumnDefinition(columns, TemplateColumnTemplateId, "[int] IDENTITY(1,1) NOT NULL");
            AddColumnDefinition(columns, TemplateColumnTemplateName, "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, TemplateColumnTemplateHeader1, "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, TemplateColumnTemplateHeader2, "[varchar](50) NOT NULL");
            AddColumnDefinition(columns, TemplateColumnTemplateEvents, "[int] NOT NULL");
            AddColumnDefinition(columns, TemplateColumnTemplateLogo, "[varchar](250) NOT NULL");
            AddColumnDefinitionLast(columns, TemplateColumnTemplateSeverity, "[int] NOT NULL");
            m_CreateAccountsTemplatesTable = columns.ToString();
            m_CreateAccountsTemplatesTable += ", CONSTRAINT [PK_template_1] PRIMARY KEY CLUSTERED ";
            m_CreateAccountsTemplatesTable += " (";
            m_CreateAccountsTemplatesTable += "  [" + TemplateColumnTemplateId + "] ASC";
            m_CreateAccountsTemplatesTable += " ) ON [PRIMARY]";
            m_CreateAccountsTemplatesTable += ") ON [PRIMARY]";
        }

        /// <summary>
        /// The only way to reach the class, since the constructor is private.
        /// </summary>
        public static CMDal Instance { get { return m_Instance; } }

        /// <summary>
        /// True only after an Init call in which DatabaseExists returned true.
        /// </summary>
        public bool Initialized
        {
            get
            {
                return m_Initialized;
            }
        }

        /// <summary>
        /// Clears the flag, stores the connection string, calls ConnectToServer and then
        /// DatabaseExists. If the database is absent no exception is raised and Initialized stays
        /// false; a SqlException from either call is passed to throwDalException.
        /// </summary>
        public void Init(string connectionString)
        {
            m_Initialized = false;
            m_ConnectionString = connectionString;
            try
            {
                // Runs before the existence check, so an unreachable server fails here with a
                // SqlException.
                ConnectToServer();
                if (DatabaseExists())
                {
                    m_Initialized = true;
                }
            }
            catch (SqlException ex)
            {
                // Any SqlException goes to throwDalException and the flag stays false.
                throwDalException(ex);
            }
        }

        /// <summary>
        /// Public wrapper that checks initialization, opens a connection, and runs the overload
        /// taking a transaction and connection inside one transaction, committing only if it
        /// returns normally.
        /// </summary>
        public void AddServer(DotDcmBusinessObjects.Server server)
        {
            throwIfNotInitialized();

            // A new connection for each call; the finally block closes it whatever happens.
            SqlConnection connection = new SqlConnection(m_ConnectionString);
            // Left null until BeginTransaction succeeds, so if Open throws the catch block skips
            // the rollback.
            SqlTransaction transaction = null;
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();

                AddServer(server, transaction, connection);

                transaction.Commit();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                {
                    // Rollback errors are swallowed so that the original SqlException is the one
                    // passed to throwDalException.
                    try
                    {
                        transaction.Rollback();
                    }
                    catch { }
                }
                // Only SqlException is caught here; other exceptions pass through uncaught, though
                // the finally block still closes the connection.
                throwDalException(ex);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Builds a single UPDATE for one Servers row, then updates each of the server's tasks in
        /// the same transaction. Status, last status, dsp id, license expire, server type and
        /// notification usages are always written; string fields only when non-empty, long dates
        /// only when nonzero, nullable bools only when set. Example: Id 7, Status 1, LastStatus 0,
        /// DspID 2, expire -999, ServerType 1, usages 0 and nothing else set gives SET
        /// server_status = 1, last_server_status = 0, dsp_id = 2, dotdefender_license_expire_date =
        /// -999, server_type = 1, default_notification_usages = 0 WHERE server_id = 7.
        /// </summary>
        public void UpdateServerStatuses(DotDcmBusinessObjects.Server server)
        {
            throwIfNotInitialized();
            StringBuilder s = new StringBuilder("UPDATE Servers");
            // Grows alongside the SET list; each string column gets a parameter named "@" plus its
            // column name, matching the "@{0}" placeholder appended with it.
            List<SqlParameter> parameters = new List<SqlParameter>();
            // add sets
            s.Append(" SET " );
            // Enum and numeric values are formatted straight into the SQL text; only strings go
            // through parameters.
            s.AppendFormat(" {0} = {1}", ServersColumnServerStatus, (int)server.Status);
            s.AppendFormat(", {0} = {1}", ServersColumnServerLastStatus, (int)server.LastStatus);
            // A null or empty string leaves the stored value unchanged, so this method cannot
            // clear a string column.
            if (!string.IsNullOrEmpty(server.IISVersion))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnIisVersion);
                parameters.Add(new SqlParameter("@" + ServersColumnIisVersion, server.IISVersion));
            }

            // The OS value is written through its ToString text.
            if (server.Os != null)
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnOSVersion);
                parameters.Add(new SqlParameter("@" + ServersColumnOSVersion, server.Os.ToString()));
            }

            // Always written, cast from the DspID value to int.
            s.AppendFormat(", {0} = {1}", ServersColumnDspID, (int)server.DspID);

            if (!string.IsNullOrEmpty(server.DspName))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnDspName);
                parameters.Add(new SqlParameter("@" + ServersColumnDspName, server.DspName));
            }

            if (!string.IsNullOrEmpty(server.DotDefenderVersion))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnDotDefenderVersion);
                parameters.Add(new SqlParameter("@" + ServersColumnDotDefenderVersion, server.DotDefenderVersion));
            }

            if (!string.IsNullOrEmpty(server.DotDefenderLicense))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnDotDefenderLicense);
                parameters.Add(new SqlParameter("@" + ServersColumnDotDefenderLicense, server.DotDefenderLicense));
            }

            if (!string.IsNullOrEmpty(server.DotDefenderLicenseType))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnDotDefenderLicenseType);
                parameters.Add(new SqlParameter("@" + ServersColumnDotDefenderLicenseType, server.DotDefenderLicenseType));
            }

            // Always written, so a default server value overwrites whatever is stored.
            s.AppendFormat(", {0} = {1}", ServersColumnDotDefenderLicenseExpire, server.DotDefenderExpire);
            
            // Zero means not set, so the stored last audit query value is kept.
            if (0 != server.LastAuditQuery)
            {
                s.AppendFormat(", {0} = {1}", ServersColumnLastAuditQuery, server.LastAuditQuery);
            }

            // update check values
            if (server.UpdateIsAvailable != null)
            {
                // Written only when the nullable bool has a value; BoolToBit turns it into the bit
                // literal.
                s.AppendFormat(", {0} = {1}", ServersColumnUpdateIsAvailable, BoolToBit(server.UpdateIsAvailable.Value));
            }

            if (!string.IsNullOrEmpty(server.UpdateTitle))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnUpdateTitle);
                parameters.Add(new SqlParameter("@" + ServersColumnUpdateTitle, server.UpdateTitle));
            }

            if (!string.IsNullOrEmpty(server.UpdateDescription))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnUpdateDescription);
                parameters.Add(new SqlParameter("@" + ServersColumnUpdateDescription, server.UpdateDescription));
            }

            if (server.UpdateInstallStatus != null)
            {
                // A null install status leaves the stored bit unchanged.
                s.AppendFormat(", {0} = {1}", ServersColumnUpdateInstallStatus, BoolToBit(server.UpdateInstallStatus.Value));
            }

            if (!string.IsNullOrEmpty(server.UpdateInstallFailureDescription))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnUpdateInstallFailureDescription);
                parameters.Add(new SqlParameter("@" + ServersColumnUpdateInstallFailureDescription, server.UpdateInstallFailureDescription));
            }
            
            // Zero leaves the stored last check date unchanged.
            if (0 != server.LastUpdateCheckDate)
            {
                s.AppendFormat(", {0} = {1}", ServersColumnLastUpdateCheckDate, server.LastUpdateCheckDate);
            }
            
            if (server.LastUpdateCheckResult != null)
            {
                s.AppendFormat(", {0} = {1}", ServersColumnLastUpdateCheckResult, BoolToBit(server.LastUpdateCheckResult.Value));
            }
            
            if (!string.IsNullOrEmpty(server.LastUpdateCheckFailureDescription))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnLastUpdateCheckFailureDescription);
                parameters.Add(new SqlParameter("@" + ServersColumnLastUpdateCheckFailureDescription, server.LastUpdateCheckFailureDescription));
            }
            
            // Zero leaves the stored next check date unchanged.
            if (0 != server.NextUpdateCheckDate)
            {
                s.AppendFormat(", {0} = {1}", ServersColumnNextUpdateCheckDate, server.NextUpdateCheckDate);
            }
            
            if (!string.IsNullOrEmpty(server.UpdateDownloadUrl))
            {
                s.AppendFormat(", {0} = @{0}", ServersColumnUpdateDownloadUrl);
                parameters.Add(new SqlParameter("@" + ServersColumnUpdateDownloadUrl, server.UpdateDownloadUrl));
            }
            
            // Zero leaves the stored install date unchanged.
            if (0 != server.UpdateInstallDate)
            {
                s.AppendFormat(", {0} = {1}", ServersColumnUpdateInstallDate, server.UpdateInstallDate);
            }

            // Server type and notification usages are always written as their integer values.
            s.AppendFormat(", {0} = {1}", ServersColumnServerType, (int)server.ServerType);
            
            s.AppendFormat(", {0} = {1}", ServersColumnDefaultNotificationUsages, (int)server.DefaultNotificationUsages);
            

            // Restricts the update to the row whose server_id equals server.Id; if no row matches,
            // nothing changes and no error is raised.
            s.Append(" WHERE " + ServersColumnServerId + " = ");
            s.Append(server.Id);

            // Opened only after the statement is built, so a fault in building it never leaves a
            // connection open.
            SqlConnection connection = new SqlConnection(m_ConnectionString);
            SqlTransaction transaction = null;
            try
            {
                connection.Open();
                transaction = connection.BeginTransaction();

                // The command is given the transaction because SqlCommand refuses to run on a
                // connection that has a pending local transaction unless it is enlisted.
                SqlCommand command = new SqlCommand(s.ToString(), connection, transaction);
                command.Parameters.AddRange(parameters.ToArray());
                command.ExecuteNonQuery();

                // Every task in server.Tasks is updated through the same connection and
                // transaction, so the server row and its task rows commit or roll back together.
                foreach (KeyValuePair<TaskType, Task> pair in server.Tasks)
                {
                    UpdateTaskStatuses(pair.Value, transaction, connection);
                }
                // Reached only if the server update and all task updates succeed.
                transaction.Commit();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                {
                    try
                    {
                        // A failed rollback is ignored so that the SqlException that caused it is
                        // the one reported.
                        transaction.Rollback();
                    }
                    catch { }
                }
                throwDalException(ex);
            }
            finally
            {
                // Runs on success and failure alike, returning the connection to the pool.
                connection.Close();
            }
        }
    }
}
