#region Directives

using System;
using System.Security.Cryptography;
using System.Text;

#endregion

namespace GSEncyptionManager
{
    /// <summary>
    /// The symmetric algorithms the password encryption can use.
    /// </summary>
    public enum enumEncryptionAlgorithm
    {
        DES,
        TripleDES,
        Rijndael
    }

    /// <summary>
    /// Reads back a value written as EncryptManager.Encrypt(text) + "ivector" + Base64(byteIV) + "endDES".
    /// The algorithm and a fingerprint of the key travel in the encrypted part; the key itself is one of the
    /// keys the program encrypts with. A value that is not in this form is returned as it is.
    /// </summary>
    public class clsDecrypt
    {
        private static readonly string[] stringKeys = { "ENCRYPTION_KEY_PLACEHOLDER", "CHANGEME", "KEY_PLACEHOLDER" };

        public string Decrypt(string stringValue)
        {
            int intIVStart = stringValue.IndexOf("ivector", StringComparison.Ordinal);
            if (intIVStart < 0 || !stringValue.EndsWith("endDES", StringComparison.Ordinal))
            {
                return stringValue;
            }
            string[] stringParts = stringValue.Substring(0, intIVStart).Split(':');
            byte[] byteIV = Convert.FromBase64String(stringValue.Substring(intIVStart + 7, stringValue.Length - intIVStart - 13));
            enumEncryptionAlgorithm objAlgorithm = (enumEncryptionAlgorithm)Enum.Parse(typeof(enumEncryptionAlgorithm), stringParts[0]);
            foreach (string stringKey in stringKeys)
            {
                if (GSEncryptionManager.EncryptManager.KeyTag(stringKey) == stringParts[1])
                {
                    using (SymmetricAlgorithm objCipher = GSEncryptionManager.EncryptManager.CreateCipher(objAlgorithm, stringKey))
                    using (ICryptoTransform objTransform = objCipher.CreateDecryptor(objCipher.Key, byteIV))
                    {
                        byte[] byteCipher = Convert.FromBase64String(stringParts[2]);
                        return Encoding.UTF8.GetString(objTransform.TransformFinalBlock(byteCipher, 0, byteCipher.Length));
                    }
                }
            }
            throw new CryptographicException("The value was encrypted with an unknown key.");
        }
    }
}

namespace GSEncryptionManager
{
    using GSEncyptionManager;

    /// <summary>
    /// Encrypts a text with the given algorithm and key. Each Encrypt call draws a new IV and leaves it in byteIV,
    /// which the callers append after "ivector".
    /// </summary>
    public class EncryptManager
    {
        public byte[] byteIV;
        private readonly enumEncryptionAlgorithm objAlgorithm;
        private readonly string stringKey;

        public EncryptManager(enumEncryptionAlgorithm objAlgorithm, string stringKey)
        {
            this.objAlgorithm = objAlgorithm;
            this.stringKey = stringKey;
        }

        public string Encrypt(string stringText)
        {
            using (SymmetricAlgorithm objCipher = CreateCipher(objAlgorithm, stringKey))
            {
                objCipher.GenerateIV();
                byteIV = objCipher.IV;
                using (ICryptoTransform objTransform = objCipher.CreateEncryptor())
                {
                    byte[] byteText = Encoding.UTF8.GetBytes(stringText);
                    return objAlgorithm + ":" + KeyTag(stringKey) + ":" + Convert.ToBase64String(objTransform.TransformFinalBlock(byteText, 0, byteText.Length));
                }
            }
        }

        internal static SymmetricAlgorithm CreateCipher(enumEncryptionAlgorithm objAlgorithm, string stringKey)
        {
            SymmetricAlgorithm objCipher;
            switch (objAlgorithm)
            {
                case enumEncryptionAlgorithm.DES: objCipher = DES.Create(); break;
                case enumEncryptionAlgorithm.TripleDES: objCipher = TripleDES.Create(); break;
                default: objCipher = Rijndael.Create(); break;
            }
            byte[] byteKey = new byte[objCipher.KeySize / 8];
            using (SHA256 objHash = SHA256.Create())
            {
                Array.Copy(objHash.ComputeHash(Encoding.UTF8.GetBytes(stringKey)), byteKey, byteKey.Length);
            }
            objCipher.Key = byteKey;
            return objCipher;
        }

        internal static string KeyTag(string stringKey)
        {
            using (SHA256 objHash = SHA256.Create())
            {
                return Convert.ToBase64String(objHash.ComputeHash(Encoding.UTF8.GetBytes("tag" + stringKey)), 0, 6);
            }
        }
    }
}
