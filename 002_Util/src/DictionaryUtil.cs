/*
 * Finds where a key or value sits in a dictionary's enumeration order, and joins all values into
 * one string. Both index methods go through GetIndex, which walks Keys or Values with a counter
 * and stops at the first Equals match.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Util {
  public class DictionaryUtil {
    public static int GetKeyIndex<K,V>(object key, Dictionary<K, V> dictionary) {
      return GetIndex<K,V>(dictionary, key, true);
    }

    public static int GetValueIndex<K,V>(object value, Dictionary<K, V> dictionary) {
      return GetIndex<K,V>(dictionary, value, false);
    }

    private static int GetIndex<K,V>(Dictionary<K, V> dictionary, object lookupValue, bool key) {
      // int.MinValue means no match, and is also returned for a null or empty dictionary.
      int retValue = int.MinValue;

      if(dictionary != null && dictionary.Count > 0 && 
                       ValueUtil.IsNotEmptyOrDefault(key.ToString())) {
        ICollection lookups = null; 
        int ix = 0;
        if(key) lookups = dictionary.Keys;
        else lookups = dictionary.Values;
        foreach(object obj in lookups) {
          if(obj.Equals(lookupValue)) {
            // Example: with keys a, b and c, looking up b stops here with ix = 1.
            retValue = ix;
            break;
          }
          ix++;
        }
      }
      return retValue;
    }


    public static string GetValues<K, V>(Dictionary<K, V> dictionary) {
      string retValue = string.Empty;

      try {
        if(dictionary != null) {
          foreach(K key in dictionary.Keys) {
            V value = dictionary[key];
            // Values are joined with no separator, so {a: "x", b: "y"} yields "xy".
            retValue += value.ToString();
          }          
        }
        else
          throw new ArgumentException("dictionary arg was passed null");
      }
      catch(ArgumentException) {
        throw;
      }
      return retValue;
    }
  }
}
