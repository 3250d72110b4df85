using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Util{

	/// <summary>
	/// Hilfsklasse fuer Regex
	/// </summary>
	public class RegexUtil{

    public static string GetMatchingGroupValue(string expression, string value, RegexOptions regexOptions) {
      string retValue = string.Empty;
      IList<string> list = GetMatchingGroupValues(expression, value, regexOptions);
      if(list != null) {
        // Returns the first captured group of the first match. A pattern with no groups or no
        // match gives an empty string.
        retValue = list[0];
      }
      return retValue;
    }


    public static string GetMatchingGroupValue(string expression, string value) {
      return GetMatchingGroupValue(expression, value, RegexOptions.None);
    }

    public static IList<string> GetMatchingGroupValues(string expression, string value) {
      return GetMatchingGroupValues(expression, value, RegexOptions.None);
    }

    /// <summary>
    /// Hilfsmethode, die Regex komplett in VB uebernehmen kann.sow ie sie ist.
    /// </summary>
    /// <param name="expression">Die RegexExpression.</param>
    /// <param name="value">Der zu untersuchende Value.</param>
    /// <returns>Der Grupenwert, der aus der Expression resultiert.</returns>
    public static IList<string> GetMatchingGroupValues(string expression, string value, RegexOptions regexOptions) {
      List<string> retValue = null;
      try {
        // Both expression and value must be non-empty; otherwise ArgumentException is thrown. An
        // invalid pattern also throws ArgumentException from the Regex constructor.
        if(ValueUtil.IsNotEmptyOrDefault(expression, value)) {
          Regex regex = new Regex(expression, regexOptions);
          MatchCollection regMatches = regex.Matches(value);
          if(regMatches != null) {
            foreach(Match aMatch in regMatches) {
              GroupCollection grColl = aMatch.Groups;
              string groupValue = string.Empty;    //es muss werte geben, ansonsten ist kein Treffer gegeben !!
              bool isFirst = true;
              // Group 0 is the whole match and is skipped, so only explicit groups are collected,
              // in order, trimmed, across all matches. The result is null if nothing is captured.
              foreach(Group miniGroup in grColl) {
                // das erste element ist der default auf den ganzen value !!
                if(isFirst) {
                  isFirst = false;
                  continue;
                }
                // Value holds only the last capture of a repeated group; the else branch tries to
                // rebuild the full run of captures from its position and length.
                if(miniGroup.Value.Length == miniGroup.Length * miniGroup.Captures.Count) {
                  groupValue = miniGroup.Value;
                }
                else {
                  // GROUP-WERT: eine aneiandergereihte Value
                  int startIndex = miniGroup.Index - (miniGroup.Captures.Count - 1);
                  int len = miniGroup.Length * miniGroup.Captures.Count;
                  groupValue = value.Substring(startIndex, len);
                }
                if(retValue == null) retValue = new List<string>();
                retValue.Add(groupValue.Trim());
              }
            }
          }
        }else
          throw new ArgumentException("Argument expression and / or value was passed null or empty");
      }
      catch(ArgumentException) {
        throw;
      }
      return retValue;
    }
  }
}
