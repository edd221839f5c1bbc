using System.Collections.Generic;
using System.Data;
using System.Drawing;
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
        public void InitOnAbsentDatabaseThenCreateDatabaseThenInit()
        {
            using (SqlStandIn fresh = new SqlStandIn())
            {
                CMDal.Instance.Init(fresh.ConnectionString());
                Assert.False(CMDal.Instance.Initialized);
                CMDal.Instance.CreateDatabase();
                CMDal.Instance.Init(fresh.ConnectionString());
                Assert.True(CMDal.Instance.Initialized);
                Assert.Empty(CMDal.Instance.GetServers());
            }
        }

        [Fact]
        public void WrongPasswordIsLoginFailure()
        {
            Assert.Throws<DalLoginFailException>(() => CMDal.Instance.Init(sql_.ConnectionString("wrong")));
        }

        [Fact]
        public void ServerIsAddedUpdatedReadRemovedAndRestored()
        {
            CMDal dal = sql_.OpenDal();
            Server server = new Server();
            server.Name = "Web 1";
            server.HostName = "web1.test";
            server.DotDefenderUserName = "admin";
            server.DotDefenderPassword = "secret";
            server.Tasks[TaskType.Status].Notification.To = "ops@test";
            dal.AddServer(server);
            Assert.NotEqual(0, server.Id);

            // edited as read back, as the console does
            server = dal.GetServer(server.Id);
            server.Description = "front";
            server.Port = 8081;
            server.Tasks[TaskType.Status].SchedlueEvery = 10;
            server.Tasks[TaskType.Status].Notification.Subject = "status changed";
            dal.UpdateServerData(server);

            Server read = dal.GetServer(server.Id);
            Assert.Equal("front", read.Description);
            Assert.Equal(8081, read.Port);
            Assert.Equal("admin", read.DotDefenderUserName);
            Assert.Equal("secret", read.DotDefenderPassword);
            Assert.Equal(3, read.Tasks.Count);
            Assert.Equal(10, read.Tasks[TaskType.Status].SchedlueEvery);
            Assert.Equal("ops@test", read.Tasks[TaskType.Status].Notification.To);
            Assert.Equal("status changed", read.Tasks[TaskType.Status].Notification.Subject);

            dal.RemoveServer(server.Id);
            Assert.True(dal.IsServerDeleted(server.Id));
            Assert.DoesNotContain(dal.GetServers(), s => s.Id == server.Id);
            int cachedId = 0;
            Assert.True(dal.ServerWasCached(server, ref cachedId));
            Assert.Equal(server.Id, cachedId);

            Assert.True(dal.RestoreServer(cachedId, server));
            Assert.False(dal.IsServerDeleted(server.Id));
            Assert.Equal("web1.test", dal.GetServers().Single(s => s.Id == server.Id).HostName);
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

            SiteAttacksSummary site = dal.GetSitesAttacksSummaries(server.Id, t).Single();
            Assert.Equal(3, site.Amount);
            Assert.Equal(2, dal.GetSiteAttacksSummary(server.Id, "www.site.test", t, null, new[] { "10.0.0.1" }, -1).Amount);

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
            Assert.Equal(PolicyType.Deny, found.Policy);
            Assert.Equal(3, found.Severity);
        }

        [Fact]
        public void CountOfAttackEventsAsDataTable()
        {
            CMDal dal = sql_.OpenDal();
            Server server = new Server();
            server.HostName = "counted.test";
            dal.AddServer(server);
            int before = (int)dal.ExecuteSqlDataTable("select count(*) from AttackEvents").Rows[0][0];
            dal.AddAttackEvents(server, new List<AttackEvent> { TestData.Event(server, 1, "a.test", "Paths", "10.0.0.9", "ref-c1"), TestData.Event(server, 2, "a.test", "Paths", "10.0.0.9", "ref-c2") });
            DataTable table = dal.ExecuteSqlDataTable("select count(*) from AttackEvents");
            Assert.Equal(before + 2, table.Rows[0][0]);
        }

        [Fact]
        public void AccountsAndTemplatesAreAddedUpdatedReadAndDeleted()
        {
            CMDal dal = sql_.OpenDal();
            Template template = new Template();
            template.Name = "Blue";
            template.Header1 = Color.FromArgb(10, 20, 30);
            template.Severity = 2;
            dal.AddTemplate(template);
            template.Name = "Dark blue";
            template.Events = 30;
            dal.UpdateTemplateData(template);
            Template readTemplate = dal.GetTemplates().Single(x => x.Id == template.Id);
            Assert.Equal("Dark blue", readTemplate.Name);
            Assert.Equal(30, readTemplate.Events);
            Assert.Equal(2, readTemplate.Severity);
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), readTemplate.Header1.ToArgb());

            Account account = new Account();
            account.Name = "Weekly";
            Recipient first = new Recipient();
            first.Address = "first@test";
            first.ReportType = ReportTemplate.Technical;
            first.TemplateId = template.Id;
            first.Severity = 4;
            account.Recipients.Add(first);
            Site site = new Site();
            site.ServerID = 7;
            site.Name = "www.site.test";
            account.Sites.Add(site);
            dal.AddAccount(account);
            account.Name = "Daily";
            account.SchedulingTime = 1;
            Recipient second = new Recipient();
            second.Address = "second@test";
            account.Recipients.Add(second);
            dal.UpdateAccountData(account);

            Account read = dal.GetAccounts().Single(a => a.AccountID == account.AccountID);
            Assert.Equal("Daily", read.Name);
            Assert.Equal(1, read.SchedulingTime);
            Assert.Equal(new[] { "first@test", "second@test" }, read.Recipients.Select(r => r.Address));
            Assert.Equal(ReportTemplate.Technical, read.Recipients[0].ReportType);
            Assert.Equal(template.Id, read.Recipients[0].TemplateId);
            Assert.Equal(4, read.Recipients[0].Severity);
            Assert.Equal("www.site.test", read.Sites.Single().Name);

            dal.DeleteAccount(account.AccountID);
            dal.DeleteTemplate(template.Id);
            Assert.DoesNotContain(dal.GetAccounts(), a => a.AccountID == account.AccountID);
            Assert.DoesNotContain(dal.GetTemplates(), x => x.Id == template.Id);
        }
    }
}
