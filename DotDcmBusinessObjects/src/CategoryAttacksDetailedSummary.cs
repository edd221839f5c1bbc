/*
 * Pairs a server's site and category attack count with the list of attack events that make it up.
 */
using System.Collections.Generic;

namespace DotDcmBusinessObjects
{
    public struct CategoryAttacksDetailedSummary
    {
        public int ServerID;
        public string Site;
        public string Category;
        public long Amount;
        public List<AttackEvent> Attacks;
    }
}
