/*
 * Static helpers for XML text: adding or detecting the XML declaration on strings and documents,
 * escaping the five reserved characters, building one element with attributes and content, and
 * reading an attribute by name. The escape table is filled once by the static constructor and
 * handed to StringUtil.Replace by Filter. HasProlog on a string parses it first and then defers to
 * the XmlDocument overload, so both give the same answer.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Util.Xml
{
	public class XmlUtil
	{
		public static string PROLOG = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
		/// <summary>
		/// Maps each reserved character to its predefined entity, such as "&lt;" to "&amp;lt;".
		/// </summary>
		private static Dictionary<string, string> filterValues = new Dictionary<string, string>();

		static XmlUtil()
		{
			filterValues["&"] = "&amp;";
			filterValues["'"] = "&apos;";
			filterValues["<"] = "&lt;";
			filterValues[">"] = "&gt;";
			filterValues["\""] = "&quot;";
		}

		/// <summary>
		/// Adds an xml prolog to the xml string.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static string AddProlog(string xml)
		{
			String result = xml;
			// Null or empty text comes back unchanged; otherwise the declaration is prepended
			// without looking for one already present.
			if (!String.IsNullOrEmpty(xml))
				result = XmlUtil.PROLOG + xml;

			return result;
		}

		/// <summary>
		/// Adds an xml prolog to the xml document.
		/// </summary>
		/// <param name="xmlDocument"></param>
		public static void AddProlog(XmlDocument xmlDocument)
		{
			try
			{
				if (xmlDocument != null)
				{
					XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null);
					xmlDocument.InsertBefore(xmlDeclaration, xmlDocument.DocumentElement);
				}
				else
					throw new ArgumentException("XmlDocument was null");
			}
			catch(ArgumentException)
			{
				throw;
			}
			catch(InvalidOperationException)
			{
				throw;
			}
		}

		/// <summary>
		/// Checks to see if the xml string has a prolog.
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static bool HasProlog(string xml)
		{
			bool hasProlog = false;
			try
			{
				XmlDocument document = new XmlDocument();
				// A null resolver keeps parsing from fetching any external resource the text
				// refers to.
				document.XmlResolver = null;
				document.LoadXml(xml);
				hasProlog = HasProlog(document);
			}
			catch(XmlException)
			{
				throw;
			}
			catch (ArgumentNullException)
			{
				throw;
			}
			
			return hasProlog;
		}

		public static string Filter(String xmlValue)
		{
			string result = string.Empty;
			try
			{
				// Input the helper judges empty or default returns an empty string instead of
				// going through the replacement.
				if (!ValueUtil.IsEmptyOrDefault(xmlValue))
					result = StringUtil.Replace(xmlValue, filterValues);
			}
			catch
			{
				throw;
			}
			
			return result;
		}

		/// <summary>
		/// Checks to see if the xml document has a prolog.
		/// </summary>
		/// <param name="xmlDocument"></param>
		/// <returns></returns>
		public static bool HasProlog(XmlDocument xmlDocument)
		{
			bool hasProlog = false;
			try
			{
				// Only a declaration as the very first child counts. An empty document yields a
				// null first child and so a NullReferenceException, as does a null document.
				hasProlog = xmlDocument.ChildNodes[0].NodeType == XmlNodeType.XmlDeclaration;
			}
			catch(XmlException)
			{
				throw;
			}
			catch(NullReferenceException)
			{
				throw;
			}
			return hasProlog;
		}

		public static string GetElementAsXml(String name, String value)
		{
			// With no attributes, "n" and " 5 " give "<n>5</n>".
			return GetAsXMLString(name, value, null);
		}
		
		public static string GetAsXMLString(String name, String value, Dictionary<String, String> attributes)
		{
			string result = string.Empty;

			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				XmlElement element = xmlDoc.CreateElement(name);
				
				XmlAttribute attribute;
				if(attributes != null)
				{
					// Attributes are appended in the dictionary's enumeration order.
					foreach (String key in attributes.Keys)
					{
						String val = attributes[key];
						attribute = xmlDoc.CreateAttribute(key);
						attribute.Value = val;
						element.Attributes.Append(attribute);
					}
				}

				if (!String.IsNullOrEmpty(value))
				{
					value = value.Trim();
					// After trimming, a value starting with "<" or "&lt;" is parsed as markup
					// through InnerXml; any other value goes through InnerText, which escapes it,
					// so "a<b" becomes "<n>a&lt;b</n>".
					if (value.StartsWith("<") || value.StartsWith("&lt;"))
						element.InnerXml = value;
					else
						element.InnerText = value;
				}

				xmlDoc.AppendChild(element);
				result = xmlDoc.InnerXml;	
			}
			catch(Exception ex)
			{
				// Any failure, such as an invalid name or malformed markup in the value, surfaces
				// as ArgumentException with the original as its inner exception.
				throw new ArgumentException(ex.Message, ex);
			}

			return result;
		}

		/// <summary>
		/// Retrieves the attribute value for the input name.
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <param name="attributeName"></param>
		/// <returns></returns>
		public static String GetAttributeValue(XmlElement xmlElement, String attributeName)
		{
			string attributeValue = String.Empty;
			if (xmlElement != null && ValueUtil.IsNotEmptyOrDefault(attributeName) && xmlElement.Attributes.Count > 0)
			{
				foreach (XmlAttribute attribute in xmlElement.Attributes)
				{
					// Compares the qualified name, prefix included, case-sensitively; the first
					// match wins, and no match leaves the empty string.
					if (attribute.Name.Equals(attributeName))
					{
						attributeValue = attribute.Value;
						break;
					}
				}
			}
			return attributeValue;
		}
	}
}
