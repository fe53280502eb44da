/*
 * Static helpers that hash strings with MD5 and convert between strings and bytes. The two MD5
 * helpers encode their input and format their output differently, so they do not give the same
 * text for the same input.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
namespace Kutuphanem
{
 public class sifreleme
    {
   public static string string_to_md5string(string sifrelenecek_string)
   {
       MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
       byte[] retVal = md5.ComputeHash(ToByteArray(sifrelenecek_string));
       // The hash is taken over the string's UTF-16 bytes; BitConverter formats it as uppercase
       // hex pairs joined by hyphens, which is 47 characters for the 16-byte hash.
       return BitConverter.ToString(retVal);
   }
   private static byte[] ToByteArray(object value)
   {
       byte[] retVal = new byte[0];
       string tmp = value as string;
       // Any non-string value, null included, gives an empty array.
       if (tmp != null)
           retVal = new System.Text.UnicodeEncoding().GetBytes(tmp);
       return retVal;
   }
   public static byte[] degeri_byte_donustur(object value)
   {
       byte[] retVal = new byte[0];
       string tmp = value as string;
       if (tmp != null)
           retVal = new System.Text.UnicodeEncoding().GetBytes(tmp);
       return retVal;
   }
   public static string byte_to_string(byte[] donust_byte_degeri)
   {
       // ASCII decoding turns each byte above 127 into '?'; a null array returns null.
       System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
       if (donust_byte_degeri != null)
           return encoding.GetString(donust_byte_degeri);
       else
           return null;
   }
   public static string HashString(string Value)
   {
       MD5CryptoServiceProvider x =
           new System.Security.Cryptography.MD5CryptoServiceProvider();
       // Non-ASCII characters become '?' before hashing, so different inputs can share a hash; the
       // result is 32 lowercase hex digits without separators.
       byte[] data = System.Text.Encoding.ASCII.GetBytes(Value);
       data = x.ComputeHash(data);
       string ret = "";
       for (int i = 0; i < data.Length; i++)
           ret += data[i].ToString("x2").ToLower();
       return ret;
   }
   public static string durmaz_code_create(string sifre)
   {
       return null;
   }

    }
}
