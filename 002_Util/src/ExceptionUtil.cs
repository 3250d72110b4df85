using System;

namespace Util{

	/// <summary>
	/// Hilfsklasse fr Exceptionhandling und -behandlung.
	/// </summary>
	public class ExceptionUtil{

    /// <summary>
    /// Liefert die komplette Fehlerkette einer Exception.
    /// </summary>
    /// <param name="ex">Die Exception.</param>
    /// <returns>Die ausgabbereite GesamtExceptiong einer Exception.</returns>
    public static string GetFullStackTrace(Exception ex) {
      string retValue = string.Empty;

      // Walks the InnerException chain from the outermost to the innermost, writing type, message
      // and stack trace for each.
      if(ex != null) {
        Exception exctmp = ex;
        while(exctmp != null) {
          retValue += exctmp.GetType().Name + " ";
          retValue += exctmp.Message + " ";
          retValue += exctmp.StackTrace + " ";
          exctmp = exctmp.InnerException;
        }
      }
      return retValue;
    }


    /// <summary>
    /// Liefert die MessageExceptiong einer Exception, die komplette Fehlerkette einer Exception.
    /// </summary>
    /// <param name="ex">Die Exception.</param>
    /// <returns>Die Liste der Exception Messages.</returns>
    public static string GetAllExceptionMessages(Exception ex) {
      // Joins the messages from the outermost to the innermost with " - ", e.g. "outer - inner".
      // Returns an empty string for null.
      string retValue = string.Empty;

      if(ex != null) {
        Exception exctmp = ex;
        while(exctmp != null) {
          if(ValueUtil.IsNotEmptyOrDefault(retValue)) {
            retValue += " - ";
          }
          retValue += exctmp.Message;
          exctmp = exctmp.InnerException;
        }
      }
      return retValue;
    }
  }
}
