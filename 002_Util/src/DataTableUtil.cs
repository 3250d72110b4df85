/*
 * Reads a named column of a DataRow as text, after checking the row and the column name.
 */
using System;
using System.Data;

namespace Util
{
    public class DataTableUtil
    {
        public static string GetString(string name, DataRow row)
        {
            string result = string.Empty;

            if (row == null)
            {
                throw new ArgumentException("Parameter row was passed null");
            }
            if (ValueUtil.IsEmptyOrDefault(name))
            {
                throw new ArgumentException("Parameter name was passed null or empty");
            }
            if (row.ItemArray.Length > 0)
            {
                // The DataRow indexer throws for an unknown column name; a DBNull value becomes an
                // empty string through ToString.
                object value = row[name];
                if (value != null)
                {
                    result = value.ToString();
                }
            }

            return result;
        }
    }
}
