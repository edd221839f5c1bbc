/*
 * Site-level attack total for one server, with its detailed per-category summaries.
 */
using System.Collections.Generic;

namespace DotDcmBusinessObjects
{
    public struct SiteAttacksDetailedSummary
    {
        public int ServerID;
        public string SiteName;
        public long AttacksAmount;
        public List<CategoryAttacksDetailedSummary> AttacksCategories;
    }
}
