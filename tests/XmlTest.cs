/*
 * Covers XmlUtil's string and document helpers and the schema validator, including the exception
 * types each lets through. Files are written to the temp folder under random names, with the
 * suffix giving the extension. The validator keeps the errors of its last Validate call, so
 * GetValidationErrors is read after each call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using NUnit.Framework;
using Util.Xml;
using XmlSchemaValidator = Util.Xml.XmlSchemaValidator;

namespace Tests
{
	public class XmlTest
	{
		/// <summary>
		/// Allows one root element n whose content must be an int.
		/// </summary>
		private const string SCHEMA = "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"
			+ "<xs:element name=\"n\" type=\"xs:int\" /></xs:schema>";

		private static string Write(string name, string content)
		{
			// The random name plus the suffix gives each file its extension; the files are not
			// deleted afterwards.
			string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + name);
			File.WriteAllText(file, content);
			return file;
		}

		[Test]
		public void XmlUtilHandlesPrologsFilteringAndElements()
		{
			Assert.AreEqual(XmlUtil.PROLOG + "<a />", XmlUtil.AddProlog("<a />"));
			Assert.IsTrue(XmlUtil.HasProlog(XmlUtil.AddProlog("<a />")));
			Assert.IsFalse(XmlUtil.HasProlog("<a><b /></a>"));
			XmlDocument document = new XmlDocument();
			document.LoadXml("<a />");
			Assert.IsFalse(XmlUtil.HasProlog(document));
			Assert.IsFalse(XmlUtil.HasProlog("<a />"));
			XmlUtil.AddProlog(document);
			Assert.IsTrue(XmlUtil.HasProlog(document));
			// All five special characters, including the apostrophe, are escaped.
			Assert.AreEqual("&lt;a &amp; &apos;b&apos;&gt;", XmlUtil.Filter("<a & 'b'>"));
			// The value is trimmed and escaped before being wrapped in the element.
			Assert.AreEqual("<e>x &lt; y</e>", XmlUtil.GetElementAsXml("e", " x < y "));
			// The content is inserted as raw XML, and the dictionary entries become attributes.
			string xml = XmlUtil.GetAsXMLString("e", "<c />", new Dictionary<string, string> { { "id", "7" } });
			Assert.AreEqual("<e id=\"7\"><c /></e>", xml);
			document.LoadXml(xml);
			Assert.AreEqual("7", XmlUtil.GetAttributeValue(document.DocumentElement, "id"));
			// A missing attribute gives an empty string.
			Assert.AreEqual(string.Empty, XmlUtil.GetAttributeValue(document.DocumentElement, "none"));
		}

		[Test]
		public void XmlUtilRejectsBadInput()
		{
			Assert.Throws<ArgumentException>(() => XmlUtil.AddProlog((XmlDocument) null));
			Assert.Throws<ArgumentException>(() => XmlUtil.GetElementAsXml("1 bad", "x"));
			// Input that is not well-formed XML throws XmlException instead of returning false.
			Assert.Throws<XmlException>(() => XmlUtil.HasProlog("<open>"));
		}

		[Test]
		public void XmlSchemaValidatorAcceptsValidAndListsErrors()
		{
			string schema = Write(".xsd", SCHEMA);
			XmlSchemaValidator validator = new XmlSchemaValidator();
			Assert.IsTrue(validator.Validate(Write(".xml", "<n>5</n>"), schema));
			// After a successful run, the error list is null rather than empty.
			Assert.IsNull(validator.GetValidationErrors());
			// With false, the first argument is XML content instead of a file path.
			Assert.IsTrue(validator.Validate("<n>6</n>", schema, false));
			Assert.IsFalse(validator.Validate("<n>five</n>", schema, false));
			// Invalid content gives false and one collected error. Each message is numbered from
			// [1] after the intro text.
			Assert.AreEqual(1, validator.GetValidationErrors().Count);
			StringAssert.StartsWith(XmlSchemaValidator.VALIDATION_ERROR_INTRO_MESSAGE + "[1] ", validator.GetValidationErrorsAsString());
		}

		[Test]
		public void XmlSchemaValidatorRejectsMissingAndBrokenInput()
		{
			XmlSchemaValidator validator = new XmlSchemaValidator();
			string schema = Write(".xsd", SCHEMA);
			Assert.Throws<ArgumentException>(() => validator.Validate("", ""));
			// Malformed XML and a broken schema throw their XML exceptions instead of being
			// collected as validation errors.
			Assert.Throws<XmlException>(() => validator.Validate("<n>", schema, false));
			Assert.Throws<XmlSchemaException>(() => validator.Validate("<n/>", Write(".xsd", "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element /></xs:schema>"), false));
		}
	}
}
