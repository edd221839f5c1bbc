/*
 * Tests the logger's configuration round trip, its database plugin and its mail plugin against the
 * process-wide LogManager singleton. Configuration reads the current XML from GetConfiguration and
 * replaces the text of named child elements, and SetConfiguration applies a document and asserts
 * it was accepted. Since the singleton's settings outlive a test, each test that applies settings
 * snapshots the configuration first and reapplies it in finally. Plugin tests report a message
 * made unique by a GUID and poll with short sleeps until the entry or mail turns up, giving up
 * after about ten seconds.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using Bravinia.Logger;
using Xunit;

namespace DotDcm.Tests
{
    /// <summary>
    /// The logger jobs on the process-wide LogManager: each test sets what it needs through
    /// SetConfigurationXML and puts the previous configuration back.
    /// </summary>
    [Collection("Database")]
    public class LoggerTests
    {
        /// <summary>
        /// Kept for its server address, which the database plugin settings point at.
        /// </summary>
        private readonly SqlStandIn sql_;

        public LoggerTests(SqlStandIn sql)
        {
            sql_ = sql;
        }

        private static void SetConfiguration(XmlDocument doc)
        {
            // SetConfigurationXML returns false when it refuses the settings, so asserting true
            // makes a refused restore in a finally block fail the test too.
            Assert.True(LogManager.Instance.SetConfigurationXML(doc.DocumentElement));
        }

        /// <summary>
        /// The current configuration with the given settings (name, value, ...) changed.
        /// </summary>
        private static XmlDocument Configuration(params string[] nameValues)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(LogManager.Instance.GetConfiguration());
            // Arguments are read in pairs, name then value, so callers pass an even count; each
            // name must be an existing child element, since the indexer returns the first element
            // of that name and null when there is none.
            for (int i = 0; i < nameValues.Length; i += 2)
                doc.DocumentElement[nameValues[i]].InnerText = nameValues[i + 1];
            return doc;
        }

        [Fact]
        public void SetConfigurationXmlIsWhatGetConfigurationReturns()
        {
            // The unchanged configuration, reapplied in finally.
            XmlDocument before = Configuration();
            // The settings of plugins that are off by default.
            XmlDocument doc = Configuration("MailPluginRecipients", "ops@example.test", "DatabasePluginQueueSize", "400");
            try
            {
                SetConfiguration(doc);
                // The accepted document must read back exactly, compared as serialized XML text.
                Assert.Equal(doc.OuterXml, LogManager.Instance.GetConfiguration());
            }
            finally
            {
                SetConfiguration(before);
            }
        }

        [Fact]
        public void SetConfigurationXmlRefusesBadValuesAndOnlyValidateChangesNothing()
        {
            string current = LogManager.Instance.GetConfiguration();
            // A value the logger refuses makes SetConfigurationXML return false.
            Assert.False(LogManager.Instance.SetConfigurationXML(Configuration("DatabasePluginMaintenanceKeepMB", "256").DocumentElement));
            // The second argument true only validates: a valid value returns true, and the next
            // assertion shows neither call changed the stored configuration.
            Assert.True(LogManager.Instance.SetConfigurationXML(Configuration("MailPluginRecipients", "other@example.test").DocumentElement, true));
            Assert.Equal(current, LogManager.Instance.GetConfiguration());
        }

        [Fact]
        public void DatabasePluginMessageIsReadBackByGetLogEntries()
        {
            XmlDocument before = Configuration();
            try
            {
                SetConfiguration(Configuration("DatabasePluginSQLServerIP", sql_.Server, "DatabasePluginDatabaseName", "DefaultLogManager",
                    "DatabasePluginSQLServerUser", SqlStandIn.Login, "DatabasePluginSQLServerPassword", SqlStandIn.Password,
                    "DatabasePluginSQLServerAuthenticationMode", "SQL", "DatabasePluginMinimalSeverity", "10", "DatabasePluginEnable", "true"));
                string message = "database test " + Guid.NewGuid();
                LogManager.Instance.Report(LogSeverity.Error, message);

                LogCriteria criteria = new LogCriteria();
                criteria.Severities = new LogSeverity[] { LogSeverity.Warn, LogSeverity.Error };
                criteria.Message = message;
                MessageEventInfo[] entries = new MessageEventInfo[0];
                // Polls at most 100 times with 100 ms sleeps, about ten seconds, and stops at the
                // first non-empty result.
                for (int i = 0; i < 100 && entries.Length == 0; i++)
                {
                    Thread.Sleep(100);
                    entries = LogManager.Instance.getLogEntries(criteria);
                }
                Assert.Single(entries);
                Assert.Equal(LogSeverity.Error, entries[0].Severity);
                Assert.Equal(message, entries[0].Message);

                // the severity getLogEntriesasXML writes is a name LogCriteria reads back
                XmlDocument logged = new XmlDocument();
                // The returned Log elements are wrapped in a Logs root so the text parses as one
                // document.
                logged.LoadXml("<Logs>" + LogManager.Instance.getLogEntriesasXML(criteria) + "</Logs>");
                // The element is named Sevirity in the XML the logger writes.
                string severity = logged.SelectSingleNode("Logs/Log/Sevirity").InnerText;
                string module = logged.SelectSingleNode("Logs/Log/ModuleName").InnerText;
                // Criteria built from XML with the severity and module text read back must find
                // the same single entry, so the XML and object forms of LogCriteria agree.
                Assert.Single(LogManager.Instance.getLogEntries(new LogCriteria("<Criteria><FromDateTime /><ToDateTime /><Message>" + message +
                    "</Message><MethodName /><FileName /><Severities>" + severity + "</Severities><ModuleName>" + module + "</ModuleName></Criteria>")));
                // and its module name filter leaves it out under another module
                Assert.Empty(LogManager.Instance.getLogEntries(new LogCriteria("<Criteria><FromDateTime /><ToDateTime /><Message>" + message +
                    "</Message><MethodName /><FileName /><Severities>" + severity + "</Severities><ModuleName>other</ModuleName></Criteria>")));

                // the severity filter leaves it out
                criteria.Severities = new LogSeverity[] { LogSeverity.Fatal };
                // With only Fatal allowed, the Error entry no longer matches.
                Assert.Empty(LogManager.Instance.getLogEntries(criteria));
            }
            finally
            {
                SetConfiguration(before);
            }
        }

        [Fact]
        public void MailPluginMessageReachesTheSmtpServer()
        {
            // The mail plugin sends to port 25 of its SMTP server; Debian's python3 has aiosmtpd.
            string folder = TestData.TempDir("smtp-");
            SmtpServer smtp = new SmtpServer(25, folder);
            XmlDocument before = Configuration();
            try
            {
                // A queue size of 1 and a Fatal report, which the test expects to pass the
                // plugin's minimal severity, so a mail is expected right after this one report.
                SetConfiguration(Configuration("MailPluginSMTPServerIP", "127.0.0.1", "MailPluginRecipients", "ops@example.test",
                    "MailPluginFromEmail", "logger@example.test", "MailPluginQueueSize", "1", "MailPluginMinimalSeverity", "70", "MailPluginEnable", "true"));
                string message = "mail test " + Guid.NewGuid();
                LogManager.Instance.Report(LogSeverity.Fatal, message);

                // Each pass scans every mail received so far; the return on a match still runs the
                // finally block.
                for (int i = 0; i < 100; i++)
                {
                    foreach (string mail in smtp.Mails())
                    {
                        if (mail.Contains(message))
                        {
                            Assert.Contains("To: ops@example.test", mail);
                            return;
                        }
                    }
                    Thread.Sleep(100);
                }
                Assert.Fail("no mail holds the message");
            }
            finally
            {
                smtp.Dispose();
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
                SetConfiguration(before);
            }
        }
    }
}
