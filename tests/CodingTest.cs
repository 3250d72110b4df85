/*
 * Checks that every Encode overload pairs with the matching Decode overload, that the date and
 * length flag change the encoded output, and how bad input and a missing codec file fail. The last
 * test empties a private static cache through reflection and switches the current directory, and
 * it restores both in finally so later tests reload normally.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;
using Util;

namespace Tests
{
	public class CodingTest
	{
		private const string PLAIN = "Secret 4711 äÖ€ ({[/\\]}) ~ß?";
		/// <summary>
		/// Fixed date handed to the date overloads; Decode must receive the same date to get the
		/// input back.
		/// </summary>
		private static readonly DateTime OTHER_DATE = new DateTime(2012, 3, 17);

		[Test]
		public void EveryEncodeAndDecodeFormRoundTrips()
		{
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.Encode(PLAIN)));
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.Encode(PLAIN, true), true));
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.Encode(PLAIN, OTHER_DATE), OTHER_DATE));
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.Encode(PLAIN, OTHER_DATE, true), OTHER_DATE, true));
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.EncodeToday(PLAIN), DateTime.Today));
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.EncodeToday(PLAIN, true), DateTime.Today, true));
			// Encoding with DateTime.MinValue decodes with the date-less Decode overload.
			Assert.AreEqual(PLAIN, Coding.Decode(Coding.Encode(PLAIN, DateTime.MinValue)));
		}

		[Test]
		public void EncodedValueHidesTheInputAndOnlyMatchingLengthKeepsItsLength()
		{
			string encoded = Coding.Encode(PLAIN, true);
			Assert.AreNotEqual(PLAIN, encoded);
			// With the flag set, the encoded text is exactly as long as the input; without it, the
			// result grows.
			Assert.AreEqual(PLAIN.Length, encoded.Length);
			Assert.Greater(Coding.Encode(PLAIN).Length, PLAIN.Length);
		}

		[Test]
		public void DecodingOnAnotherDateDoesNotGiveTheInputBack()
		{
			string encoded = Coding.Encode(PLAIN, OTHER_DATE, true);
			Assert.AreNotEqual(PLAIN, Coding.Decode(encoded, OTHER_DATE.AddDays(1), true));
		}

		[Test]
		public void EmptyInputAndForeignCharactersAreRejected()
		{
			Assert.Throws<ArgumentException>(() => Coding.Encode(string.Empty));
			Assert.Throws<ArgumentException>(() => Coding.Decode(null));
			// A tab character falls outside the accepted character set and is refused with
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => Coding.Encode("tab\there"));
		}

		[Test]
		public void MissingCodecFileThrowsIOException()
		{
			// CODES is a private static field, and setting it to null makes the next call load the
			// codec again.
			FieldInfo codes = typeof(Coding).GetField("CODES", BindingFlags.NonPublic | BindingFlags.Static);
			string home = Directory.GetCurrentDirectory();
			string empty = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(empty);
			try
			{
				codes.SetValue(null, null);
				Directory.SetCurrentDirectory(empty);
				// With the cache empty and an empty current directory, loading fails with
				// IOException.
				Assert.Throws<IOException>(() => Coding.Encode(PLAIN));
			}
			finally
			{
				Directory.SetCurrentDirectory(home);
				// Clearing the cache again keeps the state this test set up from reaching later
				// tests.
				codes.SetValue(null, null);
				Directory.Delete(empty);
			}
		}
	}
}
