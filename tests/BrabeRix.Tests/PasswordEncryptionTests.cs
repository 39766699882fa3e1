using System;
using GSEncryptionManager;
using GSEncyptionManager;
using Xunit;

namespace BrabeRix.Tests
{
    public class PasswordEncryptionTests
    {
        // The algorithm and key of each place that writes a password: Users.ButtonEvents.cs, Users.GridEvents.cs, Users.xaml.cs, ImpersonativeSetting.
        [Theory]
        [InlineData(enumEncryptionAlgorithm.TripleDES, "ENCRYPTION_KEY_PLACEHOLDER")]
        [InlineData(enumEncryptionAlgorithm.DES, "CHANGEME")]
        [InlineData(enumEncryptionAlgorithm.TripleDES, "KEY_PLACEHOLDER")]
        [InlineData(enumEncryptionAlgorithm.Rijndael, "ENCRYPTION_KEY_PLACEHOLDER")]
        public void PasswordWrittenByTheUsersScreenIsReadBackByTheLogin(enumEncryptionAlgorithm algorithm, string key)
        {
            EncryptManager objEncrypt = new EncryptManager(algorithm, key);
            string stored = objEncrypt.Encrypt("s3cret pässword") + "ivector" + Convert.ToBase64String(objEncrypt.byteIV) + "endDES";

            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret pässword", new clsDecrypt().Decrypt(stored));
        }

        // Users.GridEvents.cs shows a stored password that does not end in "DES" as it is; the decrypt call reads it back alike.
        [Fact]
        public void PasswordStoredPlainIsReadBackAsItIs()
        {
            Assert.Equal("admin", new clsDecrypt().Decrypt("admin"));
        }
    }
}
