/*
 * Names and values for reading or writing MSBuild project XML: element and attribute names, the
 * project namespace, the project file extension, a type GUID list, and assembly names for
 * references. All are static readonly strings, so they are fixed once the class is initialized.
 */
namespace Util {
	/// <summary>
	/// Hilfsklasse fuer MSBuild. siehe http://msdn2.microsoft.com/en-us/library/627t149t(VS.80).aspx
	/// </summary>
	public class MsBuildConstants{

		/// <summary>
		/// XML names are case-sensitive, so these element names must keep this exact casing to
		/// match.
		/// </summary>
		public static readonly string ELEMENT_PROPERTY_GROUP = "PropertyGroup";
		public static readonly string ELEMENT_ROOT_NAMESPACE = "RootNamespace";
		public static readonly string ELEMENT_ASSEMBLY_NAME = "AssemblyName";
		public static readonly string ELEMENT_DOCUMENTATION_FILE_NAME = "DocumentationFile";
		public static readonly string ELEMENT_OUTPUT_TYPE = "OutputType";
		public static readonly string ELEMENT_ITEM_GROUP = "ItemGroup";
		public static readonly string ELEMENT_REFERENCE = "Reference";
		public static readonly string ELEMENT_CONTENT = "Content";
		public static readonly string ELEMENT_COMPILE = "Compile";
		public static readonly string ELEMENT_NONE = "None";
		public static readonly string ELEMENT_TARGET = "Target";
		public static readonly string ELEMENT_CREATE_ITEM = "CreateItem";
		public static readonly string ELEMENT_OUTPUT = "Output";
		public static readonly string ELEMENT_HINT_PATH = "HintPath";
		public static readonly string ELEMENT_DEPENDENT_UPON = "DependentUpon";
		public static readonly string ELEMENT_SUB_TYPE = "SubType";
		public static readonly string ELEMENT_TYPE_GUIDS = "ProjectTypeGuids";

		public static readonly string ELEMENT_PROJECT_REF_NAME = "Name";

		public static readonly string ATTRIBUTE_INCLUDE = "Include";
		public static readonly string ATTRIBUTE_BEFORE_BUILD = "BeforeBuild";
		public static readonly string ATTRIBUTE_NAMESPACE = "xmlns";
		public static readonly string ATTRIBUTE_ITEMNAME = "ItemName";
		public static readonly string ATTRIBUTE_TASK_PARAMETER = "TaskParameter";
		
		/// <summary>
		/// Holds no leading dot, so a caller building a file name has to add it.
		/// </summary>
		public static readonly string EXTENSION_PROJECTFILE = "csproj";

		/// <summary>
		/// This is the xmlns value MSBuild project files declare on their root. Elements created
		/// without it fall outside the MSBuild namespace.
		/// </summary>
		public static readonly string NAMESPACE_URL = "http://schemas.microsoft.com/developer/msbuild/2003";

		/// <summary>
		/// Two GUIDs separated by a semicolon, which is the list form the ProjectTypeGuids element
		/// takes.
		/// </summary>
		public static readonly string WEB_APPLICATION_TYPE_GUIDS = "{349c5851-65df-11da-9384-00065b846f21};{fae04ec0-301f-11d3-bf4b-00c04f79efbc}";

		/// <summary>
		/// Assembly and namespace names; for example, USING_SYSTEM_FORMS is System.Windows.Forms.
		/// </summary>
		public static readonly string USING_SYSTEM = "System";
		public static readonly string USING_SYSTEM_DATA = "System.Data";
		public static readonly string USING_SYSTEM_XML = "System.Xml";
		public static readonly string USING_SYSTEM_DEPLOYMENT = "System.Deployment";
		public static readonly string USING_SYSTEM_DRAWING = "System.Drawing";
		public static readonly string USING_SYSTEM_FORMS = "System.Windows.Forms";
		public static readonly string USING_SYSTEM_WEB = "System.Web";
		public static readonly string USING_SYSTEM_CONFIGURATION = "System.Configuration";
		public static readonly string USING_SYSTEM_WEB_SERVICES = "System.Web.Services";
		public static readonly string USING_SYSTEM_ENTERPRISE_SERVICES = "System.EnterpriseServices";
		public static readonly string USING_SYSTEM_MOBILE = "System.Web.Mobile";
	}
}
