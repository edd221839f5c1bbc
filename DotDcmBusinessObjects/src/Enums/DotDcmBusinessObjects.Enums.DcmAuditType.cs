/*
 * Kinds of audit entries, numbered one to eight, with NA as zero and therefore the value of an
 * unset field.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum DcmAuditType
    {
        NA = 0,
        DcmUpdate = 1,
        DcmPublishDsp = 2,
        DcmSettingDspOperatingMode = 3,
        DcmServerAdded = 4,
        DcmServerRemoved = 5,
        DcmFailedToSendNotification = 6,
        DcmServiceStarted = 7,
        DcmServiceStopped = 8,
    }
}
