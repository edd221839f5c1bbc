/*
 * Server-level attack total with one detailed summary per site, each of which nests category
 * summaries.
 */
using System.Collections.Generic;

namespace DotDcmBusinessObjects
{
    public struct ServerAttacksDetailedSummary
    {
        public int ServerID;
        public string ServerName;
        public long Amount;
        public List<SiteAttacksDetailedSummary> SitesSummaries;
    }
}
