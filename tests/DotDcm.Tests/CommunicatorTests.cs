/*
 * Runs GetAttackEvents through a ProtectionServer's client against canned JSON holding one event.
 * It then checks that AttackEvent.ParseXml maps each field onto its property, including URL and
 * text that contain quotes and spaces.
 */
using System.Xml;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The 004 client commands against stubs/ProtectionServer, one instance per server.
    /// </summary>
    public class CommunicatorTests
    {
        [Fact]
        public void GetAttackEventsParsesIntoAttackEvents()
        {
            using (ProtectionServer s = new ProtectionServer("{\"attackEvents\": [{\"date\": 1589711415, \"reference_id\": \"ref-1\", \"category\": \"SQL Injection\","
                + " \"client_ip\": \"10.0.0.5\", \"policy\": \"Deny\", \"request_method\": \"POST\", \"severity\": 3, \"dest_url\": \"/login.aspx?id=1' or 1=1\","
                + " \"http_headers\": \"Host: site\", \"text\": \"id=1' or 1=1\"}]}"))
            {
                // The reply is typed as object and cast to XmlDocument; the events sit as children
                // of its document element, so FirstChild is the single event given above.
                XmlDocument reply = s.Client().GetAttackEvents(0, Server.DefaultAttackEventsMaxResponseSize, string.Empty) as XmlDocument;
                AttackEvent e = AttackEvent.ParseXml(reply.DocumentElement.FirstChild);
                Assert.Equal(1589711415L, e.Date);
                Assert.Equal("ref-1", e.ReferenceId);
                Assert.Equal(PolicyType.Deny, e.Policy);
                Assert.Equal(RequestMethodType.POST, e.RequestMethod);
                Assert.Equal(3, e.Severity);
                // The quote and spaces in the URL and in the text must come back unchanged.
                Assert.Equal("/login.aspx?id=1' or 1=1", e.DestUrl);
                Assert.Equal("Host: site", e.HttpHeaders);
                Assert.Equal("id=1' or 1=1", e.TextData);
            }
        }
    }
}
