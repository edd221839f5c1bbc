/*
 * Server run states; NA is zero, and Server's Status setter treats NA specially.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum ServerStatus
    {
        NA = 0,
        stopped = 1,
        running = 2,
    }
}
