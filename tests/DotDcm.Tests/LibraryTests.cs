using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using Bravinia.Logger;
using DotDcmBusinessObjects;
using DotDcmBusinessObjects.Enums;
using DotDcmComm;
using DotDcmLib;
using Xunit;

namespace DotDcm.Tests
{
    public class LibraryTests
    {
        private static string TempFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void LoggerWritesMessageToItsLogFolder()
        {
            // LogManager.config in the working folder is read, or written with its defaults
            // (file plugin on, folder "Logs" beside the logger's assembly).
            string message = "logger test " + Guid.NewGuid();
            LogManager.Instance.Report(LogSeverity.Error, message);

            string folder = Path.Combine(Path.GetDirectoryName(typeof(LogManager).Assembly.Location), "Logs");
            for (int i = 0; i < 100; i++)
            {
                if (Directory.Exists(folder))
                {
                    foreach (string file in Directory.GetFiles(folder, "*.log"))
                    {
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
        public void ParseXmlReadsAttackEventWithBase64Fields()
        {
            Func<string, string> b64 = s => Convert.ToBase64String(Encoding.ASCII.GetBytes(s));
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<attackEvent><date>1589711415</date><gmt_diff>2</gmt_diff><category>SQL Injection</category>"
                + "<client_ip>10.1.2.3</client_ip><policy>Deny</policy><request_method>POST</request_method><severity>3</severity>"
                + "<dest_url>" + b64("/login.php?id=1") + "</dest_url><http_headers>" + b64("Host: a") + "</http_headers>"
                + "<text>" + b64("id=1 or 1=1") + "</text><reference_id>R-7</reference_id></attackEvent>");

            AttackEvent attackEvent = AttackEvent.ParseXml(doc.DocumentElement);

            Assert.Equal(1589711415L, attackEvent.Date);
            Assert.Equal("SQL Injection", attackEvent.Category);
            Assert.Equal(PolicyType.Deny, attackEvent.Policy);
            Assert.Equal(RequestMethodType.POST, attackEvent.RequestMethod);
            Assert.Equal("/login.php?id=1", attackEvent.DestUrl);
            Assert.Equal("Host: a", attackEvent.HttpHeaders);
            Assert.Equal("id=1 or 1=1", attackEvent.TextData);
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
            Recipient recipient = new Recipient();
            recipient.ReportType = ReportTemplate.Executive;
            account.Recipients.Add(recipient);

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Account.CreatePdfReportXml(account, 0));

            Assert.Equal("4", doc.SelectSingleNode("/ReportParameters/sites/site/Server_id").InnerText);
            Assert.Equal("shop", doc.SelectSingleNode("/ReportParameters/sites/site/Site_name").InnerText);
            Assert.Equal("Executive", doc.SelectSingleNode("/ReportParameters/report").InnerText);
            long from = long.Parse(doc.SelectSingleNode("/ReportParameters/dates/from").InnerText);
            long to = long.Parse(doc.SelectSingleNode("/ReportParameters/dates/to").InnerText);
            Assert.Equal(account.SchedulingTime * 3600L, to - from);
        }

        [Fact]
        public void LicenceChecksRefuseWhatDoesNotMatch()
        {
            // The CM licence: a key that is not the one computed for the fields is refused.
            Assert.Equal(ValidationResult.Invalid, CmLicense.CheckLicense(TempFile(
                "Name: Tester\nType: EndUser\nExpires: NEVER\nKey: 0123-4567-89ab-cdef-0123-4567-89ab-cdef\n")));
            Assert.Equal(ValidationResult.NotFound, CmLicense.CheckLicense(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())));

            // The licence sent to the protection servers: a malformed key is refused, a dated one
            // is checked against today.
            Assert.Equal(ValidationResult.Invalid, dotDefenderLicense.CheckLicenseFile(TempFile(
                "Name: Tester\nExpires: NEVER\nKey: abcd-ef\n")));
            Assert.Equal(ValidationResult.Old, dotDefenderLicense.CheckLicenseFile(TempFile(
                "Name: Tester\nExpires: 01-Jan-2001\nKey: a-b-c-d-e-f\n")));
            Assert.Equal(ValidationResult.Valid, dotDefenderLicense.CheckLicenseFile(TempFile(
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

            string start = "--" + content.Boundary + "\r\n";
            Assert.StartsWith(start + "Content-Disposition: form-data; name=\"action\"\r\n\r\nPutDsp\r\n", body);
            Assert.Contains(start + "Content-Disposition: form-data; name=\"mode\"\r\n\r\nProtection\r\n", body);
            Assert.Contains("name=\"DSP\"; filename=\"DSP.xml\"", body);
            Assert.Contains("<dsp/>\r\n", body);
            Assert.EndsWith("--" + content.Boundary + "--\r\n", body);
            Assert.Equal(body.Length, content.GetContentLength());
            Assert.Equal("multipart/form-data; boundary=" + content.Boundary, content.GetContentType().TrimEnd());
        }
    }
}
