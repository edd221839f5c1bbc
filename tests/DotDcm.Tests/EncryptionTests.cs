using System;
using System.IO;
using DotDcmLib;
using Xunit;

namespace DotDcm.Tests
{
    // through the accmutil.dll stand-in (stubs/accmutil), its store in a temp file
    public class EncryptionTests
    {
        private static readonly string store_ = Path.Combine(Path.GetTempPath(), "accmutil-" + Guid.NewGuid().ToString("N"));
        private const string RegPath = @"SOFTWARE\DotDcm.Tests\Encrypted";

        static EncryptionTests()
        {
            Environment.SetEnvironmentVariable("ACCMUTIL_STORE", store_);
        }

        [Fact]
        public void EncryptedRegistryValueIsStoredEncryptedAndReadBack()
        {
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "first secret");
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "second secret");
            Assert.Equal("second secret", RegUtil.GetStringValueDecrypted(RegPath, "Password"));
            string stored = File.ReadAllText(store_);
            Assert.Single(stored.Trim().Split('\n'));
            Assert.DoesNotContain("secret", stored);
        }

        [Fact]
        public void EncryptDecryptRoundTrip()
        {
            string plain = "Server=127.0.0.1;UID=sa;PWD=pässword";
            string encrypted = EncryptionUtil.Encrypt(plain);
            Assert.NotEqual(string.Empty, encrypted);
            Assert.DoesNotContain("PWD", encrypted);
            Assert.Equal(plain, EncryptionUtil.Decrypt(encrypted));
        }

        [Fact]
        public void ValueNeverSetReadsNull()
        {
            Assert.Null(RegUtil.GetStringValueDecrypted(RegPath, "NeverSet"));
        }
    }
}
