using System;
using System.Collections.Generic;
using System.Collections;
using System.Text.RegularExpressions;

namespace Util
{
	public class StringUtil
	{
		#region Public Methods 

		public static string GetSpaces(int amount)
		{
			string toReturn = string.Empty;

			for(int i = 0; i < amount; i++)
			{
				toReturn += " ";
			}

			return toReturn;
		}
		
		/// <summary>
		/// Parses the given value and returns its string presentation 
		/// whereas the first letter is uppercase
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string FirstToUpperCase(string value)
		{
			if(!String.IsNullOrEmpty(value))
			{				
				value = value.Substring(0,1).ToUpper() + value.Substring(1);
			}

			return value;
		}

		/// <summary>
		/// Parses the given value and returns its string presentation 
		/// whereas the first letter is lowercase
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static string FirstToLowerCase(string value)
		{
			if(!String.IsNullOrEmpty(value))
			{				
				value = value.Substring(0,1).ToLower() + value.Substring(1);
			}

			return value;
		}

		/// <summary>
		/// Parses the sourcem which is expected to be a String Dictionary
		/// Example of the source String is "key1=value1 key2=value2" etc.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="splitter"></param>
		/// <returns></returns>
		public static Dictionary<string, string> GetDictionary(string source, char splitter)
		{
			return GetDictionary(source, splitter, '=');
		}
		
		/// <summary>
		/// Parses the sourcem which is expected to be a String Dictionary
		/// Example of the source String is "key1=value1 key2=value2" etc.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="outerSplitter"></param>
		/// <param name="innerSplitter"></param>
		/// <returns></returns>
		public static Dictionary<string, string> GetDictionary(string source, char outerSplitter, char innerSplitter)
		{
			Dictionary<string, string> toReturn = null;
			if(!String.IsNullOrEmpty(source))
			{				
				string[] entries = source.Split(outerSplitter);
				string[] keyValuePair;
				foreach(string current in entries)
				{						
					keyValuePair = current.Split(innerSplitter);
					if(keyValuePair.Length == 2)
					{
						if(toReturn == null)
						{
							toReturn = new Dictionary<string, string>();
						}

						toReturn.Add(keyValuePair[0], keyValuePair[1]);
					}
						
				}			
			}
			
			return toReturn;
		}


		/// <summary>
		/// Parses the given from value by its last index value
		/// </summary>
		/// <param name="lastIndexOfValue"></param>
		/// <param name="from"></param>
		/// <returns></returns>
		public static string SubstringLastIndexOf(string lastIndexOfValue, string from)
		{
			string toReturn = string.Empty;
			
			if(!String.IsNullOrEmpty(from) && !String.IsNullOrEmpty(lastIndexOfValue))
			{
				int lastIndex = from.LastIndexOf(lastIndexOfValue);

				if(lastIndex >= 0)
				{
					toReturn = from.Substring(lastIndex + 1);
				}
			}

			return toReturn;
		}

		private static string SplitToAnyCase(string from, char splitter, bool toUpper)
		{
			string toReturn = from;
			if(!String.IsNullOrEmpty(from))
			{
				string[] splitted = from.Split(splitter);
				for(int i = 0; i < splitted.Length; i++)
				{
					if(i == 0)
					{
						toReturn = string.Empty;
					}

					toReturn += (toUpper) ? FirstToUpperCase(splitted[i]) : FirstToLowerCase(splitted[i]);

					if(i + 1 != splitted.Length)
					{
						toReturn += splitter;
					}
				}
			}

			return toReturn;
		}

		public static string SplitToLowerCase(string from, char splitter)
		{
			return SplitToAnyCase(from, splitter, false);
		}

		public static string SplitToUpperCase(string from, char splitter)
		{
			return SplitToAnyCase(from, splitter, true);
		}

		public static string TruncateText(string text, int maxPerLine)
		{
			return TruncateText(text, maxPerLine, " ");
		}

