/*
 * Scheduled task kinds; Task's constructor accepts all of them except NA, which makes it throw.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum TaskType
    {
        NA, 
        ConfigurationChanges,
        Status,
        AttackEvent,
    }
}
