#region Using Directives

using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#endregion

namespace Util
{
	/// <summary>
	/// Provides coding and encoding of strings
	/// </summary>
	public class Coding
	{

		/// <summary>
		/// Constructs a instance of type Coding
		/// </summary>
		public Coding()
		{
		}

		/// <summary>
		/// The key to identify in the config file which path the codec file is located
		/// </summary>
		public static readonly string CODEC_FILE_KEY = "codec.file";

		/// <summary>
		/// The default path / name of the codec file, if no path is set in the config file
		/// </summary>
		public static readonly string CODEC_FILE = "codec.ser";

		/// <summary>
		/// Contains all possible coding combinations
		/// </summary>
		private static IList<string> CODES = null;

		/// <summary>
		/// The number of generated coding combinations
		/// </summary>
		private static readonly int CODEC_AMOUNT = 500;

		/// <summary>
		/// Error message describing a corrupt codec file
		/// </summary>
		private static readonly string CODEC_FILE_CORRUPTED
			= "Codec file seems to be corrupted. Do not change this file manually";

		/// <summary>
		/// Default date if no other date found
		/// </summary>
		private static readonly DateTime DATE_DEFAULT = ValueUtil.DATE_DEFAULT;

		/// <summary>
		/// The possible characters, that can be used for encoding and decoding
		/// </summary>
		private static readonly string VALID_CHARS = GlobalConstants.ASCII_LETTERS
			+ GlobalConstants.NUMBERS + GlobalConstants.SPECIAL_CHARS;

		/// <summary>
		/// Encodes a string and overrides a default setting. The encoded string will be the same
		/// number of characters as the string passed
		/// </summary>
		/// <remarks>The default setting is, that the encoded string has added some characters in order to make
		/// encoding more difficult</remarks>
		/// <param name="toEncode">The string to encode</param>
		/// <param name="fromDate">The date to encode from. Each date is a own encode / decode combination</param>
		/// <param name="mustMatchLength">True, if the returned string must match in length the string passed, otherwise if false</param>
		/// <returns>The encoded string</returns>
		public static string Encode(string toEncode, DateTime fromDate, bool mustMatchLength)
		{
			return Coding.DoCoding(toEncode, fromDate, mustMatchLength, true);
		}

		/// <summary>
		/// Encodes a string from a specified day
		/// </summary>
		/// <param name="toEncode">The string to encode</param>
		/// <param name="fromDate">The date to encode from. Each date is a own encode / decode combination</param>
		/// <returns>The encoded string</returns>
		public static string Encode(string toEncode, DateTime fromDate)
		{
			return Coding.DoCoding(toEncode, fromDate, false, true);
		}

		/// <summary>
		/// Encodes a string from the default date ==> DATE_DEFAULT
		/// </summary>
		/// <param name="toEncode">The string to encode</param>
		/// <returns>The encoded string</returns>
		public static string Encode(string toEncode)
		{
			return Coding.DoCoding(toEncode, Coding.DATE_DEFAULT, false, true);
		}

		/// <summary>
		/// Encodes a string from the default date
		/// </summary>
		/// <param name="toEncode">The string to encode</param>
		/// <param name="mustMatchLength">True if the result length must match the length passed. Otherwise false</param>
		/// <returns>The encoded string</returns>
		public static string Encode(string toEncode, bool mustMatchLength)
		{
			return Coding.DoCoding(toEncode, Coding.DATE_DEFAULT, mustMatchLength, true);
		}

		/// <summary>
		/// Encodes a string from todays date
		/// </summary>
		/// <param name="toEncode">The string to encode</param>
		/// <returns>The encoded value</returns>
		public static string EncodeToday(string toEncode)
		{
			return Coding.DoCoding(toEncode, DateTime.Today, false, true);
		}

		/// <summary>
		/// Encodes a string from todays date
		/// </summary>
		/// <param name="toEncode">The string to encode</param>
		/// <param name="mustMatchLength">True if the encoded value must match the same number of characters
		/// as the value passed, otherwise false</param>
		/// <returns>The encoded value</returns>
		public static string EncodeToday(string toEncode, bool mustMatchLength)
		{
			return Coding.DoCoding(toEncode, DateTime.Today, mustMatchLength, true);
		}

		/// <summary>
		/// Decodes a string from a specific date
		/// </summary>
		/// <remarks>Decoding must be done on the same day as it was encoded</remarks>
		/// <param name="toDecode">The string to decode</param>
		/// <param name="decodedAt">The date the encoding / decode should result on</param>
		/// <param name="mustMatchesLength">True if the encoded value must match the same number of characters
		/// as the value passed, otherwise false</param>
		/// <returns>The decoded string</returns>
		public static string Decode(string toDecode, DateTime decodedAt, bool mustMatchesLength)
		{
			return Coding.DoCoding(toDecode, decodedAt, mustMatchesLength, false);
		}

