/*
 * Exercises the config generator on a template written into a fresh temporary project folder
 * before each test and removed after it. Each test either runs the task object with the template
 * and project home set, or calls the static Build method directly. It then loads the written
 * config with an XmlDocument and checks it by XPath. The template carries a prod flag on its root,
 * paired prod/test attributes, a constants section whose keys fill ${name} placeholders, include
 * groups and a custom wrapper, and the assertions pin down which of these reach the output. SetUp
 * must run first because every test reads the home and template fields.
 */
using System;
using System.IO;
using System.Xml;
using Generator.AppConfig;
using NUnit.Framework;

namespace Tests
{
	public class AppConfigGeneratorTest
	{
		/// <summary>
		/// The {0} slot is filled by string.Format with "true" or "false". Doubled braces such as
		/// ${{host}} come out as ${host}, because single braces would make Format throw a
		/// FormatException. The comments inside constants and appSettings check that comment nodes
		/// pass through processing.
		/// </summary>
		private const string TEMPLATE = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n"
			+ "<configuration prod=\"{0}\">"
			+ "<constants><add key=\"host\" prod.value=\"live\" test.value=\"local\" /><!-- shared --><add key=\"db\" value=\"shop\" /></constants>"
			+ "<appSettings><!-- groups --><all><add key=\"title\" value=\"${{host}}/${{db}} ${{unknown}}\" /></all>"
			+ "<group include=\"SHOP|store\"><add key=\"catalog\" value=\"yes\" /></group>"
			+ "<group include=\"sho\"><add key=\"partial\" value=\"no\" /></group></appSettings>"
			+ "<connectionStrings><add name=\"main\" prod.connectionString=\"p\" test.connectionString=\"t\" /></connectionStrings>"
			+ "<custom><system.web><compilation debug=\"true\" /></system.web></custom>"
			+ "</configuration>";

		/// <summary>
		/// Project folder named Shop inside a random temp directory, which is why the expected
		/// output file is Shop.exe.config.
		/// </summary>
		private string home;
		private string template;

		[SetUp]
		public void CreateProject()
		{
			// The random middle segment keeps each test's project apart, and it is that parent
			// folder that teardown deletes.
			home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Shop");
			// Both output folders exist up front: the default task run writes to Release, while
			// the Debug setting and the direct Build call write to Debug.
			Directory.CreateDirectory(Path.Combine(home, "bin", "Release"));
			Directory.CreateDirectory(Path.Combine(home, "bin", "Debug"));
			template = Path.Combine(home, "App.template.config");
			File.WriteAllText(template, string.Format(TEMPLATE, "true"));
		}

		[TearDown]
		public void DeleteProject()
		{
			// Removes the random parent folder recursively, so the Shop folder and every generated
			// file go with it.
			Directory.Delete(Path.GetDirectoryName(home), true);
		}

		private static XmlElement Load(string file)
		{
			XmlDocument document = new XmlDocument();
			document.Load(file);
			return document.DocumentElement;
		}

		[Test]
		public void TaskWritesTheExeConfigOfTheProject()
		{
			AppConfigGeneratorTask task = new AppConfigGeneratorTask();
			task.QTemplateFile = template;
			task.QProjectHome = home;
			Assert.IsTrue(task.Execute());
			XmlElement configuration = Load(Path.Combine(home, "bin", "Release", "Shop.exe.config"));
			// With prod="true", host takes its prod.value "live" and db takes the plain value
			// "shop", while the placeholder with no matching constant stays as literal text.
			Assert.AreEqual("live/shop ${unknown}", configuration.SelectSingleNode("appSettings/add[@key='title']/@value").Value);
			// The prod attribute used to choose values is stripped from the root element of the
			// output.
			Assert.AreEqual(0, configuration.Attributes.Count);
		}

