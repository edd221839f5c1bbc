using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmComm;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The 004 client commands against stubs/ProtectionServer, one instance per server.
    /// </summary>
    public class CommunicatorTests
    {
        private static string Val(XmlDocument doc, string path)
        {
            return doc.SelectSingleNode(path).Attributes["val"].Value;
        }

        [Fact]
        public void GetAuditsAfterTheLastDatetimeReturnsNoEvents()
        {
            using (ProtectionServer s = new ProtectionServer("{\"audits\": [{\"eventid\": \"dotdefender_started\", \"datetime\": 1000, \"user\": \"admin\", \"eventstring\": \"started\"},"
                + " {\"eventid\": \"configuration_changed\", \"datetime\": 2000, \"user\": \"admin\", \"eventstring\": \"changed\"}]}"))
            {
                XmlDocument audits = s.Client().GetAudits(-1L) as XmlDocument;
                XmlNodeList events = audits.SelectNodes("audit/events/event");
                Assert.Equal(2, events.Count);
                long last = long.Parse(events[1].Attributes["datetime"].Value);
                Assert.Equal(2000L, last);
                Assert.Equal(0, (s.Client().GetAudits(last) as XmlDocument).SelectNodes("audit/events/event").Count);
            }
        }

        [Fact]
        public void GetAttackEventsParsesIntoAttackEvents()
        {
            using (ProtectionServer s = new ProtectionServer("{\"attackEvents\": [{\"date\": 1589711415, \"reference_id\": \"ref-1\", \"category\": \"SQL Injection\","
                + " \"client_ip\": \"10.0.0.5\", \"policy\": \"Deny\", \"request_method\": \"POST\", \"severity\": 3, \"dest_url\": \"/login.aspx?id=1' or 1=1\","
                + " \"http_headers\": \"Host: site\", \"text\": \"id=1' or 1=1\"}]}"))
            {
                XmlDocument reply = s.Client().GetAttackEvents(0, Server.DefaultAttackEventsMaxResponseSize, string.Empty) as XmlDocument;
                AttackEvent e = AttackEvent.ParseXml(reply.DocumentElement.FirstChild);
                Assert.Equal(1589711415L, e.Date);
                Assert.Equal("ref-1", e.ReferenceId);
                Assert.Equal(PolicyType.Deny, e.Policy);
                Assert.Equal(RequestMethodType.POST, e.RequestMethod);
                Assert.Equal(3, e.Severity);
                Assert.Equal("/login.aspx?id=1' or 1=1", e.DestUrl);
                Assert.Equal("Host: site", e.HttpHeaders);
                Assert.Equal("id=1' or 1=1", e.TextData);
            }
        }

        [Fact]
        public void PutDspPublishesTheProfileOfAnotherServer()
        {
            using (ProtectionServer src = new ProtectionServer("{\"dsp\": \"<dsp name=\\\"Site A\\\" mode=\\\"Monitoring\\\"><rule id=\\\"7\\\" /></dsp>\"}"))
            using (ProtectionServer dst = new ProtectionServer())
            {
                XmlDocument dsp = src.Client().GetDsp() as XmlDocument;
                Assert.True(dst.Client().PutDsp(dsp));
                Assert.Equal(dsp.DocumentElement.OuterXml, (dst.Client().GetDsp() as XmlDocument).DocumentElement.OuterXml);
                Assert.Equal("Site A", Val(dst.Client().GetStatus() as XmlDocument, "status/SecurityPorofile_name"));
            }
        }

        [Fact]
        public void SetOperationModeChangesTheReportedMode()
        {
            using (ProtectionServer s = new ProtectionServer())
            {
                Assert.True(s.Client().SetOperationMode(OperationMode.Disabled));
                Assert.Equal("Disabled", Val(s.Client().GetStatus() as XmlDocument, "status/SecurityProfile_Mode"));
            }
        }

        [Fact]
        public void UpdateRulesPassesTheDownloadUrl()
        {
            using (ProtectionServer s = new ProtectionServer())
            {
                Assert.Equal(HttpStatusCode.OK, s.Client().UpdateRules("http://127.0.0.1/rules/update.zip"));
                Assert.Equal("http://127.0.0.1/rules/update.zip", (s.Client().GetStatus() as XmlDocument).SelectSingleNode("status/update/details/description").InnerText);
            }
        }

        [Fact]
        public void TestConnectionWithWrongCredentialsFails()
        {
            using (ProtectionServer s = new ProtectionServer())
            {
                Transport.ConnectionResult bad = s.Client("wrong").TestConnection();
                Assert.NotNull(bad.WebException);
                Assert.Contains("(401)", bad.WebException.Message);
                Assert.Equal(HttpStatusCode.OK, s.Client().TestConnection().HttpStatusCode);
            }
        }
    }
}