		/// <summary>
		/// Decodes a string
		/// </summary>
		/// <param name="toDecode">The string to decode</param>
		/// <param name="decodedAt">The date the encoding/decode should result on</param>
		/// <returns>The decoded string</returns>
		public static string Decode(string toDecode, DateTime decodedAt)
		{
			return Coding.DoCoding(toDecode, decodedAt, false, false);
		}

		/// <summary>
		/// Decodes a string from date 'DATE_DEFAULT'
		/// </summary>
		/// <param name="toDecode">The string to decode</param>
		/// <returns>The decoded string</returns>
		public static string Decode(string toDecode)
		{
			return Coding.DoCoding(toDecode, Coding.DATE_DEFAULT, false, false);
		}

		/// <summary>
		/// Decodes a string from date 'DATE_DEFAULT'
		/// </summary>
		/// <param name="toDecode">The string to decode</param>
		/// <param name="matchesLength">True if the encoded value must match the same number of characters
		/// as the value passed, otherwise false</param>
		/// <returns>The decoded string</returns>
		public static string Decode(string toDecode, bool matchesLength)
		{
			return Coding.DoCoding(toDecode, Coding.DATE_DEFAULT, matchesLength, false);
		}

		/// <summary>
		/// Performs the actual encode / decode
		/// </summary>
		/// <param name="coder">The string to code</param>
		/// <param name="codedDate">The date will determine which coding scheme is uplifted from the 
		/// codec file</param>
		/// <param name="isLengthMatch">True if the result must match in number of characters as the 
		/// string to code</param>
		/// <param name="isEncode">True if the coder must be encoded, otherwise if false the coder 
		/// will be decoded</param>
		/// <returns>The encoded value</returns>
		private static string DoCoding(string coder, DateTime codedDate,
			bool isLengthMatch, bool isEncode)
		{
			string result = string.Empty;

			if (ValueUtil.IsNotEmptyOrDefault(coder))
			{
				try
				{
					Coding.CheckValidCharacters(coder);
					Coding.InitCodes();

					int codecIndex = Coding.GetCodecIndex(codedDate);

					int inc = codecIndex;

					string codec = Coding.CODES[codecIndex];

					if (isLengthMatch == false && isEncode == false)
					{
						coder = Coding.AdjustCoderNumberFiller(coder, codec, isEncode);
					}

					for (int i = 0; i < coder.Length; i++)
					{
						int startIndex = codec.IndexOf(coder[i]);

						inc = inc + 1;

						int newIndex = startIndex;

						// encode process
						if (isEncode == true)
						{
							for (int j = startIndex; j < inc + startIndex; j++)
							{
								newIndex = newIndex + 1;

								if (newIndex == Coding.VALID_CHARS.Length)
								{
									newIndex = 0;
								}
							}
						}// decode process
						else
						{
							for (int j = inc + startIndex; j > startIndex; j--)
							{
								newIndex = newIndex - 1;

								if (newIndex == -1)
								{
									newIndex = Coding.VALID_CHARS.Length - 1;
								}
							}
						}

						result = result + codec[newIndex];
					}

					if (isLengthMatch == false)
					{
						if (isEncode == true)
						{
							result = Coding.AdjustCoderNumberFiller(result, codec, isEncode);
						}
					}

				}
				catch (ArgumentException)
				{
					throw;
				}
			}
			else
			{
				throw new ArgumentException("Cannot encode / decode an empty value. " +
					"The string to encode / decode was passed null or empty");
			}

			return result;
		}

		/// <summary>
		/// Checks if the string passed contains only valid characters
		/// </summary>
		/// <param name="coder">The string to check</param>
		/// <exception cref="ArgumentException">Thrown if a character is invalid, which means 
		/// if a character is not defined in 'validChar'.
		/// The codec files contains only 'VALID_CHAR' characters</exception>
		private static void CheckValidCharacters(string coder)
		{
			if (ValueUtil.IsNotEmptyOrDefault(coder))
			{
				for (int i = 0; i < coder.Length; i++)
				{
					if (Coding.VALID_CHARS.IndexOf(coder[i]) == -1)
					{
						throw new ArgumentException("Cannot continue processing, " +
							"because of the character [" + coder[i] + "] is not a valid character");
					}
				}
			}
		}

