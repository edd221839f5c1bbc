using System;
using System.IO;
using DotDcmLib;
using Xunit;

namespace DotDcm.Tests
{
    // through the accmutil.dll stand-in (stubs/accmutil) and its store
    public class EncryptionTests
    {
        private static readonly string store_ = Environment.GetEnvironmentVariable("ACCMUTIL_STORE") ?? "/var/lib/accmutil/private.txt";
        private const string RegPath = @"SOFTWARE\DotDcm.Tests\Encrypted";

        [Fact]
        public void EncryptedRegistryValueIsStoredEncryptedAndReadBack()
        {
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "first secret");
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "second secret");
            Assert.Equal("second secret", RegUtil.GetStringValueDecrypted(RegPath, "Password"));
            string[] stored = Array.FindAll(File.ReadAllLines(store_), l => l.Contains(RegPath + "\tPassword\t"));
            Assert.Single(stored);
            Assert.DoesNotContain("secret", stored[0]);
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
