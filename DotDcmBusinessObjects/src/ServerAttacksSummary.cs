/*
 * Plain value pairing a server id and name with an attack count.
 */
namespace DotDcmBusinessObjects
{
    public struct ServerAttacksSummary
    {
        public int ServerID;
        public string ServerName;
        public long Amount;
    }
}
