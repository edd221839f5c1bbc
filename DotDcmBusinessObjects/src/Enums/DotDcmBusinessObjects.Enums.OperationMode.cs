/*
 * Protection is zero, so an unset OperationMode field reads as Protection rather than as a neutral
 * value.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum OperationMode
    {
        Protection = 0,
        Monitoring = 1,
        Disabled = 2,
    }
}