		/// <summary>
		/// Truncates the given text per line - does not break words
		/// after the give amount of maxPerLine has been passed. This can be used to curb 
		/// a xpath expression at the correct point though the user may not know for sure,
		/// how many character this expression has. So its guaranteed that a word (part of the text between the spaces)
		/// will always be completed, even if it requires more characters then defined
		/// </summary>
		/// <param name="text"></param>
		/// <param name="maxPerLine"></param>
		/// <param name="splitWith"></param>
		/// <returns></returns>
		public static string TruncateText(string text, int maxPerLine, string splitWith)
		{
			// If the given text is null or empty or the given length is invalid
			// return the text unformatted if not 
			string toReturn = text;
			if(!String.IsNullOrEmpty(text) && maxPerLine >= 1)
			{
				// Reset the value of toReturn ( if there are format issues
				// at least return the unformatted text )
				toReturn = string.Empty;

				text = text.Trim();
				string[] splitted = text.Split(new String[]{splitWith}, StringSplitOptions.None);
				string tempValue = string.Empty;
				bool hadEnough = false;
				for(int i = 0; i < splitted.Length; i++)
				{
					bool addLinie = false;
					// If the given value is greater or equals the given amount of characters, take the whole value
					// as is
					if(splitted[i].Length >= maxPerLine)
					{
						// Can happen that we still got a value
						if(tempValue.Length > 0)
						{
							toReturn += tempValue.Trim();
							addLinie = true;
						}

						toReturn += splitted[i] + splitWith + Environment.NewLine;
						tempValue = string.Empty;
					}
					// Otherwise if the overall characters are still within the given length
					// just add the string
					else if(tempValue.Length + (splitWith + splitted[i]).Length <= maxPerLine)
					{
						tempValue += splitted[i] + splitWith;
						hadEnough = true;
					}
					// .. otherwise put in a line break
					else
					{
						i--;
						toReturn += tempValue.Trim();
						tempValue = string.Empty;
						addLinie = true;
					}

					if(addLinie && i + 1 != splitted.Length)
					{
						toReturn += Environment.NewLine;
					}
				}

				// Can happen if xpath statement is scrambled
				// all in one line produces maxPerLine have been reached
				// at the last value but still value to add, so add a line break
				if(!string.IsNullOrEmpty(tempValue))
				{
					if(hadEnough)
					{
						tempValue = tempValue.Substring(0, tempValue.LastIndexOf(splitWith));
					}

					if(toReturn.Length + tempValue.Length > maxPerLine && !toReturn.EndsWith(Environment.NewLine))
					{
						toReturn += Environment.NewLine;
					}

					toReturn += tempValue.Trim();
				}

				
				if(toReturn.EndsWith(Environment.NewLine))
				{
					toReturn = toReturn.Substring(0, toReturn.Length - 2);
				}

				if(toReturn.EndsWith(splitWith))
				{
					toReturn = toReturn.Substring(0, toReturn.LastIndexOf(splitWith));
				}
			}

			return toReturn;
		}

		/// <summary>
		/// Trims the given value by the TrimBy value depending if it starts or ends
		/// with it. As long as the value starts or ends with 
		/// the trimby value, it will be trimmed.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="trimBy"></param>
		/// <returns></returns>
		public static string TrimBy(string value, char trimBy)
		{
			return TrimBy(value, trimBy.ToString());
		}
		
		/// <summary>
		/// Trims the given value by the TrimBy value depending if it starts or ends
		/// with it. As long as the value starts or ends with 
		/// the trimby value, it will be trimmed.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="trimBy"></param>
		/// <returns></returns>
		public static string TrimBy(string value, string trimBy)
		{
			string toReturn = value;
			if(ValueUtil.IsNotEmptyOrDefault(value, trimBy))
			{				
				// While the toReturn value starts or ends with value, cut off
				while(toReturn.StartsWith(trimBy) || toReturn.EndsWith(trimBy))
				{
					// If the value starts with, cut it off
					if(toReturn.StartsWith(trimBy))
					{						
						toReturn = toReturn.Substring(trimBy.Length);
					}

					// If the value ends with, cut it off
					if(toReturn.EndsWith(trimBy))
					{						
						toReturn = toReturn.Substring(0, toReturn.Length - trimBy.Length);
					}
				}
			}

			return toReturn;
		}

		/// <summary>
		/// Returns true if the given value starts wiith a letter. This method returns
		/// always false if the value is empty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool StartsWithLetter(string value)
		{
			return StringUtil.StartsWithCapitalLetter(value) || StringUtil.StartsWithSmallLetter(value);
		}

		/// <summary>
		/// Returns true if the given value starts wiith a small letter. This method returns
		/// always false if the value is empty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool StartsWithSmallLetter(string value)
		{
			bool toReturn = false;
			if(ValueUtil.IsNotEmptyOrDefault(value))
			{
				// ^[a-z]{1} = starts with a small letter
				Regex regEx = new Regex("^[a-z]{1}");
				toReturn = regEx.IsMatch(value);
			}

			return toReturn;
		}

		/// <summary>
		/// Returns true if the given value starts wiith a capital letter. This method returns
		/// always false if the value is empty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool StartsWithCapitalLetter(string value)
		{
			bool toReturn = false;
			
			if(ValueUtil.IsNotEmptyOrDefault(value))
			{
				// ^[A-Z]{1} = starts with a capital letter
				Regex regEx = new Regex("^[A-Z]{1}");
				toReturn = regEx.IsMatch(value);
			}

			return toReturn;
		}

