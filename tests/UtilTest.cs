/*
 * Covers the static helpers in Util one class per test, each test checking normal results and the
 * argument checks that throw ArgumentException. A random temp folder is created before and deleted
 * after each test for helpers that touch files. Item and Order form a small object graph, built
 * fresh by NewOrder, for the reflection and serialization checks. Some tests depend on the test
 * assembly's own config file and string resources, and one depends on MSBuild being runnable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using NUnit.Framework;
using Util;

namespace Tests
{
	/// <summary>
	/// Marked serializable for the binary round trip. Public setters and a parameterless
	/// constructor also let XmlSerializer rebuild it.
	/// </summary>
	[Serializable]
	public class Item
	{
		public string Name { get; set; }
	}

	[Serializable]
	public class Order
	{
		public string Name { get; set; }
		public Item Main { get; set; }
		public List<Item> Items { get; set; }
	}

	public class UtilTest
	{
		/// <summary>
		/// Per-test scratch folder, created in SetUp and deleted recursively in TearDown.
		/// </summary>
		private string dir;

		[SetUp]
		public void CreateDirectory()
		{
			dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void DeleteDirectory()
		{
			Directory.Delete(dir, true);
		}

		private static Order NewOrder()
		{
			return new Order { Name = "o1", Main = new Item { Name = "main" },
				Items = new List<Item> { new Item { Name = "first" }, new Item { Name = "second" } } };
		}

		[Test]
		public void ArrayUtilTurnsIntsIntoStrings()
		{
			CollectionAssert.AreEqual(new[] { "1", "-2" }, ArrayUtil.IntValuesToString(new[] { 1, -2 }));
			// An empty array yields null rather than an empty array.
			Assert.IsNull(ArrayUtil.IntValuesToString(new int[0]));
			IList<string> to = new List<string>();
			ArrayUtil.MapArrayValuesToStringList(to, new[] { "a", "b" });
			CollectionAssert.AreEqual(new[] { "a", "b" }, to);
		}

		[Test]
		public void ClassUtilBuildsNamesAndEscapesKeywords()
		{
			Assert.AreEqual("OrderItem", ClassUtil.ConvertToClassName("order_item"));
			// An underscore with nothing after it is kept, while "order_item" shows inner
			// underscores being dropped and the next letter capitalised.
			Assert.AreEqual("A_", ClassUtil.ConvertToClassName("a_"));
			// C# keywords get a trailing underscore so that the result is a legal identifier.
			Assert.AreEqual("Class_", ClassUtil.ConvertToClassName("class"));
			// The separator is given explicitly, and a variable name starts in lower case.
			Assert.AreEqual("orderItem", ClassUtil.ConvertToVariableName("order-item", '-'));
			Assert.AreEqual("int_", ClassUtil.ConvertToVariableName("int"));
			Assert.IsTrue(ClassUtil.IsValidCSharpIdentifier("_ok1"));
			Assert.IsFalse(ClassUtil.IsValidCSharpIdentifier("1abc"));
			// Keywords are refused as identifiers even though their characters are legal.
			Assert.IsFalse(ClassUtil.IsValidCSharpIdentifier("abstract"));
		}

		[Test]
		public void ConfigurationUtilReadsTheAppConfigAndAMappedFile()
		{
			// Reads the test assembly's own config, which must define greeting and the main
			// connection string.
			Assert.AreEqual("hello", ConfigurationUtil.GetTrimmedValue("greeting"));
			Assert.AreEqual("server=db;uid=u;pwd=p;database=shop", ConfigurationUtil.GetConnectionStringSettings("main").ConnectionString);
			string file = Path.Combine(dir, "mapped.config");
			File.WriteAllText(file, "<configuration><appSettings><add key=\"k\" value=\" v \" /></appSettings>"
				+ "<connectionStrings><add name=\"c\" connectionString=\"s\" /></connectionStrings></configuration>");
			// The mapped file overload trims " v " to "v".
			Assert.AreEqual("v", ConfigurationUtil.GetTrimmedValue("k", file));
			Assert.AreEqual("s", ConfigurationUtil.GetConnectionStringSettings("c", file).ConnectionString);
			// A missing connection string gives null, unlike a missing app setting, which throws.
			Assert.IsNull(ConfigurationUtil.GetConnectionStringSettings("none", file));
		}

		[Test]
		public void ConfigurationUtilRejectsMissingBlankAndUnnamedValues()
		{
			Assert.Throws<ArgumentException>(() => ConfigurationUtil.GetTrimmedValue("missing"));
			// A key whose value is blank is refused like a missing one.
			Assert.Throws<ArgumentException>(() => ConfigurationUtil.GetTrimmedValue("blank"));
			Assert.Throws<ArgumentException>(() => ConfigurationUtil.GetTrimmedValue(""));
			Assert.Throws<ArgumentException>(() => ConfigurationUtil.GetTrimmedValue("k", ""));
			Assert.Throws<ArgumentException>(() => ConfigurationUtil.GetSection("s", null));
		}

		[Test]
		public void DataTableUtilReadsColumnsAsStrings()
		{
			DataTable table = new DataTable();
			table.Columns.Add("n", typeof(int));
			table.Columns.Add("s", typeof(string));
			table.Rows.Add(5, DBNull.Value);
			Assert.AreEqual("5", DataTableUtil.GetString("n", table.Rows[0]));
			// DBNull reads as an empty string, and an unknown column or null row throws.
			Assert.AreEqual(string.Empty, DataTableUtil.GetString("s", table.Rows[0]));
			Assert.Throws<ArgumentException>(() => DataTableUtil.GetString("x", table.Rows[0]));
			Assert.Throws<ArgumentException>(() => DataTableUtil.GetString("n", null));
		}

		[Test]
		public void DateUtilMeasuresTheTimeSinceAStart()
		{
			TimeSpan span = DateUtil.GetTimeSpanForNow(DateTime.Now.AddHours(-1));
			// The range allows for time passing between the two DateTime.Now calls.
			Assert.That(span.TotalMinutes, Is.InRange(59.9, 61));
			// FORMAT_ISO_8601 is a date pattern giving year, month and day joined by hyphens.
			Assert.AreEqual("2020-05-04", new DateTime(2020, 5, 4).ToString(DateUtil.FORMAT_ISO_8601));
		}

		[Test]
		public void DictionaryUtilFindsPositionsAndJoinsValues()
		{
			Dictionary<string, int> d = new Dictionary<string, int> { { "a", 1 }, { "b", 2 } };
			Assert.AreEqual(1, DictionaryUtil.GetKeyIndex("b", d));
			Assert.AreEqual(0, DictionaryUtil.GetValueIndex(1, d));
			// An absent key yields int.MinValue instead of -1.
			Assert.AreEqual(int.MinValue, DictionaryUtil.GetKeyIndex("z", d));
			// Values are joined without a separator: 1 and 2 give "12".
			Assert.AreEqual("12", DictionaryUtil.GetValues(d));
			Assert.Throws<ArgumentException>(() => DictionaryUtil.GetValues<string, int>(null));
		}

		[Test]
		public void ExceptionUtilWalksTheInnerExceptions()
		{
			Exception ex = new InvalidOperationException("outer", new ArgumentException("inner"));
			// Messages run from outer to inner exception, joined by " - ".
			Assert.AreEqual("outer - inner", ExceptionUtil.GetAllExceptionMessages(ex));
			StringAssert.Contains("ArgumentException inner", ExceptionUtil.GetFullStackTrace(ex));
			Assert.AreEqual(string.Empty, ExceptionUtil.GetAllExceptionMessages(null));
		}

		[Test]
		public void ExchangeContextKeepsTheUserInItsIdentifier()
		{
			ExchangeContext context = new ExchangeContext(42);
			// The identifier begins with the user id followed by " |-| ".
			StringAssert.StartsWith("42 |-| ", context.Identifier);
			// The constructor taking an identifier and true parses the user id back out of it.
			Assert.AreEqual("42", new ExchangeContext(context.Identifier, true).UserId);
			// Validate returns null for a valid context and a list of messages otherwise.
			Assert.IsNull(ExchangeContext.Validate(context));
			Assert.IsNull(ExchangeContext.Validate(ExchangeContext.GetLazyDefault()));
			// A null user id and a null context both fail, each with its own message as the first
			// entry.
			StringAssert.EndsWith("Cannot find mandatory UserId", ExchangeContext.Validate(new ExchangeContext(null))[0]);
			StringAssert.EndsWith("Object is null", ExchangeContext.Validate(null)[0]);
		}

		[Test]
		public void GlobalizationUtilCachesCultures()
		{
			// GetCultureInstance hands out the cached instance for a known name.
			Assert.AreSame(GlobalizationUtil.GERMAN_CULTURE, GlobalizationUtil.GetCultureInstance("de-DE"));
			Assert.AreEqual("en-US", GlobalizationUtil.GetDefaultCulture().Name);
			// FRENCH_CULTURE_NEW is a separate instance from FRENCH_CULTURE.
			Assert.AreNotSame(GlobalizationUtil.FRENCH_CULTURE, GlobalizationUtil.FRENCH_CULTURE_NEW);
			// An unknown culture name lets CultureNotFoundException through instead of mapping it.
			Assert.Throws<CultureNotFoundException>(() => GlobalizationUtil.GetCultureInstance("no-such-culture-x"));
		}

		[Test]
		public void IOUtilReplacesFindsCopiesAndDeletes()
		{
			string source = Path.Combine(dir, "src");
			Directory.CreateDirectory(Path.Combine(source, "sub"));
			string file = Path.Combine(source, "sub", "a.txt");
			File.WriteAllText(file, "Hello NAME, bye NAME");
			// Every occurrence is replaced, not just the first.
			IOUtil.ReplaceInFile(file, "NAME", "Ann");
			Assert.AreEqual("Hello Ann, bye Ann", File.ReadAllText(file));
			// The pattern is matched against file names in the given folder.
			Assert.AreEqual("a.txt", IOUtil.GetFileByExpression(Path.Combine(source, "sub"), @"^a\.t").Name);
			Assert.IsFalse(IOUtil.ExistsByExpression(Path.Combine(source, "sub"), "^b"));
			string copy = Path.Combine(dir, "copy");
			// CopyDirectory copies subfolders as well, as the nested file shows.
			IOUtil.CopyDirectory(source, copy);
			Assert.IsTrue(File.Exists(Path.Combine(copy, "sub", "a.txt")));
			Assert.IsTrue(IOUtil.DeleteFile(Path.Combine(copy, "sub", "a.txt")));
			// DeleteDirectory reports success with true, and the folder is gone afterwards.
			Assert.IsTrue(IOUtil.DeleteDirectory(copy));
			Assert.IsFalse(Directory.Exists(copy));
		}

		[Test]
		public void IOUtilRejectsEmptyPaths()
		{
			Assert.Throws<ArgumentException>(() => IOUtil.GetFileByExpression("", "x"));
			Assert.Throws<ArgumentException>(() => IOUtil.GetFileByExpression(dir, ""));
			Assert.Throws<ArgumentException>(() => IOUtil.ReplaceInFile("", new Dictionary<string, string>()));
			Assert.Throws<ArgumentException>(() => IOUtil.CopyDirectory("", dir));
			Assert.Throws<ArgumentException>(() => IOUtil.DeleteFiles(null));
		}

		[Test]
		public void ListUtilAddsJoinsAndMerges()
		{
			// With null as the target list, a new list is created and returned.
			List<string> added = ListUtil.AddListEntries(null, new List<string> { "a", "b" });
			Assert.AreEqual("a;b", ListUtil.GetSeparatedValues(added, ";"));
			IList<string> merged = ListUtil.Merge<string>(added);
			CollectionAssert.AreEquivalent(new[] { "a", "b" }, merged);
			// Merge empties the list it reads from: its count is 0 afterwards.
			Assert.AreEqual(0, added.Count);
		}

		[Test]
		public void MailUtilChecksAddresses()
		{
			Assert.IsTrue(MailUtil.IsValidMail("first.last@example.com"));
			// A domain given as a bracketed IP literal is accepted.
			Assert.IsTrue(MailUtil.IsValidMail("a@[10.0.0.1]"));
			Assert.IsFalse(MailUtil.IsValidMail("no-at-sign.com"));
			Assert.IsFalse(MailUtil.IsValidMail(""));
		}

		[Test]
		public void NumberUtilParsesAndChecksNumbers()
		{
			Assert.IsTrue(NumberUtil.IsInteger("-12"));
			Assert.IsFalse(NumberUtil.IsPositiveInteger("0"));
			// Only digits and the minus sign are kept: "a-12b3" gives -123. A lone "-" gives
			// int.MinValue.
			Assert.AreEqual(-123, NumberUtil.StripInteger("a-12b3"));
			Assert.AreEqual(int.MinValue, NumberUtil.StripInteger("-"));
			// Both bounds are inclusive: 5 passes for the range 1 to 5.
			Assert.IsTrue(NumberUtil.IsMinMaxInteger("5", 1, 5));
			// Signs are ignored: -12 and 18 give 6, and a zero argument throws.
			Assert.AreEqual(6, NumberUtil.GetGreatestCommonDenominator(-12, 18));
			// 1.125 has three decimal places, which is more than 2, while 1.12 has exactly 2.
			Assert.IsTrue(NumberUtil.HasMoreDecimalPlaces(1.125m, 2));
			Assert.IsFalse(NumberUtil.HasMoreDecimalPlaces(1.12m, 2));
		}

		[Test]
		public void NumberUtilRejectsBadArguments()
		{
			// A minimum above the maximum and a non-numeric value are both refused.
			Assert.Throws<ArgumentException>(() => NumberUtil.IsMinMaxInteger("5", 6, 1));
			Assert.Throws<ArgumentException>(() => NumberUtil.IsMinMaxInteger("x", 1, 6));
			Assert.Throws<ArgumentException>(() => NumberUtil.GetGreatestCommonDenominator(0, 3));
			Assert.Throws<ArgumentException>(() => NumberUtil.HasMoreDecimalPlaces(1m, -1));
		}

		[Test]
		public void ProcessUtilSeesNoSecondInstance()
		{
			Assert.IsFalse(ProcessUtil.IsApplicationAlreadyRunning());
		}

		[Test]
		public void ProjectUtilCompilesAProjectFile()
		{
			// Shared start of a minimal MSBuild project with a Build target. The broken variant
			// adds an Error task so that the build fails.
			string head = "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\" DefaultTargets=\"Build\"><Target Name=\"Build\">";
			string valid = Path.Combine(dir, "valid.proj");
			File.WriteAllText(valid, head + "<Message Text=\"fine\" /></Target></Project>");
			Assert.IsNull(ProjectUtil.Compile(valid));
			string broken = Path.Combine(dir, "broken.proj");
			File.WriteAllText(broken, head + "<Error Text=\"broken on purpose\" /></Target></Project>");
			// On failure, Compile returns the build log lines, which must contain the Error text.
			IList<string> log = ProjectUtil.Compile(broken);
			Assert.That(string.Join("\n", log), Does.Contain("broken on purpose"));
			// No compile.log file may be left in the current directory.
			Assert.IsFalse(File.Exists("compile.log"));
			Assert.Throws<ArgumentException>(() => ProjectUtil.Compile(""));
		}

		[Test]
		public void PropertyUtilParsesKeyValueLines()
		{
			string file = Path.Combine(dir, "a.properties");
			// Spaces around keys and values are trimmed.
			File.WriteAllLines(file, new[] { " NAME = PETER ", "city=Bern" });
			IList<PropertyKeyValue> values = PropertyUtil.ParseFile(file);
			Assert.AreEqual("PETER", PropertyUtil.GetValue(values, "NAME"));
			// The third argument true makes the key lookup ignore case. By default it is
			// case-sensitive, so "CITY" misses and returns an empty string.
			Assert.AreEqual("Bern", PropertyUtil.GetValue(values, "CITY", true));
			Assert.AreEqual(string.Empty, PropertyUtil.GetValue(values, "CITY"));
			// Keys and values keep their file order and are joined with the given separator.
			Assert.AreEqual("NAME;city", PropertyUtil.GetKeys(values, ";"));
			Assert.AreEqual("PETER;Bern", PropertyUtil.GetValues(values, ";"));
			Assert.AreEqual("KEY[NAME] - VALUE[PETER]", values[0].ToString());
		}

		[Test]
		public void PropertyUtilRejectsBadLinesAndArguments()
		{
			// A line with more than one "=" or with none is refused.
			Assert.Throws<ArgumentException>(() => PropertyUtil.Parse("A=B=C"));
			Assert.Throws<ArgumentException>(() => PropertyUtil.Parse("A"));
			Assert.Throws<ArgumentException>(() => PropertyUtil.Parse(""));
			Assert.Throws<ArgumentException>(() => PropertyUtil.ParseFile(Path.Combine(dir, "none")));
			Assert.Throws<ArgumentException>(() => PropertyUtil.GetValue(new List<PropertyKeyValue>(), ""));
			Assert.Throws<ArgumentException>(() => PropertyUtil.GetKeys(null, ";"));
		}

		[Test]
		public void RandomUtilStaysInRangeAndHonoursCharacterFlags()
		{
			for (int i = 0; i < 50; i++)
			{
				Assert.That(RandomUtil.GetNumber(1, 3), Is.InRange(1, 3));
				// Length 3 from letters and digits, with the number flag as the required set. The
				// pattern checks that at least one digit appears.
				string value = RandomUtil.GetString(3, true, GlobalConstants.CHAR_FLAG_ASCII | GlobalConstants.CHAR_FLAG_NUMBER, GlobalConstants.CHAR_FLAG_NUMBER);
				Assert.AreEqual(3, value.Length);
				Assert.That(value, Does.Match("^[A-Za-z0-9]*[0-9][A-Za-z0-9]*$"));
			}
			Assert.Throws<ArgumentException>(() => RandomUtil.GetNumber(2, 1));
			// A required flag that is not in the allowed flags is refused.
			Assert.Throws<ArgumentException>(() => RandomUtil.GetString(3, true, GlobalConstants.CHAR_FLAG_ASCII, GlobalConstants.CHAR_FLAG_NUMBER));
			Assert.Throws<ArgumentException>(() => RandomUtil.GetString(1, true, 7, 3));
		}

		[Test]
		public void ReflectionUtilReadsPlainAndIndexedPaths()
		{
			Order order = NewOrder();
			// Dots walk nested properties, and [1] indexes into a list property.
			Assert.AreEqual("main", ReflectionUtil.GetPropteryValue(order, "Main.Name"));
			Assert.AreEqual("second", ReflectionUtil.GetPropteryValue(order, "Items[1].Name"));
			Assert.Throws<ArgumentException>(() => ReflectionUtil.GetPropteryValue(order, "Main.Unknown"));
			Assert.Throws<ArgumentException>(() => ReflectionUtil.GetPropteryValue(null, "Name"));
		}

		[Test]
		public void ReflectionUtilSetsWhatItThenReads()
		{
			Order order = NewOrder();
			ReflectionUtil.SetPropteryValue(order, "Items[1].Name", "changed");
			Assert.AreEqual("changed", ReflectionUtil.GetPropteryValue(order, "Items[1].Name"));
			// A non-numeric index and a null value are refused.
			Assert.Throws<ArgumentException>(() => ReflectionUtil.SetPropteryValue(order, "Items[x].Name", "y"));
			Assert.Throws<ArgumentException>(() => ReflectionUtil.SetPropteryValue(order, "Name", null));
		}

		[Test]
		public void RegexUtilCollectsGroupsOfAllMatches()
		{
			// Each match contributes all its groups in order: the outer ${a}, then the inner a.
			CollectionAssert.AreEqual(new[] { "${a}", "a", "${b}", "b" }, RegexUtil.GetMatchingGroupValues(@"(\$\{([^{}]+)\})", "x ${a} y ${b}"));
			// The options are passed on to the regex, so IgnoreCase lets "ID=42" match.
			Assert.AreEqual("42", RegexUtil.GetMatchingGroupValue(@"id=(\d+)", "ID=42", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
			// No match gives an empty string.
			Assert.AreEqual(string.Empty, RegexUtil.GetMatchingGroupValue(@"id=(\d+)", "none"));
			Assert.Throws<ArgumentException>(() => RegexUtil.GetMatchingGroupValues("", null));
		}

		[Test]
		public void ResourceUtilReadsFormatsAndTrimsStrings()
		{
			// Arguments are the resource base name, the assembly name and the key.
			Assert.AreEqual("Welcome {0}", ResourceUtil.GetString("Tests.Strings", "Tests", "welcome"));
			// The object array is formatted into the resource string.
			Assert.AreEqual("Welcome Ann", ResourceUtil.GetString("Tests.Strings", "welcome", new object[] { "Ann" }, "Tests", null, true));
			Assert.Throws<ArgumentException>(() => ResourceUtil.GetString("Tests.Strings", "No.Such.Assembly", "welcome"));
			Assert.Throws<ArgumentException>(() => ResourceUtil.GetString("", "welcome"));
		}

		[Test]
		public void SerializationUtilRoundTripsXmlAndBinary()
		{
			string xml = Path.Combine(dir, "order.xml");
			SerializationUtil.SerializeXml(xml, NewOrder());
			Assert.AreEqual("second", SerializationUtil.DeserializeXml<Order>(xml).Items[1].Name);
			string bin = Path.Combine(dir, "order.bin");
			SerializationUtil.SerializeBinary(bin, NewOrder());
			Assert.AreEqual("main", SerializationUtil.DeserializeBinary<Order>(bin).Main.Name);
		}

		[Test]
		public void SerializationUtilRejectsMissingArguments()
		{
			Assert.Throws<ArgumentException>(() => SerializationUtil.SerializeXml(Path.Combine(dir, "x"), null));
			Assert.Throws<ArgumentException>(() => SerializationUtil.SerializeBinary("", NewOrder()));
			Assert.Throws<ArgumentException>(() => SerializationUtil.DeserializeBinary<Order>(""));
			// A missing file in XML deserialization lets FileNotFoundException through instead of
			// ArgumentException.
			Assert.Throws<FileNotFoundException>(() => SerializationUtil.DeserializeXml<Order>(Path.Combine(dir, "none.xml")));
		}

		[Test]
		public void StringUtilSplitsCutsAndReplaces()
		{
			Assert.AreEqual("value", StringUtil.TrimBy("00value00", '0'));
			// Pairs are split on the given separator and then on "=".
			Assert.AreEqual("b", StringUtil.GetDictionary("x=a;y=b", ';')["y"]);
			Assert.AreEqual("Shop", StringUtil.SubstringLastIndexOf("/", "/home/Shop"));
			// Each part is capitalised and the separator is kept.
			Assert.AreEqual("Foo-Bar", StringUtil.SplitToUpperCase("foo-bar", '-'));
			Assert.AreEqual("AB AB", StringUtil.Replace("1 1", new Dictionary<string, string> { { "1", "AB" } }));
			// Collects the text between each opening and closing marker.
			CollectionAssert.AreEqual(new[] { "a", "b" }, StringUtil.GetPlaceholderValues("x<a>y<b>", "<", ">"));
			Assert.AreEqual("mid", StringUtil.Substring("[mid]", "[", "]"));
			Assert.AreEqual(2, StringUtil.CountFrequency("abab", "ab"));
			Assert.AreEqual("ab", StringUtil.Truncate("abc", 2));
			// Empty entries between adjacent separators are dropped.
			CollectionAssert.AreEqual(new[] { "a", "b" }, StringUtil.Split("a,,b", ","));
			Assert.AreEqual("'x'", StringUtil.Wrap("x", "'"));
			// Breaks at word boundaries within width 8: "one two" fills 7 characters, and "three"
			// moves to a new line.
			Assert.AreEqual("one two" + Environment.NewLine + "three", StringUtil.TruncateText("one two three", 8));
		}

		[Test]
		public void StringUtilRejectsBadArguments()
		{
			// A length of 0 is refused, and so is empty wrapping text.
			Assert.Throws<ArgumentException>(() => StringUtil.Truncate("abc", 0));
			Assert.Throws<ArgumentException>(() => StringUtil.Wrap("", ""));
		}

		[Test]
		public void SystemUtilKnowsKeywordsAndBase64()
		{
			Assert.IsTrue(SystemUtil.IsCSharpKeyword("namespace"));
			// Keyword checks are case-sensitive.
			Assert.IsFalse(SystemUtil.IsCSharpKeyword("Namespace"));
			Assert.AreEqual("w6Q=", SystemUtil.EncodeTo64("ä"));
			Assert.AreEqual("ä", SystemUtil.DecodeFrom64("w6Q="));
		}

		[Test]
		public void ValueUtilTellsEmptyFromSet()
		{
			Assert.IsTrue(ValueUtil.IsEmptyOrDefault(null, ""));
			// True only when every argument is empty; the "x" makes it false.
			Assert.IsFalse(ValueUtil.IsEmptyOrDefault("", "x", null));
			// True when at least one value is set.
			Assert.IsTrue(ValueUtil.IsNotEmptyOrDefault(new[] { null, "x" }));
			Assert.IsTrue(ValueUtil.IsEmptyOrDefaultAfterTrim("  "));
			// DECIMAL_EMPTY uses decimal.MinValue as its "no value" marker.
			Assert.AreEqual(decimal.MinValue, ValueUtil.DECIMAL_EMPTY);
		}
	}
}
