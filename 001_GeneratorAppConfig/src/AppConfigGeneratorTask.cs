/*
 * MSBuild task that runs AppConfigGenerator.Build with its properties; Execute returns true on
 * success and lets any exception escape instead of returning false.
 */
using System;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

namespace Generator.AppConfig {
  
  public class AppConfigGeneratorTask: Task {
    
    public override bool Execute() {
      try {
        // Release selects a release build only when it reads "release" in any letter case; any
        // other value, such as "Debug", selects bin/Debug, and a null value throws.
        AppConfigGenerator.Build(this.qTemplateFile, this.qProjectHome, this.release.ToUpper().Equals("RELEASE"), this.web); 
      } catch {
        throw;
      }
      
      return true;
    }

    private string qTemplateFile = string.Empty;
    [Required]
    public string QTemplateFile {
      get { return this.qTemplateFile; }
      set { this.qTemplateFile = value; }
    }
    
    private string qProjectHome = string.Empty;
    [Required]
    public string QProjectHome {
      get { return this.qProjectHome; }
      set { this.qProjectHome = value; }
    }
    
    private string release = @"release";
    public string Release {
      get { return this.release; }
      set { this.release = value; }
    }
    
    private bool web = false;
    public bool Web {
      get { return this.web; }
      set { this.web = value; }
    }
    
  }
}
