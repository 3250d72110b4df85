/*
 * Turns an XML template into a finished configuration file for one project. Build checks the
 * inputs, loads the template and validates it against an XSD schema embedded in the assembly. It
 * then rewrites the document in a fixed order. AdjustNodeAttributes resolves prod./test. attribute
 * pairs across the whole tree, the constants section is read into a map and dropped, appSettings
 * groups are filtered by project name, and custom's children are lifted into configuration.
 * Finally ReplaceConstants fills in ${name} placeholders from the map, so the constants must be
 * collected before it runs. The result is saved as <project>.exe.config under bin/Release or
 * bin/Debug, or as Web.config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

using System.Xml;

using Util;
using Util.Xml;

namespace Generator.AppConfig {
  public class AppConfigGenerator {

    /// <summary>
    /// Shorthand for a release, non-web build, which writes bin/Release/&lt;project&gt;.exe.config.
    /// </summary>
    public static void Build(string qTemplateFile, string qProjectHome) {
      AppConfigGenerator.Build(qTemplateFile, qProjectHome, true, false);
    }
    
    /// <summary>
    /// The release flag picks the Release or Debug output folder, and web writes Web.config in the
    /// project folder instead; bad inputs raise ArgumentException and every failure propagates to
    /// the caller.
    /// </summary>
    public static void Build(string qTemplateFile, string qProjectHome, bool release, bool web) {
      TextReader txr_ManifestReader = null;
      TextWriter txw_SchemaFileWriter = null;
      IDictionary<string, string> dtn_MappedConstants = null;
      
      try {
        
        {
          if(ValueUtil.IsEmptyOrDefault(qTemplateFile)) {
            throw new ArgumentException(@"Parameter qAppConfigFileTemplate was passed null or empty");
          }
          
          if(!File.Exists(qTemplateFile)) {
            throw new ArgumentException(string.Format(@"File '{0}' does not exist", qTemplateFile));
          }
          
          if(!Directory.Exists(qProjectHome)) {
            throw new ArgumentException(string.Format(@"Project directory '{0}' does not exists", qProjectHome));
          }
        }
        // The project name comes from qProjectHome via StringUtil.SubstringLastIndexOf, splitting
        // on '/' when the path contains one and on '\' otherwise; it is matched by include
        // patterns and names the output file.
        string str_ProjectName = qProjectHome.IndexOf(@"/") != -1 ? StringUtil.SubstringLastIndexOf(@"/", qProjectHome) : StringUtil.SubstringLastIndexOf(@"\", qProjectHome);
        XmlDocument xmd_AppConfigFileDoc = new XmlDocument();
        // With no resolver, loading does not fetch external DTDs or entities referenced by the
        // template.
        xmd_AppConfigFileDoc.XmlResolver = null;

        {
          try {
            xmd_AppConfigFileDoc.Load(qTemplateFile);
            
          } catch(Exception exc) {
            // Any load failure, such as malformed XML, is rethrown as ArgumentException carrying
            // the parser's message.
            throw new ArgumentException(string.Format(@"Cannot read xml from document '{0}' because of '{1}", qTemplateFile, exc.Message));
          }
        }
        
        {
          string str_ResourceName = @"Generator.AppConfig.AppConfigGenerator.xsd";
          // The schema is read from the assembly named by ASSEMBLY_NAME; if that resource is
          // absent the stream is null and the StreamReader constructor throws.
          txr_ManifestReader = new StreamReader(Assembly.Load(AppConfigGeneratorConstants.ASSEMBLY_NAME).GetManifestResourceStream(str_ResourceName));
        
          // The validator takes file paths, so the schema is copied to a file named after the
          // resource in the current working directory and deleted once validation passes.
          txw_SchemaFileWriter = new StreamWriter(str_ResourceName);
          txw_SchemaFileWriter.Write(txr_ManifestReader.ReadToEnd());
          // Closing flushes the schema to disk before the validator reads it.
          txw_SchemaFileWriter.Close();
          XmlSchemaValidator xsv_SchemaValidator = new XmlSchemaValidator();
          if(!xsv_SchemaValidator.Validate(qTemplateFile, str_ResourceName)) {
            throw new Exception(string.Format(@"XML validation error '{0}' happened", xsv_SchemaValidator.GetValidationErrorsAsString()));
          }
          File.Delete(str_ResourceName);
        }
        
        {
          // Reads the first attribute of the root element as the prod switch; this presumes the
          // switch is its first attribute. Convert.ToBoolean throws unless the text is "true" or
          // "false".
          bool prod = Convert.ToBoolean(xmd_AppConfigFileDoc.DocumentElement.Attributes[0].Value);
          // Starting from the document's children covers the root and every descendant, so all
          // pairs are resolved before any section is reshaped.
          foreach(XmlNode xmn_Node in xmd_AppConfigFileDoc.ChildNodes) {
            AdjustNodeAttributes(xmn_Node, prod);
          }
        }

        // The path is relative to the document, so the root must be named configuration or this is
        // null and the section steps fail.
        XmlNode xmn_Configuration = xmd_AppConfigFileDoc.SelectSingleNode(@"configuration");
        // Drops the prod switch from the root so it does not reach the output.
        xmd_AppConfigFileDoc.DocumentElement.Attributes.RemoveAt(0);

        {
          // Only the first constants element is read, and it is then removed from the output.
          XmlNodeList xnl_List = xmn_Configuration.SelectNodes(@"constants");
          if(xnl_List != null && xnl_List.Count > 0) {
            // Duplicate keys make Dictionary.Add throw and stop the build; a constant without key
            // or value fails on the null attribute. Comments between the entries are skipped.
            foreach(XmlNode xmn_Constants in xnl_List[0].ChildNodes) {
              if(xmn_Constants.NodeType != XmlNodeType.Element) {
                continue;
              }
              if(dtn_MappedConstants == null) {
                dtn_MappedConstants = new Dictionary<string, string>();
              }
              XmlAttribute xma_Key = xmn_Constants.Attributes[@"key"];
              XmlAttribute xma_Value = xmn_Constants.Attributes[@"value"];
              dtn_MappedConstants.Add(xma_Key.Value, xma_Value.Value);
            }
            xmn_Configuration.RemoveChild(xnl_List[0]);
          }
        }
        
        {
          // Each child element of appSettings is a group; its children are kept when it has no
          // include attribute or when the include regex matches the whole project name, ignoring
          // case.
          XmlNodeList xnl_List = xmn_Configuration.SelectNodes(@"appSettings");
          if(xnl_List != null && xnl_List.Count > 0) {
            XmlNode xmn_AppSetting = xnl_List[0];
            IList<XmlNode> lst_KeptSettings = new List<XmlNode>();
            Regex rgx_Pattern = null;
            foreach(XmlNode xmn_InnerNode in xmn_AppSetting) {
              // A comment between the groups holds no settings and is dropped with the groups.
              if(xmn_InnerNode.NodeType != XmlNodeType.Element) {
                continue;
              }
              XmlAttribute xma_IncludePattern = xmn_InnerNode.Attributes[@"include"];
              bool bln_Include = true;
              if(xma_IncludePattern != null) {
                // Anchoring forces a full match: include="Foo|Bar" becomes ^(Foo|Bar)$, which
                // matches "foo" but not "FooTest".
                rgx_Pattern = new Regex(string.Concat(@"^(", xma_IncludePattern.Value, @")$"), RegexOptions.IgnoreCase);
                if(!rgx_Pattern.IsMatch(str_ProjectName)) {
                  bln_Include = false;
                }
              }
              if(bln_Include) {
                foreach(XmlNode xmn_InnerAppSetting in xmn_InnerNode.ChildNodes) {
                  // Deep clones are taken because RemoveAll is about to clear appSettings; the
                  // kept settings are then appended directly under it, flattening the groups.
                  lst_KeptSettings.Add(xmn_InnerAppSetting.CloneNode(true));
                }
              }
            }
            // RemoveAll also strips any attributes on appSettings itself.
            xmn_AppSetting.RemoveAll();
            foreach(XmlNode xmn_InnerNode in lst_KeptSettings) {
              xmn_AppSetting.AppendChild(xmn_InnerNode);
            }
          }
        }

        {
          XmlNode xmn_Custom = xmn_Configuration.SelectSingleNode("custom");
          if(xmn_Custom != null && xmn_Custom.ChildNodes.Count > 0) {
            IList<XmlNode> lst_CustomChildren = null;
            // Children are first copied to a list because moving a node out of custom changes the
            // live ChildNodes collection.
            foreach(XmlNode xmn_InnerNode in xmn_Custom.ChildNodes) {
              if(lst_CustomChildren == null) {
                lst_CustomChildren = new List<XmlNode>();
              }
              lst_CustomChildren.Add(xmn_InnerNode);
            }
            xmn_Configuration.RemoveChild(xmn_Custom);
            foreach(XmlNode xmn_InnerNode in lst_CustomChildren) {
              // Every child of custom, comments included, ends up at the end of configuration in
              // its original order.
              xmn_Configuration.AppendChild(xmn_InnerNode);
            }
          }
        }

        // Substitution runs last so placeholders inside kept settings and lifted custom nodes are
        // also replaced; only attribute values are changed.
        if(dtn_MappedConstants != null) {
          foreach(XmlNode xmn_Node in xmd_AppConfigFileDoc.ChildNodes) {
            ReplaceConstants(xmn_Node, dtn_MappedConstants);
          }
        }

        string str_AppConfigFile = string.Empty;
        if(!web) {
          // Example: for home C:\src\Foo and project name Foo, a release build writes
          // C:\src\Foo\bin\Release\Foo.exe.config.
          str_AppConfigFile = Path.Combine(qProjectHome, Path.Combine(@"bin", Path.Combine(release ? @"Release" : @"Debug", string.Concat(str_ProjectName, @".exe.config"))));
        } else {
          str_AppConfigFile = Path.Combine(qProjectHome, @"Web.config");
        }
        xmd_AppConfigFileDoc.Save(str_AppConfigFile);

      } catch {
        throw;
      } finally {
        // Close errors are swallowed so they cannot replace an exception already in flight from
        // the build.
        try {
          if(txw_SchemaFileWriter != null) {
            txw_SchemaFileWriter.Close();
          }
        } catch {
        }
        if(txr_ManifestReader != null) {
          try {
            txr_ManifestReader.Close();
          } catch {
          }
        }
      }
    }
    
    #region REPLACE CONSTANTS --------------------------------------------------------------------------------
    
    /// <summary>
    /// Recursively rewrites attribute values. The matches are read in pairs: the whole placeholder
    /// at i and the name inside it at i+1, following the two groups of CONSTANT_PATTERN. With
    /// host=db1, "${host}:80" becomes "db1:80". An unknown name throws KeyNotFoundException, which
    /// is ignored, so that placeholder stays as written.
    /// </summary>
    private static void ReplaceConstants(XmlNode processingNode, IDictionary<string, string> mappedConstants) {
      try {
        if(processingNode.Attributes != null) {
          foreach(XmlAttribute curAttribute in processingNode.Attributes){
            IList<string> lst_ConstantMatchList = RegexUtil.GetMatchingGroupValues(AppConfigGeneratorConstants.CONSTANT_PATTERN, curAttribute.Value);
            if(lst_ConstantMatchList != null) {
              for(int i = 0; i < lst_ConstantMatchList.Count; i += 2) {
                try {
                  curAttribute.Value = curAttribute.Value.Replace(lst_ConstantMatchList[i], mappedConstants[lst_ConstantMatchList[i + 1]]);
                } catch(KeyNotFoundException) {
                }
              }
            }
          }
        }
        foreach(XmlNode curNode in processingNode.ChildNodes) {
          ReplaceConstants(curNode, mappedConstants);
        }
      } catch {
        throw;
      }
    }
    
    #endregion ------------------------------------------------------------------------------------------------
    
    #region DISSOLVE PROD | TEST ATTRIBUTES -------------------------------------------------------------------
    
    /// <summary>
    /// Resolves a prod./test. pair on each element into one attribute named after the test
    /// attribute with its prefix stripped, taking the prod value when production is true. For
    /// example, prod.conn="A" and test.conn="B" with production false become conn="B". The scan
    /// keeps only the last prod. and last test. attribute it sees, so one pair per element is
    /// resolved.
    /// </summary>
    private static void AdjustNodeAttributes(XmlNode processingNode, bool production) {
      try {
        if(processingNode.Attributes != null) {
          XmlAttribute xma_ProdAttribute = null, xma_TestAttribute = null;
          IList<XmlAttribute> lst_OtherAttributes = null;
          foreach(XmlAttribute curAttribute in processingNode.Attributes) {
            string attributeName = curAttribute.Name;
            if(attributeName.StartsWith(AppConfigGeneratorConstants.PROD_PREFIX)) {
              xma_ProdAttribute = curAttribute;
            } else if(attributeName.StartsWith(AppConfigGeneratorConstants.TEST_PREFIX)) {
              xma_TestAttribute = curAttribute;
            } else {
              if(lst_OtherAttributes == null) {
                lst_OtherAttributes = new List<XmlAttribute>();
              }
              lst_OtherAttributes.Add(curAttribute);
            }
          }

          if(xma_ProdAttribute != null) {
            if(xma_TestAttribute == null) {
              throw new ArgumentException(string.Format(@"Corresponding test attribute for prod attribute '{0}' with value '{1}' is missing in element '{2}'", xma_ProdAttribute.Name, xma_ProdAttribute.Value, xma_ProdAttribute.OwnerElement.Name));
            }
          }
          if(xma_TestAttribute != null) {
            if(xma_ProdAttribute == null) {
              throw new ArgumentException(string.Format(@"Corresponding prod attribute for test attribute '{0}' with value '{1}' is missing in element '{2}'", xma_TestAttribute.Name, xma_TestAttribute.Value, xma_TestAttribute.OwnerElement.Name));
            }
          }
          
          //--> GET REMAINING ATTRIBUTES
          if(lst_OtherAttributes != null && xma_TestAttribute != null) {
            // A plain attribute already carrying the resolved name would clash with the merged
            // one, so it is rejected.
            string str_IllegalAttribute = StringUtil.ReplaceEmpty(xma_TestAttribute.Name, AppConfigGeneratorConstants.TEST_PREFIX);
            foreach(XmlAttribute chkAttribute in lst_OtherAttributes) {
              if(chkAttribute.Name.Equals(str_IllegalAttribute)) {
                throw new ArgumentException(string.Format(@"Since prod and test attribute have been declared for element '{0}', the dissolved attribute '{1}' with value '{2}' is not allowed", chkAttribute.OwnerElement.Name, chkAttribute.Name, chkAttribute.Value));
              }
            }
          }
          
          if(xma_TestAttribute != null) {
            // Both halves are removed, and the merged attribute is appended after the element's
            // remaining attributes.
            processingNode.Attributes.Remove(xma_TestAttribute);
            processingNode.Attributes.Remove(xma_ProdAttribute);
            
            XmlAttribute xma_NewAttribute = processingNode.OwnerDocument.CreateAttribute(StringUtil.ReplaceEmpty(xma_TestAttribute.Name, AppConfigGeneratorConstants.TEST_PREFIX));
            if(production) {
              xma_NewAttribute.Value = xma_ProdAttribute.Value;
            } else {
              xma_NewAttribute.Value = xma_TestAttribute.Value;
            }
            processingNode.Attributes.Append(xma_NewAttribute);
          }
        }
        
        // Children are handled after their parent, and any exception stops the whole build.
        foreach(XmlNode curNode in processingNode.ChildNodes) {
          AdjustNodeAttributes(curNode, production);
        }
      } catch {
        throw;
      }
    }
    
    #endregion ------------------------------------------------------------------------------------------------
  }
}
