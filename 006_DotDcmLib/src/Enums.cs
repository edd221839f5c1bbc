namespace DotDcmLib
{
    public enum CMLicenseType
    {
        /// <summary>
        /// Explicit zero makes EndUser the default value; SharedHosting is 1.
        /// </summary>
        EndUser = 0,
        SharedHosting
    }

    public enum ValidationResult    {
        /// <summary>
        /// Old is zero, so an unset result reads as Old.
        /// </summary>
        Old = 0,
        Never,
        Invalid,
        Valid,
        NotFound
    };

    /// <summary>
    /// Month names of the "dd-Mon-yyyy" licence dates, numbered from 0.
    /// </summary>
    public enum Months
    {
        Jan = 0, Feb, Mar, Apr, May, Jun, Jul, Aug, Sep, Oct, Nov, Dec
    }

}
