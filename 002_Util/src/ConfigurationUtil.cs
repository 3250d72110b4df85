/*
 * Reads app settings, connection strings and configuration sections from either the running
 * application's configuration or an explicitly named config file. Each public overload forwards to
 * a private worker with a flag. True means ConfigurationManager's own configuration is used and
 * the file argument is ignored. False means the file path is required and is opened through an
 * ExeConfigurationFileMap. The workers check their arguments first and throw ArgumentException for
 * a missing key or, in the file case, a missing path. Loading a section from an external file
 * wraps its failures in a plain Exception.
 */
using System;
using System.Configuration;
using System.Xml;

namespace Util
{
	public class ConfigurationUtil
	{
		#region constructors

		/// <summary>
		/// Every member is static, so an instance carries no state.
		/// </summary>
		public ConfigurationUtil()
		{
		}
		#endregion

		#region methods

        /// <summary>
        /// Reads the application's own configuration; throws when the value is missing, empty or
        /// whitespace. The value is returned trimmed.
        /// </summary>
        public static string GetTrimmedValue(string key)
        {
            return GetValueFromConfigFile(key, null, true);
        }

        public static string GetTrimmedValue(string key, string qConfigFile)
        {
            // Same rules as the single-argument overload, but it reads the appSettings of the
            // given file, whose path must not be empty.
            return GetValueFromConfigFile(key, qConfigFile, false);
        }

        public static System.Configuration.ConnectionStringSettings GetConnectionStringSettings(string connectionStringKey, string qConfigFile)
        {
            return GetConnectionStringSettings(connectionStringKey, qConfigFile, false);
        }

        public static System.Configuration.ConnectionStringSettings GetConnectionStringSettings(string connectionStringKey)
        {
            // Looks the key up in the application's own connectionStrings; an unknown key yields
            // null rather than an exception.
            return GetConnectionStringSettings(connectionStringKey, null, true);
        }

        public static object GetSection(string sectionKey)
        {
            // The empty file argument is ignored, because the flag selects
            // ConfigurationManager.GetSection on the application's configuration.
            return GetSection(sectionKey, string.Empty, true);
        }
        public static object GetSection(string sectionKey, string qConfigFile)
        {
            return GetSection(sectionKey, qConfigFile, false);
        }

        /// <summary>
        /// In the file case the section is built by hand: its declared handler type is
        /// instantiated, the XML file is parsed separately, and the handler creates the section
        /// object from the one matching element.
        /// </summary>
        private static object GetSection(string sectionKey, string qConfigFile, bool allowEmptyFile)
        {
            object section = null;
            try
            {
                if (ValueUtil.IsEmptyOrDefault(sectionKey))
                {
                    throw new ArgumentException("Parameter sectionKey was passed null or empty");
                }
                if (!allowEmptyFile && ValueUtil.IsEmptyOrDefault(qConfigFile))
                {
                    throw new ArgumentException("Parameter qConfigFile was passed null or empty");
                }
                if (allowEmptyFile)
                {
                    section = ConfigurationManager.GetSection(sectionKey);
                }
                else
                {
                    System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = qConfigFile;
                    try
                    {
                        System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None);
                        if (config == null)
                        {
                            throw new Exception("Could not load config file [" + qConfigFile + "]");
                        }
                        // The cast throws InvalidCastException for any section object that is not
                        // a DefaultSection, and the catch below rewraps that failure.
                        System.Configuration.DefaultSection defaultSection = (DefaultSection)config.GetSection(sectionKey);
                        if (defaultSection == null)
                        {
                            throw new Exception("DefaultSection was null for config file [" + qConfigFile + "]");
                        }
                        // Type.GetType must resolve the declared type name, and
                        // Activator.CreateInstance needs a parameterless constructor on that type.
                        System.Configuration.IConfigurationSectionHandler handler = (IConfigurationSectionHandler)System.Activator.CreateInstance(Type.GetType(defaultSection.SectionInformation.Type));
                        // load file
                        System.Xml.XmlDocument xml = new XmlDocument();
                        // With no resolver, external resources referenced from the file are not
                        // fetched while it loads.
                        xml.XmlResolver = null;
                        xml.Load(fileMap.ExeConfigFilename);
                        // The XPath matches elements with the section name at any depth, so the
                        // name must occur exactly once in the whole file; a second element of that
                        // name anywhere raises the exception below.
                        System.Xml.XmlNodeList nodes = xml.SelectNodes("//" + sectionKey);
                        if (nodes == null || nodes.Count != 1)
                        {
                            throw new Exception("Selection nodes count not 1 for key [" + sectionKey + "] within file [" + qConfigFile + "]");
                        }
                        XmlNode node = nodes[0];
                        if (node == null)
                        {
                            throw new Exception("Selection nodes not 1 for key [" + sectionKey + "] within file [" + qConfigFile + "]");
                        }
                        // create instance of handler so we can "Create()" an instance from the xmlnode above
                        section = handler.Create(null, null, node);
                    }
                    catch (Exception ex)
                    {
                        // Only the inner message survives, since the original exception is not
                        // attached; the argument checks above this try are not wrapped.
                        throw new Exception("Error for external config section loading [" + ex.Message + "]");
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows unchanged, so callers see the original exception type and stack.
                throw;
            }
            return section;
        }

