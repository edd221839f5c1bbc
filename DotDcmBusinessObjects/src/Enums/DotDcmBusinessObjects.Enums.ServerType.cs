namespace DotDcmBusinessObjects.Enums
{
    /// <summary>
    /// Represents types of web servers to be supported in dotDefender Control Center.
    /// </summary>
    public enum ServerType
    {
        /// <summary>
        /// NA is shown as "Unknow" by GetServerTypeName.
        /// </summary>
        NA = 0,
        IIS = 1,
        Apache = 2,
        DotDefender = 3,
        DotDefenderWithoutSensUp = 4,
        Updates = 5,
        App = 6,
    }
}
