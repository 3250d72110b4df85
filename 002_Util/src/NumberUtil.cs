#region Using Directives

using System;
using System.Globalization;

#endregion

namespace Util
{
	public class NumberUtil
	{
		/// <summary>
		/// Checks if the string passed is an integer or not
		/// </summary>
		/// <param name="value">The value to check</param>
		/// <returns>Returns true if the string passed is an integer, otherwise false</returns>
		public static bool IsInteger(string value)
		{
			bool result = false;

			if (ValueUtil.IsNotEmptyOrDefault(value))
			{
				int number = Int32.MinValue;

				if (int.TryParse(value, out number))
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Checks if the string passed is a positive integer (greater than 0) or not
		/// </summary>
		/// <param name="value">The value to check</param>
		/// <returns>Returns true if the string passed is a positive integer, otherwise false</returns>
		public static bool IsPositiveInteger(string value)
		{
			bool result = false;

			if (IsIntegerGreaterEquals0(value))
			{
				if (!(Convert.ToInt32(value) == 0))
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Strips out an integer from a string, which is not an integer, excluding
		/// leading 0, which means that any leading 0 will be interpreted as an integer
		/// </summary>
		/// <param name="value">The string to strip out an integer from</param>
		/// <returns>The extract integer from the parameter 'string'</returns>
		public static int StripInteger(string value)
		{
			int result = int.MinValue;

			if (ValueUtil.IsNotEmptyOrDefault(value))
			{
				string numberPart = string.Empty;

				for (int i = 0; i < value.Length; i++)
				{
					char cur = value[i];

					if (NumberUtil.IsInteger(cur.ToString()))
					{
						numberPart = numberPart + cur;
					}
					else if (ValueUtil.IsEmptyOrDefault(numberPart) && cur == '-')
					{
						numberPart = "-";
					}
				}

				if (ValueUtil.IsNotEmptyOrDefault(numberPart)
					&& !numberPart.Equals("-"))
				{
					result = Convert.ToInt32(numberPart);
				}
			}

			return result;
		}

		/// <summary>
		/// Checks if the string passed is an integer and if that number is in between the min 
		/// and max values passed
		/// </summary>
		/// <param name="value">The string to check</param>
		/// <param name="min">The minimum value allowed inclusive</param>
		/// <param name="max">The maximum value allowed inclusive</param>
		/// <returns>True if the 'string' is an integer and in between the 'min' and 'max' arguments,
		/// otherwise false</returns>
		/// <exception cref="ArgumentException">Bubbled up from #IsInteger(string) if a ArgumentException
		/// occurs seeking for an integer there</exception>
		public static bool IsMinMaxInteger(string value, int min, int max)
		{
			bool result = false;

			try
			{
				if (min > max)
				{
					throw new ArgumentException(String.Format("Parameter min '{0}' " +
						"is greater than parameter max '{1}'", min, max));
				}

				if (NumberUtil.IsInteger(value))
				{
					int number = Convert.ToInt32(value);

					if (number >= min && number <= max)
					{
						result = true;
					}
				}
				else
				{
					throw new ArgumentException(String.Format("Parameter value '{0}' is not an integer value",
						value));
				}
			}
			catch (ArgumentException)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Checks if the string is an integer and that number is greater than or equal to 0.
		/// Otherwise false is returned
		/// </summary>
		/// <param name="value">The string to check</param>
		/// <returns>True if the 'string' passed is an integer and the integer is greater than
		/// or equal to 0, otherwise false</returns>
		public static bool IsIntegerGreaterEquals0(string value)
		{
			bool result = false;

			if (IsInteger(value))
			{
				int number = Convert.ToInt32(value);

				if (number >= 0)
				{
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Gets the greatest common denominator from two integers passed
		/// </summary>
		/// <param name="numerator">The numerator to find the greatest denominator from</param>
		/// <param name="denomiator">The denomiator to find the greatest denominator from</param>
		/// <returns>The greatest common denominator, if any</returns>
		/// <exception cref="ArgumentException">Thrown if the 'numerator' and / or 'denomiator'
		/// parameters was passed with value 0 (zero)</exception>
		public static int GetGreatestCommonDenominator(int numerator, int denomiator)
		{
			int result = Int32.MinValue;

			try
			{
				if (numerator != 0 && denomiator != 0)
				{
					numerator = Math.Abs(numerator);
					denomiator = Math.Abs(denomiator);

					// walking from the top, total #numerator iterations
					for (int i = numerator; i > 0; i--)
					{
						if (numerator % i == 0 && denomiator % i == 0)
						{
							result = i;
							break;
						}
					}
				}
				else
				{
					throw new ArgumentException("Parameter numerator and / or " +
						"denominator was passed with value 0");
				}
			}
			catch (ArgumentException)
			{
				throw;
			}

			return result;
		}

		/// <summary>
		/// Checks if a number is unformatted number. An unformatted number is a number with
		/// having some characteristics:
		/// i) The number contains not any thousand separator character
		/// ii) The number is a positive number
		/// iii) The number does not contain any currency symbol
		/// </summary>
		/// <param name="value">The string to check. Do not uses numbers are the result
		/// constellations of this method are dependent uppon the culture</param>
		/// <returns>True if the 'value' passed contains an unformatted number</returns>
		public static bool isUnformattedNumber(string value)
		{
			bool result = false;

			try
			{
				if (value != null)
				{
					Convert.ToDecimal(value);

					int index = value.IndexOf(',');

					if (index == -1)
					{
						result = true;
					}
				}
			}
			catch (FormatException)
			{
			}

			return result;
		}

		/// <summary>
		/// Checks if a decimal has more decimal places than than the value of 'places' allow
		/// </summary>
		/// <param name="number">The number to check</param>
		/// <param name="places">The maximum number decimal the number must not exceed</param>
		public static bool HasMoreDecimalPlaces(decimal number, int places)
		{
			bool result = false;

			try
			{
				if (places >= 0)
				{
					string value = number.ToString(CultureInfo.InvariantCulture);
					int index = value.IndexOf(".");

					if (index != -1)
					{
						int actualDecimalPlaces = (value.Length - index) - 1;

						if (actualDecimalPlaces > places)
						{
							result = true;
						}
					}
				}
				else
				{
					throw new ArgumentException("Parameter places [" + places + "] was " +
						"passed smaller than 0");
				}
			}
			catch (ArgumentException)
			{
				throw;
			}

			return result;
		}
	}
}
