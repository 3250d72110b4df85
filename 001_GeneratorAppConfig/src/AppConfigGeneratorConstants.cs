/*
 * Shared names for the generator: the pair prefixes, the assembly holding the schema, and the
 * ${name} placeholder pattern.
 */
namespace Generator.AppConfig {
  public class AppConfigGeneratorConstants {
    
    public const string PROD_PREFIX = "prod.";
    public const string TEST_PREFIX = "test.";

    public const string ASSEMBLY_NAME = "Generator.AppConfig";
    public const string SCHEMA_NAME = "AppConfigGenerator.xsd";
    
    public const string CONSTANT_PATTERN = @"(\$\{([^{}]+)\})";
    
  }
}
