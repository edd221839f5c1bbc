/*
 * Writes an encrypted registry value twice and checks that the last one is read back. It then
 * round-trips a connection string with a non-ASCII character through EncryptionUtil.
 */
using DotDcmLib;
using Xunit;

namespace DotDcm.Tests
{
    // through the accmutil.dll stand-in (stubs/accmutil), as the programs call it
    public class EncryptionTests
    {
        private const string RegPath = @"SOFTWARE\DotDcm.Tests\Encrypted";

        [Fact]
        public void EncryptedValuesAreReadBack()
        {
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "first secret");
            RegUtil.SetStringValueEncrypted(RegPath, "Password", "second secret");
            Assert.Equal("second secret", RegUtil.GetStringValueDecrypted(RegPath, "Password"));

            string plain = "Server=127.0.0.1;UID=sa;PWD=pässword";
            string encrypted = EncryptionUtil.Encrypt(plain);
            // The encrypted text must not carry the plain keyword.
            Assert.DoesNotContain("PWD", encrypted);
            Assert.Equal(plain, EncryptionUtil.Decrypt(encrypted));
        }
    }
}
