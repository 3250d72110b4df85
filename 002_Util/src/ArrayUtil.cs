/*
 * Converts int arrays to string arrays and copies string array entries into a string list; both
 * treat null or empty input as nothing to convert.
 */
using System.Collections.Generic;

namespace Util
{
    public class ArrayUtil
    {
        public static string[] IntValuesToString(int[] values)
        {
            // Stays null for a null or zero-length input, so callers get null rather than an empty
            // array.
            string[] result = null;
            if (values != null && values.Length > 0)
            {
                result = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    result[i] = values[i].ToString();
                }
            }
            return result;
        }
        public static void MapArrayValuesToStringList(IList<string> toList, string[] fromArray)
        {
            if (fromArray != null)
            {
                for (int i = 0; i < fromArray.Length; i++)
                {
                    if (toList == null)
                    {
                        toList = new List<string>();
                    }
                    toList.Add(fromArray[i]);
                }
            }
        }
    }
}
