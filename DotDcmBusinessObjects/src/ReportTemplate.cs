/*
 * Report layouts; Full is zero and so the default value.
 */
namespace DotDcmBusinessObjects
{
    public enum ReportTemplate
    {
        Full,
        Technical,
        Executive
    }
}