		/// <summary>
		/// Returns true if the given value starts wiith a number. This method returns
		/// always false if the value is empty
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public static bool StartsWithNumber(string value)
		{
			bool toReturn = false;

			// Only go inside, if String is neither empty or default
			if(ValueUtil.IsNotEmptyOrDefault(value))
			{
				// ^[0-9]{1} starts with a number
				Regex regEx = new Regex("^[0-9]{1}");
				toReturn = regEx.IsMatch(value);
			}

			return toReturn;
		}

		/// <summary>
		/// Returns the first characters of from up to the specified length - if length is
		/// greater than length of passed value from, just
		/// return value from
		/// </summary>
		/// <param name="from"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static string Truncate(string from, int length)
		{
			string toReturn = from;

			// Go inside if length of value from > length
			if(ValueUtil.IsNotEmptyOrDefault(from) && toReturn.Length > length)
			{
				// If passed length is <= 0 throw exception
				if(length <= 0)
				{
					throw new ArgumentException("Argument length [" + length + "] must be greater than 0");
				}

				// Take as many character as required
				toReturn = from.Substring(0, length);
			}

			return toReturn;
		}

        /// <summary>
        /// Returns an array with the given splitter splitted strings.
        /// This method uses StringSplitOptions.RemoveEmptyEntries
        /// </summary>
        /// <param name="value"></param>
        /// <param name="splitter"></param>
        /// <returns></returns>
        public static string[] Split(string value, string splitter)
        {
            string[] toReturn = null;

            if (ValueUtil.IsNotEmptyOrDefault(value, splitter))
            {
                string[] splitWith = new String[] { splitter };
                toReturn = value.Split(splitWith, StringSplitOptions.RemoveEmptyEntries);
            }

            return toReturn;
        }
				
		/// <summary>
		/// Wraps the given toWrap value with wrapWith 
		/// </summary>
		/// <param name="toWrap"></param>
		/// <param name="wrapWith"></param>
		/// <returns></returns>
		public static string Wrap(string toWrap, string wrapWith)
		{
			if(ValueUtil.IsEmptyOrDefault(toWrap, wrapWith))
			{
				throw new ArgumentException("Parameter toWrap and or wrapWith have been passed null or empty");
			}

			return wrapWith + toWrap + wrapWith;
		}
		
		/// <summary>
		/// Wraps all items in the given list with wrapWith
		/// </summary>
		/// <param name="list"></param>
		/// <param name="wrapWith"></param>
		public static void Wrap(IList<string> list, string wrapWith)
		{
			// Only operate if source is not null
			if(list != null)
			{				
				// For each string item wrap it with the given value
				for(int i = 0; i < list.Count; i++)
				{
					list[i] = Wrap(list[i], wrapWith);
				}
			}
		}

		/// <summary>
		/// Returns the amount of times the given comparer is contained with the given value
		/// </summary>
		/// <param name="value"></param>
		/// <param name="comparer"></param>
		/// <returns></returns>
		public static int CountFrequency(string value, string comparer)
		{
			int toReturn = 0;
			if(ValueUtil.IsNotEmptyOrDefault(value, comparer))
			{
				int index = int.MinValue;
				while((index = value.IndexOf(comparer)) >= 0)
				{
					toReturn++;
					value = value.Substring(index + comparer.Length);
				}
			}

			return toReturn;
		}
		
		/// <summary>
		/// Replaces all occurences of the given toReplace value with the given
		/// replaceWith value
		/// </summary>
		/// <param name="from"></param>
		/// <param name="toReplace"></param>
		/// <param name="replaceWith"></param>
		/// <returns></returns>
		public static string Replace(string from, string[] toReplace, string replaceWith)
		{
			string toReturn = from;
			if(ValueUtil.IsNotEmptyOrDefault(from, replaceWith) && toReplace != null)
			{
				for(int i = 0; i < toReplace.Length; i++)
				{
					toReturn = toReturn.Replace(toReplace[i], replaceWith);
				}
			}

			return toReturn;
		}
				
		/// <summary>
		/// Replaces all occurences of the given toReplace value with string.Empty
		/// </summary>		
		/// <param name="from"></param>
		/// <param name="toReplace"></param>		
		/// <returns></returns>
		public static string ReplaceEmpty(string from, string toReplace)
		{
			string toReturn = from;
			if(ValueUtil.IsNotEmptyOrDefault(from))
			{
				toReturn = toReturn.Replace(toReplace, string.Empty);
			}

			return toReturn;
		}

