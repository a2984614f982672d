/*
 * Checks RSA signatures on data laid out as a 128-byte signature followed by the payload, hashing
 * with SHA-1, and returns the payload only when the check passes.
 */
using System;
using System.Security.Cryptography;
namespace landavio
{
    public class Signature
    {
        private RSACryptoServiceProvider rsa;

        private SHA1 sha;

        public Signature(String publicKey)
        {
            rsa = new RSACryptoServiceProvider();
            rsa.ImportCspBlob(Convert.FromBase64String(publicKey));
            sha = new SHA1CryptoServiceProvider();
        }

        public byte[] Verify(byte[] data)
        {
            if (data == null)
            {
                return null;
            }
            if (data.Length < 128)
            {
                return null;
            }

            // A 128-byte signature matches a 1024-bit modulus. A 200-byte input splits into 128
            // signature bytes and a 72-byte payload.
            var signData = new byte[128];
            var trueData = new byte[data.Length - 128];

            Array.Copy(data, signData, 128);
            Array.Copy(data, 128, trueData, 0, trueData.Length);

            if (!rsa.VerifyData(trueData, sha, signData))
            {
                return null;
            }
            else
            {
                return trueData;
            }
        }
    }
}