		/// <summary>
		/// Adjusts the coder by adding or removing random numbers in the 'coder'
		/// </summary>
		/// <param name="coder">The string to change</param>
		/// <param name="codec">The coder codec</param>
		/// <param name="isEncode">True if the coder must be encoded, otherwise if false the coder 
		/// will be decoded</param>
		/// <returns>The adjusted string</returns>
		private static string AdjustCoderNumberFiller(string coder, string codec, bool isEncode)
		{
			string newString = coder;

			if (ValueUtil.IsNotEmptyOrDefault(coder, codec))
			{
				int firstNumber = Coding.GetFirstNumber(codec) + 1;

				// if the length is smaller than the FirstNumber then the 
				// String in question cannot have been encoded from this Coding
				// and the decoding result can then not be depended uppon
				if ((isEncode == false) && (coder.Length < firstNumber + 1))
				{
					throw new ArgumentException("Cannot continue operation, because of " +
						"the encoded value [" + coder + "] has never been encoded by the Coding " +
						"framework, the adjusted filler numbers are not suitable");
				}

				for (int i = 1; i <= firstNumber; i++)
				{
					if (i % 2 != 0)
					{
						if (isEncode == true)
						{
							newString = RandomUtil.GetString(1) + newString;
						}
						else
						{
							newString = newString.Substring(1);
						}
					}
					else
					{
						if (isEncode == true)
						{
							newString = newString + RandomUtil.GetString(1);
						}
						else
						{
							newString = newString.Substring(0, newString.Length - 1);
						}
					}
				}
			}

			return newString;
		}

		/// <summary>
		/// Looks for the first integer in a string and returns it.
		/// If no integer is found, Int32.MinValue is returned
		/// </summary>
		/// <param name="codec">The string to seek for an integer</param>
		/// <returns>The integer found. If none found Int32.MinValue is returned</returns>
		private static int GetFirstNumber(string codec)
		{
			int firstNumber = int.MinValue;

			if (ValueUtil.IsNotEmptyOrDefault(codec))
			{
				for (int i = 0; i < codec.Length; i++)
				{
					char cur = codec[i];

					if (NumberUtil.IsInteger(cur.ToString()))
					{
						firstNumber = Convert.ToInt32(codec[i].ToString());
						break;
					}
				}
			}

			return firstNumber;
		}

		/// <summary>
		/// Looks for the index of the codec, which must be uplifted
		/// </summary>
		/// <param name="codingDate">The date to determine the index from</param>
		/// <returns>The index of the codec that will be used for encoding /
		/// decodeing</returns>
		private static int GetCodecIndex(DateTime codingDate)
		{
			if (codingDate.Equals(DateTime.MinValue))
			{
				codingDate = Coding.DATE_DEFAULT;
			}

			int codecIndex = Math.Abs((codingDate.Day + codingDate.Month +
				codingDate.Year) * (codingDate.ToString("dddd").Length +
				codingDate.ToString("MMMM").Length + codingDate.DayOfYear));

			return codecIndex % Coding.CODEC_AMOUNT;
		}

		/// <summary>
		/// Reads the codec file and initializes the static variable 'CODES'
		/// </summary>
		private static void InitCodes()
		{
			if (CODES == null)
			{
				FileStream stream = null;

				try
				{
					string path = ConfigurationManager.AppSettings[Coding.CODEC_FILE_KEY];

					if (ValueUtil.IsEmptyOrDefault(path))
					{
						path = Coding.CODEC_FILE;
					}

					try
					{
						stream = new FileStream(path, FileMode.Open, FileAccess.Read);
					}
					catch (IOException)
					{
						throw new IOException("Cannot load codec file [" + Coding.CODEC_FILE +
							"]. Please copy the file to the excecuting path or point to the" +
							" codec file in the config file, using the key [" +
							Coding.CODEC_FILE_KEY + "]");
					}

					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Binder = new CodecBinder();

					// deserialisizes the codec file, assuming the file is not corrupted
					for (int i = 0; i < Coding.CODEC_AMOUNT; i++)
					{
						if (CODES == null)
						{
							CODES = new List<string>();
						}

						CODES.Add((string) binaryFormatter.Deserialize(stream));
					}

					// checks the file is not corrupted, by checking that no more content
					// is found in the file
					try
					{
						binaryFormatter.Deserialize(stream);
						throw new IOException(Coding.CODEC_FILE_CORRUPTED);
					}
					catch (SerializationException)
					{
						// do nothing as this is ok
					}
					catch (IOException)
					{
						throw;
					}

					// Check the codecs contain the amount of characters as required
					foreach (string codec in Coding.CODES)
					{
						if (codec.Length != Coding.VALID_CHARS.Length)
						{
							throw new IOException(Coding.CODEC_FILE_CORRUPTED);
						}
					}

				}
				catch (IOException)
				{
					throw;
				}
				catch (SerializationException sEx)
				{
					throw new IOException(sEx.Message);
				}
				finally
				{
					if (stream != null)
					{
						stream.Close();
					}
				}
			}
		}

		/// <summary>
		/// Allows only strings to be read from the codec file
		/// </summary>
		private sealed class CodecBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(string).FullName)
				{
					return typeof(string);
				}

				throw new IOException(Coding.CODEC_FILE_CORRUPTED);
			}
		}
	}
}
