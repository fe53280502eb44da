using System;
using System.Globalization;
namespace Kutuphanem
{
    public class stringislem
    {
        // TCMB kurları "34.9238" gibi noktalı gelir; Convert.ToDouble geçerli kültürle okuduğu için
        // nokta, kültürün ondalık ayıracına (tr-TR'de virgül) çevrilir.
        public static string noktalıdoublevirguldonustur(string deger)
        {
            return deger.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
        }
    }
}
