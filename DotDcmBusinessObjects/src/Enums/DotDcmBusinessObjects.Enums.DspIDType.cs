/*
 * Names match OperationMode but the numbers differ, so a cast between the two does not map by
 * name.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum DspIDType
    {
        NA = 0, 
        Monitoring = 1,
        Protection = 2,
        Disabled = 3,
    }
}
