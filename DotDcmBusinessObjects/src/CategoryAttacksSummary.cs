/*
 * Plain value pairing a server, a site and a category with an attack count.
 */
namespace DotDcmBusinessObjects
{
    public struct CategoryAttacksSummary
    {
        public int ServerID;
        public string Site;
        public string Category;
        public long Amount;
    }    
}
