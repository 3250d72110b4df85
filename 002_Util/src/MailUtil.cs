using System.Text.RegularExpressions;

namespace Util{
	/// <summary>
	/// Hilfsklasse fuer E-Mail. s.a. http://www.deja.com/getdoc.xp?AN=631944383&fmt=text
	/// </summary>
	public class MailUtil{
    
    /// <summary>
    /// Liefert <c>true</c> wenn eine Mail-Adresse syntaktisch korrekt ist, sonst <c>false</c>.
    /// </summary>
    /// <param name="mailAddress">Das Mail-Adresse als <c>string</c>.</param>
    /// <returns></returns>
    public static bool IsValidMail(string mailAddress) {
      bool retValue = false;

      
      if(ValueUtil.IsNotEmptyOrDefault(mailAddress)) {
        // Accepts a local part made of letters, digits, '_', '-' and '.', and either dotted domain
        // labels or a bracketed IP. The final part must be 2–4 letters or a 1–3 digit number. A
        // new Regex is built on every call.
        string pattern = "^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$";
        Regex regex = new Regex(pattern);
        retValue = regex.IsMatch(mailAddress); 
      }
      return retValue;
    }
  }
}
