using System;


namespace Util
{
	public class RandomUtil
	{
		#region Private Static Members

 		/// <summary>
		/// Private instance of Random class
		/// </summary>
		private static Random random;
		
		#endregion

		#region Public Static Methods

		/// <summary>
		/// Returns a random int number between the given min and max value.
		/// The max value can be taken as well, so that min = 1 and max = 5 will
		/// produce possible result 1,2,3,4,5
		/// </summary>
		/// <param name="min"></param>
		/// <param name="max"></param>
		/// <returns></returns>
		public static int GetNumber(int min, int max)
		{
			int toReturn = int.MinValue;

			// If max is greater or equal min, continue
			if(max >= min)
			{
				random = RandomUtil.GetRandom();
				toReturn = random.Next(min, max + 1);
			}
			else
			{
				throw new ArgumentException("Cannot generate random number because of number min [" + min + "] must be smaller max [" + max + "] number");
			}
		
			return toReturn;
		}

		#endregion
		#region Private Static Methods

		/// <summary>
		/// Returns the currently used instance of Random. If it's null, the
		/// Instance will be created here
		/// </summary>
		/// <returns></returns>
		private static Random GetRandom()
		{
			// If the random file is null, lazy initialize it
			if(random == null)
			{
				random = new Random();		
			}

			return random;
		}
		#endregion

		#region Public Static Methods

		/// <summary>
		/// Returns a randomly generated string - with the given included characters and
		/// the given maximum length, containing the given matching characters
		/// </summary>
		/// <param name="maxLength"></param>
		/// <param name="mustMatchMax"></param>
		/// <param name="includingChars"></param>
		/// <param name="matchingCharacters"></param>
		/// <returns></returns>
		public static string GetString(int maxLength, bool mustMatchMax, int includingChars, int matchingCharacters)
		{
			return GetString(1, maxLength, mustMatchMax, includingChars, matchingCharacters);
		}

		/// <summary>
		/// Returns a randomly generated string - with letters, numbers and special characters and
		/// with the given maximum length 
		/// </summary>
		/// <param name="maxLength"></param>
		/// <param name="mustMatchMax"></param>
		/// <param name="matchingCharacters"></param>
		/// <returns></returns>
		public static string GetString(int maxLength, bool mustMatchMax, int matchingCharacters)
		{
			return GetString(1, maxLength, mustMatchMax, GlobalConstants.CHAR_FLAG_ASCII | GlobalConstants.CHAR_FLAG_NUMBER | GlobalConstants.CHAR_FLAG_SPECIAL, matchingCharacters);
		}

		/// <summary>
		/// Returns a randomly generated string - with letters, numbers and special characters and
		/// with the given maximum length
		/// </summary>
		/// <param name="maxLength"></param>
		/// <param name="mustMatchMax"></param>
		/// <returns></returns>
		public static string GetString(int maxLength, bool mustMatchMax)
		{
			return GetString(1, maxLength, mustMatchMax, GlobalConstants.CHAR_FLAG_ASCII | GlobalConstants.CHAR_FLAG_NUMBER | GlobalConstants.CHAR_FLAG_SPECIAL, 0);
		}

		/// <summary>
		/// Returns a randomly generated string - with letters, numbers and special characters and
		/// with the given maximum length
		/// </summary>
		/// <param name="maxLength"></param>
		/// <returns></returns>
		public static string GetString(int maxLength)
		{
			return GetString(1, maxLength, false, GlobalConstants.CHAR_FLAG_ASCII | GlobalConstants.CHAR_FLAG_NUMBER | GlobalConstants.CHAR_FLAG_SPECIAL, 0);
		}

		/// <summary>
		/// Returns a randomly generated string - with letters, numbers and special characters and
		/// with max length of 50 
		/// </summary>		
		/// <returns></returns>
		public static string GetString()
		{
			return GetString(1, 50, false, GlobalConstants.CHAR_FLAG_ASCII | GlobalConstants.CHAR_FLAG_NUMBER | GlobalConstants.CHAR_FLAG_SPECIAL, 0);
		}

