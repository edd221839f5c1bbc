/*
 * Plain value pairing a client IP string with its attack count.
 */
namespace DotDcmBusinessObjects
{
    public struct ClientIPAttacksSummary
    {
        public string IP;
        public long AttacksAmount;
    }

}
