/*
 * Plain value pairing a server id and a site name with an attack count.
 */
namespace DotDcmBusinessObjects
{
    public struct SiteAttacksSummary
    {
        public int ServerID;
        public string SiteName;
        public long Amount;
    }
}
