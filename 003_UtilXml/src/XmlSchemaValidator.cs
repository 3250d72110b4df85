/*
 * Checks an XML document, given as a file path or as a string, against one schema file and gathers
 * every validation message rather than stopping at the first. Validate clears the stored messages,
 * reads the whole document through a validating reader, and returns true when the event handler
 * never ran. The messages stay on the instance, so GetValidationErrors and
 * GetValidationErrorsAsString report on the latest Validate call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace Util.Xml
{
	public class XmlSchemaValidator
	{
	
		public static readonly String VALIDATION_ERROR_INTRO_MESSAGE = "XML SCHEMA VALIDATION ERRORS: ";
		public static readonly String VALIDATION_ERROR_SEPARATOR = " |-| ";
		/// <summary>
		/// Stays null until the first message arrives, so null rather than an empty list marks a
		/// run that passed.
		/// </summary>
		private List<String> validationErrors;

		public bool Validate(string qXMLFile, string qSchema)
		{
			validationErrors = null;
			return this.Validate(qXMLFile, qSchema, true);
		}

		public bool Validate(string xml, string qSchema, bool isXMLFile)
		{
			XmlTextReader fileReader = null;
			XmlReader validatingReader = null;
			try
			{
				// Cleared on each call so messages from an earlier run cannot fail this one.
				validationErrors = null;
	
				if (ValueUtil.IsEmptyOrDefault(xml, qSchema))
					throw new ArgumentException("XML path and / or schema path is null or empty");

				if (isXMLFile)
				{
					fileReader = new XmlTextReader(xml);
					// With DTDs prohibited, a document that contains a DOCTYPE throws XmlException
					// instead of being processed.
					fileReader.DtdProcessing = DtdProcessing.Prohibit;
				}

				XmlUrlResolver resolver = new XmlUrlResolver();
				resolver.Credentials = System.Net.CredentialCache.DefaultCredentials;

				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ValidationType = ValidationType.Schema;
				// A null target namespace makes the set use the schema's own targetNamespace.
				settings.Schemas.Add(null, qSchema);
				// With a handler attached, schema errors raise events instead of exceptions, so
				// reading goes on and each message is collected.
				settings.ValidationEventHandler +=new ValidationEventHandler(this.ErrorHandler);
				settings.XmlResolver = resolver;

				if (isXMLFile)
					validatingReader = XmlReader.Create(fileReader, settings);
				else
					validatingReader = XmlReader.Create(new StringReader(xml), settings);
				
				// Validation happens only as nodes are read, so the document must be read to its
				// end.
				while(validatingReader.Read()) {}

			}
			catch(System.IO.IOException)
			{
				throw;
			}
			catch(XmlException)
			{
				throw;
			}
			catch(ArgumentException)
			{
				throw;
			}
			catch(XmlSchemaException)
			{
				throw;
			}
			finally
			{
				if(fileReader != null)
					fileReader.Close();
				
				if(validatingReader != null)
					validatingReader.Close();
				
			}
		
			// True only when the handler added nothing.
			return (validationErrors == null);
		}
	
		public List<String> GetValidationErrors()
		{
			return validationErrors;
		}
	
		/// <summary>
		/// Two errors "a" and "b" give "XML SCHEMA VALIDATION ERRORS: [1] a |-| [2] b"; a null list
		/// gives an empty string.
		/// </summary>
		public String GetValidationErrorsAsString()
		{
			string result = string.Empty;
			if (validationErrors != null)
			{
				int count = 0;
				foreach(string error in validationErrors)
				{
					if (count == 0)
						result = XmlSchemaValidator.VALIDATION_ERROR_INTRO_MESSAGE;
					
					result = result + "[" + (++count) + "] " + error;
					if (count != validationErrors.Count)
						result = result + XmlSchemaValidator.VALIDATION_ERROR_SEPARATOR;
					
				}
			}
			
			return result;
		}
	
		private void ErrorHandler(object sender, ValidationEventArgs args)
		{
			if (validationErrors == null)
				validationErrors = new List<string>();

			validationErrors.Add(args.Message);
		}	
	}
}
