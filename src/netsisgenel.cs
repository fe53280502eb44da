/*
 * Re-reads a string's Windows-1252 bytes in the system default encoding, which changes how
 * non-ASCII characters come out.
 */
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;


namespace Kutuphanem
{
   public class netsisgenel
    {
       public static string turkcesorunu(string girdi)
       {
           return Encoding.Default.GetString(Encoding.GetEncoding(1252).GetBytes(girdi));
       }
    }
}
