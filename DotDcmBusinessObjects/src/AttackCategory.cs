/*
 * Carries one attack category name as a plain value type.
 */
namespace DotDcmBusinessObjects
{
    public struct AttackCategory
    {
        public string CategoryName;
    }
}
