/*
 * Policy kinds; implicit numbering makes NA zero and Deny one.
 */
namespace DotDcmBusinessObjects.Enums
{
    public enum PolicyType
    {
        NA,
        Deny,
    }
}
