namespace DotDcmBusinessObjects.Enums
{
    public enum TaskType
    {
        /// <summary>
        /// NA has no Task defaults; new Task(TaskType.NA) throws.
        /// </summary>
        NA, 
        ConfigurationChanges,
        Status,
        AttackEvent,

        // Other names the callers use for the task types above.
        UnKnown = NA,
        Audit = ConfigurationChanges,
        Configuration = ConfigurationChanges,
        DspInternalConfig = ConfigurationChanges,
        ServerStatus = Status,
        Check_Server_Status = Status,
        WebStatistics = Status,
        AttackEvents = AttackEvent,
        SensUp = AttackEvent,
    }
}
