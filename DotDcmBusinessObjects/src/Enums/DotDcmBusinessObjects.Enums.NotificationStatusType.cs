/*
 * Notification outcome; implicit numbering makes NA zero, Sent one and Failed two.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum NotificationStatusType
    {
        NA = 0,
        Sent,
        Failed,
    }
}
