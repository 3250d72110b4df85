/*
 * Builds a project file with the MSBuild engine and returns the logged output when the build
 * fails. A file logger writes to compile.log, which is read after a failed build and deleted in
 * the finally block once the engine exists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Microsoft.Build.BuildEngine;
using Microsoft.Build.Framework;

namespace Util {
  public class ProjectUtil {
    public static IList<string> Compile(string qProjectFile) {
      IList<string> compileErrors = null;
      Engine msbEngine = null;
      string logFilename = string.Empty;
      FileLogger logger = null;
      try {
        if(ValueUtil.IsEmptyOrDefault(qProjectFile)) {
          throw new ArgumentException("Passed qProjectFile argument was null or empty");
        }
        msbEngine = new Engine();
        // This is a relative path, so the log lands in the process's current directory.
        logFilename = "compile.log";
        logger = new FileLogger();
        logger.Parameters = "LogFile="+logFilename;
        logger.Verbosity = LoggerVerbosity.Minimal;
        logger.SkipProjectStartedText = true;
        msbEngine.RegisterLogger(logger);

        if(!msbEngine.BuildProjectFile(qProjectFile)) {
          // The logger is shut down first so the log file is flushed and closed before it is read.
          logger.Shutdown();
          string[] compLogs = File.ReadAllLines(logFilename);
          compileErrors = new List<string>();
          if(compLogs != null) {
            foreach(string log in compLogs) {
              compileErrors.Add(log);
            }
          }
        }
        else {
          logger.Shutdown();
        }

      }
      catch(Exception) {
        throw;
      }
      finally {
        if(msbEngine != null) {
          if(logger != null)
            logger.Shutdown();
          if(File.Exists(logFilename))
            File.Delete(logFilename);
        }
      }
      // null means the build succeeded. A failed build gives a list with one entry per log line.
      return compileErrors;
    }
  }
}
