/*
 * Declares shared types: a server status icon enum, a database authentication enum with alias
 * names, and a struct that gathers log search filters.
 */
using DotDcmBusinessObjects;

namespace dotDefenderCM
{
    #region ENUMS

    public enum DspStatusIcon
    {
        Stopped = 0,
        RunningDisable,
        RunningMonitor,
        RunningProtection,
        NA,
        RunningUnknown,
    };

    public enum DatabaseAuthenticationType
    {
        Windows = 0,
        Sql,
        /// <summary>
        /// Alias of Windows with value 0, so the two compare equal; SqlServer likewise shares value
        /// 1 with Sql.
        /// </summary>
        WindowsNT = Windows,
        SqlServer = Sql

    }

    /// <summary>
    /// Log Search Struct
    /// </summary>
    public struct SearchFields
    {
        public AttackCategory[] AttackCategories;
        public Site[] Sites;
        public long Date_From;
        public long Date_To;
        public string[] ClientIPs;
        public bool UseSeverity;
        public int MinSeverity;
    }
    #endregion
}