        private static System.Configuration.ConnectionStringSettings GetConnectionStringSettings(string connectionStringKey, string qConfigFile, bool allowEmptyFile)
        {
            System.Configuration.ConnectionStringSettings result = null;
            try
            {
                if (ValueUtil.IsEmptyOrDefault(connectionStringKey))
                {
                    throw new ArgumentException("Parameter connectionStringKey was passed null or empty");
                }
                if (!allowEmptyFile && ValueUtil.IsEmptyOrDefault(qConfigFile))
                {
                    throw new ArgumentException("Parameter qConfigFile was passed null or empty");
                }
                if (allowEmptyFile)
                {
                    result = ConfigurationManager.ConnectionStrings[connectionStringKey];
                }
                else
                {
                    System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = qConfigFile;
                    // As in the application branch, an unknown key yields null here.
                    result = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings[connectionStringKey];
                }
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
        private static string GetValueFromConfigFile(string key, string qConfigFile, bool allowEmptyFile)
        {
            // Starts empty, so a missing element in the file branch falls through to the not-found
            // check below.
            string result = string.Empty;
            try
            {
                if (ValueUtil.IsEmptyOrDefault(key))
                {
                    throw new ArgumentException("Parameter key was passed null or empty");
                }
                if (!allowEmptyFile && ValueUtil.IsEmptyOrDefault(qConfigFile))
                {
                    throw new ArgumentException("Parameter qConfigFile was passed null or empty");
                }
                if (allowEmptyFile)
                {
                    // AppSettings returns null for an absent key, and the not-found check then
                    // rejects it.
                    result = ConfigurationManager.AppSettings[key];
                }
                else
                {
                    System.Configuration.ExeConfigurationFileMap fileMap = new System.Configuration.ExeConfigurationFileMap();
                    fileMap.ExeConfigFilename = qConfigFile;
                    System.Configuration.KeyValueConfigurationElement element = ConfigurationManager.OpenMappedExeConfiguration(fileMap, ConfigurationUserLevel.None).AppSettings.Settings[key];
                    if (element != null)
                    {
                        result = element.Value;
                    }
                }
                // The two checks give distinct messages: a missing or empty value is reported as
                // not found, while a value of only spaces, such as "   ", is reported as empty
                // after trim.
                if (ValueUtil.IsEmptyOrDefault(result))
                {
                    throw new ArgumentException("Value for key [" + key + "] not found");
                }
                if (ValueUtil.IsEmptyOrDefaultAfterTrim(result))
                {
                    throw new ArgumentException("Value for key [" + key + "] is empty after trim");
                }
            }
            catch (Exception)
            {
                throw;
            }
            // For example, a configured "  abc " is returned as "abc".
            return result.Trim();
        }
		#endregion
	}
}
