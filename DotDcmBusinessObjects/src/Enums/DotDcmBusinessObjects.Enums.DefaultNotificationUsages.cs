using System;

namespace DotDcmBusinessObjects.Enums
{
    /// <summary>
    /// A bitmask; values combine with |. Nothing (0) means no defaults are used.
    /// </summary>
    [Flags]
    public enum DefaultNotificationUsages
    {
        Nothing = 0,
        Status = (1 << 0),
        Configuration = (1 << 1),
        Attacks = (1 << 2),

        // Other names the callers use for the usages above.
        Executive = Status,
        MostAttacked = Configuration,
        TextMessage = Status,
        IdsImage = Attacks
    }
}
