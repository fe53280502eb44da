/*
 * Encrypts and decrypts strings with TripleDES in ECB mode with PKCS7 padding, keyed by
 * SecurityKey, and exchanges ciphertext as Base64 text. Decrypt only reverses Encrypt when both
 * use the same SecurityKey and the same useHashing choice.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Kutuphanem
{
    public class _CryptoEngine
    {
        public string SecurityKey { get; set; }

        public _CryptoEngine(string SecKey)
        {
            this.SecurityKey = SecKey;
        }

        public string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                // Hashing the key with MD5 always gives 16 bytes, which is a valid TripleDES key
                // length whatever the length of the key string.
                keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(SecurityKey));
                hashmd5.Clear();
            }
            else
                keyArray = UTF8Encoding.UTF8.GetBytes(SecurityKey);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            // Without hashing, the key's UTF-8 bytes are used directly and must be 16 or 24 bytes
            // long, otherwise setting Key throws.
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;


            ICryptoTransform cTransform = tdes.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            // Errors here propagate to the caller, unlike in Decrypt.
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        public string Decrypt(string cipherString, bool useHashing,bool hatagoster)
        {
            try
            {
                byte[] keyArray;
                // Invalid Base64, a wrong key or bad padding all end up in the catch below.
                byte[] toEncryptArray = Convert.FromBase64String(cipherString);

                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(SecurityKey));
                    hashmd5.Clear();
                }
                else
                    keyArray = UTF8Encoding.UTF8.GetBytes(SecurityKey);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;


                ICryptoTransform cTransform = tdes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                tdes.Clear();

                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            catch(Exception ex)
            {
                if(hatagoster)
                {
                    messageboxlarım.hata_mesaj(ex.Message, "Decrypt Hatası") ;
                }
                // Any failure returns an empty string, after an optional error box, so the caller
                // cannot tell it apart from a ciphertext of an empty string.
                return "";
            }
        }

    }
}
