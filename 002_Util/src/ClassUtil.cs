using System;

namespace Util
{
	public class ClassUtil
	{
        public static readonly char NAME_SEPARATOR = '_';
        public static readonly string C_SHARP_NAMING_POSTFIX = "_";

        /// <summary>
        /// Splits on separator and upper-cases each fragment's first letter, so "order_item"
        /// becomes "OrderItem". A trailing separator is kept: "a_" gives "A_". Null or empty input
        /// is returned unchanged.
        /// </summary>
        public static string ConvertToClassName(string origin, char separator)
        {
            string result = origin;
            if (!string.IsNullOrEmpty(origin))
            {
                string[] fragments = origin.Split(separator);
                result = string.Empty;
                if (fragments.Length > 1)
                {
                    // An empty last fragment comes from a trailing separator; replacing it with
                    // the separator keeps that separator in the result.
                    if (fragments[fragments.Length - 1].Equals(string.Empty))
                    {
                        fragments[fragments.Length - 1] = separator.ToString();
                    }
                    foreach (string fragment in fragments)
                    {
                        result += StringUtil.FirstToUpperCase(fragment);
                    }
                }
                else
                {
                    result = StringUtil.FirstToUpperCase(fragments[0]);
                }
                // A name that is a C# keyword gets the postfix appended so it can still be used as
                // an identifier.
                if (SystemUtil.IsCSharpKeyword(result))
                {
                    result = result + C_SHARP_NAMING_POSTFIX;
                }
            }
            return result;
        }
        public static string ConvertToClassName(string origin)
        {
            return ConvertToClassName(origin, NAME_SEPARATOR);
        }
        /// <summary>
        /// Builds the class name first, then lower-cases its first letter, so "order_item" becomes
        /// "orderItem".
        /// </summary>
        public static string ConvertToVariableName(string origin, char separator)
        {
            string result = origin;
            if (!string.IsNullOrEmpty(origin))
            {
                result = StringUtil.FirstToLowerCase(ConvertToClassName(result, separator));
                // Checked again after lower-casing, because a name that was not a keyword in class
                // form can become one.
                if (SystemUtil.IsCSharpKeyword(result))
                {
                    result = result + C_SHARP_NAMING_POSTFIX;
                }
            }
            return result;
        }
        public static string ConvertToVariableName(string origin)
        {
            return ConvertToVariableName(origin, NAME_SEPARATOR);
        }
        /** Regular expression to verify if a name is a valid class or namespace name in C#
         * From Wikipedia (http://en.wikipedia.org/wiki/C_Sharp_syntax):
         * Identifiers must start with a letter or underscore and may contain Unicode letters, decimal 
         * digits, Unicode connecting characters, Unicode combining characters or Unicode formatting 
         * characters.
         */
        public static bool IsValidCSharpIdentifier(string desiredName)
        {
            bool result = false;
            if (ValueUtil.IsNotEmptyOrDefault(desiredName))
            {
                // Letters are [a-zA-Z] plus unicode equivalent. As .NET regexes are Unicode
                // (read http://www.regular-expressions.info/charclass.html if you need more info 
                // about .NET  regular expressions) this shouldn't be a problem for a .NET type.
                // Digits are [0-9] plus unicode equivalent. The same as above.
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("^[_a-zA-Z]{1}[_a-zA-Z0-9]*$");
                result = r.IsMatch(desiredName);
                if (result)
                {
                    result = !SystemUtil.IsCSharpKeyword(desiredName);
                }
            }
            return result;
        }
	}
}
