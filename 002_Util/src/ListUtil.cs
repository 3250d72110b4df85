/*
 * Static helpers for appending, printing, joining and randomly reordering list contents.
 */
using System;
using System.Collections.Generic;

namespace Util
{
    public class ListUtil
    {
        /// <summary>
        /// Returns toList with fromList's entries appended. A null toList is replaced by a new list
        /// only when fromList is non-null; otherwise the null comes back unchanged.
        /// </summary>
        public static List<string> AddListEntries(List<string> toList, List<string> fromList)
        {
            if (fromList != null)
            {
                if (toList == null)
                {
                    toList = new List<string>();
                }
                foreach (string entry in fromList)
                {
                    toList.Add(entry);
                }
            }
            return toList;
        }

        public static void PrintListEntries<T>(IList<T> list)
        {
            if (list != null)
            {
                foreach (T entry in list)
                {
                    System.Console.WriteLine(entry.ToString());
                }
            }
        }

        public static string GetSeparatedValues<T>(IList<T> list, string separator)
        {
            string result = string.Empty;
            if (list != null)
            {
                foreach (T entry in list)
                {
                    // The separator is added only once the text so far is non-empty, so with ","
                    // the list ["", "a", "b"] gives "a,b", while ["a", "", "b"] gives "a,,b".
                    if (!result.Equals(string.Empty))
                    {
                        result += separator;
                    }
                    result += entry.ToString();
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a new list in random order by repeatedly picking an entry from list and removing
        /// it, so the caller's list is consumed; a null or empty input returns null.
        /// </summary>
        public static IList<T> Merge<T>(IList<T> list)
        {
            IList<T> result = null;
            if (list != null)
            {
                int count = list.Count;
                for (int i = 0; i < count; i++)
                {
                    int index = RandomUtil.GetNumber(0, list.Count - 1);
                    T entry =  list[index];
                    if (result == null)
                    {
                        result = new List<T>();
                    }
                    result.Add(entry);
                    list.Remove(entry);
                }
            }
            return result;
        }
    }
}