		[Test]
		public void ExampleProjectRunsTheTaskThroughMSBuild()
		{
			// Climbs four folders up from the test binaries to reach the example project in the
			// repository.
			string example = Path.GetFullPath(Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../examples/Shop"));
			string output = Path.Combine(example, "bin", "Release", "Shop.exe.config");
			// Deleting an earlier output makes sure the file checked below was written by this
			// build.
			if (File.Exists(output))
				File.Delete(output);
			// Compile returns null when the build succeeds and a list of log lines otherwise.
			Assert.IsNull(Util.ProjectUtil.Compile(Path.Combine(example, "build.proj")));
			// Substring(8) skips the first eight characters of the title, so only the remainder is
			// compared.
			Assert.AreEqual("db.example.com", Load(output).SelectSingleNode("appSettings/add[@key='title']/@value").Value.Substring(8));
		}

		[Test]
		public void TaskPicksDebugFolderOrWebConfig()
		{
			AppConfigGeneratorTask task = new AppConfigGeneratorTask();
			task.QTemplateFile = template;
			task.QProjectHome = home;
			// Setting Release to "Debug" sends the output to bin/Debug instead of bin/Release.
			task.Release = "Debug";
			Assert.IsTrue(task.Execute());
			Assert.IsTrue(File.Exists(Path.Combine(home, "bin", "Debug", "Shop.exe.config")));
			// With Web set, the same task writes Web.config in the project root instead of an exe
			// config under bin.
			task.Web = true;
			Assert.IsTrue(task.Execute());
			Assert.IsTrue(File.Exists(Path.Combine(home, "Web.config")));
		}

		[Test]
		public void BuildResolvesTestValuesGroupsAndCustomSections()
		{
			// Taking part [1] of the split drops the XML declaration line, so a template without
			// one must still work, and prod is "false" here.
			File.WriteAllText(template, string.Format(TEMPLATE, "false").Split('\n')[1]);
			// With both flags false, the output lands in bin/Debug/Shop.exe.config, as loaded
			// below.
			AppConfigGenerator.Build(template, home, false, false);
			XmlElement configuration = Load(Path.Combine(home, "bin", "Debug", "Shop.exe.config"));
			Assert.IsNull(configuration.SelectSingleNode("constants"));
			Assert.AreEqual("local/shop ${unknown}", configuration.SelectSingleNode("appSettings/add[@key='title']/@value").Value);
			Assert.IsNotNull(configuration.SelectSingleNode("appSettings/add[@key='catalog']"));
			Assert.IsNull(configuration.SelectSingleNode("appSettings/add[@key='partial']"));
			// Only title and catalog remain. The group wrappers are removed, the "SHOP|store"
			// group is kept, and the partial "sho" does not count as a match.
			Assert.AreEqual(2, configuration.SelectSingleNode("appSettings").ChildNodes.Count);
			Assert.AreEqual("t", configuration.SelectSingleNode("connectionStrings/add/@connectionString").Value);
			// The test.connectionString value is moved onto a plain connectionString attribute,
			// and the prefixed attribute is dropped.
			Assert.IsNull(configuration.SelectSingleNode("connectionStrings/add/@test.connectionString"));
			Assert.IsNull(configuration.SelectSingleNode("custom"));
			// The custom wrapper disappears and its child is moved to the root, where it ends up
			// as the last child.
			Assert.AreEqual("system.web", configuration.LastChild.Name);
		}

		[Test]
		public void BuildRejectsMissingFilesAndUnpairedAttributes()
		{
			// A missing template, a missing project home and an empty path are all refused with
			// ArgumentException before any XML is read.
			Assert.Throws<ArgumentException>(() => AppConfigGenerator.Build(Path.Combine(home, "none.config"), home));
			Assert.Throws<ArgumentException>(() => AppConfigGenerator.Build(template, Path.Combine(home, "none")));
			Assert.Throws<ArgumentException>(() => AppConfigGenerator.Build("", home));
			File.WriteAllText(template, "<?xml version=\"1.0\"?><configuration prod=\"true\"><x prod.a=\"1\" /></configuration>");
			// A prod.* attribute without its test.* partner is refused with a message naming the
			// test attribute.
			StringAssert.Contains("test attribute", Assert.Throws<ArgumentException>(() => AppConfigGenerator.Build(template, home)).Message);
			File.WriteAllText(template, "<?xml version=\"1.0\"?><configuration prod=\"true\"><x test.a=\"1\" a=\"2\" prod.a=\"0\" /></configuration>");
			// A plain attribute next to a prod/test pair of the same name is refused with a "not
			// allowed" message.
			StringAssert.Contains("not allowed", Assert.Throws<ArgumentException>(() => AppConfigGenerator.Build(template, home)).Message);
		}

		[Test]
		public void BuildRejectsTemplatesTheSchemaRefuses()
		{
			// prod="yes" fails schema validation. Assert.Throws<Exception> requires exactly the
			// base Exception type, not a subclass.
			File.WriteAllText(template, "<?xml version=\"1.0\"?><configuration prod=\"yes\" />");
			StringAssert.Contains("XML validation error", Assert.Throws<Exception>(() => AppConfigGenerator.Build(template, home)).Message);
			// A constants entry without a key is also refused by the schema.
			File.WriteAllText(template, "<?xml version=\"1.0\"?><configuration prod=\"true\"><constants><add value=\"v\" /></constants></configuration>");
			Assert.Throws<Exception>(() => AppConfigGenerator.Build(template, home));
		}
	}
}