		/// <summary>
		/// Replaces all occurences in the source contained in toReplace with the corresponding
		/// value for each of the toReplace values 
		/// </summary>
		/// <param name="source"></param>
		/// <param name="keyValuePairs"></param>
		/// <returns></returns>
		public static string Replace(string source, Dictionary<string, string> keyValuePairs)
		{
			string toReturn = source;
			if(ValueUtil.IsNotEmptyOrDefault(source) && keyValuePairs != null)
			{
				foreach(string current in keyValuePairs.Keys)
				{					
					// Applies count first, because of replacing count inside the loop can result
					// into problems, if a integer value is replaced with a longer string
					// e.g. 1 with AAAAAAAAAA the new count can look like this AAAAAAAAAAAAAAAAAAAAAutdAAAAAAA - not what we want
					// so first count and then replace
					int count = CountFrequency(toReturn, current);

					for(int i = 0; i < count; i++)
					{
						toReturn = toReturn.Replace(current, keyValuePairs[current]);
					}
				}				
			}

			return toReturn;
		}
		
		/// <summary>
		/// Returns the first string between the given placeholderStart, placeholderEnd
		/// </summary>
		/// <param name="from"></param>
		/// <param name="placeholderStart"></param>
		/// <param name="placeholderEnd"></param>
		/// <returns></returns>
		public static string GetPlaceholderValue(string from, string placeholderStart, string placeholderEnd)
		{
			string toReturn = string.Empty;

			IList<string> values = StringUtil.GetPlaceholderValues(from, placeholderStart, placeholderEnd);
			if(values != null && values.Count > 0)
			{
				toReturn = values[0];
			}

			return toReturn;
		}

		/// <summary>
		/// Returns all placeholder values contained
		/// </summary>
		/// <param name="from"></param>
		/// <param name="placeholderStart"></param>
		/// <param name="placeholderEnd"></param>
		/// <returns></returns>
		public static List<string> GetPlaceholderValues(string from, string placeholderStart, string placeholderEnd)
		{
			List<string> toReturn = null;
			
			// So specified method is not failing because of something null empty
			if(!ValueUtil.IsEmptyOrDefault(from, placeholderStart, placeholderEnd))
			{
				// Parse the template file and get all occurences of {<value$>}, and check if it contains a last index of <value$>, 
				// if so return the substring of < and >			
				while(!from.Equals(string.Empty))
				{									
					int firstInclusiveIndex = from.IndexOf(placeholderStart);
					int lastInclusiveIndex = from.IndexOf(placeholderEnd);

					// If both indexes are greater than not equal -1 and firstInclusiveIndex is smaller than lastinclusive index (first has to be smallr than last)
					if(firstInclusiveIndex != -1 && lastInclusiveIndex != -1 && firstInclusiveIndex != lastInclusiveIndex && (firstInclusiveIndex < lastInclusiveIndex))
					{								
						// Fetches the current placeholder e.g. ###<VALUE>###
						string current = from.Substring(firstInclusiveIndex + 1, lastInclusiveIndex - firstInclusiveIndex - 1);						

						if(toReturn == null)
						{
							toReturn = new List<string>();
						}

						toReturn.Add(current);
						
						from = from.Substring(lastInclusiveIndex + placeholderEnd.Length);						
					}
					// If the index of placeholderstart is greater than the index of placeholderend
					// proceeed from that point
					else if(lastInclusiveIndex != -1 && firstInclusiveIndex > lastInclusiveIndex)
					{
						from = from.Substring(lastInclusiveIndex + 1);
					}					
					// If firstInclusive index is > 0
					else if(firstInclusiveIndex > 0)
					{
						from = from.Substring(firstInclusiveIndex);
					}
					// If still nothing cut it off
					else
					{
						from = string.Empty;
					}
				}
			}
			
			return toReturn;
		}

		/// <summary>
		/// Returns a substring starting after start and ending before end
		/// </summary>
		/// <param name="from"></param>
		/// <param name="start"></param>
		/// <param name="end"></param>
		/// <returns></returns>
		public static string Substring(string from, string start, string end)
		{
			string toReturn = string.Empty;
			try
			{
				if(ValueUtil.IsEmptyOrDefault(from, start, end))
				{
					throw new ArgumentException("Parameter start and / or end was passed null or empty");
				}

				int firstInclusiveIndex = from.IndexOf(start);
				if(firstInclusiveIndex != -1)
				{				
					from = from.Substring(firstInclusiveIndex + start.Length);
					int lastInclusiveIndex = from.IndexOf(end);

					if(lastInclusiveIndex != -1)
					{												
						toReturn = from.Substring(0, lastInclusiveIndex);
					}
				}
			}
			catch(ArgumentException)
			{
				throw;
			}

			return toReturn;
		}
		
		#endregion		
	}
}
