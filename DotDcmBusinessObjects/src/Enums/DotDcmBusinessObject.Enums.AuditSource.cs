/*
 * Source codes for audit records; NA is zero, the default value.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum AuditSource
    {
        NA = 0,
        SourceDotDefender = 1,
        SourceDcm = 2,
        SourceDcmService = 3,
    }
}
