namespace DotDcmLib
{
    public enum CMLicenseType
    {
        /// <summary>
        /// Explicit zero makes EndUser the default value; SharedHosting is 1.
        /// </summary>
        EndUser = 0,
        SharedHosting,
        Invalid
    }

    public enum ValidationResult    {
        /// <summary>
        /// Old is zero, so an unset result reads as Old.
        /// </summary>
        Old = 0,
        Never,
        Invalid,
        Valid,
        NotFound,
        ALL_SERVERS_IN_USE,

        // Other names the callers use for the results above.
        VALID = Valid,
        ValidationOk = Valid,
        ValidationPassed = Valid,
        ERROR = Invalid,
        CheckFailed = Invalid,
        OUT_OF_DATE = Old,
        Expired = Old,
        NO_LICENSE = NotFound,
        ValidationWarning = ALL_SERVERS_IN_USE,
        ValidationFailed = Never
    };

    /// <summary>
    /// Month names of the "dd-Mon-yyyy" licence dates, numbered from 0.
    /// </summary>
    public enum Months
    {
        Jan = 0, Feb, Mar, Apr, May, Jun, Jul, Aug, Sep, Oct, Nov, Dec
    }

}
