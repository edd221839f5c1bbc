/*
 * Names four service lifecycle states; Stopped equals zero, so it is the enum's default value.
 */
using Bravinia.Logger;

namespace dotDCMServiceCore
{
    public enum ServiceCoreStatus
    {
        Stopped = 0,
        Starting,
        Running,
        Stopping
    }
}