		/// <summary>
		/// Returns a string value of the given length with with occurences definition - e.g.
		/// a set flag in resultMustMatchCharacters makes sure, that at least one character
		/// of the corresponding character set is contained
		/// </summary>
		/// <param name="minLength"></param>
		/// <param name="maxLength"></param>
		/// <param name="mustMatchMax"></param>
		/// <param name="includingChars"></param>
		/// <param name="resultMustMatchCharacters"></param>
		/// <returns></returns>
		public static string GetString(int minLength, int maxLength, bool mustMatchMax, int includingChars, int resultMustMatchCharacters)
		{
			string toReturn;
			toReturn = string.Empty;
			
			if(minLength > 0)
			{
				// Holds all valid chars
				string chars = string.Empty;

				// tempHolds all including chars booleans
				bool[] includingCharsBuffer = new bool[3];				
				
				// Holds all characters that the generated string must match
				// for FirstCharacterLetter e.g. the first symbol of the generated
				// String will be a letter
				bool[] matchCharacters = new bool[3];				

				// Used for checking the clause beginning with ### MUST_CONTAIN_CHARACTERS ###
				// if this is false, the corresponding characters must be found, otherwise
				// the whole procedure repeats
				bool mustContainCharactersApplies = false;

				// holds the count of all matching flags
				int matchCount = 0;
				
				// Evaluates includingChars flag and resultMustMatchCharacters flag
				for(int i = 0; i < includingCharsBuffer.Length; i++)
				{					
					includingCharsBuffer[i] = Convert.ToBoolean(includingChars % 2);
					matchCharacters[i] = Convert.ToBoolean(resultMustMatchCharacters % 2);
					
					includingChars >>= 1;
					resultMustMatchCharacters >>= 1;
					
					// Counts the amount of matching flags for further validations
					if(matchCharacters[i])
					{
						matchCount++;
					}
				}
				
				// Validates includingChars / matchingChars flag - if ### MUST_CONTAIN_CHARACTERS ### is set
				// the corresponding ### INCLUDE_CHARACTERS ### flag must be set, too
				for(int i = 0; i < includingCharsBuffer.Length; i++)
				{
					// If the includingCharsFlag number (i) is false and the corresponding matching flag is true
					// throw exception
					if(!includingCharsBuffer[i] && matchCharacters[i])
					{
						throw new ArgumentException("Cannot continue operation, because of mustContainCharacters flag number " + (i + 1) + " is set and the corresponing includingChars flag is not set. Plese make sure, that the flags are matching");
					}
				}

				// If the maxLength is smaller than the total amount of matching flags - this is not possible
				// because of we can only validate if maxLength is at least of equals size
				if(maxLength < matchCount)
				{
					throw new ArgumentException("Cannot continue operation, because of max length is set to [" + maxLength + "] and is smaller than matchingCharacters count [" + matchCount + "]. Please make sure, that maxLength is at least equals matchingCharacters count");					
				}
				
				// Add a-z and A-Z 
				if(includingCharsBuffer[0])
				{
					chars = GlobalConstants.ASCII_LETTERS;
				}
				// Add 1-9 
				if(includingCharsBuffer[1])
				{
					chars += GlobalConstants.NUMBERS;
				}
				// Adds special characters 
				if(includingCharsBuffer[2])
				{
					chars += GlobalConstants.SPECIAL_CHARS;
				}

				// Generate number with maxLength
				while(!mustContainCharactersApplies)
				{
					int count = int.MinValue;

					//If the mustMatchMax argument passed is true as well, then simply
					// take the maximum value
					if(mustMatchMax)
					{
						count = maxLength;
					}
					// Otherwise generate a random number as count
					else
					{
						count = GetNumber(minLength, maxLength);
					}
								
					// Takes the selected count
					for(int i = 0; i < count; i++)
					{
						// Simply get any number in the range of the given characters
						int rand = GetNumber(0, chars.Length - 1);
					
						// Adds the found character to the reutlining string
						// The index value rand has to be smaller than chars.Length - 1
						// this is because the string starts with 0, so -1 handles this
						toReturn += chars[rand];
					}

					// Evaluates the match flags and checks if in the generated
					// string there are matching characters for each flag - 
					// if yes, then stop, otherwise generate again
					for(int i = 0; i < matchCharacters.Length; i++)
					{
						// If the specified flag is true
						if(matchCharacters[i])
						{							
							string matchCharactersString = string.Empty;

							// If first index, the value should be in ASCII letters
							if(i == 0)
							{
								matchCharactersString = GlobalConstants.ASCII_LETTERS;
							}
							// If the second index, should contain a number
							else if(i == 1)
							{
								matchCharactersString = GlobalConstants.NUMBERS;
							}
							// Otherwise its for sure a special char
							else
							{
								matchCharactersString = GlobalConstants.SPECIAL_CHARS;
							}

							// If the generated word does not contain any of the specified chars
							// break out of the loop and try again
							if(!HasMatchingCharacter(toReturn, matchCharactersString))
							{
								break;
							}						
						}
				
						// If the generated value has at least one of each required
						// match character set
						if(i + 1 == matchCharacters.Length)
						{
							mustContainCharactersApplies = true;
						}
					}				

					// If mustContainCharacterApplies is false the value generated
					// does not fulfill the requirements ( at least one character of 
					// int flag), so generate new value
					if(!mustContainCharactersApplies)
					{
						// Reset toReturn
						toReturn = string.Empty;
					}
				}
			}
			
			return toReturn;
		}

		/// <summary>
		/// Retruns true if in the matchingString String at least one occurence of the 
		/// validCharacters string was found  by calling string.indexOf(char c)
		/// </summary>
		/// <param name="matchingString"></param>
		/// <param name="validCharacters"></param>
		/// <returns></returns>
		private static bool HasMatchingCharacter(string matchingString, string validCharacters)
		{
			bool toReturn = false;
			if(ValueUtil.IsNotEmptyOrDefault(matchingString, validCharacters))
			{
				for(int i = 0; i < validCharacters.Length; i++)
				{
					// If the given char is a part of string, break the loop
					// and return true
					if(matchingString.IndexOf(validCharacters[i]) != -1)
					{
						toReturn = true;
						break;
					}
				}
			}

			return toReturn;
		}

		/// <summary>
		/// Returns true or false considering a 50:50
		/// </summary>
		/// <returns></returns>
		public static bool GetBool()
		{
			return (RandomUtil.GetNumber(0, 1) == 1) ? true : false;
		}

		
		#endregion
	}
}
