/*
 * Covers library pieces that need no database: the logger writing to its Logs folder, the
 * report-parameter XML built from an account, the two licence-file checks, and the multipart
 * request body. Each test builds its input in place. It then reads the result back in the form the
 * programs consume: log files, parsed XML, check results or written bytes.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Bravinia.Logger;
using DotDcmBusinessObjects;
using DotDcmComm;
using DotDcmLib;
using Xunit;

namespace DotDcm.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LoggerWritesMessageToItsLogFolder()
        {
            // LogManager.config in the working folder is read, or written with its defaults
            // (file plugin on, folder "Logs" beside the logger's assembly).
            string message = "logger test " + Guid.NewGuid();
            // The file is polled below rather than read once, since the message may reach the disk
            // after Report returns.
            LogManager.Instance.Report(LogSeverity.Error, message);

            string folder = Path.Combine(Path.GetDirectoryName(typeof(LogManager).Assembly.Location), "Logs");
            // Up to 100 rounds of 100 ms, about ten seconds, before the test fails.
            for (int i = 0; i < 100; i++)
            {
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.log"))
                    {
                        // FileShare.ReadWrite lets the file be opened while the logger still holds
                        // it open for writing.
                        using (StreamReader reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        {
                            if (reader.ReadToEnd().Contains(message))
                                return;
                        }
                    }
                }
                Thread.Sleep(100);
            }
            Assert.Fail("message not found in " + folder);
        }

        [Fact]
        public void CreatePdfReportXmlHoldsSitesReportAndColors()
        {
            Account account = new Account();
            Site site = new Site();
            site.ServerID = 4;
            site.Name = "shop";
            site.Hostname = "web1";
            account.Sites.Add(site);
            Site other = new Site();
            other.ServerID = 4;
            // The ampersand checks that the name is escaped in the generated XML and comes back as
            // typed once the XML is parsed.
            other.Name = "R&D";
            other.Hostname = "web1";
            account.Sites.Add(other);
            Recipient recipient = new Recipient();
            recipient.ReportType = ReportTemplate.Executive;
            account.Recipients.Add(recipient);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Account.CreatePdfReportXml(account, 0));

            Assert.Equal("4", doc.SelectSingleNode("/ReportParameters/sites/site/Server_id").InnerText);
            Assert.Equal("shop", doc.SelectSingleNode("/ReportParameters/sites/site/Site_name").InnerText);
            Assert.Equal("R&D", doc.SelectNodes("/ReportParameters/sites/site/Site_name")[1].InnerText);
            Assert.Equal("Executive", doc.SelectSingleNode("/ReportParameters/report").InnerText);
            long from = long.Parse(doc.SelectSingleNode("/ReportParameters/dates/from").InnerText);
            long to = long.Parse(doc.SelectSingleNode("/ReportParameters/dates/to").InnerText);
            // The window spans SchedulingTime hours counted in seconds; for example, a
            // SchedulingTime of 24 would give to - from = 86400.
            Assert.Equal(account.SchedulingTime * 3600L, to - from);
        }

        [Fact]
        public void LicenceChecksRefuseWhatDoesNotMatch()
        {
            // The CM licence: a key that is not the one computed for the fields is refused.
            Assert.Equal(ValidationResult.Invalid, CmLicense.CheckLicense(TestData.TempFile(
                "Name: Tester\nType: EndUser\nExpires: NEVER\nKey: 0123-4567-89ab-cdef-0123-4567-89ab-cdef\n")));
            // A path built from a new GUID in the temp folder names no file, giving NotFound.
            Assert.Equal(ValidationResult.NotFound, CmLicense.CheckLicense(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));

            // The licence sent to the protection servers: a malformed key is refused, a dated one
            // is checked against today.
            Assert.Equal(ValidationResult.Invalid, dotDefenderLicense.CheckLicenseFile(TestData.TempFile(
                "Name: Tester\nExpires: NEVER\nKey: abcd-ef\n")));
            // This key passes the form check, so the past expiry alone gives Old, while the
            // two-group key above is Invalid.
            Assert.Equal(ValidationResult.Old, dotDefenderLicense.CheckLicenseFile(TestData.TempFile(
                "Name: Tester\nExpires: 01-Jan-2001\nKey: a-b-c-d-e-f\n")));
            // A key of this form with a future expiry is Valid.
            Assert.Equal(ValidationResult.Valid, dotDefenderLicense.CheckLicenseFile(TestData.TempFile(
                "Name: Tester\nExpires: 01-Dec-2999\nKey: a-b-c-d-e\n")));
        }

        [Fact]
        public void RequestContentWritesMultipartBody()
        {
            RequestContent content = new RequestContent("PutDsp");
            content.AddParameter("mode", "Protection");
            content.AddFile("DSP", "DSP.xml", RequestContent.ContentTypeTextXml, "<dsp/>");

            MemoryStream stream = new MemoryStream();
            content.Write(stream);
            string body = Encoding.ASCII.GetString(stream.ToArray());

            // Each part opens with two dashes, the boundary and CRLF; the action part comes first,
            // and the closing boundary adds two trailing dashes.
            string start = "--" + content.Boundary + "\r\n";
            Assert.StartsWith(start + "Content-Disposition: form-data; name=\"action\"\r\n\r\nPutDsp\r\n", body);
            Assert.Contains(start + "Content-Disposition: form-data; name=\"mode\"\r\n\r\nProtection\r\n", body);
            Assert.Contains("name=\"DSP\"; filename=\"DSP.xml\"", body);
            Assert.Contains("<dsp/>\r\n", body);
            Assert.EndsWith("--" + content.Boundary + "--\r\n", body);
            // The body is ASCII, so its character count equals its byte count and must match
            // GetContentLength.
            Assert.Equal(body.Length, content.GetContentLength());
            // TrimEnd lets the check ignore trailing whitespace after the header value.
            Assert.Equal("multipart/form-data; boundary=" + content.Boundary, content.GetContentType().TrimEnd());
        }
    }
}
