/*
 * Email priority levels rising from Low at one, with NA as zero.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum EmailPriority
    {
        NA = 0,
        Low = 1,
        Normal = 2,
        High = 3,
    } ;
}
