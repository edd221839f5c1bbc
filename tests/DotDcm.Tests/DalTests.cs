/*
 * Exercises CMDal against the SQL Server database shared by the "Database" collection. It first
 * tries a login with a wrong password. It then stores four attack events on one server whose site
 * names and categories differ only in case, and reads them back through the per-site, per-category
 * and per-client-IP summaries and by reference id. The expected counts also show that the License
 * Check event is left out of the site, category and client-IP summaries.
 */
using System.Collections.Generic;
using System.Linq;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmDal;
using Xunit;

namespace DotDcm.Tests
{
    // CMDal against the SQL Server stand-in, through the real System.Data.SqlClient
    [Collection("Database")]
    public class DalTests
    {
        private readonly SqlStandIn sql_;

        public DalTests(SqlStandIn sql)
        {
            sql_ = sql;
        }

        [Fact]
        public void WrongPasswordIsLoginFailure()
        {
            // A connection string built for the password "wrong" must fail with
            // DalLoginFailException in particular.
            Assert.Throws<DalLoginFailException>(() => CMDal.Instance.Init(sql_.ConnectionString("wrong")));
        }

        [Fact]
        public void AttackEventsAreSummarisedBySiteCategoryAndClientIp()
        {
            CMDal dal = sql_.OpenDal();
            Server server = new Server();
            server.Name = "Attacked";
            server.HostName = "attacked.test";
            dal.AddServer(server);
            long t = 1600000000;
            dal.AddAttackEvents(server, new List<AttackEvent>
            {
                TestData.Event(server, t + 1, "www.site.test", "SQL Injection", "10.0.0.1", "ref-1"),
                // SQL Server compares and groups text without regard to case
                TestData.Event(server, t + 2, "WWW.Site.Test", "sql injection", "10.0.0.1", "ref-2"),
                TestData.Event(server, t + 3, "www.site.test", "Cross Site Scripting", "10.0.0.2", "ref-3"),
                TestData.Event(server, t + 4, "www.site.test", "License Check", "10.0.0.3", "ref-4"),
            });
            // the server's markers are committed on a second connection inside the first one's transaction
            Assert.Equal("ref-4", dal.GetServer(server.Id).LastAttackEventsReferenceID);
            Assert.Equal(t + 4, dal.GetServer(server.Id).LastAttackEventsQuery);

            // Single holds because both spellings of the site name group together; its Amount of 3
            // counts ref-1 to ref-3, not the License Check event ref-4.
            SiteAttacksSummary site = dal.GetSitesAttacksSummaries(server.Id, t).Single();
            Assert.Equal(3, site.Amount);
            Assert.Equal(2, dal.GetSiteAttacksSummary(server.Id, "www.site.test", t, null, new[] { "10.0.0.1" }, -1).Amount);

            // Keys are lowercased so the test does not depend on which spelling of a category the
            // grouping returns.
            Dictionary<string, long> categories = dal.GetTotalAttacksCategorySummary(t, server.Id).ToDictionary(c => c.Category.ToLower(), c => c.Amount);
            Assert.Equal(2, categories["sql injection"]);
            Assert.Equal(1, categories["cross site scripting"]);
            Assert.False(categories.ContainsKey("license check"));

            List<ClientIPAttacksSummary> clients = dal.GetClientIPAttacksSummary(server.Id, "www.site.test", null, t, t + 10, 3);
            Assert.Equal(new[] { "10.0.0.1", "10.0.0.2" }, clients.Select(c => c.IP));
            Assert.Equal(new long[] { 2, 1 }, clients.Select(c => c.AttacksAmount));

            AttackEvent found = dal.GetAttackEvent("ref-3");
            Assert.Equal("Cross Site Scripting", found.Category);
            Assert.Equal(t + 3, found.Date);
            // Policy and Severity are fields TestData.Event fills without arguments; they are read
            // back as Deny and 3.
            Assert.Equal(PolicyType.Deny, found.Policy);
            Assert.Equal(3, found.Severity);
        }
    }
}
